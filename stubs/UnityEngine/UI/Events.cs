// Stands in for Unity's UnityEngine.Events: the UnityAction delegates and the UnityEvent lists
// of listeners that uGUI components raise (Button.onClick, InputField.onEndEdit, ...).
// Only runtime listeners: the prefab loader binds "path:Component.method" through AddListener.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Shared listener list: listeners run in the order they were added; one added
    /// while the event runs takes effect from the next call.</summary>
    public abstract class UnityEventBase
    {
        readonly List<System.Delegate> listeners = new List<System.Delegate>();

        protected void Add(System.Delegate call) { if (call != null) listeners.Add(call); }
        protected System.Delegate[] Snapshot() { return listeners.ToArray(); }
    }

    /// <summary>An event without argument.</summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void Invoke()
        {
            foreach (System.Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    /// <summary>An event with one argument (the prefab loader binds "path:Component.method" through
    /// AddListener; one AddListener only, so the engine finds it by name).</summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (System.Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
