// Stand-in for the Unity engine (not Unity's code): 2D physics with every collider an axis-aligned
// box, bodies with gravity, drag and forces, push-out from static colliders, the distance joint,
// trigger and collision messages, and the OverlapCircle and Raycast queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;
        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;
        /// <summary>
        /// The box ignores the transform's scale, unlike Unity, where collider bounds grow with it.
        /// </summary>
        internal Vector2 min => (Vector2)transform.position + offset - size / 2;
        internal Vector2 max => (Vector2)transform.position + offset + size / 2;
        internal bool hasBody => GetComponent<Rigidbody2D>() != null;
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class CompositeCollider2D : Collider2D { }

    public class DistanceJoint2D : Behaviour
    {
        public float distance = 1;
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        const float skin = 0.01f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));

        static List<Collider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();

        static bool Masked(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => Masked(c, layerMask)
                && (new Vector2(Mathf.Clamp(point.x, c.min.x, c.max.x), Mathf.Clamp(point.y, c.min.y, c.max.y)) - point).magnitude <= radius);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var dir = direction.normalized;
            var hit = new RaycastHit2D();
            float nearest = distance;
            foreach (var c in Colliders().Where(c => Masked(c, layerMask)))
            {
                float enter = 0, exit = nearest;
                if (Slab(origin.x, dir.x, c.min.x, c.max.x, ref enter, ref exit) && Slab(origin.y, dir.y, c.min.y, c.max.y, ref enter, ref exit))
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = c, point = origin + dir * enter };
                }
            }
            return hit;
        }

        static bool Slab(float origin, float dir, float low, float high, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= low && origin <= high;
            float t1 = (low - origin) / dir, t2 = (high - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>One fixed step: move the bodies, hold the joints, push out of static colliders,
        /// then send the trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                if (body.constraints == RigidbodyConstraints2D.FreezeAll)
                {
                    body.velocity = body.force = Vector2.zero;
                    continue;
                }
                body.velocity += (body.force / body.mass + gravity * body.gravityScale) * dt;
                body.force = Vector2.zero;
                body.velocity *= 1 / (1 + dt * body.drag);
                body.transform.position += (Vector3)(body.velocity * dt);
                var joint = body.GetComponent<DistanceJoint2D>();
                if (joint != null && joint.enabled && joint.connectedBody != null)
                {
                    var anchor = (Vector2)joint.connectedBody.transform.position + joint.connectedAnchor;
                    var rope = ((Vector2)body.transform.position - anchor).normalized;
                    body.transform.position = anchor + rope * Math.Max(joint.distance, 0);
                    body.velocity -= rope * Vector2.Dot(body.velocity, rope);
                }
                foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (var other in colliders.Where(c => !c.isTrigger && !c.hasBody && !ignored.Contains((own, c))))
                        PushOut(body, own, other);
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Layers play no part in contacts here, unlike Unity's layer collision matrix.
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || !a.hasBody && !b.hasBody) continue;
                    float margin = a.isTrigger || b.isTrigger ? 0 : skin;
                    if (a.min.x < b.max.x + margin && b.min.x < a.max.x + margin && a.min.y < b.max.y + margin && b.min.y < a.max.y + margin)
                        touching.Add((a, b));
                }
            // Only Enter and Exit are sent. Unlike Unity, there is no Stay message on each step of
            // a lasting contact.
            foreach (var pair in touching.Except(contacts).ToList()) Message(pair, "Enter");
            foreach (var pair in contacts.Except(touching).ToList()) Message(pair, "Exit");
            contacts = touching;
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            float overlapX = Math.Min(own.max.x, other.max.x) - Math.Max(own.min.x, other.min.x);
            float overlapY = Math.Min(own.max.y, other.max.y) - Math.Max(own.min.y, other.min.y);
            if (overlapX <= 0 || overlapY <= 0) return;
            var v = body.velocity;
            if (overlapX < overlapY)
            {
                float side = own.min.x + own.max.x < other.min.x + other.max.x ? -1 : 1;
                body.transform.position += new Vector3(side * overlapX, 0, 0);
                if (v.x * side < 0) v.x = 0;
            }
            else
            {
                float side = own.min.y + own.max.y < other.min.y + other.max.y ? -1 : 1;
                body.transform.position += new Vector3(0, side * overlapY, 0);
                if (v.y * side < 0) v.y = 0;
            }
            body.velocity = v;
        }

        static void Message((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Notify(pair.a, pair.b, trigger, phase);
            Notify(pair.b, pair.a, trigger, phase);
        }

        static void Notify(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger) Engine.Send(b, "OnTrigger" + phase + "2D", other);
                else Engine.Send(b, "OnCollision" + phase + "2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }
}
