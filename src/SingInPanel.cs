/*
 * Runs the sign-in reward panel, one ad per draw. Show opens it only when ADManager reports
 * isDjAdReady and sets the reward art and button state from PlayerPrefs "SingIn". Drawing
 * registers a DrawCardPlayAd listener and opens the ad, CallBack records the reward, and closing
 * runs the public callBack once.
 */
using UnityEngine;

public class SingInPanel : MonoBehaviour
{
    public static SingInPanel Instance;
    public GameObject mCloseButton;
    public GameObject mDrawCardButton;
    public UILabel mTitleLabel;
    public UISprite mIcon;

    void Start()
    {
        // Instance is set only in Start, so it stays null until this object has started once.
        Instance = this;
        UIEventListener.Get(mDrawCardButton).onClick = OnClickDrawCardButton;
        UIEventListener.Get(mCloseButton).onClick = OnClickCloseButton;
        gameObject.SetActive(false);
    }

    private void OnClickCloseButton(GameObject go)
    {
        gameObject.SetActive(false);
        // Restores the collider that the draw click disabled; Show recomputes the real state on
        // the next open.
        mDrawCardButton.GetComponent<BoxCollider>().enabled = true;
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
        if (NoviceGuidePanel.Instance.GetLevelSturt(25))
        {
            NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
        }

        // The callback is cleared after one call, so a callback set from outside runs on only one
        // close.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        if (NoviceGuidePanel.Instance.GetLevelSturt(23))
        {
            NoviceGuidePanel.Instance.NoviceGuideList[23].SetActive(false);
        }
    }

    public void Show()
    {
        if (!ADManager.Instance.isDjAdReady)
        {
            return;
        }
        gameObject.SetActive(true);
        NoviceGuidePanel.Instance.ShowNoviceGuide(23);
        GetComponent<UIPanel>().sortingOrder = 200;
        // With no key, the first reward is still open. SingIn 1 means the first was taken and the
        // button reopens only on a later date, and SingIn 2 keeps it disabled. For example, SingIn
        // 1 with yesterday's stamp enables the button, while today's stamp disables it.
        if (!PlayerPrefs.HasKey("SingIn"))
        {
            mTitleLabel.text = "冰雪套装";
            mIcon.spriteName = "Icon_1";
            SetButtonSturt(true);
        }
        else
        {
            mTitleLabel.text = "连衣裙套装";
            mIcon.spriteName = "Icon_2";
            mIcon.MakePixelPerfect();
            SetButtonSturt(PlayerPrefs.GetString("SingIn_S") != System.DateTime.Now.ToShortDateString().ToString() && PlayerPrefs.GetInt("SingIn") == 1);
        }
    }

    /// <summary>
    /// true tints every child sprite white and enables the collider; false tints them black and
    /// disables clicks.
    /// </summary>
    private void SetButtonSturt(bool isTrue)
    {
        UISprite[] arr = mDrawCardButton.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].color = SOLMEREN.Lib.ColorUtil.GetColorByString(!isTrue ? "000000" : "FFFFFF");
        }
        mDrawCardButton.GetComponent<BoxCollider>().enabled = isTrue;
    }

    void OnDestroy()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
    }

    void OnEnable()
    {
        YMStatistics.Instance.OnVideoShow("sign_mfzs");
    }

    private void OnClickDrawCardButton(GameObject btn)
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);//打开广告界面
        // The collider stays disabled until the close button re-enables it, so a second click
        // cannot register the listener again.
        mDrawCardButton.GetComponent<BoxCollider>().enabled = false;
        if (NoviceGuidePanel.Instance.GetLevelSturt(23))
        {
            NoviceGuidePanel.Instance.NoviceGuideList[23].SetActive(false);
        }
        ADManager.Instance.OpenAd("sign_mfzs");
        ADManager.Instance.TJCustomEvent("mhhl_AD_sign");
    }

    public EventDelegate.Callback callBack;
    private void CallBack(object _data)
    {
        // The listener is removed first so each draw gives one completion. The second completion
        // writes no date and only sets SingIn to 2.
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
        if (!PlayerPrefs.HasKey("SingIn"))
        {
            PlayerPrefs.SetString("SingIn_S", System.DateTime.Now.ToShortDateString().ToString());
            PlayerPrefs.SetInt("SingIn", 1);
            mTitleLabel.text = "连衣裙套装";
            mIcon.spriteName = "Icon_2";
            NoviceGuidePanel.Instance.ShowNoviceGuide(24);
        }
        else
        {
            PlayerPrefs.SetInt("SingIn", 2);
        }
        SetButtonSturt(false);
    }
}
