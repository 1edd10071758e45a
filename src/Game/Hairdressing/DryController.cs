/*
 * Drives the hair washing and drying visuals. One part is the set of bubble children under
 * mBubbleParent, which appear or vanish near a given position according to each bubble's
 * BubbleStatus.type. The other part is the hair sprite on this object, together with the dry-run,
 * dry-run-end, towel and water-run objects. Each hair method switches off the overlays that
 * conflict with the one it enables, and SetStart brings back the plain Hair_1 sprite. The bubble
 * list is filled in Start, so before then bubble calls do nothing and GetBubbleStatus returns
 * false.
 */
using SOLMEREN.Common.View;
using System.Collections.Generic;
using UnityEngine;
namespace Game.Hairdressing
{
    public class DryController : MonoBehaviour
    {
        public GameObject mBubbleParent;
        public GameObject mDryRun;
        public GameObject mDryRunEnd;
        public GameObject mTowelOnHair;
        public GameObject mWaterRun;
        /// <summary>
        /// Set to true by any show request and never set back to false in this class.
        /// </summary>
        public bool isBubbleShow;
        List<GameObject> mBubbleList = new List<GameObject>();
        /// <summary>
        /// Radius in world units around the given position within which a bubble reacts to a show
        /// or hide request.
        /// </summary>
        float minDistance = .1f;
        void Start()
        {
            for (int i = 0; i < mBubbleParent.transform.childCount; i++)
            {
                mBubbleList.Add(mBubbleParent.transform.GetChild(i).transform.gameObject);
            }
        }
        public void SetBubbleStatus(bool isTrue, Vector3 pos)
        {
            if (isTrue)
            {
                isBubbleShow = true;
                for (int i = 0; i < mBubbleList.Count; i++)
                {
                    BubbleStatus bs = mBubbleList[i].GetComponent<BubbleStatus>();
                    // Bubbles already shown or still fading out are left alone.
                    if (bs.type != StatusType.Show && bs.type != StatusType.Hide && Vector3.Distance(pos, bs.transform.position) <= minDistance)
                        bs.Show();
                }
            }
            else
            {
                for (int i = 0; i < mBubbleList.Count; i++)
                {
                    BubbleStatus bs = mBubbleList[i].GetComponent<BubbleStatus>();
                    if (bs.type == StatusType.Show && Vector3.Distance(pos, bs.transform.position) <= minDistance)
                        bs.Hide();
                }
            }
        }
        public void HideAllBubble()
        {
            for (int i = 0; i < mBubbleList.Count; i++)
            {
                BubbleStatus bs = mBubbleList[i].GetComponent<BubbleStatus>();
                if (bs.type == StatusType.Show)
                    bs.Hide();
            }
        }
        public bool GetBubbleStatus()
        {
            bool tr = false;
            for (int i = 0; i < mBubbleList.Count; i++)
            {
                BubbleStatus bs = mBubbleList[i].GetComponent<BubbleStatus>();
                if (bs.type == StatusType.Show)
                {
                    // Returns on the first bubble found in the Show state. It returns false when
                    // none is shown, including when there are no bubbles.
                    return tr = true;
                }
            }
            return tr;
        }
        public void DryRun()
        {
            GetComponent<UISprite>().enabled = false;
            mDryRunEnd.SetActive(false);
            mTowelOnHair.SetActive(false);
            mDryRun.SetActive(true);
        }
        public void DryRunEnd()
        {
            GetComponent<UISprite>().enabled = false;
            mTowelOnHair.SetActive(false);
            mDryRun.SetActive(false);
            mDryRunEnd.SetActive(true);
        }
        public void SetStart()
        {
            GetComponent<UISprite>().spriteName = "Hair_1";
            mDryRun.SetActive(false);
            mDryRunEnd.SetActive(false);
            mDryRun.SetActive(false);
            mTowelOnHair.SetActive(false);
            GetComponent<UISprite>().enabled = true;
        }
        public void SetHuanZhuang()
        {
            mDryRun.SetActive(false);
            mDryRunEnd.SetActive(false);
            mDryRun.SetActive(false);
            mTowelOnHair.SetActive(false);
            GetComponent<UISprite>().enabled = false;
            transform.Find("HuanZhuangHair").gameObject.SetActive(true);
        }
        /// <summary>
        /// Only acts while HuanZhuangHair is active, so once this method hides it, it stays hidden
        /// until SetHuanZhuang shows it again.
        /// </summary>
        public void SetHuanZhuanSturt(bool isTrue)
        {
            if (transform.Find("HuanZhuangHair").gameObject && transform.Find("HuanZhuangHair").gameObject.activeSelf)
                transform.Find("HuanZhuangHair").gameObject.SetActive(isTrue);
        }
        public void SetDrySturt(int id)
        {
            // The id is appended to the prefix, so an id of 3 selects the sprite named Hair_3.
            GetComponent<UISprite>().spriteName = "Hair_" + id;
        }
        public void SetTowelOnHair(bool isTrue)
        {
            // ShuFa turns mDryRun off first, and the next line leaves it on only when the towel is
            // removed. Passing false therefore shows both the hair sprite and the dry-run object.
            ShuFa(isTrue);
            mDryRun.SetActive(!isTrue);
        }
        public void ShuFa(bool isTrue)
        {
            mDryRun.SetActive(false);
            mDryRunEnd.SetActive(false);
            mTowelOnHair.SetActive(isTrue);
            GetComponent<UISprite>().enabled = !isTrue;
        }
        public void SetWaterRun(bool isTrue)
        {
            // The object and its PlaySequenceFrame component are switched together, so the frame
            // sequence only runs while the water is visible.
            mWaterRun.SetActive(isTrue);
            mWaterRun.GetComponent<PlaySequenceFrame>().enabled = isTrue;
        }
    }
}
