// Stand-in for the Unity engine (not Unity): plain engine components — Camera (720x1280 screen
// mapping), AudioSource, Animator (state + prefab animation events), ParticleSystem, renderers —
// and the IShown display hook the player's "show" uses.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A component with visible state: the text it adds to its object's line in "show".</summary>
    public interface IShown { string Shown(); }

    public class Camera : Behaviour
    {
        static readonly List<Camera> enabledCameras = new List<Camera>();
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; } = Color.black;
        public float aspect => (float)pixelWidth / pixelHeight;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in enabledCameras) if (Alive(c) && c.go.activeInHierarchy && c.go.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera current => main;

        void OnEnable() { if (!enabledCameras.Contains(this)) enabledCameras.Add(this); }
        void OnDisable() => enabledCameras.Remove(this);
        void OnDestroy() => enabledCameras.Remove(this);

        // camera space: x right, y up, z forward from the camera
        Vector3 ToCam(Vector3 w) => Quaternion.Inverse(transform.rotation) * (w - transform.position);
        Vector3 FromCam(Vector3 c) => transform.position + transform.rotation * c;
        float HalfHeightAt(float z) => orthographic ? orthographicSize : Math.Max(Math.Abs(z), 1e-4f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 c = ToCam(world);
            float hh = HalfHeightAt(c.z), hw = hh * aspect;
            return new Vector3((c.x / hw + 1f) * 0.5f, (c.y / hh + 1f) * 0.5f, c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 vp)
        {
            float hh = HalfHeightAt(vp.z), hw = hh * aspect;
            return FromCam(new Vector3((vp.x * 2f - 1f) * hw, (vp.y * 2f - 1f) * hh, vp.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen) => ViewportToWorldPoint(ScreenToViewportPoint(screen));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 vp = ScreenToViewportPoint(screen);
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(vp.x, vp.y, nearClipPlane)), transform.forward);
            Vector3 far = ViewportToWorldPoint(new Vector3(vp.x, vp.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
        public Ray ViewportPointToRay(Vector3 vp) => ScreenPointToRay(ViewportToScreenPoint(vp));
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        /// <summary>Playing until stopped (a looping clip) or until the clip's length has passed.</summary>
        public bool isPlaying => playing && (loop || Time.time < playEnd);
        bool playing;
        float playEnd;
        /// <summary>The last clip started, for a look from tests ("PlayOneShot" included).</summary>
        public AudioClip lastPlayed { get; private set; }

        void Awake() { if (playOnAwake && clip != null && enabled) Play(); }
        void OnDisable() => playing = false;

        /// <summary>
        /// The end time is the clip length alone, so pitch neither shortens nor stretches playback
        /// as it does in Unity. The time property stays whatever was set instead of following the
        /// playback position.
        /// </summary>
        public void Play() { playing = true; lastPlayed = clip; playEnd = Time.time + (clip?.length ?? 0f); }
        /// <summary>
        /// The delay argument is ignored and playback starts at once, while Unity delays the start
        /// by that many samples at a 44.1 kHz rate.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { playing = true; lastPlayed = clip; playEnd = Time.time + delay + (clip?.length ?? 0f); }
        public void Stop() => playing = false;
    }

    public struct AnimatorStateInfo
    {
        internal int hash; internal float time;
        /// <summary>
        /// The value is the seconds since the last Play or OnEnable, and length is fixed at 1.
        /// Unity divides elapsed time by the state's real length.
        /// </summary>
        public float normalizedTime => time;
        public float length => 1f;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
        public int shortNameHash => hash;
        /// <summary>
        /// This is the same as shortNameHash, while Unity's full path hash also covers the layer
        /// name.
        /// </summary>
        public int fullPathHash => hash;
    }

    /// <summary>Remembers its state and parameters; a prefab's "events" [["method", seconds]] are sent
    /// to its object that many seconds after each time it is enabled (the clip's animation events).</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal List<(string method, float at)> events = new List<(string, float)>();
        public float speed { get; set; } = 1f;
        public string currentState { get; private set; } = "";
        int stateHash;
        float stateStart;

        internal void SetEvents(JsonElement list)
        {
            events = new List<(string, float)>();
            foreach (var e in list.EnumerateArray())
                events.Add((e[0].GetString(), e.GetArrayLength() > 1 ? (float)e[1].GetDouble() : 0f));
        }

        void OnEnable()
        {
            stateStart = Time.time;
            foreach (var (method, at) in events)
            {
                string m = method;
                Scheduler.After(this, at, () => { if (isActiveAndEnabled) go.SendMessage(m, null, SendMessageOptions.DontRequireReceiver); });
            }
        }
        void OnDisable() => Scheduler.CancelTimers(this);

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        /// <summary>
        /// Layer and normalizedTime are ignored, so the state always counts from zero. Unity starts
        /// the state at the given normalized offset.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; stateHash = StringToHash(stateName); stateStart = Time.time; }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer, float normalizedTime = 0f) { stateHash = stateNameHash; stateStart = Time.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { hash = stateHash, time = Time.time - stateStart };
        /// <summary>
        /// The hash is this stub's own, so its values need not equal what Unity's StringToHash
        /// returns.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public float size { get => startSize; set => startSize = value; }
            public Color32 startColor { get; set; }
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
        }

        public float startLifetime { get; set; } = 5f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float simulationSpeed { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public MainModule main => new MainModule { ps = this };
        List<Particle> live = new List<Particle>();
        bool playing;
        float started;

        void Awake() { if (playOnAwake) Play(); }
        public bool isPlaying => playing && (loop || Time.time - started < duration);
        public bool IsAlive() => isPlaying || particleCount > 0;
        public int particleCount { get { Age(); return live.Count; } }
        /// <summary>
        /// Play only marks the system as playing and emits nothing. Unlike Unity, which emits by
        /// its emission settings, particles here come only from Emit or SetParticles.
        /// </summary>
        public void Play() { playing = true; started = Time.time; }
        public void Play(bool withChildren) => Play();
        public void Stop() { playing = false; }
        public void Emit(int count)
        {
            Age();
            for (int i = 0; i < count; i++)
                live.Add(new Particle { position = transform.position, velocity = Random.onUnitSphere * startSpeed, remainingLifetime = startLifetime, startLifetime = startLifetime, startSize = startSize, startColor = startColor });
        }
        public int GetParticles(Particle[] particles)
        {
            Age();
            int n = Math.Min(particles.Length, live.Count);
            for (int i = 0; i < n; i++) particles[i] = live[i];
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            live = new List<Particle>();
            for (int i = 0; i < size && i < particles.Length; i++) live.Add(particles[i]);
        }
        float aged;
        /// <summary>Ages the live particles up to now (moves them by their velocity).</summary>
        void Age()
        {
            float dt = (Time.time - aged) * simulationSpeed;
            aged = Time.time;
            if (dt <= 0) return;
            for (int i = 0; i < live.Count; i++) { var p = live[i]; p.remainingLifetime -= dt; p.position += p.velocity * dt; live[i] = p; }
            live.RemoveAll(p => p.remainingLifetime <= 0);
        }
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        /// <summary>
        /// Every read returns the same stored object, while Unity's Renderer.material gives each
        /// renderer its own copy of a shared material on first access.
        /// </summary>
        public Material material { get; set; } = new Material(null);
    }

    public class SpriteRenderer : Renderer, IShown
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public string Shown() => sprite == null ? null : "sprite:" + sprite.name;
    }

    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    /// <summary>3D text: shows its text.</summary>
    public class TextMesh : Component, IShown
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public TextAnchor anchor { get; set; }
        public Font font { get; set; }
        public string Shown() => string.IsNullOrEmpty(text) ? null : "\"" + text + "\"";
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
    }
}
