/*
 * Handles dragging the shampoo: Fx is shown only while dragging, and the item snaps back to its
 * local origin on release. While GetLevelSturt(18) is true, drag start cancels the pending guide
 * repeat, shifts the hint tween's start point and hides the hint. Drag end shows the hint again
 * through ShowGuideHint, which reschedules itself every 4 seconds. The task id lives in
 * NoviceGuidePanel.Instance.id and is shared with the shower head and brush, so any of the three
 * can cancel the loop.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class PetShampoo : UIDragDropItem
{
    public GameObject Fx;
    protected override void OnDragStart()
    {
        base.OnDragStart();
        Fx.SetActive(true);
        if (NoviceGuidePanel.Instance.GetLevelSturt(18))
        {
            GlobalTaskQueue.RemoveTask(NoviceGuidePanel.Instance.id);
            Vector3 from = NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from;
            // The shift accumulates: each drag start reads the current from value and lowers y by
            // another 135.
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from = new Vector3(from.x, from.y - 135f, 0);
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
        Drag();
    }
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        Fx.SetActive(false);
        transform.localPosition = Vector3.zero;
        ShowGuideHint();
    }
    void ShowGuideHint()
    {
        if (NoviceGuidePanel.Instance.GetLevelSturt(18))
        {
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(true);
            TweenPosition[] tweens = NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>();
            NoviceGuidePanel.Instance.PlayTween(tweens);
            NoviceGuidePanel.Instance.id = GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                ShowGuideHint();
            }), 4f, "");
        }
    }
    void Drag()
    {
    }
}
