using System;
using System.IO;
using System.Linq;
using Game.ChangesClothes;
using Game.Hairdressing;
using UnityEngine;
using Xunit;

public class AdsRewardsTests
{
    /// <summary>
    /// Day stamps are compared as strings against this, so they depend on the machine's clock and
    /// current culture format.
    /// </summary>
    static string Today => DateTime.Now.ToShortDateString();
    /// <summary>
    /// Looks up a scene object by slash path, e.g. "MainPanel/mSignInBtn"; every helper below goes
    /// through it.
    /// </summary>
    static GameObject F(string path) => LaunchScene.Find(path);
    /// <summary>
    /// The tests treat an enabled BoxCollider as "clickable" and expect a spent or locked button to
    /// have it turned off.
    /// </summary>
    static bool Collider(string path) => F(path).GetComponent<BoxCollider>().enabled;
    /// <summary>
    /// Each call to the Android side is logged as its name with its arguments in parentheses, e.g.
    /// "openAd(sign_mfzs)" or "TJCustomEvent(onVideoPlay,AD_skin)".
    /// </summary>
    static bool Has(string call) => AndroidActivity.Calls.Contains(call);

    static void Click(string path, float wait = 0.3f)
    {
        // The path is the failure message, so a refused click names the object it was aimed at.
        Assert.True(UICamera.Click(F(path)), path);
        // Runs the engine for wait seconds (0.3 by default) so the handler's delayed effects land
        // before the next assert.
        EngineHost.Run(wait);
    }

    // Launches (in data, else a new folder) and presses start: the menu with its first pop-up.
    static string Launch(string data = null)
    {
        // World.Fresh returns the data folder in use; NextDay needs it later to edit the saved
        // prefs file.
        data = World.Fresh(data);
        LaunchScene.Build();
        EngineHost.Run(0.2f);
        // Runs longer than other clicks so the menu and its first pop-up are up before the tests
        // click further.
        Click("GameStart/mStartButton", 3f);
        return data;
    }

    // Another day: the stored day stamps moved back a day in the data folder's file, then a relaunch.
    static void NextDay(string data)
    {
        string file = Path.Combine(data, "PlayerPrefs.txt"), yesterday = DateTime.Now.AddDays(-1).ToShortDateString();
        // Only values written right after "=" as today's date are moved back, so stamps from other
        // days stay as they were; the relaunch then reads the older stamps.
        File.WriteAllText(file, File.ReadAllText(file).Replace("=" + Today, "=" + yesterday));
        Launch(data);
    }

    // An item with its ad overlay (AdLock child at (20,-10)), as the mode panels make them.
    static AdLock Item(Transform parent, string key, bool locked = true)
    {
        GameObject item = LaunchScene.Make("Item", parent, typeof(UISprite), typeof(BoxCollider));
        // An 80x90 collider and a scroll view on the item give the overlay something to take over;
        // the overlay test checks both are carried across.
        item.GetComponent<BoxCollider>().size = new Vector3(80, 90, 0);
        item.AddComponent<UIDragScrollView>().scrollView = item.AddComponent<UIScrollView>();
        GameObject overlay = LaunchScene.Make("AdLock", item.transform, typeof(UISprite));
        overlay.transform.localPosition = new Vector3(20, -10, 0);
        AdLock adLock = overlay.AddComponent<AdLock>();
        // A null key leaves the item unregistered. Otherwise locked is only the request: whether
        // the item ends up locked is the game's decision, as ChangQun_5 shows after sign-in.
        if (key != null) Singleton<GameController>.Instance.SetAdLockIyemSturt(item, locked, key);
        return adLock;
    }

    /// <summary>
    /// Both conditions must hold: an item whose own collider is back on reads as unlocked even
    /// while its overlay is still shown.
    /// </summary>
    static bool Locked(AdLock l) => l.gameObject.activeSelf && !l.transform.parent.GetComponent<BoxCollider>().enabled;

    static Vector3 WheelAt(int i) => F("DrawCardPanel/rewardList" + i).transform.position;

    /// <summary>
    /// Returns the wheel slot (0 to 8) the pointer stops on.
    /// </summary>
    static int Spin()
    {
        Click("DrawCardPanel/mDrawCardButton", 0.5f);
        // The draw button must stay disabled for the whole spin and be re-enabled after the 8
        // seconds.
        Assert.False(Collider("DrawCardPanel/mDrawCardButton"));
        EngineHost.Run(8f);
        Assert.True(Collider("DrawCardPanel/mDrawCardButton"));
        Vector3 at = F("DrawCardPanel/signNode").transform.position;
        // Single throws unless exactly one slot lies within 0.01 of signNode, so an ambiguous or
        // missed stop fails the test.
        return Enumerable.Range(0, 9).Single(i => Vector3.Distance(WheelAt(i), at) < 0.01f);
    }

    [Fact]
    public void SignInClaimsTheFirstSuitAfterItsAd()
    {
        Launch();
        Click("MainPanel/mSignInBtn");
        Assert.True(F("SingInPanel").activeSelf);
        Click("SingInPanel/mDrawCardButton");
        // Claiming must open the sign_mfzs ad and record the first claim as SingIn 1, with today's
        // date in SingIn_S.
        Assert.True(Has("openAd(sign_mfzs)"));
        Assert.Equal(1, PlayerPrefs.GetInt("SingIn"));
        Assert.Equal(Today, PlayerPrefs.GetString("SingIn_S"));
        // The title label must show the first suit's name after the claim.
        Assert.Equal("连衣裙套装", F("SingInPanel/mTitleLabel").GetComponent<UILabel>().text);
        Click("SingInPanel/mCloseButton");
        Assert.False(F("SingInPanel").activeSelf);
    }

    [Fact]
    public void SignInRefusesASecondClaimTheSameDayGivesTheSecondLaterAndAdLockHonoursIt()
    {
        string data = Launch();
        Click("MainPanel/mSignInBtn");
        Click("SingInPanel/mDrawCardButton");
        Click("SingInPanel/mCloseButton");
        Click("MainPanel/mSignInBtn");
        Assert.True(F("SingInPanel").activeSelf);
        // On the same day the claim button is disabled, tinted with red channel 0, and
        // UICamera.Click must refuse it.
        Assert.False(Collider("SingInPanel/mDrawCardButton"));
        Assert.Equal(0f, F("SingInPanel/mDrawCardButton").GetComponent<UISprite>().color.r);
        Assert.False(UICamera.Click(F("SingInPanel/mDrawCardButton")));
        // With the girl clothes panel current, only the suit given by the first claim (ChangQun_5)
        // reads unlocked; ChangQun_7 waits for the second claim.
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.ChangesClothes_Gril;
        AdLock suit1 = Item(F("MainPanel").transform, "ChangQun_5"), suit2 = Item(F("MainPanel").transform, "ChangQun_7");
        Assert.False(Locked(suit1));
        Assert.True(Locked(suit2));

        // NextDay moves SingIn_S back a day, which must re-enable the claim button.
        NextDay(data);
        Click("MainPanel/mSignInBtn");
        Assert.True(Collider("SingInPanel/mDrawCardButton"));
        Click("SingInPanel/mDrawCardButton");
        Assert.Equal(2, PlayerPrefs.GetInt("SingIn"));
        Assert.False(Collider("SingInPanel/mDrawCardButton"));
        // ChangQun_7 is expected unlocked even under the boy panel after the second claim, while
        // ChangQun_3, which no claim gives, stays locked.
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.ChangesClothes_Boy;
        Assert.False(Locked(Item(F("MainPanel").transform, "ChangQun_7")));
        Assert.True(Locked(Item(F("MainPanel").transform, "ChangQun_3")));
    }

    [Fact]
    public void PrizeWheelDrawsAfterTheAdAndStopsOnTheAward()
    {
        Launch();
        Click("MainPanel/mDrawCardAd");
        Assert.True(F("DrawCardPanel").activeSelf);
        // On a new data folder the first spin is expected to land on slot 2 and to stamp
        // NvZhuang_0 with today.
        Assert.Equal(2, Spin());
        Assert.True(Has("openAd(rotary_mfzs)"));
        Assert.Equal(Today, PlayerPrefs.GetString("NvZhuang_0"));
    }

    [Fact]
    public void PrizeWheelFixedDrawsOneWinPerAwardADayAndOwnershipByPanel()
    {
        string data = Launch();
        Click("MainPanel/mDrawCardAd");
        // The first two spins are fixed: slot 2, then slot 8, which stamps MeiZhuang_1.
        Assert.Equal(2, Spin());
        Assert.Equal(8, Spin());
        Assert.Equal(Today, PlayerPrefs.GetString("MeiZhuang_1"));
        // Every award except XieXieCanYu is stored under its enum name with the day it was won.
        var awards = Enum.GetValues(typeof(DrawCardAwardType)).Cast<DrawCardAwardType>().Where(a => a != DrawCardAwardType.XieXieCanYu);
        var before = awards.Where(a => PlayerPrefs.GetString(a.ToString()) == Today).ToList();
        int third = Spin();
        var won = awards.Where(a => PlayerPrefs.GetString(a.ToString()) == Today).Except(before).ToList();
        // The third spin is random. It must stop on the slot whose index equals the integer value
        // of the award it newly stamped, or on slot 0 when nothing new was stamped.
        Assert.Equal(won.Count == 0 ? 0 : (int)won.Single(), third);
        // Two hundred direct draws must include no-win results, never NvZhuang_0, and no award
        // twice among the wins.
        var draws = Enumerable.Range(0, 200).Select(i => Singleton<DrawCardController>.Instance.GetAwardType()).ToList();
        Assert.Contains(DrawCardAwardType.XieXieCanYu, draws);
        Assert.DoesNotContain(DrawCardAwardType.NvZhuang_0, draws);
        var wins = draws.Where(d => d != DrawCardAwardType.XieXieCanYu).ToList();
        Assert.Equal(wins.Count, wins.Distinct().Count());

        // Deleting every award key plus BiZhong resets the draw state, so reopening the panel must
        // replay the fixed 2-then-8 sequence.
        foreach (string key in awards.Select(a => a.ToString()).Append("BiZhong")) PlayerPrefs.DeleteKey(key);
        Click("DrawCardPanel/mCloseButton");
        Click("MainPanel/mDrawCardAd");
        Assert.Equal(2, Spin());
        Assert.Equal(8, Spin());
        var dc = Singleton<DrawCardController>.Instance;
        var gc = Singleton<GameController>.Instance;
        // Ownership of a won item depends on the current panel: FaXingGirl_5 counts only under the
        // girl clothes panel, MeiTong_3 only under BeautyMakeup, and AdLock items follow the same
        // rule.
        gc.mCurrentPanelType = PanelType.ChangesClothes_Gril;
        Assert.True(dc.GetPossess("FaXingGirl_5"));
        Assert.False(dc.GetPossess("MeiTong_3"));
        gc.mCurrentPanelType = PanelType.BeautyMakeup;
        Assert.True(dc.GetPossess("MeiTong_3"));
        Assert.False(dc.GetPossess("FaXingGirl_5"));
        gc.mCurrentPanelType = PanelType.ChangesClothes_Boy;
        Assert.False(dc.GetPossess("FaXingGirl_5"));
        Assert.True(Locked(Item(F("MainPanel").transform, "FaXingGirl_5")));
        gc.mCurrentPanelType = PanelType.ChangesClothes_Gril;
        Assert.False(Locked(Item(F("MainPanel").transform, "FaXingGirl_5")));

        // After a day change the win no longer counts, so wheel prizes hold only on the day they
        // were won.
        NextDay(data);
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.ChangesClothes_Gril;
        Assert.False(Singleton<DrawCardController>.Instance.GetPossess("FaXingGirl_5"));
    }

    [Fact]
    public void UnlockAllPanelCountsTenAdsAndUnlocksEveryAdLock()
    {
        Launch();
        AdLock item = Item(F("MainPanel").transform, "ChangQun_3");
        Assert.True(Locked(item));
        Click("MainPanel/mAllAd");
        UILabel label = F("UnLockAllAdPanel/mButtonPlay/Label").GetComponent<UILabel>();
        // The label counts the ads left, starting at ten and dropping by one per watched ad down
        // to zero.
        Assert.Equal("观看 / 10", label.text);
        for (int i = 1; i <= 10; i++)
        {
            Click("UnLockAllAdPanel/mButtonPlay");
            Assert.Equal("观看 / " + (10 - i), label.text);
        }
        // After the tenth ad the button is disabled, today is stamped in PlayGameAd_S, the stored
        // count is back to 0, and the earlier locked item opens.
        Assert.False(Collider("UnLockAllAdPanel/mButtonPlay"));
        Assert.Equal(Today, PlayerPrefs.GetString("PlayGameAd_S"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayGameAd"));
        Assert.False(Locked(item));
    }

    [Fact]
    public void GiftBagSetsCountToTheirThresholdsStampTheDayAndUnlockTheirPanel()
    {
        Launch();
        // Inactive panels are handed to the controllers so items can sit under them; gift bags are
        // expected to unlock items by the panel they are in.
        var clothes = new GameObject("ChangesClothesPanel");
        clothes.SetActive(false);
        Singleton<ChangesClothesController>.Instance.mChangesClothesPanel = clothes.AddComponent<ChangesClothesPanel>();
        var salon = new GameObject("HairdressingPanel");
        salon.SetActive(false);
        Singleton<HairdressingController>.Instance.mHairdressingPanel = salon.AddComponent<HairdressingPanel>();
        AdLock dress = Item(clothes.transform, "ChangQun_3"), lens = Item(salon.transform, "MeiTong_1"), other = Item(F("MainPanel").transform, "ChangQun_4");

        // One boy-costume ad is watched first, so PlayBoyCostumeAd is 1 when checked later and the
        // loop below resumes from it.
        Click("MainPanel/mBoyAd");
        Click("UnLockAllPanel/ItemButtonArray0");
        Click("UnLockAllPanel/mCloseButton");
        Click("MainPanel/mMaskupAd");
        for (int i = 0; i < 3; i++)
        {
            // Makeup ads must be watched in order: the stored count before each click equals that
            // button's index.
            Assert.Equal(i, PlayerPrefs.GetInt("PlayMakeupAd"));
            Click("UnLockMaskupPanel/mButtonArray" + i);
        }
        Assert.Equal(Today, PlayerPrefs.GetString("PlayMakeupAd_S"));
        Assert.True(F("UnLockMaskupPanel/mButtonGetAwary").activeSelf);
        // Three makeup ads unlock the lens under the salon panel but not the dress under the
        // clothes panel.
        Assert.False(Locked(lens));
        Assert.True(Locked(dress));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayBoyCostumeAd"));
        Click("UnLockMaskupPanel/mButtonGetAwary");

        foreach (var (badge, key) in new[] { ("mGirlAd", "PlayGrilCostumeAd"), ("mBoyAd", "PlayBoyCostumeAd") })
        {
            Click("MainPanel/" + badge);
            // Resumes from the stored count (1 for boy, 0 for girl) up to 5. Before each watch it
            // checks that the next button, wrapping to 0 after the last, refuses clicks, so only
            // the current step is open.
            for (int i = PlayerPrefs.GetInt(key); i < 5; i++)
            {
                Assert.False(UICamera.Click(F("UnLockAllPanel/ItemButtonArray" + (i + 1 == 5 ? 0 : i + 1))));
                Click("UnLockAllPanel/ItemButtonArray" + i);
            }
            Assert.Equal(Today, PlayerPrefs.GetString(key + "_S"));
            Assert.Equal("恭喜你！获得奖励！", F("UnLockAllPanel/mLabel").GetComponent<UILabel>().text);
            Click("UnLockAllPanel/mCloseButton");
            Click("MainPanel/" + badge);
            // Reopening after the bag is complete shows all five buttons disabled.
            Assert.All(Enumerable.Range(0, 5), i => Assert.False(Collider("UnLockAllPanel/ItemButtonArray" + i)));
            Click("UnLockAllPanel/mCloseButton");
        }
        // The dress now opens through the clothes panel, while ChangQun_4 under MainPanel, which
        // no bag covers, stays locked.
        Assert.False(Locked(dress));
        Assert.True(Locked(other));

        Click("MainPanel/mWeddingButton");
        // One wedding click is enough: its Ad badge is hidden and the day stamped.
        Assert.False(F("MainPanel/mWeddingButton/Ad").activeSelf);
        Assert.Equal(Today, PlayerPrefs.GetString("PlayWeddingAd_S"));

        bool rewarded = false;
        // With PlayGameAd_S already today, AddGameADEvent must neither reward nor create the
        // PlayGameAd counter.
        PlayerPrefs.SetString("PlayGameAd_S", Today);
        Singleton<GiftBagController>.Instance.AddGameADEvent(() => rewarded = true);
        EngineHost.Run(0.3f);
        Assert.False(rewarded);
        Assert.False(PlayerPrefs.HasKey("PlayGameAd"));
    }

    [Fact]
    public void AdLockTapPlaysTheAdAndSuccessUnlocksTheItem()
    {
        Launch();
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.ChangesClothes_Gril;
        GameObject list = LaunchScene.Make("List", F("MainPanel").transform);
        list.AddComponent<ClothesItem>().type = ClothesType.ChangQun;
        AdLock item = Item(list.transform, "ChangQun_3");
        EngineHost.Run(0.1f);
        Assert.True(Locked(item));
        // A failed ad reply must leave the item locked, and a later unrelated game ad must not
        // unlock it either.
        AndroidActivity.AnswerFail = true;
        Assert.True(UICamera.Click(item.gameObject));
        EngineHost.Run(0.2f);
        AndroidActivity.AnswerFail = false;
        Singleton<GiftBagController>.Instance.AddGameADEvent(() => { });
        EngineHost.Run(0.2f);
        Assert.True(Locked(item));
        Assert.True(UICamera.Click(item.gameObject));
        // While the ad plays, ADManager holds the clicked item and clears it once success has
        // unlocked it.
        Assert.Same(item, ADManager.Instance.Item);
        // The click must open the dj_mfzs ad and log the long-dress statistic.
        Assert.True(Has("openAd(dj_mfzs)") && Has("TJCustomEvent(mhhl_AD_dress_long)"));
        EngineHost.Run(0.2f);
        Assert.False(Locked(item));
        Assert.Null(ADManager.Instance.Item);
    }

    [Fact]
    public void AdLockMovesTheHitAreaOntoTheOverlayAndBackAndHidesItsItemUntilAdsAreReady()
    {
        World.Fresh();
        // Answers fail before the scene is built, so ads are never ready and the item is expected
        // to stay hidden.
        AndroidActivity.AnswerFail = true;
        LaunchScene.Build();
        EngineHost.Run(0.2f);
        AdLock adLock = Item(F("MainPanel").transform, null);
        GameObject item = adLock.transform.parent.gameObject;
        EngineHost.Run(0.1f);
        BoxCollider box = adLock.GetComponent<BoxCollider>();
        Assert.False(item.activeSelf);
        // The overlay takes over the hit area: its collider copies the item's 80x90 size, with the
        // center at the overlay's (20,-10) offset negated so it covers the item.
        Assert.True(box.enabled && !item.GetComponent<BoxCollider>().enabled);
        Assert.Equal(new Vector3(80, 90, 0), box.size);
        Assert.Equal(new Vector3(-20, 10, 0), box.center);
        // Drags on the overlay must still reach the item's scroll view.
        Assert.Same(item.GetComponent<UIScrollView>(), adLock.GetComponent<UIDragScrollView>().scrollView);
        adLock.SetLockSturt(false);
        Assert.False(Locked(adLock));
        Assert.False(box.enabled);
        adLock.SetLockSturt(true);
        Assert.True(Locked(adLock));
        // Under the Pet panel a PetClickAd on the overlay sends the pet_eats statistic; with
        // answers still failing the item stays locked.
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.Pet;
        adLock.gameObject.AddComponent<PetClickAd>().type = PetItemType.Feed;
        item.SetActive(true);
        Assert.True(UICamera.Click(adLock.gameObject));
        Assert.True(Has("TJCustomEvent(mhhl_AD_pet_eats)"));
        EngineHost.Run(0.2f);
        Assert.True(Locked(adLock));
    }

    [Fact]
    public void ADManagerTurnsRepliesIntoFlagsRewardsAudioAndStatistics()
    {
        World.Fresh();
        AndroidActivity.AnswerFail = true;
        LaunchScene.Build();
        EngineHost.Run(0.5f);
        ADManager ad = ADManager.Instance;
        // Failed answers at build time leave both flags false; one successful IsAdReady query is
        // expected to set the dj and gift flags together.
        Assert.False(ad.isDjAdReady || ad.isGiftAdReady);
        AndroidActivity.AnswerFail = false;
        ad.IsAdReady("gift_mfzs");
        EngineHost.Run(0.1f);
        Assert.True(ad.isDjAdReady && ad.isGiftAdReady);

        AudioSource bgm = SoundManager.instance.BGM;
        MessageCenter mc = MessageCenter.Instance;
        var gift = Singleton<GiftBagController>.Instance;
        bool rewarded = false;
        gift.AddGameADEvent(() => rewarded = true);
        gift.AddMakeupAdEvent(() => rewarded = true);
        // Requesting an ad turns the BGM source off and logs the ready check and the play
        // statistic for the skin ad.
        Assert.False(bgm.enabled);
        Assert.True(Has("isAdReady(skin)") && Has("TJCustomEvent(onVideoPlay,AD_skin)"));
        ad.AdCheckCallBack("skin_ready_fail");
        // A skin_ready_fail reply must drop both pending listeners at once and, a frame later,
        // restore the music with no reward.
        Assert.False(mc.EventListContainsKey(eGameLogicEventType.PlayGameAd) || mc.EventListContainsKey(eGameLogicEventType.PlayMakeupAd));
        EngineHost.Run(0.1f);
        Assert.False(rewarded);
        Assert.True(bgm.enabled);

        AndroidActivity.AnswerFail = true;
        gift.AddGrilCostumeAdEvent(() => rewarded = true);
        gift.AddWeddingAdEvent(() => rewarded = true, true);
        // Costume and wedding requests under failing answers also mute, then restore music and
        // drop their listeners, with no reward.
        Assert.False(bgm.enabled);
        EngineHost.Run(0.1f);
        Assert.False(rewarded);
        Assert.False(mc.EventListContainsKey(eGameLogicEventType.PlayGrilCostumeAd) || mc.EventListContainsKey(eGameLogicEventType.PlayWeddingAd));
        Assert.True(bgm.enabled);
        // The dj ad logs onVideoFinish but not onVideoCompleted when the answer fails.
        Assert.True(Has("TJCustomEvent(onVideoFinish,AD_dj_mfzs)"));
        Assert.False(Has("TJCustomEvent(onVideoCompleted,AD_dj_mfzs)"));
        // With MusicSturt set to 1 the music must stay off after the reply.
        GameController.Instance.SetMusicSturt("MusicSturt", 1);
        gift.AddGameADEvent(() => { });
        EngineHost.Run(0.1f);
        Assert.False(bgm.enabled);
        GameController.Instance.SetMusicSturt("MusicSturt", 0);

        AndroidActivity.Calls.Clear();
        // Banner ads skip the ready check and play statistic, and opening one leaves music
        // enabled.
        ad.OpenAd("banner");
        Assert.True(bgm.enabled);
        Assert.True(Has("openAd(banner)"));
        Assert.False(Has("isAdReady(banner)") || Has("TJCustomEvent(onVideoPlay,AD_banner)"));
    }
}
