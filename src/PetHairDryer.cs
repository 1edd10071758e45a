/*
 * A draggable hair dryer whose effect shows only while it is being dragged. Releasing it snaps it
 * back and moves the novice guide on to guide 19.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class PetHairDryer : UIDragDropItem
{
    public GameObject Fx;
    protected override void OnDragStart()
    {
        base.OnDragStart();
        Fx.SetActive(true);
        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(18))
        {
            // While guide 18 is running, this moves the start of the first TweenPosition on that
            // guide's second child down by 135 units. It then hides that child and removes the
            // guide's scheduled task by its id.
            Vector3 from = SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>()[0].from = new Vector3(from.x, from.y - 135f, 0);
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(false);
            GlobalTaskQueue.RemoveTask(SingletonMonoBehaviour<NoviceGuidePanel>.Instance.id);
        }

    }
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        Fx.SetActive(false);
        transform.localPosition = Vector3.zero;
        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(18))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[18].SetActive(false);
        }
        // Runs on every release, not only while guide 18 is running.
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0;
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(19);
    }
}
