// Stands in for DOTween's tween types (DG.Tweening: Tween, Tweener, Sequence, Ease, TweenCallback).
// A plain replacement, not the library: a tween moves a value from where it is when it starts
// (after its delay) to its end value over its duration, eased, and fires OnComplete at the end.
// Tweens advance on the engine's simulated clock through DOTween's runner (see DOTween.cs).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>Easing curves. Those the scripts name, plus Linear and OutQuad (the default).</summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutQuart,
        InQuint,
        OutCirc,
    }

    /// <summary>A running tween or sequence.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal TweenCallback onComplete;

        internal bool active = true;        // false once killed
        internal bool started;              // reached its start: settings and contents are locked
        internal bool completed;
        internal Sequence sequenceParent;   // set when appended to a sequence
        internal float elapsedDelay;
        internal bool delayComplete;
        internal float position;            // seconds into the tween (delay excluded)

        /// <summary>Moves the tween to a time (0..duration) and applies its value there.</summary>
        internal abstract void GoTo(float to);

        /// <summary>Reaching the end: OnComplete, then the kill when auto-kill is on and the tween
        /// stands alone (a nested tween lives as long as its sequence).</summary>
        internal void Finish()
        {
            if (completed) return;
            completed = true;
            DOTween.SafeCall(onComplete);
            if (autoKill && sequenceParent == null) DOTween.Manager.Kill(this);
        }

        internal virtual void OnKill() { active = false; }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutQuart: { float u = 1 - t; return 1 - u * u * u * u; }
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutCirc: { float u = t - 1; return (float)Math.Sqrt(1 - u * u); }
                default: return t;
            }
        }
    }

    /// <summary>A tween of one value. Its start value is read when it starts.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        /// <param name="startup">Reads the start value and returns what applies the eased
        /// fraction (0 = start, 1 = end value).</param>
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration < 0 ? 0 : duration;
            this.startup = startup;
            DOTween.Manager.Add(this);
        }

        internal override void GoTo(float to)
        {
            if (!active || completed) return;
            if (!started)
            {
                started = true;
                apply = startup();
            }
            position = to >= duration ? duration : (to < 0 ? 0 : to);
            float fraction = duration <= 0 ? 1 : position / duration;
            apply(position >= duration ? 1 : Evaluate(ease, fraction));
            if (position >= duration) Finish();
        }
    }

    /// <summary>Tweens placed one after another on a timeline and played as one.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Manager.Add(this);
        }

        /// <summary>Puts a tween at a time of the timeline; its own delay moves it later. A
        /// sequence that has started is locked, as in DOTween: the tween is then not added and
        /// plays on its own.</summary>
        internal void Insert(float at, Tween t)
        {
            if (t == null || !active || !t.active) return;
            if (started)
            {
                UnityEngine.Debug.LogWarning("DOTween: the Sequence has started and is now locked; a tween can only be added before it starts");
                return;
            }
            if (t.started || t.sequenceParent != null)
            {
                UnityEngine.Debug.LogWarning("DOTween: a tween that has started or is already in a Sequence cannot be added to a Sequence");
                return;
            }
            DOTween.Manager.Remove(t);
            at += t.delay;
            t.delay = 0;
            t.delayComplete = true;
            t.sequenceParent = this;
            t.autoKill = false;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            if (at + t.duration > duration) duration = at + t.duration;
        }

        internal override void GoTo(float to)
        {
            if (!active || completed) return;
            started = true;
            position = to >= duration ? duration : (to < 0 ? 0 : to);
            for (int i = 0; i < items.Count && active; i++)
            {
                float at = items[i].Key;
                Tween t = items[i].Value;
                if (t.completed || position < at) continue;
                DOTween.Step(t, () => t.GoTo(position - at));
            }
            if (active && position >= duration) Finish();
        }

        internal override void OnKill()
        {
            base.OnKill();
            foreach (var item in items) item.Value.active = false;
        }
    }
}
