// Stand-in for the Unity engine (not Unity): Instantiate — deep copy of a GameObject tree whose
// component fields that point inside the tree are remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which copies only serialized fields, the shallow copies made here carry every
    /// field. Private fields without serialization keep the original's values on the clone. That
    /// covers primitives, strings, enums and engine or System structs.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                // an asset (material, clip...): a shallow copy
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(srcGo, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Value is Component c && !(c is Transform)) FixFields(c, kv.Key, map);
            clone.name = srcGo.name + "(Clone)";

            // place it
            Transform t = clone.tf, src = srcGo.tf;
            bool keepWorld = parent is null ? !(src.parentTf is null) : worldPositionStays;
            Vector3 wp = src.position, ws = src.lossyScale; Quaternion wr = src.rotation;
            t.Attach(parent, -1);
            if (keepWorld)
            {
                t.position = wp; t.rotation = wr;
                Vector3 ps = parent is null ? Vector3.one : parent.lossyScale;
                t.localScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;

            // into the scene (unless it lands under a template), then Awake/OnEnable
            bool intoTemplate = !(parent is null) && parent.go.template;
            SetTemplate(clone, intoTemplate);
            if (!intoTemplate && parent is null) { if (!Engine.roots.Contains(clone)) Engine.roots.Add(clone); }
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static void SetTemplate(GameObject go, bool value)
        {
            go.template = value;
            foreach (var c in go.tf.children) SetTemplate(c.go, value);
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true, src.tf is RectTransform);
            go.tag = src.tag; go.layer = src.layer; go.activeFlag = src.activeFlag;
            map[src] = go; map[src.tf] = go.tf;
            go.tf.localPosition = src.tf.localPosition;
            go.tf.localRotation = src.tf.localRotation;
            go.tf.localScale = src.tf.localScale;
            if (src.tf is RectTransform sr && go.tf is RectTransform dr)
            {
                dr.sizeDelta = sr.sizeDelta; dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot;
                dr.offsetMin = sr.offsetMin; dr.offsetMax = sr.offsetMax;
            }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)c.ShallowCopy();
                cc.go = go;
                cc.awoken = false;
                if (cc is Behaviour b) b.enableCalled = false;
                if (cc is MonoBehaviour mb) mb.started = false;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.tf.children)
            {
                var cg = CopyTree(child.go, map);
                cg.tf.Attach(go.tf, -1);
            }
            return go;
        }

        /// <summary>The instance fields a copy must look at: everything declared below the engine bases.</summary>
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && f.FieldType != typeof(string) && !IsPlainStruct(f.FieldType)) list.Add(f);
            fieldCache[type] = list;
            return list;
        }
        static bool IsPlainStruct(Type t) => t.IsValueType && (t.Namespace == "UnityEngine" || t.Namespace == "System");

        static void FixFields(Component copy, object original, Dictionary<object, object> map)
        {
            object fresh = null;
            bool freshMade = false;
            foreach (var f in Fields(copy.GetType()))
            {
                object v = f.GetValue(copy);
                if (v == null) continue;
                object nv = Fix(v, map, true, out bool keep);
                if (!keep)
                {
                    // not something Unity would copy (dictionaries, plain objects): the fresh default
                    if (!freshMade) { freshMade = true; try { fresh = Activator.CreateInstance(copy.GetType(), true); } catch { fresh = null; } }
                    nv = fresh == null ? null : f.GetValue(fresh);
                }
                if (!ReferenceEquals(nv, v)) f.SetValue(copy, nv);
            }
        }

        static bool IsDeepCopied(Type t) =>
            t == typeof(PrefabCall)
            || t.IsDefined(typeof(CompilerGeneratedAttribute), false)
            || t.GetConstructor(new[] { typeof(Action<GameObject>) }) != null
            || t.GetMethod("AddListener", BindingFlags.Public | BindingFlags.Instance) != null
            || (t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true && !t.IsValueType);

        /// <summary>The value for the copy. keep=false: the value is of a kind not copied (top level only).</summary>
        static object Fix(object v, Dictionary<object, object> map, bool topLevel, out bool keep)
        {
            keep = true;
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            // Plain C# delegates and closures are rebound to the copies here, while Unity does not
            // serialize plain delegate fields at all.
            if (v is Delegate d) return FixDelegate(d, map);
            if (v is Array arr)
            {
                var na = (Array)arr.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) { var e = na.GetValue(i); if (e != null) na.SetValue(Fix(e, map, false, out _), i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var nl = (IList)Activator.CreateInstance(t, src.Count);
                map[v] = nl;
                foreach (var e in src) nl.Add(Fix(e, map, false, out _));
                return nl;
            }
            // Unity copies a nested plain class only when it is marked serializable. Here, classes
            // with a constructor taking Action<GameObject>, a public AddListener, or the
            // compiler-generated mark are deep copied too.
            if (IsDeepCopied(t))
            {
                object c = memberwiseClone.Invoke(v, null);
                map[v] = c;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(All))
                    {
                        object fv = f.GetValue(c);
                        if (fv == null || f.FieldType.IsPrimitive) continue;
                        object nfv = Fix(fv, map, false, out _);
                        if (!ReferenceEquals(nfv, fv)) f.SetValue(c, nfv);
                    }
                return c;
            }
            if (topLevel) keep = false;
            return v;
        }

        static Delegate FixDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            bool changed = false;
            foreach (var inv in d.GetInvocationList())
            {
                object target = inv.Target, nt = target;
                if (target is Object uo) { if (map.TryGetValue(uo, out var m)) nt = m; }
                else if (target != null && (target is PrefabCall || target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)))
                    nt = Fix(target, map, false, out _);
                Delegate ni = inv;
                if (!ReferenceEquals(nt, target)) { ni = Delegate.CreateDelegate(d.GetType(), nt, inv.Method); changed = true; }
                result = Delegate.Combine(result, ni);
            }
            return changed ? result : d;
        }
    }
}
