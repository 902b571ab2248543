// Stand-in for the Unity engine's physics: colliders are boxes (spheres and capsules by their
// bounds) at their transforms. Each frame a Rigidbody's or CharacterController's colliders raise
// OnTriggerEnter/OnTriggerExit with the triggers they enter and leave; Raycast, Linecast and
// OverlapSphere test the enabled colliders against layer masks. No forces are simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        public Vector3 ClosestPoint(Vector3 p) => new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one));
        internal bool Usable => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * r);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>
        /// The size ignores the transform's scale and the capsule always stands along the y axis,
        /// unlike Unity, where the capsule is scaled by its transform and can lie along x or z.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2));
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2));
    }
    public enum ForceMode { Force, Acceleration, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 lastForce;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            lastForce = force;
            // Force divides by mass without any time step, and Acceleration adds the force
            // unchanged, both at once. Nothing here moves the body by its velocity, whereas Unity
            // scales both modes by the fixed time step and integrates velocity into position.
            if (!isKinematic) velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass;
        }
        bool sleeping;
        public void Sleep() { velocity = Vector3.zero; sleeping = true; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() => sleeping;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        /// <summary>Layer names by index; the host may name more.</summary>
        public static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Enemy", "Ground", "HitBox", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Array.IndexOf(Names, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | (1 << i));
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static Collider[] All() => Engine.Objects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Usable).ToArray();

        static bool Moves(Collider c) => c.attachedRigidbody != null || c is CharacterController || c.GetComponentInParent<CharacterController>() != null;

        /// <summary>Raises trigger enter and exit between moving colliders and triggers.</summary>
        internal static void Simulate()
        {
            Collider[] all = All();
            // No script runs in this loop: each collider's bounds and motion are read once.
            Dictionary<Collider, Bounds> box = all.ToDictionary(c => c, c => c.bounds);
            var moving = new HashSet<Collider>(all.Where(Moves));
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all)
                {
                    if (other == trigger || other.gameObject == trigger.gameObject) continue;
                    if (!moving.Contains(other) && !moving.Contains(trigger)) continue;
                    if (other.isTrigger && now.Contains((other, trigger))) continue;
                    if (box[trigger].Intersects(box[other])) now.Add((trigger, other));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Notify(pair, "OnTriggerEnter");
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair) && pair.Item1.Usable && pair.Item2.Usable) Notify(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider trigger, Collider other) pair, string message)
        {
            Receive(pair.trigger, message, pair.other);
            if (pair.other.Usable && pair.trigger.Usable) Receive(pair.other, message, pair.trigger);
        }

        static void Receive(Collider self, string message, Collider other)
        {
            GameObject target = self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : self.gameObject;
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Send(mb, message, other);
        }

        static bool InMask(Collider c, int mask, QueryTriggerInteraction q) =>
            (mask & (1 << c.gameObject.layer)) != 0 && !(c.isTrigger && q == QueryTriggerInteraction.Ignore);

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in All())
            {
                if (!InMask(c, layerMask, q)) continue;
                // A ray that starts inside a box hits it at distance 0, with the normal pointing
                // back along the ray, unlike Unity, where a raycast ignores colliders that contain
                // its origin.
                if (Slab(origin, direction, c.bounds, out float d, out Vector3 n) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = origin + direction * d, normal = n });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(Vector3 o, Vector3 d, Bounds b, out float dist, out Vector3 normal)
        {
            float tmin = 0, tmax = float.MaxValue; normal = -d; dist = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < b.min[i] || o[i] > b.max[i]) return false; continue; }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = -Math.Sign(d[i]); }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask, q);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out hit, Vector3.Distance(start, end), layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            All().Where(c => InMask(c, layerMask, q) && Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
    }
}
