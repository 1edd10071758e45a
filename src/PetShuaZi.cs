/*
 * Handles dragging the brush. Like the shampoo and shower head, it hides the guide-18 hint on drag
 * start and re-shows it on a 4-second loop on drag end, but it has no effect object. Each drag
 * move calls the pet's SetBubbleStatus with true and the brush's world position. On release the
 * brush returns to its local origin.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class PetShuaZi : UIDragDropItem
{
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
        Drag();
    }
    protected override void OnDragStart()
    {
        base.OnDragStart();
        if (NoviceGuidePanel.Instance.GetLevelSturt(18))
        {
            Vector3 from = NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from;
            // Subtracts 135 from the current from value on every drag start, so repeated drags
            // keep lowering the hint's starting point.
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from = new Vector3(from.x, from.y - 135f, 0);
            NoviceGuidePanel.Instance.NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(false);
            GlobalTaskQueue.RemoveTask(NoviceGuidePanel.Instance.id);
        }
    }
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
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
            // The loop ends by itself once GetLevelSturt(18) returns false, because ShowGuideHint
            // then schedules nothing.
            NoviceGuidePanel.Instance.id = GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                ShowGuideHint();
            }), 4f, "");
        }
    }
    void Drag()
    {
        PetController.Instance.mPetPanel.mMaoController.SetBubbleStatus(true, transform.position);
    }
}
