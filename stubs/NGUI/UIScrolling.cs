// Stand-in for NGUI's layout and scrolling parts (outside code, not rebuilt): grid layout, scroll views,
// centring on a child, spring movement and wrap content.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    bool mReposition;

    public bool repositionNow { get { return mReposition; } set { mReposition = value; } }

    void Start() { Reposition(); }

    void Update() { if (mReposition) Reposition(); }

    // Active children in sibling order, in one row from the grid's origin.
    public void Reposition()
    {
        mReposition = false;
        int slot = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            // Lays out one row only; NGUI's grid also honours its arrangement, cell height and
            // items-per-line settings.
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(slot++ * cellWidth, 0f, t.localPosition.z);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    UIPanel mPanel;
    Vector3 mStartPosition;
    Vector2 mStartClip;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    void Awake()
    {
        mStartPosition = transform.localPosition;
        mStartClip = panel != null ? panel.clipOffset : Vector2.zero;
    }

    // The content moves sideways only.
    public Vector3 Restrict(Vector3 v)
    {
        // Movement is fixed to sideways here; NGUI's scroll view takes the axes from its movement
        // setting.
        v.y = 0f;
        v.z = 0f;
        return v;
    }

    // Moves the content (the panel) by a local offset; the clip window moves the other way.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector3 s = transform.localScale;
        if (panel != null) panel.clipOffset -= new Vector2(s.x != 0f ? relative.x / s.x : 0f, s.y != 0f ? relative.y / s.y : 0f);
    }

    public void Drag(Vector2 screenDelta)
    {
        Transform parent = transform.parent;
        Vector3 world = UICamera.ScreenToWorldDelta(screenDelta);
        Vector3 local = parent != null ? parent.InverseTransformPoint(transform.position + world) - parent.InverseTransformPoint(transform.position) : world;
        // The move is applied at once, with no momentum or bounds limit as in NGUI's scroll view.
        MoveRelative(Restrict(local));
    }

    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        transform.localPosition = mStartPosition;
        if (panel != null) panel.clipOffset = mStartClip;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        if (scrollView != null) scrollView.Drag(delta);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [System.NonSerialized] public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    // Moves the scroll view above so the target sits at the centre of its clip window, then reports it.
    public void CenterOn(Transform target)
    {
        if (target == null) return;
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(transform);
        if (view != null)
        {
            Vector3 local = view.transform.InverseTransformPoint(target.position);
            Vector2 clip = view.panel != null ? view.panel.clipOffset : Vector2.zero;
            Vector3 scale = view.transform.localScale;
            Vector3 offset = new Vector3((local.x - clip.x) * scale.x, (local.y - clip.y) * scale.y, 0f);
            SpringPanel spring = view.GetComponent<SpringPanel>();
            if (spring != null) spring.enabled = false;
            // Jumps straight there; NGUI's centring starts a SpringPanel toward the spot instead.
            view.MoveRelative(view.Restrict(offset * -1f));
        }
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = before + (target - before) * (1f - Mathf.Exp(-strength * Time.deltaTime));
        if (Vector3.Distance(after, target) < 0.5f) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;

    // Lines the active children up in one row, itemSize apart.
    public virtual void Start()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            // Lays out once only; NGUI's wrap content keeps recycling children while the view
            // scrolls.
            t.localPosition = new Vector3(n * itemSize, 0f, t.localPosition.z);
            n++;
        }
    }
}
