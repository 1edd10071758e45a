/*
 * The home screen that sends the player into the pet, wedding, clothes, hairdressing and makeup
 * scenes, and shows ad badges on its buttons. Start wires every button to a handler, and each
 * handler first reports the click's world position to DianJiController. A handler then either
 * opens a popup panel or hides this panel behind the loading screen and shows the target scene.
 * Badge visibility comes from ADManager's readiness flags, polled every 3 seconds while enabled.
 * PanelClose re-enables the panel and waits for one LoadingClose event to pop queued windows.
 */
using UnityEngine;
using SOLMEREN.Lib;
using Game.Hairdressing;
using Game.Wedding;
using Game.ChangesClothes;

public class MainPanel : MonoBehaviour
{
    public GameObject mSignInBtn;
    public GameObject mBoyAd;
    public GameObject mGirlAd;
    public GameObject mMaskupAd;
    public GameObject mAllAd;
    public GameObject mDrawCardAd;
    public GameObject mHomeBtn;
    public GameObject mSetBtn;
    public GameObject mPetButton;
    public GameObject mWeddingButton;
    public GameObject mBodyButton;
    public GameObject mGirlButton;
    public GameObject mHairdressingButton;
    public GameObject mMakeupButton;

    /// <summary>
    /// Set in Start rather than Awake, so it stays null until this panel's first Start.
    /// PetPanel.Exit reaches the home screen through it.
    /// </summary>
    public static MainPanel Instance;
    private void Awake()
    {
        Screen.SetResolution(640, 1134, false);
    }
    private void OnEnable()
    {
        // The badge shows only while the wedding ad offer is active and the gift ad is ready.
        mWeddingButton.transform.Find("Ad").gameObject.SetActive(Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayWeddingAd));
        // Reads the activeSelf value set just above, so these two lines must stay in this order
        // for both conditions to apply.
        mWeddingButton.transform.Find("Ad").gameObject.SetActive(ADManager.Instance.isGiftAdReady && mWeddingButton.transform.Find("Ad").gameObject.activeSelf);

        // Reported on every enable, whether or not the ad is ready.
        YMStatistics.Instance.OnVideoShow("dj_mfzs");
        // The sign-in and draw-card badges follow isDjAdReady. The boy, girl, makeup and
        // all-unlock badges follow isGiftAdReady.
        mSignInBtn.SetActive(ADManager.Instance.isDjAdReady);
        mDrawCardAd.SetActive(ADManager.Instance.isDjAdReady);
        mBoyAd.SetActive(ADManager.Instance.isGiftAdReady);
        mGirlAd.SetActive(ADManager.Instance.isGiftAdReady);
        mMaskupAd.SetActive(ADManager.Instance.isGiftAdReady);
        mAllAd.SetActive(ADManager.Instance.isGiftAdReady);
        // Polls at once and then every 3 seconds. Polling stops in GetAdSturt once the gift ad is
        // ready, or in OnDisable.
        InvokeRepeating("GetAdSturt", 0, 3f);
    }
    private void OnDisable()
    {
        // Stops the readiness poll while the panel is hidden; OnEnable starts it again.
        CancelInvoke();
    }

    /// <summary>
    /// Asks ADManager to check both ad slots, and refreshes the badges only after isGiftAdReady
    /// becomes true, stopping the poll at that point. Until then the badges keep their OnEnable
    /// values, so a change in isDjAdReady alone is not shown. Inside the branch the gift flag is
    /// already true, so the wedding badge needs only the offer flag, which matches the two-step
    /// rule in OnEnable.
    /// </summary>
    private void GetAdSturt()
    {
        ADManager.Instance.IsAdReady("dj_mfzs");
        ADManager.Instance.IsAdReady("gift_mfzs");
        if (ADManager.Instance.isGiftAdReady)
        {
            CancelInvoke();
            mWeddingButton.transform.Find("Ad").gameObject.SetActive(Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayWeddingAd));
            mSignInBtn.SetActive(ADManager.Instance.isDjAdReady);
            mDrawCardAd.SetActive(ADManager.Instance.isDjAdReady);
            mBoyAd.SetActive(ADManager.Instance.isGiftAdReady);
            mGirlAd.SetActive(ADManager.Instance.isGiftAdReady);
            mMaskupAd.SetActive(ADManager.Instance.isGiftAdReady);
            mAllAd.SetActive(ADManager.Instance.isGiftAdReady);
        }
    }

    private void Start()
    {
        Instance = this;
        // Handlers are assigned with =, so they replace any earlier onClick on these objects.
        UIEventListener.Get(mSignInBtn).onClick = OnClickSignIn;
        UIEventListener.Get(mBoyAd).onClick = OnClickBoyAd;
        UIEventListener.Get(mGirlAd).onClick = OnClickGirlAd;
        UIEventListener.Get(mAllAd).onClick = OnClickAllAd;
        UIEventListener.Get(mMaskupAd).onClick = OnClickMaskupAd;
        UIEventListener.Get(mDrawCardAd).onClick = OnClickDrawCardAd;
        UIEventListener.Get(mHomeBtn).onClick = OnClickHome;
        UIEventListener.Get(mSetBtn).onClick = OnClickSet;
        UIEventListener.Get(mPetButton).onClick = OnClickPet;
        UIEventListener.Get(mWeddingButton).onClick = OnClickWedding;
        UIEventListener.Get(mBodyButton).onClick = OnClickBoy;
        UIEventListener.Get(mGirlButton).onClick = OnClickGirl;
        UIEventListener.Get(mHairdressingButton).onClick = OnClickHairdressing;
        UIEventListener.Get(mMakeupButton).onClick = OnClcikMaskeup;
    }

    private void OnClickSignIn(GameObject btn)
    {
        // Every click handler starts this way, converting the pointer's screen position to world
        // space for DianJiController.
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        SingInPanel.Instance.Show();
    }

    private void OnClickBoyAd(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Passes false; the girl ad handler passes true to the same panel.
        UnLockAllPanel.Instance.Show(false);
    }

    private void OnClickGirlAd(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        UnLockAllPanel.Instance.Show(true);
    }

    private void OnClickAllAd(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        UnLockAllAdPanel.Instance.Show();
    }

    private void OnClickMaskupAd(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        UnLockMaskupPanel.Instance.Show();
    }

    private void OnClickDrawCardAd(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        DrawCardPanel.Instance.Show();
    }

    private void OnClickHome(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Leaving is deferred to QuitController.Eixt, which receives Exit as its callback.
        QuitController.Eixt(() => { Exit(); });
    }

    /// <summary>
    /// Shows GameStart from the loading screen's callback. This method does not deactivate this
    /// panel.
    /// </summary>
    public void Exit()
    {
        Singleton<GameController>.Instance.ShowLoading(() =>
        {
            GameStart.Instance.Show();
        });
    }

    private void OnClickSet(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        SetPanel.Instance.Show();
    }

    /// <summary>
    /// Handles a single LoadingClose event: it pops the next queued window, then unsubscribes
    /// itself. PanelClose must therefore register it again on each return to this panel.
    /// </summary>
    public void LoadingCloseCallBack(object o)
    {
        Singleton<PopUpQueueController>.Instance.PopUpWindow();
        MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingClose, LoadingCloseCallBack);
    }

    private void OnClickPet(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Queues the sign-in popup when the "SingIn" pref is missing or below 2, since && binds
        // tighter than ||. For example, a stored 1 queues it, while a stored 2 or more does not.
        // Each scene handler below repeats this check.
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }

        // Both hiding this panel and opening the scene wait for the loading screen's callback.
        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<PetController>.Instance.ShowPanel(); });
    }

    private void OnClickWedding(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // When the gift ad is ready and the wedding ad offer is on, the click goes to the gift
        // bag's wedding ad and returns early without entering the scene. Its callback only hides
        // this button's badge.
        if (ADManager.Instance.isGiftAdReady&&Singleton<GiftBagController>.Instance.GetGameAdBool(eGameLogicEventType.PlayWeddingAd))
        {
            Singleton<GiftBagController>.Instance.AddWeddingAdEvent(() => { btn.transform.Find("Ad").gameObject.SetActive(false); }, false);
            return;
        }
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }

        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<WeddingController>.Instance.ShowPanel(null, null); });
    }

    private void OnClickBoy(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }

        // OnClickGirl opens the same clothes controller with true in place of false.
        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<ChangesClothesController>.Instance.ShowPanel(false, null); });
    }

    private void OnClickGirl(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }

        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<ChangesClothesController>.Instance.ShowPanel(true, null); });
    }

    public void OnClickHairdressing(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Halts the button's scale tween, and the scale is reset below so the button is not left
        // mid-animation.
        PlayButtonTween(false);
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }
        mHairdressingButton.transform.localScale = Vector3.one;
        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<HairdressingController>.Instance.ShowHairdressingPanel(); });
    }

    /// <summary>
    /// Passing true enables the tween and plays it forward. Passing false only disables it, leaving
    /// the scale wherever it stopped.
    /// </summary>
    public void PlayButtonTween(bool isTrue)
    {
        TweenScale tween = mHairdressingButton.GetComponent<TweenScale>();
        tween.enabled = isTrue;

        if (isTrue)
        {
            tween.PlayForward();
        }
    }

    private void OnClcikMaskeup(GameObject btn)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (!PlayerPrefs.HasKey("SingIn") || PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2)
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(GameStart.Instance.SignInPopup);
        }

        // Makeup is opened through HairdressingController.
        Singleton<GameController>.Instance.ShowLoading(() => { GoToPanel(); Singleton<HairdressingController>.Instance.ShowMakeup(true); });
    }

    /// <summary>
    /// Hides both this panel and the settings panel. Every scene-entry callback above calls it.
    /// </summary>
    public void GoToPanel()
    {
        gameObject.SetActive(false);
        SetPanel.Instance.gameObject.SetActive(false);
    }

    public void PanelClose()
    {
        // Marks MainPanel as the current panel in GameController, then registers
        // LoadingCloseCallBack, which removes itself after one event.
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.MainPanel;
        gameObject.SetActive(true);
        MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingClose, LoadingCloseCallBack);
    }
}
