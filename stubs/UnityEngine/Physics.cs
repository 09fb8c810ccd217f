// Stand-in for the Unity engine: 2D physics for the runner (gravity, solid boxes, collision and trigger
// messages, rays) and the 3D ray picking that the touch input and character select use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }
    }

    /// <summary>An axis-aligned box from the transform's position and scale; rotation is not used.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            // edgeRadius only widens the box by that amount on every side, so the corners stay
            // square, while Unity rounds them with that radius.
            var half = new Vector2(Math.Abs(size.x * s.x) / 2 + edgeRadius, Math.Abs(size.y * s.y) / 2 + edgeRadius);
            var center = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            min = center - half;
            max = center + half;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;
        public bool freezeRotation;
        public Vector2 position => transform.position;
        /// <summary>
        /// No mass or force mode is used: the velocity grows by the force times 0.02 at once, while
        /// Unity's default mode divides by the body's mass and applies the force in the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public sealed class Collision2D
    {
        internal Collider2D other;
        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Contact = 0.01f, Eps = 1e-4f;
        internal static Dictionary<(BoxCollider2D, BoxCollider2D, bool), bool> contacts = new Dictionary<(BoxCollider2D, BoxCollider2D, bool), bool>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, direction, distance, c => ((1 << c.gameObject.layer) & layerMask) != 0);

        /// <summary>The nearest box along the ray; a ray that starts inside a box hits it at 0.</summary>
        internal static RaycastHit2D Cast(Vector2 origin, Vector2 direction, float distance, Predicate<BoxCollider2D> accept)
        {
            Vector2 dir = ((Vector3)direction).normalized;
            var best = new RaycastHit2D();
            foreach (var c in Host.All<BoxCollider2D>())
            {
                if (!c.live || !accept(c)) continue;
                c.Bounds(out var min, out var max);
                float t0 = 0, t1 = distance;
                if (Slab(origin.x, dir.x, min.x, max.x, ref t0, ref t1) && Slab(origin.y, dir.y, min.y, max.y, ref t0, ref t1)
                    && (best.collider == null || t0 < best.distance))
                    best = new RaycastHit2D { collider = c, distance = t0, point = origin + dir * t0 };
            }
            return best;
        }

        internal static bool Slab(float origin, float dir, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(dir) < 1e-9f) return origin >= min && origin <= max;
            float a = (min - origin) / dir, b = (max - origin) / dir;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        /// <summary>One fixed step: bodies fall and are pushed out of solid boxes, then contact messages, then particle streams.</summary>
        internal static void Simulate(float dt)
        {
            var colliders = Host.All<BoxCollider2D>().FindAll(c => c.live);
            foreach (var body in Host.All<Rigidbody2D>())
            {
                if (!body.gameObject.activeInHierarchy) continue;
                body.velocity.y += Gravity * body.gravityScale * dt;
                body.velocity *= 1f / (1f + body.drag * dt);
                var own = colliders.Find(c => !c.isTrigger && c.gameObject == body.gameObject);
                Vector2 beforeMin = default, beforeMax = default;
                own?.Bounds(out beforeMin, out beforeMax);
                body.transform.position += (Vector3)(body.velocity * dt);
                if (own == null) continue;
                foreach (var other in colliders)
                    if (!other.isTrigger && other.Body() != body) PushOut(body, own, beforeMin, beforeMax, other);
            }

            var now = new Dictionary<(BoxCollider2D, BoxCollider2D, bool), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = a.Body(), bb = b.Body();
                    if (ba == bb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Touching(a, b, trigger ? 0 : Contact)) now[(a, b, trigger)] = true;
                }
            foreach (var pair in contacts.Keys) if (!now.ContainsKey(pair)) Send(pair, "Exit");
            foreach (var pair in now.Keys) Send(pair, contacts.ContainsKey(pair) ? "Stay" : "Enter");
            contacts = now;

            foreach (var ps in Host.All<ParticleSystem>()) if (ps.live) ps.Simulate(dt);
        }

        static bool Touching(BoxCollider2D a, BoxCollider2D b, float tolerance)
        {
            a.Bounds(out var amin, out var amax);
            b.Bounds(out var bmin, out var bmax);
            return amin.x < bmax.x + tolerance && bmin.x < amax.x + tolerance && amin.y < bmax.y + tolerance && bmin.y < amax.y + tolerance;
        }

        /// <summary>Pushes the body back the way it came, on the axis where the boxes were apart before the step (else the shallower one).</summary>
        static void PushOut(Rigidbody2D body, BoxCollider2D own, Vector2 bmin, Vector2 bmax, BoxCollider2D other)
        {
            own.Bounds(out var min, out var max);
            other.Bounds(out var omin, out var omax);
            float px = Math.Min(max.x - omin.x, omax.x - min.x), py = Math.Min(max.y - omin.y, omax.y - min.y);
            if (px <= Eps || py <= Eps) return;
            bool apartX = bmax.x <= omin.x + Eps || bmin.x >= omax.x - Eps;
            bool apartY = bmax.y <= omin.y + Eps || bmin.y >= omax.y - Eps;
            bool alongY = apartX != apartY ? apartY : py <= px;
            if (alongY)
            {
                bool fromAbove = bmin.y + bmax.y >= omin.y + omax.y;
                body.transform.position += new Vector3(0, fromAbove ? omax.y - min.y : omin.y - max.y, 0);
                if (fromAbove ? body.velocity.y < 0 : body.velocity.y > 0) body.velocity.y = 0;
            }
            else
            {
                bool fromRight = bmin.x + bmax.x >= omin.x + omax.x;
                body.transform.position += new Vector3(fromRight ? omax.x - min.x : omin.x - max.x, 0, 0);
                if (fromRight ? body.velocity.x < 0 : body.velocity.x > 0) body.velocity.x = 0;
            }
        }

        /// <summary>Sends the message to the scripts of both objects, disabled scripts included.</summary>
        static void Send((BoxCollider2D a, BoxCollider2D b, bool trigger) pair, string phase)
        {
            Deliver(pair.a, pair.b, pair.trigger, phase);
            Deliver(pair.b, pair.a, pair.trigger, phase);
        }

        static void Deliver(BoxCollider2D to, BoxCollider2D other, bool trigger, string phase)
        {
            object argument = trigger ? other : new Collision2D { other = other };
            foreach (var c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour m && m.awoken) m.Message((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", argument);
        }
    }

    /// <summary>
    /// This Collider has no enabled switch, so rays can hit every collider on an active object;
    /// Unity's Collider has its own enabled property, and rays pass through a disabled one.
    /// </summary>
    public class Collider : Component { }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (var c in Host.All<BoxCollider>())
            {
                // Each box is tested axis-aligned, ignoring its transform's rotation, and a ray
                // that starts inside a box hits it at distance 0; Unity tests the rotated box and
                // does not report a collider that the ray starts inside.
                if (!c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Vector3 s = c.transform.lossyScale, p = c.transform.position + Vector3.Scale(c.center, s);
                Vector3 half = Vector3.Scale(c.size, s) / 2;
                float t0 = 0, t1 = maxDistance;
                if (Physics2D.Slab(ray.origin.x, ray.direction.x, p.x - Math.Abs(half.x), p.x + Math.Abs(half.x), ref t0, ref t1)
                    && Physics2D.Slab(ray.origin.y, ray.direction.y, p.y - Math.Abs(half.y), p.y + Math.Abs(half.y), ref t0, ref t1)
                    && Physics2D.Slab(ray.origin.z, ray.direction.z, p.z - Math.Abs(half.z), p.z + Math.Abs(half.z), ref t0, ref t1)
                    && (hitInfo.collider == null || t0 < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t0 };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along its forward.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * orthographicSize * aspect, (position.y / Screen.height * 2 - 1) * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
        }
    }
}
