// Stand-in for the Unity engine (not Unity): Component, Behaviour (enabled) and MonoBehaviour
// (coroutines, Invoke, messages). The frame loop that calls them is in Engine.cs / Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject => go;
        public Transform transform => go?.tf;
        /// <summary>
        /// The setter stores any string unchecked, while Unity reports an error for a tag that is
        /// not in the project's tag list.
        /// </summary>
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool enableCalled;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go is null || !go.activeInHierarchy || destroyed) return;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && !(go is null) && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.GetParameters().Length == 1 ? m.Invoke(this, new[] { value }) : m.Invoke(this, null);
            return r is IEnumerator e ? Scheduler.Start(this, e, methodName) : null;
        }
        public void StopCoroutine(string methodName) => Scheduler.Stop(this, c => c.methodName == methodName);
        public void StopCoroutine(IEnumerator routine) => Scheduler.Stop(this, c => ReferenceEquals(c.root, routine));
        public void StopCoroutine(Coroutine routine) => Scheduler.Stop(this, c => ReferenceEquals(c, routine));

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Scheduler.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Scheduler.CancelInvokes(this, methodName);
    }
}
