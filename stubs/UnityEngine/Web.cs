// Stand-in for the Unity engine (not Unity): WWW/WWWForm doing real HTTP through HttpClient (a
// coroutine yielding a WWW waits for isDone), JsonUtility on System.Text.Json, ScreenCapture, and
// SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => fields.Add((fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        bool Multipart => fields.Exists(f => f.fileName != null);

        /// <summary>The urlencoded body (as Unity sends a form without files).</summary>
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.name)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        internal HttpContent ToContent()
        {
            if (!Multipart)
            {
                var c = new ByteArrayContent(data);
                c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                return c;
            }
            var m = new MultipartFormDataContent();
            foreach (var f in fields)
            {
                if (f.fileName == null) m.Add(new ByteArrayContent(f.data), f.name);
                else
                {
                    var b = new ByteArrayContent(f.data);
                    b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                    m.Add(b, f.name, f.fileName);
                }
            }
            return m;
        }
    }

    /// <summary>An HTTP request run on a task; isDone turns true when the answer (or failure) is in.</summary>
    public class WWW : IDisposable, IBlockingYield
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] body;
        string err;
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();
        public string url { get; }

        public WWW(string url) : this(url, (HttpContent)null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.ToContent(), null) { }

        WWW(string url, HttpContent content, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://")) { body = File.ReadAllBytes(url.Substring(7)); return; }
                    var req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null)
                            {
                                content.Headers.Remove(h.Key);
                                content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                    using var resp = await client.SendAsync(req).ConfigureAwait(false);
                    body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    foreach (var h in resp.Headers) respHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; body = body ?? new byte[0]; }
            });
        }

        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Jumps from 0 to 1 on completion, unlike Unity, which reports the fraction downloaded.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        /// <summary>Blocks until the answer is in (the frame loop does so for a yielded WWW).</summary>
        void Wait() { try { task.Wait(); } catch { } }
        void IBlockingYield.Block() => Wait();
        public string error { get { if (!isDone) return null; return err; } }
        public byte[] bytes { get { Wait(); return body ?? new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Texture2D texture { get { var t = new Texture2D(4, 4); t.LoadImage(bytes); return t; } }
        /// <summary>
        /// Does nothing here, unlike Unity, which aborts the request and frees its resources.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also fills public properties with setters, unlike Unity's JsonUtility,
        /// which fills only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true, Converters = { new NullAsDefault() } };

        /// <summary>A JSON null read into a number, bool or enum field leaves its default, as Unity does.</summary>
        sealed class NullAsDefault : System.Text.Json.Serialization.JsonConverterFactory
        {
            public override bool CanConvert(Type t) => t.IsPrimitive || t.IsEnum;
            public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type t, JsonSerializerOptions o) =>
                (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(Converter<>).MakeGenericType(t));
            sealed class Converter<T> : System.Text.Json.Serialization.JsonConverter<T>
            {
                public override bool HandleNull => true;
                public override T Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) =>
                    r.TokenType == JsonTokenType.Null ? default : JsonSerializer.Deserialize<T>(ref r, plain);
                public override void Write(Utf8JsonWriter w, T v, JsonSerializerOptions o) => JsonSerializer.Serialize(w, v, plain);
            }
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, opts);
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                // Writes a blank image of Screen.width by Screen.height, unlike Unity, which
                // captures the rendered frame.
                File.WriteAllBytes(filename, Png.Blank(Screen.width, Screen.height));
            }
            catch (Exception e) { Debug.LogWarning("CaptureScreenshot " + filename + ": " + e.Message); }
        }
        /// <summary>
        /// superSize is ignored, unlike Unity, which scales the capture by it.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) => CaptureScreenshot(filename);
        /// <summary>
        /// A new blank texture, not the rendered screen as in Unity.
        /// </summary>
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    /// <summary>One scene, built by the example; LoadScene only logs (and counts) the request.</summary>
    public static class SceneManager
    {
        public static int loadRequests { get; private set; }
        /// <summary>
        /// Only counts and logs the request, unlike Unity, which loads the scene.
        /// </summary>
        public static void LoadScene(string sceneName) { loadRequests++; Debug.Log("SceneManager.LoadScene " + sceneName); }
        public static void LoadScene(int sceneBuildIndex) { loadRequests++; Debug.Log("SceneManager.LoadScene " + sceneBuildIndex); }
        /// <summary>
        /// The mode is ignored, so an additive load is treated as a single one, unlike Unity, which
        /// keeps the open scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
    }
}
