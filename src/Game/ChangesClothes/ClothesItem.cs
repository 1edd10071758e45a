/*
 * Handles a click on one clothing item. The id is the position SetItemList stored on the object,
 * and type is the category SetItemList assigned; together they go to
 * FigureContrller.SetUserClothesData on the panel held by ChangesClothesController. After the
 * model is updated, the photo button is enabled from the stored choices, the selection frame moves
 * to this item, statistics are sent and the guide advances. The static oldGameObject is shared by
 * all items, so only one frame is highlighted at a time.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace Game.ChangesClothes
{
    public class ClothesItem : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickEvent);
        }

        private void OnClickEvent(GameObject btn)
        {
            int index = (int)GameObjectData.Get(this.gameObject).Data;

            // Dresses the figure first, so the GetData calls below already see this choice.
            Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.mFigureContrller.SetUserClothesData(type, index);     

            if (Singleton<ChangesClothesModel>.Instance.IsGirl)
            {
                // The bride can go on once a ChangQun or a DuanQun is stored; the groom needs both
                // ChenYi and WaiYi.
                Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.mGoToButton.SetActive(Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.ChangQun) != -1|| Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.DuanQun) != -1);
            }
            else
            {
                Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.mGoToButton.SetActive(Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.ChenYi) != -1 && Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.WaiYi) != -1);
            }

            // Unity's bool check is false once the previous item has been destroyed, so a stale
            // reference is skipped.
            if (oldGameObject)
            {
                oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_0";
                oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
            }
            transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_1";
            transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
            oldGameObject = gameObject;


            // These two specific items send their own events in addition to the category event.
            if (type == ClothesType.DuanQun && index == 4)
            {
                ADManager.Instance.TJCustomEvent("unlockdress_1");
            }
            if (type == ClothesType.ChangQun && index == 3)
            {
                ADManager.Instance.TJCustomEvent("unlockdress_2");
            }
            ClickClothesItemStatistics(type);


            // While guide level 12 is active, an item click sets the guide to step 2.
            if (  NoviceGuidePanel.Instance.GetLevelSturt(12))
            {
                NoviceGuidePanel.Instance.Index = 2;
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }

            

        }

        /// <summary>
        /// Sends the category event only while the panel's isOnece is set, then clears it, so at
        /// most one event goes out per setting. Types not in the switch send nothing but still
        /// clear the flag.
        /// </summary>
        private void ClickClothesItemStatistics(ClothesType type)
        {
            if ( !Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.isOnece)
            {
                return;
            }
            Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.isOnece = false;

            string eventName = "";
            switch (type)
            {
                case ClothesType.FaXingGirl: eventName = "enter_gongz_1"; break;
                case ClothesType.ChangQun: eventName = "enter_gongz_2"; break;
                case ClothesType.DuanQun: eventName = "enter_gongz_3"; break;
                case ClothesType.TouShi: eventName = "enter_gongz_4"; break;
                case ClothesType.ShouTao: eventName = "enter_gongz_5"; break;
                case ClothesType.XieZiGirl: eventName = "enter_gongz_6"; break;
                case ClothesType.PengHua: eventName = "enter_gongz_7"; break;
                case ClothesType.ErHuan: eventName = "enter_gongz_8"; break;
                case ClothesType.XiangLian: eventName = "enter_gongz_9"; break;
                case ClothesType.FaXingBody: eventName = "enter_wangz_1"; break;
                case ClothesType.ChenYi: eventName = "enter_wangz_2"; break;
                case ClothesType.WaiYi: eventName = "enter_wangz_3"; break;
                case ClothesType.LingDai: eventName = "enter_wangz_4"; break;
                case ClothesType.XieZiBody: eventName = "enter_wangz_5"; break;
            }

            if (eventName == "")
            {
                return;
            }
            ADManager.Instance.TJCustomEvent(eventName);
        }
        public ClothesType type;
        public static GameObject oldGameObject;
    }
}
