/*
 * Lets the player drag the toy onto mTarget on the pet. A drop close enough snaps the toy onto the
 * target, turns on the fxAiXin effect and plays a short slide. After 2.5 seconds the toy tweens
 * back to mParent and guide 21 is shown. A miss returns the toy to its local origin. Starting a
 * drag while GetLevelSturt(20) is true moves the guide on.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class PetPlayItem : UIDragDropItem
{
    public Transform mParent;
    public Transform mTarget;
    protected override void OnDragStart()
    {
        base.OnDragStart();
        if (NoviceGuidePanel.Instance.GetLevelSturt(20))
        {
            // Index is set before OnClickGoToNextButton is called, so that handler reads the new
            // value.
            NoviceGuidePanel.Instance.Index = 2;
            NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
        }
    }
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);

    }
    bool isTrue = false;
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        // The 0.1 threshold is in world units, so the drop must land almost on mTarget;
        // reparenting to mTarget and zeroing localPosition then puts the toy exactly on it.
        if (Vector3.Distance(this.transform.position, mTarget.position) < 0.1f)
        {
            PetController.Instance.mPetPanel.mMaoController.fxAiXin.SetActive(true);
            transform.parent = mTarget.transform;
            transform.localPosition = Vector3.zero;
            TweenPosition tp = GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.from = new Vector3(80, 0, 0);
            tp.to = new Vector3(-50, 0, 0);
            tp.duration = 0.5f;
            tp.PlayForward();
            // Setting transform.parent keeps the world position, so tp1 starts from where the toy
            // sits under mParent and slides it back to mParent's origin. The added tween destroys
            // itself when it finishes, so repeated drops don't stack TweenPosition components.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                PetController.Instance.mPetPanel.mMaoController.fxAiXin.SetActive(false);
                tp.enabled = false;
                TweenPosition tp1 = gameObject.AddComponent<TweenPosition>();
                tp1.style = UITweener.Style.Once;
                transform.parent = mParent.transform;
                tp1.from = transform.localPosition;
                tp1.to = new Vector3(0, 0, 0);
                tp1.duration = 0.7f;
                tp1.enabled = true;
                tp1.style = UITweener.Style.Once;
                tp1.AddOnFinished(() =>
                {
                    NoviceGuidePanel.Instance.ShowNoviceGuide(21);
                    Destroy(tp1);
                });
                tp1.PlayForward(); //播放动画
            }), 2.5f, "");
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }

    }
}
