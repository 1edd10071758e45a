/*
 * Locks a dress-up, makeup or pet item behind a tappable ad overlay. Start locks the item and
 * hides the parent while the ad is not ready. SetLockSturt moves the item's hit area and
 * drag-scrolling onto the overlay, then removes the overlay if the item's data key was won in the
 * card draw or granted by sign-in. A tap hands this component to ADManager, opens the ad and sends
 * a statistics event picked from the current panel type and the tapped item's category.
 */
using System.Collections.Generic;
using Game.ChangesClothes;
using Game.Makeup;
using UnityEngine;

public class AdLock : MonoBehaviour
{
    /***高跟鞋*/
    List<string> SingIn_1 = new List<string>()
    {
        "FaXingGirl_6",
        "ChangQun_5",
        "ErHuan_2",
        "XiangLian_0"
    };
    /***浪漫公主*/
    List<string> SingIn_2 = new List<string>()
    {
        "FaXingGirl_6",
        "ChangQun_5",
        "ErHuan_2",
        "XiangLian_0",
        "ChangQun_2",
        "ChangQun_7",
        "ChangQun_8",
    };

    private void Start()
    {
        // Only an overlay that starts active is locked. Its parent item is shown only while
        // ADManager reports the ad ready.
        if (gameObject.activeSelf)
        {
            SetLockSturt(true);
            transform.parent.gameObject.SetActive(ADManager.Instance.isDjAdReady);
        }
        UIEventListener.Get(gameObject).onClick = OnClickAdButton;
    }

    /**************************打开广告的点击事件*****************
    *1.传广告组件给ADManager的Item,用完复原
    *2.调用ADManager的OpenAd打开广告
    *3.点击统计*/
    private void OnClickAdButton(GameObject btn)
    {
        // Item is set before OpenAd, so ADManager already holds the tapped overlay when the ad
        // opens.
        ADManager.Instance.Item = GetComponent<AdLock>();
        ADManager.Instance.OpenAd("dj_mfzs");
        #region 换装点击统计
        //换装
        if (Singleton<GameController>.Instance.mCurrentPanelType == PanelType.ChangesClothes_Boy
            || Singleton<GameController>.Instance.mCurrentPanelType == PanelType.ChangesClothes_Gril)
        {
            // The category comes from the nearest ClothesItem among the overlay's parents.
            ClickClothesItemStatistics(gameObject.GetComponentInParent<ClothesItem>().type);
        }
        //化妆
        if (Singleton<GameController>.Instance.mCurrentPanelType == PanelType.BeautyMakeup)
        {
            ClickHairdressingStatistics();
        }
        //萌宠
        if (Singleton<GameController>.Instance.mCurrentPanelType == PanelType.Pet)
        {
            string type = "";
            // The pet category is read from a PetClickAd on the overlay itself, not from a parent.
            switch (GetComponent<PetClickAd>().type)
            {
                case PetItemType.Play:
                    type = "mhhl_AD_pet_play"; break;
                case PetItemType.Feed:
                    type = "mhhl_AD_pet_eats"; break;
                case PetItemType.DressUp:
                    type = "mhhl_AD_pet_dress"; break;
            }
            // An unmatched pet type leaves the name empty, and no event is sent.
            if (type == "")
                return;
            ADManager.Instance.TJCustomEvent(type);
        }
        #endregion
    }

    #region 点击统计
    /*****************************换装点击统计*************/
    private void ClickClothesItemStatistics(ClothesType type)
    {
        string _name = "";

        // Clothes types missing from this switch leave the name empty and send nothing.
        switch (type)
        {
            //女生
            case ClothesType.FaXingGirl: _name = "mhhl_AD_dress_hair"; break;
            case ClothesType.ChangQun: _name = "mhhl_AD_dress_long"; break;
            case ClothesType.DuanQun: _name = "mhhl_AD_dress_short"; break;
            case ClothesType.TouShi: _name = "mhhl_AD_dress_head"; break;
            case ClothesType.ShouTao: _name = "mhhl_AD_dress_hand"; break;
            case ClothesType.XieZiGirl: _name = "mhhl_AD_dress_foot"; break;
            case ClothesType.PengHua: _name = "mhhl_AD_dress_hold"; break;
            case ClothesType.ErHuan: _name = "mhhl_AD_dress_ear"; break;
            case ClothesType.XiangLian: _name = "mhhl_AD_dress_neck"; break;
            //男生
            case ClothesType.FaXingBody: _name = "mhhl_AD_suit_hair"; break;
            case ClothesType.ChenYi: _name = "mhhl_AD_suit_shirt"; break;
            case ClothesType.WaiYi: _name = "mhhl_AD_suit_coat"; break;
            case ClothesType.LingDai: _name = "mhhl_AD_suit_neck"; break;
            case ClothesType.XieZiBody: _name = "mhhl_AD_suit_foot"; break;
        }
        if (_name == "")
            return;
        ADManager.Instance.TJCustomEvent(_name);

    }
    /*****************************化妆点击统计****************/
    private void ClickHairdressingStatistics()
    {
        string _name = "";

        // All checks run in order, and each match overwrites the name. If several item components
        // sit among the parents, the last matching one in this list wins, so Lipstick outranks
        // MeiTongItem.
        if (GetComponentInParent<MeiTongItem>() != null)
            _name = "mhhl_AD_cos_eye";
        if (GetComponentInParent<EyeLinerItem>() != null)
            _name = "mhhl_AD_cos_line";
        if (GetComponentInParent<BrowItem>() != null)
            _name = "mhhl_AD_cos_brow";
        if (GetComponentInParent<EyelashItm>() != null)
            _name = "mhhl_AD_cos_lash";
        if (GetComponentInParent<EyeShadowItem>() != null)
            _name = "mhhl_AD_cos_color";
        if (GetComponentInParent<BlusherItem>() != null)
            _name = "mhhl_AD_cos_blush";
        if (GetComponentInParent<Lipstick>() != null)
            _name = "mhhl_AD_cos_lip";

        if (_name == "")
            return;
        ADManager.Instance.TJCustomEvent(_name);
    }
    #endregion

    public void SetLockSturt(bool isTrue)
    {
        // Both are read from the parent item. The parent must have a BoxCollider, because it is
        // used in both branches without a check.
        BoxCollider _BoxCollider = transform.parent.GetComponent<BoxCollider>();
        UIDragScrollView _DraggableScrollView = transform.parent.GetComponent<UIDragScrollView>();
        //显示广告给钱,隐藏原功能,对应功能显示拖拽
        if (isTrue)
        {
            gameObject.SetActive(true);
            // The overlay reuses its own BoxCollider if it has one, or adds one. It copies the
            // parent's size so the overlay covers the same area.
            if (gameObject.GetComponent(_BoxCollider.GetType()) != null)
            {
                gameObject.GetComponent<BoxCollider>().center = _BoxCollider.center;
                gameObject.GetComponent<BoxCollider>().size = _BoxCollider.size;
            }
            else
            {
                BoxCollider box = gameObject.AddComponent<BoxCollider>();
                box.GetComponent<BoxCollider>().center = _BoxCollider.center;
                box.GetComponent<BoxCollider>().size = _BoxCollider.size;
            }

            // Copying the scroll view reference keeps the list scrollable when a drag starts on
            // the overlay instead of the item.
            if (_DraggableScrollView)
            {
                if (gameObject.GetComponent(_DraggableScrollView.GetType()) != null)
                    gameObject.GetComponent<UIDragScrollView>().scrollView = _DraggableScrollView.scrollView;
                else
                    gameObject.AddComponent<UIDragScrollView>().GetComponent<UIDragScrollView>().scrollView =
                        _DraggableScrollView.scrollView;
            }
            // This replaces the copied center with the negated local position, so the collider
            // sits over the parent's origin. For a localPosition of (20,-10), the center becomes
            // (-20,10).
            gameObject.GetComponent<BoxCollider>().center = new Vector3(-transform.localPosition.x, -transform.localPosition.y);
            // Disabling the parent's collider sends taps to the overlay only, so the item cannot
            // be used until it is unlocked.
            _BoxCollider.enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            _BoxCollider.enabled = true;
            if (gameObject.GetComponent<BoxCollider>())
                gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.SetActive(false);
        }
        // An overlay without GameObjectData is never checked for ownership and keeps the state set
        // above.
        if (GetComponent<SOLMEREN.Lib.GameObjectData>() == null)
            return;
        string itemKey = (string)GetComponent<SOLMEREN.Lib.GameObjectData>().Data;
        //抽奖处于拥有此配件
        if (Singleton<DrawCardController>.Instance.GetPossess(itemKey))
        {
            _BoxCollider.enabled = true;
            if (gameObject.GetComponent<BoxCollider>())
                gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.SetActive(false);
        }
        if (GetSingInPossess((string)GetComponent<SOLMEREN.Lib.GameObjectData>().Data))
        {
            _BoxCollider.enabled = true;
            if (gameObject.GetComponent<BoxCollider>())
                gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.SetActive(false);
        }
    }
    /*******************************拥有此配件,锁住,预知是换装正确性**/
    bool GetSingInPossess(string str)
    {
        // A stored SingIn value of 1 checks SingIn_1, and 2 checks the longer SingIn_2. A missing
        // key or any other value returns false. For example, "ChangQun_7" is false at level 1 and
        // true at level 2.
        bool isPossess = false;
        if (PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") == 1)
        {
            for (int i = 0; i < SingIn_1.Count; i++)
            {
                //传过来的配件和集合中的一样,锁住
                if (str == SingIn_1[i])
                    isPossess = true;
            }
        }
        if (PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") == 2)
        {
            for (int i = 0; i < SingIn_2.Count; i++)
            {
                //传过来的配件和集合中的一样,锁住
                if (str == SingIn_2[i])
                    isPossess = true;
            }
        }
        return isPossess;
    }
}
