// Stand-in for Unity's NavMesh (not Unity): a plain stand-in written from what the car game's
// scripts need. There is no baked mesh: "the map" is the ground the cars drive on, and an agent
// drives straight to its destination over it.
//
// Rules:
// - The map (the navigation area) is the set of solid (non-trigger) enabled colliders on active
//   objects named "Map" or tagged "Map", or carrying a component named "LocalNavMeshBuilder", and
//   on their descendants. Each gives the X/Z rectangle of its world bounds, with its surface at the
//   top of those bounds (bounds.max.y). The map follows the objects as they move or scale.
// - NavMesh.SamplePosition: the nearest point of those surfaces to the source (3D distance); a hit
//   when it is within maxDistance.
// - NavMesh.Raycast: walks from the source toward the target over the map in X/Z; a hit where it
//   would leave the map (or at the source when that is not on the map).
// - NavMeshAgent: each fixed step (Player.FixedStep, after FixedUpdate) an enabled agent on the map
//   moves its transform straight toward its destination in X/Z (its y is kept) at up to `speed`,
//   reaching it by `acceleration`, stopping at `stoppingDistance`, turning to face its way at up to
//   `angularSpeed` degrees a second, and kept inside the map. A destination off the map is
//   replaced by the nearest map point (pathStatus PathPartial). An agent is on the map when the
//   map surface lies within 1 unit of it; off it, it does not move and SetDestination fails.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        struct Area { public float minX, maxX, minZ, maxZ, y; }

        static List<Collider> mapColliders = new List<Collider>();
        static int cachedVersion = -1, cachedFrame = -1;

        /// <summary>The map's rectangles now (the list of colliders is found again when colliders
        /// changed or a frame passed).</summary>
        static List<Area> Areas()
        {
            if (cachedVersion != PhysicsWorld.version || cachedFrame != Time.frameCount)
            {
                cachedVersion = PhysicsWorld.version; cachedFrame = Time.frameCount;
                mapColliders = new List<Collider>();
                foreach (var root in Engine.roots.ToArray())
                    foreach (var go in root.Subtree(false))
                        if (IsMap(go))
                            foreach (var c in go.GetComponentsInChildren<Collider>())
                                if (!mapColliders.Contains(c)) mapColliders.Add(c);
            }
            var list = new List<Area>();
            foreach (var c in mapColliders)
            {
                if (!c.Usable || c.isTrigger) continue;
                Shape s = c.Shape();
                list.Add(new Area { minX = s.min.x, maxX = s.max.x, minZ = s.min.z, maxZ = s.max.z, y = s.max.y });
            }
            return list;
        }

        static bool IsMap(GameObject go) => go.name == "Map" || go.CompareTag("Map") || !(go.GetComponent("LocalNavMeshBuilder") is null);

        /// <summary>The surface height at (x, z), or NaN off the map.</summary>
        static float SurfaceAt(List<Area> areas, float x, float z)
        {
            float y = float.NaN;
            foreach (var a in areas)
                if (x >= a.minX && x <= a.maxX && z >= a.minZ && z <= a.maxZ && (float.IsNaN(y) || a.y > y)) y = a.y;
            return y;
        }

        /// <summary>The nearest map point to p (3D), or false when there is no map.</summary>
        static bool Nearest(List<Area> areas, Vector3 p, out Vector3 best, out float bestDist)
        {
            best = Vector3.positiveInfinity; bestDist = float.PositiveInfinity;
            foreach (var a in areas)
            {
                var q = new Vector3(Math.Min(Math.Max(p.x, a.minX), a.maxX), a.y, Math.Min(Math.Max(p.z, a.minZ), a.maxZ));
                float d = (q - p).magnitude;
                if (d < bestDist) { bestDist = d; best = q; }
            }
            return !float.IsPositiveInfinity(bestDist);
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = Vector3.positiveInfinity, normal = Vector3.zero, distance = float.PositiveInfinity };
            if (!Nearest(Areas(), sourcePosition, out Vector3 q, out float d) || d > maxDistance) return false;
            hit = new NavMeshHit { position = q, normal = Vector3.up, distance = d, mask = 1, hit = true };
            return true;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            var areas = Areas();
            float y0 = SurfaceAt(areas, sourcePosition.x, sourcePosition.z);
            if (float.IsNaN(y0))
            {
                hit = new NavMeshHit { position = sourcePosition, normal = Vector3.zero, distance = 0, mask = 0, hit = true };
                return true;
            }
            Vector3 flat = new Vector3(targetPosition.x - sourcePosition.x, 0, targetPosition.z - sourcePosition.z);
            float len = flat.magnitude;
            int steps = Math.Min(4000, Math.Max(1, (int)Math.Ceiling(len / 0.01f)));
            Vector3 last = new Vector3(sourcePosition.x, y0, sourcePosition.z);
            for (int i = 1; i <= steps; i++)
            {
                float t = (float)i / steps;
                float x = sourcePosition.x + flat.x * t, z = sourcePosition.z + flat.z * t;
                float y = SurfaceAt(areas, x, z);
                if (float.IsNaN(y))
                {
                    Vector3 back = len > 0 ? -flat / len : Vector3.zero;
                    hit = new NavMeshHit { position = last, normal = back, distance = len * (i - 1) / steps, mask = 1, hit = true };
                    return true;
                }
                last = new Vector3(x, y, z);
            }
            hit = new NavMeshHit { position = last, normal = Vector3.zero, distance = len, mask = 1, hit = false };
            return false;
        }

        // ---- for the agent ----
        internal static bool OnMap(Vector3 p) => Nearest(Areas(), p, out _, out float d) && d <= 1f;
        internal static bool InsideXZ(Vector3 p) => !float.IsNaN(SurfaceAt(Areas(), p.x, p.z));
        /// <summary>p moved in X/Z to the nearest map point (y kept); p itself when on the map or when there is none.</summary>
        internal static Vector3 ClampXZ(Vector3 p)
        {
            var areas = Areas();
            if (!float.IsNaN(SurfaceAt(areas, p.x, p.z))) return p;
            if (areas.Count == 0) return p;
            Vector3 best = p; float bestD = float.PositiveInfinity;
            foreach (var a in areas)
            {
                float x = Math.Min(Math.Max(p.x, a.minX), a.maxX), z = Math.Min(Math.Max(p.z, a.minZ), a.maxZ);
                float d = (x - p.x) * (x - p.x) + (z - p.z) * (z - p.z);
                if (d < bestD) { bestD = d; best = new Vector3(x, p.y, z); }
            }
            return best;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        float speedValue = 3.5f, angularSpeedValue = 120f, accelerationValue = 8f, stopping;
        bool updateRot = true, stopped, pathSet;
        Vector3 dest, target, vel;
        float currentSpeed;

        public NavMeshAgent() { PhysicsWorld.Hook(); }

        public float speed { get => speedValue; set => speedValue = value; }
        public float angularSpeed { get => angularSpeedValue; set => angularSpeedValue = value; }
        public float acceleration { get => accelerationValue; set => accelerationValue = value; }
        public Vector3 velocity { get => vel; set => vel = value; }
        public Vector3 destination { get => pathSet ? dest : transform.position; set => SetDestination(value); }
        public bool isOnNavMesh => isActiveAndEnabled && NavMesh.OnMap(transform.position);
        /// <summary>The X/Z distance left to the end of the path; 0 without a path.</summary>
        public float remainingDistance
        {
            get
            {
                if (!pathSet) return 0f;
                Vector3 p = transform.position;
                return new Vector2(target.x - p.x, target.z - p.z).magnitude;
            }
        }
        public NavMeshPathStatus pathStatus => !pathSet ? NavMeshPathStatus.PathInvalid : NavMesh.InsideXZ(dest) ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathPartial;

        /// <summary>Sets the way to the point (or to the nearest map point); false when the agent is
        /// disabled or off the map.</summary>
        public bool SetDestination(Vector3 point)
        {
            if (!isOnNavMesh) return false;
            dest = point;
            target = NavMesh.ClampXZ(point);
            pathSet = true;
            return true;
        }

        public void ResetPath() { pathSet = false; currentSpeed = 0; vel = Vector3.zero; }

        void OnDisable() { ResetPath(); }

        internal void Step(float dt)
        {
            Transform t = transform;
            Vector3 pos = t.position;
            if (!NavMesh.OnMap(pos)) { currentSpeed = 0; vel = Vector3.zero; return; }
            Vector3 kept = NavMesh.ClampXZ(pos);
            if (!pathSet || stopped)
            {
                currentSpeed = 0; vel = Vector3.zero;
                if (kept != pos) t.position = kept;
                return;
            }
            Vector3 d = new Vector3(target.x - kept.x, 0, target.z - kept.z);
            float dist = d.magnitude;
            if (dist <= stopping + 1e-4f)
            {
                currentSpeed = 0; vel = Vector3.zero;
                if (kept != pos) t.position = kept;
                return;
            }
            Vector3 dir = d / dist;
            currentSpeed = Math.Min(speedValue, currentSpeed + Math.Max(0f, accelerationValue) * dt);
            if (currentSpeed < 0) currentSpeed = 0;
            float step = Math.Min(currentSpeed * dt, dist - stopping);
            t.position = NavMesh.ClampXZ(kept + dir * step);
            vel = dir * currentSpeed;
            if (updateRot && angularSpeedValue > 0)
                t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(dir), angularSpeedValue * dt);
        }
    }
}
