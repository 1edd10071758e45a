// Stand-in for NGUI's widgets and panels (outside code, not rebuilt): the drawn state the game sets and reads.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public virtual int depth { get { return mDepth; } set { mDepth = value; } }
    /// <summary>
    /// The base widget gives null and ignores a set here; NGUI's base widget reads its material's
    /// texture and throws on this setter.
    /// </summary>
    public virtual Texture mainTexture { get { return null; } set { } }

    // Snaps the widget to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    protected Flip mFlip = Flip.Nothing;
    protected float mFillAmount = 1f;

    public Flip flip { get { return mFlip; } set { mFlip = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null) { width = mTexture.width; height = mTexture.height; }
    }
}

public class UILabel : UIWidget
{
    string mText = "";
    Color mEffectColor = Color.black;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    Vector2 mClipOffset;
    public int sortingOrder;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}
