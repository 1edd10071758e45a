/*
 * Drags a makeup prop over the face. While it is dragged, the prop is reparented to the
 * hairdressing panel's drag layer, published in CurrentDragGo for the painting code, and the
 * character's eyes are closed. On release it snaps back to its old parent and position, and the
 * eyes open again.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 物品的拖拽
/// 绑定到要拖拽的物品上面
/// </summary>
public class GamePropsDrag : UIDragDropItem
{
    public Vector3 startMarker;
    private Transform parent;
    /// <summary>
    /// Set only between drag start and drag end; ChangeTexturePixel reads it to paint at the prop's
    /// tip.
    /// </summary>
    public static GameObject CurrentDragGo;
    private bool isEnd;
    protected override void OnDragStart()
    {
        startMarker = transform.localPosition;
        parent = transform.parent;
        CurrentDragGo = gameObject;
        transform.parent = Singleton<Game.Hairdressing.HairdressingController>.Instance.mHairdressingPanel.mDragItemParent;
        base.OnDragStart();
        CloseEyes();
    }
    protected virtual void CloseEyes()
    {
        Singleton<Game.Hairdressing.HairdressingController>.Instance.mHairdressingPanel.CloseEyes(true);
    }
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        transform.parent = parent;
        transform.localPosition = startMarker;
        // Turning the object off and on again re-runs OnDisable and OnEnable on the prop's
        // components.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        CurrentDragGo = null;
        OpenEyes();
    }

    protected virtual void OpenEyes()
    {
        Singleton<Game.Hairdressing.HairdressingController>.Instance.mHairdressingPanel.CloseEyes(false);
    }
}
