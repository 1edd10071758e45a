/*
 * Face wash prop: on drag start it sends enter_meir_8 only if the panel's shared isOnece flag is
 * still set, then clears the flag. Every drag move passes true and the prop's world position to
 * SetFaceWashBubbleStatus.
 */
namespace Game.Hairdressing
{
    using UnityEngine;

    public class FaceWash : GamePropsDrag
    {

        protected override void OnDragStart()
        {
            base.OnDragStart();
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
                ADManager.Instance.TJCustomEvent("enter_meir_8");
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
        }

        void DragStart()
        {
        }

        void Drag()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.SetFaceWashBubbleStatus(true, transform.position);
        }
    }
}
