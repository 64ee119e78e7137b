// Replacement for NGUI's EventDelegate (this is not NGUI): a callable entry of the event lists
// that NGUI components keep (UIButton.onClick, UIProgressBar.onChange, UITweener.onFinished...).
// Written from how the games' scripts use it. An entry is one of: a plain callback, a
// target + method name (with optional parameters), or an Action<GameObject> (the form the
// prefab loader binds "path:Component.method" strings to).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>A value handed to the target method: a constant, or a field/property read from an object.</summary>
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;
        object mValue;

        public Parameter() { }
        public Parameter(object value) { mValue = value; }

        public object value
        {
            get
            {
                if (mValue != null) return mValue;
                if (obj == null) return null;
                string member = this.field;
                if (string.IsNullOrEmpty(member)) return obj;
                const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                Type t = obj.GetType();
                FieldInfo f = t.GetField(member, flags);
                if (f != null) return f.GetValue(obj);
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null) return p.GetValue(obj);
                return null;
            }
            set { mValue = value; }
        }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    Callback mCallback;
    Action<GameObject> mAction;
    MethodInfo mMethod;
    bool mResolved;

    /// <summary>Removed from its list after it has run once.</summary>
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    /// <summary>
    /// Unlike NGUI, this stub adds an Action&lt;GameObject&gt; constructor and has no constructor
    /// that takes a target and a method name; set target and methodName instead.
    /// </summary>
    public EventDelegate(Action<GameObject> action) { mAction = action; }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCallback = null; mAction = null; Unresolve(); }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCallback = null; mAction = null; Unresolve(); }
    }

    /// <summary>One slot per parameter of the target method (known once target and methodName are set).</summary>
    public Parameter[] parameters
    {
        get
        {
            Resolve();
            return mParameters ?? (mParameters = new Parameter[0]);
        }
    }

    void Unresolve()
    {
        mResolved = false;
        mMethod = null;
        mParameters = null;
    }

    void Resolve()
    {
        if (mResolved) return;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        mResolved = true;
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != mMethodName) continue;
                if (mMethod == null || m.GetParameters().Length < mMethod.GetParameters().Length) mMethod = m;
            }
        }
        int count = mMethod != null ? mMethod.GetParameters().Length : 0;
        var ps = new Parameter[count];
        for (int i = 0; i < count; i++) ps[i] = new Parameter();
        mParameters = ps;
    }

    /// <summary>Runs the entry; <paramref name="source"/> is the object the event came from.</summary>
    public bool Execute(GameObject source)
    {
        // NGUI's Execute takes no argument. Here the object the event came from fills any
        // GameObject parameter whose slot gives no value.
        if (mAction != null) { mAction(source); return true; }
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        Resolve();
        if (mMethod == null)
        {
            Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
            return false;
        }
        ParameterInfo[] infos = mMethod.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            object v = (mParameters != null && i < mParameters.Length && mParameters[i] != null) ? mParameters[i].value : null;
            Type pt = infos[i].ParameterType;
            if (v == null && pt == typeof(GameObject)) v = source;
            else if (v is Component c && pt == typeof(GameObject)) v = c.gameObject;
            else if (v is GameObject g && typeof(Component).IsAssignableFrom(pt)) v = g.GetComponent(pt);
            if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
            args[i] = v;
        }
        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is Callback cb) return mCallback != null && mCallback.Equals(cb);
        if (obj is EventDelegate d)
        {
            if (mCallback != null || d.mCallback != null) return mCallback != null && mCallback.Equals(d.mCallback);
            if (mAction != null || d.mAction != null) return mAction != null && mAction.Equals(d.mAction);
            return mTarget == d.mTarget && mMethodName == d.mMethodName && mTarget != null;
        }
        return false;
    }

    public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

    public override string ToString()
    {
        if (mAction != null) return "Action(" + mAction.Method.Name + ")";
        if (mCallback != null) return mCallback.Method.Name;
        return (mTarget != null ? mTarget.GetType().Name : "null") + "/" + mMethodName;
    }

    // ---- list helpers ----

    /// <summary>Runs every entry of the list; one-shot entries are removed after running.</summary>
    public static void Execute(List<EventDelegate> list, GameObject source)
    {
        if (list == null || list.Count == 0) return;
        EventDelegate[] copy = list.ToArray();
        foreach (EventDelegate del in copy)
        {
            if (del == null) continue;
            del.Execute(source);
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }
}
