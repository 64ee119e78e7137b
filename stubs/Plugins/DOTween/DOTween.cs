// Stands in for DOTween's DOTween class and its update loop (DG.Tweening). Not the library: the
// live tweens are kept in one list, and a hidden runner object created on first use advances them
// each frame by the engine's Time.deltaTime (scaled time, as DOTween's default update).
// As DOTween's safe mode, a tween whose target was destroyed or whose callback throws is killed
// or logged instead of stopping the others.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty sequence; it plays from the next frame.</summary>
        public static Sequence Sequence() { return new DG.Tweening.Sequence(); }

        /// <summary>A virtual tween: calls the setter with a float going from startValue to
        /// endValue over the duration.</summary>
        public static Tweener To(TweenCallback<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(setter, duration, () => e => setter(startValue + (endValue - startValue) * e));
        }

        internal static readonly TweenManager Manager = new TweenManager();

        internal static void SafeCall(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween: a tween callback threw: " + e); }
        }

        /// <summary>Runs one step of a tween; a destroyed target or a failing setter kills it.</summary>
        internal static void Step(Tween t, Action step)
        {
            if (t.target is UnityEngine.Object o && o == null)
            {
                Manager.Kill(t);
                return;
            }
            try { step(); }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween failed and was killed: " + e.Message);
                Manager.Kill(t);
            }
        }
    }

    /// <summary>The live stand-alone tweens and sequences (nested tweens are driven by their sequence).</summary>
    internal sealed class TweenManager
    {
        readonly List<Tween> tweens = new List<Tween>();
        DOTweenRunner runner;

        internal void Add(Tween t)
        {
            tweens.Add(t);
            EnsureRunner();
        }

        internal void Remove(Tween t) { tweens.Remove(t); }

        internal void Kill(Tween t)
        {
            if (!t.active) return;
            t.OnKill();
            if (t.sequenceParent != null) t.completed = true;
            tweens.Remove(t);
        }

        /// <summary>Kills the stand-alone tweens of a target (DOKill); returns how many.</summary>
        internal int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                if (complete && !t.completed) DOTween.Step(t, () => t.GoTo(t.duration));
                Kill(t);
                n++;
            }
            return n;
        }

        /// <summary>Advances every live tween by one frame. Tweens made during this step start
        /// on the next frame.</summary>
        internal void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.completed) continue;
                float dt = deltaTime;
                if (!t.delayComplete)
                {
                    t.elapsedDelay += dt;
                    if (t.elapsedDelay < t.delay) continue;
                    dt = t.elapsedDelay - t.delay;
                    t.delayComplete = true;
                }
                float to = t.position + dt;
                DOTween.Step(t, () => t.GoTo(to));
            }
        }

        void EnsureRunner()
        {
            if (runner != null) return;
            GameObject go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideInHierarchy;   // not one of the game's objects: `show` leaves it out
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenRunner>();
        }
    }

    /// <summary>The hidden object's behaviour: advances the tweens each frame.</summary>
    public sealed class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Manager.Update(Time.deltaTime); }
    }
}
