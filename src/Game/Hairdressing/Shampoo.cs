/*
 * A draggable shampoo. On drag start it sends "enter_meir_1" while the shared isOnece flag is set
 * and advances guide step 3. Each drag update asks DryController to add bubbles at the tool's own
 * position, not a child's. On drag end guide step 4 is shown if DryController reports bubbles.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class Shampoo : GamePropsDrag
    {
        protected override void OnDragStart()
        {
            base.OnDragStart();
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
                ADManager.Instance.TJCustomEvent("enter_meir_1");
            }
            if (NoviceGuidePanel.Instance.GetLevelSturt(3))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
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
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>().GetBubbleStatus())
                NoviceGuidePanel.Instance.ShowNoviceGuide(4);
        }

        private void DragStart()
        {
            
        }

        private void Drag()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>().SetBubbleStatus(true, transform.position);
        }


    }
}
