/*
 * Girl or boy costume unlock panel with one button per ad step. Show picks the event type and
 * stored count from isGirl. When today is not yet stamped it lays out the buttons from that count;
 * otherwise it blacks out and disables every button. Each click requests the matching ad from
 * GiftBagController, and CallBack advances the local step after a finished view.
 */
using UnityEngine;

public class UnLockAllPanel : MonoBehaviour
{
    public static UnLockAllPanel Instance;
    public GameObject[] ItemButtonArray;
    public GameObject mCloseButton;
    public GameObject mao;
    public UILabel mLabel;
    public UISprite mBg;
    void Start()
    {
        Instance = this;
        for (int i = 0; i < ItemButtonArray.Length; i++)
        {
            UIEventListener.Get(ItemButtonArray[i]).onClick = OnClickAdPlayButton;
        }
        UIEventListener.Get(mCloseButton).onClick = OnClickCloseButton;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        YMStatistics.Instance.OnVideoShow("gift_mfzs");
    }
    void OnDestroy()
    {
        
    }

    public void Show(bool isGirl)
    {
        if (!ADManager.Instance.isGiftAdReady)
        {
            return;
        }
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = 200;
        // type decides both which counter is read here and which Add method a button click calls.
        type = isGirl ? eGameLogicEventType.PlayGrilCostumeAd : eGameLogicEventType.PlayBoyCostumeAd;
        index = isGirl ? PlayerPrefs.GetInt("PlayGrilCostumeAd") : PlayerPrefs.GetInt("PlayBoyCostumeAd");
        mBg.spriteName = isGirl ? "GirlItem" : "BoyItem";
        if (GiftBagController.Instance.GetGameAdBool(type))
        {
            SetButtonBoxCollider(index);
        }
        else
        {
            mLabel.text = "恭喜你！获得奖励！";
            for (int i = 0; i < ItemButtonArray.Length; i++)
            {
                UISprite[] arr = ItemButtonArray[i].GetComponentsInChildren<UISprite>();
                for (int j = 0; j < arr.Length; j++)
                {
                    arr[j].color = SOLMEREN.Lib.ColorUtil.GetColorByString("000000");
                }
                ItemButtonArray[i].GetComponentInChildren<UILabel>().effectColor = SOLMEREN.Lib.ColorUtil.GetColorByString("B2B2B2");
                ItemButtonArray[i].GetComponent<BoxCollider>().enabled = false;
                // Each button needs a child named Mao; its marker is hidden here because nothing
                // is clickable.
                ItemButtonArray[i].transform.Find("Mao").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Local step that mirrors the stored counter for the chosen type; only Show and CallBack
    /// change it.
    /// </summary>
    int index = 0;
    eGameLogicEventType type;
    private void CallBack()
    {
        ++index;
        SetButtonBoxCollider(index);
    }

    private void OnClickAdPlayButton(GameObject btn)
    {
        if (type == eGameLogicEventType.PlayGrilCostumeAd)
        {
            GiftBagController.Instance.AddGrilCostumeAdEvent(CallBack);
        }
        else
        {
            GiftBagController.Instance.AddBoyCostumeAdEvent(CallBack);
        }

    }

    private void OnClickCloseButton(GameObject btn)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Index is the next step. Buttons before it are black with a grey outline, the button at Index
    /// is the only clickable one and gets the Mao marker and DianJiSprite, and later buttons stay
    /// white but disabled. For example, Index 2 enables only button 2. At 5 or more the label
    /// congratulates and DianJiSprite is hidden, and an Index at or past the array length leaves no
    /// button clickable.
    /// </summary>
    private void SetButtonBoxCollider(int Index)
    {
        if (type == eGameLogicEventType.PlayGrilCostumeAd)
        {
            mLabel.text = Index >= 5 ? "恭喜你！获得奖励！" : "观看5个视频即可解锁\n公主换装全部道具哦";
        }
        else
        {
            mLabel.text = Index >= 5 ? "恭喜你！获得奖励！" : "观看5个视频即可解锁\n王子换装全部道具哦";
        }

        for (int i = 0; i < ItemButtonArray.Length; i++)
        {
            ItemButtonArray[i].transform.Find("Mao").gameObject.SetActive(Index == i);
            if (Index == i)
            {
                DianJiSprite.Show(ItemButtonArray[i].transform);
            }
            UISprite[] arr = ItemButtonArray[i].GetComponentsInChildren<UISprite>();
            for (int j = 0; j < arr.Length; j++)
            {
                arr[j].color = SOLMEREN.Lib.ColorUtil.GetColorByString(i < Index ? "000000" : "FFFFFF");
            }
            ItemButtonArray[i].GetComponentInChildren<UILabel>().effectColor = SOLMEREN.Lib.ColorUtil.GetColorByString(i < Index ? "B2B2B2" : "1470F5");
            ItemButtonArray[i].GetComponent<BoxCollider>().enabled = Index == i;
        }
        if (DianJiSprite.Instance)
        {
            DianJiSprite.Instance.gameObject.SetActive(Index < 5);
        }
    }
}
