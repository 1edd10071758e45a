// Stand-in for NGUI's helper functions (outside code, not rebuilt).
using UnityEngine;

public static class NGUITools
{
    // Detaches a game object at once, so its old parent no longer counts it while the destroy is pending.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}
