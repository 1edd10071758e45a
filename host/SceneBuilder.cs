// The start: builds the launch scene's objects as the engine would load them (the scene itself is
// not in the repository; its objects are made from what the scripts look up).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class LaunchScene
{
    /// <summary>
    /// The name of the UI root. UIRoot and Find locate it by this name.
    /// </summary>
    public const string RootName = "UI Root";
    /// <summary>
    /// The order panels are built under UI Root and listed by ActivePanels.
    /// </summary>
    public static readonly string[] Panels = { "MainPanel", "GameStart", "SetPanel", "SingInPanel", "DrawCardPanel",
        "UnLockAllAdPanel", "UnLockAllPanel", "UnLockMaskupPanel", "ToolTipBox", "NoviceGuidePanel", "LoadingPanel" };
    /// <summary>
    /// Number of GameObject children Script makes for a list or array field with one of these
    /// names. Other list fields are left as the script sets them.
    /// </summary>
    static readonly Dictionary<string, int> ListLengths = new Dictionary<string, int>
        { ["rewardList"] = 9, ["NoviceGuideList"] = 30, ["ItemButtonArray"] = 5, ["mButtonArray"] = 3 };
    /// <summary>
    /// Field names (with trailing digits removed) that get a plain object instead of a clickable
    /// button.
    /// </summary>
    static readonly HashSet<string> NotClickable = new HashSet<string> { "signNode", "mDianJi", "mao", "rewardList", "NoviceGuideList" };
    /// <summary>
    /// Paths under MainPanel counted for the badge summary; "mWeddingButton/Ad" is the child
    /// BuildPanel adds.
    /// </summary>
    static readonly string[] AdBadges = { "mSignInBtn", "mDrawCardAd", "mBoyAd", "mGirlAd", "mMaskupAd", "mAllAd", "mWeddingButton/Ad" };

    /// Builds the scene into the current world (after EngineHost.Reset) and wakes it; returns "UI Root".
    /// Each tree is built inactive and woken whole, ADManager first (MainPanel.OnEnable reads it). The pop-up
    /// panels start active: their Start sets Instance and hides them. Guide steps and the loading cover start hidden.
    /// The tap-effect placeholders and the mode screens are registered as Resources.
    public static GameObject Build()
    {
        // Resources are registered first, so they exist before any root is activated below.
        RegisterPlaceholders();
        RegisterModeScreens();
        var roots = new List<GameObject>();
        roots.Add(Script<ADManager>(NewRoot("ADManager")).gameObject);
        roots.Add(Script<DelayedTask>(NewRoot("DelayedTask")).gameObject);
        var sound = Script<SoundManager>(NewRoot("SoundManager"));
        // A silent mono clip of 60 × 44100 = 2,646,000 samples at 44100 Hz, which is 60 s, looped.
        sound.BGM.clip = AudioClip.Create("BGM", 60 * 44100, 1, 44100, false);
        sound.BGM.loop = true;
        roots.Add(sound.gameObject);
        roots.Add(Script<QuitController>(NewRoot("QuitController")).gameObject);
        roots.Add(BuildIcons());

        // UI Root is added to the list last, so it is activated after every manager root.
        GameObject ui = NewRoot(RootName);
        Make("Camera", ui.transform, typeof(Camera), typeof(UICamera));
        Make("DianJiParent", ui.transform);
        foreach (string name in Panels)
        {
            BuildPanel(name, ui.transform);
        }
        roots.Add(ui);
        // Roots are activated in list order, each as a whole tree.
        foreach (GameObject go in roots)
        {
            go.SetActive(true);
        }
        return ui;
    }

    static void BuildPanel(string name, Transform parent)
    {
        // Every panel gets a UIPanel. A name without a case gets nothing more.
        GameObject go = Make(name, parent, typeof(UIPanel));
        switch (name)
        {
            case "GameStart":
                Script<GameStart>(go);
                break;
            case "MainPanel":
                var main = Script<MainPanel>(go);
                Make("Ad", main.mWeddingButton.transform, typeof(UISprite));
                Pulse(main.mHairdressingButton);
                break;
            case "SetPanel":
                var set = Script<SetPanel>(go);
                Make("On", set.MusicButton.transform, typeof(UISprite));
                Make("On", set.SoundButton.transform, typeof(UISprite));
                break;
            case "SingInPanel":
                var sign = Script<SingInPanel>(go);
                Make("Label", sign.mDrawCardButton.transform, typeof(UILabel));
                break;
            case "DrawCardPanel":
                var draw = Script<DrawCardPanel>(go);
                for (int i = 0; i < draw.rewardList.Count; i++)
                {
                    // The nine rewards sit on a circle of radius 200. i = 0 is at (0, 200); i = 1,
                    // at 40°, is at about (128.6, 153.2). Later ones continue clockwise.
                    float angle = i * 2 * Mathf.PI / draw.rewardList.Count;
                    draw.rewardList[i].transform.localPosition = new Vector3(200f * Mathf.Sin(angle), 200f * Mathf.Cos(angle), 0);
                }
                break;
            case "UnLockAllAdPanel":
                var all = Script<UnLockAllAdPanel>(go);
                Make("Label", all.mButtonPlay.transform, typeof(UILabel));
                Pulse(all.mButtonPlay);
                break;
            case "UnLockAllPanel":
                // Each of the five item buttons gets a Mao sprite and a Label.
                foreach (GameObject item in Script<UnLockAllPanel>(go).ItemButtonArray)
                {
                    Make("Mao", item.transform, typeof(UISprite));
                    Make("Label", item.transform, typeof(UILabel));
                }
                break;
            case "UnLockMaskupPanel":
                Script<UnLockMaskupPanel>(go);
                break;
            case "ToolTipBox":
                Script<ToolTipBox>(go);
                break;
            case "NoviceGuidePanel":
                BuildGuide(Script<NoviceGuidePanel>(go));
                break;
            case "LoadingPanel":
                var loading = Script<LoadingPanel>(go);
                loading.mTP.gameObject.AddComponent<UISprite>();
                loading.mTP.from = new Vector3(0, 2000f, 0);
                loading.mTP.to = Vector3.zero;
                loading.mTP.enabled = false;
                // The cover starts at its tween's from point (0, 2000), with the tween disabled
                // and the object hidden.
                loading.mTP.transform.localPosition = loading.mTP.from;
                loading.mTP.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// A disabled scale tween from 1 to 1.1 in x and y.
    /// </summary>
    static void Pulse(GameObject button)
    {
        Tween<TweenScale>(button, t =>
        {
            t.from = Vector3.one;
            t.to = new Vector3(1.1f, 1.1f, 1f);
        });
    }

    // Steps start hidden; sub-hints (GetChild(Index)) show the first; tweened hints carry two TweenPositions.
    static void BuildGuide(NoviceGuidePanel guide)
    {
        // Maps a step index to how many Hint children it gets. Steps not listed get none, because
        // TryGetValue leaves n at 0.
        var hints = new Dictionary<int, int> { [9] = 3, [10] = 2, [12] = 2, [17] = 2, [18] = 2, [19] = 2, [20] = 2, [22] = 3, [23] = 2, [26] = 2 };
        for (int step = 0; step < guide.NoviceGuideList.Count; step++)
        {
            GameObject s = guide.NoviceGuideList[step];
            s.SetActive(false);
            if (step == 6 || step == 7)
            {
                Make("DianJi", s.transform, typeof(UISprite));
            }
            if (step == 3 || step == 4 || step == 28)
            {
                TwoTweens(Make("Hand", s.transform, typeof(UISprite)));
            }
            int n;
            hints.TryGetValue(step, out n);
            for (int i = 0; i < n; i++)
            {
                GameObject h = Make("Hint" + i, s.transform, typeof(UISprite));
                if (step == 18 && i == 1)
                {
                    TwoTweens(h);
                }
                // Only Hint0 starts visible.
                h.SetActive(i == 0);
            }
        }
    }

    /// <summary>
    /// Two position tweens on one object: down by 100, then back to zero. Tween adds a new
    /// component on every call, so both are kept.
    /// </summary>
    static void TwoTweens(GameObject go)
    {
        Vector3 down = new Vector3(0, -100f, 0);
        Tween<TweenPosition>(go, t =>
        {
            t.from = Vector3.zero;
            t.to = down;
        });
        Tween<TweenPosition>(go, t =>
        {
            t.from = down;
            t.to = Vector3.zero;
        });
    }

    static GameObject BuildIcons()
    {
        GameObject go = NewRoot("IconManager");
        // bottomIcons gets Icon01 to Icon04 and topIcons gets Icon05 and Icon06, each with
        // RectTransform, Image and Button.
        foreach (var (group, first, count) in new[] { ("bottomIcons", 1, 4), ("topIcons", 5, 2) })
        {
            GameObject g = Make(group, go.transform, typeof(RectTransform));
            for (int i = first; i < first + count; i++)
            {
                Make("Icon0" + i, g.transform, typeof(RectTransform), typeof(Image), typeof(Button));
            }
        }
        Script<IconManager>(go);
        return go;
    }

    /// Blank stand-ins for the missing art: Resources "Common/DianJiGameObject" (tap effect) and "Common/DianJi" (claim marker).
    static void RegisterPlaceholders()
    {
        GameObject tap = Asset("Common/DianJiGameObject", typeof(SkeletonAnimation));
        // The tap effect's skeleton is linked to its DianJiGgameObject script.
        tap.AddComponent<DianJiGgameObject>().mSpine = tap.GetComponent<SkeletonAnimation>();
        GameObject mark = Asset("Common/DianJi", typeof(UISprite), typeof(DianJiSprite));
        // The claim marker gets a disabled position tween from y = 40 to y = 60.
        Tween<TweenPosition>(mark, t =>
        {
            t.from = new Vector3(0, 40f, 0);
            t.to = new Vector3(0, 60f, 0);
        });
    }

    // An active asset registered under the path, named after its last part; it wakes only as a copy.
    static GameObject Asset(string path, params Type[] components)
    {
        // "Common/DianJi" is named "DianJi"; a path without '/' keeps its whole text, because
        // LastIndexOf returns -1.
        GameObject go = NewRoot(path.Substring(path.LastIndexOf('/') + 1));
        EngineHost.RegisterResource(path, go);
        go.SetActive(true);
        foreach (Type t in components)
        {
            Add(go, t);
        }
        return go;
    }

    /// Adds the script and gives each public GameObject/Component/list field a child named after it.
    public static T Script<T>(GameObject owner) where T : MonoBehaviour
    {
        T script = owner.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields marked HideInInspector get no child and keep their value.
            if (f.IsDefined(typeof(HideInInspector)))
            {
                continue;
            }
            Type t = f.FieldType;
            int n;
            // A GameObject field, or any Component-derived field including Transform, gets a child
            // named after the field.
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                f.SetValue(script, Field(owner, f.Name, t));
            }
            else if (ListLengths.TryGetValue(f.Name, out n))
            {
                // A list length of 9 for "rewardList" gives children "rewardList0" to
                // "rewardList8".
                var items = Enumerable.Range(0, n).Select(i => (GameObject)Field(owner, f.Name + i, typeof(GameObject))).ToList();
                // An array field gets an array; any other list field gets the List<GameObject>
                // itself.
                f.SetValue(script, t.IsArray ? items.ToArray() : (object)items);
            }
        }
        return script;
    }

    static object Field(GameObject owner, string name, Type type)
    {
        if (type != typeof(GameObject))
        {
            // A Component field gets a new child carrying that component. For Transform, Add
            // returns the child's own Transform.
            return Add(Make(name, owner.transform), type);
        }
        // Trailing digits are removed, so "NoviceGuideList12" is checked as "NoviceGuideList".
        string kind = name.TrimEnd("0123456789".ToCharArray());
        if (NotClickable.Contains(kind))
        {
            return Make(name, owner.transform);
        }
        return Button(name, owner.transform);
    }

    static GameObject NewRoot(string name)
    {
        // Starts inactive, so no script on the tree runs until the root is activated.
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        // The child is placed at its parent's origin at unit scale.
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        foreach (Type t in components)
        {
            Add(go, t);
        }
        return go;
    }

    static Component Add(GameObject go, Type t)
    {
        // An existing component of that type is returned instead of a second one, which covers
        // Transform and repeated types.
        Component existing = go.GetComponent(t);
        if (existing != null)
        {
            return existing;
        }
        // Calls the generic AddComponent<T>() through reflection for a type known only at run
        // time.
        MethodInfo add = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t);
        return (Component)add.Invoke(go, null);
    }

    static T Tween<T>(GameObject go, Action<T> set = null) where T : UITweener
    {
        // Always adds a new tweener and disables it after set has run, so the tween waits for the
        // game to start it.
        T t = go.AddComponent<T>();
        if (set != null)
        {
            set(t);
        }
        t.enabled = false;
        return t;
    }

    public static GameObject UIRoot
    {
        get
        {
            // Null until Build has made the root.
            return EngineHost.RootObjects.FirstOrDefault(g => g.name == RootName);
        }
    }

    /// A path under UI Root ("GameStart/mStartButton"), else from a root object ("IconManager/topIcons/Icon05"); inactive too; null if missing.
    /// A part "name[N]" is the N-th child of that name (from 0), for the copies a screen makes of one item.
    public static GameObject Find(string path)
    {
        // Slashes are trimmed at both ends. The path is tried under UI Root first, so a match
        // there wins over a root object whose name equals the first part.
        string[] parts = path.Trim('/').Split('/');
        GameObject ui = UIRoot;
        Transform t = ui == null ? null : Walk(ui.transform, parts);
        if (t == null)
        {
            GameObject root = EngineHost.RootObjects.FirstOrDefault(g => g.name == parts[0]);
            t = root == null ? null : Walk(root.transform, parts.Skip(1));
        }
        return t == null ? null : t.gameObject;
    }

    static Transform Walk(Transform t, IEnumerable<string> parts)
    {
        foreach (string p in parts)
        {
            if (t == null)
            {
                return null;
            }
            string name = p;
            int skip = 0;
            // "Item[1]" sets skip to 1 and name to "Item". If the index does not parse, skip falls
            // back to 0 and the whole part, brackets included, is used as the name.
            int open = p.LastIndexOf('[');
            if (p.EndsWith("]") && open > 0 && int.TryParse(p.Substring(open + 1, p.Length - open - 2), out skip))
            {
                name = p.Substring(0, open);
            }
            Transform next = null;
            for (int i = 0; i < t.childCount && next == null; i++)
            {
                // skip is counted down only on a name match. With skip 1, the first "Item" is
                // passed over and the second is taken; a negative index never matches.
                if (t.GetChild(i).name == name && skip-- == 0)
                {
                    next = t.GetChild(i);
                }
            }
            t = next;
        }
        return t;
    }

    /// Active panels under UI Root, with what shows on them: guide steps, the loading cover, the menu's ad badges;
    /// then the open mode screens (copies of the Resources prefabs, "...(Clone)").
    public static List<string> ActivePanels()
    {
        var list = new List<string>();
        GameObject ui = UIRoot;
        if (ui == null)
        {
            return list;
        }
        foreach (string name in Panels)
        {
            GameObject p = Find(name);
            if (p == null || !p.activeInHierarchy)
            {
                continue;
            }
            switch (name)
            {
                case "LoadingPanel":
                    // The cover counts only while mTP itself is active.
                    if (Find("LoadingPanel/mTP").activeSelf)
                    {
                        list.Add("LoadingPanel(cover)");
                    }
                    break;
                case "NoviceGuidePanel":
                    // Lists the indices of active steps, such as "NoviceGuidePanel(step 3,9)".
                    var steps = Enumerable.Range(0, ListLengths["NoviceGuideList"]).Where(i => Find("NoviceGuidePanel/NoviceGuideList" + i).activeSelf);
                    list.Add("NoviceGuidePanel(step " + string.Join(",", steps) + ")");
                    break;
                case "MainPanel":
                    int on = AdBadges.Count(b => Find("MainPanel/" + b).activeSelf);
                    // With all seven badges on it reads "on", with none "off", otherwise a count
                    // such as "3/7".
                    string badges = on == AdBadges.Length ? "on" : on == 0 ? "off" : on + "/" + AdBadges.Length;
                    list.Add("MainPanel(ad badges " + badges + ")");
                    break;
                case "ToolTipBox":
                    list.Add("ToolTipBox(\"" + p.GetComponent<ToolTipBox>().tips.text + "\")");
                    break;
                default:
                    list.Add(name);
                    break;
            }
        }
        // Only direct active children of UI Root whose names end in the "(Clone)" suffix Unity
        // gives instantiated copies.
        for (int i = 0; i < ui.transform.childCount; i++)
        {
            GameObject screen = ui.transform.GetChild(i).gameObject;
            if (screen.activeSelf && screen.name.EndsWith("(Clone)"))
            {
                list.Add(screen.name);
            }
        }
        return list;
    }
}
