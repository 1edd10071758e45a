/*
 * A stray brow that fades a fixed step on each SetStatus call and is deactivated once its alpha
 * reaches zero.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class RedundantBrow : MonoBehaviour
    {
        private UISprite mBrow;
        private int mSlideNum = 10;

        void Start()
        {
            mBrow = GetComponent<UISprite>();
        }

        public void SetStatus()
        {
            // Each call subtracts 255 / 10 = 25 (integer division). From full alpha 255, ten calls
            // leave 5 and the eleventh gives -20, which hides the brow.
            int alpha = (int)(mBrow.color.a * 255) - 255 / mSlideNum;
            if (alpha <= 0)
            {
                this.gameObject.SetActive(false);
                // Colour is reset to opaque white, so a reactivated brow starts again at full
                // alpha.
                mBrow.color = SOLMEREN.Lib.ColorUtil.GetColorByString("FFFFFF");
                return;
            }
            mBrow.color = new Color(mBrow.color.r, mBrow.color.g, mBrow.color.b, (alpha / 255f));
        }

    }
}
