// Stand-in for the Unity engine (not Unity): GameObject — components, activation, finding, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool activeFlag = true;
        /// <summary>True for prefab templates (held by Resources, not in the scene, never run).</summary>
        internal bool template;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool template, bool rect = false)
        {
            this.name = name;
            this.template = template;
            tf = rect ? new RectTransform() : new Transform();
            tf.go = this;
            components.Add(tf);
            if (!template) Engine.roots.Add(this);
        }

        public Transform transform => tf;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored as the layer here, while Unity reports an error for a layer outside 0
        /// to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged". Unity reports an
        /// error when a tag is set that is not defined in the project's tag list.
        /// </summary>
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        public bool CompareTag(string t) => tagName == t;

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy
        {
            get
            {
                if (template || destroyed) return false;
                for (Transform t = tf; !(t is null); t = t.parentTf)
                    if (!t.go.activeFlag) return false;
                return true;
            }
        }
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            bool before = activeInHierarchy;
            activeFlag = value;
            bool after = activeInHierarchy;
            if (!before && after) Engine.Activate(this);
            else if (before && !after) Engine.Deactivate(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tf;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && GetComponent(need) is null && !need.IsAbstract) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Subtree(includeInactive)) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            foreach (var go in Subtree(includeInactive)) l.AddRange(go.GetComponents<T>());
            return l.ToArray();
        }

        /// <summary>This object and its descendants, depth first (only active ones unless asked).</summary>
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !template) yield break;
            if (!includeInactive && template && !activeFlag) yield break;
            yield return this;
            foreach (var child in tf.children.ToArray())
                foreach (var g in child.go.Subtree(includeInactive)) yield return g;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            // Here messages reach the components whether or not the object is active in the
            // hierarchy, while Unity sends no messages to inactive objects.
            foreach (var c in components.ToArray())
                if (!c.destroyed && c is MonoBehaviour && Engine.CallMessage(c, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding in the scene ----
        /// <summary>An active object by name, or by a "a/b" path (a leading "/" anchors it at a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool anchored = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var root in Engine.roots.ToArray())
                foreach (var go in root.Subtree(false))
                    if (go.name == parts[parts.Length - 1] && PathMatches(go, parts, anchored)) return go;
            return null;
        }
        static bool PathMatches(GameObject go, string[] parts, bool anchored)
        {
            Transform t = go.tf;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t is null || t.go.name != parts[i]) return false;
                t = t.parentTf;
            }
            return !anchored || t is null;
        }
    }
}
