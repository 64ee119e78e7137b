// Stand-in for the Unity engine (not Unity): Transform (hierarchy, local/world pose) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTf;
        internal List<Transform> children = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => parentTf is null ? lp : parentTf.TransformPoint(lp);
            set => lp = parentTf is null ? value : parentTf.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTf is null ? lr : parentTf.rotation * lr;
            set => lr = parentTf is null ? value : Quaternion.Inverse(parentTf.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentTf is null ? ls : Vector3.Scale(parentTf.lossyScale, ls);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }

        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            Vector3 axis = Vector3.Cross(from, to);
            float angle = Vector3.Angle(from, to);
            if (axis.sqrMagnitude < 1e-9f) return angle > 90 ? Quaternion.AngleAxis(180, Math.Abs(from.x) > 0.5f ? Vector3.up : Vector3.right) : Quaternion.identity;
            return Quaternion.AngleAxis(angle, axis);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentTf is null ? v : parentTf.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTf is null ? p : parentTf.InverseTransformPoint(p);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) lr = lr * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        // ---- hierarchy ----
        public Transform parent { get => parentTf; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (!(t.parentTf is null)) t = t.parentTf; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTf)) return;
            for (Transform t = p; !(t is null); t = t.parentTf)
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
            Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
            bool before = go.activeInHierarchy;
            Attach(p, -1);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                ls = new Vector3(ps.x == 0 ? wsc.x : wsc.x / ps.x, ps.y == 0 ? wsc.y : wsc.y / ps.y, ps.z == 0 ? wsc.z : wsc.z / ps.z);
            }
            bool after = go.activeInHierarchy;
            if (!before && after) Engine.Activate(go);
            else if (before && !after) Engine.Deactivate(go);
        }

        /// <summary>Moves this transform under p (or to the scene roots) without any lifecycle calls.</summary>
        internal void Attach(Transform p, int index)
        {
            if (!(parentTf is null)) parentTf.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTf = p;
            if (!(p is null))
            {
                if (index < 0 || index > p.children.Count) p.children.Add(this); else p.children.Insert(index, this);
            }
            else if (!go.template) Engine.roots.Add(go);
        }

        List<Transform> Siblings => parentTf is null ? null : parentTf.children;

        /// <summary>A descendant by "a/b" path of names (inactive ones included), or null.</summary>
        public Transform Find(string path)
        {
            if (path == null) return null;
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..") next = t.parentTf;
                else foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }
        [Obsolete] public Transform FindChild(string path) => Find(path);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This is the same as localPosition here, with no regard to anchors or pivot, unlike
        /// Unity, which measures it from the anchor reference point.
        /// </summary>
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Plain stored values here, not tied to sizeDelta or the anchors as they are in Unity.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
