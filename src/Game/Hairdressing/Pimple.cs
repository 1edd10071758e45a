/*
 * A two-stage blemish made of two children. HidePimple starts a 0.4 s alpha tween on one child and
 * marks that child InWork. When the tween ends, CallBack marks the child Hide, updates the guide,
 * resets its colour and deactivates it. Finishing child 0 also reveals child 1.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class Pimple : MonoBehaviour
    {
        /// <summary>
        /// The first two children, looked up in Start; they must exist before HidePimple runs.
        /// </summary>
        private GameObject mPimple_1;
        private GameObject mPimple_2;
        /// <summary>
        /// Show means waiting for the tool, InWork that a fade is running, Hide that it is done.
        /// </summary>
        public StatusType type_1 = StatusType.Show;
        public StatusType type_2 = StatusType.Show;
        /// <summary>
        /// CallBack reads this to know which child finished, so it reflects the most recent
        /// HidePimple call.
        /// </summary>
        private bool isPimple_1 = false;

        void Start()
        {
            mPimple_1 = transform.GetChild(0).gameObject;
            mPimple_2 = transform.GetChild(1).gameObject;
        }

        public void HidePimple(bool isTrue)
        {
            isPimple_1 = isTrue;
            TweenAlpha T = AddTween(isTrue ? mPimple_1 : mPimple_2);
            if (isPimple_1)
                type_1 = StatusType.InWork;
            else
                type_2 = StatusType.InWork;
            T.PlayForward();
        }

        private TweenAlpha AddTween(GameObject go)
        {
            TweenAlpha T = go.GetComponent<TweenAlpha>();
            if (!T)
                T = go.AddComponent<TweenAlpha>();

            T.from = 1;
            // Child 0 fades to half alpha and child 1 to fully transparent; both are deactivated
            // when the tween finishes.
            T.to = isPimple_1 ? 0.5f : 0;
            T.duration = 0.4f;
            // ResetToBeginning makes a reused tween start again from full alpha.
            T.ResetToBeginning();
            T.AddOnFinished(new EventDelegate.Callback(CallBack));
            return T;
        }

        private void CallBack()
        {
            GameObject pimple;
            if (isPimple_1)
            {
                pimple = mPimple_1;
                type_1 = StatusType.Hide;
                if (NoviceGuidePanel.Instance.GetLevelSturt(6))
                {
                    NoviceGuidePanel.Instance.NoviceGuideList[6].SetActive(false);
                    NoviceGuidePanel.Instance.ShowNoviceGuide(7);
                }
                // The second child appears only after the first child's fade completes.
                mPimple_2.SetActive(true);
            }

            else
            {
                pimple = mPimple_2;
                type_2 = StatusType.Hide;
                if (NoviceGuidePanel.Instance.GetLevelSturt(7))
                {
                    NoviceGuidePanel.Instance.NoviceGuideList[7].SetActive(false);
                }
            }

                
            if (pimple)
            {
                // The colour goes back to opaque white before the object is deactivated, so a
                // reactivated child shows at full opacity.
                pimple.GetComponent<UISprite>().color =SOLMEREN.Lib.ColorUtil.GetColorByString("FFFFFF");
                pimple.SetActive(false);
            }



        }

    }
}
