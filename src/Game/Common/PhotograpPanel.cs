/*
 * A photo screen created fresh from a prefab on every Show call, with the static field pointing at
 * the latest instance. SetData wires all the buttons, hides the banner and starts guide step 14.
 * Taking a photo hides the controls, captures into the texture panel, then restores the home and
 * back buttons. Close, back and next all go through the loading screen, destroy the panel, restore
 * the banner, clear the static field and run their own callback.
 */
using UnityEngine;

namespace Game.Common
{
    public class PhotograpPanel : MonoBehaviour
    {
        public GameObject mButtonClose;
        public GameObject mFenXiang;
        public GameObject mXiaZai;
        public GameObject mPhotograp;
        public GameObject mTexturePanel;
        public GameObject mNextButton;
        public GameObject mBackButton;
        public GameObject zheZhao;


        /// <summary>
        /// Set by Show and reset to null when the panel closes through any of its exit buttons.
        /// </summary>
        public static PhotograpPanel mPhotograpPanel;

        /// <summary>
        /// Supplied by the caller; hidden while the capture runs and shown again in the capture's
        /// completion callback.
        /// </summary>
        private GameObject mHomeButton;

        /// <summary>
        /// mCallback runs after next or a mask tap; mCloseCallback runs after close or back. Both
        /// are invoked without a null check, so Show needs non-null delegates.
        /// </summary>
        private EventDelegate.Callback mCallback;
        private EventDelegate.Callback mCloseCallback;

        void Start()
        {

        }

        /// <summary>
        /// Instantiates a new panel on every call and resets its local transform under "UI Root"
        /// before handing over the callbacks.
        /// </summary>
        public static void Show(EventDelegate.Callback NextCallback, EventDelegate.Callback CloseCallback, GameObject homeButton)
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Photograph/PhotographPanel"));
            go.transform.SetParent(GameObject.Find("UI Root").transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            mPhotograpPanel = go.GetComponent<PhotograpPanel>();
            mPhotograpPanel.SetData(NextCallback, CloseCallback, homeButton);
        }

        void SetData(EventDelegate.Callback Callback, EventDelegate.Callback CloseCallback, GameObject homeButton)
        {
            GameStart.Instance.BannerController(false);
            // Close and back share one handler. The zheZhao mask acts as a next button only until
            // a photo is taken.
            UIEventListener.Get(mButtonClose).onClick = OnClickCloseButton;
            UIEventListener.Get(mBackButton).onClick = OnClickCloseButton;
            UIEventListener.Get(mNextButton).onClick = OnClickNextButton;
            UIEventListener.Get(mPhotograp).onClick = OnClickPhotograp;
            UIEventListener.Get(mXiaZai).onClick = OnClickXiaZai;
            UIEventListener.Get(mFenXiang).onClick = OnClickFenXiang;
            UIEventListener.Get(zheZhao).onClick = OnClickNextButton;

            mHomeButton = homeButton;

            mCallback = Callback;
            mCloseCallback = CloseCallback;
            NoviceGuidePanel.Instance.ShowNoviceGuide(14);
        }

        /// <summary>
        /// If guide step 14 is running, it is advanced. The photo, home and back buttons are then
        /// hidden while the capture runs; the photo button stays hidden until the panel closes.
        /// </summary>
        private void OnClickPhotograp(GameObject btn)
        {
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if(NoviceGuidePanel.Instance.GetLevelSturt(14))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }
            mPhotograp.SetActive(false);
            mHomeButton.SetActive(false);
            mBackButton.SetActive(false);

            // onClick was set with '=', so this removes the only handler. After a photo, tapping
            // the mask does nothing and only the next button leads on.
            UIEventListener.Get(zheZhao).onClick -= OnClickNextButton;
            ScreenshotsController.Instance.GetCapture(mTexturePanel.GetComponent<UITexture>(), () =>
            {
                mTexturePanel.SetActive(true);
                mHomeButton.SetActive(true);
                mBackButton.SetActive(true);

                // The guide continues at step 15 when GetClcikSturt(15) is true, otherwise at step
                // 16.
                NoviceGuidePanel.Instance.ShowNoviceGuide(NoviceGuidePanel.Instance.GetClcikSturt(15) ? 15 : 16);

            });

            

        }

        private void OnClickXiaZai(GameObject btn)
        {

        }

        private void OnClickFenXiang(GameObject btn)
        {

        }

        /// <summary>
        /// All teardown happens inside ShowLoading's callback, so the panel stays alive until the
        /// loading screen calls back.
        /// </summary>
        void OnClickCloseButton(GameObject btn)
        {
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            GameController.Instance.ShowLoading(() =>
            {
                mTexturePanel.SetActive(false);
                mPhotograp.SetActive(true);
                Destroy(this.gameObject);
                GameStart.Instance.BannerController(true);
                mPhotograpPanel = null;
                mCloseCallback();
               
            });
            
        }

        /// <summary>
        /// Guide steps 15 and 16 are checked separately, so whichever of them is running gets
        /// advanced before leaving.
        /// </summary>
        void OnClickNextButton(GameObject btn)
        {
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if(NoviceGuidePanel.Instance.GetLevelSturt(15))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }
            if(NoviceGuidePanel.Instance.GetLevelSturt(16))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }
            GameController.Instance.ShowLoading(() =>
            {
                mTexturePanel.SetActive(false);
                mPhotograp.SetActive(true);
                Destroy(this.gameObject);
                GameStart.Instance.BannerController(true);
                mPhotograpPanel = null;
                mCallback();
                
            });
        }

    }
}
