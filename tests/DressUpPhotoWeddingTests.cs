/*
 * Drives the dress-up, photo and wedding screens through simulated clicks and engine time, then
 * checks panel state, model data, ad calls and files. Every test first rebuilds the world and
 * launch scene with Begin, so no state carries over between tests. The helpers locate tabs, item
 * grids and worn pieces by their hierarchy paths. Category numbers 0–8 are the girl's tabs and
 * 9–13 are the boy's. Each click is usually followed by EngineHost.Run so that timed transitions
 * and panel swaps can finish before the asserts read their result.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.ChangesClothes;
using Game.Common;
using Game.Wedding;
using SOLMEREN.Lib;
using UnityEngine;
using Xunit;

public class DressUpPhotoWeddingTests
{
    /// <summary>
    /// Collects the directly attached children that are active themselves, in child order; a child
    /// that is active but has an inactive parent still counts.
    /// </summary>
    static List<GameObject> Active(Transform t) =>
        Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).Where(g => g.activeSelf).ToList();
    /// <summary>
    /// Checks whether any platform call recorded so far matches the exact text, such as
    /// "openAd(banner)".
    /// </summary>
    static bool Has(string call) => AndroidActivity.Calls.Contains(call);

    // The launch scene with the start program's mode prefabs.
    static void Begin(bool adReady = true)
    {
        World.Fresh();
        LaunchScene.Build();
        // Makes the fake platform answer ad-readiness queries with a failure, so tests can check
        // what the UI shows when no ad is available.
        AndroidActivity.AnswerFail = !adReady;
        EngineHost.Run(0.5f);
    }

    /// <summary>
    /// Read fresh on each use, because a new panel is created each time the dress-up screen opens.
    /// </summary>
    static ChangesClothesPanel Clothes => ChangesClothesController.Instance.mChangesClothesPanel;
    static List<GameObject> Tabs => Active(Clothes.mClothesTypeGrid.transform);
    /// <summary>
    /// Each category has its own grid under the item parent, named after the enum member.
    /// </summary>
    static List<GameObject> Items(ClothesType t) => Active(Clothes.mItemParent.Find(t.ToString()));
    /// <summary>
    /// Members before FaXingBody are looked up under the girl's figure and the rest under the boy's
    /// body. For example, ChangQun item 0 resolves to "Girl/ChangQun/0".
    /// </summary>
    static bool Worn(ClothesType t, int id) => Clothes.mFigureContrller.transform.Find((t < ClothesType.FaXingBody ? "Girl/" : "Body/") + t + "/" + id).gameObject.activeSelf;

    /// <summary>
    /// Tabs carry their category number as data, which is how the tab-order asserts read them.
    /// </summary>
    static int Value(GameObject go) => (int)GameObjectData.Get(go).Data;
    /// <summary>
    /// The tests write this under the ad keys, after which the matching screens show their
    /// ad-locked items as free.
    /// </summary>
    static readonly string Today = DateTime.Now.ToShortDateString();

    static void Tab(int category)
    {
        // Boy categories start at 9, but the boy panel's tabs start at index 0. For example,
        // category 11 clicks tab 2.
        UICamera.Click(Tabs[category > 8 ? category - 9 : category]);
        EngineHost.Run(0.5f);
    }

    static void Choose(ClothesType t, int item)
    {
        Tab((int)t);
        // The click must land, which also fails the test when an ad-locked item has its collider
        // disabled.
        Assert.True(UICamera.Click(Items(t)[item]));
    }

    [Fact]
    public void Job13_DressUpBrideThenPhotoThenGroom()
    {
        Begin();
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        // The bride panel shows all nine girl categories.
        Assert.Equal(9, Tabs.Count);
        Choose(ClothesType.ChangQun, 0);
        Assert.True(Worn(ClothesType.ChangQun, 0));
        // Wearing a chosen piece hides the starting outfit.
        Assert.False(Clothes.mFigureContrller.girl.transform.Find("StartClothing").gameObject.activeSelf);
        Assert.Equal(0, ChangesClothesModel.Instance.GetData(ClothesType.ChangQun));
        Assert.True(UICamera.Click(Clothes.mGoToButton));
        // Moving on from the photo opens the groom panel. Only five tabs and a single onCenter
        // handler should remain, so the handler is not added twice when the panel changes gender.
        Assert.True(UICamera.Click(PhotograpPanel.mPhotograpPanel.mNextButton));
        EngineHost.Run(1f);
        Assert.Equal(PanelType.ChangesClothes_Boy, GameController.Instance.mCurrentPanelType);
        Assert.Equal(5, Tabs.Count);
        Assert.Single(Clothes.mClothesTypeGrid.GetComponent<UICenterOnChild>().onCenter.GetInvocationList());
        Assert.True(Clothes.mFigureContrller.body.activeSelf);
        Assert.False(Clothes.mFigureContrller.girl.activeSelf);
    }

    [Fact]
    public void Job14_PhotographCapturesToFileAndShowsIt()
    {
        Begin();
        GameObject home = LaunchScene.Find("MainPanel/mHomeBtn");
        PhotograpPanel.Show(() => { }, () => { }, home);
        PhotograpPanel ph = PhotograpPanel.mPhotograpPanel;
        Assert.True(UICamera.Click(ph.mPhotograp));
        // The home button is hidden while the capture runs and comes back after one frame.
        Assert.False(home.activeSelf);
        EngineHost.Frame();
        string file = Path.Combine(Application.persistentDataPath, "screencapture.png");
        byte[] png = File.ReadAllBytes(file);
        // Checks the four-byte PNG signature. Width and height are the big-endian integers at
        // offsets 16 and 20 in the IHDR chunk, so the capture is 640 × 1056.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Equal(640, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(1056, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        Assert.Equal(file, ScreenshotsController.Instance.path);
        Assert.True(ph.mTexturePanel.activeSelf);
        Assert.Equal(640, ph.mTexturePanel.GetComponent<UITexture>().mainTexture.width);
        Assert.True(home.activeSelf && ph.mBackButton.activeSelf);
    }

    [Fact]
    public void Job15_WeddingFromDressUpToPhotoAndMenu()
    {
        Begin();
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        Choose(ClothesType.ChangQun, 0);
        GameObject girl = Clothes.mFigureContrller.girl;
        Clothes.GoToWedding();
        EngineHost.Run(0.5f);
        WeddingPanel w = WeddingController.Instance.mWeddingPanel;
        Assert.Equal(PanelType.Wedding, GameController.Instance.mCurrentPanelType);
        // The wedding does not copy the figure; it moves the dressed girl object under its own
        // girl anchor, keeping the chosen skirt and the hidden start outfit.
        Assert.Same(w.mGirl.transform, girl.transform.parent);
        Assert.True(girl.transform.Find("ChangQun/0").gameObject.activeInHierarchy);
        Assert.False(girl.transform.Find("StartClothing").gameObject.activeSelf);
        Assert.True(UICamera.Click(w.mRightButton));
        // From the starting Arch_1, one press to the right wraps around to Arch_3.
        Assert.Equal("Arch_3", w.mArch.spriteName);
        Assert.True(UICamera.Click(w.mYesButton));
        EngineHost.Run(1.5f);
        Assert.True(UICamera.Click(PhotograpPanel.mPhotograpPanel.mNextButton));
        EngineHost.Run(1f);
        // Going on from the wedding photo destroys the wedding panel and returns to the main menu.
        Assert.Null(WeddingController.Instance.mWeddingPanel);
        Assert.Equal(PanelType.MainPanel, GameController.Instance.mCurrentPanelType);
        Assert.True(LaunchScene.Find("MainPanel").activeSelf);
    }


    // Each category fills its grid from the model count, items ad-locked as the model says, past its flags free (ad ready, offers standing).
    static void VisitAll(IEnumerable<int> categories)
    {
        // The model's item counts and ad flags are the expected values. A flag list shorter than
        // the grid leaves the extra items unlocked.
        var model = ChangesClothesModel.Instance;
        foreach (int c in categories)
        {
            var t = (ClothesType)c;
            Tab(c);
            List<GameObject> items = Items(t);
            Assert.Equal(model.ClothesItemNumDic[t], items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                bool locked = i < model.ItemPlayAdDic[t].Count && model.ItemPlayAdDic[t][i];
                // A locked item shows its AdLock marker and has its collider off, so clicks on it
                // do nothing.
                Assert.Equal(locked, items[i].transform.Find("AdLock").gameObject.activeSelf);
                Assert.Equal(!locked, items[i].GetComponent<BoxCollider>().enabled);
            }
        }
    }

    [Fact]
    public void DressUp_TabsCategoriesChoicesSkirtsAndExit()
    {
        Begin();
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        // The girl panel opens with tabs 0–8 in order and one page dot per tab.
        Assert.Equal(Enumerable.Range(0, 9), Tabs.Select(Value));
        Assert.Equal(9, Active(Clothes.mDianParent.transform).Count);
        var model = ChangesClothesModel.Instance;
        // Visits categories 1–8 and then 0, so the panel ends on the first tab again.
        VisitAll(Enumerable.Range(1, 8).Append(0));
        // The go-on button stays hidden until a skirt is chosen.
        Assert.False(Clothes.mGoToButton.activeSelf);
        Choose(ClothesType.ChangQun, 0);
        Assert.True(Clothes.mGoToButton.activeSelf);
        Choose(ClothesType.DuanQun, 1);
        // Long and short skirts exclude each other: choosing one sets the other's model entry back
        // to -1 and takes it off the figure.
        Assert.Equal((-1, 1), (model.GetData(ClothesType.ChangQun), model.GetData(ClothesType.DuanQun)));
        Assert.False(Worn(ClothesType.ChangQun, 0));
        Assert.True(Worn(ClothesType.DuanQun, 1));
        Choose(ClothesType.ChangQun, 1);
        Assert.Equal((1, -1), (model.GetData(ClothesType.ChangQun), model.GetData(ClothesType.DuanQun)));
        Assert.False(Worn(ClothesType.DuanQun, 1));
        Assert.True(UICamera.Click(Clothes.mCloseButton));
        EngineHost.Run(1f);
        // Closing the panel requests the exit ad, destroys the panel and leaves no PlayerPrefs key
        // named after any category, so choices are not kept between sessions.
        Assert.True(Has("openAd(game_out)"));
        Assert.Null(ChangesClothesController.Instance.mChangesClothesPanel);
        Assert.Equal(PanelType.MainPanel, GameController.Instance.mCurrentPanelType);
        Assert.All(Enum.GetNames(typeof(ClothesType)), n => Assert.False(PlayerPrefs.HasKey(n)));

        ChangesClothesController.Instance.ShowPanel(false);
        EngineHost.Run(0.5f);
        // The boy panel shows categories 9–13 in order.
        Assert.Equal(Enumerable.Range(9, 5), Tabs.Select(Value));
        Assert.Equal(5, Active(Clothes.mDianParent.transform).Count);
        VisitAll(Enumerable.Range(10, 4).Append(9));
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Exception"));
        Choose(ClothesType.ChenYi, 0);
        // A shirt alone is not enough to go on; adding the coat shows the button.
        Assert.False(Clothes.mGoToButton.activeSelf);
        Choose(ClothesType.WaiYi, 0);
        Assert.True(Clothes.mGoToButton.activeSelf);
        Assert.True(Worn(ClothesType.ChenYi, 0) && !Clothes.mFigureContrller.body.transform.Find("StartClothing").gameObject.activeSelf);
        Tab(9);
        // Reopening as the girl after the boy panel must rebuild the girl's hair grid and must not
        // leave a grid for the boy's hair.
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        Assert.Equal(model.ClothesItemNumDic[ClothesType.FaXingGirl], Items(ClothesType.FaXingGirl).Count);
        Assert.Null(Clothes.mItemParent.Find("FaXingBody"));
    }

    [Fact]
    public void DressUp_AdLockedItemsFollowReadinessAndOffers()
    {
        Begin(adReady: false);
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        Tab(1);
        // With ads unavailable, locked items are hidden rather than shown with a lock. The visible
        // count equals the number of false flags among the first ten.
        var flags = ChangesClothesModel.Instance.ItemPlayAdDic[ClothesType.ChangQun].Take(10).ToList();
        Assert.Equal(flags.Count(f => !f), Items(ClothesType.ChangQun).Count);

        Begin();
        // Marking today's game ad as played clears the lock flags for the first ten skirts and
        // hides their markers.
        PlayerPrefs.SetString("PlayGameAd_S", Today);
        ChangesClothesController.Instance.ShowPanel(true);
        EngineHost.Run(0.5f);
        Tab(1);
        Assert.Equal(10, Items(ClothesType.ChangQun).Count(i => !i.transform.Find("AdLock").gameObject.activeSelf));
        Assert.DoesNotContain(true, ChangesClothesModel.Instance.ItemPlayAdDic[ClothesType.ChangQun].Take(10));
    }

    [Fact]
    public void Photograph_NextAndCloseRunTheirCallbacksAndBringTheBannerBack()
    {
        Begin();
        GameObject home = LaunchScene.Find("MainPanel/mHomeBtn");
        int next = 0, close = 0;
        // The counters record how often the next and close callbacks run. Opening the photo panel
        // also closes the banner ad.
        PhotograpPanel.Show(() => next++, () => close++, home);
        PhotograpPanel ph = PhotograpPanel.mPhotograpPanel;
        Assert.True(Has("closeAd(banner)"));
        AndroidActivity.Calls.Clear();
        Assert.True(UICamera.Click(ph.mBackButton));
        EngineHost.Run(0.5f);
        Assert.Equal((0, 1), (next, close));
        // Comparing with null uses Unity's destroyed-object check, so this confirms the panel
        // object was destroyed and the static reference was cleared.
        Assert.True(ph == null && PhotograpPanel.mPhotograpPanel == null);
        Assert.True(Has("openAd(banner)"));

        PhotograpPanel.Show(() => next++, () => close++, home);
        // Clicking the backdrop (zheZhao) before taking a photo runs the next callback.
        Assert.True(UICamera.Click(PhotograpPanel.mPhotograpPanel.zheZhao));
        EngineHost.Run(0.5f);
        Assert.Equal((1, 1), (next, close));

        PhotograpPanel.Show(() => next++, () => close++, home);
        ph = PhotograpPanel.mPhotograpPanel;
        UICamera.Click(ph.mPhotograp);
        // After a photo is taken, the backdrop click runs neither callback; only the close button
        // does, and it brings the banner back.
        UICamera.Click(ph.zheZhao);
        EngineHost.Run(0.5f);
        Assert.Equal((1, 1), (next, close));
        AndroidActivity.Calls.Clear();
        Assert.True(UICamera.Click(ph.mButtonClose));
        EngineHost.Run(0.5f);
        Assert.Equal((1, 2), (next, close));
        Assert.True(Has("openAd(banner)"));
    }

    [Fact]
    public void Wedding_StylesCycleCarpetAdPlaceholdersAndPhotoClose()
    {
        Begin();
        WeddingController.Instance.ShowPanel(null, null);
        EngineHost.Run(0.5f);
        WeddingPanel w = WeddingController.Instance.mWeddingPanel;
        Assert.True(w.mGirl.transform.Find("Start").gameObject.activeSelf);
        Assert.True(w.mBoy.transform.Find("Start").gameObject.activeSelf);
        // Presses a style arrow and checks which sprite the currently edited part now shows.
        void Press(GameObject b, string sprite, UISprite part) { Assert.True(UICamera.Click(b)); Assert.Equal(sprite, part.spriteName); }
        // The arch starts at Arch_1: left steps through 2, 3, 1 and right steps back through 3, 2.
        foreach (string n in new[] { "Arch_2", "Arch_3", "Arch_1" }) Press(w.mLeftButton, n, w.mArch);
        Press(w.mRightButton, "Arch_3", w.mArch);
        Press(w.mRightButton, "Arch_2", w.mArch);
        // Clicking a part's own Button makes that part the target of the arrows; the column then
        // wraps from Column_1 to Column_3.
        Assert.True(UICamera.Click(w.mColumn.transform.Find("Button").gameObject));
        Press(w.mRightButton, "Column_3", w.mColumn);
        Press(w.mLeftButton, "Column_1", w.mColumn);

        GameObject carpet = w.mCarpet.transform.Find("Button").gameObject;
        // The carpet starts ad-locked, and clicking it requests the "dj_mfzs" ad.
        Assert.True(carpet.transform.Find("Ad").gameObject.activeSelf);
        AndroidActivity.Calls.Clear();
        Assert.True(UICamera.Click(carpet));
        Assert.True(Has("openAd(dj_mfzs)"));
        EngineHost.Run(0.5f);
        Assert.False(carpet.transform.Find("Ad").gameObject.activeSelf);
        Assert.NotEqual("Button_1", carpet.GetComponent<UISprite>().spriteName);
        // After the ad, the Ad marker is gone but the carpet is not yet selected. With today's
        // wedding ad recorded, the next click selects it (Button_1) and the arrows then move the
        // carpet.
        PlayerPrefs.SetString("PlayWeddingAd_S", Today);
        Assert.True(UICamera.Click(carpet));
        Assert.Equal("Button_1", carpet.GetComponent<UISprite>().spriteName);
        Press(w.mRightButton, "Carpet_3", w.mCarpet);
        Press(w.mLeftButton, "Carpet_1", w.mCarpet);

        Assert.True(UICamera.Click(w.mYesButton));
        // Confirming hides the editing controls for the photo. Going back from the photo shows
        // them again on the same wedding panel.
        Assert.False(w.mLeftButton.activeSelf || carpet.activeSelf);
        EngineHost.Run(1.5f);
        Assert.True(UICamera.Click(PhotograpPanel.mPhotograpPanel.mBackButton));
        EngineHost.Run(0.5f);
        Assert.True(w.mLeftButton.activeSelf && carpet.activeSelf && w.mYesButton.activeSelf);
        Assert.Same(w, WeddingController.Instance.mWeddingPanel);
        Assert.Equal(PanelType.Wedding, GameController.Instance.mCurrentPanelType);
    }
}
