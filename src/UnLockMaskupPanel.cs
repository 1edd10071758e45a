/*
 * Makeup unlock panel. Show opens only when isGiftAdReady and lays out the ad buttons from the
 * stored PlayMakeupAd count, or shows the get-award button when today is already stamped. Each
 * button click requests a makeup ad, CallBack advances the local step, and the get-award button
 * only closes the panel.
 */
using UnityEngine;

public class UnLockMaskupPanel : MonoBehaviour
{
    public static UnLockMaskupPanel Instance;
    public GameObject[] mButtonArray;
    public GameObject mButtonClose;
    public GameObject mButtonGetAwary;
    public UILabel mLabel;
    void Start()
    {
        Instance = this;
        for (int i = 0; i < mButtonArray.Length; i++)
        {
            UIEventListener.Get(mButtonArray[i]).onClick = OnClickAdPlayButton;
        }
        UIEventListener.Get(mButtonClose).onClick = OnClickCloseButton;
        UIEventListener.Get(mButtonGetAwary).onClick = OnClickCloseButton;
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        YMStatistics.Instance.OnVideoShow("home_mfzs");
    }

    void OnDestroy()
    {
        
    }

    public void Show()
    {
        if (!ADManager.Instance.isGiftAdReady)
        {
            return;
        }
        GetComponent<UIPanel>().sortingOrder = 200;
        gameObject.SetActive(true);
        index = PlayerPrefs.GetInt("PlayMakeupAd");
        if (GiftBagController.Instance.GetGameAdBool(eGameLogicEventType.PlayMakeupAd))
        {
            SetButtonBoxCollider(index);
        }
        else
        {
            mLabel.text = "恭喜你！获得奖励！";
            for (int i = 0; i < mButtonArray.Length; i++)
            {
                mButtonArray[i].SetActive(false);
            }
            mButtonGetAwary.SetActive(true);
        }
    }
    /// <summary>
    /// Loaded from PlayMakeupAd in Show and incremented once per finished view.
    /// </summary>
    int index = 0;
    
    private void CallBack()
    {
        ++index;
        SetButtonBoxCollider(index);
    }

    private void OnClickAdPlayButton(GameObject btn)
    {
        GiftBagController.Instance.AddMakeupAdEvent(CallBack);
    }

    private void OnClickCloseButton(GameObject btn)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Buttons before Index are black and only the button at Index is clickable; for example, Index
    /// 1 darkens button 0 and enables button 1. At 3 or more all buttons are hidden again and the
    /// get-award button replaces them, matching GiftBagController's makeup threshold of 3.
    /// </summary>
    private void SetButtonBoxCollider(int Index)
    {
       
        mLabel.text = Index >= 3 ? "恭喜你！获得奖励！" : "连续观看视频即可解锁\n美妆全部道具！";
        mButtonGetAwary.SetActive(false);
        for (int i = 0; i < mButtonArray.Length; i++)
        {
            mButtonArray[i].SetActive(true);
            mButtonArray[i].GetComponent<UISprite>().color = SOLMEREN.Lib.ColorUtil.GetColorByString(i < Index ? "000000" : "FFFFFF");
            mButtonArray[i].GetComponent<BoxCollider>().enabled = Index == i;
        }

        if (Index >= 3)
        {
            for (int i = 0; i < mButtonArray.Length; i++)
            {
                mButtonArray[i].SetActive(false);
            }
            mButtonGetAwary.SetActive(true);
        }
    }
}
