/*
 * Caches its children as pimples at Start. Given a tool position, it hides each pimple within 0.05
 * world units whose state allows it.
 */
namespace Game.Hairdressing
{
	using UnityEngine;
	using System.Collections.Generic;
	public class PimpleController : MonoBehaviour
	{
		private List<GameObject> mPimpleList = new List<GameObject>();

		// Use this for initialization
		void Start()
		{
			// Children added after Start are not tracked.
			for (int i = 0; i < this.transform.childCount; i++)
			{
				mPimpleList.Add(this.transform.GetChild(i).gameObject);
			}
		}


		/// <summary>
		/// The minimum distance.
		/// </summary>
		private float minDistance = 0.05f;

		public void SetPimpleStatus(bool isPimplePin, Vector3 pos)
		{
			for (int i = 0; i < mPimpleList.Count; i++)
			{
				Pimple pb = mPimpleList[i].GetComponent<Pimple>();
				// With isPimplePin, every pimple is checked against type_1; otherwise only pimples
				// whose first child is inactive are checked, against type_2.
				if (isPimplePin || !mPimpleList[i].transform.GetChild(0).gameObject.activeSelf)
				{
					StatusType status = isPimplePin ? pb.type_1 : pb.type_2;
					if (status != StatusType.Hide && status != StatusType.InWork && Vector3.Distance(pos, pb.transform.position) <= minDistance)
					{
						pb.HidePimple(isPimplePin);
					}
				}
			}
		}

		public void SetPimpleShow(bool isTrue)
		{
			gameObject.SetActive(isTrue);
		}
	}
}
