// Replacement for NGUI's input controls (this is not NGUI): UIButton, UIEventListener,
// UIProgressBar, UISlider, UIToggle, UIInput. They answer the messages the text player sends:
// "OnClick" (tap), "OnPlayerType" (type) and "OnPlayerDrag" (drag), and show themselves through
// UnityEngine.IShown.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>A clickable object: runs onClick on the OnClick message while enabled (a collider on it, as
/// NGUI's raycast needs, must be enabled too).</summary>
public class UIButton : MonoBehaviour, IShown
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget;
    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled
    {
        get { Collider col = GetComponent<Collider>(); return enabled && mIsEnabled && (col == null || col.enabled); }
        set { mIsEnabled = value; }
    }

    protected virtual void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    protected virtual void Start()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    public virtual void OnClick()
    {
        if (!isEnabled || current != null) return;
        current = this;
        try { EventDelegate.Execute(onClick, gameObject); }
        finally { current = null; }
    }

    public string Shown()
    {
        return isEnabled ? "[button]" : "[button disabled]";
    }
}

/// <summary>Per-object event delegates, added with UIEventListener.Get(go).</summary>
public class UIEventListener : MonoBehaviour, IShown
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    // A disabled UIButton on the same object takes the object out of input, as in NGUI.
    bool Blocked()
    {
        UIButton b = GetComponent<UIButton>();
        return b != null && !b.isEnabled;
    }

    public void OnClick()
    {
        if (Blocked()) return;
        if (onClick != null) onClick(gameObject);
    }

    public void OnPress(bool isPressed)
    {
        if (Blocked()) return;
        if (onPress != null) onPress(gameObject, isPressed);
    }

    public void OnDrag(Vector2 delta)
    {
        if (Blocked()) return;
        if (onDrag != null) onDrag(gameObject, delta);
    }

    /// <summary>The player's drag: a press, one drag of the whole delta, a release.</summary>
    public void OnPlayerDrag(Vector2 delta)
    {
        OnPress(true);
        OnDrag(delta);
        OnPress(false);
    }

    public string Shown()
    {
        if (GetComponent<UIButton>() != null) return null; // the button already shows itself
        return onClick != null ? "[button]" : null;
    }
}

/// <summary>A value from 0 to 1; onChange runs when it changes.</summary>
public class UIProgressBar : MonoBehaviour, IShown
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;
    /// <summary>0 or 1: continuous; otherwise the value snaps to that many steps.</summary>
    public int numberOfSteps;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v == mValue) return;
            float before = this.value;
            mValue = v;
            if (before != this.value) NotifyChange();
        }
    }

    // Values set while a prefab is being built (before Start) do not notify.
    [System.NonSerialized] bool mStarted;

    protected virtual void Start() { mStarted = true; }

    protected void NotifyChange()
    {
        if (!mStarted || !enabled || !gameObject.activeInHierarchy) return;
        UIProgressBar prev = current;
        current = this;
        try { EventDelegate.Execute(onChange, gameObject); }
        finally { current = prev; }
    }

    /// <summary>The player's type command: a number from 0 to 1 sets the value.</summary>
    public void OnPlayerType(string text)
    {
        mStarted = true;
        float v;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) value = v;
        else Debug.LogWarning(name + ": not a number: " + text);
    }

    protected virtual string ShownKind { get { return "progress"; } }

    public string Shown()
    {
        return ShownKind + ":" + NGUIFormat.Num(value);
    }
}

/// <summary>A draggable progress bar.</summary>
public class UISlider : UIProgressBar
{
    protected override string ShownKind { get { return "slider"; } }
}

/// <summary>A check box: a click flips it, onChange runs when it changes.</summary>
public class UIToggle : MonoBehaviour, IShown
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue;
    [System.NonSerialized] bool mStarted;

    protected virtual void Start() { mStarted = true; }

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (!mStarted || !gameObject.activeInHierarchy) return;
            UIToggle prev = current;
            current = this;
            try { EventDelegate.Execute(onChange, gameObject); }
            finally { current = prev; }
        }
    }

    public void OnClick()
    {
        if (!enabled) return;
        UIButton b = GetComponent<UIButton>();
        if (b != null && !b.isEnabled) return;
        mStarted = true;
        value = !value;
    }

    /// <summary>The player's type command: on/off, true/false, 1/0.</summary>
    public void OnPlayerType(string text)
    {
        mStarted = true;
        string t = (text ?? "").Trim().ToLowerInvariant();
        if (t == "on" || t == "true" || t == "1") value = true;
        else if (t == "off" || t == "false" || t == "0") value = false;
        else Debug.LogWarning(name + ": not on/off: " + text);
    }

    public string Shown()
    {
        return "toggle:" + (mValue ? "on" : "off");
    }
}

/// <summary>A text field: value, with onChange on each change and onSubmit on submit.</summary>
public class UIInput : MonoBehaviour, IShown
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int characterLimit;
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label != null && v.Length > 0) label.text = v;
            Run(onChange);
        }
    }

    [System.NonSerialized] bool mStarted;

    protected virtual void Start() { mStarted = true; }

    void Run(List<EventDelegate> list)
    {
        if (!mStarted) return;
        UIInput prev = current;
        current = this;
        try { EventDelegate.Execute(list, gameObject); }
        finally { current = prev; }
    }

    public void Submit()
    {
        Run(onSubmit);
    }

    /// <summary>The player's type command: sets the value and submits it.</summary>
    public void OnPlayerType(string text)
    {
        mStarted = true;
        value = text;
        Submit();
    }

    public string Shown()
    {
        return "input:\"" + mValue + "\"";
    }
}
