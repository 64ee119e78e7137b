// Stand-in for the Unity engine (not Unity): the scene (its root objects), the lifecycle messages
// called by reflection (private methods too), activation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method by name, searched from the most derived class up, public or private.
        /// argCount 0 or 1 is preferred; a method with the other count (at most 1) is the fallback.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount) { found = m; break; }
                    if (n <= 1 && fallback == null) fallback = m;
                }
            found = found ?? fallback;
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a lifecycle message (no argument) if the object has it; exceptions are logged.</summary>
        internal static void Call(Component target, string name)
        {
            var m = FindMethod(target.GetType(), name, 0);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                object r = m.Invoke(target, null);
                // Any lifecycle message that returns an IEnumerator is started as a coroutine
                // here, Awake and OnEnable included. Unity runs Start that way but does not let
                // Awake act as a coroutine.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception ex) { LogException(ex); }
        }

        internal static bool HasMethod(Type t, string name) { var m = FindMethod(t, name, 0); return m != null && m.GetParameters().Length == 0; }

        /// <summary>SendMessage on one component: the method with one parameter gets the value,
        /// one without parameters is called without it. Returns whether a method was found.</summary>
        internal static bool CallMessage(object target, string name, object value)
        {
            var m = FindMethod(target.GetType(), name, value != null ? 1 : 0);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value != null && !pt.IsInstanceOfType(value))
                {
                    try { value = Convert.ChangeType(value, pt); }
                    catch { Debug.LogError("SendMessage " + name + ": argument " + value.GetType().Name + " does not fit " + pt.Name); return true; }
                }
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception ex) { LogException(ex); }
            return true;
        }

        internal static void LogException(Exception ex)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Debug.LogException(ex);
        }

        // ---- activation ----
        /// <summary>A component on an active object: Awake once, then OnEnable when enabled.</summary>
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !b.enableCalled && !c.destroyed && c.go.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        /// <summary>The object just became active in the hierarchy: wake it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (!c.destroyed && go.activeInHierarchy) Wake(c);
            foreach (var child in go.tf.children.ToArray())
                if (child.go.activeFlag) Activate(child.go);
        }

        /// <summary>The object just became inactive in the hierarchy: OnDisable and its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is Behaviour b) Sleep(b);
                if (c is MonoBehaviour mb) Scheduler.Stop(mb, r => true);
            }
            foreach (var child in go.tf.children.ToArray())
                if (child.go.activeFlag) Deactivate(child.go);
        }

        // ---- destruction ----
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add((obj, Time.time + Math.Max(0f, t))); }

        /// <summary>End of frame: destroys what is due.</summary>
        internal static void FlushDestroyQueue()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.FindAll(d => d.at <= Time.time + 1e-5f);
            destroyQueue.RemoveAll(d => d.at <= Time.time + 1e-5f);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (!(go.tf.parentTf is null)) go.tf.parentTf.children.Remove(go.tf);
                else roots.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject.");
            else if (obj is Component c)
            {
                if (c is Behaviour b) Sleep(b);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go?.components.Remove(c);
                if (c is MonoBehaviour mb) Scheduler.Forget(mb);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour mb) Scheduler.Forget(mb);
            }
            go.destroyed = true;
            foreach (var child in go.tf.children.ToArray()) DestroyTree(child.go);
        }

        // ---- queries ----
        internal static IEnumerable<Object> AllLive(Type type)
        {
            bool wantGo = type == typeof(GameObject);
            foreach (var root in roots.ToArray())
                foreach (var go in root.Subtree(false))
                {
                    if (wantGo) { yield return go; continue; }
                    foreach (var c in go.components.ToArray())
                        if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
                }
        }

        /// <summary>The MonoBehaviours on active objects, in hierarchy order.</summary>
        internal static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var root in roots.ToArray())
                foreach (var go in root.Subtree(false))
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && !c.destroyed) list.Add(mb);
            return list;
        }
    }
}
