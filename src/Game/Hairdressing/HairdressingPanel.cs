/*
 * Runs a two-stage beauty screen on one shared character: first a hair and face care stage, then a
 * make-up stage. SetHairdressingData builds the first tool carousel. Each time UICenterOnChild
 * centers a tool, CenterProcessor closes the previous ADManager level, opens the new one and sets
 * up the character for that tool. Clicking mGoToMaskup the first time shows a loading screen whose
 * callback runs SetMakeupData. SetMakeupData swaps the button handlers and builds the make-up
 * carousel, which flows through CenterProcessor_M in the same way. The second click hands the
 * character to the clothes controller and destroys this panel. mCurrIndex, oldType and
 * FinishCallback are shared by both stages, and OnDestroy closes whatever level is still open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Hairdressing
{
    public class HairdressingPanel : MonoBehaviour
    {
        //头发
        public Transform mCharacter;
        public Transform mFaceWashBubbleParent;
        public GameObject mWater;
        public GameObject mSetPanel;
        public ToolType mItemType;
        /// <summary>
        /// Looked up lazily by CloseEyes as the child "CloseEyes" of the character, then cached so
        /// later calls skip the Find.
        /// </summary>
        private GameObject mCloseEyes;
        public GameObject mLeftButton, mRightButton;
        public Transform mToolParent;
        public Transform mDianParent;
        public GameObject mZangLiang;
        public GameObject mHomeButton;
        /// <summary>
        /// Filled by SetHairdressingData from the children of mFaceWashBubbleParent. Each entry
        /// must carry a BubbleStatus, because the bubble loops use GetComponent's result without
        /// checking it.
        /// </summary>
        List<GameObject> mFaceWashBubbleList = new List<GameObject>();
        /// <summary>
        /// Radius in world units used by SetFaceWashBubbleStatus. A bubble 0.08 from the touch
        /// point is affected; one at 0.12 is not.
        /// </summary>
        private float minDistance = 0.1f;
        public Transform mDragItemParent;
        public MaskTextureController mMaskTextureController;
        public GameObject mHairdressing;
        public GameObject mMakeup;
        public UISprite mEyelash;
        public UISprite mLipstick;

        void Start()
        {
            // Home asks for quit confirmation. The settings panel spawns the click effect at the
            // mouse's world position before opening.
            UIEventListener.Get(mHomeButton).onClick = OnClickHome;
            UIEventListener.Get(mSetPanel).onClick = delegate (GameObject go)
            {
                Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                SetPanel.Instance.Show();
            };
            // Every LoadingClose event while this panel lives calls GmaeIn. OnDestroy removes the
            // listener so a destroyed panel is not called back.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
        }

        #region 点击响应事件
        /// <summary>
        /// Removes all three LoadingClose listeners this class may add, whether or not they were
        /// added.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.RemoveData();
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, NoviceGuideShampoo);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, NoviceGuideMeiTong);
            // Runs the finisher of whichever stage is current: "enter_meir" in the hair stage,
            // "enter_meiz" after SetMakeupData. It is then cleared so it cannot fire twice.
            if (FinishCallback != null)
            {
                FinishCallback();
                FinishCallback = null;
            }
            // An empty oldType means no per-tool level is open. Otherwise the tool level still
            // running is finished here, so leaving mid-tool still pairs every StartLevel with a
            // FinishLevel.
            if (oldType != "")
            {
                ADManager.Instance.FinishLevel(oldType);
                oldType = "";
            }
        }
        void GmaeIn(object o)
        {
            // Requests the ad for "game_in" each time a loading screen closes.
            ADManager.Instance.OpenAd("game_in");
        }
        #region 化妆化完完成按钮
        /// <summary>
        /// 点击进入化妆
        /// </summary>
        /// <param name="btn"></param>
        void OnClickGoToButton_1(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Advances the novice guide only when guide step 8 is the one active, hiding its
            // object first.
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(8))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[8].SetActive(false);
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            ADManager.Instance.OpenAd("level_win");
            // The stage switch happens inside the loading callback, so the make-up setup runs
            // behind the loading screen. Passing false keeps SetPlayerSturt from calling the brow,
            // pimple and ZangLian hide steps, although HildRedundant still deactivates the brow
            // and pimple objects.
            Singleton<GameController>.Instance.ShowLoading(delegate
            {
                SetMakeupData(false);
            });
        }
        /// <summary>
        /// 点击离开化妆
        /// </summary>
        /// <param name="btn"></param>
        void OnClickGoToButton_2(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            ADManager.Instance.OpenAd("level_win");
            // Reached only after SetMakeupData has moved this handler onto mGoToMaskup; guide step
            // 11 is the one GotoMaskup shows for lipstick_2.
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(11))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            Singleton<GameController>.Instance.ShowLoading(delegate
            {
                // The character is reparented to the object named "UI Root" and shrunk through its
                // sprite's fill amount. This happens before this panel's object is destroyed, and
                // the character is then passed to the clothes controller.
                mCharacter.transform.parent = GameObject.Find("UI Root").transform;
                mCharacter.GetComponent<UISprite>().fillAmount = 0.45f;
                mCharacter.GetComponentInChildren<DryController>().SetHuanZhuang();
                Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.ShowPanel(true, mCharacter.gameObject);
                // Clears the controller's reference so nothing keeps using the destroyed panel.
                Singleton<HairdressingController>.Instance.mHairdressingPanel = null;
                Destroy(gameObject);
            });
        } 
        #endregion

        /// <summary>
        /// 设置化妆数据
        /// </summary>
        public void SetHairdressingData()
        {
            // Opens the stage-wide "enter_meir" level. FinishCallback holds its matching finish,
            // which SetMakeupData or OnDestroy later runs.
            ADManager.Instance.StartLevel("enter_meir");
            FinishCallback = delegate ()
            {
                ADManager.Instance.FinishLevel("enter_meir");
            };
            //给进入化妆按钮 赋值事件
            UIEventListener.Get(mGoToMaskup).onClick += OnClickGoToButton_1;
            // Removing OnClickGoToButton_2 keeps a single handler on mGoToMaskup for this stage,
            // so one click cannot run both transitions.
            UIEventListener.Get(mGoToMaskup).onClick -= OnClickGoToButton_2;
            //按钮设置为false
            mGoToMaskup.SetActive(false);
            //设置人物数据
            SetPlayerSturt_H();
            //初始化气泡List
            for (int i = 0; i < mFaceWashBubbleParent.childCount; i++)
            {
                // The lists are appended to, not cleared, so this setup assumes it runs once per
                // panel.
                mFaceWashBubbleList.Add(mFaceWashBubbleParent.GetChild(i).gameObject);
            }
            //克隆工具List
            for (int i = 0; i < mToolParent.childCount; i++)
            {
                mToolItemList.Add(mToolParent.GetChild(i).gameObject);
                // Each tool child stores its position as a ToolType. The child order under
                // mToolParent must therefore match the ToolType order, since OnCenterCallback
                // turns that value back into the index and type.
                SOLMEREN.Lib.GameObjectData.Get(mToolItemList[i]).SetValue((ToolType)i);
            }
            //克隆点List
            for (int i = 0; i < mDianParent.childCount; i++)
            {
                mDianList.Add(mDianParent.GetChild(i).gameObject);
            }
            //设置化妆界面左右按钮
            //必须反绑定
            UIEventListener.Get(mLeftButton).onClick -= OnClickLiftButton_M;
            UIEventListener.Get(mRightButton).onClick -= OnClickRightButton_M;

            // The = assignment replaces whatever handler the button held, including the make-up
            // handlers, so only the hair-stage slide logic responds.
            UIEventListener.Get(mLeftButton).onClick = OnClickLiftButton;
            UIEventListener.Get(mRightButton).onClick = OnClickRightButton;
            // The carousel drives all tool changes: centering by drag or by SetSlide both reach
            // CenterProcessor through this callback.
            mToolParent.GetComponent<UICenterOnChild>().onCenter += OnCenterCallback;
            // Centering on tool 0 also sets the arrow visibility, and through the callback opens
            // the first tool level.
            SetSlide(0);
        }

        /// <summary>
        /// 设置人物所处化妆阶段
        /// </summary>
        private void SetPlayerSturt_H()
        {
            // Puts the character's hair back into its starting state and shows only the
            // hairdressing root.
            mCharacter.GetComponentInChildren<DryController>().SetStart();
            mHairdressing.SetActive(true);
            mMakeup.SetActive(false);
        }
        #endregion
        #region 化妆部分

        #region 进入化妆界面前的功能
        /// <summary>
        /// 点击离开化妆界面 按钮响应 
        /// </summary>
        /// <param name="btn"></param>
        public GameObject mGoToMaskup;
        /// <summary>
        /// Holds the finish call for the stage-wide level, so OnDestroy and SetMakeupData can close
        /// it without knowing which stage is running.
        /// </summary>
        private EventDelegate.Callback FinishCallback = null;
        void OnClickHome(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Exit runs only if QuitController.Eixt invokes the callback, which is where the
            // player's confirmation is handled.
            QuitController.Eixt(delegate ()
            {
                Exit();
            });

        }
        /// <summary>
        /// 点击离开化妆界面 功能和按钮响应
        /// </summary>
        public void Exit()
        {
            // Clearing data and the controller reference happens inside the loading callback,
            // before the panel is destroyed and the main panel closed.
            Singleton<GameController>.Instance.ShowLoading(delegate
            {
                Singleton<Game.ChangesClothes.ChangesClothesModel>.Instance.RemoveData();
                Singleton<HairdressingController>.Instance.mHairdressingPanel = null;

                Destroy(gameObject);
                MainPanel.Instance.PanelClose();
            });
        }
        #endregion
        #region 头发化妆的工具选择 

        public Transform mToolParent_M, mDianParent_M;

        //化妆按钮 坐标控制
        List<GameObject> mToolItemList = new List<GameObject>();
        /// <summary>
        /// Indicator dots, one per tool by position. SetDianStart highlights the one whose index
        /// matches the centered tool.
        /// </summary>
        List<GameObject> mDianList = new List<GameObject>();
        /// <summary>
        /// Key of the per-tool ADManager level now open, shared by both stages.
        /// HairdressingRecordTime, HairdressingRecordTime_M, SetMakeupData and OnDestroy all finish
        /// it and reset it to empty.
        /// </summary>
        string oldType = "";
        /// <summary>
        /// 中心回调
        /// </summary>
        /// <param name="centeredObject"></param>
        void OnCenterCallback(GameObject centeredObject)
        {
            // Reads back the index stored on the tool in SetHairdressingData.
            int index = (int)SOLMEREN.Lib.GameObjectData.Get(centeredObject).Data;
            CenterProcessor(index);
        }
        void CenterProcessor(int index)
        {
            // Order: store the index and type, switch the tool level, configure the character,
            // then move the dot. SetTypeStatus relies on the tool type being current.
            mCurrIndex = index;
            mItemType = (ToolType)mCurrIndex;
            HairdressingRecordTime(mItemType);
            SetTypeStatus(mItemType);
            SetDianStart(mCurrIndex);
        }
        private void HairdressingRecordTime(ToolType type)
        {
            // Set true on every tool change in either stage; this class only writes it.
            isOnece = true;
            // Finishes the previous tool's level before starting the new one, so at most one tool
            // level is open at a time.
            if (oldType != "")
            {
                ADManager.Instance.FinishLevel(oldType);
                oldType = "";
            }
            string s = "";
            // Maps each hair-stage tool to its level key. A type with no case leaves s empty, so
            // StartLevel gets an empty key and oldType stays empty.
            switch (type)
            {
                case ToolType.ShampooOrShowerHead:
                    s = "enter_meir_1";
                    break;
                case ToolType.TowelOrHairDryer:
                    s = "enter_meir_2";
                    break;
                case ToolType.FaceWashOrShowerHead:
                    s = "enter_meir_8";
                    break;
                case ToolType.PimplePinOrOintment:
                    s = "enter_meir_3";
                    break;
                case ToolType.FacialMaskOrShowerHead:
                    s = "enter_meir_4";
                    break;
                case ToolType.FruitEyePatch:
                    s = "enter_meir_5";
                    break;
                case ToolType.EyebrowRazor:
                    s = "enter_meir_6";
                    break;
                case ToolType.Perfume:
                    s = "enter_meir_7";
                    break;
            }
            // Recording the key lets the next tool change, the stage switch or OnDestroy finish
            // exactly this level.
            ADManager.Instance.StartLevel(s);
            oldType = s;
        }
        /// <summary>
        /// 开启工具
        /// </summary>
        /// <param name="type"></param>
        void SetTypeStatus(ToolType type)
        {
            // Resets shared visuals first, eyes open and no active mask texture, so each tool
            // starts from a neutral face.
            CloseEyes(false);
            mMaskTextureController.CurrentType = MaskTextureType.None;
            // ShuFa gets true for every tool except ShampooOrShowerHead and TowelOrHairDryer. For
            // example TowelOrHairDryer gives false and Perfume gives true.
            mCharacter.GetComponentInChildren<DryController>().ShuFa(type != ToolType.ShampooOrShowerHead&& type != ToolType.TowelOrHairDryer);
            // Leaving the shampoo tool clears the hair bubbles and sets the hair to
            // TextureType.Wet.
            if (type != ToolType.ShampooOrShowerHead)
            {
                mCharacter.GetComponentInChildren<DryController>().HideAllBubble();
                mCharacter.GetComponentInChildren<DryController>().SetDrySturt((int)TextureType.Wet);
            }
            // Face-wash bubbles are cleared for any tool but the face wash. mZangLiang is hidden
            // only when the tool is also not shampoo or towel, so those two keep it visible.
            if (type != ToolType.FaceWashOrShowerHead)
            {
                HideAllBubble();
                if (type != ToolType.ShampooOrShowerHead && type != ToolType.TowelOrHairDryer)
                {
                    mZangLiang.SetActive(false);
                }
            }
            // Leaving the facial mask restores its pixels and hides it; selecting it activates
            // that mask texture.
            if(type != ToolType.FacialMaskOrShowerHead)
            {
                mMaskTextureController.transform.Find("FacialMaskTexture").GetComponent<ChangeTexturePixel>().RecoverColor();
                mMaskTextureController.SetMaskTextrueHide(MaskTextureType.FacialMaskTexture,false);
            }
            else
            {
                mMaskTextureController.SetMaskTextrueSturt(MaskTextureType.FacialMaskTexture);
            }
            // Items placed by the eyebrow tool are cleared whenever another tool is centered.
            if (type != ToolType.EyebrowRazor)
            {
                mCharacter.GetComponentInChildren<EyeController>().ClearAllItem();
            }
            switch (type)
            {
                case ToolType.ShampooOrShowerHead:
                    {
                        // The shampoo guide waits for the loading screen to close. The listener
                        // removes itself in NoviceGuideShampoo, so it fires once per registration.
                        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingClose, NoviceGuideShampoo);
                    }
                    break;
                case ToolType.PimplePinOrOintment:
                    {
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(6);
                    }
                    break;
                case ToolType.FruitEyePatch:
                    {
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(28);
                    }
                    break;
                case ToolType.EyebrowRazor:
                    {
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(29);
                    }
                    break;
            }
        }
        /// <summary>
        /// Unregisters before showing guide step 3, so later LoadingClose events do not repeat the
        /// guide.
        /// </summary>
        void NoviceGuideShampoo(object o)
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, NoviceGuideShampoo);
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(3);
        }

        /// <summary>
        /// Index of the centered tool, shared by both carousels. SetMakeupData sets it back to 0
        /// after building the make-up carousel.
        /// </summary>
        int mCurrIndex = 0;
        /// <summary>
        /// 向左滑动按钮
        /// </summary>
        /// <param name="btn"></param>
        void OnClickLiftButton(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // The left button moves to the next higher index and does nothing past the last tool.
            // For example, with 8 tools and mCurrIndex 7 it returns early.
            int index = mCurrIndex;
            index++;
            if (index > mToolItemList.Count - 1)
            {
                return;
            }
            // Guide step 5 advances only when the player uses this button while that step is
            // active.
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(5))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.gameObject.activeSelf)
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.HideAll();
            }
            SetSlide(index);
        }
        /// <summary>
        /// 向右滑动按钮
        /// </summary>
        /// <param name="btn"></param>
        void OnClickRightButton(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // The right button moves to the next lower index and does nothing below 0.
            int index = mCurrIndex;
            index--;
            if (index < 0)
            {
                return;
            }
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.gameObject.activeSelf)
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.HideAll();
            }
            SetSlide(index);
        }
        /// <summary>
        /// 设置滑动
        /// </summary>
        /// <param name="Index"></param>
        void SetSlide(int Index)
        {
            // The right arrow hides on the first tool and the left arrow on the last. With 8
            // tools, index 0 shows only the left arrow and index 7 only the right.
            mRightButton.SetActive(Index != 0);
            mLeftButton.SetActive(Index != mToolItemList.Count - 1);
            // CenterOn makes UICenterOnChild fire onCenter, which is how button presses reach
            // CenterProcessor.
            mToolParent.GetComponent<UICenterOnChild>().CenterOn(mToolItemList[Index].transform);
        }

        #endregion

        #region 设置条

        /// <summary>
        /// 改变选中的点
        /// </summary>
        /// <param name="index"></param>
        void SetDianStart(int index)
        {
            // Only the dot at index gets its "Sprite_2" child shown. An index outside the list
            // hides every highlight.
            for (int i = 0; i < mDianList.Count; i++)
            {
                mDianList[i].transform.Find("Sprite_2").gameObject.SetActive(i == index);
            }
        }
        #endregion

        #region 偷窥
        public void CloseEyes(bool isTrue)
        {
            // A destroyed or missing cached object tests false here, so the lookup runs again.
            if (!mCloseEyes)
            {
                mCloseEyes = mCharacter.transform.Find("CloseEyes").gameObject;
            }
            mCloseEyes.SetActive(isTrue);
        }
        #endregion

        #region 洗脸部分
        public void SetFaceWashBubbleStatus(bool isTrue, Vector3 pos)
        {
            if (isTrue)
            {
                // Turning bubbles on skips those in Hide, InWork or Show state. Only bubbles
                // within minDistance of pos change.
                for (int i = 0; i < mFaceWashBubbleList.Count; i++)
                {
                    BubbleStatus mostatus = mFaceWashBubbleList[i].GetComponent<BubbleStatus>();
                    if (mostatus.type != StatusType.Hide && mostatus.type != StatusType.InWork && mostatus.type != StatusType.Show && Vector3.Distance(pos, mostatus.transform.position) <= minDistance)
                    {
                        mostatus.SetFaceWashBubble(isTrue);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mFaceWashBubbleList.Count; i++)
                {
                    BubbleStatus mostatus = mFaceWashBubbleList[i].GetComponent<BubbleStatus>();
                    // Turning bubbles off skips ShowerHead instead of Show, so shown bubbles can
                    // be cleared while ShowerHead ones are left alone.
                    if (mostatus.type != StatusType.Hide && mostatus.type != StatusType.InWork && mostatus.type != StatusType.ShowerHead && Vector3.Distance(pos, mostatus.transform.position) <= minDistance)
                    {
                        mostatus.SetFaceWashBubble(isTrue);
                    }
                }
            }
        }
        void HideAllBubble()
        {
            // Same filter as the off case above, without the distance check, so it clears every
            // eligible bubble at once.
            for (int i = 0; i < mFaceWashBubbleList.Count; i++)
            {
                BubbleStatus mostatus = mFaceWashBubbleList[i].GetComponent<BubbleStatus>();
                if (mostatus.type != StatusType.Hide && mostatus.type != StatusType.InWork && mostatus.type != StatusType.ShowerHead)
                {
                    mostatus.SetFaceWashBubble(false);
                }
            }
        }
        public void SetWater(bool isTrue)
        {
            mWater.SetActive(isTrue);
        }
        public bool GetBubbleStatus()
        {
            bool isShow = false;
            // Returns true as soon as any bubble is in Show state. An empty list gives false.
            for (int i = 0; i < mFaceWashBubbleList.Count; i++)
            {
                if (mFaceWashBubbleList[i].GetComponent<BubbleStatus>().type == StatusType.Show)
                {
                    return isShow = true;
                }
            }
            return isShow;
        } 
        #endregion

        #region 滋润部分

        public void SetmFacialMaskTextureColor(bool isTrue)
        {
            // true paints the facial mask opaque white and enables operation on it; false makes it
            // fully transparent and disables operation.
            mMaskTextureController.GetChangeTexturePixel(MaskTextureType.FacialMaskTexture).SetColor(isTrue ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f));
            mMaskTextureController.GetChangeTexturePixel(MaskTextureType.FacialMaskTexture).IsOperation(isTrue);
        }
        #endregion

        #endregion


        #region 妆扮部分
        /// <summary>
        /// 设置化妆数据
        /// </summary>
        /// <param name="isTrue"></param>
        public bool isOnece = false;
        /// <summary>
        /// Entered from the loading callback of OnClickGoToButton_1. isTrue is passed on to
        /// SetPlayerSturt.
        /// </summary>
        public void SetMakeupData(bool isTrue)
        {
            // Closes the last hair tool level before the make-up levels begin.
            if (oldType != "")
            {
                ADManager.Instance.FinishLevel(oldType);
                oldType = "";
            }
            // Ends the hair stage's level before its callback is replaced.
            if (FinishCallback != null)
            {
                FinishCallback();
            }
            // The new finisher replaces the hair one only after the hair one has run, so each
            // stage-wide level is finished once.
            ADManager.Instance.StartLevel("enter_meiz");
            FinishCallback = delegate ()
            {
                ADManager.Instance.FinishLevel("enter_meiz");
            };
            //点击离开化妆
            //进入化妆-反绑定
            UIEventListener.Get(mGoToMaskup).onClick -= OnClickGoToButton_1;
            //离开化妆-绑定
            UIEventListener.Get(mGoToMaskup).onClick += OnClickGoToButton_2;
            //左右按钮事件反绑定
            UIEventListener.Get(mLeftButton).onClick -= OnClickLiftButton;
            // Removes the hair-stage slide handlers. The = assignments below then bind the make-up
            // versions.
            UIEventListener.Get(mRightButton).onClick -= OnClickRightButton;
            // Stays hidden until GotoMaskup shows it when lipstick_2 is centered.
            mGoToMaskup.SetActive(false);

            //克隆工具List
            for (int i = 0; i < mToolParent_M.childCount; i++)
            {
                mToolItemList_M.Add(mToolParent_M.GetChild(i).gameObject);
                // Make-up tools store a plain int index, which OnCenterCallback_M reads back and
                // casts to ToolType_M.
                SOLMEREN.Lib.GameObjectData.Get(mToolItemList_M[i]).SetValue(i);
            }
            //克隆点List
            for (int i = 0; i < mDianParent_M.childCount; i++)
            {
                mDianList_M.Add(mDianParent_M.GetChild(i).gameObject);
            }

            // SetOnClickEvent needs mToolItemList_M, so it must run after the list is filled.
            SetOnClickEvent();
            SetPlayerSturt(isTrue);
            HildRedundant();
            //设置化妆界面左右按钮
            UIEventListener.Get(mLeftButton).onClick = OnClickLiftButton_M;
            UIEventListener.Get(mRightButton).onClick = OnClickRightButton_M;
            mToolParent_M.GetComponent<UICenterOnChild>().onCenter += OnCenterCallback_M;
            // Resetting to Null makes CenterProcessor_M compare the first centered index against
            // Null rather than a leftover tool type.
            this.mItemType_M = ToolType_M.Null;
            SetSlide_M(0);

            // Set after SetSlide_M so the arrows start from the first make-up tool, whatever the
            // hair stage left in mCurrIndex.
            mCurrIndex = 0;//mCurrIndex为0

        }
        void SetOnClickEvent()
        {
            // The first child of the first make-up tool opens the MeiTong item panel when tapped.
            UIEventListener.Get(mToolItemList_M[0].transform.GetChild(0).gameObject).onClick = OnClickMeiTong;
        }
        void HildRedundant()
        {
            // The true argument lets GetComponentInChildren find these controllers even when they
            // are already inactive.
            mCharacter.GetComponentInChildren<BrowController>(true).gameObject.SetActive(false);
            mCharacter.GetComponentInChildren<PimpleController>(true).gameObject.SetActive(false);
            mZangLiang.SetActive(false);

        }

        /// <summary>
        /// 设置人物所处化妆阶段
        /// </summary>
        void SetPlayerSturt(bool isTrue = true)
        {
            // Shows the towel on the hair and switches the visible root from hairdressing to
            // make-up.
            mCharacter.GetComponentInChildren<DryController>().SetTowelOnHair(true);
            mHairdressing.SetActive(false);
            mMakeup.SetActive(true);
            // With true the leftover brow, pimples and ZangLian are hidden through their
            // controllers. OnClickGoToButton_1 passes false, so this branch is skipped in that
            // path.
            if (isTrue)
            {
                mCharacter.GetComponentInChildren<BrowController>().SetRedundantBrow(false);
                mCharacter.GetComponentInChildren<PimpleController>().SetPimpleShow(false);
                mCharacter.Find("ZangLian").gameObject.SetActive(false);
            }
        }

        #region 化妆部分

        #region 化妆按钮 和 左右按钮
        /// <summary>
        /// 设置化妆按钮 和 左右按钮
        /// </summary>
        List<GameObject> mToolItemList_M = new List<GameObject>();
        /// <summary>
        /// Make-up counterparts of mToolItemList and mDianList, filled by SetMakeupData.
        /// </summary>
        List<GameObject> mDianList_M = new List<GameObject>();
        /// <summary>
        /// 中心回调
        /// </summary>
        /// <param name="centeredObject"></param>
        void OnCenterCallback_M(GameObject centeredObject)
        {
            int index = (int)SOLMEREN.Lib.GameObjectData.Get(centeredObject).Data;
            CenterProcessor_M(index);
        }
        /// <summary>
        /// 中心回调 响应
        /// </summary>
        /// <param name="index"></param>
        public ToolType_M mItemType_M = ToolType_M.Null;
        /// <summary>
        /// mCurrIndex is updated even when the tool is unchanged. Only the reset and setup below
        /// are skipped when the index equals the current tool type.
        /// </summary>
        void CenterProcessor_M(int index)
        {
            mCurrIndex = index;
            if ((int)mItemType_M == mCurrIndex)
            {
                return;
            }
            // Scrolls the item panel back to its start before another tool's items are shown in
            // it.
            Restoration();
            SetDianStart_M(mCurrIndex);
            mItemType_M = (ToolType_M)mCurrIndex;
            // The type is set before the level and tool setup, which both read the new tool.
            HairdressingRecordTime_M(mItemType_M);
            SetTypeStatus_M(mItemType_M);

        }
        private void HairdressingRecordTime_M(ToolType_M type)
        {
            isOnece = true;
            if (oldType != "")
            {
                ADManager.Instance.FinishLevel(oldType);
                oldType = "";
            }
            string s = "";
            switch (type)
            {
                case ToolType_M.MeiTong:
                    s = "enter_meiz_1";
                    break;
                case ToolType_M.YanYing:
                    s = "enter_meiz_2";
                    break;
                case ToolType_M.brow:
                    s = "enter_meiz_3";
                    break;
                case ToolType_M.eyelash:
                    s = "enter_meiz_4";
                    break;
                case ToolType_M.eye_shadow:
                    s = "enter_meiz_5";
                    break;
                case ToolType_M.lipstick_1:
                case ToolType_M.lipstick_2:
                    s = "enter_meiz_6";
                    break;
                case ToolType_M.blusher:
                    s = "enter_meiz_7";
                    break;
            }
            ADManager.Instance.StartLevel(s);
            oldType = s;
        }
        /// <summary>
        /// 显示去化妆按钮
        /// </summary>
        public void GotoMaskup(int index)
        {
            mGoToMaskup.SetActive(true);
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(index);
        }
        /// <summary>
        /// 开启工具
        /// </summary>
        /// <param name="type"></param>
        void SetTypeStatus_M(ToolType_M type)
        {
            // Hides all three first-time hint frames; the switch may show one again for its tool.
            mMaskTextureController.CurrentType = MaskTextureType.None;
            YanXianKuang.SetActive(false);
            YanYingKuang.SetActive(false);
            SaiHongKuang.SetActive(false);
            // Reaching lipstick_2 shows the button that leaves make-up, with guide step 11.
            if (type == ToolType_M.lipstick_2)
            {
                GotoMaskup(11);
            }
            switch (type)
            {
                case ToolType_M.MeiTong:
                    {
                        // If the item panel is already open when MeiTong is centered, its items
                        // are loaded at once. Otherwise the player opens them with the MeiTong
                        // button.
                        if (IsYiChuShow)
                        {
                            OnClickMeiTong(null);
                        }
                        // The MeiTong guide appears when the next loading screen closes and
                        // removes its own listener.
                        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingClose, NoviceGuideMeiTong);
                    }
                    break;
                case ToolType_M.YanYing:
                    {
                        SetYanXain();
                        // PlayerPrefs persists the flag across sessions, so this hint frame shows
                        // once per device unless the key is deleted. The same pattern is used for
                        // YanYingKuang and SaiHongKuang.
                        if (!PlayerPrefs.HasKey("YanXianKuang"))
                        {
                            PlayerPrefs.SetString("YanXianKuang", "1");
                            YanXianKuang.SetActive(true);

                        }
                    }
                    break;
                case ToolType_M.brow:
                    {
                        SetBrowType();
                    }
                    break;
                case ToolType_M.eyelash:
                    {
                        SetEyelashType();
                    }
                    break;
                case ToolType_M.eye_shadow:
                    {
                        SetEyeShadowType();
                        if (!PlayerPrefs.HasKey("YanYingKuang"))
                        {
                            PlayerPrefs.SetString("YanYingKuang", "1");
                            YanYingKuang.SetActive(true);

                        }
                    }
                    break;
                case ToolType_M.lipstick_1:
                    {
                        SetLipstickType();
                    }
                    break;
                case ToolType_M.lipstick_2:
                    {
                        SetLipstickType();
                    }
                    break;
                case ToolType_M.blusher:
                    {
                        SetBlusherType();
                        if (!PlayerPrefs.HasKey("SaiHongKuang"))
                        {
                            PlayerPrefs.SetString("SaiHongKuang", "1");
                            SaiHongKuang.SetActive(true);

                        }
                    }
                    break;
            }
            // MeiTong and the lipsticks leave the item panel alone here. Every other tool slides
            // it in.
            if (type != ToolType_M.MeiTong && type != ToolType_M.lipstick_1 && type != ToolType_M.lipstick_2)
            {
                SetYiChuSturt(true);
            }
        }
        /// <summary>
        /// One-shot: it removes itself, then shows guide step 9.
        /// </summary>
        void NoviceGuideMeiTong(object _data)
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, NoviceGuideMeiTong);
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(9);
        }
        /// <summary>
        /// 美瞳 点击面板数据显示
        /// </summary>
        /// <param name="btn"></param>
        void OnClickMeiTong(GameObject btn)
        {
            // Slides the item panel in if needed, then fills it with the MeiTong items.
            if (!IsYiChuShow)
            {
                SetYiChuSturt(true);
            }
            PlayItemGridTween(ToolType_M.MeiTong);
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(9))
            {
                // Sets the guide's Index before advancing it.
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
        }
        void SetYanXain()
        {
            // PlayItemGridTween must run first because it fills mItemList, which the first-item
            // click below reads.
            PlayItemGridTween(ToolType_M.YanYing);

            // While the static selection still equals texture _0, that texture is activated and
            // the first item is clicked programmatically. Otherwise the last chosen texture is
            // reactivated.
            if (EyeLinerItem.enumOne == MaskTextureType.YanYingMaskTexture_0)
            {
                mMaskTextureController.SetMaskTextrueSturt(MaskTextureType.YanYingMaskTexture_0);
                mItemList[0].GetComponent<EyeLinerItem>().OnClickItem(mItemList[0]);
            }
            else
            {
                mMaskTextureController.SetMaskTextrueSturt(EyeLinerItem.enumOne);
            }
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(10);
        }
        void SetBrowType()
        {
            PlayItemGridTween(ToolType_M.brow);
            // Same selection-restore logic as SetYanXain, using BrowItem's shared choice.
            if (BrowItem.enumOne == MaskTextureType.BrowMaskTexture_0)
            {
                mMaskTextureController.SetMaskTextrueSturt(MaskTextureType.BrowMaskTexture_0);
                mItemList[0].GetComponent<BrowItem>().OnClickItem(mItemList[0]);
            }
            else
            {
                mMaskTextureController.SetMaskTextrueSturt(BrowItem.enumOne);
            }
        }
        void SetEyelashType()
        {
            // Only loads the eyelash items; no mask texture is restored for this tool.
            PlayItemGridTween(ToolType_M.eyelash);
        }
        void SetEyeShadowType()
        {
            PlayItemGridTween(ToolType_M.eye_shadow);

            // Restores the EyeShadowItem selection the same way as the brow and eyeliner tools.
            if (EyeShadowItem.enumOne == MaskTextureType.EyeShadowhMaskTexture_0)
            {
                mMaskTextureController.SetMaskTextrueSturt(MaskTextureType.EyeShadowhMaskTexture_0);
                mItemList[0].GetComponent<EyeShadowItem>().OnClickItem(mItemList[0]);
            }
            else
            {
                mMaskTextureController.SetMaskTextrueSturt(EyeShadowItem.enumOne);
            }

        }
        void SetLipstickType()
        {
            // Lipsticks need no item list, so the item panel slides out if it is showing.
            if (IsYiChuShow)
            {
                SetYiChuSturt(false);
            }

        }
        void SetBlusherType()
        {
            PlayItemGridTween(ToolType_M.blusher);
            // Restores the blusher selection the same way.
            if (BlusherItem.enumOne == MaskTextureType.BlusherMaskTexture_0)
            {
                mMaskTextureController.SetMaskTextrueSturt(MaskTextureType.BlusherMaskTexture_0);
                mItemList[0].GetComponent<BlusherItem>().OnClickItem(mItemList[0]);
            }
            else
            {
                mMaskTextureController.SetMaskTextrueSturt(BlusherItem.enumOne);
            }
        }
        /// <summary>
        /// The grid shown last by PlayItemGridTween. It is moved back to its tween start under
        /// mYiChu before another grid is shown.
        /// </summary>
        GameObject oldItem;
        /// <summary>
        /// Item objects of the current grid. They are rebuilt on every PlayItemGridTween call and
        /// index-aligned with the model's ad flags.
        /// </summary>
        private List<GameObject> mItemList = new List<GameObject>();
        /// <summary>
        /// Tool types whose ad locks have been applied. Lock setup runs only on the first
        /// PlayItemGridTween call per type in this panel.
        /// </summary>
        private List<ToolType_M> adBoolList = new List<ToolType_M>();
        void PlayItemGridTween(ToolType_M type)
        {
            //刷新物体节点
            if (oldItem)
            {
                // Returns the previous grid to its tween start and its original parent, so only
                // one grid sits in the scroll view.
                oldItem.transform.localPosition = oldItem.GetComponent<TweenPosition>().from;
                oldItem.transform.parent = mYiChu.transform;
            }
            // The enum name doubles as the child name under mYiChu and as the sprite prefix. For
            // example blusher looks up "blusher" and names items "blusher_0", "blusher_1" and so
            // on.
            string NameNode = Enum.GetName(typeof(ToolType_M), type);
            // Dictionary indexing throws if the model has no count for this type.
            int itemCount = Singleton<HairdressingModel>.Instance.ItemNumDic[type];

            mItemList.Clear();
            //找到物体节点
            GameObject item = mYiChu.transform.Find(NameNode).GetComponentInChildren<UISprite>(true).gameObject;
            // The grid is moved into the scroll view and placed at its tween end position.
            UIGrid itemGrid = mYiChu.transform.Find(NameNode).GetComponent<UIGrid>();
            itemGrid.transform.parent = mYiChu.GetComponentInChildren<UIScrollView>().transform;
            itemGrid.transform.localPosition = itemGrid.GetComponent<TweenPosition>().to;
            //给UIGrid添加新物体
            for (int i = 0; i < itemGrid.transform.childCount; i++)
            {
                // Child 0 is left out of mItemList, so item indices start at the grid's second
                // child.
                if (i != 0)
                {
                    mItemList.Add(itemGrid.transform.GetChild(i).gameObject);
                }
            }
            //设置克隆物体数量
            if (mItemList.Count == 0)
            {
                // Clones are created only the first time a grid is shown. Later calls find them
                // among the grid's children.
                SetListItemNum(mItemList, itemCount, item);
            }
            //--
            bool isOne = false;
            // isOne is true only on this type's first showing in this panel.
            if (adBoolList.IndexOf(type) == -1)
            {
                isOne = true;
                adBoolList.Add(type);
            }
            //赋值物体图片
            for (int i = 0; i < mItemList.Count; i++)
            {
                // Sprite names and stored values follow list order, so the item at i shows sprite
                // NameNode_i and reports index i when clicked.
                mItemList[i].GetComponent<UISprite>().spriteName = NameNode + "_" + i;
                SOLMEREN.Lib.GameObjectData.Get(mItemList[i]).SetValue(i);

                // Items past the end of the model's flag list have no ad lock.
                if (isOne && i < Singleton<HairdressingModel>.Instance.ItemPlayAdDic[type].Count)
                {
                    // If either ad flag from GiftBagController is off, this item's ad requirement
                    // is cleared in the shared model. It then stays cleared for later showings.
                    if (!Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayMakeupAd) || !Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayGameAd))
                    {
                        Singleton<HairdressingModel>.Instance.ItemPlayAdDic[type][i] = false;
                    }
                    // Applies or removes the ad lock on the item, keyed by the same NameNode_i
                    // string as its sprite.
                    Singleton<GameController>.Instance.SetAdLockIyemSturt(mItemList[i], Singleton<HairdressingModel>.Instance.ItemPlayAdDic[type][i], Enum.GetName(typeof(ToolType_M), type) + "_" + i);
                    if (Singleton<HairdressingModel>.Instance.ItemPlayAdDic[type][i])
                    {
                        // Items that still need an ad are visible only while ADManager reports
                        // isDjAdReady.
                        mItemList[i].SetActive(ADManager.Instance.isDjAdReady);
                    }
                }
            }
            // Logs a video-show statistic each time a grid is shown while that ad is ready.
            if (ADManager.Instance.isDjAdReady)
            {
                Singleton<YMStatistics>.Instance.OnVideoShow("dj_mfzs");
            }
            //刷新UIGrid
            itemGrid.repositionNow = true;
            if (mYiChu.GetComponentInChildren<SpringPanel>())
            {
                // Springs the clipped panel back to its origin so the new grid starts scrolled to
                // the beginning.
                mYiChu.GetComponentInChildren<SpringPanel>().target = Vector3.zero;
                mYiChu.GetComponentInChildren<SpringPanel>().enabled = true;
            }
            // Remembered so the next call can park this grid again.
            oldItem = itemGrid.transform.gameObject;
        }

        /// <summary>
        /// 还原数据
        /// </summary>
        void Restoration()
        {
            // Nothing to reset when the panel is already at its origin.
            if (mYiChu.GetComponentInChildren<UIPanel>().transform.localPosition == Vector3.zero)
            {
                return;
            }
            // Position and clip offset are both zeroed. Moving only one would leave the visible
            // area out of step with the content.
            mYiChu.GetComponentInChildren<UIPanel>().transform.localPosition = Vector3.zero;
            mYiChu.GetComponentInChildren<UIPanel>().clipOffset = Vector2.zero;
            if (mYiChu.GetComponentInChildren<SpringPanel>())
            {
                mYiChu.GetComponentInChildren<SpringPanel>().enabled = false;
            }
            // Disabling the spring first stops it from pulling the panel away while the scroll
            // view resets.
            mYiChu.GetComponentInChildren<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 设置克隆物体数量
        /// </summary>
        /// <param name="items"></param>
        /// <param name="count"></param>
        /// <param name="item"></param>
        void SetListItemNum(List<GameObject> items, int count, GameObject item)
        {
            // The count comes from the model's ItemNumDic. With a matching list the call does
            // nothing.
            if (items.Count == count)
            {
                return;
            }
            if (items.Count > count)
            {
                // With more than count items, the start index and removal-while-advancing mean only
                // some of the surplus items go; for a list of 5 and count 2 it starts at i=2,
                // removes index 2, then index 3, leaving 3 items.
                for (int i = items.Count - count - 1; i < items.Count; i++)
                {
                    Destroy(items[i]);
                    items.RemoveAt(i);
                }
                return;
            }
            if (items.Count < count)
            {
                // The upper bound is items.Count + count rather than count, so from an empty list it
                // adds exactly count clones, and from a list of 2 with count 5 it adds 7.
                for (int i = items.Count, add = items.Count + count; i < add; i++)
                {
                    // Each clone of the template goes under the template's parent's UIGrid, with
                    // zero position and unit scale. The grid then lays them out when repositionNow
                    // is set.
                    GameObject go = Instantiate(item);
                    go.transform.SetParent(item.transform.parent.GetComponentInChildren<UIGrid>().transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);
                    items.Add(go);
                }
            }
        }
        #endregion
        #region 化妆左右按钮
        /// <summary>
        /// 向左滑动按钮
        /// </summary>
        /// <param name="btn"></param>
        void OnClickLiftButton_M(GameObject btn)
        {
            // Same stepping rule as OnClickLiftButton, bounded by the make-up tool count.
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            int index = mCurrIndex;
            index++;
            if (index > mToolItemList_M.Count - 1)
            {
                return;
            }
            // Guide step 9 is advanced with Index set to 3 when this button is used during it.
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(9))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 3;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.gameObject.activeSelf)
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.HideAll();
            }
            SetSlide_M(index);
        }
        /// <summary>
        /// 向右滑动按钮
        /// </summary>
        /// <param name="btn"></param>
        void OnClickRightButton_M(GameObject btn)
        {
            Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            int index = mCurrIndex;
            index--;
            if (index < 0)
            {
                return;
            }
            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.gameObject.activeSelf)
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.HideAll();
            }
            SetSlide_M(index);
        }
        /// <summary>
        /// 设置滑动
        /// </summary>
        /// <param name="Index"></param>
        void SetSlide_M(int Index)
        {
            // Same arrow rule as SetSlide, bounded by the make-up tool count. CenterOn reaches
            // CenterProcessor_M through onCenter.
            mRightButton.SetActive(Index != 0);
            mLeftButton.SetActive(Index != mToolItemList_M.Count - 1);
            mToolParent_M.GetComponent<UICenterOnChild>().CenterOn(mToolItemList_M[Index].transform);
        }
        #endregion
        #region 设置条
        /// <summary>
        /// First-time hint frames for eyeliner, eye shadow and blusher. SetTypeStatus_M hides all
        /// of them on each tool change.
        /// </summary>
        public GameObject YanXianKuang, YanYingKuang, SaiHongKuang;
        /// <summary>
        /// 改变选中的点
        /// </summary>
        /// <param name="index"></param>
        void SetDianStart_M(int index)
        {
            // Highlights the make-up dot at index by showing its "Sprite_2" child and hides the
            // others.
            for (int i = 0; i < mDianList_M.Count; i++)
            {
                mDianList_M[i].transform.Find("Sprite_2").gameObject.SetActive(i == index);
            }
        }
        #endregion

        #region 衣服按钮
        /// <summary>
        /// Item panel root. It holds one child per item-using tool, named after its ToolType_M,
        /// plus the scroll view the shown grid is moved into.
        /// </summary>
        public GameObject mYiChu;
        /// <summary>
        /// Tracks whether the item panel is slid in. SetYiChuSturt uses it to skip repeated show or
        /// hide requests.
        /// </summary>
        private bool IsYiChuShow = false;
        /// <summary>
        /// 设置衣服面板
        /// </summary>
        /// <param name="isTrue"></param>
        void SetYiChuSturt(bool isTrue)
        {
            // Returns early when the panel is already in the requested state, so a repeat call
            // does not restart the tweens.
            TweenPosition yichuTween = mYiChu.GetComponent<TweenPosition>();
            if (IsYiChuShow == isTrue)
            {
                return;
            }
            // Both tweens are reset and enabled together so the character and the panel move in
            // step.
            yichuTween.ResetToBeginning();
            TweenPosition characterTween = mCharacter.GetComponent<TweenPosition>();
            characterTween.ResetToBeginning();
            characterTween.enabled = true;
            yichuTween.enabled = true;
            // Forward plays slide the panel and character into the shown pose; reverse plays take
            // them back.
            if (isTrue)
            {
                characterTween.PlayForward();
                yichuTween.PlayForward();
                IsYiChuShow = true;
            }
            else
            {
                characterTween.PlayReverse();
                yichuTween.PlayReverse();
                IsYiChuShow = false;
            }
        }
        #endregion


        #endregion
        #endregion

    }
}
