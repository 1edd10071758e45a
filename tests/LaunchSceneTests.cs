/*
 * End-to-end tests that build the launch scene and drive it with clicks, the Cancel button and
 * simulated time. They check panel switching, the platform calls recorded in
 * AndroidActivity.Calls, saved settings, the novice guide, pooled tap effects, the popup queue,
 * the loading cover, leaving each game panel and ButtonEx press feedback. Each test starts from
 * World.Fresh. The string it returns, passed back to Launch or StartGame, rebuilds the scene over
 * the same saved PlayerPrefs, and that is how relaunches are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.ChangesClothes;
using Game.Hairdressing;
using Game.Wedding;
using SOLMEREN.Lib;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class LaunchSceneTests
{
    /// <summary>
    /// 0.2 s lets the scene's startup work and first tweens run before any assertion.
    /// </summary>
    static string Launch(string data = null) { data = World.Fresh(data); LaunchScene.Build(); EngineHost.Run(0.2f); return data; }
    /// <summary>
    /// 2.1 s covers the 2-second loading cover after Start plus one frame of margin.
    /// </summary>
    static string StartGame(string data = null) { data = Launch(data); Click("GameStart/mStartButton"); EngineHost.Run(2.1f); return data; }
    static GameObject F(string path) => LaunchScene.Find(path);
    static bool On(string path) => F(path).activeInHierarchy;
    /// <summary>
    /// The assertion message carries the path, so a click that hit nothing names its target. One
    /// frame then lets the click handlers run.
    /// </summary>
    static void Click(string path) { Assert.True(UICamera.Click(F(path)), path); EngineHost.Frame(); }
    /// <summary>
    /// Simulates the Cancel button, which the scene treats as the back key, then runs one frame so
    /// the handler acts.
    /// </summary>
    static void Back() { EngineHost.PressButton("Cancel"); EngineHost.Frame(); }
    static PanelType Panel => GameController.Instance.mCurrentPanelType;
    /// <summary>
    /// Guide steps are separate children named NoviceGuideList0, NoviceGuideList1 and so on. A step
    /// counts as shown when its child is active in the hierarchy.
    /// </summary>
    static bool Step(int i) => On("NoviceGuidePanel/NoviceGuideList" + i);

    [Fact]
    public void Job1_LaunchSetsStartPanelWiresButtonsOpensBannerAndAppliesMusic()
    {
        Launch();
        Assert.Equal(PanelType.StartPanel, Panel);
        Assert.Same(F("GameStart").GetComponent<GameStart>(), GameStart.Instance);
        // Launch opens the banner ad and leaves both menu ad flags set to ready.
        Assert.Contains("openAd(banner)", AndroidActivity.Calls);
        Assert.True(ADManager.Instance.isDjAdReady && ADManager.Instance.isGiftAdReady);
        Assert.True(SoundManager.instance.BGM.enabled);
        // A default of -1 shows that launch writes MusicSturt itself. 0 goes with the enabled BGM
        // checked above.
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSturt", -1));
        Assert.Equal(new[] { "MainPanel(ad badges off)", "GameStart" }, LaunchScene.ActivePanels());
        Click("GameStart/mQuit");
        // The quit button fills ToolTipBox with the quit confirmation text and opens it.
        Assert.Equal("真的要离开游戏吗？", ToolTipBox.Instance.tips.text);
        Assert.True(On("ToolTipBox"));
    }

    [Fact]
    public void Job2_StartShowsCoverThenMenuAsksAdsQueuesSignInAndShowsGuideStep0()
    {
        Launch();
        AndroidActivity.Calls.Clear();
        Click("GameStart/mStartButton");
        // The cover appears at once, but the panel type only becomes MainPanel 0.1 s later, once
        // the cover has closed over the screen.
        Assert.True(On("LoadingPanel/mTP"));
        Assert.Equal(PanelType.StartPanel, Panel);
        EngineHost.Run(0.1f);
        Assert.Equal(PanelType.MainPanel, Panel);
        Assert.False(On("GameStart"));
        Assert.True(On("MainPanel") && Step(0));
        // Entering the menu asks the platform whether both menu ads are ready.
        Assert.Contains("isAdReady(dj_mfzs)", AndroidActivity.Calls);
        Assert.Contains("isAdReady(gift_mfzs)", AndroidActivity.Calls);
        EngineHost.Run(2f);
        Assert.False(On("LoadingPanel/mTP"));
        // The sign-in panel is queued, not shown. Popping the queue shows it, and closing it moves
        // on to DrawCardPanel.
        Singleton<PopUpQueueController>.Instance.PopUpWindow();
        Assert.True(On("SingInPanel"));
        Click("SingInPanel/mCloseButton");
        Assert.True(On("DrawCardPanel"));
    }

    [Fact]
    public void Job3_BackKeyConfirmsQuitOnStartAndLeavesMenuForStartScreen()
    {
        Launch();
        // On the start screen Back asks for confirmation. No closes the prompt and requests no
        // quit.
        Back();
        Assert.True(On("ToolTipBox"));
        Click("ToolTipBox/NoButton");
        Assert.False(On("ToolTipBox") || EngineHost.QuitRequested);
        Click("GameStart/mStartButton");
        EngineHost.Run(2.1f);
        AndroidActivity.Calls.Clear();
        // On the main menu Back plays the game_out ad, and after 0.2 s the start screen is shown
        // again.
        Back();
        Assert.Contains("openAd(game_out)", AndroidActivity.Calls);
        EngineHost.Run(0.2f);
        Assert.True(On("GameStart"));
        Assert.Equal(PanelType.StartPanel, Panel);
        Back();
        // Yes on the prompt sets QuitRequested.
        Click("ToolTipBox/YesButton");
        Assert.True(EngineHost.QuitRequested);
        // A further Back brings the prompt up again, which is checked after 1.2 s.
        Back();
        EngineHost.Run(1.2f);
        Assert.True(On("ToolTipBox"));
        Click("ToolTipBox/NoButton");
        Assert.False(On("ToolTipBox"));
    }

    [Fact]
    public void Job4_MenuBadgesFollowAdsWeddingOfferPlaysAdModeGoesThroughCoverAndBack()
    {
        StartGame();
        // After another second on the menu, the ad badges are switched on.
        EngineHost.Run(1f);
        Assert.Contains("MainPanel(ad badges on)", LaunchScene.ActivePanels());
        // The wedding offer plays the activity ad, hides that button's badge and does not leave
        // the main menu.
        Click("MainPanel/mWeddingButton");
        EngineHost.Run(0.1f);
        Assert.Contains("openAd(activity_mfzs)", AndroidActivity.Calls);
        Assert.False(F("MainPanel/mWeddingButton/Ad").activeSelf);
        Assert.Equal(PanelType.MainPanel, Panel);

        // The pet panel must be a new instance parented to UIRoot, not the loaded prefab. Opening
        // it records startLevel(enter_mao) and hides the menu.
        GameObject prefab = Resources.Load<GameObject>("Pet/PetPanel");
        Click("MainPanel/mPetButton");
        Assert.True(On("LoadingPanel/mTP"));
        EngineHost.Run(0.1f);
        PetPanel pet = PetController.Instance.mPetPanel;
        Assert.NotNull(pet);
        Assert.NotSame(prefab, pet.gameObject);
        Assert.Same(LaunchScene.UIRoot.transform, pet.transform.parent);
        Assert.Equal(PanelType.Pet, Panel);
        Assert.False(On("MainPanel"));
        Assert.Contains("startLevel(enter_mao)", AndroidActivity.Calls);

        // Back destroys the pet panel, clears the controller's reference and restores the menu.
        // The sign-in popup only appears about 2 s after the return.
        Back();
        EngineHost.Run(0.2f);
        Assert.True(pet == null && PetController.Instance.mPetPanel == null);
        Assert.True(On("MainPanel"));
        Assert.Equal(PanelType.MainPanel, Panel);
        Assert.False(On("SingInPanel"));
        EngineHost.Run(2f);
        Assert.True(On("SingInPanel"));
    }

    [Fact]
    public void Job5_SettingsTogglesAreSavedReadBackOnRelaunchAndMusicDrivesBgm()
    {
        // A stored value of 1 means off. The music toggle drives BGM and its On marker, while the
        // sound toggle leaves BGM alone.
        string data = StartGame();
        Click("MainPanel/mSetBtn");
        Assert.True(On("SetPanel"));
        Click("SetPanel/MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicSturt"));
        Assert.False(SoundManager.instance.BGM.enabled);
        Assert.False(On("SetPanel/MusicButton/On"));
        Click("SetPanel/SoundButton");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSturt"));
        Click("SetPanel/CloseButton");
        Assert.False(On("SetPanel"));

        // Relaunching over the same data reads both settings back as off, with the BGM still
        // disabled.
        StartGame(data);
        Assert.False(SoundManager.instance.BGM.enabled);
        Click("MainPanel/mSetBtn");
        Assert.False(On("SetPanel/MusicButton/On") || On("SetPanel/SoundButton/On"));
        Click("SetPanel/SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSturt"));
        Assert.False(SoundManager.instance.BGM.enabled);
        Click("SetPanel/MusicButton");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSturt"));
        Assert.True(SoundManager.instance.BGM.enabled && On("SetPanel/MusicButton/On"));
    }

    [Fact]
    public void Job17_GuideStepsPassedAreStoredAndNotShownAfterRelaunch()
    {
        string data = Launch();
        Click("GameStart/mStartButton");
        EngineHost.Run(0.2f);
        Assert.True(Step(0));
        Click("NoviceGuidePanel/mGoToNextButton");
        Assert.True(Step(1) && !Step(0));
        Click("NoviceGuidePanel/mGoToNextButton");
        Assert.True(Step(2));
        Assert.False(On("NoviceGuidePanel/mGoToNextButton"));
        Assert.True(F("MainPanel/mHairdressingButton").GetComponent<TweenScale>().enabled);
        Click("MainPanel/mSetBtn");
        Assert.False(On("NoviceGuidePanel"));
        Assert.Equal("0:1:2", PlayerPrefs.GetString("NoviceGuidePanel"));

        // After relaunch, the stored steps keep the guide hidden.
        StartGame(data);
        Assert.False(On("NoviceGuidePanel"));
    }

    [Fact]
    public void Guide_Step27MovesOnWithAnyButtonOnceAndIsNotShownTwice()
    {
        // Step 27 closes on any button and is stored as "27". Asking for it again shows nothing.
        StartGame();
        var guide = NoviceGuidePanel.Instance;
        guide.ShowNoviceGuide(27);
        Assert.True(Step(27) && !Step(0));
        Click("MainPanel/mSetBtn");
        Assert.False(On("NoviceGuidePanel"));
        Assert.Equal("27", PlayerPrefs.GetString("NoviceGuidePanel"));
        guide.ShowNoviceGuide(27);
        Assert.False(On("NoviceGuidePanel"));
        // Step 2 is not stored here, so it still shows. Hiding it with HideAll does not mark it
        // passed, so the stored list stays "27".
        guide.ShowNoviceGuide(2);
        Assert.True(Step(2));
        guide.HideAll();
        Click("MainPanel/mSetBtn");
        Assert.True(On("NoviceGuidePanel"));
        Assert.Equal("27", PlayerPrefs.GetString("NoviceGuidePanel"));
    }

    [Fact]
    public void Job18_TapEffectsArePooledAndReusedClaimMarkerIsOneClickItemTaps()
    {
        // Tap effects live under DianJiParent. The first tap creates one effect that plays
        // animation "01".
        Launch();
        Transform parent = F("DianJiParent").transform;
        Click("GameStart/mStartButton");
        Assert.Equal(1, parent.childCount);
        GameObject tap = parent.GetChild(0).gameObject;
        Assert.Equal("01", tap.GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.name);
        EngineHost.Run(3f);
        // After 3 s the effect is parked at x = 10000 rather than destroyed.
        Assert.Equal(10000f, tap.transform.localPosition.x);
        var item = LaunchScene.Make("Item", LaunchScene.UIRoot.transform, typeof(UISprite), typeof(BoxCollider), typeof(ClickItem));
        item.transform.position = new Vector3(0.3f, 0.2f, 0);
        EngineHost.Frame();
        // A tap on a ClickItem reuses the parked effect at the item's position. A second tap while
        // it is still busy creates a second instance.
        Click("Item");
        Assert.Equal(1, parent.childCount);
        Assert.True(Vector3.Distance(item.transform.position, tap.transform.position) < 0.01f);
        Click("Item");
        Assert.Equal(2, parent.childCount);

        // The marker sits 40 units above its target. Showing it again reuses the same instance,
        // reactivates it and reparents it to the new target.
        DianJiSprite.Show(F("MainPanel/mSetBtn").transform);
        DianJiSprite first = DianJiSprite.Instance;
        Assert.Equal(new Vector3(0, 40f, 0), first.transform.localPosition);
        first.gameObject.SetActive(false);
        DianJiSprite.Show(item.transform);
        Assert.Same(first, DianJiSprite.Instance);
        Assert.True(first.gameObject.activeSelf);
        Assert.Same(item.transform, first.transform.parent);
    }

    [Fact]
    public void PopUpQueue_FirstInFirstOutNoDuplicatesEmptyPopDoesNothing()
    {
        // Popping an empty queue does nothing. Adding a callback already queued is ignored. Pops
        // run callbacks first in, first out, and the extra pops do nothing.
        World.Fresh();
        var queue = Singleton<PopUpQueueController>.Instance;
        var shown = new List<string>();
        EventDelegate.Callback a = () => shown.Add("a"), b = () => shown.Add("b");
        queue.PopUpWindow();
        queue.AddWindowQueue(a);
        queue.AddWindowQueue(b);
        queue.AddWindowQueue(a);
        for (int i = 0; i < 4; i++) queue.PopUpWindow();
        Assert.Equal(new[] { "a", "b" }, shown);
    }

    [Fact]
    public void Loading_CallbackAfterTenthCoverHidesAndPostsCloseAfter2sCloseLoadingCancels()
    {
        Launch();
        int closes = 0, calls = 0;
        MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingClose, o => closes++);
        TweenPosition cover = LoadingPanel.Instance.mTP;
        // ShowLoading puts the cover at its 'to' end at once. The callback runs between 0.06 s and
        // 0.12 s later.
        GameController.Instance.ShowLoading(() => calls++);
        Assert.True(cover.gameObject.activeSelf);
        Assert.Equal(cover.to, cover.transform.localPosition);
        EngineHost.Run(0.06f);
        Assert.Equal(0, calls);
        EngineHost.Run(0.06f);
        Assert.Equal(1, calls);
        // LoadingClose is posted between 1.92 s and 2.02 s, and the cover then returns to 'from'
        // and is deactivated.
        EngineHost.Run(1.8f);
        Assert.Equal(0, closes);
        EngineHost.Run(0.1f);
        Assert.Equal(1, closes);
        Assert.False(cover.gameObject.activeSelf);
        Assert.Equal(cover.from, cover.transform.localPosition);

        // CloseLoading halfway through a ShowLoading(2) stops the later LoadingClose and leaves
        // the cover at 'from'.
        LoadingPanel.Instance.ShowLoading(2);
        EngineHost.Run(0.5f);
        LoadingPanel.Instance.CloseLoading();
        EngineHost.Run(2f);
        Assert.Equal(1, closes);
        Assert.Equal(cover.from, cover.transform.localPosition);
    }

    [Fact]
    public void QuitController_EachGamePanelPlaysGameOutAdThenLeavesThroughItsOwnExit()
    {
        StartGame();
        // AddComponent on an inactive object leaves Awake unrun, so the panel stays unstarted
        // while its controller reference is set.
        T Attach<T>() where T : MonoBehaviour { var g = new GameObject(typeof(T).Name); g.SetActive(false); return g.AddComponent<T>(); }
        var cases = new (PanelType type, Action attach, Func<bool> gone)[]
        {
            (PanelType.Hairdressing, () => HairdressingController.Instance.mHairdressingPanel = Attach<HairdressingPanel>(), () => HairdressingController.Instance.mHairdressingPanel == null),
            (PanelType.BeautyMakeup, () => HairdressingController.Instance.mHairdressingPanel = Attach<HairdressingPanel>(), () => HairdressingController.Instance.mHairdressingPanel == null),
            (PanelType.ChangesClothes_Gril, () => ChangesClothesController.Instance.mChangesClothesPanel = Attach<ChangesClothesPanel>(), () => ChangesClothesController.Instance.mChangesClothesPanel == null),
            (PanelType.ChangesClothes_Boy, () => ChangesClothesController.Instance.mChangesClothesPanel = Attach<ChangesClothesPanel>(), () => ChangesClothesController.Instance.mChangesClothesPanel == null),
            (PanelType.Wedding, () => WeddingController.Instance.mWeddingPanel = Attach<WeddingPanel>(), () => WeddingController.Instance.mWeddingPanel == null),
            (PanelType.Pet, () => PetController.Instance.mPetPanel = Attach<PetPanel>(), () => PetController.Instance.mPetPanel == null),
        };
        foreach (var (type, attach, gone) in cases)
        {
            attach();
            // The menu is hidden first, so reappearing proves that the exit path restored it.
            F("MainPanel").SetActive(false);
            GameController.Instance.mCurrentPanelType = type;
            AndroidActivity.Calls.Clear();
            Back();
            // For every game panel, Back plays only the game_out ad and shows no quit prompt.
            // After 0.2 s the panel reference is cleared and the main menu is back.
            Assert.Equal(new[] { "openAd(game_out)" }, AndroidActivity.Calls.Where(c => c.StartsWith("openAd")));
            Assert.False(On("ToolTipBox"));
            EngineHost.Run(0.2f);
            Assert.True(gone(), type.ToString());
            Assert.True(On("MainPanel"));
            Assert.Equal(PanelType.MainPanel, Panel);
            // Lets the cover and delayed popups finish so the next case starts from a settled
            // menu.
            EngineHost.Run(2f);
        }
    }

    [Fact]
    public void ButtonEx_EachPressTypeChangesScaleColourOrFlipAndReleaseRestores()
    {
        Launch();
        // The tint and horizontal flip are non-default start values, so that a press changing them
        // and a release restoring them can both be seen.
        Color tint = new Color(1f, 0.5f, 0.5f, 1f), grey = ColorUtil.GetColorByString("DDDDDDFF");
        foreach (ButtonEx.PressType type in Enum.GetValues(typeof(ButtonEx.PressType)))
        {
            var go = LaunchScene.Make("Btn" + type, LaunchScene.UIRoot.transform, typeof(UISprite), typeof(BoxCollider), typeof(Animator));
            var sprite = go.GetComponent<UISprite>();
            sprite.color = tint;
            sprite.flip = UIBasicSprite.Flip.Horizontally;
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            go.AddComponent<ButtonEx>().pressType = type;
            EngineHost.Frame();
            go.SendMessage("OnPress", true);
            float s = go.transform.localScale.x;
            switch (type)
            {
                case ButtonEx.PressType.none: Assert.Equal(0.8f, s); break;
                // The pressed scales are absolute and not relative to the 0.8 start: Close 1.1,
                // LeftAndRight 1.25, Submit and BuyBtn 0.95. All but BuyBtn and none grey the
                // sprite.
                case ButtonEx.PressType.Close: Assert.Equal(1.1f, s); Assert.Equal(grey, sprite.color); break;
                case ButtonEx.PressType.LeftAndRight: Assert.Equal(1.25f, s); Assert.Equal(grey, sprite.color); break;
                case ButtonEx.PressType.Submit: Assert.Equal(0.95f, s); Assert.Equal(grey, sprite.color); Assert.False(go.GetComponent<Animator>().enabled); break;
                case ButtonEx.PressType.BuyBtn: Assert.Equal(0.95f, s); Assert.Equal(tint, sprite.color); break;
                // Vertical adds a vertical flip to the horizontal one, giving Both.
                case ButtonEx.PressType.Vertical: Assert.Equal(UIBasicSprite.Flip.Both, sprite.flip); break;
            }
            // Release restores scale, flip and the Animator. The colour check skips Submit, whose
            // release colour is not asserted.
            go.SendMessage("OnPress", false);
            Assert.Equal(0.8f, go.transform.localScale.x);
            Assert.Equal(UIBasicSprite.Flip.Horizontally, sprite.flip);
            Assert.True(go.GetComponent<Animator>().enabled);
            if (type != ButtonEx.PressType.Submit) Assert.Equal(tint, sprite.color);
        }
    }
}
