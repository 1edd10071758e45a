/*
 * Runs the dress-up screen for one figure at a time. Show rebuilds the category tabs and page dots
 * for the bride or the groom. Centering a tab, by click or by scrolling, runs CenterProcessor,
 * which highlights that tab and its dot and swaps in the category's item grid through SetItemList.
 * Item grids are children of mGridParent and are moved under mItemParent while they are shown,
 * then moved back. The photo button opens PhotograpPanel; its success callback either shows this
 * panel again for the groom or goes on to the pet screen. Analytics levels are started and
 * finished in pairs through oldName and the figure level, and OnDestroy finishes any level still
 * open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using System;
using Game.Common;
using Game.Hairdressing;
using Game.Wedding;

namespace Game.ChangesClothes
{
    public class ChangesClothesPanel : MonoBehaviour
    {
        /// <summary>
        /// Grid of category tabs; it also carries the UICenterOnChild and UIWrapContent that Show
        /// and SelectFirstTab drive.
        /// </summary>
        public UIGrid mClothesTypeGrid;
        /// <summary>
        /// Grid of page dots; Show moves its parent 65 to the right for the groom.
        /// </summary>
        public UIGrid mDianParent;

        /// <summary>
        /// Scroll panel (UIPanel, UIScrollView) that the shown category's grid is moved under;
        /// Restoration resets it.
        /// </summary>
        public Transform mItemParent;
        /// <summary>
        /// Holds one grid per category, named after its ClothesType member; SetItemList finds grids
        /// here by that name and later moves them back here.
        /// </summary>
        public Transform mGridParent;


        /// <summary>
        /// Templates for tabs and dots; SetListItemNum clones them under the UIGrid found in the
        /// template's parent.
        /// </summary>
        public GameObject mClothesItem;
        public GameObject mDianItem;        

       

        /// <summary>
        /// Current tabs, dots and shown items; Show destroys the contents of all three before it
        /// rebuilds.
        /// </summary>
        private List<GameObject> mClothesList = new List<GameObject>();
        private List<GameObject> mDianList = new List<GameObject>();
        private List<GameObject> mItemList = new List<GameObject>();

        public FigureContrller mFigureContrller;

        public GameObject mCloseButton;
        public GameObject mSetButton;
        public GameObject mGoToButton;
        /// <summary>
        /// Objects hidden while the photo panel is open and shown again afterwards through
        /// SetGoSture.
        /// </summary>
        public List<GameObject> HideGo = new List<GameObject>();
        /// <summary>
        /// Level started by HairdressingRecordTime that is still open; each place that finishes it
        /// resets it to empty.
        /// </summary>
        private string oldName = "";

        /// <summary>
        /// ClothesType number of the centered tab; for groom tabs this is the tab position plus 9.
        /// </summary>
        private int mCurrIndex
        {
            get 
            {
                return _mCurrIndex;
            }
            set 
            {
                _mCurrIndex = value;
            }
        }
        private int _mCurrIndex = 0;
        private bool isGirl = false;


        /// <summary>
        /// Set by Show when the previous session was the bride's; read once by SelectFirstTab.
        /// </summary>
        private bool isGirlGoToBoy = false;
        /// <summary>
        /// Set by HairdressingRecordTime and cleared by ClothesItem after it sends one statistics
        /// event, so only the first item click after each call is reported.
        /// </summary>
        public bool isOnece;


        /// <summary>
        /// 衣柜
        /// </summary>
        private TweenPosition oldTP;
        /// <summary>
        /// The category grid currently moved under mItemParent, and oldTP its TweenPosition; when
        /// SetItemList runs, both still refer to the previous category.
        /// </summary>
        private Transform oldTans;

        /// <summary>
        /// Category last loaded by SetItemList; a second request for the same category returns
        /// early.
        /// </summary>
        private ClothesType oldType = ClothesType.Null;

        /// <summary>
        /// Categories whose ad-lock flags have already been applied during this panel's life.
        /// </summary>
        private List<ClothesType> adBoolList = new List<ClothesType>();

        /// <summary>
        /// The two LoadingClose handlers live for different spans. GmaeIn stays registered until
        /// OnDestroy and opens the game_in ad on every LoadingClose. CallBack removes itself on its
        /// first run, so guide step 12 is shown only once.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(mCloseButton).onClick = OnClickClose;
            UIEventListener.Get(mSetButton).onClick = (go) =>
            {
               
                // Every button handler first spawns the click effect at the pointer's world
                // position.
                DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                SetPanel.Instance.Show();
            };
            UIEventListener.Get(mGoToButton).onClick = OnClickGoToPhotograph;
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingClose, CallBack);

        }

        void OnDestroy()
        {
            // Clears the model and unregisters both listeners. CallBack is removed here again
            // because it may never have fired. Then it finishes the figure level chosen by isGirl
            // and any item level still open.
            ChangesClothesModel.Instance.RemoveData();

            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, GmaeIn);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, CallBack);

            ADManager.Instance.FinishLevel(isGirl ? "enter_gongz" : "enter_wangz");
            if( oldName!="")
            {
                ADManager.Instance.FinishLevel(oldName);
                oldName = "";
            }
        }

        void GmaeIn(System.Object o)
        {
            ADManager.Instance.OpenAd("game_in");
        }

        void CallBack(System.Object o)
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, CallBack);
            NoviceGuidePanel.Instance.Index = 0;
            NoviceGuidePanel.Instance.ShowNoviceGuide(12);

        }
        /// <summary>
        /// Order matters here. Open levels are finished while isGirl still names the previous
        /// figure, and only then does the new figure's level start. isGirl and the model flag
        /// change only after the old tabs are destroyed. mFigureContrller.SetData reads the model's
        /// IsGirl, so it must run after that assignment.
        /// </summary>
        public void Show(bool isTrue = true)
        {
            if (oldName != "")
            {
                ADManager.Instance.FinishLevel(oldName);
                oldName = "";
            }

            // Tabs left from an earlier Show mean that figure's level is still open.
            if (mClothesList.Count > 0)
            {
                ADManager.Instance.FinishLevel(isGirl ? "enter_gongz" : "enter_wangz");
            }

            ADManager.Instance.StartLevel(isTrue ? "enter_gongz" : "enter_wangz");
            // isGirl still holds the previous figure here, so this is true only when a bride
            // session is followed by another Show; SelectFirstTab then restarts the wrap content.
            isGirlGoToBoy = false;
            if (isGirl)
            {
                isGirlGoToBoy = true;
            }
          

            // Shows again any objects hidden for the photo panel.
            SetGoSture(true);

        

            for( var i = 0; i < mClothesList.Count; i++)
            {
                Destroy(mClothesList[i]);
            }
            for (var i = 0; i < mDianList.Count; i++)
            {
                Destroy(mDianList[i]);
            }
            for (var i = 0; i < mItemList.Count; i++)
            {
                Destroy(mItemList[i]);
            }
            mClothesList.Clear();
            mDianList.Clear();
            mItemList.Clear();

            // Sets the model flag and the field together; FigureContrller and ClothesItem read the
            // model's copy.
            ChangesClothesModel.Instance.IsGirl = isGirl = isTrue;

            mFigureContrller.SetData(); 

            SetListItemNum(mClothesList,isGirl? ChangesClothesModel.GirlButtonNum : ChangesClothesModel.BodyButtonNum,mClothesItem);
            for (int i = 0; i < mClothesList.Count; i++)
            {
             
                // Tab sprites are named by figure and position; for example, the groom's third tab
                // gets "boy_2".
                mClothesList[i].GetComponent<UISprite>().spriteName = (isGirl ? "girl" : "boy") + "_" + i;
                mClothesList[i].GetComponent<UISprite>().MakePixelPerfect();
             

            }
            mClothesTypeGrid.repositionNow = true;
           

            for (int i = 0; i < mClothesList.Count; i++)
            {              
                // Each tab stores its ClothesType number. Bride tabs store 0, 1, 2 and so on;
                // groom tabs store their position plus 9, so the groom's first tab stores 9.
                // CenterProcessor subtracts 9 again to get the tab position.
                GameObjectData.Get(mClothesList[i]).SetValue(isGirl  ? i : i + 9);            
                UIEventListener.Get(mClothesList[i]).onClick = OnClickClothesButton;
            }

#region 点

            // Makes one dot per tab.
            SetListItemNum(mDianList,mClothesList.Count,mDianItem);

#endregion

            // Removed first, so a panel shown again keeps a single handler.
            mClothesTypeGrid.GetComponent<UICenterOnChild>().onCenter -= OnCenterCallback;
            mClothesTypeGrid.GetComponent<UICenterOnChild>().onCenter += OnCenterCallback;
            mClothesTypeGrid.GetComponent<UICenterOnChild>().enabled = true;
            // The first tab is selected from a coroutine, a frame after the new tabs exist in the
            // grid.
            StartCoroutine(SelectFirstTab());

            // The dot row is offset 0 for the bride and 65 for the groom, and the background
            // sprite follows the figure.
            mDianParent.transform.parent.localPosition = new Vector3( isGirl? 0 : 65 ,0,0);
            transform.Find("Bg").GetComponent<UISprite>().spriteName = isGirl ? "GirlBg" : "BodyBg";
            mDianParent.repositionNow = true;
        }

        /// <summary>
        /// Waits one frame, then clicks the first tab. That click centers the tab, so
        /// CenterProcessor runs through OnCenterCallback. It waits another frame, restarts
        /// UIWrapContent after a bride session, and makes sure UIWrapContent is enabled.
        /// </summary>
        private IEnumerator SelectFirstTab()
        {

            yield return null;
            OnClickClothesButton(mClothesList[0]);
            yield return null;
            if (isGirlGoToBoy)
            {
                mClothesTypeGrid.GetComponent<UIWrapContent>().Start();
            }
            if (!mClothesTypeGrid.GetComponent<UIWrapContent>().enabled)
            {
                mClothesTypeGrid.GetComponent<UIWrapContent>().enabled = true;
            }
        }

        public void SetGirlCharacter(GameObject go)
        {
            go.transform.parent = mFigureContrller.girl.transform.Find("Panel");
            go.transform.localPosition = GameMainModel.Instance.CharacterInChangesClothesPos;
            go.transform.localScale = GameMainModel.Instance.CharacterInChangesClothesSiz;
        }


        /// <summary>
        /// 服装类型选中的那个
        /// </summary>
        /// <param name="btn"></param>
        private void OnClickClothesButton(GameObject btn)
        {
           
            // Clicking the tab that is already current does nothing. On the first bride Show,
            // mCurrIndex is still 0 and equals the first tab's value, so this call returns without
            // centering.
            if ((int)GameObjectData.Get(btn).Data == mCurrIndex)
            {
                return;
            }
        
            // Selection is never applied here directly; centering fires onCenter, which leads to
            // CenterProcessor.
            mClothesTypeGrid.GetComponent<UICenterOnChild>().CenterOn(btn.transform);
        }

        /// <summary>
        /// 滚动改变选中
        /// </summary>
        private void OnCenterCallback(GameObject centeredObject)
        {
            // Reads the ClothesType number that Show stored on the tab.
            int index = (int)GameObjectData.Get(centeredObject).Data;
            CenterProcessor(index);
        }


       

        /// <summary>
        /// 滚动条触发事件
        /// </summary>
        /// <param name="index"></param>
        private void CenterProcessor(int index)
        {
            // Tab and dot highlighting use the tab position, while SetItemList takes the
            // ClothesType number itself. For example, groom value 11 highlights position 2 and
            // loads category 11.
            mCurrIndex = index;                      
            SetClothesTypeStart(isGirl ? mCurrIndex : mCurrIndex - 9);
            SetDianStart(isGirl ? mCurrIndex : mCurrIndex - 9);
            SetItemList(mCurrIndex);
        }


        /// <summary>
        /// Finishes any item level still open, then starts the level paired with type and records
        /// it in oldName so Show, OnDestroy or the next call can finish it. It also sets isOnece
        /// for ClothesItem's one-time event. Its pairing of types and names is the same as in
        /// ClothesItem.ClickClothesItemStatistics.
        /// </summary>
        private void HairdressingRecordTime(ClothesType type)
        {
            isOnece = true;

            if ( oldName != "")
            {
                 ADManager.Instance.FinishLevel(oldName);
                 oldName = "";
            }

            string levelName = "";
            switch ( type)
            {
                case ClothesType.FaXingGirl:         levelName = "enter_gongz_1";        break;
                case ClothesType.ChangQun :         levelName = "enter_gongz_2";        break;
                case ClothesType.DuanQun:         levelName = "enter_gongz_3";        break;
                case ClothesType.TouShi :         levelName = "enter_gongz_4";        break;
                case ClothesType.ShouTao:         levelName = "enter_gongz_5";        break;
                case ClothesType.XieZiGirl:         levelName = "enter_gongz_6";        break;
                case ClothesType.PengHua:         levelName = "enter_gongz_7";        break;
                case ClothesType.ErHuan:          levelName = "enter_gongz_8";        break;
                case ClothesType.XiangLian :         levelName = "enter_gongz_9";        break;
                case ClothesType.FaXingBody:         levelName = "enter_wangz_1";        break;
                case ClothesType.ChenYi :         levelName = "enter_wangz_2";        break;
                case ClothesType.WaiYi:         levelName = "enter_wangz_3";        break;
                case ClothesType.LingDai:         levelName = "enter_wangz_4";        break;
                case ClothesType.XieZiBody :         levelName = "enter_wangz_5";        break;
            }

            ADManager.Instance.StartLevel(levelName);
            oldName = levelName;
        }
        

        private void SetClothesTypeStart(int index)
        {          
            for (int i = 0; i < mClothesList.Count; i++)
            {
                // The selected tab keeps full colour and scale; the other tabs are tinted and
                // shrunk to 0.7.
                mClothesList[i].GetComponent<UISprite>().color = i == index ? ColorUtil.GetColorByString("FFFFFF") : ColorUtil.GetColorByString("B0A2A2");
                mClothesList[i].transform.localScale = i == index ? Vector3.one : new Vector3(0.7f, 0.7f, 1);
            }           
        }


        private void SetDianStart(int index)
        {
            for (int i = 0; i < mDianList.Count; i++ )
            {
                // Only the dot at index shows its "Dian2" child.
                mDianList[i].transform.Find("Dian2").gameObject.SetActive(i == index);
            }
        }


        /// <summary>
        /// 选中的衣服列表
        /// </summary>
        /// <param name="index"></param>
        private void SetItemList(int index)
        {                        
            // index is a ClothesType number and is compared with oldType directly, so loading the
            // same category again is skipped.
            if (index == (int)oldType)
            {
                return;
            }

            // While guide level 12 is active, moving to any category other than 0 sets the guide
            // to step 1.
            if( index!= 0 )
            {
                if (  NoviceGuidePanel.Instance.GetLevelSturt(12))
                {
                    NoviceGuidePanel.Instance.Index = 1;
                    NoviceGuidePanel.Instance.OnClickGoToNextButton( null);
                }
            }



            // Resets the scroll panel before the swap, so the new grid starts from the panel's
            // origin.
            Restoration();

            if (oldTans)
            {
                // Moves the previous grid back under mGridParent and plays its slide tween in
                // reverse.
                oldTans.parent = mGridParent;
            }
            if ( oldTP)
            {
                oldTP.PlayReverse();
            }   
            
                       
            // Grids are found by enum name, so each child of mGridParent must be named exactly as
            // its ClothesType member.
            var typeName = System.Enum.GetName(typeof(ClothesType), index);
            // The dictionary indexer throws KeyNotFoundException when the model has no count for
            // this type.
            var itemCount = ChangesClothesModel.Instance.ClothesItemNumDic[(ClothesType)index];
            // Only cleared, not destroyed, because these objects stay in their own grid.
            mItemList.Clear();
            // The first UISprite under the grid, inactive ones included, is the template for any
            // clones.
            GameObject start = mGridParent.Find(typeName).GetComponentInChildren<UISprite>(true).gameObject;

            
            UIGrid tempGrid = mGridParent.Find(typeName).GetComponent<UIGrid>();
            tempGrid.transform.parent = mItemParent;
                                

            oldTans = tempGrid.transform;
            // Only active children are collected as items.
            for (var i = 0; i < tempGrid.transform.childCount; i++)
            {
                if (tempGrid.transform.GetChild(i).gameObject.activeSelf)
                {
                    mItemList.Add(tempGrid.transform.GetChild(i).gameObject);
                }
            }


            // Clones are made only when the grid has no active children; a grid that already has
            // active items is used as it is.
            if (mItemList.Count == 0 )
            {
                SetListItemNum(mItemList, itemCount, start);
            }
            


            // isOnce is true only on the first visit to a category in this panel's life. Later
            // visits skip the ad-lock block and keep each item's current state.
            bool isOnce = false;

            if (adBoolList.IndexOf((ClothesType)index) == -1)
            {
                isOnce = true;
                adBoolList.Add((ClothesType)index);
            }



            for ( int i = 0; i < mItemList.Count; i++ )
            {
                // For example, type number 3, item 2 gets "Item_3_2". The position stored as the
                // item's data is the id that ClothesItem sends on click.
                mItemList[i].GetComponent<UISprite>().spriteName = "Item_" + index + "_" + i;
                mItemList[i].GetComponent<UISprite>().MakePixelPerfect();
             
                GameObjectData.Get(mItemList[i]).SetValue(i);
                mItemList[i].GetComponent<ClothesItem>().type = (ClothesType)index;

                // Items past the end of the model's flag list have no ad lock.
                if (isOnce && i < ChangesClothesModel.Instance.ItemPlayAdDic[(ClothesType)index].Count)
                {                         
                    // If either the figure's costume-ad switch or the general game-ad switch is
                    // off, the item's lock flag is cleared in the model and stays cleared
                    // afterwards.
                    if ( !GiftBagController.Instance.GetGameAdBool(isGirl ? eGameLogicEventType.PlayGrilCostumeAd : eGameLogicEventType.PlayBoyCostumeAd) ||
                        

                        !GiftBagController.Instance.GetGameAdBool(eGameLogicEventType.PlayGameAd))
                    {
                        ChangesClothesModel.Instance.ItemPlayAdDic[(ClothesType)index][i] = false;
                    }
                                                          

                    // The lock key joins the type name and the position, such as "<type name>_2".
                    GameController.Instance.SetAdLockIyemSturt(mItemList[i], ChangesClothesModel.Instance.ItemPlayAdDic[(ClothesType)index][i], System.Enum.GetName(typeof(ClothesType), index) + "_"+ i  );

                    if (ChangesClothesModel.Instance.ItemPlayAdDic[(ClothesType)index][i])
                    {
                        // Items that are still locked are shown only while the reward ad is ready.
                        mItemList[i].SetActive(ADManager.Instance.isDjAdReady);

                    }
                
                }
            }
            // Reports a show statistic on every category change while the ad is ready.
            if( ADManager.Instance.isDjAdReady)
            {
                YMStatistics.Instance.OnVideoShow("dj_mfzs");
            }



            // The first category slides in at once; later ones wait 0.3 s so the previous grid's
            // reverse tween can play first.
            float delay = oldTP == null ? 0 : 0.3f;
            oldTP = tempGrid.GetComponent<TweenPosition>();
            if (oldTP)
            {
                // The lambda reads the oldTP field when the task runs, not when it is queued, so
                // it plays whichever tween is current at that time.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { oldTP.PlayForward(); }),delay,"");
            }           
            tempGrid.repositionNow = true;
            oldType = (ClothesType)index;
        }

        /// <summary>
        /// Returns at once when the scroll panel is already at its origin. Otherwise it zeroes the
        /// position and the clip offset together, disables any SpringPanel still animating so it
        /// cannot pull the panel back, and resets the scroll view.
        /// </summary>
        private void Restoration()
        {
            if( mItemParent.GetComponent<UIPanel>().transform.localPosition == Vector3.zero)
            {
                return;
                
            }
            mItemParent.GetComponent<UIPanel>().transform.localPosition = Vector3.zero;
            mItemParent.GetComponent<UIPanel>().clipOffset = Vector2.zero;

            if( mItemParent.GetComponent<SpringPanel>())
            {
                mItemParent.GetComponent<SpringPanel>().enabled = false;
            }
            mItemParent.GetComponent< UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 物品创建
        /// </summary>
        /// <param name="count"></param>
        private void SetListItemNum(List<GameObject> items,int count,GameObject item)
        {
            // Makes the list hold count objects, cloning item under the grid in its parent.
            if (items.Count == count)
            {
                return;
            }
            if ( items.Count > count )
            {
                // Removes while indexing forward, so it skips entries and does not always reach
                // count.
                for( int i = items.Count - count - 1 ; i < items.Count; i++ )
                {
                    Destroy(items[i]);
                    items.RemoveAt(i);
                }            
                return;
            }
            if ( items.Count < count )
            {
                // The upper bound is items.Count + count, so count more are added, giving Count + count
                // in total; e.g. 2 existing and count 5 gives 7.
                for ( int k = items.Count, j = items.Count + count; k < j; k++)
                {
                    // Each clone is placed under the grid at zero with unit scale and activated,
                    // since the template may be inactive; the grid's reposition then lays the
                    // clones out.
                    GameObject clone = GameObject.Instantiate(item);
                    clone.transform.SetParent(item.transform.parent.GetComponentInChildren<UIGrid>().transform);
                    clone.transform.localPosition = Vector3.zero;
                    clone.transform.localScale = Vector3.one;
                    clone.SetActive(true);
                    items.Add(clone);
                }                
            }           
        }

        /// <summary>
        /// 拍照
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGoToPhotograph(GameObject go)
        {
            // Advances the guide if level 13 is active and opens the level_win ad. It then hides
            // HideGo and the go button before PhotograpPanel opens. PhotographCloseCallBack undoes
            // the hiding, and PhotographCallback moves on to the next screen.
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));


            if (NoviceGuidePanel.Instance.GetLevelSturt(13))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }

            ADManager.Instance.OpenAd("level_win");

            SetGoSture(false);
            mGoToButton.SetActive(false);

          
            PhotograpPanel.Show(new EventDelegate.Callback(PhotographCallback ) , new EventDelegate.Callback(PhotographCloseCallBack ) , mCloseButton);
        }


        private void PhotographCloseCallBack()
        {
            SetGoSture(true);
            mCloseButton.SetActive(true);
            mGoToButton.SetActive(true);
        }

        /// <summary>
        /// Runs behind the loading screen. For the bride, ShowPanel(false) reuses this panel for
        /// the groom; for the groom, this panel is only deactivated, not destroyed, and the pet
        /// screen opens.
        /// </summary>
        private void PhotographCallback()
        {           
            GameController.Instance.ShowLoading(() =>
            {
                
                if(isGirl)
                {
                    Singleton<ChangesClothesController>.Instance.ShowPanel(false);

                }
                else
                {
                    this.gameObject.SetActive(false);
                    Singleton<PetController>.Instance.ShowPanel();
                }
              
            });
        }

        public void GoToWedding()
        {
            // The "Girl" and "Body" figures are moved under "UI Root" before this object is
            // destroyed, because destroying a GameObject also destroys its children. The
            // controller reference is cleared so nothing reaches the destroyed panel.
            GameObject girl = mFigureContrller.transform.Find("Girl").gameObject;
            girl.transform.parent = GameObject.Find("UI Root").transform;
            GameObject boy = mFigureContrller.transform.Find("Body").gameObject;
            boy.transform.parent = GameObject.Find("UI Root").transform;

            GameObject.Destroy(this.gameObject);
            Singleton<ChangesClothesController>.Instance.mChangesClothesPanel = null;
            girl.SetActive(true);
            boy.SetActive(true);
            WeddingController.Instance.ShowPanel(girl, boy);
        }

        public void SetGoSture(bool isTrue)
        {
            for (int i = 0; i < HideGo.Count; i++)
            {               
                HideGo[i].SetActive(isTrue);
            }           
        }

        public void OnClickClose(GameObject btu)
        {
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));

            // Exit runs only through QuitController's callback.
            QuitController.Eixt(() =>
            {
                Exit();
            }
            );
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Exit()
        {
            // Runs inside the loading callback. It clears the model and destroys any photo panel
            // still open, then destroys this panel and clears the controller reference before the
            // main panel closes.
            GameController.Instance.ShowLoading(() =>
            {
                Singleton<ChangesClothesModel>.Instance.RemoveData();
                if ( PhotograpPanel.mPhotograpPanel)
                {
                    Destroy(PhotograpPanel.mPhotograpPanel.gameObject);
                    PhotograpPanel.mPhotograpPanel = null;
                }
                Destroy(this.gameObject);
                Singleton<ChangesClothesController>.Instance.mChangesClothesPanel = null;
                MainPanel.Instance.PanelClose();
            });

        }

    }
}
