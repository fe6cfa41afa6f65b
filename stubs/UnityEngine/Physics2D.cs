// Stand-in for the engine's 2D physics: bodies moved by velocity, gravity and forces, axis-aligned box
// colliders pushed apart with friction, Raycast and BoxCast against them with layer masks, and the
// trigger and collision messages (Enter, Stay, Exit) when boxes start, keep and stop touching.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public PhysicsMaterial2D sharedMaterial;
        private Vector2 linear;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal Vector2? moveTarget;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 velocity { get { return linear; } set { linear = value; } }
        public float linearVelocityX { get { return linear.x; } set { linear.x = value; } }
        public float linearVelocityY { get { return linear.y; } set { linear.y = value; } }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic || !simulated) return;
            if (mode == ForceMode2D.Impulse) linear += f / mass;
            else force += f;
        }

        public void AddForceY(float f, ForceMode2D mode = ForceMode2D.Force) { AddForce(new Vector2(0, f), mode); }

        /// <summary>Moves the body there in the next physics step.</summary>
        public void MovePosition(Vector2 position) { moveTarget = position; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        /// <summary>
        /// A Collider2D that is not a box has zero-size bounds at the object's position in this
        /// stub, so it pushes nothing apart and only meets exact points, unlike Unity, where circle
        /// and polygon colliders have their own shapes.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    /// <summary>An axis-aligned box: size and offset scale with the object; rotation is not applied.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
                return new Bounds(center, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        /// <summary>Points away from the other collider, towards the one receiving the message.</summary>
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        /// <summary>
        /// This stub gives one contact at the centre of the two boxes' overlap, while Unity reports
        /// the points of the physics engine's contact manifold, up to two for boxes.
        /// </summary>
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private const float ContactSlop = 0.01f;

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Collider2D, Collider2D), Vector2> normals = new Dictionary<(Collider2D, Collider2D), Vector2>();

        internal static void Reset()
        {
            touching = new HashSet<(Collider2D, Collider2D)>();
            normals.Clear();
        }

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in Host.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled && !col.destroyed)
                        {
                            Rigidbody2D body = col.attachedRigidbody;
                            if (body == null || body.simulated) all.Add(col);
                        }
            return all;
        }

        private static bool Dynamic(Rigidbody2D body) { return body != null && body.bodyType == RigidbodyType2D.Dynamic; }

        internal static void Step(float dt)
        {
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Host.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Rigidbody2D rb && rb.simulated && !rb.destroyed) bodies.Add(rb);

            // A kinematic body moved by MovePosition has that move's velocity for this step's contacts only.
            List<(Rigidbody2D body, Vector2 velocity)> moved = new List<(Rigidbody2D, Vector2)>();
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.moveTarget.HasValue)
                {
                    Vector2 target = rb.moveTarget.Value;
                    rb.moveTarget = null;
                    if (rb.bodyType != RigidbodyType2D.Dynamic)
                    {
                        moved.Add((rb, rb.velocity));
                        rb.velocity = (target - (Vector2)rb.transform.position) / dt;
                    }
                    rb.transform.position = new Vector3(target.x, target.y, rb.transform.position.z);
                    continue;
                }
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                    rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            List<Collider2D> colliders = Colliders();
            // This stub resolves overlaps by moving only dynamic bodies out along one axis, in
            // four passes, with no rotation and no bounce, unlike Unity, which solves contacts in
            // its physics engine with angular motion and the material's bounciness.
            for (int pass = 0; pass < 4; pass++)
                foreach (Collider2D a in colliders)
                {
                    Rigidbody2D ra = a.attachedRigidbody;
                    if (a.isTrigger || !Dynamic(ra)) continue;
                    foreach (Collider2D b in colliders)
                    {
                        Rigidbody2D rbB = b.attachedRigidbody;
                        if (b.isTrigger || rbB == ra) continue;
                        Vector2 push = Penetration(a.bounds, b.bounds);
                        if (push == Vector2.zero) continue;
                        bool shared = Dynamic(rbB);
                        ra.transform.position += (Vector3)(shared ? push / 2 : push);
                        if (shared) rbB.transform.position -= (Vector3)(push / 2);
                        Vector2 n = push.normalized;
                        Vector2 other = rbB != null ? rbB.velocity : Vector2.zero;
                        float vn = Vector2.Dot(ra.velocity - other, n);
                        if (vn >= 0) continue;
                        ra.velocity -= n * vn;
                        Vector2 t = new Vector2(-n.y, n.x);
                        float vt = Vector2.Dot(ra.velocity - other, t);
                        float mu = (float)Math.Sqrt(Friction(a, ra) * Friction(b, rbB));
                        ra.velocity -= t * Math.Sign(vt) * Math.Min(Math.Abs(vt), mu * -vn);
                    }
                }

            foreach (var (body, velocity) in moved) body.velocity = velocity;
            Messages(Colliders());
        }

        private static float Friction(Collider2D c, Rigidbody2D body)
        {
            PhysicsMaterial2D m = c.sharedMaterial ?? (body != null ? body.sharedMaterial : null);
            return m != null ? m.friction : 0.4f;
        }

        /// <summary>The shortest move of a out of b, or zero when they don't overlap.</summary>
        private static Vector2 Penetration(Bounds a, Bounds b)
        {
            float dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            if (dx <= 0 || dy <= 0) return Vector2.zero;
            if (dx < dy) return new Vector2(a.center.x < b.center.x ? -dx : dx, 0);
            return new Vector2(0, a.center.y < b.center.y ? -dy : dy);
        }

        private static bool Touch(Bounds a, Bounds b, float slop)
        {
            return a.min.x < b.max.x + slop && b.min.x < a.max.x + slop && a.min.y < b.max.y + slop && b.min.y < a.max.y + slop;
        }

        private static void Messages(List<Collider2D> colliders)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? ra == null && rb == null : !Dynamic(ra) && !Dynamic(rb)) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    if (!Touch(ba, bb, trigger ? 0f : ContactSlop)) continue;
                    now.Add((a, b));
                    if (!trigger) normals[(a, b)] = ContactNormal(ba, bb);
                }
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching)
                if (!now.Contains(pair)) Send(pair, "Exit");
            touching = now;
        }

        private static Vector2 ContactNormal(Bounds a, Bounds b)
        {
            float dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            if (dx < dy) return new Vector2(a.center.x < b.center.x ? -1 : 1, 0);
            return new Vector2(0, a.center.y < b.center.y ? -1 : 1);
        }

        private static void Send((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            normals.TryGetValue(pair, out Vector2 n);
            if (phase == "Exit") normals.Remove(pair);
            Deliver(pair.a, pair.b, trigger, phase, n);
            Deliver(pair.b, pair.a, trigger, phase, -n);
        }

        private static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase, Vector2 normal)
        {
            if (self.destroyed || other.destroyed && phase != "Exit") return;
            object argument;
            if (trigger) argument = other;
            else
            {
                Bounds a = self.bounds, b = other.bounds;
                Vector2 point = new Vector2((Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2, (Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2);
                argument = new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            List<GameObject> receivers = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
            foreach (GameObject go in receivers)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, message, argument);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return BoxCast(origin, Vector2.zero, 0f, direction, distance, layerMask);
        }

        /// <summary>Sweeps a box (a ray when size is zero) and returns the first collider it meets.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // The angle argument is ignored here, so the box is never rotated, unlike Unity, which
            // turns the box by that many degrees before sweeping it.
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestDistance = float.PositiveInfinity;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                Vector2 min = (Vector2)b.min - size / 2, max = (Vector2)b.max + size / 2;
                if (!Slab(origin, dir, min, max, out float enter, out Vector2 normal)) continue;
                if (enter > distance || enter >= bestDistance) continue;
                bestDistance = enter;
                best = new RaycastHit2D { collider = c, distance = enter, normal = normal, point = origin + dir * enter };
            }
            return best;
        }

        /// <summary>Where a ray meets a box: 0 when it starts inside.</summary>
        private static bool Slab(Vector2 origin, Vector2 dir, Vector2 min, Vector2 max, out float enter, out Vector2 normal)
        {
            enter = 0f;
            normal = -dir;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > enter)
                {
                    enter = t1;
                    normal = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
                }
                exit = Math.Min(exit, t2);
            }
            return enter <= exit && exit >= 0;
        }
    }
}
