/*
 * A draggable towel whose only effect is to tell the character's DryController, when a drag ends,
 * that the towel is on the hair.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class Towel : GamePropsDrag
    {
        protected override void OnDragEnd()
        {
            base.OnDragEnd();
            DragEnd();
        }

        private void DragEnd()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>().SetTowelOnHair(true);
        }
    }
}
