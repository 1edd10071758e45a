/*
 * Runs the start screen: it sets the current panel type, wires the start and quit buttons and
 * shows the banner ad. Pressing start shows the loading screen and, behind it, switches to the
 * main panel and checks two ad slots. It then queues the sign-in or prize-draw popup, starts
 * novice guide step 0 and hides the start screen.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public GameObject mStartButton;
    public static GameStart Instance;
    public GameObject mQuit;
    void Start()
    {
        // The back-key handling reads this value, so the back key acts as a quit request here.
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.StartPanel;
        Instance = this;
        UIEventListener.Get(mStartButton).onClick = OnClickStartButton;
        UIEventListener.Get(mQuit).onClick = (GameObject go) =>
        {
            if (AndroidManager.IsSupportExit())
            {
                AndroidManager.OpenExitGame();
                return;
            }
            // Quit asks for confirmation unless the platform has its own exit dialog.
            ToolTipBox.Instance.Show("真的要离开游戏吗？", () => { AndroidManager.ApplicationExit(); Application.Quit(); });
        };
        BannerController(true);
    }
    public void Show()
    {
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.StartPanel;
        this.gameObject.SetActive(true);
    }
    private void OnClickStartButton(GameObject btn)
    {

        DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        GameController.Instance.ShowLoading(() =>
        {
            // Set inside the callback, so the back key still counts as the start panel during the
            // 0.1 second delay.
            Singleton<GameController>.Instance.mCurrentPanelType = PanelType.MainPanel;
            ADManager.Instance.IsAdReady("dj_mfzs");
            ADManager.Instance.IsAdReady("gift_mfzs");
            SetWindowQueue();
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(0);
            gameObject.SetActive(false);
        });
    }

    void SetWindowQueue()
    {
        // Example: no SingIn key, or a value of 0 or 1, queues the sign-in popup, which then
        // chains the draw; a value of 2 or more queues only the draw popup.
        if (!PlayerPrefs.HasKey("SingIn") || (PlayerPrefs.HasKey("SingIn") && PlayerPrefs.GetInt("SingIn") < 2))
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(SignInPopup_1);
        }
        else
        {
            Singleton<PopUpQueueController>.Instance.AddWindowQueue(DrawCardPopup);

        }
    }
    /// <summary>
    /// 显示签到界面
    /// </summary>
    public void SignInPopup()
    {
        if (SingInPanel.Instance == null)
        {
            return;
        }
        SingInPanel.Instance.Show();
    }
    /// <summary>
    /// 显示签到界面  关闭签到后显示抽奖界面
    /// </summary>
    public void SignInPopup_1()
    {
        if (SingInPanel.Instance == null)
        {
            return;
        }
        SingInPanel.Instance.Show();
        // Set after Show so the draw panel opens once the sign-in panel calls back.
        SingInPanel.Instance.callBack = DrawCardPopup;
    }

    /// <summary>
    /// 抽奖
    /// </summary>
    private void DrawCardPopup()
    {
        if (DrawCardPanel.Instance == null)
        {
            return;
        }
        DrawCardPanel.Instance.Show();
    }

    public void BannerController(bool isOpen)
    {
        if (isOpen)
        {
            ADManager.Instance.OpenAd("banner");
        }
        else
        {
            ADManager.Instance.CloseAd("banner");
        }
    }
}
