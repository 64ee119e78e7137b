// Stand-in for the Unity engine (not Unity): PlayerPrefs kept in a JSON file (path is a setting),
// written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string filePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
        static SortedDictionary<string, object> values;

        /// <summary>Setting: the JSON file the prefs live in (read on first use after a change).</summary>
        public static string FilePath
        {
            get => filePath;
            set { filePath = value; values = null; }
        }

        static SortedDictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new SortedDictionary<string, object>(StringComparer.Ordinal);
                if (File.Exists(filePath))
                {
                    try
                    {
                        using var doc = JsonDocument.Parse(File.ReadAllText(filePath));
                        foreach (var p in doc.RootElement.EnumerateObject())
                        {
                            var v = p.Value;
                            if (v.ValueKind == JsonValueKind.String) values[p.Name] = v.GetString();
                            else if (v.ValueKind == JsonValueKind.Number)
                            {
                                string raw = v.GetRawText();
                                if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) values[p.Name] = (float)v.GetDouble();
                                else values[p.Name] = v.GetInt32();
                            }
                        }
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + filePath + ": " + e.Message); }
                }
                return values;
            }
        }

        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                foreach (var kv in Values)
                {
                    if (kv.Value is int i) w.WriteNumber(kv.Key, i);
                    else if (kv.Value is float f)
                    {
                        // keep a decimal point so the value reads back as a float
                        string s = f.ToString("R", CultureInfo.InvariantCulture);
                        if (s.IndexOfAny(new[] { '.', 'E', 'e' }) < 0) s += ".0";
                        if (float.IsFinite(f)) { w.WritePropertyName(kv.Key); w.WriteRawValue(s); } else w.WriteNumber(kv.Key, 0.0);
                    }
                    else w.WriteString(kv.Key, (string)kv.Value);
                }
                w.WriteEndObject();
            }
            File.WriteAllBytes(filePath, stream.ToArray());
        }

        /// <summary>
        /// Each setter rewrites the whole file at once; Unity keeps changes in memory and writes
        /// them on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out var v) ? (v is float f ? f : v is int i ? i : defaultValue) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void DeleteAll() { Values.Clear(); Save(); }

        /// <summary>Player's "prefs" command: every key=value, sorted by key.</summary>
        public static IEnumerable<string> Lines()
        {
            foreach (var kv in Values)
                yield return kv.Key + "=" + (kv.Value is float f ? f.ToString(CultureInfo.InvariantCulture) : kv.Value.ToString());
        }
    }
}
