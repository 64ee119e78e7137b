// Stand-in for the Unity engine (not Unity): the player — the frame loop (the host's part) and the
// typed commands of DESIGN.md (show, tap, type, drag, swipe, key, wait, prefs, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Frames run after each command (other than wait).</summary>
        public static int FramesPerCommand = 3;
        /// <summary>Hook for the physics stand-in: called once per fixed step, after FixedUpdate.</summary>
        public static event Action FixedStep;
        /// <summary>Hooks for input libraries outside the engine (the FingerGestures replacement):
        /// raised by the drag, swipe and tap commands after the messages they send themselves.</summary>
        public static event Action<GameObject, Vector2> Dragged;
        public static event Action<GameObject, string> Swiped;
        public static event Action<GameObject> Tapped;
        static float fixedAccum;

        /// <summary>Runs one frame: Start (pending), FixedUpdate (+ physics), Update, invokes, timers
        /// and coroutines, LateUpdate, end-of-frame coroutines and the destroy queue.</summary>
        public static void Frame()
        {
            try
            {
                Engine.FlushDestroyQueue();  // what a command destroyed goes before this frame, as after Unity's input frame
                Time.Advance();
                Input.NextFrame();
                var behaviours = Engine.ActiveBehaviours();
                RunStarts(behaviours);

                fixedAccum += Time.deltaTime;
                int steps = 0;
                while (fixedAccum >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0 && steps < 5)
                {
                    fixedAccum -= Time.fixedDeltaTime; steps++;
                    Time.inFixed = true;
                    foreach (var mb in behaviours) if (Runs(mb)) Message(mb, "FixedUpdate");
                    try { FixedStep?.Invoke(); } catch (Exception e) { Engine.LogException(e); }
                    Time.inFixed = false;
                    Scheduler.Tick(Scheduler.AfterFixed);
                }
                if (steps == 5) fixedAccum = 0;

                foreach (var mb in behaviours) if (Runs(mb)) Message(mb, "Update");
                Scheduler.RunInvokes();
                Scheduler.RunTimers();
                Scheduler.Tick(Scheduler.AfterUpdate);
                RunStarts(Engine.ActiveBehaviours());
                foreach (var mb in behaviours) if (Runs(mb)) Message(mb, "LateUpdate");
                Scheduler.Tick(Scheduler.EndOfFrame);
                Engine.FlushDestroyQueue();
            }
            catch (Exception e) { Engine.LogException(e); }
        }

        static bool Runs(MonoBehaviour mb) => mb.started && Object.Alive(mb) && mb.enabled && mb.go.activeInHierarchy;

        static void RunStarts(List<MonoBehaviour> behaviours)
        {
            foreach (var mb in behaviours)
                if (!mb.started && mb.awoken && Object.Alive(mb) && mb.enabled && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    Engine.Call(mb, "Start");
                }
        }

        static void Message(MonoBehaviour mb, string name) { if (Engine.HasMethod(mb.GetType(), name)) Engine.Call(mb, name); }

        /// <summary>Runs frames for that much simulated (unscaled) time; stops early on Application.Quit.</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.FrameStep - 1e-4));
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Application.quitRequested; i++) Frame();
        }

        /// <summary>Sends OnApplicationFocus/OnApplicationPause to every active script.</summary>
        public static void Focus(bool focus)
        {
            foreach (var mb in Engine.ActiveBehaviours())
            {
                if (Engine.FindMethod(mb.GetType(), "OnApplicationFocus", 1) != null) Engine.CallMessage(mb, "OnApplicationFocus", focus);
                if (Engine.FindMethod(mb.GetType(), "OnApplicationPause", 1) != null) Engine.CallMessage(mb, "OnApplicationPause", !focus);
            }
        }

        /// <summary>Reads commands one a line, echoes each ("> line"), runs it and a few frames; stops at
        /// quit, end of input or Application.Quit. Log lines go to output meanwhile.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            var oldOut = Debug.Out;
            Debug.Out = output;
            try
            {
                string line;
                while (!Application.quitRequested && (line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    output.WriteLine("> " + line);
                    output.Flush();
                    if (line == "quit") break;
                    try { Command(line, output); }
                    catch (Exception e) { Engine.LogException(e); }
                    output.Flush();
                }
            }
            finally { output.Flush(); Debug.Out = oldOut; }
        }

        /// <summary>Runs one command (without echo). Returns false for an unknown command.</summary>
        public static bool Command(string line, TextWriter output)
        {
            string cmd = line.Split(' ')[0];
            string rest = line.Length > cmd.Length ? line.Substring(cmd.Length).Trim() : "";
            switch (cmd)
            {
                case "show":
                    output.Write(Show(rest.Length == 0 ? null : rest));
                    return true;
                case "tap":
                    if (Tap(rest)) Frames(FramesPerCommand); else output.WriteLine("no object: " + rest);
                    return true;
                case "type":
                {
                    // The path is the first prefix that names an object (names may hold spaces).
                    int sp = rest.IndexOf(' ');
                    while (sp >= 0 && GameObject.Find(rest.Substring(0, sp)) is null) sp = rest.IndexOf(' ', sp + 1);
                    string path = sp < 0 ? rest : rest.Substring(0, sp), text = sp < 0 ? "" : rest.Substring(sp + 1);
                    if (Type(path, text)) Frames(FramesPerCommand); else output.WriteLine("no object: " + path);
                    return true;
                }
                case "drag":
                {
                    var parts = rest.Split(' ');
                    if (parts.Length < 3 || !float.TryParse(parts[parts.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
                        || !float.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
                    { output.WriteLine("usage: drag path dx dy"); return true; }
                    string path = string.Join(" ", parts.Take(parts.Length - 2));
                    if (Drag(path, new Vector2(dx, dy))) Frames(FramesPerCommand); else output.WriteLine("no object: " + path);
                    return true;
                }
                case "swipe":
                {
                    int sp = rest.LastIndexOf(' ');
                    if (sp < 0) { output.WriteLine("usage: swipe path up|down|left|right"); return true; }
                    string path = rest.Substring(0, sp), dir = rest.Substring(sp + 1);
                    if (Swipe(path, dir)) Frames(FramesPerCommand); else output.WriteLine("no object: " + path);
                    return true;
                }
                case "key":
                    if (Enum.TryParse(rest, true, out KeyCode key)) { Input.PressKey(key); Frames(Math.Max(2, FramesPerCommand)); }
                    else output.WriteLine("no key: " + rest);
                    return true;
                case "wait":
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Wait(s);
                    else output.WriteLine("usage: wait seconds");
                    return true;
                case "prefs":
                    foreach (var l in PlayerPrefs.Lines()) output.WriteLine(l);
                    return true;
                case "focus":
                    Focus(rest != "off" && rest != "false"); Frames(FramesPerCommand);
                    return true;
                case "frame":
                    Frames(int.TryParse(rest, out int n) ? n : 1);
                    return true;
                default:
                    output.WriteLine("unknown command: " + line);
                    return false;
            }
        }

        // ---- show ----
        /// <summary>The active objects under the path (all roots without one), two spaces a level, each
        /// with what its IShown components return.</summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path == null) { foreach (var r in Engine.roots.ToArray()) if (r.activeInHierarchy && (r.hideFlags & HideFlags.HideInHierarchy) == 0) ShowTree(r, 0, sb); }
            else
            {
                var go = GameObject.Find(path);
                if (go is null) sb.Append("no object: ").Append(path).Append('\n');
                else ShowTree(go, 0, sb);
            }
            return sb.ToString();
        }

        static void ShowTree(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            var texts = new List<string>();
            foreach (var c in go.components.ToArray())
                if (c is IShown s && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                {
                    string t;
                    try { t = s.Shown(); } catch (Exception e) { t = "<" + e.GetType().Name + ">"; }
                    if (!string.IsNullOrEmpty(t)) texts.Add(t);
                }
            if (texts.Count > 0) sb.Append(' ').Append(string.Join(" ", texts));
            sb.Append('\n');
            foreach (var child in go.tf.children.ToArray())
                if (child.go.activeInHierarchy) ShowTree(child.go, depth + 1, sb);
        }

        // ---- input commands (public so tests can call them directly) ----
        static Vector2 ScreenPos(GameObject go)
        {
            Camera cam = Camera.main;
            Vector3 p = go.tf.position;
            if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
            return cam.WorldToScreenPoint(p);
        }

        static PointerEventData Pointer(GameObject go, Vector2 delta)
        {
            Vector2 at = ScreenPos(go);
            return new PointerEventData { position = at + delta, pressPosition = at, delta = delta, pointerPress = go, pointerEnter = go, pointerDrag = go, pressEventCamera = Camera.main };
        }

        static void Each<T>(GameObject go, Action<T> act) where T : class
        {
            foreach (var c in go.components.ToArray())
                if (c is T h && !c.destroyed && go.activeInHierarchy)
                    try { act(h); } catch (Exception e) { Engine.LogException(e); }
        }

        /// <summary>Clicks the object: SendMessage("OnClick"), Tapped, then the uGUI pointer handlers
        /// (down, up, click). False when no active object has that path.</summary>
        public static bool Tap(string path)
        {
            var go = GameObject.Find(path);
            if (go is null) return false;
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            try { Tapped?.Invoke(go); } catch (Exception e) { Engine.LogException(e); }
            if (!go.activeInHierarchy) return true;
            var ev = Pointer(go, Vector2.zero);
            Each<IPointerDownHandler>(go, h => h.OnPointerDown(ev));
            Each<IPointerUpHandler>(go, h => h.OnPointerUp(ev));
            Each<IPointerClickHandler>(go, h => h.OnPointerClick(ev));
            return true;
        }

        /// <summary>SendMessage("OnPlayerType", text): UIInput/InputField set their value and submit.</summary>
        public static bool Type(string path, string text)
        {
            var go = GameObject.Find(path);
            if (go is null) return false;
            go.SendMessage("OnPlayerType", text, SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>SendMessage("OnPlayerDrag", delta), the uGUI begin/drag/end handlers, then Dragged;
        /// then one finger (Input touches) is down at the start for a frame, moved by delta for a
        /// frame, and lifted.</summary>
        public static bool Drag(string path, Vector2 delta)
        {
            var go = GameObject.Find(path);
            if (go is null) return false;
            go.SendMessage("OnPlayerDrag", delta, SendMessageOptions.DontRequireReceiver);
            var begin = Pointer(go, Vector2.zero);
            begin.dragging = true;
            Each<IPointerDownHandler>(go, h => h.OnPointerDown(begin));
            Each<IBeginDragHandler>(go, h => h.OnBeginDrag(begin));
            var ev = Pointer(go, delta);
            ev.dragging = true;
            Each<IDragHandler>(go, h => h.OnDrag(ev));
            Each<IEndDragHandler>(go, h => h.OnEndDrag(ev));
            ev.dragging = false;
            Each<IPointerUpHandler>(go, h => h.OnPointerUp(ev));
            try { Dragged?.Invoke(go, delta); } catch (Exception e) { Engine.LogException(e); }
            Input.SetTouches(new Touch { position = begin.position, phase = TouchPhase.Began });
            Frame();
            Input.SetTouches(new Touch { position = ev.position, deltaPosition = delta, phase = TouchPhase.Moved });
            Frame();
            Input.SetTouches();
            return true;
        }

        /// <summary>SendMessage("OnPlayerSwipe", "up"|"down"|"left"|"right"), then Swiped.</summary>
        public static bool Swipe(string path, string direction)
        {
            var go = GameObject.Find(path);
            if (go is null) return false;
            go.SendMessage("OnPlayerSwipe", direction, SendMessageOptions.DontRequireReceiver);
            try { Swiped?.Invoke(go, direction); } catch (Exception e) { Engine.LogException(e); }
            return true;
        }
    }
}
