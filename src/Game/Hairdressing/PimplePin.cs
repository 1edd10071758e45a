/*
 * A draggable pin. On drag start it sends "enter_meir_3" while the shared isOnece flag is set and
 * advances guide step 6. On every drag update it calls the character's PimpleController with true
 * and the position of its first child.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class PimplePin : GamePropsDrag
    {
        protected override void OnDragStart()
        {
            base.OnDragStart();
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
                ADManager.Instance.TJCustomEvent("enter_meir_3");
            }
            if (NoviceGuidePanel.Instance.GetLevelSturt(6))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }
        }

        protected override void OnDrag(Vector2 delta)
        {
            base.OnDrag(delta);
            Drag();
        }

        private void Drag()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<PimpleController>().SetPimpleStatus(true, transform.GetChild(0).position);
        }
    }
}
