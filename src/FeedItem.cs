/*
 * A draggable food item for the pet: starting a drag advances the novice guide, and dropping it
 * near the pet's mouth plays the eating reaction.
 */
using SOLMEREN.Lib;
using SOLMEREN.Lib.Event;
using UnityEngine;
public class FeedItem : UIDragDropItem
{
    protected override void OnDragStart()
    {
        base.OnDragStart();
        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(17))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }
    }
    protected override void OnDragEnd()
    {
        base.OnDragEnd();
        // DrawFeed succeeds only within 0.1 world units of the mouth. On success the item fades,
        // and a task 2 seconds later snaps it back, restores full colour and shows guide 18. On a
        // miss it snaps back at once.
        if (Singleton<PetController>.Instance.mPetPanel.mMaoController.DrawFeed(gameObject))
        {
            gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            gameObject.GetComponent<TweenAlpha>().enabled = true;
            gameObject.GetComponent<TweenAlpha>().PlayForward();

            GlobalTaskQueue.AddTask(() => {
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFF");
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(18);
            }, 2f, "");
        }
        else
        {
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFF");
        }
    }
}
