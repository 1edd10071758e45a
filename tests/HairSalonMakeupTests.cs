using System;
using System.Linq;
using Game;
using Game.ChangesClothes;
using Game.Hairdressing;
using Game.Makeup;
using SOLMEREN.Common.View;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11-12: the hair salon and makeup screen, built as the prefab Hairdressing/HairdressingPanel would hold it.</summary>
public class HairSalonMakeupTests
{
    static readonly Color Orig = new Color(0.2f, 0.4f, 0.6f, 1f), Clear = new Color(0, 0, 0, 0), Red = new Color(1, 0, 0, 1);
    static readonly int[] SalonLevels = { 1, 2, 8, 3, 4, 5, 6, 7 };
    // Salon tool slots in the order the game reports them (enter_meir_1..7, face wash added as _8).
    static readonly string[][] SalonTools = { new[] { "Shampoo", "ShowerHead" }, new[] { "HairDryer", "Towel" }, new[] { "FaceWash", "ShowerHead" },
        new[] { "PimplePin", "Ointment" }, new[] { "FacialMask", "ShowerHead" }, new[] { "EyebrowRazor" }, new[] { "FruitEyePatch" }, new[] { "Perfume" } };

    static HairdressingPanel P => HairdressingController.Instance.mHairdressingPanel;
    static GameObject Go(string name, Transform parent, params Type[] t) => LaunchScene.Make(name, parent, t);
    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component => Go(name, parent, more.Append(typeof(T)).ToArray()).GetComponent<T>();
    static GameObject Button(string name, Transform parent) => Go(name, parent, typeof(UISprite), typeof(BoxCollider));
    static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); return go; }

    static GameObject Bubble(Transform parent, float x, float y)
    {
        GameObject b = At(Go("Bubble", parent, typeof(UISprite), typeof(BubbleStatus), typeof(TweenScale), typeof(TweenAlpha), typeof(TweenPosition)), x, y);
        b.transform.localScale = Vector3.zero;
        var ts = b.GetComponent<TweenScale>();
        ts.from = Vector3.zero; ts.duration = 0.3f;
        foreach (UITweener t in b.GetComponents<UITweener>()) { t.duration = 0.3f; t.enabled = false; }
        return b;
    }

    static GameObject Tool(Transform item, string name, float x)
    {
        Type type = typeof(HairdressingPanel).Assembly.GetTypes().First(t => t.Name == name);
        GameObject go = Go(name, item, typeof(UISprite), typeof(BoxCollider), type);
        go.transform.localPosition = new Vector3(x, 0, 0);
        Go("Tip", go.transform);
        type.GetField("Fx")?.SetValue(go.GetComponent(type), Go("Fx", go.transform));
        if (go.GetComponent<Perfume>() is Perfume pf) { pf.FxArray = new[] { Go("Fx0", go.transform), Go("Fx1", go.transform), Go("Fx2", go.transform) }; pf.fx = Go("Fx3", go.transform); }
        return go;
    }

    static Transform Carousel(string name, Transform parent, GameObject[] items, string dots)
    {
        Transform t = Go(name, parent, typeof(UICenterOnChild)).transform;
        for (int i = 0; i < items.Length; i++) items[i].transform.parent = t;
        Transform d = Go(dots, parent).transform;
        for (int i = 0; i < items.Length; i++) Go("Sprite_2", Go("Dot" + i, d).transform);
        return t;
    }

    /// Registers the panel prefab (inactive, as an asset) with everything the panel and its tools look up.
    static void RegisterPrefab()
    {
        var root = new GameObject("HairdressingPanel");
        root.SetActive(false);
        var p = root.AddComponent<HairdressingPanel>();
        Transform r = root.transform;
        Transform ch = p.mCharacter = Go("Character", r, typeof(UISprite), typeof(TweenPosition)).transform;
        var hair = Add<DryController>("Hair", ch, typeof(UISprite));
        hair.mBubbleParent = Go("Bubbles", hair.transform);
        for (int i = 0; i < 3; i++) Bubble(hair.mBubbleParent.transform, -0.3f + 0.3f * i, 0.5f);
        hair.mDryRun = Go("DryRun", hair.transform); hair.mDryRunEnd = Go("DryRunEnd", hair.transform); hair.mTowelOnHair = Go("TowelOnHair", hair.transform);
        hair.mWaterRun = Go("WaterRun", hair.transform, typeof(UISprite), typeof(PlaySequenceFrame));
        hair.mWaterRun.SetActive(false);
        Go("HuanZhuangHair", hair.transform).SetActive(false);
        var eyes = Add<EyeController>("Eyes", ch);
        eyes.mMeiTong = Add<UISprite>("MeiTong", eyes.transform); eyes.mJieMao = Add<UISprite>("JieMao", eyes.transform);
        eyes.FxArray = new[] { Go("Fx", eyes.transform) }; eyes.MeiMaoFx = Go("MeiMaoFx", eyes.transform);
        eyes.lipstickFx = Go("LipstickFx", eyes.transform); eyes.blusherFx = new[] { Go("BlusherFx", eyes.transform) };
        At(Go("Lift", eyes.transform), -0.15f, 0.2f); At(Go("Right", eyes.transform), 0.15f, 0.2f);
        var brow = Add<BrowController>("Brow", ch);
        brow.RedundantBrowParent = Go("Redundant", brow.transform).transform;
        At(Go("RedundantBrow", brow.RedundantBrowParent, typeof(UISprite), typeof(RedundantBrow)), 0, 0.3f);
        Transform pimple = At(Go("Pimple", Go("Pimples", ch, typeof(PimpleController)).transform, typeof(Pimple)), 0, 0).transform;
        Go("Stage1", pimple, typeof(UISprite)); Go("Stage2", pimple, typeof(UISprite)).SetActive(false);
        p.mZangLiang = Go("ZangLian", ch, typeof(UISprite));
        Go("CloseEyes", ch).SetActive(false);
        p.mFaceWashBubbleParent = Go("FaceBubbles", r).transform;
        // Face bubbles wait in the ShowerHead state: face wash may raise them, the panel's hide and rinse pass them by.
        foreach (float x in new[] { -0.2f, 0.2f }) Bubble(p.mFaceWashBubbleParent, x, 0f).GetComponent<BubbleStatus>().type = StatusType.ShowerHead;
        p.mWater = Go("Water", r); p.mWater.SetActive(false);
        p.mSetPanel = Button("SetButton", r); p.mHomeButton = Button("HomeButton", r);
        p.mLeftButton = Button("LeftButton", r); p.mRightButton = Button("RightButton", r); p.mGoToMaskup = Button("GoToButton", r);
        p.mDragItemParent = Go("DragLayer", r).transform;
        p.mEyelash = Add<UISprite>("Eyelash", r); p.mLipstick = Add<UISprite>("Lipstick", r);
        p.YanXianKuang = Go("YanXianKuang", r); p.YanYingKuang = Go("YanYingKuang", r); p.SaiHongKuang = Go("SaiHongKuang", r);

        p.mHairdressing = At(Go("Hairdressing", r), 0, -0.75f);
        var salon = SalonTools.Select((tools, i) =>
        {
            GameObject item = Go("Tool" + i, p.mHairdressing.transform);
            for (int k = 0; k < tools.Length; k++) Tool(item.transform, tools[k], -0.2f + 0.4f * k);
            return item;
        }).ToArray();
        Tool(salon[6].transform, "FruitEyePatch", 0.2f);
        p.mToolParent = Carousel("Tools", p.mHairdressing.transform, salon, "Dots");
        p.mDianParent = p.mHairdressing.transform.Find("Dots");

        p.mMakeup = At(Go("Makeup", r), 0, -0.75f);
        string[][] makeup = { new string[0], new[] { "EyeLiner" }, new[] { "Brow", "XieZhuangMian" }, new[] { "Eyelash" }, new[] { "EyeShadow" }, new[] { "Blusher" }, new[] { "Lipstick" }, new[] { "Lipstick" } };
        var mk = makeup.Select((tools, i) =>
        {
            GameObject item = Go(((ToolType_M)i).ToString(), p.mMakeup.transform);
            for (int k = 0; k < tools.Length; k++) Tool(item.transform, tools[k], -0.2f + 0.4f * k);
            return item;
        }).ToArray();
        Button("Button", mk[0].transform);
        mk[6].GetComponentInChildren<Lipstick>(true).Type = MaskTextureType.LipstickMaskTexture_0;
        mk[7].GetComponentInChildren<Lipstick>(true).Type = MaskTextureType.LipstickMaskTexture_1;
        p.mToolParent_M = Carousel("Tools_M", p.mMakeup.transform, mk, "Dots_M");
        p.mDianParent_M = p.mMakeup.transform.Find("Dots_M");
        p.mYiChu = Go("YiChu", p.mMakeup.transform, typeof(TweenPosition));
        Go("ScrollView", p.mYiChu.transform, typeof(UIPanel), typeof(UIScrollView));
        var grids = new (ToolType_M, Type)[] { (ToolType_M.MeiTong, typeof(MeiTongItem)), (ToolType_M.YanYing, typeof(EyeLinerItem)), (ToolType_M.brow, typeof(BrowItem)),
            (ToolType_M.eyelash, typeof(EyelashItm)), (ToolType_M.eye_shadow, typeof(EyeShadowItem)), (ToolType_M.blusher, typeof(BlusherItem)) };
        foreach (var (kind, script) in grids)
        {
            GameObject item = Button("Item", Go(kind.ToString(), p.mYiChu.transform, typeof(UIGrid), typeof(TweenPosition)).transform);
            item.AddComponent(script);
            Go("DiKuang", item.transform, typeof(UISprite));
            Go("AdLock", item.transform, typeof(UISprite), typeof(AdLock)).SetActive(false);
            item.SetActive(false);
        }

        // One pixel of a 128-pixel mask is one screen pixel: the mask layer is scaled to the camera (size 1 over 1920 px).
        p.mMaskTextureController = Add<MaskTextureController>("Masks", r);
        p.mMaskTextureController.transform.localScale = Vector3.one / 960f;
        var tex = new Texture2D(128, 128);
        tex.SetPixels(Enumerable.Repeat(Orig, 128 * 128).ToArray());
        foreach (MaskTextureType m in Enum.GetValues(typeof(MaskTextureType)))
            if (m != MaskTextureType.None)
            {
                var ui = Add<UITexture>(m.ToString(), p.mMaskTextureController.transform, typeof(ChangeTexturePixel));
                ui.width = ui.height = 128; ui.mainTexture = tex;
                ui.GetComponent<ChangeTexturePixel>().Type = m;
            }
        EngineHost.RegisterResource("Hairdressing/HairdressingPanel", root);
    }

    static HairdressingPanel Open(bool makeup = false)
    {
        World.Fresh();
        LaunchScene.Build();
        RegisterPrefab();
        EngineHost.Frame();
        if (makeup) HairdressingController.Instance.ShowMakeup(true); else HairdressingController.Instance.ShowHairdressingPanel();
        EngineHost.Run(1.5f);
        return P;
    }

    static GameObject ToolOf(string name, int slot, bool makeup = false) => (makeup ? P.mToolParent_M : P.mToolParent).GetChild(slot).Find(name).gameObject;
    static Vector3 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);
    static Vector3 Pos(GameObject go) => go.transform.position;

    /// Grabs the tool, moves it through the world points (a frame at each, then OnDrag), holds one more frame, releases if asked.
    static void Stroke(GameObject tool, bool release, params Vector3[] points)
    {
        Vector3 last = Screen(Pos(tool));
        EngineHost.SetMouse(last, true); EngineHost.Frame();
        tool.SendMessage("OnDragStart");
        foreach (Vector3 w in points)
        {
            Vector3 s = Screen(w);
            EngineHost.SetMouse(s, true); EngineHost.Frame();
            tool.SendMessage("OnDrag", (Vector2)(s - last));
            last = s;
        }
        EngineHost.Frame();
        if (release) Release(tool);
    }

    static void Release(GameObject tool)
    {
        EngineHost.SetMouse(Input.mousePosition, false); EngineHost.Frame();
        tool.SendMessage("OnDragEnd");
    }

    static void Step(GameObject arrow, int times = 1) { for (int i = 0; i < times; i++) Assert.True(UICamera.Click(arrow)); EngineHost.Frame(); }
    static Transform Grid(ToolType_M kind) => P.mYiChu.GetComponentInChildren<UIScrollView>().transform.Find(kind.ToString());
    static void ClickItem(ToolType_M kind, int i) { Assert.True(UICamera.Click(Grid(kind).GetChild(i + 1).gameObject)); EngineHost.Frame(); }
    static ChangeTexturePixel Mask(MaskTextureType m) => P.mMaskTextureController.transform.Find(m.ToString()).GetComponent<ChangeTexturePixel>();
    static Color Px(MaskTextureType m, int x, int y) => ((Texture2D)Mask(m).GetComponent<UITexture>().mainTexture).GetPixel(x, y);
    static bool Called(string call) => AndroidActivity.Calls.Contains(call);
    static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Exception") || l.Contains("rror"));

    [Fact]
    public void SalonJob_WashDryPerfumeThenOnToMakeup()
    {
        var p = Open();
        var hair = p.mCharacter.GetComponentInChildren<DryController>();
        Assert.True(p.mHairdressing.activeSelf); Assert.False(p.mMakeup.activeSelf);
        Assert.Equal("Hair_1", hair.GetComponent<UISprite>().spriteName);
        Assert.True(Called("startLevel(enter_meir)") && Called("startLevel(enter_meir_1)"));
        var bubbles = hair.mBubbleParent.GetComponentsInChildren<BubbleStatus>();
        Stroke(ToolOf("Shampoo", 0), true, Pos(bubbles[0].gameObject), Pos(bubbles[1].gameObject));
        Assert.True(hair.GetBubbleStatus());
        GameObject shower = ToolOf("ShowerHead", 0);
        Stroke(shower, false, Pos(bubbles[0].gameObject), Pos(bubbles[1].gameObject), Vector3.zero);
        Assert.False(hair.GetBubbleStatus());
        Assert.True(hair.mWaterRun.activeSelf);
        Release(shower);
        Step(p.mLeftButton);
        Assert.Equal(ToolType.TowelOrHairDryer, p.mItemType);
        Stroke(ToolOf("Towel", 1), true, Vector3.zero);
        Assert.True(hair.mTowelOnHair.activeSelf);
        Stroke(ToolOf("HairDryer", 1), true, Vector3.zero);
        Assert.True(hair.mDryRunEnd.activeSelf); Assert.False(hair.mTowelOnHair.activeSelf);
        Step(p.mLeftButton, 6);
        Assert.Equal(ToolType.Perfume, p.mItemType);
        Assert.False(p.mGoToMaskup.activeSelf);
        GameObject perfume = ToolOf("Perfume", 7);
        Stroke(perfume, false, Vector3.zero);
        EngineHost.Run(2f);
        Release(perfume);
        Assert.True(p.mGoToMaskup.activeSelf);
        NoErrors();
    }

    [Fact]
    public void MakeupJob_LensLinerAndListsThenLastLipstick()
    {
        var p = Open(makeup: true);
        Assert.True(p.mMakeup.activeSelf); Assert.False(p.mHairdressing.activeSelf);
        Assert.True(Called("startLevel(enter_meiz)") && Called("startLevel(enter_meiz_1)"));
        Assert.True(UICamera.Click(p.mToolParent_M.GetChild(0).GetChild(0).gameObject));
        EngineHost.Frame();
        ClickItem(ToolType_M.MeiTong, 1);
        var eyes = p.mCharacter.GetComponentInChildren<EyeController>();
        Assert.Equal("MeiTongShow_1", eyes.mMeiTong.spriteName);
        Assert.True(Called("TJCustomEvent(enter_meiz_1)"));
        Step(p.mLeftButton);
        ClickItem(ToolType_M.YanYing, 0);
        Assert.Equal(MaskTextureType.YanYingMaskTexture_0, p.mMaskTextureController.CurrentType);
        Stroke(ToolOf("EyeLiner", 1, true), true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Orig, Px(MaskTextureType.YanYingMaskTexture_0, 64, 64));
        Step(p.mLeftButton, 6);
        Assert.Equal(ToolType_M.lipstick_2, p.mItemType_M);
        Assert.True(p.mGoToMaskup.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Carousel_ArrowsStepAndStopAtEnds_CentringSetsTypeDotAndLevels()
    {
        var p = Open();
        Assert.False(p.mRightButton.activeSelf); Assert.True(p.mLeftButton.activeSelf);
        for (int i = 0; i < 8; i++)
        {
            if (i > 0)
            {
                Step(p.mLeftButton);
                Assert.True(Called($"TJCustomEvent(enter_meir_{SalonLevels[i - 1]},)"));
            }
            Assert.Equal((ToolType)i, p.mItemType);
            Assert.Equal(i == 0 ? "Hair_1" : "Hair_2", p.mCharacter.GetComponentInChildren<DryController>().GetComponent<UISprite>().spriteName);
            Assert.True(Called($"startLevel(enter_meir_{SalonLevels[i]})"));
            for (int d = 0; d < 8; d++) Assert.Equal(d == i, p.mDianParent.GetChild(d).Find("Sprite_2").gameObject.activeSelf);
            // The tool in the centred slot reports the same step as the level just started (child order = ToolType).
            GameObject tool = ToolOf(SalonTools[i][0], i);
            UICamera.Drag(tool, Pos(tool) + new Vector3(0, 0.05f, 0), 2);
            Assert.Equal($"TJCustomEvent(enter_meir_{SalonLevels[i]})", AndroidActivity.Calls.Last(c => c.StartsWith("TJCustomEvent(enter_meir_") && !c.EndsWith(",)")));
        }
        Assert.False(p.mLeftButton.activeSelf); Assert.True(p.mRightButton.activeSelf);
        Assert.False(UICamera.Click(p.mLeftButton));
        Step(p.mRightButton);
        Assert.Equal(ToolType.EyebrowRazor, p.mItemType);

        HairdressingController.Instance.ShowMakeup(false);
        EngineHost.Run(0.5f);
        Assert.False(p.mRightButton.activeSelf);
        Assert.Equal(ToolType_M.MeiTong, p.mItemType_M);
        Step(p.mLeftButton, 7);
        Assert.Equal(ToolType_M.lipstick_2, p.mItemType_M);
        Assert.True(Called("startLevel(enter_meiz_6)") && Called("TJCustomEvent(enter_meiz_7,)"));
        Assert.False(p.mLeftButton.activeSelf);
        for (int d = 0; d < 8; d++) Assert.Equal(d == 7, p.mDianParent_M.GetChild(d).Find("Sprite_2").gameObject.activeSelf);
        Step(p.mRightButton, 7);
        Assert.Equal(ToolType_M.MeiTong, p.mItemType_M);
        Assert.False(p.mRightButton.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Bubbles_ShampooAndFaceWashRaiseThem_TheShowerClearsThenRunsWater()
    {
        var p = Open();
        var hair = p.mCharacter.GetComponentInChildren<DryController>();
        var bubbles = hair.mBubbleParent.GetComponentsInChildren<BubbleStatus>();
        Stroke(ToolOf("Shampoo", 0), true, Pos(bubbles[0].gameObject));
        Assert.Equal(new[] { StatusType.Show, StatusType.Null, StatusType.Null }, bubbles.Select(b => b.type));
        GameObject shower = ToolOf("ShowerHead", 0);
        Stroke(shower, false, Pos(bubbles[0].gameObject));
        Assert.Equal(StatusType.Hide, bubbles[0].type);
        Assert.False(hair.mWaterRun.activeSelf);
        Assert.Equal("Hair_1", hair.GetComponent<UISprite>().spriteName);
        Stroke(shower, false, Pos(bubbles[0].gameObject) + new Vector3(0, 0.05f, 0));
        Assert.True(hair.mWaterRun.activeSelf);
        Assert.Equal("Hair_2", hair.GetComponent<UISprite>().spriteName);
        Release(shower);
        Assert.False(hair.mWaterRun.activeSelf);

        Step(p.mLeftButton, 2);
        Assert.Equal(ToolType.FaceWashOrShowerHead, p.mItemType);
        var face = p.mFaceWashBubbleParent.GetComponentsInChildren<BubbleStatus>();
        Stroke(ToolOf("FaceWash", 2), true, Pos(face[0].gameObject));
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { StatusType.Show, StatusType.ShowerHead }, face.Select(b => b.type));
        Assert.True(p.GetBubbleStatus());
        shower = ToolOf("ShowerHead", 2);
        Stroke(shower, false, Pos(face[0].gameObject));
        Assert.False(p.GetBubbleStatus());
        Assert.True(p.mZangLiang.activeSelf);
        Stroke(shower, false, Pos(face[0].gameObject) + new Vector3(0, 0.05f, 0));
        Assert.True(p.mWater.activeSelf); Assert.False(p.mZangLiang.activeSelf);
        Release(shower);
        Assert.False(p.mWater.activeSelf);
        EngineHost.Run(0.5f);
        Assert.Equal(StatusType.Null, face[0].type);
        NoErrors();
    }

    [Fact]
    public void Painting_WhiteRevealsInACircle_ColourFills_RecoverClears_RemoverClearsTheCategory()
    {
        var p = Open(makeup: true);
        Step(p.mLeftButton);
        ClickItem(ToolType_M.YanYing, 0);
        var liner = MaskTextureType.YanYingMaskTexture_0;
        Assert.False(Mask(liner).IsTextureInvalid());
        Stroke(ToolOf("EyeLiner", 1, true), true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Orig, Px(liner, 64, 64));
        Assert.Equal(Orig, Px(liner, 64 + 25, 64));
        Assert.Equal(Clear, Px(liner, 64 + 40, 64));
        Assert.Equal(Clear, Px(liner, 64, 127));

        Step(p.mLeftButton);
        var brow0 = MaskTextureType.BrowMaskTexture_0; var brow1 = MaskTextureType.BrowMaskTexture_1;
        GameObject brush = ToolOf("Brow", 2, true);
        ClickItem(ToolType_M.brow, 0);
        Stroke(brush, true, new Vector3(0, -0.3f, 0), Vector3.zero);
        ClickItem(ToolType_M.brow, 1);
        Assert.Equal(brow1, p.mMaskTextureController.CurrentType);
        Stroke(brush, true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Orig, Px(brow0, 64, 64)); Assert.Equal(Orig, Px(brow1, 64, 64));
        Stroke(ToolOf("XieZhuangMian", 2, true), true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Clear, Px(brow0, 64, 64)); Assert.Equal(Clear, Px(brow1, 64, 64));
        Assert.Equal(Orig, Px(liner, 64, 64));

        var ctp = Mask(liner);
        ctp.enabled = true;
        ctp.SetColor(Red); ctp.IsOperation(true);
        foreach (var (y, held) in new[] { (0.1f, true), (0.1f, true), (0.05f, true), (0.05f, false) })
        {
            EngineHost.SetMouse(Screen(new Vector3(0, y, 0)), held); EngineHost.Frame();
        }
        Assert.Equal(Red, Px(liner, 64, 64 + 48));
        Assert.Equal(Red, Px(liner, 64 + 45, 64 + 48));
        ctp.RecoverColor();
        Assert.False(ctp.IsTextureInvalid());
        NoErrors();
    }

    [Fact]
    public void ItemLists_FilledFromTemplate_AdLocksFromModel_ClearedWhenTheMakeupSetIsDone_HiddenWithoutAd()
    {
        World.Fresh();
        AndroidActivity.AnswerFail = true;
        LaunchScene.Build();
        RegisterPrefab();
        EngineHost.Frame();
        HairdressingController.Instance.ShowMakeup(true);
        EngineHost.Run(1.5f);
        var p = P;
        Assert.False(ADManager.Instance.isDjAdReady);
        Assert.True(UICamera.Click(p.mToolParent_M.GetChild(0).GetChild(0).gameObject));
        EngineHost.Frame();
        Transform grid = Grid(ToolType_M.MeiTong);
        int n = HairdressingModel.Instance.ItemNumDic[ToolType_M.MeiTong];
        Assert.Equal(n + 1, grid.childCount);
        Assert.False(grid.GetChild(0).gameObject.activeSelf);
        var flags = HairdressingModel.Instance.ItemPlayAdDic[ToolType_M.MeiTong];
        for (int i = 0; i < n; i++)
        {
            GameObject item = grid.GetChild(i + 1).gameObject;
            bool locked = i < flags.Count && flags[i];
            Assert.Equal("MeiTong_" + i, item.GetComponent<UISprite>().spriteName);
            Assert.Equal(locked, item.transform.Find("AdLock").gameObject.activeSelf);
            Assert.Equal(!locked, item.activeSelf);
        }
        Assert.True(flags[2]);

        PlayerPrefs.SetString("PlayMakeupAd_S", DateTime.Now.ToShortDateString());
        Step(p.mLeftButton, 2);
        grid = Grid(ToolType_M.brow);
        Assert.Equal(HairdressingModel.Instance.ItemNumDic[ToolType_M.brow] + 1, grid.childCount);
        for (int i = 1; i < grid.childCount; i++)
        {
            Assert.True(grid.GetChild(i).gameObject.activeSelf);
            Assert.False(grid.GetChild(i).Find("AdLock").gameObject.activeSelf);
        }
        Assert.DoesNotContain(true, HairdressingModel.Instance.ItemPlayAdDic[ToolType_M.brow].Take(grid.childCount - 1));
        NoErrors();
    }

    [Fact]
    public void Leaving_SalonGoesToMakeup_LastLipstickHandsTheCharacterToDressUp()
    {
        var p = Open();
        Step(p.mLeftButton, 7);
        GameObject perfume = ToolOf("Perfume", 7);
        Stroke(perfume, false, Vector3.zero);
        EngineHost.Run(2f);
        Release(perfume);
        Assert.True(UICamera.Click(p.mGoToMaskup));
        Assert.True(Called("openAd(level_win)"));
        EngineHost.Run(0.5f);
        Assert.True(p.mMakeup.activeSelf); Assert.False(p.mHairdressing.activeSelf);
        Assert.False(p.mGoToMaskup.activeSelf);
        Assert.True(p.mCharacter.GetComponentInChildren<DryController>().mTowelOnHair.activeSelf);

        var dress = new GameObject("ChangesClothesPanel");
        dress.SetActive(false);
        var cp = LaunchScene.Script<ChangesClothesPanel>(dress);
        Go("Bg", dress.transform, typeof(UISprite));
        cp.mClothesTypeGrid.gameObject.AddComponent<UICenterOnChild>(); cp.mClothesTypeGrid.gameObject.AddComponent<UIWrapContent>();
        cp.mFigureContrller.girl = Go("girl", cp.mFigureContrller.transform); cp.mFigureContrller.body = Go("body", cp.mFigureContrller.transform);
        foreach (GameObject fig in new[] { cp.mFigureContrller.girl, cp.mFigureContrller.body }) { Go("StartClothing", fig.transform); Go("Panel", fig.transform, typeof(UIPanel)); }
        EngineHost.RegisterResource("ChangesClothes/ChangesClothesPanel", dress);

        Step(p.mLeftButton, 7);
        Assert.True(p.mGoToMaskup.activeSelf);
        Transform character = p.mCharacter;
        Assert.True(UICamera.Click(p.mGoToMaskup));
        EngineHost.Run(0.5f);
        Assert.True(p == null);
        Assert.Null(HairdressingController.Instance.mHairdressingPanel);
        Assert.Equal(PanelType.ChangesClothes_Gril, GameController.Instance.mCurrentPanelType);
        Assert.Equal("Panel", character.parent.name);
        Assert.Equal("girl", character.parent.parent.name);
        Assert.Equal(0.45f, character.GetComponent<UISprite>().fillAmount, 3);
        Assert.True(character.GetComponentInChildren<DryController>().transform.Find("HuanZhuangHair").gameObject.activeSelf);
        NoErrors();
    }
}
