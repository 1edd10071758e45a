/*
 * Tests of the pet room panel, driven the way a player would drive it: taps and drags through
 * UICamera, time advanced with EngineHost, and outcomes read from animation names, bubble states,
 * effect objects and the AndroidActivity call log. Each test builds its room through Open and then
 * works through one area: feeding, cleaning, costumes, play, tab switching or leaving. Later steps
 * in a test depend on earlier ones, such as a brush drag raising a bubble before a shower or tab
 * change acts on it.
 */
using System;
using System.Linq;
using Game.ChangesClothes;
using Game.Hairdressing;
using Game.Wedding;
using UnityEngine;
using Xunit;

public class PetRoomTests
{
    /// <summary>
    /// Animation name the tests expect on track 0 when no action is playing; costume suffixes are
    /// appended to it, as in Idle + "_hat".
    /// </summary>
    const string Idle = "daijihuxidoueryaowei";

    // Launch scene, then the pet room opened by its controller (its prefab comes from the start program); a dress-up screen first if asked.
    static PetPanel Open(bool adReady = false, bool afterDressUp = false)
    {
        World.Fresh();
        LaunchScene.Build();
        EngineHost.Frame();
        // The flag is written after the first frame has run the launch scene and before the panel
        // is shown; the first test needs it true for its cake Ad click.
        ADManager.Instance.isDjAdReady = adReady;
        if (afterDressUp)
        {
            // Opening dress-up first lets the Leaving test check that Goto moves that screen's
            // figures into the wedding panel.
            Singleton<ChangesClothesController>.Instance.ShowPanel(false);
        }
        Singleton<PetController>.Instance.ShowPanel();
        EngineHost.Frame();
        return Singleton<PetController>.Instance.mPetPanel;
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, so a wrong path fails the test with a
    /// NullReferenceException.
    /// </summary>
    static GameObject Find(PetPanel p, string path) => p.transform.Find(path).gameObject;
    /// <summary>
    /// Grid children are named after the enum values, e.g. PetItemType.Feed looks up the child
    /// "Feed".
    /// </summary>
    static GameObject Grid(PetPanel p, PetItemType t) => p.mGridParent.Find(t.ToString()).gameObject;
    /// <summary>
    /// The bool from Click is asserted, so a tab click that UICamera reports as failed stops the
    /// test here.
    /// </summary>
    static void Tab(PetPanel p, PetItemType t) => Assert.True(UICamera.Click(p.mItemTypeButton.Find(t.ToString()).gameObject));
    static string Anim(PetPanel p) => p.mMaoController.mao.state.GetCurrent(0).Animation.name;
    /// <summary>
    /// Bubbles are addressed by child index; child 1 is the one the brush drags target, and child 0
    /// is expected to stay Null.
    /// </summary>
    static StatusType Bubble(PetPanel p, int i) => p.mMaoController.mBubbleParent.transform.GetChild(i).GetComponent<BubbleStatus>().type;
    static Vector3 Pos(GameObject go) => go.transform.position;
    /// <summary>
    /// Matches whole entries only, so arguments are part of the string, e.g.
    /// "TJCustomEvent(enter_mao_1,)".
    /// </summary>
    static int Calls(string call) => AndroidActivity.Calls.Count(c => c == call);

    [Fact]
    public void PetRoom_FeedCleanDressPlayThenOnToTheWedding()
    {
        PetPanel p = Open(adReady: true);
        Assert.Equal(PanelType.Pet, Singleton<GameController>.Instance.mCurrentPanelType);
        Assert.Same(LaunchScene.UIRoot.transform, p.transform.parent);
        Assert.True(Grid(p, PetItemType.Feed).activeSelf);

        GameObject food = Find(p, "mGridParent/Feed/SlotFood/Food");
        // Dropping on mZui's world position is what counts as feeding; the Feeding test shows a
        // drop elsewhere changes nothing.
        UICamera.Drag(food, Pos(p.mMaoController.mZui.gameObject));
        Assert.Equal("weishi", Anim(p));

        Tab(p, PetItemType.Clean);
        GameObject bubble = p.mMaoController.mBubbleParent.transform.GetChild(1).gameObject;
        UICamera.Drag(Find(p, "mGridParent/Clean/SlotBrush/Brush"), Pos(bubble));
        Assert.True(p.mMaoController.GetBubbleStatus());

        Tab(p, PetItemType.DressUp);
        Assert.True(UICamera.Click(Find(p, "mGridParent/DressUp/SlotHat/Hat")));
        Assert.StartsWith("weishi_hat", Anim(p));

        Tab(p, PetItemType.Play);
        GameObject toy = Find(p, "mGridParent/Play/SlotBall/Ball");
        UICamera.Drag(toy, Pos(Find(p, "Mao/mTarget")));
        Assert.True(p.mMaoController.fxAiXin.activeSelf);

        Tab(p, PetItemType.Feed);
        Assert.True(UICamera.Click(Find(p, "mGridParent/Feed/SlotCake/Cake/Ad")));
        // Exactly one analytics event is expected from one Ad click while the ad is ready.
        Assert.Equal(1, Calls("TJCustomEvent(mhhl_AD_pet_eats)"));

        Assert.True(UICamera.Click(p.mGotoButton));
        EngineHost.Run(0.5f);
        // Unity's overloaded == makes a destroyed panel compare equal to null although the
        // reference is still held.
        Assert.True(p == null);
        Assert.NotNull(Singleton<WeddingController>.Instance.mWeddingPanel);
        Assert.Equal(PanelType.Wedding, Singleton<GameController>.Instance.mCurrentPanelType);
    }

    [Fact]
    public void Tabs_ShowTheirGrid_HideBubblesOffCleaning_TimeEachCategory()
    {
        PetPanel p = Open();
        Assert.Equal(new[] { "startLevel(enter_mao)", "startLevel(enter_mao_1)" }, AndroidActivity.Calls.Where(c => c.Contains("enter_mao")));
        // Clearing after the open-time entries leaves only what tab clicks log for the final
        // comparison.
        AndroidActivity.Calls.Clear();
        Tab(p, PetItemType.Clean);
        UICamera.Drag(Find(p, "mGridParent/Clean/SlotBrush/Brush"), Pos(p.mMaoController.mBubbleParent.transform.GetChild(1).gameObject));
        // Clicking Clean again leaves the raised bubble shown; only leaving the Clean tab hides
        // it.
        Tab(p, PetItemType.Clean);
        Assert.Equal(StatusType.Show, Bubble(p, 1));
        Tab(p, PetItemType.DressUp);
        Assert.Equal(StatusType.Hide, Bubble(p, 1));
        foreach (PetItemType t in Enum.GetValues(typeof(PetItemType)))
        {
            Tab(p, t);
            foreach (PetItemType g in Enum.GetValues(typeof(PetItemType))) Assert.Equal(g == t, Grid(p, g).activeSelf);
            Assert.True(Find(p, "mGridParent/GameObject").activeSelf);
        }
        string F(int i) => "TJCustomEvent(enter_mao_" + i + ",)";
        string S(int i) => "startLevel(enter_mao_" + i + ")";
        // Each tab click logs an end event for the open category, then a start event for the
        // clicked one, with Feed 1, Clean 2, DressUp 3, Play 4: the first Clean click gives F(1),
        // S(2); re-clicking Clean gives F(2), S(2). The last tab opened has no end event.
        Assert.Equal(new[] { F(1), S(2), F(2), S(2), F(2), S(3), F(3), S(1), F(1), S(2), F(2), S(3), F(3), S(4) }, AndroidActivity.Calls);
    }

    [Fact]
    public void Feeding_AtTheMouthEatsAndReturnsAfter2s_ElsewhereSnapsBack()
    {
        PetPanel p = Open();
        GameObject food = Find(p, "mGridParent/Feed/SlotFood/Food");
        Vector3 mouth = Pos(p.mMaoController.mZui.gameObject);
        // A drop away from the mouth snaps the food back to its slot without starting any
        // animation or effect.
        UICamera.Drag(food, new Vector3(-0.3f, 0.6f, 0));
        Assert.Equal(Vector3.zero, food.transform.localPosition);
        Assert.Equal(Idle, Anim(p));
        Assert.False(p.mMaoController.fxAiXin.activeSelf);

        UICamera.Drag(food, mouth);
        Assert.Equal("weishi", Anim(p));
        Assert.True(p.mMaoController.fxAiXin.activeSelf);
        // At 1.5s the food sits at the mouth and is fading out (alpha under 0.5).
        EngineHost.Run(1.5f);
        Assert.True(Vector3.Distance(mouth, Pos(food)) < 0.01f);
        Assert.True(food.GetComponent<UISprite>().color.a < 0.5f);
        // By 2.1s the food is back in its slot at full white, and guide step 18 has been marked.
        EngineHost.Run(0.6f);
        Assert.Equal(Vector3.zero, food.transform.localPosition);
        Assert.Equal(Color.white, food.GetComponent<UISprite>().color);
        Assert.True(NoviceGuidePanel.Instance.GetLevelSturt(18));
        Assert.Equal("weishi", Anim(p));
        // The eating animation ends between 2.1s and 2.6s, returning to Idle and turning the
        // effect off.
        EngineHost.Run(0.5f);
        Assert.Equal(Idle, Anim(p));
        Assert.False(p.mMaoController.fxAiXin.activeSelf);
    }

    [Fact]
    public void Cleaning_BrushRaisesNearbyBubbles_ShowerClearsThem_DryerEffectWhileHeld()
    {
        PetPanel p = Open();
        Tab(p, PetItemType.Clean);
        GameObject brush = Find(p, "mGridParent/Clean/SlotBrush/Brush"), shower = Find(p, "mGridParent/Clean/SlotShower/Shower");
        Vector3 bubble = Pos(p.mMaoController.mBubbleParent.transform.GetChild(1).gameObject);
        UICamera.Drag(brush, bubble);
        Assert.Equal(StatusType.Show, Bubble(p, 1));
        // The brush raises only the bubble it is dropped near; bubble 0 keeps Null.
        Assert.Equal(StatusType.Null, Bubble(p, 0));
        Assert.Equal(Vector3.zero, brush.transform.localPosition);
        Assert.True(p.mMaoController.GetBubbleStatus());

        // The drop point is shifted by the offset of the shower's first child, so that child, not
        // the shower's pivot, lands on the bubble: a child 0.2 below the shower means the shower
        // is dropped 0.2 above the bubble.
        UICamera.Drag(shower, bubble - (Pos(shower.transform.GetChild(0).gameObject) - Pos(shower)));
        Assert.Equal(StatusType.Hide, Bubble(p, 1));
        Assert.False(p.mMaoController.GetBubbleStatus());
        Assert.Equal(Vector3.zero, shower.transform.localPosition);
        // After 1.2s a hidden bubble goes from Hide to Null, and the brush can raise it again.
        EngineHost.Run(1.2f);
        Assert.Equal(StatusType.Null, Bubble(p, 1));
        UICamera.Drag(brush, bubble);
        Assert.Equal(StatusType.Show, Bubble(p, 1));

        foreach (string tool in new[] { "Dryer", "Shampoo" })
        {
            GameObject go = Find(p, "mGridParent/Clean/Slot" + tool + "/" + tool), fx = go.transform.Find("Fx").gameObject;
            // Sending OnDragStart directly checks that Fx turns on while the tool is held, before
            // any drop.
            go.SendMessage("OnDragStart", null);
            Assert.True(fx.activeSelf);
            UICamera.Drag(go, bubble);
            Assert.False(fx.activeSelf);
            Assert.Equal(Vector3.zero, go.transform.localPosition);
        }
    }

    [Fact]
    public void Costume_SuffixGoesOnTheCurrentAnimation()
    {
        PetPanel p = Open();
        Tab(p, PetItemType.DressUp);
        GameObject hat = Find(p, "mGridParent/DressUp/SlotHat/Hat");
        Assert.True(UICamera.Click(hat));
        Assert.Equal(Idle + "_hat", Anim(p));
        Tab(p, PetItemType.Feed);
        UICamera.Drag(Find(p, "mGridParent/Feed/SlotFood/Food"), Pos(p.mMaoController.mZui.gameObject));
        Assert.Equal("weishi_hat", Anim(p));
        Tab(p, PetItemType.DressUp);
        // The suffix comes from the hat sprite's name, so renaming it to "bow" makes the next
        // click replace "_hat" with "_bow".
        hat.GetComponent<UISprite>().spriteName = "bow";
        Assert.True(UICamera.Click(hat));
        Assert.Equal("weishi_bow", Anim(p));
        // After the eating animation ends, the idle animation keeps the current "_bow" suffix.
        EngineHost.Run(2.6f);
        Assert.Equal(Idle + "_bow", Anim(p));
    }

    [Fact]
    public void Play_ToyOnTheTargetSlidesThenReturnsToItsParent_MissSnapsBack()
    {
        PetPanel p = Open();
        Tab(p, PetItemType.Play);
        GameObject toy = Find(p, "mGridParent/Play/SlotBall/Ball"), target = Find(p, "Mao/mTarget");
        Transform slot = toy.transform.parent;
        // A miss leaves the toy under its slot at local zero.
        UICamera.Drag(toy, new Vector3(0.4f, 0.4f, 0));
        Assert.Same(slot, toy.transform.parent);
        Assert.Equal(Vector3.zero, toy.transform.localPosition);
        // Running two rounds checks that replaying works and that no extra TweenPosition piles up
        // on the toy.
        for (int round = 0; round < 2; round++)
        {
            UICamera.Drag(toy, Pos(target));
            Assert.Same(target.transform, toy.transform.parent);
            Assert.True(p.mMaoController.fxAiXin.activeSelf);
            EngineHost.Run(0.3f);
            Assert.True(toy.GetComponent<TweenPosition>().enabled);
            // By 2.7s the toy is back under its slot and the effect is off; by 3.5s it has slid to
            // local zero.
            EngineHost.Run(2.4f);
            Assert.Same(slot, toy.transform.parent);
            Assert.False(p.mMaoController.fxAiXin.activeSelf);
            EngineHost.Run(0.8f);
            Assert.True(toy.transform.localPosition.magnitude < 0.001f);
            Assert.Single(toy.GetComponents<TweenPosition>());
        }
        Assert.True(NoviceGuidePanel.Instance.GetLevelSturt(21));
    }

    [Fact]
    public void Leaving_GoToOpensTheWeddingOrTheDressUpHandOver_HomeAndBackReturnToTheMenu()
    {
        PetPanel p = Open();
        Assert.True(UICamera.Click(p.mGotoButton));
        // A loading cover shows immediately; the panel swap has finished by 0.3s.
        Assert.Contains("LoadingPanel(cover)", LaunchScene.ActivePanels());
        EngineHost.Run(0.3f);
        Assert.True(p == null);
        Assert.Null(Singleton<PetController>.Instance.mPetPanel);
        Assert.True(Singleton<WeddingController>.Instance.mWeddingPanel.gameObject.activeInHierarchy);
        // Leaving logs one end event for the open Feed category and one for the room as a whole.
        Assert.Equal(1, Calls("TJCustomEvent(enter_mao_1,)"));
        Assert.Equal(1, Calls("TJCustomEvent(enter_mao,)"));

        p = Open(afterDressUp: true);
        ChangesClothesPanel dress = Singleton<ChangesClothesController>.Instance.mChangesClothesPanel;
        GameObject girl = dress.mFigureContrller.girl, boy = dress.mFigureContrller.body;
        Assert.True(UICamera.Click(p.mGotoButton));
        EngineHost.Run(0.3f);
        Assert.True(p == null && dress == null);
        WeddingPanel wedding = Singleton<WeddingController>.Instance.mWeddingPanel;
        Assert.Same(wedding.mGirl.transform, girl.transform.parent);
        Assert.Same(wedding.mBoy.transform, boy.transform.parent);

        p = Open();
        Assert.True(UICamera.Click(p.mHomeButton));
        // Home logs one openAd(game_out) call before the room closes.
        Assert.Equal(1, Calls("openAd(game_out)"));
        EngineHost.Run(0.3f);
        Assert.True(p == null);
        Assert.True(MainPanel.Instance.gameObject.activeSelf);
        Assert.Equal(PanelType.MainPanel, Singleton<GameController>.Instance.mCurrentPanelType);
        // Reopening without Open shows the panel active at once, with no extra frame.
        Singleton<PetController>.Instance.ShowPanel();
        p = Singleton<PetController>.Instance.mPetPanel;
        Assert.True(p != null && p.gameObject.activeInHierarchy);
        // The Cancel input closes the room the same way Home does.
        EngineHost.PressButton("Cancel");
        EngineHost.Run(0.3f);
        Assert.True(p == null);
        Assert.Equal(PanelType.MainPanel, Singleton<GameController>.Instance.mCurrentPanelType);
    }
}
