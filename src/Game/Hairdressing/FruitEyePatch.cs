/*
 * Drag-and-drop eye patch: dragging calls CloseEyes(true). A release within 0.1 of the eye's Lift
 * or Right slot parents the patch there, makes it clickable and disables further dragging. A
 * release elsewhere falls back to the base drop. At drag end, CloseEyes receives whether the patch
 * was placed. Clicking a placed patch destroys it and calls CloseEyes(false) once the eye reports
 * both slots empty.
 */
namespace Game.Hairdressing
{
	using UnityEngine;

	public class FruitEyePatch : UIDragDropItem
	{

		public Vector3 startMarker;

		private Transform parent;

		private EyeController dyr;

		private bool isTrue;

		private Transform trs;

		protected override void OnDragStart()
		{
			base.OnDragStart();

			startMarker = transform.localPosition;
			parent = transform.parent;
			Singleton<HairdressingController>.Instance.mHairdressingPanel.CloseEyes(true);
			if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
			{
				Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meir_6");
			}
			if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(29))
			{
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
			}
		}

		protected override void OnDragDropStart()
		{
			base.OnDragDropStart();
			// The patch is reparented under the panel's drag layer during the drag, and dyr is
			// fetched here because OnDragDropRelease needs it.
			transform.parent = Singleton<HairdressingController>.Instance.mHairdressingPanel.mDragItemParent;

			dyr = Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>();
        }

		protected override void OnDragDropRelease(GameObject surface)
		{
			trs = dyr.GetBool(gameObject);

			if (trs == null)
			{
				base.OnDragDropRelease(surface);
				return;
			}
			isTrue = true;
			gameObject.transform.parent = trs;
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localPosition = Vector3.zero;
			// Placed patches snap to the slot's origin with zero rotation and a fixed scale of
			// 1.6.
			gameObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			UIEventListener.Get(gameObject).onClick = OnClickEvent;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			gameObject.GetComponent<FruitEyePatch>().enabled = false;
		}

		protected override void OnDragEnd()
		{
			base.OnDragEnd();
			Singleton<HairdressingController>.Instance.mHairdressingPanel.CloseEyes(isTrue);
		}

		void OnClickEvent(GameObject go)
		{
			NGUITools.Destroy(go);
			if (dyr.IsYanTieShow())
			{
				Singleton<HairdressingController>.Instance.mHairdressingPanel.CloseEyes(false);
			}
		}
	}

}
