/*
 * Handles dragging the shower head, with the same guide-18 hint handling as the shampoo and brush.
 * Fx shows while dragging. Drag start lowers the hint's start, hides it and cancels the repeat;
 * drag end re-shows it on a 4-second loop. Each drag move sends the world position of the first
 * child to the pet's SetBubbleStatus with false. The brush sends true and its own position
 * instead.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class PetShowerHead : UIDragDropItem
{
    public GameObject Fx;
    protected override void OnDragStart()
    {
        base.OnDragStart();
        Fx.SetActive(true);
        if (NoviceGuidePanel.Instance.GetLevelSturt(18))
        {
            Vector3 from = NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from;
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from = new Vector3(from.x, from.y - 135f, 0);
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(false);
            GlobalTaskQueue.RemoveTask(NoviceGuidePanel.Instance.id);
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
            // Each call overwrites the shared id. Only one repeat is pending at a time, because a
            // repeat schedules the next only when it runs, so RemoveTask on the next drag start
            // cancels it.
            NoviceGuidePanel.Instance.id = GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                ShowGuideHint();
            }), 4f, "");
        }
    }
    void Drag()
    {
        // GetChild(0) needs the shower head to have at least one child.
        PetController.Instance.mPetPanel.mMaoController.SetBubbleStatus(false, transform.GetChild(0).position);
    }
}
