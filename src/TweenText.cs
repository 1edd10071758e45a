/*
 * NGUI tweener that counts the number shown in a UILabel from from to to, writing it as text on
 * each update.
 */
using UnityEngine;

/// <summary>
/// Tween the number shown by a label.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Text")]
public class TweenText : UITweener
{
    public long from = 100;
    public long to = 100;

    private UILabel mWidget;

    public UILabel cachedWidget
    {
        get
        {
            if (mWidget == null) mWidget = GetComponent<UILabel>();
            return mWidget;
        }
    }

    [System.Obsolete("Use 'value' instead")]
    public long num { get { return value; } set { this.value = value; } }
    /// <summary>
    /// Reading parses the label text as a long, so text that is not a whole number throws.
    /// </summary>
    public long value { get { return System.Convert.ToInt64(cachedWidget.text); } set { cachedWidget.text = value.ToString(); } }

    /// <summary>
    /// Linear blend rounded to a whole number: from 100 to 200 at factor 0.25 gives 125.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { value = (long)Mathf.Round(from * (1f - factor) + to * factor); }


    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { from = value; }
    
    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { to = value; }

    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = from; }

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = to; }
}
