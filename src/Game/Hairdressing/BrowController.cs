/*
 * Collects the children of RedundantBrowParent once in Start. Given a position, it calls SetStatus
 * on every active child within 0.05 units of that position. The whole group is shown or hidden by
 * toggling the parent.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game.Hairdressing
{
    public class BrowController : MonoBehaviour
    {

        public Transform RedundantBrowParent;
        private List<GameObject> redundantBrow = new List<GameObject>();

        private float minDistance = .05f;

        void Start()
        {
            // Only children present when Start runs are tracked; children added later are never
            // checked.
            for (int i = 0; i < RedundantBrowParent.childCount; i++)
            {
                redundantBrow.Add(RedundantBrowParent.GetChild(i).gameObject);
            }
        }

        public void SetRedundantBrowStatus(Vector3 pos)
        {
            for (int i = 0; i < redundantBrow.Count; i++)
            {
               var item= redundantBrow[i].GetComponent<RedundantBrow>();

                if (redundantBrow[i].activeSelf && Vector3.Distance(pos, item.transform.position) <= minDistance)
                {
                    item.SetStatus();
                }
            }
        }

        public void SetRedundantBrow(bool isTrue)
        {
            RedundantBrowParent.gameObject.SetActive(isTrue);
        }
    }
}
