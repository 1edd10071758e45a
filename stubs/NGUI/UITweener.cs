// Stand-in for NGUI's tweens (outside code, not rebuilt): time-based tweening in Update with finish lists.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() { if (mCallback != null) mCallback(); }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        return other != null ? Equals(other.mCallback, mCallback) : obj is Callback && obj.Equals(mCallback);
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }
}

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only Once exists here; NGUI also has Loop and PingPong.
    /// </summary>
    public enum Style { Once }

    public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public Style style = Style.Once;
    public float duration = 1f;
    [System.NonSerialized] public List<EventDelegate> onFinished = new List<EventDelegate>();
    [System.NonSerialized] public List<EventDelegate> mTemp;

    float mFactor;
    float mDirection = 1f;

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1000f;
        mFactor += mDirection * step;
        if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            NotifyFinished();
        }
        else Sample(mFactor, false);
    }

    // Handlers run from mTemp; one that removes itself (or clears mTemp) is dropped, the rest stay listed.
    void NotifyFinished()
    {
        mTemp = onFinished;
        onFinished = new List<EventDelegate>();
        try
        {
            // NGUI sets UITweener.current while its finish handlers run; nothing here does.
            for (int i = 0; mTemp != null && i < mTemp.Count;)
            {
                EventDelegate del = mTemp[i];
                if (del != null) del.Execute();
                if (mTemp != null && i < mTemp.Count && ReferenceEquals(mTemp[i], del)) i++;
            }
        }
        finally
        {
            if (mTemp != null) onFinished.InsertRange(0, mTemp);
            mTemp = null;
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float value = animationCurve != null ? animationCurve.Evaluate(factor) : factor;
        OnUpdate(value, isFinished);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        // Only sets the direction and enables; NGUI's Play also runs an update at once.
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { AddOnFinished(new EventDelegate(del)); }

    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null) onFinished.Remove(del);
        if (mTemp != null) mTemp.Remove(del);
    }

    /// <summary>
    /// Both are empty here; NGUI's tweens copy the current value into from, and the end version
    /// into to.
    /// </summary>
    public virtual void SetStartToCurrentValue() { }

    public virtual void SetEndToCurrentValue() { }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    public float value
    {
        get { if (mRect == null) mRect = GetComponent<UIRect>(); return mRect != null ? mRect.alpha : to; }
        set { if (mRect == null) mRect = GetComponent<UIRect>(); if (mRect != null) mRect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}
