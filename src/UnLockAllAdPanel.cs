/*
 * Panel for the in-game gift. Show opens it only when isGiftAdReady and reflects
 * GiftBagController's PlayGameAd count. The play button requests another ad through
 * AddGameADEvent, and CallBack updates a local copy of the count after each finished view until it
 * reaches 10.
 */
using UnityEngine;

public class UnLockAllAdPanel : MonoBehaviour
{
    public static UnLockAllAdPanel Instance;
    public GameObject mButtonPlay;//广告播放按钮
    public GameObject mButtonClose;
    public GameObject mDianJi;
    public UILabel mLabel;
    void Start()
    {
        Instance = this;
        UIEventListener.Get(mButtonPlay).onClick = OnClickButtonPlay;
        UIEventListener.Get(mButtonClose).onClick = OnClickButtonClose;
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        YMStatistics.Instance.OnVideoShow("skin");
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
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = 200;
        if (GiftBagController.Instance.GetGameAdBool(eGameLogicEventType.PlayGameAd))
        {
            // Remaining views are 10 minus the stored count, so a stored 3 shows 7. When today is
            // already stamped, the button shows 0 and the call below locks it.
            num = PlayerPrefs.GetInt("PlayGameAd");
            mButtonPlay.GetComponentInChildren<UILabel>().text = "观看 / " + (10 - num);
            mButtonPlay.GetComponent<TweenScale>().enabled = true;
            mDianJi.SetActive(true);
        }
        else
        {
            mButtonPlay.GetComponentInChildren<UILabel>().text = "观看 / 0" ;
            mButtonPlay.GetComponent<TweenScale>().enabled = false;
            mDianJi.SetActive(false);
        }

        SetButtonStatus(!GiftBagController.Instance.GetGameAdBool(eGameLogicEventType.PlayGameAd));
    }

    private void OnClickButtonPlay(GameObject btn)
    {
        GiftBagController.Instance.AddGameADEvent(CallBack);
    }

    private void OnClickButtonClose(GameObject btn)
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Mirrors the PlayGameAd counter while the panel is open; Show reloads it from PlayerPrefs
    /// only when today is not yet stamped.
    /// </summary>
    int num = 0;
    private void CallBack()
    {
        ++num;
        if ((10-num) <= 0)
        {
            SetButtonStatus(true);
            mButtonPlay.GetComponent<TweenScale>().enabled = false;
            mDianJi.SetActive(false);
        }
        mButtonPlay.GetComponentInChildren<UILabel>().text = "观看 / " + (10 - num);
    }

    /// <summary>
    /// true means the reward is reached: sprites turn black, clicks are disabled and the
    /// congratulation label shows. false is the playable state, the reverse of SingInPanel's flag.
    /// </summary>
    private void SetButtonStatus(bool isTrue)
    {
        UISprite[] arr = mButtonPlay.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].color = SOLMEREN.Lib.ColorUtil.GetColorByString(isTrue ? "000000" : "FFFFFF");
        }
        mButtonPlay.GetComponent<BoxCollider>().enabled = !isTrue;
        mLabel.text= isTrue ? "恭喜你！获得奖励！" : "连续观看视频即可解锁\n全部道具！";
    }
}
