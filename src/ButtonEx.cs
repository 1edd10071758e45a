/*
 * Gives NGUI buttons a press effect chosen by pressType. On press the sprite is scaled, tinted or
 * flipped, and on release the state saved at press time is put back. Start hooks
 * OnPressShowXiaoGuo into the object's UIEventListener, which sends each press to a Do method and
 * each release to the matching Undo method. The natureScale, natureColor and natureflip fields
 * carry the values between those two calls, so a release restores correctly only after its own
 * press has stored them. Every type except BuyBtn needs a UISprite on the same object; BuyBtn
 * changes only the scale.
 */
using UnityEngine;
using SOLMEREN.Lib;
/// <summary>
/// 按钮动态效果
/// 需要动态效果的按钮只需要
/// 将ButtonEx脚本绑定并指定类型即可
/// </summary>
public class ButtonEx : MonoBehaviour {
    /// <summary>
    /// 按下类型
    /// </summary>
    public enum PressType
    {
        none,
        Close,
        Submit,
        LeftAndRight, 
        Vertical ,
        BuyBtn
    }
    /// <summary>
    /// Chosen in the Inspector; none leaves the button without any effect.
    /// </summary>
    public PressType pressType;
    Vector3 natureScale = Vector3.one;
    Color natureColor = ColorUtil.GetColorByString("FFFFFFFF");
    UIBasicSprite.Flip natureflip;
    bool natureAnimator;

    void  Start()
    {
        //添加动态效果
        UIEventListener.Get(gameObject).onPress += OnPressShowXiaoGuo;
    }
    /// <summary>
    /// 按钮按下event
    /// </summary>
    /// <param name="Button"></param>
    /// <param name="isPressed"></param>
    void OnPressShowXiaoGuo(GameObject Button, bool isPressed)
    {
        // NGUI raises onPress with true on touch down and false on release, so each Do call is
        // paired with its Undo call.
        if (isPressed)
        {
            switch (pressType)
            {
                case PressType.none:
                    break;
                case PressType.Close:
                    DoClose();
                    break;
                case PressType.Submit:
                    DoSubmit();
                    break;
                case PressType.LeftAndRight:
                    DoLeftAndRight();
                    break;
                case PressType.Vertical:
                    DoVertical()
                    ;
                    break;
                case PressType.BuyBtn:
                    DoBuyBtn();
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (pressType)
            {
                case PressType.none:
                    break;
                case PressType.Close:
                    UndoClose();
                    break;
                case PressType.Submit:
                    UndoSubmit();
                    break;
                case PressType.LeftAndRight:
                    UndoLeftAndRight();
                    break;
                case PressType.Vertical:
                    UndoVertical();
                    break;
                case PressType.BuyBtn:
                    UndoBuyBtn();
                    break;
                default:
                    break;
            }
        }
    }

    //为左右按钮添加动态效果
    #region LeftAndRight 按钮效果
    void DoLeftAndRight()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        // The pressed scale is absolute, not relative to natureScale: a button at scale 0.8 grows
        // to 1.25 while held and returns to 0.8 on release.
        gameObject.transform.localScale = new Vector3(1.25f, 1.25f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF");
    }
    void UndoLeftAndRight()
    {
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }
    #endregion

    //为关闭按钮添加动态效果
    #region  close 按钮效果
    void DoClose()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        gameObject.transform.localScale = new Vector3(1.1f, 1.1f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF");
    }
    void UndoClose()
    {
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }

    #endregion

    //为确定取消按钮添加动态效果
    #region submit 按钮效果
    void DoSubmit()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        natureAnimator = gameObject.GetComponent<Animator>() && gameObject.GetComponent<Animator>().enabled;
        // An enabled Animator that drives this transform would overwrite the pressed scale every
        // frame, so it is switched off while pressed and switched back on in UndoSubmit.
        if (natureAnimator)
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
        gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF");
    }
    void UndoSubmit()
    {
        if (natureAnimator && gameObject.GetComponent<Animator>() && !gameObject.GetComponent<Animator>().enabled)
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }

    void DoBuyBtn()
    {
        // Only the scale is saved and changed; the sprite colour and any Animator are left alone.
        natureScale = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
    }
    void UndoBuyBtn()
    {
        gameObject.transform.localScale = natureScale;
    }
    #endregion
    //为上下按钮添加动态效果
    #region Vertical 按钮效果
    void DoVertical()
    {
        natureflip = gameObject.GetComponent<UISprite>().flip;
        // Toggles only the vertical part of the flip and keeps the horizontal part, e.g.
        // Horizontally becomes Both and Both becomes Horizontally.
        switch (natureflip)
        {
            case UIBasicSprite.Flip.Nothing:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
                break;
            case UIBasicSprite.Flip.Horizontally:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
                break;
            case UIBasicSprite.Flip.Vertically:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
                break;
            case UIBasicSprite.Flip.Both:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
                break;
        }

    }
    void UndoVertical()
    {
        // Restores the flip read at press time rather than toggling it a second time.
        gameObject.GetComponent<UISprite>().flip = natureflip;
    }
    #endregion
}
