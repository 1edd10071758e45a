// Stand-in for NGUI's drag-and-drop item (outside code, not rebuilt): follows the drag and reports
// start, move and release to its subclasses.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    protected Transform mParent;
    protected bool mDragging;

    protected virtual void OnDragStart()
    {
        mDragging = true;
        mParent = transform.parent;
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging) OnDragDropMove(delta);
    }

    protected virtual void OnDragEnd()
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(FindSurface());
    }

    protected virtual void OnDragDropStart() { }

    protected virtual void OnDragDropMove(Vector2 delta) { transform.position += UICamera.ScreenToWorldDelta(delta); }

    // Default drop: back under the parent it had when the drag began, staying where it was dropped.
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mParent != null && transform.parent != mParent) transform.parent = mParent;
    }

    // The topmost (last found) other object that can take a click and whose box holds the item's position.
    protected GameObject FindSurface()
    {
        GameObject best = null;
        Vector3 p = transform.position;
        foreach (GameObject root in EngineHost.RootObjects) Search(root.transform, p, ref best);
        return best;
    }

    void Search(Transform t, Vector3 p, ref GameObject best)
    {
        if (t == transform || !t.gameObject.activeInHierarchy) return;
        BoxCollider box = t.GetComponent<BoxCollider>();
        if (box != null && box.enabled)
        {
            Vector3 local = t.InverseTransformPoint(p) - box.center, half = box.size * 0.5f;
            if (Mathf.Abs(local.x) <= half.x && Mathf.Abs(local.y) <= half.y) best = t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++) Search(t.GetChild(i), p, ref best);
    }
}
