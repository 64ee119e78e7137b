// Replacement for NGUI's tweens and animations (this is not NGUI): UITweener with TweenPosition,
// TweenScale and TweenAlpha; SpringPosition; UISpriteAnimation. They advance on the engine's
// simulated clock in Update.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a factor from 0 to 1 (or back) over duration seconds after delay, and applies it through
/// OnUpdate. An enabled tween plays; Once ends by disabling itself and running onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [NonSerialized] bool mStarted;
    [NonSerialized] float mDelayLeft;
    [NonSerialized] float mFactor;
    [NonSerialized] float mDirection = 1f;
    [NonSerialized] int mOwner;

    // The play state belongs to one instance: a copy made by Instantiate starts afresh (factor 0,
    // forward, delay pending), as the runtime state is not part of a copied object.
    void Own()
    {
        int id = GetInstanceID();
        if (mOwner == id) return;
        mOwner = id;
        mStarted = false;
        mDelayLeft = 0f;
        mFactor = 0f;
        mDirection = 1f;
    }

    /// <summary>Progress from 0 to 1 (before easing).</summary>
    public float tweenFactor
    {
        get { Own(); return mFactor; }
        set { Own(); mFactor = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }

    /// <summary>Factor change per second, negative when playing backwards.</summary>
    public float amountPerDelta
    {
        get { Own(); return mDirection * (duration > 0f ? 1f / duration : 1000f); }
    }

    protected virtual void Start()
    {
        Step(0f);
    }

    protected virtual void Update()
    {
        Step(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
    }

    void Step(float delta)
    {
        Own();
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        bool ended = style == Style.Once && (duration <= 0f || (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f));
        if (ended)
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            Sample(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            try { EventDelegate.Execute(onFinished, gameObject); }
            finally { current = before; }
        }
        else
        {
            if (mFactor < 0f) mFactor = 0f;
            else if (mFactor > 1f) mFactor = 1f;
            Sample(mFactor, false);
        }
    }

    /// <summary>Applies the eased factor.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float f = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
        float v;
        switch (method)
        {
            case Method.EaseIn: v = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - f)); break;
            case Method.EaseOut: v = (float)Math.Sin(0.5 * Math.PI * f); break;
            case Method.EaseInOut: v = f - (float)(Math.Sin(2.0 * Math.PI * f) / (2.0 * Math.PI)); break;
            case Method.BounceIn: v = 1f - Bounce(1f - f); break;
            case Method.BounceOut: v = Bounce(f); break;
            default: v = f; break;
        }
        OnUpdate(v, isFinished);
    }

    static float Bounce(float t)
    {
        // Piecewise parabolas landing at 1 with shrinking hops.
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Plays towards the end (forward) or the start; a finished tween stays at its end.</summary>
    public virtual void Play(bool forward)
    {
        Own();
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction (from when forward), applied at once; the delay runs again.</summary>
    public void ResetToBeginning()
    {
        Own();
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    /// <summary>Gets or adds a tween of type T on go and starts it from 0 over duration (Once).</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.Own();
        comp.mStarted = false;
        comp.mDelayLeft = 0f;
        comp.delay = 0f;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>For Begin helpers: a zero duration jumps to the end at once.</summary>
    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        Own();
        mFactor = 1f;
        Sample(1f, true);
        enabled = false;
    }
}

/// <summary>Moves localPosition (or position when worldSpace) from -> to.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Scales localScale from -> to.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

/// <summary>Fades the alpha of the widget or panel on the same object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    [NonSerialized] float mAlpha = 1f;

    UIRect Rect { get { return GetComponent<UIRect>(); } }

    public float value
    {
        get
        {
            UIRect r = Rect;
            return r != null ? r.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            UIRect r = Rect;
            if (r != null) r.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Springs localPosition (or position) towards target, then disables itself and calls onFinished.</summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    public OnFinished onFinished;

    Vector3 Position
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected virtual void Update()
    {
        Vector3 pos = Position;
        Vector3 next = NGUIMath.SpringLerp(pos, target, strength, Time.deltaTime);
        if ((target - next).sqrMagnitude <= 0.0001f)
        {
            Position = target;
            enabled = false;
            if (onFinished != null)
            {
                SpringPosition before = current;
                current = this;
                try { onFinished(); }
                finally { current = before; }
            }
        }
        else
        {
            Position = next;
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>
/// Steps the UISprite on the same object through frame names at framesPerSecond. The names are
/// the atlas sprites starting with namePrefix; with a blank atlas, the list given in frames.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    /// <summary>Frame names used when the atlas lists none.</summary>
    public string[] frames = new string[0];

    [NonSerialized] List<string> mNames;
    [NonSerialized] int mIndex;
    [NonSerialized] float mDelta;
    [NonSerialized] bool mActive = true;
    [NonSerialized] int mOwner;

    // Play state belongs to one instance; an Instantiate copy starts afresh.
    void Own()
    {
        int id = GetInstanceID();
        if (mOwner == id) return;
        mOwner = id;
        mNames = null;
        mIndex = 0;
        mDelta = 0f;
        mActive = true;
    }

    UISprite Sprite { get { return GetComponent<UISprite>(); } }

    protected virtual void Start()
    {
        RebuildSpriteList();
    }

    public void RebuildSpriteList()
    {
        Own();
        mNames = new List<string>();
        UISprite s = Sprite;
        if (s != null && s.atlas != null)
        {
            foreach (string n in s.atlas.GetListOfSprites())
                if (string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix, StringComparison.Ordinal)) mNames.Add(n);
        }
        if (mNames.Count == 0 && frames != null) mNames.AddRange(frames);
    }

    protected virtual void Update()
    {
        Own();
        if (!mActive || framesPerSecond <= 0) return;
        if (mNames == null) RebuildSpriteList();
        if (mNames.Count < 2) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate && mActive)
        {
            mDelta -= rate;
            if (++mIndex >= mNames.Count)
            {
                if (loop) mIndex = 0;
                else { mIndex = mNames.Count - 1; mActive = false; }
            }
            Show();
        }
    }

    void Show()
    {
        UISprite s = Sprite;
        if (s != null && mNames != null && mIndex < mNames.Count) s.spriteName = mNames[mIndex];
    }

    public void ResetToBeginning()
    {
        Own();
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mNames == null) RebuildSpriteList();
        Show();
    }
}
