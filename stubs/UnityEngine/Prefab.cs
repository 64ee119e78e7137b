// Stand-in for the Unity engine (not Unity): builds GameObject templates from the JSON prefab
// format of DESIGN.md ("Prefabs"), binding references and "path:Component.method" events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A bound event target: a method on a component, called with the clicked GameObject when
    /// it takes one, or with the arguments the spec names (NGUI's event parameters). Instantiate remaps
    /// its fields to the copy like any component reference.</summary>
    public sealed class PrefabCall
    {
        public Component target;
        public GameObject holder;
        public MethodInfo method;
        public object[] args;

        public void Invoke(GameObject arg) => CallWith(arg);

        public void CallWith(object arg)
        {
            if (!Object.Alive(target)) return;
            var ps = method.GetParameters();
            object[] args = this.args;
            if (args == null && ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg != null && pt.IsInstanceOfType(arg)) args = new[] { arg };
                else if (pt == typeof(GameObject)) args = new object[] { holder };
                else args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            }
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Engine.LogException(e); }
        }

        internal Action Action0() => () => CallWith(null);
        internal Action<T> Action1<T>() => v => CallWith(v);
        internal Func<T> Func0<T>() => () => { CallWith(null); return default(T); };
    }

    public static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A type by simple name (components first) across the loaded assemblies and "Game".</summary>
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            try { AppDomain.CurrentDomain.Load(new AssemblyName("Game")); } catch { }
            Type best = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                foreach (var c in ts)
                    if ((c.Name == name || c.FullName == name) && !c.IsGenericTypeDefinition)
                        if (best == null || (typeof(Component).IsAssignableFrom(c) && !typeof(Component).IsAssignableFrom(best))) best = c;
            }
            if (best != null) types[name] = best;
            return best;
        }

        sealed class Pending { public Component comp; public JsonElement fields; }

        /// <summary>Builds an inactive-held template (not in the scene, never run) from prefab JSON.</summary>
        public static GameObject Load(string json, string defaultName)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var pending = new List<Pending>();
            GameObject root = Build(doc.RootElement, null, defaultName, pending);
            foreach (var p in pending) SetFields(p.comp, p.fields, p.comp.gameObject);
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, string defaultName, List<Pending> pending)
        {
            string name = e.TryGetProperty("name", out var n) ? n.GetString() : defaultName;
            bool rect = e.TryGetProperty("components", out var componentsJson) && componentsJson.EnumerateArray().Any(c => c.TryGetProperty("type", out var ty) && ty.GetString() == "RectTransform");
            var go = new GameObject(name, true, rect);
            if (parent != null) go.tf.Attach(parent, -1);
            if (e.TryGetProperty("active", out var a)) go.activeFlag = a.GetBoolean();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer)) go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("position", out var pos)) go.tf.localPosition = (Vector3)Convert(pos, typeof(Vector3), go);
            if (e.TryGetProperty("localPosition", out var lpos)) go.tf.localPosition = (Vector3)Convert(lpos, typeof(Vector3), go);
            if (e.TryGetProperty("rotation", out var rot)) go.tf.localRotation = (Quaternion)Convert(rot, typeof(Quaternion), go);
            if (e.TryGetProperty("scale", out var sc)) go.tf.localScale = (Vector3)Convert(sc, typeof(Vector3), go);
            if (e.TryGetProperty("components", out var comps))
                foreach (var ce in comps.EnumerateArray())
                {
                    string typeName = ce.GetProperty("type").GetString();
                    Component c;
                    if (typeName == "Transform" || typeName == "RectTransform") c = go.tf;
                    else
                    {
                        Type t = FindType(typeName);
                        if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogWarning("Prefab " + name + ": no component type " + typeName); continue; }
                        c = go.AddComponent(t);
                    }
                    pending.Add(new Pending { comp = c, fields = ce.Clone() });
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) Build(ch, go.tf, "GameObject", pending);
            return go;
        }

        static void SetFields(Component c, JsonElement fields, GameObject holder)
        {
            foreach (var p in fields.EnumerateObject())
            {
                if (p.Name == "type") continue;
                try
                {
                    if (p.Name == "events" && c is Animator anim) { anim.SetEvents(p.Value); continue; }
                    if (!SetMember(c, p.Name, p.Value, holder))
                        Debug.LogWarning("Prefab " + holder.name + ": " + c.GetType().Name + " has no field " + p.Name);
                }
                catch (Exception e)
                {
                    while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Debug.LogWarning("Prefab " + holder.name + ": " + c.GetType().Name + "." + p.Name + ": " + e.Message);
                }
            }
        }

        static bool SetMember(object target, string name, JsonElement v, GameObject holder)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, All);
                if (f != null && !f.IsStatic)
                {
                    if (IsEventValue(v) && TryBindEvent(f.FieldType, () => f.GetValue(target), x => f.SetValue(target, x), v, holder)) return true;
                    f.SetValue(target, Convert(v, f.FieldType, holder));
                    return true;
                }
                var p = t.GetProperty(name, All);
                if (p != null && p.GetIndexParameters().Length == 0)
                {
                    if (IsEventValue(v) && p.CanRead && TryBindEvent(p.PropertyType, () => p.GetValue(target), x => { if (p.CanWrite) p.SetValue(target, x); }, v, holder)) return true;
                    if (!p.CanWrite) continue;
                    p.SetValue(target, Convert(v, p.PropertyType, holder));
                    return true;
                }
            }
            return false;
        }

        static bool IsEventString(string s)
        {
            int colon = s.LastIndexOf(':');
            if (colon < 0 || s.StartsWith("res:")) return false;
            int dot = s.IndexOf('.', colon);
            return dot > colon + 1 && dot < s.Length - 1;
        }
        static bool IsEventValue(JsonElement v) =>
            (v.ValueKind == JsonValueKind.String && IsEventString(v.GetString())) ||
            (v.ValueKind == JsonValueKind.Array && v.GetArrayLength() > 0 && v.EnumerateArray().All(x => x.ValueKind == JsonValueKind.String && IsEventString(x.GetString())));

        /// <summary>"path:Component.method" (path relative to the holder) as a call. A method that takes
        /// more, or other, than the clicked object names its arguments: "path:Component.method(a,b)",
        /// each a path relative to the holder, passed as that object or its component of the
        /// parameter's type, or for a number parameter the number itself (the inspector's static
        /// argument).</summary>
        static PrefabCall ResolveCall(string spec, GameObject holder)
        {
            string[] argPaths = null;
            int open = spec.IndexOf('(');
            if (open > 0 && spec.EndsWith(")")) { argPaths = spec.Substring(open + 1, spec.Length - open - 2).Split(','); spec = spec.Substring(0, open); }
            int colon = spec.LastIndexOf(':');
            string path = spec.Substring(0, colon), rest = spec.Substring(colon + 1);
            int dot = rest.LastIndexOf('.');
            string compName = rest.Substring(0, dot), methodName = rest.Substring(dot + 1);
            GameObject go = Resolve(path, holder);
            if (go is null) { Debug.LogWarning("Prefab event " + spec + ": no object at " + path); return null; }
            Component comp = go.GetComponent(compName);
            if (comp is null) { Debug.LogWarning("Prefab event " + spec + ": no " + compName + " on " + go.name); return null; }
            MethodInfo m = null;
            for (Type t = comp.GetType(); t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(All))
                    if (mi.Name == methodName && (argPaths == null ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == argPaths.Length) && !mi.IsGenericMethodDefinition)
                        if (m == null || mi.GetParameters().Length == 0 || mi.GetParameters()[0].ParameterType == typeof(GameObject)) m = mi;
            if (m == null) { Debug.LogWarning("Prefab event " + spec + ": no method " + methodName); return null; }
            object[] args = argPaths?.Select((a, i) => { Type pt = m.GetParameters()[i].ParameterType; if (pt.IsPrimitive) return System.Convert.ChangeType(a.Trim(), pt, System.Globalization.CultureInfo.InvariantCulture);
                GameObject g = Resolve(a.Trim(), holder); return pt == typeof(GameObject) ? g : (object)g?.GetComponent(pt); }).ToArray();
            return new PrefabCall { target = comp, holder = holder, method = m, args = args };
        }

        static bool TryBindEvent(Type ft, Func<object> get, Action<object> set, JsonElement v, GameObject holder)
        {
            var specs = v.ValueKind == JsonValueKind.String ? new[] { v.GetString() } : v.EnumerateArray().Select(x => x.GetString()).ToArray();
            var calls = specs.Select(s => ResolveCall(s, holder)).Where(c => c != null).ToList();
            // (a) a delegate field: one delegate of its type for all calls
            if (typeof(Delegate).IsAssignableFrom(ft))
            {
                Delegate d = (Delegate)get();
                foreach (var c in calls) d = Delegate.Combine(d, MakeDelegate(ft, c));
                set(d);
                return true;
            }
            // (b) a UnityEvent-like field: AddListener
            var add = ft.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == "AddListener" && m.GetParameters().Length == 1);
            if (add != null)
            {
                object ev = get();
                if (ev == null) { ev = Activator.CreateInstance(ft, true); set(ev); }
                foreach (var c in calls) add.Invoke(ev, new object[] { MakeDelegate(add.GetParameters()[0].ParameterType, c) });
                return true;
            }
            // (c) a list or array of a type built from an Action<GameObject> (EventDelegate)
            Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            var ctor = elem?.GetConstructor(new[] { typeof(Action<GameObject>) });
            if (ctor != null)
            {
                var items = calls.Select(c => ctor.Invoke(new object[] { new Action<GameObject>(c.Invoke) })).ToList();
                if (ft.IsArray)
                {
                    var arr = Array.CreateInstance(elem, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    set(arr);
                }
                else
                {
                    var list = (IList)get();
                    if (list == null) { list = (IList)Activator.CreateInstance(ft); set(list); }
                    foreach (var it in items) list.Add(it);
                }
                return true;
            }
            return false;
        }

        /// <summary>A delegate of the given type calling the bound method (its one argument passed on).</summary>
        static Delegate MakeDelegate(Type delegateType, PrefabCall c)
        {
            var invoke = delegateType.GetMethod("Invoke");
            var ps = invoke.GetParameters();
            Delegate inner;
            if (ps.Length == 0 && invoke.ReturnType == typeof(void)) inner = c.Action0();
            else if (ps.Length == 0) inner = (Delegate)typeof(PrefabCall).GetMethod("Func0", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(invoke.ReturnType).Invoke(c, null);
            else if (ps.Length == 1 && invoke.ReturnType == typeof(void))
                inner = (Delegate)typeof(PrefabCall).GetMethod("Action1", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(ps[0].ParameterType).Invoke(c, null);
            else throw new NotSupportedException("cannot bind an event to delegate " + delegateType.Name);
            return Delegate.CreateDelegate(delegateType, inner.Target, inner.Method);
        }

        /// <summary>An object inside the prefab by path relative to the holder ("." itself, ".." its parent).</summary>
        internal static GameObject Resolve(string path, GameObject holder)
        {
            if (path == "" || path == ".") return holder;
            Transform t = holder.tf;
            foreach (var part in path.Split('/'))
            {
                if (part == "" || part == ".") continue;
                if (part == "..") t = t.parentTf;
                else { Transform next = null; foreach (var c in t.children) if (c.go.name == part) { next = c; break; } t = next; }
                if (t is null) return null;
            }
            return t.go;
        }

        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

        /// <summary>A JSON value as a value of the member's type.</summary>
        internal static object Convert(JsonElement v, Type t, GameObject holder)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, v.GetString().Replace('|', ','), true);
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) { var f = Floats(v); return new Vector2(At(f, 0), At(f, 1)); }
            if (t == typeof(Vector3)) { var f = Floats(v); return new Vector3(At(f, 0), At(f, 1), At(f, 2)); }
            if (t == typeof(Vector4)) { var f = Floats(v); return new Vector4(At(f, 0), At(f, 1), At(f, 2), At(f, 3)); }
            if (t == typeof(Quaternion)) { var f = Floats(v); return f.Length == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(At(f, 0), At(f, 1), At(f, 2)); }
            if (t == typeof(Rect)) { var f = Floats(v); return new Rect(At(f, 0), At(f, 1), At(f, 2), At(f, 3)); }
            if (t == typeof(Color) || t == typeof(Color32))
            {
                Color c;
                if (v.ValueKind == JsonValueKind.String) c = ParseHex(v.GetString());
                else
                {
                    var f = Floats(v);
                    bool bytes = f.Any(x => x > 1f);
                    float k = bytes ? 1f / 255f : 1f;
                    c = new Color(At(f, 0) * k, At(f, 1) * k, At(f, 2) * k, f.Length > 3 ? f[3] * k : 1f);
                }
                return t == typeof(Color) ? (object)c : (Color32)c;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || (t.IsInterface && v.ValueKind == JsonValueKind.String))
            {
                string path = v.GetString();
                if (path.StartsWith("res:")) return Resources.Load(path.Substring(4), t);
                GameObject go = Resolve(path, holder);
                if (go is null) { Debug.LogWarning("Prefab " + holder.name + ": no object at " + path); return null; }
                return t == typeof(GameObject) ? go : (object)go.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = v.GetString();
                if (path.StartsWith("res:")) path = path.Substring(4);
                return Resources.Load(path, t);
            }
            if (t.IsArray)
            {
                var items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().ToArray() : new[] { v };
                var arr = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i], t.GetElementType(), holder), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                var et = t.GetGenericArguments()[0];
                if (v.ValueKind == JsonValueKind.Array) foreach (var x in v.EnumerateArray()) list.Add(Convert(x, et, holder));
                else list.Add(Convert(v, et, holder));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Object && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null && t.Namespace?.StartsWith("System") != true)
            {
                object o = Activator.CreateInstance(t, true);
                foreach (var p in v.EnumerateObject())
                    if (!SetMember(o, p.Name, p.Value, holder)) Debug.LogWarning("Prefab " + holder.name + ": " + t.Name + " has no field " + p.Name);
                return o;
            }
            return JsonSerializer.Deserialize(v.GetRawText(), t, jsonOptions);
        }

        static float[] Floats(JsonElement v) =>
            v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray()
            : v.ValueKind == JsonValueKind.Object ? v.EnumerateObject().Select(x => (float)x.Value.GetDouble()).ToArray()
            : new[] { (float)v.GetDouble() };
        static float At(float[] f, int i) => i < f.Length ? f[i] : 0f;
        static Color ParseHex(string s)
        {
            s = s.TrimStart('#');
            float B(int i) => System.Convert.ToInt32(s.Substring(i, 2), 16) / 255f;
            return new Color(B(0), B(2), B(4), s.Length >= 8 ? B(6) : 1f);
        }
    }
}
