// Stand-in for the Unity engine (not Unity): Time (a simulated clock), Debug (to the player's
// output), Application, Screen, Input (set by the player) and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Setting: simulated seconds each frame advances (unscaled).</summary>
        public static float FrameStep = 0.02f;
        public static float time { get; internal set; }
        static float frameDelta;
        /// <summary>The frame's scaled step (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime { get => inFixed ? fixedDeltaTime : frameDelta; internal set => frameDelta = value; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        internal static bool inFixed;

        /// <summary>
        /// Each frame adds the fixed FrameStep to the clocks, whatever real time has passed, unlike
        /// Unity, which measures each frame's real duration.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameStep;
            unscaledTime += FrameStep;
            deltaTime = FrameStep * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go: the player's output (Console.Out unless the player sets it).</summary>
        public static TextWriter Out { get => output ?? Console.Out; set => output = value; }
        static TextWriter output;
        static void Write(string line) { lock (typeof(Debug)) { Out.WriteLine(line); Out.Flush(); } }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + (message?.ToString() ?? "Null"));
        public static void LogError(object message) => Write("Error: " + (message?.ToString() ?? "Null"));
        public static void LogException(Exception exception) => Write("Error: " + Describe(exception));

        /// <summary>"Type: message" and the top stack frame.</summary>
        internal static string Describe(Exception e)
        {
            string s = e.GetType().Name + ": " + e.Message;
            string st = e.StackTrace;
            if (!string.IsNullOrEmpty(st)) s += "\n  " + st.Split('\n')[0].Trim();
            return s;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always true here, unlike Unity, where it is false in edit mode.
        /// </summary>
        public static bool isPlaying => true;
        public static string version { get; set; } = "1.0";
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set by Quit: the player ends its run.</summary>
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Only logs and sets quitRequested, unlike Unity, which ends the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
        /// <summary>
        /// The exit code is ignored, unlike Unity, which hands it to the operating system.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    // ---- input: set by the player ----
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// An unknown key name gives false here, unlike Unity, which throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);

        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => touchList.ToArray();

        /// <summary>Player: the key goes down at the next frame and up the frame after.</summary>
        public static void PressKey(KeyCode key) => queued.Add(key);
        /// <summary>Player/tests: the touches reported from now on (empty array: none).</summary>
        public static void SetTouches(params Touch[] ts) { touchList.Clear(); touchList.AddRange(ts); }

        /// <summary>Start of a frame: keys pressed last frame are released, queued ones go down.</summary>
        internal static void NextFrame()
        {
            up.Clear(); up.UnionWith(held);
            held.Clear(); down.Clear();
            down.UnionWith(queued); held.UnionWith(queued); up.ExceptWith(queued);
            queued.Clear();
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "2D" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>The layer's index; an unknown name gets the next free one (names are not fixed here).</summary>
        public static int NameToLayer(string layerName)
        {
            // An undefined name is added as a new layer here, unlike Unity, which returns -1 for
            // it.
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
    }
}
