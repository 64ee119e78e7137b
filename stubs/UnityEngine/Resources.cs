// Stand-in for the Unity engine (not Unity): Resources.Load from a folder on disk (text as TextAsset,
// .prefab JSON as GameObject templates, blank placeholders for art) and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1f : 0f;
#pragma warning disable CS0067
#pragma warning restore CS0067
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset => loaded;
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    // ---- art: blank stand-ins ----
    public class Texture : Object
    {
        public int width { get; set; } = 4;
        public int height { get; set; } = 4;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Reports success for any non-empty bytes without decoding them or changing the size;
        /// Unity decodes PNG or JPG data and resizes the texture to the image.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        /// <summary>A blank (transparent) PNG of this size.</summary>
        public byte[] EncodeToPNG() => Png.Blank(Math.Max(1, width), Math.Max(1, height));
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports one second here; in Unity length is the clip's real duration.
        /// </summary>
        public float length { get; set; } = 1f;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name; Unity returns null when no shader of that name is
        /// found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        /// <summary>Setting: the folder Resources.Load reads.</summary>
        public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Setting: folders (path prefixes) whose prefabs are art that is not shipped: loading a
        /// missing one as a GameObject gives a blank template carrying the listed component types.</summary>
        public static Dictionary<string, string[]> PlaceholderPrefabFolders = new Dictionary<string, string[]>
        {
            { "effects/", new string[0] },
            { "MyFonts/", new[] { "UIFont" } },
        };

        static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".html", ".lua" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out var hit) && Object.Alive(hit)) return hit;
            Object result = LoadUncached(path, type);
            if (!(result is null)) cache[key] = result;
            return result;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// Loads at once, so the returned request is already done; Unity's LoadAsync loads in the
        /// background and finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { loaded = Load(path, type), isDone = true };

        /// <summary>
        /// Does nothing in this stub; Unity's UnloadAsset frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Unloads nothing and returns a finished operation, unlike Unity, which frees assets no
        /// longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        static Object LoadUncached(string path, Type type)
        {
            string file = FindFile(path);
            bool wantsGo = type.IsAssignableFrom(typeof(GameObject));
            bool wantsComponent = typeof(Component).IsAssignableFrom(type) || type.IsInterface;
            if (file != null && file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
            {
                if (!wantsGo && !wantsComponent) return null;
                GameObject template = Template(file, path);
                if (template is null) return null;
                return wantsGo ? (Object)template : template.GetComponent(type);
            }
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            // not shipped: art becomes a blank placeholder named after the path
            if (wantsGo || wantsComponent)
            {
                foreach (var kv in PlaceholderPrefabFolders)
                    if (path.StartsWith(kv.Key, StringComparison.OrdinalIgnoreCase))
                        return PlaceholderTemplate(path, shortName, kv.Value, wantsGo ? null : type);
                if (wantsComponent && type != typeof(Transform) && IsArtComponent(type))
                    return PlaceholderTemplate(path, shortName, new string[0], type);
                return null;
            }
            // Unity's Resources.Load returns null for a path with no asset; here a concrete Object
            // type still gets a fresh instance.
            if (typeof(Object).IsAssignableFrom(type) && type != typeof(Object) && type != typeof(TextAsset) && !type.IsAbstract)
            {
                var art = (Object)Activator.CreateInstance(type, true);
                art.name = shortName;
                return art;
            }
            return null;
        }

        /// <summary>Components that only carry art (atlases, fonts): a missing one gets a placeholder.</summary>
        static bool IsArtComponent(Type t) => t.Name == "UIAtlas" || t.Name == "UIFont";

        static Object PlaceholderTemplate(string path, string shortName, string[] componentNames, Type component)
        {
            if (!templates.TryGetValue("placeholder:" + path, out var go))
            {
                go = new GameObject(shortName, true);
                foreach (var n in componentNames)
                {
                    var t = Prefab.FindType(n);
                    if (t != null) go.AddComponent(t);
                }
                templates["placeholder:" + path] = go;
            }
            if (component == null) return go;
            return go.GetComponent(component) ?? go.AddComponent(component);
        }

        static GameObject Template(string file, string path)
        {
            if (templates.TryGetValue(file, out var t)) return t;
            try { t = Prefab.Load(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file)); }
            catch (Exception e) { Debug.LogError("Prefab " + path + ": " + e.Message); return null; }
            templates[file] = t;
            return t;
        }

        /// <summary>The file for a Resources path (no extension), or null.</summary>
        static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(RootPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            if (File.Exists(full + ".prefab")) return full + ".prefab";
            foreach (var ext in textExtensions) if (File.Exists(full + ext)) return full + ext;
            foreach (var f in Directory.GetFiles(dir, stem + ".*")) return f;
            return null;
        }
    }

    /// <summary>Writes a minimal valid PNG (all transparent).</summary>
    internal static class Png
    {
        internal static byte[] Blank(int w, int h)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)w); WriteBE(ihdr, (uint)h);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(ms, "IHDR", ihdr.ToArray());
            var raw = new byte[(w * 4 + 1) * h];
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }
        static void WriteBE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            var td = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(td, 0);
            data.CopyTo(td, 4);
            s.Write(td, 0, td.Length);
            WriteBE(s, Crc(td));
        }
        static uint Crc(byte[] d)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in d)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
