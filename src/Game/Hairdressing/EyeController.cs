/*
 * Manages the character's eye area: replays effect objects by toggling them off and on, and swaps
 * the MeiTong and JieMao sprites by id. Two child slots named Lift and Right hold dragged items.
 * GetBool and GetEyePos match a dropped object to a slot within 0.1 world units, IsYanTieShow
 * reports whether both slots are empty, and ClearAllItem empties them.
 */
namespace Game.Hairdressing
{
	using UnityEngine;

	public class EyeController : MonoBehaviour
	{
		public UISprite mMeiTong;

		public UISprite mJieMao;

		public GameObject[] FxArray;

		public GameObject MeiMaoFx;

		public GameObject lipstickFx;

		public GameObject[] blusherFx;

		void Start()
		{

		}

		public void ShowBiusherFx()
		{
			for (int i = 0; i < blusherFx.Length; i++)
			{
				// Deactivating first makes SetActive(true) restart the effect even when it is
				// already active.
				blusherFx[i].SetActive(false);
				blusherFx[i].SetActive(true);

			}
		}
		public void ShowLipstickFx()
		{
			lipstickFx.SetActive(false);
			lipstickFx.SetActive(true);
		}
		public void ShowMeiMaoFx()
		{
			MeiMaoFx.SetActive(false);
			MeiMaoFx.SetActive(true);
		}

		public void SetMeiTong(int id)
		{
			ShowFx();
			mMeiTong.gameObject.SetActive(true);
			// Sprite names are built from the id, e.g. id 3 gives MeiTongShow_3.
			mMeiTong.spriteName = "MeiTongShow_" + id;
		}

		public void ShowFx()
		{
			for (int i = 0; i < FxArray.Length; i++)
			{
				FxArray[i].SetActive(false);
				FxArray[i].SetActive(true);

			}
		}

		public void SetJieMao(int id)
		{
			ShowFx();
			mJieMao.gameObject.SetActive(true);
			mJieMao.spriteName = "JieMao_" + id;
		}

		/// <summary>
		/// The minimum distance.
		/// </summary>
		private float minDistance = 0.1f;

		public Transform GetBool(GameObject go)
		{
			// Lift is checked before Right, so an object within 0.1 of both goes to Lift.
			if (Vector3.Distance(go.transform.position, transform.transform.Find("Lift").position) <= minDistance)
			{
				return transform.transform.Find("Lift");
			}
			if (Vector3.Distance(go.transform.position, transform.transform.Find("Right").position) <= minDistance)
			{
				return transform.transform.Find("Right");
			}
			return null;
		}

		public bool IsYanTieShow()
		{
			if (transform.transform.Find("Lift").childCount > 0 || transform.transform.Find("Right").childCount > 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public Transform GetEyePos(GameObject go)
		{
			if (Vector3.Distance(go.transform.position, transform.position) <= minDistance)
			{
				return transform.transform.Find("Lift");
			}
			else
			{
				return null;
			}
		}


		public void ClearAllItem()
		{
			for (int i = 0; i < transform.transform.Find("Lift").childCount; i++)
			{

				// Destroy is deferred to the end of the frame, so childCount and the indices stay
				// stable through the loop.
				Destroy(transform.transform.Find("Lift").GetChild(i).gameObject);

			}

			for (int i = 0; i < transform.transform.Find("Right").childCount; i++)
			{

				Destroy(transform.transform.Find("Right").GetChild(i).gameObject);

			}
		}


	}
}
