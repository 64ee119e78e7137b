// Replacement for the FingerGestures library's FingerGestures class (not the library): the
// component the scene keeps on SystemCompoment/FingerGestures (GameMain.fg) beside the shared
// recognizers (so the tutorial turns gestures off by deactivating that object), SwipeDirection,
// and the delivery of the gestures that the player's commands make, which the engine stand-in
// raises through Player.Dragged/Swiped/Tapped:
//   drag path dx dy  -> FingerGestures.Drag(object, (dx, dy))
//   swipe path dir   -> FingerGestures.Swipe(object, dir)   (a 200 px move in that direction)
//   tap path         -> FingerGestures.Tap(object)
// A gesture of a kind is made only while some recognizer of that kind (DragRecognizer,
// SwipeRecognizer, TapRecognizer) is enabled on an active object. It is then sent as a message
// (OnDrag/OnSwipe/OnTap, to the handlers that take that gesture) to the object it was made on (its
// Selection) and to every object that carries such an enabled recognizer, each object once. An
// object that carries recognizers of that kind, all disabled, has turned the gesture off for itself
// and is not sent it as a Selection.
// The drag hook also plays NGUI's part for scripts that take NGUI's OnPress(bool)/OnDrag(Vector2)
// messages directly (DragSpin): a press, one drag of the whole delta and a release on the object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    /// <summary>The main direction of a swipe.</summary>
    public enum SwipeDirection { None = 0, Right = 1, Left = 2, Up = 4, Down = 8 }

    /// <summary>The length of the player's swipe, in screen pixels.</summary>
    public const float SwipeLength = 200f;
    /// <summary>How long the player's swipe takes, in seconds.</summary>
    public const float SwipeDuration = 0.1f;

#pragma warning disable CA2255
    /// <summary>Subscribes to the player's commands when the assembly holding the scripts loads.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void HookPlayer()
    {
        Player.Dragged += (go, delta) => { NguiDrag(go, delta); Drag(go, delta); };
        Player.Swiped += (go, dir) =>
        {
            SwipeDirection d = ParseDirection(dir);
            if (d == SwipeDirection.None) Debug.Log("swipe: unknown direction " + dir);
            else Swipe(go, d);
        };
        Player.Tapped += go => Tap(go);
    }
#pragma warning restore CA2255

    static SwipeDirection ParseDirection(string dir)
    {
        switch ((dir ?? "").Trim().ToLowerInvariant())
        {
            case "up": return SwipeDirection.Up;
            case "down": return SwipeDirection.Down;
            case "left": return SwipeDirection.Left;
            case "right": return SwipeDirection.Right;
            default: return SwipeDirection.None;
        }
    }

    /// <summary>A drag on target by delta screen pixels: OnDrag Started, Updated (DeltaMove =
    /// delta), Ended. False when no DragRecognizer is listening.</summary>
    public static bool Drag(GameObject target, Vector2 delta)
    {
        var receivers = Receivers<DragRecognizer>(target, out DragRecognizer rec);
        if (rec == null) return false;
        Vector2 start = ScreenPosition(target);
        Send(receivers, rec.EventMessageName, new DragGesture
        {
            Phase = ContinuousGesturePhase.Started, StartPosition = start, Position = start,
            DeltaMove = Vector2.zero, TotalMove = Vector2.zero, Selection = target, Recognizer = rec
        });
        Send(receivers, rec.EventMessageName, new DragGesture
        {
            Phase = ContinuousGesturePhase.Updated, StartPosition = start, Position = start + delta,
            DeltaMove = delta, TotalMove = delta, Selection = target, Recognizer = rec
        });
        Send(receivers, rec.EventMessageName, new DragGesture
        {
            Phase = ContinuousGesturePhase.Ended, StartPosition = start, Position = start + delta,
            DeltaMove = Vector2.zero, TotalMove = delta, Selection = target, Recognizer = rec
        });
        return true;
    }

    /// <summary>A swipe on target: Move is SwipeLength pixels in the direction, done in
    /// SwipeDuration seconds. False when no SwipeRecognizer is listening.</summary>
    public static bool Swipe(GameObject target, SwipeDirection direction)
    {
        Vector2 move;
        switch (direction)
        {
            case SwipeDirection.Up: move = new Vector2(0f, SwipeLength); break;
            case SwipeDirection.Down: move = new Vector2(0f, -SwipeLength); break;
            case SwipeDirection.Left: move = new Vector2(-SwipeLength, 0f); break;
            case SwipeDirection.Right: move = new Vector2(SwipeLength, 0f); break;
            default: return false;
        }
        var receivers = Receivers<SwipeRecognizer>(target, out SwipeRecognizer rec);
        if (rec == null) return false;
        Vector2 start = ScreenPosition(target);
        Send(receivers, rec.EventMessageName, new SwipeGesture
        {
            StartPosition = start, Position = start + move, Move = move, Direction = direction,
            Duration = SwipeDuration, Velocity = SwipeLength / SwipeDuration, Selection = target, Recognizer = rec
        });
        return true;
    }

    /// <summary>A tap on target. False when no TapRecognizer is listening.</summary>
    public static bool Tap(GameObject target)
    {
        var receivers = Receivers<TapRecognizer>(target, out TapRecognizer rec);
        if (rec == null) return false;
        Vector2 at = ScreenPosition(target);
        Send(receivers, rec.EventMessageName, new TapGesture { StartPosition = at, Position = at, Selection = target, Recognizer = rec });
        return true;
    }

    /// <summary>The objects a gesture of kind R goes to: the target first (unless it turned the
    /// kind off), then each object with an enabled R. Empty, with first null, when no R listens.</summary>
    static List<GameObject> Receivers<R>(GameObject target, out R first) where R : GestureRecognizer
    {
        var receivers = new List<GameObject>();
        first = null;
        foreach (R r in FindObjectsOfType<R>())
            if (r.enabled && r.gameObject.activeInHierarchy)
            {
                if (first == null) first = r;
                if (!receivers.Contains(r.gameObject)) receivers.Add(r.gameObject);
            }
        if (first == null) return receivers;
        if (target != null && target.activeInHierarchy && !receivers.Contains(target)
            && target.GetComponents<R>().Length == 0)
            receivers.Insert(0, target);
        else if (receivers.Remove(target))
            receivers.Insert(0, target);
        return receivers;
    }

    /// <summary>As SendMessage, but only to handlers that take this gesture (or nothing), so that
    /// NGUI's OnDrag(Vector2) on the same object is not handed a DragGesture.</summary>
    static void Send(List<GameObject> receivers, string message, Gesture gesture)
    {
        foreach (GameObject go in receivers)
        {
            if (go == null || !go.activeInHierarchy) continue;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = FindHandler(mb.GetType(), message, gesture.GetType());
                if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? null : gesture);
            }
        }
    }

    static Vector2 ScreenPosition(GameObject go)
    {
        Camera cam = Camera.main;
        if (cam == null || go == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
        return cam.WorldToScreenPoint(go.transform.position);
    }

    // ---- NGUI's press and drag messages, for scripts that take them without NGUI's widgets ----
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>OnPress(true), OnDrag(delta), OnPress(false) to each script on the object that has
    /// those handlers and no OnPlayerDrag of its own (NGUI's replacement widgets take the player's
    /// drag through OnPlayerDrag already).</summary>
    static void NguiDrag(GameObject go, Vector2 delta)
    {
        if (go == null || !go.activeInHierarchy) return;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb == null) continue;
            Type t = mb.GetType();
            if (FindHandler(t, "OnPlayerDrag", typeof(Vector2)) != null) continue;
            MethodInfo press = FindHandler(t, "OnPress", typeof(bool));
            MethodInfo drag = FindHandler(t, "OnDrag", typeof(Vector2));
            if (press == null && drag == null) continue;
            Invoke(mb, press, true);
            Invoke(mb, drag, delta);
            Invoke(mb, press, false);
        }
    }

    /// <summary>A method by name, most derived first, public or private, whose one parameter takes
    /// the argument type (or, for a gesture, one without parameters).</summary>
    static MethodInfo FindHandler(Type type, string name, Type argument)
    {
        MethodInfo bare = null;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(Members))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argument)) return m;
                if (ps.Length == 0 && bare == null && typeof(Gesture).IsAssignableFrom(argument)) bare = m;
            }
        return bare;
    }

    static void Invoke(MonoBehaviour mb, MethodInfo m, object arg)
    {
        if (m == null || mb == null || !mb.gameObject.activeInHierarchy) return;
        try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
    }
}
