// Stands in for DOTween's shortcut and settings extension methods (DG.Tweening): transform
// DOMove/DOLocalMove/DOScale/DORotate, DOKill, and SetEase/SetDelay/SetAutoKill/OnComplete/Append.
// Only the overloads the scripts call.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return e => target.position = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        /// <summary>Moves the local position to endValue.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return e => target.localPosition = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        /// <summary>Scales the local scale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        /// <summary>Scales the local scale uniformly to endValue.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Rotates to the world Euler angles endValue, each axis the short way round
        /// (DOTween's RotateMode.Fast).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 change = new Vector3(ShortAngle(endValue.x - from.x), ShortAngle(endValue.y - from.y), ShortAngle(endValue.z - from.z));
                return e => target.eulerAngles = e >= 1 ? endValue : from + change * e;
            });
        }

        static float ShortAngle(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Kills the stand-alone tweens of this target (completing them first when asked);
        /// tweens inside a sequence play on. Returns how many were killed.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Manager.KillTarget(target, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && !t.started) t.ease = ease;
            return t;
        }

        /// <summary>Waits that long before starting (inside a sequence, the tween is placed later).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started && t.sequenceParent == null) t.delay = delay < 0 ? 0 : delay;
            return t;
        }

        /// <summary>Whether the tween is killed when it completes (true by default).</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && !t.started && t.sequenceParent == null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null) s.Insert(s.duration, t);
            return s;
        }
    }
}
