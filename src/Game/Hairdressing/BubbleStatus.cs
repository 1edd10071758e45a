/*
 * Animates one bubble sprite with NGUI tweens and tracks its phase in type. Show scales it in;
 * Hide fades it while sliding it 70 units down, and CallBack then sets zero scale and restores the
 * start position and original colour for reuse. SetFaceWashBubble runs the scale tween forward or
 * back, and its callback sets Show or Null. Start must run before any of these, because it caches
 * the tweens and the colour.
 */
namespace Game.Hairdressing
{
	using UnityEngine;

	public class BubbleStatus : MonoBehaviour
	{
		public StatusType type;

		/// <summary>
		/// 气泡原颜色
		/// </summary>
		private Color mColor;

		private TweenAlpha mTA;

		private TweenPosition mTP;

		private TweenScale mTS;

		/// <summary>
		/// 气泡初始位置
		/// </summary>
		private Vector3 startPos;

		// Use this for initialization
		void Start()
		{
			mTA = GetComponent<TweenAlpha>();
			mTP = GetComponent<TweenPosition>();
			mTS = GetComponent<TweenScale>();
			mColor = GetComponent<UISprite>().color;
		}

		/// <summary>
		/// 展示状态
		/// </summary>
		public void Show()
		{
			mTS.enabled = true;
			mTS.ResetToBeginning();
			mTS.PlayForward();

			type = StatusType.Show;
		}

		/// <summary>
		/// 隐藏状态
		/// </summary>
		public void Hide()
		{
			startPos = transform.localPosition;
			mTP.from = startPos;
			// The target is 70 units lower, e.g. from (10, 20, 5) it is (10, -50, 0), so z is also
			// flattened to zero.
			mTP.to = new Vector3(startPos.x, startPos.y - 70, 0);

			mTA.AddOnFinished(CallBack);
			mTA.enabled = true;
			mTA.ResetToBeginning();
			mTA.PlayForward();

			mTP.enabled = true;
			mTP.ResetToBeginning();
			mTP.PlayForward();

			type = StatusType.Hide;
		}

		void CallBack()
		{
			transform.localScale = Vector3.zero;
			transform.localPosition = startPos;
			GetComponent<UISprite>().color = mColor;

			type = StatusType.Null;
		}

		/// <summary>
		/// 只有洗面奶泡泡需要创建动画效果
		/// </summary>
		public void SetFaceWashBubble(bool isTrue)
		{
			// InWork holds while the tween runs.
			type = StatusType.InWork;

			if (isTrue)
			{
				this.gameObject.SetActive(true);
				mTS.enabled = true;
				mTS.ResetToBeginning();
				mTS.AddOnFinished(new EventDelegate(ShowCallBack));
				mTS.PlayForward();
			}
			else
			{
				mTS.enabled = true;
				mTS.ResetToBeginning();
				mTS.AddOnFinished(new EventDelegate(HideCallBack));
				mTS.PlayReverse();
			}
		}

		void ShowCallBack()
		{
			mTS.RemoveOnFinished(new EventDelegate(ShowCallBack));

			type = StatusType.Show;
		}

		void HideCallBack()
		{
			mTS.RemoveOnFinished(new EventDelegate(HideCallBack));

			transform.localScale = Vector3.zero;

			type = StatusType.Null;
		}
	}

}
