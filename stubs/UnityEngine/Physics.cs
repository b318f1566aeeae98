// Stand-in for Unity's physics, without gravity and without collision response: colliders take
// their bounds from the transform, rays find the nearest of them, a non-kinematic Rigidbody
// moves by its velocity, and overlaps send trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Force is defined here. Unity also has Acceleration, Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// freezeRotation has no effect in this stub, since nothing here rotates a body.
        /// </summary>
        public bool isKinematic, freezeRotation;
        public float mass = 1;

        /// <summary>The force changes the velocity by force over mass times the physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The mode argument is ignored, and the velocity changes at once. Unity applies added
            // forces at the next physics step.
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    /// <summary>
    /// Only the collider is filled in. Unity's Collision also carries contact points, impulse and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }

        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
        /// <summary>The collider as a box in its own space: half its size.</summary>
        internal abstract Vector3 Half { get; }

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = Vector3.one * float.MaxValue, max = -min;
            for (int i = 0; i < 8; i++)
            {
                var h = Half;
                var p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }

        /// <summary>A ray that starts inside the collider does not find it, as in Unity.</summary>
        internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - transform.InverseTransformPoint(ray.origin);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? Half.x : i == 1 ? Half.y : Half.z;
                if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) return false; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di, s = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1; }
                if (t1 > tmin) { tmin = t1; normal = new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0 || tmin > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(tmin), normal = transform.TransformDirection(normal).normalized, distance = tmin, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half => size / 2;
    }

    /// <summary>Taken as the box around it, upright.</summary>
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 Half => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Half => Vector3.one * radius;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Vector3 oc = ray.origin - WorldCenter;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
            if (c <= 0 || disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0 || t > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(t), normal = (ray.GetPoint(t) - WorldCenter).normalized, distance = t, collider = this };
            return true;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders() =>
            Host.objects.ToArray().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
                if (c.Raycast(ray, maxDistance, out var h)) hits.Add(h);
            // Hits are sorted nearest first here, whereas Unity returns RaycastAll hits in no set
            // order.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var hits = RaycastAll(ray, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        /// <summary>
        /// Boxes and capsules are compared by their world-axis-aligned bounds, so rotated ones can
        /// overlap here where Unity's exact shapes would not.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) <= sa.WorldRadius + sb.WorldRadius;
            if (b is SphereCollider) (a, b) = (b, a);
            var (min, max) = b.Bounds();
            if (a is SphereCollider s)
            {
                Vector3 c = s.WorldCenter;
                var p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
                return Vector3.Distance(p, c) <= s.WorldRadius;
            }
            var (amin, amax) = a.Bounds();
            return amin.x <= max.x && amax.x >= min.x && amin.y <= max.y && amax.y >= min.y && amin.z <= max.z && amax.z >= min.z;
        }

        /// <summary>One physics step: bodies move by their velocity, then overlaps of colliders of
        /// which at least one has a Rigidbody send OnTrigger (either is a trigger) or OnCollision
        /// messages to every behaviour of both objects.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var rb in Host.objects.ToArray().SelectMany(g => g.components.OfType<Rigidbody>()))
                if (!rb.isKinematic && rb.gameObject.inScene && rb.gameObject.activeInHierarchy) rb.transform.position += rb.velocity * dt;
            var cols = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // A pair needs only some Rigidbody here, kinematic or not. Unity sends
                    // OnCollision messages only when at least one of the two bodies is
                    // non-kinematic, though triggers still fire with a kinematic one.
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || a.gameObject == b.gameObject) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.Contains((a, b))) Notify(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
                else if (!trigger) Notify(a, b, "OnCollisionStay", false);
            }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && a.Live && b.Live)
                    Notify(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit", a.isTrigger || b.isTrigger);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(Collider a, Collider b, string message, bool trigger)
        {
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var m in to.gameObject.components.ToArray().OfType<MonoBehaviour>())
                    Host.Call(m, message, trigger ? other : new Collision { collider = other });
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box along the ray; one that holds the origin is hit at once, and
        /// a zero direction tests the point alone.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector3 dir = ((Vector3)direction).normalized;
            foreach (var box in Host.objects.ToArray().SelectMany(g => g.components.OfType<BoxCollider2D>()))
            {
                if (!box.enabled || !box.gameObject.inScene || !box.gameObject.activeInHierarchy) continue;
                var t = box.transform;
                Vector3 o = t.InverseTransformPoint(origin) - (Vector3)box.offset;
                Vector3 d = t.InverseTransformPoint((Vector3)origin + dir) - t.InverseTransformPoint(origin);
                float tmin = 0, tmax = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 2 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, hi = (i == 0 ? box.size.x : box.size.y) / 2;
                    if (Math.Abs(di) < 1e-9f) { miss = Math.Abs(oi) > hi; continue; }
                    float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (!miss && tmin < best.distance)
                    best = new RaycastHit2D { collider = box, distance = tmin, point = (Vector3)origin + dir * tmin };
            }
            return best.collider == null ? default : best;
        }
    }
}
