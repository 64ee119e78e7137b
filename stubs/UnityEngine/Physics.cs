// Stand-in for Unity's physics (not Unity): a plain stand-in written from what the games' scripts
// need. Rigidbody (velocity, mass, AddForce, gravity), colliders (box, sphere, capsule) tested for
// overlap each fixed step, raising OnTriggerEnter/Stay/Exit and OnCollisionEnter/Stay/Exit, and a
// simple bump between two moving bodies. Runs from Player.FixedStep, after FixedUpdate.
//
// Rules (plain, not PhysX):
// - Shapes: a sphere is exact, a capsule is a segment with a radius, a box is its world axis-aligned
//   bounding box (a rotated box grows to the box around it). World sizes use the transform's
//   position, rotation and lossyScale, so UI objects (NGUI) work with the same formulas.
// - Pairs: colliders of the same Rigidbody never meet; Physics.IgnoreCollision pairs never meet.
//   A pair where either collider is a trigger raises OnTriggerEnter/Stay/Exit(Collider other) (no
//   Rigidbody needed here). A pair of two solid colliders where at least one belongs to a
//   non-kinematic Rigidbody raises OnCollisionEnter/Stay/Exit(Collision). Messages go, as in Unity,
//   to the scripts on the collider's object and on its Rigidbody's object (disabled scripts too),
//   when that object is active.
// - A collider disabled, deactivated or destroyed while overlapping raises no Exit (as in Unity);
//   when it comes back while still overlapping it raises Enter again.
// - Bump: two solid colliders of two different non-kinematic bodies are pushed apart along the
//   line between them (shared by mass) and their velocities along that line are exchanged as in
//   an elastic hit of their masses; against a kinematic body only the moving one is pushed out and
//   its approach speed is reflected. Solid colliders without a Rigidbody (ground, walls) give
//   events but push nothing: a body's height is kept by the ground rule below.
// - Ground (bodies with useGravity only; one without it moves by its velocity and drag alone, so
//   UI bodies are never lifted): a Rigidbody is supported when it has an enabled solid collider of
//   its own and its position lies, in X and Z, inside the bounds of a solid collider that belongs
//   to no Rigidbody and whose top is at most 0.5 (Physics.groundStep) above the bottom of the
//   body's solid colliders. A supported body
//   rests with that bottom on the highest such top (it is lifted to it, its downward speed is
//   cleared, and ground friction slows its horizontal speed by groundFriction * 9.81 m/s^2). A body
//   that is not supported (off the map, or all its colliders triggers) falls: velocity.y -= 9.81*dt.
// - Integration each fixed step: velocity += gravity; velocity *= 1 - drag*dt; position +=
//   velocity*dt; rotation turns by angularVelocity (rad/s). Kinematic bodies are not integrated.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        Vector3 vel, angVel;
        float massValue = 1f;
        float dragValue, angularDragValue = 0.05f;
        bool kinematic, gravity = true;

        public Rigidbody() { PhysicsWorld.Hook(); }

        public Vector3 velocity { get => vel; set => vel = value; }
        /// <summary>Radians per second around the axis.</summary>
        public Vector3 angularVelocity { get => angVel; set => angVel = value; }
        public float mass { get => massValue; set => massValue = Math.Max(1e-7f, value); }
        public float drag { get => dragValue; set => dragValue = Math.Max(0f, value); }
        public float angularDrag { get => angularDragValue; set => angularDragValue = Math.Max(0f, value); }
        public bool isKinematic { get => kinematic; set => kinematic = value; }
        public bool useGravity { get => gravity; set => gravity = value; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
        /// <summary>Changes the velocity at once: Impulse by force/mass, VelocityChange by force,
        /// Force by force/mass*fixedDeltaTime, Acceleration by force*fixedDeltaTime.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (kinematic) return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Impulse: vel += force / massValue; break;
                case ForceMode.VelocityChange: vel += force; break;
                case ForceMode.Acceleration: vel += force * dt; break;
                default: vel += force / massValue * dt; break;
            }
        }
    }

    public class Collider : Component
    {
        bool enabledFlag = true;
        bool trigger;

        protected Collider() { PhysicsWorld.Hook(); }

        /// <summary>Called by the engine when the collider wakes on an active object: the map may have changed.</summary>
        void Awake() { PhysicsWorld.version++; }

        public bool enabled { get => enabledFlag; set { if (enabledFlag != value) PhysicsWorld.version++; enabledFlag = value; } }
        public bool isTrigger { get => trigger; set { if (trigger != value) PhysicsWorld.version++; trigger = value; } }
        /// <summary>The nearest Rigidbody on this object or a parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parentTf)
                {
                    var rb = t.go.GetComponent<Rigidbody>();
                    if (!(rb is null)) return rb;
                }
                return null;
            }
        }

        internal virtual Shape Shape() { var p = transform.position; return Geo.Sphere(p, 0f); }
        internal bool Usable => !destroyed && enabledFlag && !(go is null) && go.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Shape Shape()
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(center);
            Vector3 s = t.lossyScale;
            Vector3 e = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            Quaternion q = t.rotation;
            Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
            Vector3 w = new Vector3(
                Math.Abs(ax.x) * e.x + Math.Abs(ay.x) * e.y + Math.Abs(az.x) * e.z,
                Math.Abs(ax.y) * e.x + Math.Abs(ay.y) * e.y + Math.Abs(az.y) * e.z,
                Math.Abs(ax.z) * e.x + Math.Abs(ay.z) * e.y + Math.Abs(az.z) * e.z);
            return new Shape { box = true, min = c - w, max = c + w };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override Shape Shape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float r = Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return Geo.Sphere(t.TransformPoint(center), r);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        internal override Shape Shape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            int d = direction < 0 || direction > 2 ? 1 : direction;
            float sAxis = Math.Abs(s[d]);
            float sPerp = Math.Max(Math.Abs(s[(d + 1) % 3]), Math.Abs(s[(d + 2) % 3]));
            float r = Math.Abs(radius) * sPerp;
            float half = Math.Max(0f, Math.Abs(height) * sAxis * 0.5f - r);
            Vector3 axis = Vector3.zero; axis[d] = 1f;
            Vector3 worldAxis = t.rotation * axis;
            Vector3 c = t.TransformPoint(center);
            return new Shape { a = c - worldAxis * half, b = c + worldAxis * half, r = r, min = Vector3.Min(c - worldAxis * half, c + worldAxis * half) - Vector3.one * r, max = Vector3.Max(c - worldAxis * half, c + worldAxis * half) + Vector3.one * r };
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        /// <summary>Points from the other collider toward this one.</summary>
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
        public float separation { get; internal set; }
    }

    /// <summary>What a body hit: the other collider, its Rigidbody and object (the Rigidbody's
    /// object when there is one, as in Unity), and one contact point between the two.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject => !(rigidbody is null) ? rigidbody.gameObject : collider?.gameObject;
        public Transform transform => gameObject?.transform;
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        /// <summary>The other body's velocity minus this one's.</summary>
        public Vector3 relativeVelocity { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Setting: the pull on bodies that are not supported (only its y is used).</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        /// <summary>Setting: ground friction; a resting body's horizontal speed drops by this times 9.81 each second.</summary>
        public static float groundFriction = 0.6f;
        /// <summary>Setting: how far the bottom of a body may sink under a ground's top and still be lifted back onto it.</summary>
        public static float groundStep = 0.5f;

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (collider1 is null || collider2 is null) return;
            long key = PhysicsWorld.Key(collider1, collider2);
            if (ignore) PhysicsWorld.ignored.Add(key); else PhysicsWorld.ignored.Remove(key);
        }
    }

    // ---- shapes and geometry ----
    internal struct Shape
    {
        public bool box;
        public Vector3 min, max;   // box, or the bounds of a capsule
        public Vector3 a, b;       // capsule segment (a == b for a sphere)
        public float r;
        public Vector3 Center => box ? (min + max) * 0.5f : (a + b) * 0.5f;
    }

    internal static class Geo
    {
        internal static Shape Sphere(Vector3 c, float r) => new Shape { a = c, b = c, r = r, min = c - Vector3.one * r, max = c + Vector3.one * r };

        internal static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max) =>
            new Vector3(Math.Min(Math.Max(p.x, min.x), max.x), Math.Min(Math.Max(p.y, min.y), max.y), Math.Min(Math.Max(p.z, min.z), max.z));

        internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float l = ab.sqrMagnitude;
            if (l < 1e-12f) return a;
            float t = Math.Min(1f, Math.Max(0f, Vector3.Dot(p - a, ab) / l));
            return a + ab * t;
        }

        /// <summary>The closest points of two segments.</summary>
        static void ClosestSegments(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-12f && e < 1e-12f) { c1 = p1; c2 = p2; return; }
            if (a < 1e-12f) { s = 0; t = Math.Min(1f, Math.Max(0f, f / e)); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f) { t = 0; s = Math.Min(1f, Math.Max(0f, -c / a)); }
                else
                {
                    float b = Vector3.Dot(d1, d2), den = a * e - b * b;
                    if (den > 1e-9f * a * e) s = Math.Min(1f, Math.Max(0f, (b * f - c * e) / den));
                    else
                    {
                        // parallel: the middle of the stretch where the two lie side by side
                        float s0 = Vector3.Dot(p2 - p1, d1) / a, s1 = Vector3.Dot(q2 - p1, d1) / a;
                        float lo = Math.Max(0f, Math.Min(s0, s1)), hi = Math.Min(1f, Math.Max(s0, s1));
                        s = lo <= hi ? (lo + hi) * 0.5f : Math.Max(s0, s1) < 0 ? 0f : 1f;
                    }
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Math.Min(1f, Math.Max(0f, -c / a)); }
                    else if (t > 1) { t = 1; s = Math.Min(1f, Math.Max(0f, (b - c) / a)); }
                }
            }
            c1 = p1 + d1 * s; c2 = p2 + d2 * t;
        }

        /// <summary>Whether two shapes overlap; normal points from x to y, depth is how far they
        /// overlap along it, point lies between the two.</summary>
        internal static bool Overlap(in Shape x, in Shape y, out Vector3 normal, out float depth, out Vector3 point)
        {
            normal = Vector3.zero; depth = 0; point = Vector3.zero;
            if (x.min.x > y.max.x || y.min.x > x.max.x || x.min.y > y.max.y || y.min.y > x.max.y || x.min.z > y.max.z || y.min.z > x.max.z) return false;
            if (x.box && y.box) return BoxBox(x, y, out normal, out depth, out point);
            if (!x.box && !y.box)
            {
                ClosestSegments(x.a, x.b, y.a, y.b, out Vector3 c1, out Vector3 c2);
                Vector3 d = c2 - c1;
                float dist = d.magnitude, sum = x.r + y.r;
                if (dist >= sum) return false;
                normal = dist > 1e-6f ? d / dist : Fallback(x.Center, y.Center);
                depth = sum - dist;
                point = c1 + normal * (x.r - depth * 0.5f);
                return true;
            }
            if (x.box)
            {
                bool hit = CapsuleBox(y, x, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            return CapsuleBox(x, y, out normal, out depth, out point);
        }

        static Vector3 Fallback(Vector3 from, Vector3 to)
        {
            Vector3 d = to - from;
            return d.sqrMagnitude > 1e-12f ? d.normalized : Vector3.up;
        }

        static bool BoxBox(in Shape x, in Shape y, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 lo = Vector3.Max(x.min, y.min), hi = Vector3.Min(x.max, y.max);
            point = (lo + hi) * 0.5f;
            Vector3 o = hi - lo;
            Vector3 dc = y.Center - x.Center;
            int axis = o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2;
            normal = Vector3.zero;
            normal[axis] = dc[axis] >= 0 ? 1f : -1f;
            depth = o[axis];
            return true;
        }

        /// <summary>A capsule (or sphere) c against a box: normal from the capsule to the box.</summary>
        static bool CapsuleBox(in Shape c, in Shape box, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 boxCenter = (box.min + box.max) * 0.5f;
            Vector3 p = ClosestOnSegment(c.a, c.b, boxCenter), q = Clamp(p, box.min, box.max);
            for (int i = 0; i < 3; i++) { p = ClosestOnSegment(c.a, c.b, q); q = Clamp(p, box.min, box.max); }
            Vector3 d = q - p;
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                normal = Vector3.zero; depth = 0; point = Vector3.zero;
                if (dist >= c.r) return false;
                normal = d / dist;
                depth = c.r - dist;
                point = (q + (p + normal * c.r)) * 0.5f;
                return true;
            }
            // the segment point is inside the box: out along the face nearest to it
            float best = float.MaxValue; normal = Vector3.up;
            for (int k = 0; k < 3; k++)
            {
                float toMin = p[k] - box.min[k], toMax = box.max[k] - p[k];
                if (toMin < best) { best = toMin; normal = Vector3.zero; normal[k] = 1f; }
                if (toMax < best) { best = toMax; normal = Vector3.zero; normal[k] = -1f; }
            }
            depth = best + c.r;
            point = p;
            return true;
        }
    }

    /// <summary>The fixed-step work: bodies, agents, overlaps and messages.</summary>
    internal static class PhysicsWorld
    {
        static bool hooked;
        /// <summary>Raised when colliders wake or change, so cached lists (the NavMesh's map) are rebuilt.</summary>
        internal static int version;
        internal static readonly HashSet<long> ignored = new HashSet<long>();

        sealed class Contact { public Collider a, b; public bool trigger; public bool seen; }
        static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Player.FixedStep += Step;
        }

        internal static long Key(Collider a, Collider b)
        {
            long i = a.instanceId, j = b.instanceId;
            return i < j ? (i << 32) | (uint)j : (j << 32) | (uint)i;
        }

        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();

        static void Gather()
        {
            colliders.Clear(); bodies.Clear(); agents.Clear();
            foreach (var root in Engine.roots.ToArray())
                foreach (var go in root.Subtree(false))
                    foreach (var c in go.components)
                    {
                        if (c.destroyed) continue;
                        if (c is Collider col) { if (col.enabled) colliders.Add(col); }
                        else if (c is Rigidbody rb) bodies.Add(rb);
                        else if (c is NavMeshAgent ag) agents.Add(ag);
                    }
        }

        // this step's colliders: their shapes (before moving) and bodies
        static readonly List<(Collider c, Shape s, Rigidbody rb)> before = new List<(Collider, Shape, Rigidbody)>();

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            Gather();
            before.Clear();
            if (bodies.Count > 0)
                foreach (var c in colliders) if (!c.isTrigger) before.Add((c, c.Shape(), c.attachedRigidbody));
            foreach (var rb in bodies) Integrate(rb, dt);
            foreach (var ag in agents) if (Object.Alive(ag) && ag.isActiveAndEnabled) ag.Step(dt);
            Detect();
        }

        // ---- bodies ----
        static void Integrate(Rigidbody rb, float dt)
        {
            if (!Object.Alive(rb) || !rb.gameObject.activeInHierarchy || rb.isKinematic) return;
            Transform t = rb.transform;
            Vector3 pos = t.position, v = rb.velocity;

            // the body's own solid colliders: their lowest point is its bottom
            float bottom = float.MaxValue;
            foreach (var e in before)
                if (ReferenceEquals(e.rb, rb)) bottom = Math.Min(bottom, e.s.min.y);
            float groundTop = float.NegativeInfinity;
            if (bottom != float.MaxValue)
                foreach (var g in before)
                {
                    if (!(g.rb is null)) continue;
                    Shape s = g.s;
                    if (pos.x < s.min.x || pos.x > s.max.x || pos.z < s.min.z || pos.z > s.max.z) continue;
                    if (s.max.y > bottom + Physics.groundStep) continue;
                    if (s.max.y > groundTop) groundTop = s.max.y;
                }
            bool supported = !float.IsNegativeInfinity(groundTop) && rb.useGravity;
            bool resting = supported && bottom <= groundTop + 1e-3f;

            if (rb.useGravity && !(resting && v.y <= 0)) v.y += Physics.gravity.y * dt;
            if (rb.drag > 0) v *= Math.Max(0f, 1f - rb.drag * dt);
            if (resting && Physics.groundFriction > 0)
            {
                Vector3 h = new Vector3(v.x, 0, v.z);
                float hs = h.magnitude, drop = Physics.groundFriction * 9.81f * dt;
                h = hs <= drop ? Vector3.zero : h * ((hs - drop) / hs);
                v.x = h.x; v.z = h.z;
            }
            pos += v * dt;
            if (supported)
            {
                float newBottom = bottom + v.y * dt;
                if (newBottom < groundTop) { pos.y += groundTop - newBottom; if (v.y < 0) v.y = 0; }
            }
            rb.velocity = v;
            t.position = pos;

            Vector3 w = rb.angularVelocity;
            if (rb.angularDrag > 0) { w *= Math.Max(0f, 1f - rb.angularDrag * dt); rb.angularVelocity = w; }
            float ang = w.magnitude * dt * Mathf.Rad2Deg;
            if (ang > 1e-5f) t.rotation = Quaternion.AngleAxis(ang, w.normalized) * t.rotation;
        }

        // ---- overlaps ----
        static void Detect()
        {
            foreach (var ct in contacts.Values) ct.seen = false;
            int n = colliders.Count;
            var shapes = new Shape[n];
            var rbs = new Rigidbody[n];
            for (int i = 0; i < n; i++) { shapes[i] = colliders[i].Shape(); rbs[i] = colliders[i].attachedRigidbody; }

            var events = new List<(Collider a, Collider b, bool trigger, string kind, Vector3 normal, float depth, Vector3 point)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = rbs[i], rbb = rbs[j];
                    if (!(ra is null) && ReferenceEquals(ra, rbb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rbb)) continue;
                    long key = Key(a, b);
                    if (ignored.Count > 0 && ignored.Contains(key)) continue;
                    if (!Geo.Overlap(shapes[i], shapes[j], out Vector3 normal, out float depth, out Vector3 point)) continue;

                    if (!trigger) Bump(ra, rbb, normal, depth);
                    if (contacts.TryGetValue(key, out var ct) && ct.trigger == trigger)
                    {
                        ct.seen = true;
                        events.Add((a, b, trigger, "Stay", normal, depth, point));
                    }
                    else
                    {
                        contacts[key] = new Contact { a = a, b = b, trigger = trigger, seen = true };
                        events.Add((a, b, trigger, "Enter", normal, depth, point));
                    }
                }

            // pairs no longer touching: Exit when both colliders are still in use (not when one
            // was disabled, deactivated or destroyed, as in Unity)
            var gone = new List<long>();
            foreach (var kv in contacts)
                if (!kv.Value.seen)
                {
                    gone.Add(kv.Key);
                    var ct = kv.Value;
                    if (ct.a.Usable && ct.b.Usable && ct.trigger == (ct.a.isTrigger || ct.b.isTrigger))
                        events.Add((ct.a, ct.b, ct.trigger, "Exit", ExitNormal(ct), 0f, (ct.a.transform.position + ct.b.transform.position) * 0.5f));
                }
            foreach (var k in gone) contacts.Remove(k);

            foreach (var e in events)
            {
                if (e.trigger)
                {
                    SendBoth(e.a, "OnTrigger" + e.kind, e.b);
                    SendBoth(e.b, "OnTrigger" + e.kind, e.a);
                }
                else
                {
                    SendBoth(e.a, "OnCollision" + e.kind, MakeCollision(e.a, e.b, -e.normal, e.depth, e.point));
                    SendBoth(e.b, "OnCollision" + e.kind, MakeCollision(e.b, e.a, e.normal, e.depth, e.point));
                }
            }
        }

        static Vector3 ExitNormal(Contact ct)
        {
            Vector3 d = ct.b.transform.position - ct.a.transform.position;
            return d.sqrMagnitude > 1e-12f ? d.normalized : Vector3.up;
        }

        static bool Dynamic(Rigidbody rb) => !(rb is null) && !rb.destroyed && !rb.isKinematic;

        /// <summary>Separates two bodies along the normal (from a to b) and exchanges their speeds along it.</summary>
        static void Bump(Rigidbody ra, Rigidbody rb, Vector3 n, float depth)
        {
            bool da = Dynamic(ra), db = Dynamic(rb);
            if (!da && !db) return;
            if (ra is null || rb is null) return;  // against the static world: events only
            if (da && db)
            {
                float ma = ra.mass, mb = rb.mass, total = ma + mb;
                ra.transform.position -= n * (depth * mb / total);
                rb.transform.position += n * (depth * ma / total);
                float approach = Vector3.Dot(rb.velocity - ra.velocity, n);
                if (approach < 0)
                {
                    float j = -2f * approach / (1f / ma + 1f / mb);
                    ra.velocity -= n * (j / ma);
                    rb.velocity += n * (j / mb);
                }
                return;
            }
            // one moving body against a kinematic one: only the moving one is pushed out
            Rigidbody mover = da ? ra : rb;
            Vector3 away = da ? -n : n;
            mover.transform.position += away * depth;
            float into = Vector3.Dot(mover.velocity, away);
            if (into < 0) mover.velocity -= away * (2f * into);
        }

        static Collision MakeCollision(Collider self, Collider other, Vector3 normalTowardSelf, float depth, Vector3 point)
        {
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs is null ? Vector3.zero : rs.velocity, vo = ro is null ? Vector3.zero : ro.velocity;
            return new Collision
            {
                collider = other,
                rigidbody = ro,
                relativeVelocity = vo - vs,
                contacts = new[] { new ContactPoint { point = point, normal = normalTowardSelf, thisCollider = self, otherCollider = other, separation = -depth } },
            };
        }

        /// <summary>The message to the scripts on the collider's object and on its Rigidbody's object.</summary>
        static void SendBoth(Collider self, string message, object arg)
        {
            if (self.destroyed || self.go is null) return;
            GameObject first = self.go;
            Send(first, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (!(rb is null) && !ReferenceEquals(rb.go, first)) Send(rb.go, message, arg);
        }

        static void Send(GameObject go, string message, object arg)
        {
            if (go is null || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy)
                    Engine.CallMessage(c, message, arg);
        }
    }
}
