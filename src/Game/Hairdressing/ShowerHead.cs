/*
 * A draggable shower head whose behaviour depends on the panel's mItemType. In ShampooOrShowerHead
 * mode it rinses hair bubbles first, then wets the hair and runs the water. In any other mode it
 * clears face-wash bubbles, then hides mZangLiang and runs the panel's water. In
 * FacialMaskOrShowerHead mode, drag start and drag end also switch the facial-mask texture's
 * operation flag.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class ShowerHead : GamePropsDrag
    {
        /// <summary>
        /// Cached on the first drag start. Drag and OnDragEnd use it directly, so they rely on
        /// OnDragStart having run first.
        /// </summary>
        private DryController dyr;
        public GameObject Fx;
        protected override void OnDragStart()
        {
            base.OnDragStart();
            if (!dyr)
            {
                dyr = Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<DryController>();
            }
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.mItemType == ToolType.FacialMaskOrShowerHead)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.GetComponentInChildren<MaskTextureController>().GetChangeTexturePixel(MaskTextureType.FacialMaskTexture).IsOperation(true);
            }
            Fx.SetActive(true);
            if(NoviceGuidePanel.Instance.GetLevelSturt(4))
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
            // Both water effects stop on release, whichever mode was active.
            dyr.SetWaterRun(false);
            Singleton<HairdressingController>.Instance.mHairdressingPanel.SetWater(false);
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.mItemType == ToolType.FacialMaskOrShowerHead)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.GetComponentInChildren<MaskTextureController>().GetChangeTexturePixel(MaskTextureType.FacialMaskTexture).IsOperation(false);
            }
            Fx.SetActive(false);
            // Guide step 5 appears once DryController reports no bubbles left.
            if (!dyr.GetBubbleStatus())
            {
                NoviceGuidePanel.Instance.ShowNoviceGuide(5);
            }

        }

        private void Drag()
        {
            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.mItemType == ToolType.ShampooOrShowerHead)
            {
                // While bubbles remain, each update clears at the nozzle (first child) position
                // and returns, so wetting starts only after GetBubbleStatus turns false.
                if (dyr.GetBubbleStatus())
                {
                    dyr.SetBubbleStatus(false, transform.GetChild(0).position);
                    return;
                }
                // Once no bubbles are reported but isBubbleShow is set, the hair texture switches
                // to Wet and the water runs on each update.
                if (dyr.isBubbleShow)
                {
                    dyr.SetDrySturt((int)TextureType.Wet);
                    dyr.SetWaterRun(true);
                    return;
                }
            }
            else
            {
                // Face mode also clears the bubbles first and returns, running the water only once
                // the panel reports none.
                if (Singleton<HairdressingController>.Instance.mHairdressingPanel.GetBubbleStatus())
                {
                    Singleton<HairdressingController>.Instance.mHairdressingPanel.SetFaceWashBubbleStatus(false, transform.GetChild(0).position);
                    return;
                }
                Singleton<HairdressingController>.Instance.mHairdressingPanel.mZangLiang.SetActive(false);
                Singleton<HairdressingController>.Instance.mHairdressingPanel.SetWater(true);
               
            }
            
        }

    }
}
