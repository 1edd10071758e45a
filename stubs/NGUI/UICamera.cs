// Stand-in for NGUI's event camera (outside code, not rebuilt): the camera used for UI positions, and
// the Click/Drag helpers the host and tests use instead of real touches.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void OnEnable() { Camera cam = GetComponent<Camera>(); if (cam != null) currentCamera = cam; }

    void OnDisable() { if (currentCamera != null && currentCamera.gameObject == gameObject) currentCamera = null; }

    public static Camera EventCamera()
    {
        if (currentCamera == null) currentCamera = Camera.main;
        return currentCamera;
    }

    public static Vector3 ScreenToWorldDelta(Vector2 screenDelta)
    {
        Camera cam = EventCamera();
        if (cam == null) return screenDelta;
        Vector3 d = cam.ScreenToWorldPoint(screenDelta) - cam.ScreenToWorldPoint(Vector3.zero);
        d.z = 0f;
        return d;
    }

    public static bool CanReceive(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        BoxCollider box = go.GetComponent<BoxCollider>();
        return box == null || box.enabled;
    }

    static Vector3 ScreenOf(Vector3 world)
    {
        Camera cam = EventCamera();
        Vector3 p = cam != null ? cam.WorldToScreenPoint(world) : world;
        p.z = 0f;
        return p;
    }

    // The pointer moves at the start of the next frame, so one frame runs before the messages go out.
    static void Point(Vector3 screen, bool held)
    {
        EngineHost.SetMouse(screen, held);
        EngineHost.Frame();
    }

    static void Send(GameObject go, string message, object value = null)
    {
        if (go != null) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    // Points at the object (one frame), then sends OnPress(true), OnPress(false) and OnClick.
    public static bool Click(GameObject go)
    {
        if (!CanReceive(go)) return false;
        Point(ScreenOf(go.transform.position), Input.GetMouseButton(0));
        if (!CanReceive(go)) return false;
        Send(go, "OnPress", true);
        Send(go, "OnPress", false);
        Send(go, "OnClick");
        return true;
    }

    // Press on the object, OnDragStart, then one frame per step each with OnDrag(screen delta), a frame
    // and a hold of holdSeconds resting at the end, then release with OnDragEnd and OnPress(false).
    // A UIDragDropItem follows the pointer.
    public static void Drag(GameObject go, Vector3 toWorldPosition, int steps = 5, float holdSeconds = 0)
    {
        if (!CanReceive(go)) return;
        UIDragDropItem[] items = go.GetComponents<UIDragDropItem>();
        if (items.Length > 0 && System.Array.TrueForAll(items, i => !i.enabled)) return;
        if (steps < 1) steps = 1;
        Vector3 start = ScreenOf(go.transform.position), end = ScreenOf(toWorldPosition), last = start;
        Point(start, true);
        Send(go, "OnPress", true);
        Send(go, "OnDragStart");
        for (int i = 1; i <= steps && go != null; i++)
        {
            Vector3 next = start + (end - start) * ((float)i / steps);
            Point(next, true);
            Send(go, "OnDrag", (Vector2)(next - last));
            last = next;
        }
        EngineHost.Frame();
        if (holdSeconds > 0) EngineHost.Run(holdSeconds);
        Point(last, false);
        Send(go, "OnDragEnd");
        Send(go, "OnPress", false);
    }
}
