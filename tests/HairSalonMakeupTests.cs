/*
 * Plays through the hair salon and makeup screens by simulated drags, clicks and mouse frames,
 * then checks tool effects, carousel position, analytics calls, mask texture pixels, item lists
 * and the hand-off to dress-up. Open rebuilds the world and opens one of the two modes, and every
 * other helper reads the current panel through P. Tools are found by carousel slot, and each
 * slot's child order follows the tool-type enum. Painting checks sample mask pixels around the
 * texture centre (64, 64): revealed pixels match the launch scene's mask art, and untouched ones
 * are fully transparent.
 */
using System;
using System.Linq;
using Game;
using Game.ChangesClothes;
using Game.Hairdressing;
using Game.Makeup;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11-12: the hair salon and makeup screen, opened through the game from the start program's prefab.</summary>
public class HairSalonMakeupTests
{
    /// <summary>
    /// Orig is the mask art colour that a revealed pixel should show, Clear is an untouched
    /// transparent pixel, and Red is a colour painted directly.
    /// </summary>
    static readonly Color Orig = LaunchScene.MaskArt, Clear = new Color(0, 0, 0, 0), Red = new Color(1, 0, 0, 1);
    /// <summary>
    /// The level number expected in the analytics calls for each salon carousel position; position
    /// 2 reports 8.
    /// </summary>
    static readonly int[] SalonLevels = { 1, 2, 8, 3, 4, 5, 6, 7 };

    static HairdressingPanel P => HairdressingController.Instance.mHairdressingPanel;

    static HairdressingPanel Open(bool makeup = false)
    {
        World.Fresh();
        LaunchScene.Build();
        EngineHost.Frame();
        if (makeup) HairdressingController.Instance.ShowMakeup(true); else HairdressingController.Instance.ShowHairdressingPanel();
        // Gives the panel's opening transition 1.5 s before the tests use it.
        EngineHost.Run(1.5f);
        return P;
    }

    /// <summary>
    /// The slot index is the carousel position; makeup tools live under their own parent.
    /// </summary>
    static GameObject ToolOf(string name, int slot, bool makeup = false) => (makeup ? P.mToolParent_M : P.mToolParent).GetChild(slot).Find(name).gameObject;
    static Vector3 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);
    static Vector3 Pos(GameObject go) => go.transform.position;

    /// Grabs the tool, moves it through the world points (a frame at each, then OnDrag), holds one more frame, releases if asked.
    static void Stroke(GameObject tool, bool release, params Vector3[] points)
    {
        // Drag deltas are screen-pixel differences between successive points, starting from the
        // tool's own screen position.
        Vector3 last = Screen(Pos(tool));
        // The mouse is set held before each frame so that components reading Input.mousePosition
        // follow the stroke. Passing release false keeps it held, to test effects that last only
        // while the tool is down.
        EngineHost.SetMouse(last, true); EngineHost.Frame();
        tool.SendMessage("OnDragStart", null);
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
        // Releases the button where the mouse already is, lets one frame run, then ends the drag.
        EngineHost.SetMouse(Input.mousePosition, false); EngineHost.Frame();
        tool.SendMessage("OnDragEnd", null);
    }

    /// <summary>
    /// Every click must land. An arrow hidden at either end of the carousel makes the click return
    /// false.
    /// </summary>
    static void Step(GameObject arrow, int times = 1) { for (int i = 0; i < times; i++) Assert.True(UICamera.Click(arrow)); EngineHost.Frame(); }
    static Transform Grid(ToolType_M kind) => P.mYiChu.GetComponentInChildren<UIScrollView>().transform.Find(kind.ToString());
    /// <summary>
    /// Child 0 of each grid is an inactive template, so item i is child i + 1.
    /// </summary>
    static void ClickItem(ToolType_M kind, int i) { Assert.True(UICamera.Click(Grid(kind).GetChild(i + 1).gameObject)); EngineHost.Frame(); }
    static ChangeTexturePixel Mask(MaskTextureType m) => P.mMaskTextureController.transform.Find(m.ToString()).GetComponent<ChangeTexturePixel>();
    static Color Px(MaskTextureType m, int x, int y) => ((Texture2D)Mask(m).GetComponent<UITexture>().mainTexture).GetPixel(x, y);
    static bool Called(string call) => AndroidActivity.Calls.Contains(call);
    /// <summary>
    /// "rror" matches both "Error" and "error" in the log.
    /// </summary>
    static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.Contains("Exception") || l.Contains("rror"));

    // As the start program's drag: from the tool onto the target object, held a while, then a frame.
    static void DragOnto(GameObject tool, Component target, float hold = 0)
    {
        UICamera.Drag(tool, Pos(target.gameObject), 5, hold);
        EngineHost.Frame();
    }

    [Fact]
    public void SalonJob_WashDryTreatTheFacePerfumeThenOnToMakeup()
    {
        var p = Open();
        var hair = p.mCharacter.GetComponentInChildren<DryController>();
        Assert.True(p.mHairdressing.activeSelf); Assert.False(p.mMakeup.activeSelf);
        Assert.True(Called("startLevel(enter_meir)") && Called("startLevel(enter_meir_1)"));
        Transform bubble = hair.mBubbleParent.transform.GetChild(0);
        // Shampoo raises the first hair bubble and the shower head clears it again.
        DragOnto(ToolOf("Shampoo", 0), bubble);
        Assert.True(hair.GetBubbleStatus());
        DragOnto(ToolOf("ShowerHead", 0), bubble);
        Assert.False(hair.GetBubbleStatus());
        Step(p.mLeftButton);
        // A towel then the dryer: the dryer removes the towel and shows the dried end state.
        DragOnto(ToolOf("Towel", 1), hair);
        Assert.True(hair.mTowelOnHair.activeSelf);
        DragOnto(ToolOf("HairDryer", 1), hair);
        Assert.True(hair.mDryRunEnd.activeSelf); Assert.False(hair.mTowelOnHair.activeSelf);
        Step(p.mLeftButton);
        Transform face = p.mFaceWashBubbleParent.GetChild(0);
        DragOnto(ToolOf("FaceWash", 2), face);
        EngineHost.Run(0.5f);
        Assert.True(p.GetBubbleStatus());
        DragOnto(ToolOf("ShowerHead", 2), face);
        Assert.False(p.GetBubbleStatus());
        Step(p.mLeftButton);
        Transform pimple = p.mCharacter.GetComponentInChildren<Pimple>().transform;
        // The pin swaps the pimple's first child for its second, and the ointment hides the
        // second.
        DragOnto(ToolOf("PimplePin", 3), pimple);
        EngineHost.Run(0.5f);
        Assert.False(pimple.GetChild(0).gameObject.activeSelf); Assert.True(pimple.GetChild(1).gameObject.activeSelf);
        DragOnto(ToolOf("Ointment", 3), pimple);
        EngineHost.Run(0.5f);
        Assert.False(pimple.GetChild(1).gameObject.activeSelf);
        Step(p.mLeftButton, 2);
        var brow = p.mCharacter.GetComponentInChildren<RedundantBrow>();
        // Twelve stroke points over the extra brow shave it away; the sprite's alpha stays 1, so
        // the brow is hidden, not faded.
        Stroke(ToolOf("EyebrowRazor", 5), true, Enumerable.Repeat(Pos(brow.gameObject), 12).ToArray());
        Assert.False(brow.gameObject.activeSelf); Assert.Equal(1f, brow.GetComponent<UISprite>().color.a);
        Step(p.mLeftButton, 2);
        Assert.Equal(ToolType.Perfume, p.mItemType);
        Assert.False(p.mGoToMaskup.activeSelf);
        // A 1.2 s hold plus a further second does not show the go-on button, but the later 2 s
        // hold does.
        DragOnto(ToolOf("Perfume", 7), p.mCharacter, 1.2f);
        EngineHost.Run(1f);
        Assert.False(p.mGoToMaskup.activeSelf);
        DragOnto(ToolOf("Perfume", 7), p.mCharacter, 2f);
        Assert.True(p.mGoToMaskup.activeSelf);
        Assert.True(UICamera.Click(p.mGoToMaskup));
        EngineHost.Run(0.5f);
        Assert.True(p.mMakeup.activeSelf); Assert.False(p.mHairdressing.activeSelf);
        NoErrors();
    }

    [Fact]
    public void MakeupJob_LensLinerAndListsThenLastLipstick()
    {
        var p = Open(makeup: true);
        Assert.True(p.mMakeup.activeSelf); Assert.False(p.mHairdressing.activeSelf);
        Assert.True(Called("startLevel(enter_meiz)") && Called("startLevel(enter_meiz_1)"));
        // The first tool in the first makeup slot opens that slot's item list.
        Assert.True(UICamera.Click(p.mToolParent_M.GetChild(0).GetChild(0).gameObject));
        EngineHost.Frame();
        ClickItem(ToolType_M.MeiTong, 1);
        var eyes = p.mCharacter.GetComponentInChildren<EyeController>();
        Assert.Equal("MeiTongShow_1", eyes.mMeiTong.spriteName);
        Assert.True(Called("TJCustomEvent(enter_meiz_1)"));
        Step(p.mLeftButton);
        ClickItem(ToolType_M.YanYing, 0);
        Assert.Equal(MaskTextureType.YanYingMaskTexture_0, p.mMaskTextureController.CurrentType);
        // Dragging the eyeliner onto the selected eye-shadow mask reveals the art at the texture
        // centre.
        DragOnto(ToolOf("EyeLiner", 1, true), Mask(MaskTextureType.YanYingMaskTexture_0));
        Assert.Equal(Orig, Px(MaskTextureType.YanYingMaskTexture_0, 64, 64));
        // Six more steps reach the last makeup position, which offers the way out.
        Step(p.mLeftButton, 6);
        Assert.Equal(ToolType_M.lipstick_2, p.mItemType_M);
        Assert.True(p.mGoToMaskup.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Carousel_ArrowsStepAndStopAtEnds_CentringSetsTypeDotAndLevels()
    {
        var p = Open();
        // The salon starts at position 0 with only the left arrow shown; each left press moves one
        // position forward.
        Assert.False(p.mRightButton.activeSelf); Assert.True(p.mLeftButton.activeSelf);
        for (int i = 0; i < 8; i++)
        {
            if (i > 0)
            {
                Step(p.mLeftButton);
                // Leaving a position reports the previous level with a trailing comma, and the new
                // position starts its own level.
                Assert.True(Called($"TJCustomEvent(enter_meir_{SalonLevels[i - 1]},)"));
            }
            Assert.Equal((ToolType)i, p.mItemType);
            // The hair shows Hair_1 only at the washing position.
            Assert.Equal(i == 0 ? "Hair_1" : "Hair_2", p.mCharacter.GetComponentInChildren<DryController>().GetComponent<UISprite>().spriteName);
            Assert.True(Called($"startLevel(enter_meir_{SalonLevels[i]})"));
            // Only the dot for the current position shows its highlight.
            for (int d = 0; d < 8; d++) Assert.Equal(d == i, p.mDianParent.GetChild(d).Find("Sprite_2").gameObject.activeSelf);
            // The tool in the centred slot reports the same step as the level just started (child order = ToolType).
            GameObject tool = p.mToolParent.GetChild(i).GetChild(0).gameObject;
            // A short drag on the centred tool reports the level's event without the trailing
            // comma.
            UICamera.Drag(tool, Pos(tool) + new Vector3(0, 0.05f, 0), 2);
            Assert.Equal($"TJCustomEvent(enter_meir_{SalonLevels[i]})", AndroidActivity.Calls.Last(c => c.StartsWith("TJCustomEvent(enter_meir_") && !c.EndsWith(",)")));
        }
        Assert.False(p.mLeftButton.activeSelf); Assert.True(p.mRightButton.activeSelf);
        // At the last position the left arrow is hidden, so clicking it fails; one right press
        // returns to EyebrowRazor.
        Assert.False(UICamera.Click(p.mLeftButton));
        Step(p.mRightButton);
        Assert.Equal(ToolType.EyebrowRazor, p.mItemType);

        HairdressingController.Instance.ShowMakeup(false);
        EngineHost.Run(0.5f);
        Assert.False(p.mRightButton.activeSelf);
        Assert.Equal(ToolType_M.MeiTong, p.mItemType_M);
        // Makeup has eight positions, so seven left presses reach lipstick_2 and seven right
        // presses return to MeiTong.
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
        // Shampoo over the first bubble shows only that bubble; the other two stay Null.
        Assert.Equal(new[] { StatusType.Show, StatusType.Null, StatusType.Null }, bubbles.Select(b => b.type));
        GameObject shower = ToolOf("ShowerHead", 0);
        // With the button held, the shower over the bubble hides it but does not run water yet.
        // Moving the held shower starts the water and switches the hair to Hair_2, and releasing
        // stops it.
        Stroke(shower, false, Pos(bubbles[0].gameObject));
        Assert.Equal(StatusType.Hide, bubbles[0].type);
        Assert.False(hair.mWaterRun.activeSelf);
        Assert.Equal("Hair_1", hair.GetComponent<UISprite>().spriteName);
        Stroke(shower, false, Pos(bubbles[0].gameObject) + new Vector3(0, 0.05f, 0));
        Assert.True(hair.mWaterRun.activeSelf);
        Assert.Equal("Hair_2", hair.GetComponent<UISprite>().spriteName);
        Release(shower);
        Assert.False(hair.mWaterRun.activeSelf);

        // Two steps reach the face-wash position.
        Step(p.mLeftButton, 2);
        Assert.Equal(ToolType.FaceWashOrShowerHead, p.mItemType);
        var face = p.mFaceWashBubbleParent.gameObject.GetComponentsInChildren<BubbleStatus>();
        Stroke(ToolOf("FaceWash", 2), true, Pos(face[0].gameObject));
        EngineHost.Run(0.5f);
        // Face wash shows the first face bubble and marks the second for the shower head.
        Assert.Equal(new[] { StatusType.Show, StatusType.ShowerHead }, face.Select(b => b.type));
        Assert.True(p.GetBubbleStatus());
        shower = ToolOf("ShowerHead", 2);
        Stroke(shower, false, Pos(face[0].gameObject));
        Assert.False(p.GetBubbleStatus());
        // Clearing the face bubbles shows ZangLiang. Moving the held shower replaces it with the
        // water, and half a second after release the first bubble returns to Null.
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
        // A stroke from below up to the centre reveals a circle: 25 px right of centre is
        // revealed, but 40 px right and the top row stay clear.
        Stroke(ToolOf("EyeLiner", 1, true), true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Orig, Px(liner, 64, 64));
        Assert.Equal(Orig, Px(liner, 64 + 25, 64));
        Assert.Equal(Clear, Px(liner, 64 + 40, 64));
        Assert.Equal(Clear, Px(liner, 64, 127));

        Step(p.mLeftButton);
        var brow0 = MaskTextureType.BrowMaskTexture_0; var brow1 = MaskTextureType.BrowMaskTexture_1;
        GameObject brush = ToolOf("Brow", 2, true);
        ClickItem(ToolType_M.brow, 0);
        // Each brow choice paints its own mask. The remover then clears both brow masks while the
        // eyeliner mask keeps its art.
        Stroke(brush, true, new Vector3(0, -0.3f, 0), Vector3.zero);
        ClickItem(ToolType_M.brow, 1);
        Assert.Equal(brow1, p.mMaskTextureController.CurrentType);
        Stroke(brush, true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Orig, Px(brow0, 64, 64)); Assert.Equal(Orig, Px(brow1, 64, 64));
        Stroke(ToolOf("XieZhuangMian", 2, true), true, new Vector3(0, -0.3f, 0), Vector3.zero);
        Assert.Equal(Clear, Px(brow0, 64, 64)); Assert.Equal(Clear, Px(brow1, 64, 64));
        Assert.Equal(Orig, Px(liner, 64, 64));
        // A hundred brow choices overflow the brow depth band; the eyeliner still counts as drawn.
        for (int k = 0; k < 100; k++) ClickItem(ToolType_M.brow, k % 2);
        Assert.True(p.mMaskTextureController.GetYanXianDraw());

        var ctp = Mask(liner);
        ctp.enabled = true;
        // Paints red straight through the mask component instead of a tool: three held frames move
        // from y 0.1 to 0.05, then the button is released.
        ctp.SetColor(Red); ctp.IsOperation(true);
        foreach (var (y, held) in new[] { (0.1f, true), (0.1f, true), (0.05f, true), (0.05f, false) })
        {
            EngineHost.SetMouse(Screen(new Vector3(0, y, 0)), held); EngineHost.Frame();
        }
        // Points 48 px above centre, and 45 px to the right of that, are red.
        Assert.Equal(Red, Px(liner, 64, 64 + 48));
        Assert.Equal(Red, Px(liner, 64 + 45, 64 + 48));
        // Restoring the colour must leave the texture valid.
        ctp.RecoverColor();
        Assert.False(ctp.IsTextureInvalid());
        NoErrors();
    }

    [Fact]
    public void ItemLists_FilledFromTemplate_AdLocksFromModel_ClearedWhenTheMakeupSetIsDone_HiddenWithoutAd()
    {
        World.Fresh();
        // No ad is ready, so locked items should be hidden, not shown with a lock.
        AndroidActivity.AnswerFail = true;
        LaunchScene.Build();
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
        // The template child stays inactive; every real item is named after its index, as in
        // "MeiTong_2".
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
        // Ensures that at least one item in this list is really locked, so the loop above tests
        // hiding.
        Assert.True(flags[2]);

        // With today's makeup ad recorded, moving to the brow list shows every brow item unlocked
        // and clears its flags.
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
        // Holds the perfume on the character for two seconds, then releases it, which shows the
        // go-on button.
        Stroke(perfume, false, Vector3.zero);
        EngineHost.Run(2f);
        Release(perfume);
        Assert.True(UICamera.Click(p.mGoToMaskup));
        // Going from the salon to makeup requests the level-win ad. It keeps the same panel, with
        // the towel still on the hair.
        Assert.True(Called("openAd(level_win)"));
        EngineHost.Run(0.5f);
        Assert.True(p.mMakeup.activeSelf); Assert.False(p.mHairdressing.activeSelf);
        Assert.False(p.mGoToMaskup.activeSelf);
        Assert.True(p.mCharacter.GetComponentInChildren<DryController>().mTowelOnHair.activeSelf);

        Step(p.mLeftButton, 7);
        Assert.True(p.mGoToMaskup.activeSelf);
        Transform character = p.mCharacter;
        // Finishing makeup destroys the panel and opens the girl's dress-up. The character object
        // moves under Girl/Panel, its fill is set to 0.45, and its dress-up hair is shown.
        Assert.True(UICamera.Click(p.mGoToMaskup));
        EngineHost.Run(0.5f);
        Assert.True(p == null);
        Assert.Null(HairdressingController.Instance.mHairdressingPanel);
        Assert.Equal(PanelType.ChangesClothes_Gril, GameController.Instance.mCurrentPanelType);
        Assert.Equal("Panel", character.parent.name);
        Assert.Equal("Girl", character.parent.parent.name);
        Assert.Equal(0.45f, character.GetComponent<UISprite>().fillAmount, 3);
        Assert.True(character.GetComponentInChildren<DryController>().transform.Find("HuanZhuangHair").gameObject.activeSelf);
        NoErrors();
    }
}
