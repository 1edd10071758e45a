/*
 * Runs the wedding decoration screen. The player selects one part (arch, column or carpet) and
 * cycles its sprite through styles 1 to 3 with the left and right buttons. Show wires every button
 * and preselects the arch unless novice guide step 22 takes over. The yes button hides the
 * controls, tweens the characters forward and later opens the photo panel. That panel's close
 * callback reverses those steps, while its other callback tears the panel down. Selecting a part
 * opens an analytics level named in oldName, which is finished on the next selection or on
 * destroy.
 */
using SOLMEREN.Common.View;
using System;
using UnityEngine;

namespace Game.Wedding
{
    public class WeddingPanel : MonoBehaviour
    {
        public UISprite mArch;
        public UISprite mColumn;
        public UISprite mCarpet;
        public GameObject mYesButton;
        public GameObject mHomeButton;
        public GameObject mLeftButton;
        public GameObject mRightButton;

        public TweenPosition mBoy;
        public TweenPosition mGirl;
        /// <summary>
        /// The currently selected part; LeftButton and RightButton change the style of this part
        /// only.
        /// </summary>
        public SpriteType type;
        GameObject oldButton;
        /// <summary>
        /// Current style number for each part, kept between 1 and 3 by the arrow buttons and used
        /// to build sprite names such as Arch_2.
        /// </summary>
        int archIndex = 1, carpetIndex = 1, columnIndex = 1;
        /// <summary>
        /// Set on each part selection and cleared by the next arrow press. That press sends oldName
        /// as a custom event, so at most one event is sent per selection.
        /// </summary>
        public bool isOnece = false;
        /// <summary>
        /// Name of the analytics level currently open for the selected part, or empty when none is
        /// open.
        /// </summary>
        string oldName = "";
        void Start()
        {
            // OnDestroy removes this same handler, so the listener goes away with the panel.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
        }
        void OnDestroy()
        {
            Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.RemoveData();   
     		SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
            // Both the screen-wide level and any part level still open are finished here,
            // whichever way the panel is destroyed.
            ADManager.Instance.FinishLevel("enter_hunli");
            if (oldName != "")
            {
                ADManager.Instance.FinishLevel(oldName);
                oldName = "";
            }
        }
        void GmaeIn(object o)
        {
            ADManager.Instance.OpenAd("game_in");
        }
        public void Show()
        {
            SetData();
        }

        void SetData()
        {
            SetSpriteData(mArch.gameObject, SpriteType.Arch);
            SetSpriteData(mColumn.gameObject, SpriteType.Column);
            SetSpriteData(mCarpet.gameObject, SpriteType.Carpet);

            // Handlers are assigned rather than added, so calling Show again replaces them instead
            // of stacking them.
            UIEventListener.Get(mYesButton).onClick = OnClickYesButton;
            UIEventListener.Get(mHomeButton).onClick = OnClickHome;
            UIEventListener.Get(mLeftButton).onClick = LeftButton;
            UIEventListener.Get(mRightButton).onClick = RightButton;

            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetClcikSturt(22))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(22);
            }
            else
            {
                // Preselecting the arch goes through the normal click path. As a result, type
                // becomes Arch, its button is highlighted and the enter_hunli_3 level starts.
                SwitchoverSprite(mArch.transform.Find("Button").gameObject);
            }

            // SwitchoverSprite checks the same ad flags as this line before it lets the carpet be
            // selected.
            mCarpet.transform.Find("Button").transform.Find("Ad").gameObject.SetActive(Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayWeddingAd));
            mCarpet.transform.Find("Button").transform.Find("Ad").gameObject.SetActive(ADManager.Instance.isDjAdReady);
            if (ADManager.Instance.isDjAdReady)
            {
                Singleton<YMStatistics>.Instance.OnVideoShow("dj_mfzs");
            }
            ADManager.Instance.IsAdReady("dj_mfzs");
            ADManager.Instance.StartLevel("enter_hunli");
        }

        void OnClickHome(GameObject Btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Exit is passed as a callback rather than run directly, so the teardown happens only
            // if QuitController invokes it.
            QuitController.Eixt(delegate
            {
                Exit();
            });
        }

        public void Exit()
        {
            // The teardown runs inside the ShowLoading callback. Clearing
            // WeddingController.mWeddingPanel makes the next ShowPanel build a new panel.
            Singleton<GameController>.Instance.ShowLoading(delegate
            {
                Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.RemoveData();
                Destroy(gameObject);
                Singleton<WeddingController>.Instance.mWeddingPanel = null;
                MainPanel.Instance.PanelClose();
            });
        }
        void OnClickYesButton(GameObject btn)
        {
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(22))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 3;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }

            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // The part buttons, the arrows and this yes button are hidden, and the characters are
            // tweened forward, before the photo panel opens. PhotograCloseCallBack undoes each of
            // these.
            mArch.transform.Find("Button").gameObject.SetActive(false);
            mCarpet.transform.Find("Button").gameObject.SetActive(false);
            mColumn.transform.Find("Button").gameObject.SetActive(false);
            mLeftButton.SetActive(false);
            mRightButton.SetActive(false);
            mBoy.enabled = true;
            mBoy.PlayForward();
            mGirl.enabled = true;
            mGirl.PlayForward();
            btn.SetActive(false);
            // The photo panel is queued with a delay of 1 instead of opening at once.
            SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
            {
                Game.Common.PhotograpPanel.Show(PhotograpCallback, PhotograCloseCallBack, mHomeButton);
            }, 1f, "");
        }
        void PhotograCloseCallBack()
        {
            mArch.transform.Find("Button").gameObject.SetActive(true);
            mCarpet.transform.Find("Button").gameObject.SetActive(true);
            mColumn.transform.Find("Button").gameObject.SetActive(true);
            mHomeButton.SetActive(true);
            mYesButton.SetActive(true);
            mLeftButton.SetActive(true);
            mRightButton.SetActive(true);
            // Enabling the tweens and playing them in reverse sends the boy and girl back to their
            // tween start positions.
            mBoy.enabled = true;
            mBoy.PlayReverse();
            mGirl.enabled = true;
            mGirl.PlayReverse();

        }

        public void PhotograpCallback()
        {
            // Same teardown as the Exit callback but without the loading screen; OnDestroy then
            // finishes the analytics levels.
            Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.RemoveData(); 
            Destroy(gameObject);
            Singleton<WeddingController>.Instance.mWeddingPanel = null;
            MainPanel.Instance.PanelClose();
        }

        void SetSpriteData(GameObject go, SpriteType type)
        {
            // The part type is stored on the part's Button child, where SwitchoverSprite reads it
            // back to know which part was tapped.
            SOLMEREN.Lib.GameObjectData.Get(go.transform.Find("Button").gameObject).SetValue(type);
            UIEventListener.Get(go.transform.Find("Button").gameObject).onClick = SwitchoverSprite;
        }
        void SwitchoverSprite(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(22))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }


            // When an ad is ready, the tapped button is the carpet and the gift bag allows the
            // wedding ad, the tap only registers an ad event whose callback hides the Ad child. It
            // then returns without selecting the carpet, so type and the highlight stay as they
            // were.
            if (ADManager.Instance.isDjAdReady && (SpriteType)SOLMEREN.Lib.GameObjectData.Get(btn).Data == SpriteType.Carpet && Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayWeddingAd))
            {
                Singleton<GiftBagController>.Instance.AddWeddingAdEvent(() =>
                {
                    btn.transform.Find("Ad").gameObject.SetActive(false);
                }, true);
                return;
            }

            type = (SpriteType)SOLMEREN.Lib.GameObjectData.Get(btn).Data;

            // Only one part button is highlighted at a time: the previous one goes back to
            // Button_0 before this one becomes Button_1.
            if (oldButton)
                oldButton.GetComponent<UISprite>().spriteName = "Button_0";
            btn.GetComponent<UISprite>().spriteName = "Button_1";
            oldButton = btn;

            HairdressingRecordTime(type);
        }

        private void HairdressingRecordTime(SpriteType type)
        {
            isOnece = true;
            // The previous part's level is finished before the new one starts, so only one part
            // level is open at a time.
            if (oldName != "")
            {
                ADManager.Instance.FinishLevel(oldName);
                oldName = "";
            }
            string levelName = "";
            // The level suffix does not follow the order of the cases: Arch maps to 3, Column to 1
            // and Carpet to 2.
            switch (type)
            {
                case SpriteType.Arch:
                    levelName = "enter_hunli_3";
                    break;
                case SpriteType.Column:
                    levelName = "enter_hunli_1";
                    break;
                case SpriteType.Carpet:
                    levelName = "enter_hunli_2";
                    break;
            }
            ADManager.Instance.StartLevel(levelName);
            oldName = levelName;
        }
        void LeftButton(GameObject go)
        {

            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(22))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            if (isOnece)
            {
                isOnece = false;
                ADManager.Instance.TJCustomEvent(oldName);
            }

            // Any type other than Arch or Carpet falls through to the column.
            int styleIndex = type == SpriteType.Arch ? archIndex : type == SpriteType.Carpet ? carpetIndex : columnIndex;
            GameObject part = type == SpriteType.Arch ? mArch.gameObject : type == SpriteType.Carpet ? mCarpet.gameObject : mColumn.gameObject;
            switch (type)
            {
                case SpriteType.Arch:
                    archIndex++;
                    break;
                case SpriteType.Carpet:
                    carpetIndex++;
                    break;
                case SpriteType.Column:
                    columnIndex++;
                    break;
            }
            // styleIndex is a copy taken before the increment, so it moves in step with the stored
            // index; going past 3 wraps both to 1.
            styleIndex++;
            // Worked case: with Arch at style 3, archIndex becomes 4 and styleIndex becomes 4.
            // Both then wrap to 1 and the sprite becomes Arch_1.
            if (styleIndex > 3)
            {
                switch (type)
                {
                    case SpriteType.Arch:
                        archIndex = 1;
                        break;
                    case SpriteType.Carpet:
                        carpetIndex = 1;
                        break;
                    case SpriteType.Column:
                        columnIndex = 1;
                        break;
                }
                styleIndex = 1;
            }
            // Enum.GetName turns the type into its name, so Carpet at style 2 gives the sprite
            // Carpet_2. MakePixelPerfect then resizes the sprite to that image.
            part.GetComponent<UISprite>().spriteName = Enum.GetName(typeof(SpriteType), (int)type) + "_" + styleIndex;
            part.GetComponent<UISprite>().MakePixelPerfect();
        }
        void RightButton(GameObject go)
        {

            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(22))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            if (isOnece)
            {
                isOnece = false;
                ADManager.Instance.TJCustomEvent(oldName);
            }
            // Mirrors LeftButton in the other direction. With Column at style 1, columnIndex and
            // styleIndex drop to 0, both wrap to 3, and the sprite becomes Column_3.
            int styleIndex = type == SpriteType.Arch ? archIndex : type == SpriteType.Carpet ? carpetIndex : columnIndex;
            GameObject part = type == SpriteType.Arch ? mArch.gameObject : type == SpriteType.Carpet ? mCarpet.gameObject : mColumn.gameObject;

            switch (type)
            {
                case SpriteType.Arch:
                    archIndex--;
                    break;
                case SpriteType.Carpet:
                    carpetIndex--;
                    break;
                case SpriteType.Column:
                    columnIndex--;
                    break;
            }
            styleIndex--;
            if (styleIndex <= 0)
            {
                switch (type)
                {
                    case SpriteType.Arch:
                        archIndex = 3;
                        break;
                    case SpriteType.Carpet:
                        carpetIndex = 3;
                        break;
                    case SpriteType.Column:
                        columnIndex = 3;
                        break;
                }
                styleIndex = 3;
            }
            part.GetComponent<UISprite>().spriteName = Enum.GetName(typeof(SpriteType), (int)type) + "_" + styleIndex;
            part.GetComponent<UISprite>().MakePixelPerfect();
        }
        //换装女孩
        public void Transformers_Girl(GameObject girl)
        {
            if (girl == null)
            {
                mGirl.transform.Find("Start").gameObject.SetActive(true);
                return;
            }
            mGirl.transform.Find("Start").gameObject.SetActive(false);
            // The character is reparented under the girl tween object, and its local position,
            // rotation and scale are reset so it moves with the tween.
            girl.transform.parent = mGirl.transform;
            girl.transform.localPosition = Vector3.zero;
            girl.transform.localEulerAngles = Vector3.zero;
            girl.transform.localScale = Vector3.one;
            // Child 0 is shown only when GetData returns -1 for FaXingGirl. Child 1 is shown only
            // when it returns -1 for both ChangQun and DuanQun.
            girl.transform.GetChild(0).gameObject.SetActive(Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.GetData(Game.ChangesClothes.ClothesType.FaXingGirl) == -1);
            girl.transform.GetChild(1).gameObject.SetActive(Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.GetData(Game.ChangesClothes.ClothesType.ChangQun) == -1 && Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.GetData(Game.ChangesClothes.ClothesType.DuanQun) == -1);
            // Deactivating and reactivating the tween object makes Unity run OnDisable and
            // OnEnable on it and its children, including the newly attached character.
            mGirl.gameObject.SetActive(false);
            mGirl.gameObject.SetActive(true);
        }
        //换装男孩
        public void Transformers_Boy(GameObject boy)
        {
            if (boy == null)
            {
                mBoy.transform.Find("Start").gameObject.SetActive(true);
                return;
            }
            mBoy.transform.Find("Start").gameObject.SetActive(false);
            boy.transform.parent = mBoy.transform;
            boy.transform.localPosition = Vector3.zero;
            boy.transform.localEulerAngles = Vector3.zero;
            boy.transform.localScale = Vector3.one;
            // For the boy, child 0 follows ChenYi and child 2 follows FaXingBody in the same way;
            // child 1 is left as it is.
            boy.transform.GetChild(0).gameObject.SetActive(Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.GetData(Game.ChangesClothes.ClothesType.ChenYi) == -1);
            boy.transform.GetChild(2).gameObject.SetActive(Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.GetData(Game.ChangesClothes.ClothesType.FaXingBody) == -1);
            mBoy.gameObject.SetActive(false);
            mBoy.gameObject.SetActive(true);
        }
    }
}
