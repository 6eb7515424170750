// Stand-in for Unity's 2D physics (Unity engine; not available off Unity): box and circle colliders, rigidbodies moved by velocity, trigger and collision messages, queries. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// This moves the transform at once. Unity's MovePosition moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract Vector2 Extents { get; }
        public Bounds bounds => new Bounds(Center, (Vector3)(Extents * 2f));
        public abstract bool OverlapPoint(Vector2 point);
        public abstract Vector2 ClosestPoint(Vector2 position);
        internal abstract bool Overlaps(Collider2D other);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// The box ignores rotation and stays axis-aligned, unlike Unity's BoxCollider2D, which
        /// turns with its transform.
        /// </summary>
        internal override Vector2 Extents { get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2f; } }
        public override bool OverlapPoint(Vector2 p) { var d = p - Center; var e = Extents; return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y; }
        public override Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = Center, e = Extents;
            return new Vector2(Math.Clamp(p.x, c.x - e.x, c.x + e.x), Math.Clamp(p.y, c.y - e.y, c.y + e.y));
        }
        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D) return other.Overlaps(this);
            Vector2 d = other.Center - Center, e = Extents + other.Extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Extents => new Vector2(WorldRadius, WorldRadius);
        public override bool OverlapPoint(Vector2 p) => (p - Center).magnitude <= WorldRadius;
        public override Vector2 ClosestPoint(Vector2 p) => OverlapPoint(p) ? p : Center + (p - Center).normalized * WorldRadius;
        internal override bool Overlaps(Collider2D other) => (other.ClosestPoint(Center) - Center).magnitude <= WorldRadius;
    }

    /// <summary>
    /// This holds settings only, and the step never applies spring forces. Unity's SpringJoint2D
    /// pulls the two bodies toward the set distance.
    /// </summary>
    public sealed class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public float distance { get; set; } = 1f;
        public float frequency { get; set; } = 1f;
    }

    /// <summary>
    /// Only the two colliders are set. Unity's Collision2D also reports contact points and relative
    /// velocity.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int mask) => Object.FindObjectsOfType<Collider2D>().Where(c => (mask & (1 << c.gameObject.layer)) != 0);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).LastOrDefault(c => (queriesHitTriggers || !c.isTrigger) && c.OverlapPoint(point));
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => Colliders(layerMask).LastOrDefault(c => (queriesHitTriggers || !c.isTrigger) && (c.ClosestPoint(point) - point).magnitude <= radius);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var c in Colliders(layerMask))
            {
                if (!queriesHitTriggers && c.isTrigger) continue;
                if (Cast(c, origin, dir, out float t, out Vector2 normal) && t <= distance && t < best.distance)
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + dir * t, normal = normal };
            }
            return best.collider == null ? default : best;
        }

        static bool Cast(Collider2D c, Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            t = 0; normal = -d;
            if (c.OverlapPoint(o)) return true;
            Vector2 center = c.Center;
            if (c is CircleCollider2D circle)
            {
                float r = circle.WorldRadius;
                var m = o - center;
                float b = Vector2.Dot(m, d), q = Vector2.Dot(m, m) - r * r;
                float disc = b * b - q;
                if (q > 0 && b > 0 || disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                normal = (o + d * t - center).normalized;
                return true;
            }
            Vector2 e = c.Extents;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 2; i++)
            {
                float lo = center[i] - e[i], hi = center[i] + e[i];
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo || o[i] > hi) return false; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmax < 0) return false;
            t = tmin;
            normal = axis == 0 ? new Vector2(-Math.Sign(d.x), 0) : new Vector2(0, -Math.Sign(d.y));
            return true;
        }

        /// <summary>One physics step: rigidbodies move by their velocity, then trigger and collision messages for the pairs that touch.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.simulated || rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                // Angular velocity is never applied here, so bodies keep their rotation. Unity
                // turns them by it each step.
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            // Colliders on bodies with simulated turned off still take part here. Unity leaves
            // them out of contacts.
            var all = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    var ra = a.attachedRigidbody; var rb = b.attachedRigidbody;
                    // Every overlapping pair with a rigidbody is reported, including two kinematic
                    // bodies, or a kinematic body and a collider with no rigidbody. By default
                    // Unity gives such pairs trigger messages but no collision messages.
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                }
            foreach (var p in now) Send(p, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) if (p.Item1 && p.Item2) Send(p, "Exit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            if (trigger)
            {
                Engine.SendMessage(p.a.gameObject, "OnTrigger" + phase + "2D", p.b);
                if (p.b) Engine.SendMessage(p.b.gameObject, "OnTrigger" + phase + "2D", p.a);
            }
            else
            {
                Engine.SendMessage(p.a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.b, otherCollider = p.a });
                if (p.b) Engine.SendMessage(p.b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.a, otherCollider = p.b });
            }
        }
    }
}
