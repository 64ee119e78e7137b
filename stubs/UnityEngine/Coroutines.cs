// Stand-in for the Unity engine (not Unity): coroutines, yield instructions and Invoke timers,
// stepped by the player's frame loop on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>Real-world work (an HTTP request): a coroutine yielding it resumes at the next frame,
    /// the frame loop blocking until Block() returns, so runs do not depend on network timing.</summary>
    public interface IBlockingYield { bool isDone { get; } void Block(); }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>A running coroutine. Yielding it from another coroutine waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // what it waits for
        internal int phase;            // 0 after Update, 1 end of frame, 2 after FixedUpdate
        internal int resumeFrame;
        internal float resumeTime;
        internal Func<bool> until;     // resumes when true
        internal Coroutine waitingOn;  // a nested coroutine: resumes as soon as it ends
        internal Coroutine() { }
    }

    internal static class Scheduler
    {
        internal const int AfterUpdate = 0, EndOfFrame = 1, AfterFixed = 2;
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.go is null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, root = routine };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the coroutine until its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            c.until = null;
            c.waitingOn = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex); Finish(c); return; }
                if (c.done) return; // stopped from inside
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.phase = AfterUpdate;
                c.resumeFrame = Time.frameCount + 1;
                c.resumeTime = 0;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: c.resumeTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: c.phase = EndOfFrame; c.resumeFrame = Time.frameCount; return;
                    case WaitForFixedUpdate _: c.phase = AfterFixed; return;
                    case Coroutine other: c.until = () => other.done; c.waitingOn = other; c.resumeFrame = Time.frameCount; return;
                    case CustomYieldInstruction cy: c.until = () => !cy.keepWaiting; c.resumeFrame = Time.frameCount; return;
                    case IBlockingYield b: c.until = () => { if (!b.isDone) b.Block(); return true; }; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default:
                        // Unity waits a single frame for an arbitrary yielded object. Here, any
                        // object with a public bool isDone or keepWaiting holds the coroutine
                        // until it reports done.
                        var waiter = Waiter(y);
                        if (waiter != null) { c.until = waiter; c.resumeFrame = Time.frameCount; }
                        return;
                }
            }
        }

        /// <summary>Any object with a public bool isDone (WWW, ResourceRequest, AsyncOperation) or keepWaiting.</summary>
        static Func<bool> Waiter(object y)
        {
            var t = y.GetType();
            var p = t.GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.PropertyType == typeof(bool)) return () => (bool)p.GetValue(y);
            var f = t.GetField("isDone", BindingFlags.Public | BindingFlags.Instance);
            if (f != null && f.FieldType == typeof(bool)) return () => (bool)f.GetValue(y);
            var k = t.GetProperty("keepWaiting", BindingFlags.Public | BindingFlags.Instance);
            if (k != null && k.PropertyType == typeof(bool)) return () => !(bool)k.GetValue(y);
            return null;
        }

        static void Finish(Coroutine c)
        {
            c.done = true; c.stack.Clear(); running.Remove(c);
            foreach (var w in running.ToArray())
                if (ReferenceEquals(w.waitingOn, c) && !w.done && Object.Alive(w.owner) && w.owner.go.activeInHierarchy) Step(w);
        }

        /// <summary>Resumes the coroutines of this phase whose wait is over.</summary>
        internal static void Tick(int phase)
        {
            foreach (var c in running.ToArray())
            {
                if (c.done || c.phase != phase) continue;
                if (!Object.Alive(c.owner) || c.owner.go is null || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                if (Time.frameCount < c.resumeFrame || Time.time + 1e-5f < c.resumeTime) continue;
                bool ready;
                try { ready = c.until == null || c.until(); }
                catch (Exception ex) { Engine.LogException(ex); ready = true; }
                if (ready) Step(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in running.ToArray())
                if (ReferenceEquals(c.owner, owner) && which(c)) Finish(c);
        }

        internal static void Forget(MonoBehaviour owner)
        {
            Stop(owner, c => true);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));
        }

        // ---- Invoke / InvokeRepeating ----
        sealed class Pending { public MonoBehaviour owner; public string name; public float due, rate; }
        static readonly List<Pending> invokes = new List<Pending>();

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            invokes.Add(new Pending { owner = owner, name = name, due = Time.time + Math.Max(0f, time), rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.name == name));

        /// <summary>Calls the invokes that are due; a repeating one catches up (several calls in a frame
        /// when its rate is shorter than the frame step).</summary>
        internal static void RunInvokes()
        {
            float now = Time.time + 1e-5f;
            for (int guard = 0; guard < 1000; guard++)
            {
                Pending next = null;
                foreach (var i in invokes) if (i.due <= now && (next == null || i.due < next.due)) next = i;
                if (next == null) return;
                if (!Object.Alive(next.owner)) { invokes.Remove(next); continue; }
                // A rate of zero or below makes InvokeRepeating act as a single Invoke, while
                // Unity rejects such a repeat rate with an exception.
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                var m = Engine.FindMethod(next.owner.GetType(), next.name, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.name + " couldn't be called."); continue; }
                Engine.CallMessage(next.owner, next.name, null);
            }
        }

        // ---- engine timers (animation events, delayed engine work) ----
        sealed class Timer { public Object owner; public float due; public Action act; }
        static readonly List<Timer> timers = new List<Timer>();

        internal static void After(Object owner, float seconds, Action act) => timers.Add(new Timer { owner = owner, due = Time.time + seconds, act = act });
        internal static void CancelTimers(Object owner) => timers.RemoveAll(t => ReferenceEquals(t.owner, owner));

        internal static void RunTimers()
        {
            float now = Time.time + 1e-5f;
            var due = timers.FindAll(t => t.due <= now);
            if (due.Count == 0) return;
            timers.RemoveAll(t => t.due <= now);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (var t in due)
            {
                if (!(t.owner is null) && !Object.Alive(t.owner)) continue;
                try { t.act(); } catch (Exception ex) { Engine.LogException(ex); }
            }
        }
    }
}
