// The start: the mode screens the game loads from Resources (prefabs of the engine's scenes, not in the
// repository), each built once from what its scripts look up, with blank placeholder art.
using System;
using System.Linq;
using Game;
using Game.ChangesClothes;
using Game.Common;
using Game.Hairdressing;
using Game.Makeup;
using Game.Wedding;
using SOLMEREN.Common.View;
using Spine.Unity;
using UnityEngine;

public static partial class LaunchScene
{
    /// The colour of the blank placeholder art under the makeup masks.
    public static readonly Color MaskArt = new Color(0.2f, 0.4f, 0.6f, 1f);

    // Salon tool slots in ToolType order, makeup tool slots in ToolType_M order.
    static readonly string[][] SalonTools = { new[] { "Shampoo", "ShowerHead" }, new[] { "HairDryer", "Towel" }, new[] { "FaceWash", "ShowerHead" },
        new[] { "PimplePin", "Ointment" }, new[] { "FacialMask", "ShowerHead" }, new[] { "EyebrowRazor" }, new[] { "FruitEyePatch", "FruitEyePatch" }, new[] { "Perfume" } };
    /// <summary>
    /// The first slot has no tools; it gets a plain button in BuildHairdressing instead. The two
    /// trailing Lipstick slots are told apart only by the mask Type set on each later. Each tool
    /// name here and in SalonTools must be the simple name of a script type in the game assembly,
    /// because Tool looks the type up by that name.
    /// </summary>
    static readonly string[][] MakeupTools = { new string[0], new[] { "EyeLiner" }, new[] { "Brow", "XieZhuangMian" }, new[] { "Eyelash" },
        new[] { "EyeShadow" }, new[] { "Blusher" }, new[] { "Lipstick" }, new[] { "Lipstick" } };
    /// <summary>
    /// Each pair gives one item template under YiChu: a group named after the kind, holding a
    /// hidden "Item" with that script attached.
    /// </summary>
    static readonly (ToolType_M kind, Type script)[] MakeupLists = { (ToolType_M.MeiTong, typeof(MeiTongItem)), (ToolType_M.YanYing, typeof(EyeLinerItem)),
        (ToolType_M.brow, typeof(BrowItem)), (ToolType_M.eyelash, typeof(EyelashItm)), (ToolType_M.eye_shadow, typeof(EyeShadowItem)), (ToolType_M.blusher, typeof(BlusherItem)) };
    /// <summary>
    /// Set as the cat skeleton's AnimationName with looping on, so the cat starts in this
    /// animation.
    /// </summary>
    const string PetIdle = "daijihuxidoueryaowei";

    /// <summary>
    /// Called once from Build, before any scene root is activated. This way every mode prefab is
    /// registered before a panel's script can run.
    /// </summary>
    static void RegisterModeScreens()
    {
        BuildHairdressing();
        BuildChangesClothes();
        BuildPhotograph();
        BuildWedding();
        BuildPet();
    }

    /// <summary>
    /// Make already zeroes the position; this sets it again with z = 0 and returns the same object,
    /// so placement chains inside other calls.
    /// </summary>
    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A sprite plus a BoxCollider. Program.Click only clicks objects that have a BoxCollider (or a
    /// UI Button).
    /// </summary>
    static GameObject Button(string name, Transform parent)
    {
        return Make(name, parent, typeof(UISprite), typeof(BoxCollider));
    }

    /// <summary>
    /// Deactivates the object and returns it, so the result can be stored in a field or passed on
    /// in the same expression.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // The salon and makeup screen. The root is kept inactive: the controller shows it once it is under UI Root.
    static void BuildHairdressing()
    {
        GameObject root = NewRoot("HairdressingPanel");
        // The root is registered first and filled in afterwards. All children and scripts below
        // are added to this same object.
        EngineHost.RegisterResource("Hairdressing/HairdressingPanel", root);
        var p = root.AddComponent<HairdressingPanel>();
        Transform r = root.transform;
        // The character sprite carries a TweenPosition; hair, eyes, brow, pimples and face overlay
        // all hang under it.
        Transform ch = Make("Character", r, typeof(UISprite), typeof(TweenPosition)).transform;
        p.mCharacter = ch;
        var hair = Make("Hair", ch, typeof(UISprite), typeof(DryController)).GetComponent<DryController>();
        hair.mBubbleParent = Make("Bubbles", hair.transform);
        // Three hair bubbles: i = 0, 1, 2 gives x = -0.3, 0, 0.3, all at y = 0.5.
        for (int i = 0; i < 3; i++)
        {
            Bubble(hair.mBubbleParent.transform, i, -0.3f + 0.3f * i, 0.5f);
        }
        hair.mDryRun = Make("DryRun", hair.transform);
        hair.mDryRunEnd = Make("DryRunEnd", hair.transform);
        hair.mTowelOnHair = Make("TowelOnHair", hair.transform);
        // The water-run sequence starts hidden; the dry-run objects beside it stay active.
        hair.mWaterRun = Hidden(Make("WaterRun", hair.transform, typeof(UISprite), typeof(PlaySequenceFrame)));
        Hidden(Make("HuanZhuangHair", hair.transform));
        var eyes = Make("Eyes", ch, typeof(EyeController)).GetComponent<EyeController>();
        eyes.mMeiTong = Make("MeiTong", eyes.transform, typeof(UISprite)).GetComponent<UISprite>();
        eyes.mJieMao = Make("JieMao", eyes.transform, typeof(UISprite)).GetComponent<UISprite>();
        eyes.FxArray = new[] { Make("Fx", eyes.transform) };
        eyes.MeiMaoFx = Make("MeiMaoFx", eyes.transform);
        eyes.lipstickFx = Make("LipstickFx", eyes.transform);
        eyes.blusherFx = new[] { Make("BlusherFx", eyes.transform) };
        // Two markers at x = ±0.15, y = 0.2 under the eyes; no field here holds them.
        At(Make("Lift", eyes.transform), -0.15f, 0.2f);
        At(Make("Right", eyes.transform), 0.15f, 0.2f);
        var brow = Make("Brow", ch, typeof(BrowController)).GetComponent<BrowController>();
        brow.RedundantBrowParent = Make("Redundant", brow.transform).transform;
        At(Make("RedundantBrow", brow.RedundantBrowParent, typeof(UISprite), typeof(RedundantBrow)), 0, 0.3f);
        // Builds a "Pimples" holder with a PimpleController and one "Pimple" under it. Stage1
        // starts visible and Stage2 hidden.
        var pimple = Make("Pimple", Make("Pimples", ch, typeof(PimpleController)).transform, typeof(Pimple)).GetComponent<Pimple>();
        Make("Stage1", pimple.transform, typeof(UISprite));
        Hidden(Make("Stage2", pimple.transform, typeof(UISprite)));
        p.mZangLiang = Make("ZangLian", ch, typeof(UISprite));
        Hidden(Make("CloseEyes", ch));
        p.mFaceWashBubbleParent = Make("FaceBubbles", r).transform;
        // Face bubbles wait in the ShowerHead state: face wash may raise them, the panel's hide and rinse pass them by.
        for (int i = 0; i < 2; i++)
        {
            // i = 0 gives x = -0.2 and i = 1 gives x = 0.2, both at y = 0.
            Bubble(p.mFaceWashBubbleParent, i, -0.2f + 0.4f * i, 0f).GetComponent<BubbleStatus>().type = StatusType.ShowerHead;
        }
        p.mWater = Hidden(Make("Water", r));
        p.mSetPanel = Button("SetButton", r);
        p.mHomeButton = Button("HomeButton", r);
        p.mLeftButton = Button("LeftButton", r);
        p.mRightButton = Button("RightButton", r);
        p.mGoToMaskup = Button("GoToButton", r);
        p.mDragItemParent = Make("DragLayer", r).transform;
        p.mEyelash = Make("Eyelash", r, typeof(UISprite)).GetComponent<UISprite>();
        p.mLipstick = Make("Lipstick", r, typeof(UISprite)).GetComponent<UISprite>();
        p.YanXianKuang = Make("YanXianKuang", r);
        p.YanYingKuang = Make("YanYingKuang", r);
        p.SaiHongKuang = Make("SaiHongKuang", r);

        // The salon and makeup tool bars sit at the same spot, y = -0.75. Each holds a carousel
        // and an eight-dot indicator.
        p.mHairdressing = At(Make("Hairdressing", r), 0, -0.75f);
        // Salon slots are named "Tool0" to "Tool7". Makeup slots are named after the ToolType_M
        // value of their index.
        p.mToolParent = Carousel("Tools", p.mHairdressing.transform, SalonTools, i => "Tool" + i);
        p.mDianParent = Dots("Dots", p.mHairdressing.transform);
        p.mMakeup = At(Make("Makeup", r), 0, -0.75f);
        p.mToolParent_M = Carousel("Tools_M", p.mMakeup.transform, MakeupTools, i => ((ToolType_M)i).ToString());
        p.mDianParent_M = Dots("Dots_M", p.mMakeup.transform);
        // GetChild((int)kind) assumes slot i is the ToolType_M value i. This holds because
        // Carousel adds only slot children, in array order, and this works if the enum values run
        // 0 to 7.
        Button("Button", p.mToolParent_M.GetChild((int)ToolType_M.MeiTong));
        // Passing true also finds an inactive Lipstick. The two lipstick slots get different mask
        // textures here.
        p.mToolParent_M.GetChild((int)ToolType_M.lipstick_1).GetComponentInChildren<Lipstick>(true).Type = MaskTextureType.LipstickMaskTexture_0;
        p.mToolParent_M.GetChild((int)ToolType_M.lipstick_2).GetComponentInChildren<Lipstick>(true).Type = MaskTextureType.LipstickMaskTexture_1;
        p.mYiChu = Make("YiChu", p.mMakeup.transform, typeof(TweenPosition));
        Make("ScrollView", p.mYiChu.transform, typeof(UIPanel), typeof(UIScrollView));
        foreach (var (kind, script) in MakeupLists)
        {
            // The item button sits under its kind's UIGrid, not under ScrollView. It is
            // deactivated so it serves only as a template.
            GameObject item = Button("Item", Make(kind.ToString(), p.mYiChu.transform, typeof(UIGrid), typeof(TweenPosition)).transform);
            item.AddComponent(script);
            Make("DiKuang", item.transform, typeof(UISprite));
            Hidden(Make("AdLock", item.transform, typeof(UISprite), typeof(AdLock)));
            item.SetActive(false);
        }

        // One pixel of a 128-pixel mask is one screen pixel: the mask layer is scaled to the camera (size 1 over 1920 px).
        p.mMaskTextureController = Make("Masks", r, typeof(MaskTextureController)).GetComponent<MaskTextureController>();
        // A camera of size 1 makes one world unit 960 px (half of 1920). At 1/960 scale, the
        // 128-px mask spans 128/960 ≈ 0.133 units.
        p.mMaskTextureController.transform.localScale = Vector3.one / 960f;
        // This one texture object is given to every mask below.
        var art = new Texture2D(128, 128);
        // 128 × 128 = 16384 pixels, all set to MaskArt.
        art.SetPixels(Enumerable.Repeat(MaskArt, 128 * 128).ToArray());
        // One 128 × 128 UITexture child per MaskTextureType except None. Each is named after its
        // value, and its ChangeTexturePixel.Type is set to that same value.
        foreach (MaskTextureType m in Enum.GetValues(typeof(MaskTextureType)))
        {
            if (m == MaskTextureType.None)
            {
                continue;
            }
            var ui = Make(m.ToString(), p.mMaskTextureController.transform, typeof(UITexture), typeof(ChangeTexturePixel)).GetComponent<UITexture>();
            ui.width = 128;
            ui.height = 128;
            ui.mainTexture = art;
            ui.GetComponent<ChangeTexturePixel>().Type = m;
        }
    }

    /// <summary>
    /// The bubble starts at zero scale, with TweenScale growing it from zero. Every tweener on it
    /// (scale, alpha, position) gets 0.3 s and starts disabled, so nothing moves until the game
    /// enables it.
    /// </summary>
    static GameObject Bubble(Transform parent, int index, float x, float y)
    {
        GameObject b = At(Make("Bubble" + index, parent, typeof(UISprite), typeof(BubbleStatus), typeof(TweenScale), typeof(TweenAlpha), typeof(TweenPosition)), x, y);
        b.transform.localScale = Vector3.zero;
        b.GetComponent<TweenScale>().from = Vector3.zero;
        foreach (UITweener t in b.GetComponents<UITweener>())
        {
            t.duration = 0.3f;
            t.enabled = false;
        }
        return b;
    }

    // A centring carousel with one slot per entry, each slot holding its tools side by side.
    static Transform Carousel(string name, Transform parent, string[][] slots, Func<int, string> slotName)
    {
        // Slots are the carousel's only direct children; UICenterOnChild centres on one of them.
        Transform carousel = Make(name, parent, typeof(UICenterOnChild)).transform;
        for (int i = 0; i < slots.Length; i++)
        {
            Transform slot = Make(slotName(i), carousel).transform;
            for (int k = 0; k < slots[i].Length; k++)
            {
                // Tools are spaced 0.4 apart from x = -0.2. A one-tool slot puts its tool at -0.2;
                // a two-tool slot puts them at -0.2 and 0.2.
                Tool(slot, slots[i][k], -0.2f + 0.4f * k);
            }
        }
        return carousel;
    }

    static Transform Dots(string name, Transform parent)
    {
        Transform dots = Make(name, parent).transform;
        // Always eight dots, the same count as the eight entries of SalonTools and of MakeupTools.
        // Each Dot holds one "Sprite_2" child.
        for (int i = 0; i < 8; i++)
        {
            Make("Sprite_2", Make("Dot" + i, dots).transform);
        }
        return dots;
    }

    static void Tool(Transform slot, string name, float x)
    {
        // Searches every type in the game assembly by simple name. First throws if no type
        // matches; if two types share the name, the first in GetTypes order is used.
        Type type = typeof(HairdressingPanel).Assembly.GetTypes().First(t => t.Name == name);
        GameObject go = At(Make(name, slot, typeof(UISprite), typeof(BoxCollider), type), x, 0);
        Make("Tip", go.transform);
        // GetField("Fx") finds only a public field named Fx. The ?. skips tool scripts that have
        // no such field.
        type.GetField("Fx")?.SetValue(go.GetComponent(type), Make("Fx", go.transform));
        Perfume perfume = go.GetComponent<Perfume>();
        if (perfume != null)
        {
            // Perfume gets three effect children in FxArray and a fourth, "Fx3", as fx.
            perfume.FxArray = new[] { Make("Fx0", go.transform), Make("Fx1", go.transform), Make("Fx2", go.transform) };
            perfume.fx = Make("Fx3", go.transform);
        }
    }

    // The dress-up screen: category tabs, an item grid per category, the bride and groom with a part per category.
    static void BuildChangesClothes()
    {
        // Script has already made a direct child for each public GameObject or Component field.
        // The lines below move those children into the screen's layout.
        var c = Script<ChangesClothesPanel>(Asset("ChangesClothes/ChangesClothesPanel"));
        Make("Bg", c.transform, typeof(UISprite));
        c.mClothesTypeGrid.transform.parent = Make("Types", c.transform, typeof(UIPanel), typeof(UIScrollView)).transform;
        c.mClothesTypeGrid.gameObject.AddComponent<UICenterOnChild>();
        c.mClothesTypeGrid.gameObject.AddComponent<UIWrapContent>();
        // The clothes-type button becomes a hidden template inside the type grid; the dot item is
        // handled the same way below.
        c.mClothesItem.transform.parent = c.mClothesTypeGrid.transform;
        c.mClothesItem.SetActive(false);
        c.mDianParent.transform.parent = Make("Dots", c.transform).transform;
        c.mDianItem.transform.parent = c.mDianParent.transform;
        Make("Dian2", c.mDianItem.transform);
        c.mDianItem.SetActive(false);
        c.mItemParent.gameObject.AddComponent<UIPanel>();
        c.mItemParent.gameObject.AddComponent<UIScrollView>();
        // The category grids built below go under this holder, which starts hidden.
        c.mGridParent.gameObject.SetActive(false);
        c.HideGo.Add(Make("Hide", c.transform));
        c.mGoToButton.SetActive(false);
        FigureContrller f = c.mFigureContrller;
        f.girl = Make("Girl", f.transform);
        f.body = Make("Body", f.transform);
        // The girl's three parts carry UIPanels. The body gets parts with the same names in a
        // different order and without panels.
        foreach (string n in new[] { "StartHair", "StartClothing", "Panel" })
        {
            Make(n, f.girl.transform, typeof(UIPanel));
        }
        foreach (string n in new[] { "StartClothing", "Panel", "StartHair" })
        {
            Make(n, f.body.transform);
        }
        // Reads the ChangesClothesModel singleton while prefabs are registered. Each category gets
        // a grid with one hidden Item template and a figure part with one numbered sprite per
        // item.
        foreach (var kv in ChangesClothesModel.Instance.ClothesItemNumDic)
        {
            GameObject grid = Make(kv.Key.ToString(), c.mGridParent, typeof(UIGrid), typeof(TweenPosition));
            GameObject item = Button("Item", grid.transform);
            item.AddComponent<ClothesItem>();
            Make("DiKuang", item.transform, typeof(UISprite));
            Hidden(Make("AdLock", item.transform, typeof(AdLock)));
            item.SetActive(false);
            // Enum order picks the figure: categories before FaXingBody go on the girl, FaXingBody
            // and later go on the body.
            GameObject part = Make(kv.Key.ToString(), (kv.Key < ClothesType.FaXingBody ? f.girl : f.body).transform, typeof(UIPanel));
            // A count of 3 gives sprites "0", "1" and "2"; a count of 0 leaves the part empty.
            for (int i = 0; i < kv.Value; i++)
            {
                Make(i.ToString(), part.transform, typeof(UISprite));
            }
        }
    }

    static void BuildPhotograph()
    {
        // The photo texture holder gets a UITexture and starts hidden.
        var p = Script<PhotograpPanel>(Asset("Photograph/PhotographPanel"));
        p.mTexturePanel.AddComponent<UITexture>();
        p.mTexturePanel.SetActive(false);
    }

    static void BuildWedding()
    {
        var w = Script<WeddingPanel>(Asset("Wedding/WeddingPanel"));
        foreach (UISprite s in new[] { w.mArch, w.mColumn, w.mCarpet })
        {
            Button("Button", s.transform);
        }
        // Transform.Find returns the "Button" just made under the carpet, so the Ad sprite lands
        // on it.
        Make("Ad", w.mCarpet.transform.Find("Button"), typeof(UISprite));
        // Girl and boy each get a hidden "Start" sprite.
        Hidden(Make("Start", w.mGirl.transform, typeof(UISprite)));
        Hidden(Make("Start", w.mBoy.transform, typeof(UISprite)));
    }

    // The pet room: tabs and grids named after PetItemType, each item in its own slot (items snap back to their slot);
    // the cat with its mouth, effect, bubbles and toy target, idle as its art starts.
    static void BuildPet()
    {
        GameObject root = Asset("Pet/PetPanel");
        // Added with AddComponent, not Script, so no field children are made automatically; each
        // field is set by hand below.
        var panel = root.AddComponent<PetPanel>();
        panel.mHomeButton = Button("mHomeButton", root.transform);
        panel.mGotoButton = Button("mGotoButton", root.transform);
        panel.mItemTypeButton = Make("mItemTypeButton", root.transform).transform;
        // The grid holder sits at y = -0.6. Its first child, "GameObject", comes before the
        // category grids.
        panel.mGridParent = At(Make("mGridParent", root.transform), 0, -0.6f).transform;
        Make("GameObject", panel.mGridParent);
        // One tab button and one grid per PetItemType name. Only the Feed grid gets a UIGrid. The
        // Find calls below need the names Feed, Clean, DressUp and Play among them.
        foreach (string type in Enum.GetNames(typeof(PetItemType)))
        {
            Button(type, panel.mItemTypeButton);
            GameObject grid = Make(type, panel.mGridParent);
            if (type == "Feed")
            {
                grid.AddComponent<UIGrid>();
            }
        }

        // The cat gets a looping Spine skeleton, a mouth point at (0.2, 0.3), a hidden effect, and
        // two bubbles.
        var mao = Make("Mao", root.transform, typeof(MaoController)).GetComponent<MaoController>();
        panel.mMaoController = mao;
        mao.mao = Make("Spine", mao.transform, typeof(SkeletonAnimation)).GetComponent<SkeletonAnimation>();
        mao.mao.AnimationName = PetIdle;
        mao.mao.loop = true;
        mao.mZui = At(Make("mZui", mao.transform), 0.2f, 0.3f).transform;
        mao.fxAiXin = Hidden(Make("Fx", mao.transform));
        mao.mBubbleParent = Make("mBubbleParent", mao.transform);
        for (int i = 0; i < 2; i++)
        {
            // i = 0 gives x = -0.3 and i = 1 gives x = 0.1, both at y = 0.2. Each starts at zero
            // scale; its position tween takes 0.5 s and its scale tween grows from zero.
            GameObject b = At(Make("Bubble" + i, mao.mBubbleParent.transform, typeof(UISprite), typeof(BubbleStatus)), -0.3f + 0.4f * i, 0.2f);
            b.transform.localScale = Vector3.zero;
            Tween<TweenAlpha>(b);
            Tween<TweenPosition>(b, t => t.duration = 0.5f);
            Tween<TweenScale>(b, t => t.from = Vector3.zero);
        }

        Transform feed = panel.mGridParent.Find("Feed");
        // Food and cake each fade toward alpha 0 when their tween runs. Only the cake gets an Ad
        // lock, tagged as a Feed item.
        Tween<TweenAlpha>(PetItem<FeedItem>(feed, "Food", 0).gameObject, t => t.to = 0);
        var cake = PetItem<FeedItem>(feed, "Cake", 0);
        Tween<TweenAlpha>(cake.gameObject, t => t.to = 0);
        Make("Ad", cake.transform, typeof(UISprite), typeof(AdLock), typeof(PetClickAd)).GetComponent<PetClickAd>().type = PetItemType.Feed;

        Transform clean = panel.mGridParent.Find("Clean");
        // The clean tools sit in their own slots at x = -0.4, 0.3, -0.3 and 0. Shampoo, shower and
        // dryer each get a hidden Fx; the shower also gets a Water child at (0, 0.1).
        var shampoo = PetItem<PetShampoo>(clean, "Shampoo", -0.4f);
        shampoo.Fx = Hidden(Make("Fx", shampoo.transform));
        PetItem<PetShuaZi>(clean, "Brush", 0.3f);
        var shower = PetItem<PetShowerHead>(clean, "Shower", -0.3f);
        At(Make("Water", shower.transform), 0, 0.1f);
        shower.Fx = Hidden(Make("Fx", shower.transform));
        var dryer = PetItem<PetHairDryer>(clean, "Dryer", 0);
        dryer.Fx = Hidden(Make("Fx", dryer.transform));

        PetItem<DressUpItem>(panel.mGridParent.Find("DressUp"), "Hat", 0).GetComponent<UISprite>().spriteName = "hat";
        var toy = PetItem<PetPlayItem>(panel.mGridParent.Find("Play"), "Ball", 0);
        Tween<TweenPosition>(toy.gameObject);
        // The ball's parent, its slot, is recorded as mParent. Its target, mTarget, is a child of
        // the cat at (-0.2, 0.5).
        toy.mParent = toy.transform.parent;
        toy.mTarget = At(Make("mTarget", mao.transform), -0.2f, 0.5f).transform;
    }

    /// <summary>
    /// Makes a slot "Slot"+name at x and puts the item at the slot's origin. The item has a sprite,
    /// a BoxCollider (so Program can drag it) and T, and T is returned.
    /// </summary>
    static T PetItem<T>(Transform grid, string name, float x) where T : Component
    {
        Transform slot = At(Make("Slot" + name, grid), x, 0).transform;
        return Make(name, slot, typeof(UISprite), typeof(BoxCollider), typeof(T)).GetComponent<T>();
    }
}
