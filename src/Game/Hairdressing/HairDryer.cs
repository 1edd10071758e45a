/*
 * A draggable dryer. On drag start it tells the character's DryController to begin drying, tilts
 * the tool 60 degrees and its effect -60 degrees, and shows the effect. On drag end it stops
 * drying, hides the effect and resets both rotations to zero.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class HairDryer : GamePropsDrag
    {
        public GameObject Fx;
        protected override void OnDragStart()
        {
            base.OnDragStart();
            DragStart();
        }

        protected override void OnDrag(Vector2 delta)
        {
            base.OnDrag(delta);
        }

        protected override void OnDragEnd()
        {
            base.OnDragEnd();

            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>().DryRunEnd();
            Fx.SetActive(false);
            transform.localEulerAngles = new Vector3(0, 0, 0);
            Fx.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        private void DragStart()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>().DryRun();
            transform.localEulerAngles = new Vector3(0, 0, 60);
            Fx.transform.localEulerAngles = new Vector3(0, 0, -60);
            Fx.SetActive(true);
            // isOnece is shared with Shampoo and PimplePin. The first of these tools to start a
            // drag clears it and sends its own event, so the others send nothing while it stays
            // false.
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
                ADManager.Instance.TJCustomEvent("enter_meir_2");
            }


        }
    }
}
