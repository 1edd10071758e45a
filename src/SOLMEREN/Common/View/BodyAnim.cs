/*
 * Plays an entrance animation on a UI object and can play it backwards as an exit. Awake builds or
 * reuses a scale or position tween chosen by animType. Position tweens start one screen width or
 * height away and run toward mDestination, or toward the parent's origin when there is no
 * destination. FormRight hands its setup to DelayedTask together with a check on StartPos.
 * OnEnable restarts the entrance each time the object is enabled, and BodyPlayReverse runs it
 * backwards and reports when it ends.
 */
using UnityEngine;

namespace SOLMEREN.Common.View
{
    public class BodyAnim : MonoBehaviour
    {
        /// <summary>
        /// Optional target. Its world position is where the position tweens end, and its localScale
        /// is where Biger ends. When it is set, the object needs a parent, because the position
        /// cases convert through transform.parent.
        /// </summary>
        public Transform mDestination;
        public float mDuration = 0.3f;

        /// <summary>
        /// Stays null until StartPos is assigned; the getter reads .Value, so it throws
        /// InvalidOperationException before then.
        /// </summary>
        private Vector3? mStartPos = null;
        public Vector3 StartPos
        {
            set
            {
                mStartPos = value;
            }
            get
            {
                return mStartPos.Value;
            }
        }


        /// <summary>
        /// The destination's world position taken in Awake, with z forced to 0. FormRight's setup
        /// runs later and uses this value instead of reading mDestination again.
        /// </summary>
        private Vector3 temp;
        public enum AnimType
        {
            Biger,
            FormTop,
            FormBottom,
            FormLeft,
            FormRight
        }
        /// <summary>
        /// Read in Awake and in OnEnable. Changing it later does not rebuild the tweens, and
        /// OnEnable then looks for the tween belonging to the new type.
        /// </summary>
        public AnimType animType;
        void Awake()
        {
            if (mDestination)
            {
                temp = new Vector3(mDestination.position.x,mDestination.position.y,0);
            }
            switch (animType)
            {
                case AnimType.Biger:
                    {
                        // GetComponent comes first, so a tween already on the object is
                        // reconfigured instead of a second one being added.
                        TweenScale templeBiger = gameObject.GetComponent<TweenScale>();
                        if (templeBiger == null)
                        {
                            templeBiger = gameObject.AddComponent<TweenScale>();
                        }
                        templeBiger.from = Vector3.zero;
                        templeBiger.to = mDestination ? mDestination.localScale : Vector3.one;
                        // Every case uses this same curve, so the copies have to be changed
                        // together.
                        templeBiger.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                        templeBiger.duration = mDuration;
                    }
                    break;
                case AnimType.FormTop:
                    {
                        TweenPosition templeFormTop = gameObject.GetComponent<TweenPosition>();
                        if (templeFormTop == null)
                        {
                            templeFormTop = gameObject.AddComponent<TweenPosition>();
                        }
                        // The offset is the screen's pixel height used directly in local units,
                        // and it is measured from the parent's origin, not from the destination.
                        // FormBottom and FormLeft do the same downward and to the left.
                        templeFormTop.from = Vector3.zero + new Vector3(0, Screen.height, 0);
                        // TweenPosition works in local space, so the destination's world position
                        // is taken into the parent's space.
                        templeFormTop.to = mDestination ? transform.parent.InverseTransformPoint(mDestination.position) : Vector3.zero;
                        templeFormTop.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                        templeFormTop.duration = mDuration;
                    }
                    break;
                case AnimType.FormBottom:
                    {
                        TweenPosition templeFormBottom = gameObject.GetComponent<TweenPosition>();
                        if (templeFormBottom == null)
                        {
                            templeFormBottom = gameObject.AddComponent<TweenPosition>();
                        }
                        templeFormBottom.from = Vector3.zero + new Vector3(0, -Screen.height, 0);
                        templeFormBottom.to = mDestination ? transform.parent.InverseTransformPoint(mDestination.position) : Vector3.zero;
                        templeFormBottom.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                        templeFormBottom.duration = mDuration;
                    }
                    break;
                case AnimType.FormLeft:
                    {
                        TweenPosition templeFormLeft = gameObject.GetComponent<TweenPosition>();
                        if (templeFormLeft == null)
                        {
                            templeFormLeft = gameObject.AddComponent<TweenPosition>();
                        }
                        templeFormLeft.from = Vector3.zero + new Vector3(-Screen.width, 0, 0);
                        templeFormLeft.to = mDestination ? transform.parent.InverseTransformPoint(mDestination.position) : Vector3.zero;
                        templeFormLeft.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                        templeFormLeft.duration = mDuration;
                    }
                    break;
                case AnimType.FormRight:
                    {
                      
                        // The setup is passed to DelayedTask as a callback, along with a condition
                        // that becomes true once StartPos has been set. The object is activated
                        // inside that callback, so a FormRight object is built and shown from
                        // there, not in Awake itself.
                        DelayedTask.Instance.AddDelayedTask(()=> {
                            gameObject.SetActive(true);
                            #region 123
                            TweenPosition templeFormRight = gameObject.GetComponent<TweenPosition>();
                            if (templeFormRight == null)
                            {
                                templeFormRight = gameObject.AddComponent<TweenPosition>();
                            }
                            // A StartPos that has been set is used as the local start as it is.
                            // Otherwise the start is one screen width to the right of the parent's
                            // origin.
                            templeFormRight.from = mStartPos != null ? mStartPos.Value : Vector3.zero + new Vector3(Screen.width, 0, 0);
                            // temp is converted into the parent's space at the moment the callback
                            // runs.
                            templeFormRight.to = mDestination ? transform.parent.InverseTransformPoint(temp) : Vector3.zero;
                            templeFormRight.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                            templeFormRight.duration = mDuration;

                            TweenScale templeFormRightc = gameObject.GetComponent<TweenScale>();
                            if (templeFormRightc == null)
                            {
                                templeFormRightc = gameObject.AddComponent<TweenScale>();
                            }
                            // FormRight also scales from zero up to unit scale while it slides,
                            // and ignores the destination's scale.
                            templeFormRightc.from = Vector3.zero;
                            templeFormRightc.to = Vector3.one;
                            templeFormRightc.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.84f, 1, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1, 1, -0.6249995f, -0.6249995f));
                            templeFormRightc.duration = mDuration; 
                            #endregion
                        }, ()=> {return mStartPos != null; });
                    }
                    break;
                default:
                    break;
            }
        }

        void OnEnable()
        {
            // Each enable restarts the entrance forward from its start values, also after a
            // reverse play.
            switch (animType)
            {
                // Awake runs before the first OnEnable, so for every type except FormRight the
                // tweens already exist here. FormRight's tweens are found only after its callback
                // has added them; until then nothing plays.
                case AnimType.Biger:
                    {
                        TweenScale templeBiger = gameObject.GetComponent<TweenScale>();
                        if (templeBiger != null)
                        {
                            templeBiger.PlayForward();
                            templeBiger.ResetToBeginning();
                        }
                    }
                    break;
                case AnimType.FormTop:
                    {
                        TweenPosition templeFormTop = gameObject.GetComponent<TweenPosition>();
                        if (templeFormTop != null)
                        {
                            templeFormTop.PlayForward();
                            templeFormTop.ResetToBeginning();
                        }
                    }
                    break;
                case AnimType.FormBottom:
                    {
                        TweenPosition templeFormBottom = gameObject.GetComponent<TweenPosition>();
                        if (templeFormBottom != null)
                        {
                            templeFormBottom.PlayForward();
                            templeFormBottom.ResetToBeginning();
                        }
                    }
                    break;
                case AnimType.FormLeft:
                    {
                        TweenPosition templeFormLeft = gameObject.GetComponent<TweenPosition>();
                        if (templeFormLeft != null)
                        {
                            templeFormLeft.PlayForward();
                            templeFormLeft.ResetToBeginning();
                        }
                    }
                    break;
                case AnimType.FormRight:
                    {
                        TweenPosition templeFormRight = gameObject.GetComponent<TweenPosition>();
                        if (templeFormRight != null)
                        {
                            templeFormRight.PlayForward();
                            templeFormRight.ResetToBeginning();
                        }
                        TweenScale templeFormRightc = gameObject.GetComponent<TweenScale>();
                        if (templeFormRightc != null)
                        {
                            templeFormRightc.PlayForward();
                            templeFormRightc.ResetToBeginning();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the entrance tweens backwards and calls data once, when the reversed tween holding
        /// the callback finishes. If the object has neither tween, both blocks are skipped and data
        /// is never called.
        /// </summary>
        public void BodyPlayReverse(EventDelegate.Callback data)
        {
            // The finish callback goes on the position tween, or on the scale tween where there is
            // none (Biger). It removes itself when it runs, so later entrances do not call it.
            UITweener owner = null;
            EventDelegate finish = null;
            // owner and finish are captured as variables, so the lambda sees the tween assigned
            // below and can remove the very delegate it is running in.
            finish = new EventDelegate(() =>
            {
                owner.RemoveOnFinished(finish);
                data();
            });
            if (gameObject && gameObject.GetComponent<TweenPosition>())
            {
                gameObject.GetComponent<TweenPosition>().PlayReverse();
                owner = gameObject.GetComponent<TweenPosition>();
                owner.AddOnFinished(finish);
            }
            if (gameObject && gameObject.GetComponent<TweenScale>())
            {
                // In FormRight both tweens reverse together but only the position tween reports
                // the end. Both were given mDuration, so they end at the same time.
                gameObject.GetComponent<TweenScale>().PlayReverse();
                if (owner == null)
                {
                    owner = gameObject.GetComponent<TweenScale>();
                    owner.AddOnFinished(finish);
                }
            }
        }

        /// <summary>
        /// Returns where btu would sit in the local space of UI Root/DianJiParent. It clones btu
        /// and puts the clone at btu's world position. The reparent keeps that world position, and
        /// the clone gets zero local rotation and unit scale before its localPosition is read.
        /// </summary>
        public Vector3 GetLocalPosition(GameObject btu)
        {
            GameObject copy = Instantiate(btu);
            copy.transform.position = btu.transform.position;
            // GameObject.Find returns null when that path does not exist, and reading .transform
            // then throws.
            copy.transform.SetParent(UnityEngine.GameObject.Find("UI Root/DianJiParent").transform);
            copy.transform.localEulerAngles = Vector3.zero;
            copy.transform.localScale = Vector3.one;
            Vector3 pos = copy.transform.localPosition;
            // Destroy takes effect at the end of the frame, so the clone stays in the scene until
            // then.
            Destroy(copy);
            return pos;
        }
    }
}
