/*
 * A draggable ointment. It shows its effect while dragged and advances guide step 7 on drag start.
 * On every drag update it calls the character's PimpleController with false and its first child's
 * position, where PimplePin passes true.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class Ointment : GamePropsDrag
    {
        public GameObject Fx;

        protected override void OnDragStart()
        {
            base.OnDragStart();
            Fx.SetActive(true);
            if(NoviceGuidePanel.Instance.GetLevelSturt(7))
            {
                NoviceGuidePanel.Instance.OnClickGoToNextButton(null);
            }
        }

        protected override void OnDragEnd()
        {
            base.OnDragEnd();
            Fx.SetActive(false);
        }

        protected override void OnDrag(Vector2 delta)
        {
            base.OnDrag(delta);
            Drag();
        }

        private void Drag()
        {
            Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<PimpleController>().SetPimpleStatus(false, transform.GetChild(0).position);
        }
    }
}
