// Replacement for the iTween library (not the library): only what the game scripts call —
// iTween.MoveTo, MoveBy, RotateBy, Hash, Resume and the EaseType/LoopType values — on the engine
// stand-in's simulated clock. Each call adds an iTween component to the object; its Update moves
// the object by Time.deltaTime (so a delay, the time and the speed are in simulated seconds), and
// at the end of each run it sends the "oncomplete" message; a tween that does not loop then
// removes itself. A new move (MoveTo/MoveBy) or rotation on an object replaces the one running
// there, so a script may aim a move again while the last one is under way.
//
// Keys of the hashtable (case does not matter, "easeType" is "easetype"):
//   x, y, z, amount  MoveBy: world units along the object's own axes (its rotation, not its scale);
//                    RotateBy: whole turns about the object's own axes (z 1 = 360 degrees);
//                    MoveTo: the coordinates to reach (the others keep theirs)
//   position         MoveTo: the point to reach (a Vector3 or a Transform), before x/y/z
//   islocal          MoveTo: position and x/y/z are local coordinates (default world)
//   time             seconds a run takes (default 1)
//   speed            instead of time: units per second (MoveTo/MoveBy) or degrees per second
//                    (RotateBy); when both are given, speed decides
//   delay            seconds before the tween starts
//   easetype         EaseType or its name (default easeOutExpo)
//   looptype         LoopType or its name: none (default), loop (back to the start, again),
//                    pingPong (there and back, again)
//   oncomplete, oncompletetarget, oncompleteparams
//                    the message sent at the end of each run, to that object (default the tween's
//                    own), with that value
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    enum Kind { MoveTo, MoveBy, RotateBy }

    /// <summary>The tweens made so far and not yet removed.</summary>
    static readonly List<iTween> tweens = new List<iTween>();

    /// <summary>A hashtable of the arguments, given as name, value, name, value...</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments; the last is left out");
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the object to a position.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.MoveTo, args);

    /// <summary>Moves the object by an amount along its own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, Kind.MoveBy, args);

    /// <summary>Turns the object by an amount of whole turns about its own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, Kind.RotateBy, args);

    /// <summary>Lets every tween that was stopped by disabling its component run on.</summary>
    public static void Resume()
    {
        tweens.RemoveAll(t => !t);
        foreach (iTween t in tweens.ToArray()) if (!t.finished) t.enabled = true;
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) { Debug.LogError("iTween." + kind + ": no target"); return; }
        var clean = new Hashtable();
        if (args != null)
            foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (iTween old in target.GetComponents<iTween>())
            if (!old.finished && (old.kind == Kind.RotateBy) == (kind == Kind.RotateBy)) old.Remove();
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.args = clean;
        tw.delayLeft = tw.Float("delay", 0f);
        tw.ease = tw.Parse("easetype", EaseType.easeOutExpo);
        tw.loop = tw.Parse("looptype", LoopType.none);
        tweens.Add(tw);
    }

    Kind kind;
    Hashtable args = new Hashtable();
    EaseType ease;
    LoopType loop;
    float delayLeft, duration, elapsed;
    bool started, finished, forward = true;
    Vector3 from, to;        // MoveTo
    Vector3 amount, applied; // MoveBy (units) and RotateBy (degrees): the whole amount and how much is done

    void Update()
    {
        if (finished) return;
        float dt = Time.deltaTime;
        if (!started)
        {
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
            }
            Begin();
            started = true;
        }
        elapsed += dt;
        float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(Ease(forward ? p : 1f - p));
        if (p >= 1f) RunEnded();
    }

    void Begin()
    {
        float distance;
        if (kind == Kind.MoveTo)
        {
            bool local = args["islocal"] is bool b && b;
            from = local ? transform.localPosition : transform.position;
            to = from;
            object pos = args["position"];
            if (pos is Transform t) to = local ? t.localPosition : t.position;
            else if (pos is Vector3 v) to = v;
            else if (pos is Vector2 v2) to = new Vector3(v2.x, v2.y, from.z);
            to = new Vector3(Float("x", to.x), Float("y", to.y), Float("z", to.z));
            distance = Vector3.Distance(from, to);
        }
        else
        {
            Vector3 a = args["amount"] is Vector3 av ? av : Vector3.zero;
            a = new Vector3(Float("x", a.x), Float("y", a.y), Float("z", a.z));
            amount = kind == Kind.RotateBy ? a * 360f : a;
            applied = Vector3.zero;
            distance = amount.magnitude;
        }
        float speed = Float("speed", 0f);
        duration = args.ContainsKey("speed") && speed > 0f ? distance / speed : Float("time", 1f);
    }

    void Apply(float e)
    {
        switch (kind)
        {
            case Kind.MoveTo:
                Vector3 p = Vector3.LerpUnclamped(from, to, e);
                if (args["islocal"] is bool b && b) transform.localPosition = p; else transform.position = p;
                break;
            case Kind.MoveBy:
                transform.Translate(amount * e - applied, Space.Self);
                applied = amount * e;
                break;
            case Kind.RotateBy:
                transform.Rotate(amount * e - applied, Space.Self);
                applied = amount * e;
                break;
        }
    }

    void RunEnded()
    {
        switch (loop)
        {
            case LoopType.loop:
                Apply(0f);
                elapsed = duration > 0f ? elapsed - duration : 0f;
                break;
            case LoopType.pingPong:
                forward = !forward;
                elapsed = duration > 0f ? elapsed - duration : 0f;
                break;
            default:
                Remove();
                break;
        }
        Complete();
    }

    void Complete()
    {
        if (!(args["oncomplete"] is string message) || message.Length == 0) return;
        object target = args["oncompletetarget"];
        GameObject to = target is GameObject g ? g : target is Component c ? c.gameObject : gameObject;
        if (to) to.SendMessage(message, args["oncompleteparams"], SendMessageOptions.RequireReceiver);
    }

    void Remove()
    {
        finished = true;
        tweens.Remove(this);
        Destroy(this);
    }

    void OnDestroy() { tweens.Remove(this); }

    /// <summary>The share of the way done after the share t of the time.</summary>
    float Ease(float t)
    {
        if (ease == EaseType.linear) return t;
        return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); // easeOutExpo: fast, then slowing down
    }

    float Float(string key, float fallback)
    {
        object v = args[key];
        if (v == null) return fallback;
        try { return Convert.ToSingle(v, CultureInfo.InvariantCulture); }
        catch { Debug.LogError("iTween: " + key + " is not a number: " + v); return fallback; }
    }

    T Parse<T>(string key, T fallback) where T : struct, Enum
    {
        object v = args[key];
        if (v is T e) return e;
        if (v is string s && Enum.TryParse(s, true, out T parsed)) return parsed;
        if (v != null) Debug.LogError("iTween: unknown " + key + " " + v);
        return fallback;
    }
}
