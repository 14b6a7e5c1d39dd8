// Stand-in for Unity's 2D physics: gravity and velocity for dynamic bodies, push-out from solid
// colliders (two boxes along the shallower axis, a circle from the nearest point of the other shape),
// friction 0.4 for a body resting on a solid collider, Enter/Exit messages for touching pairs, and the
// queries OverlapCircle, Raycast and IsTouchingLayers. Boxes and circles use offset and scale; rotation
// is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;

        // Mass is 1: the force acts for one 0.02 s step.
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity += force * Host.FrameTime;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector2 Center => (Vector2)transform.position + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);

        // Half size of the bounding box.
        internal abstract Vector2 Extents { get; }

        // The point of the shape nearest to the given point, the point itself inside.
        internal abstract Vector2 ClosestPoint(Vector2 point);

        // Distance from the point to the shape, 0 inside.
        internal float Distance(Vector2 point) => ((Vector3)(point - ClosestPoint(point))).magnitude;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);

        internal override Vector2 ClosestPoint(Vector2 point)
        {
            Vector2 c = Center, e = Extents;
            return new Vector2(Math.Clamp(point.x, c.x - e.x, c.x + e.x), Math.Clamp(point.y, c.y - e.y, c.y + e.y));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        internal override Vector2 Extents => new Vector2(WorldRadius, WorldRadius);

        internal override Vector2 ClosestPoint(Vector2 point)
        {
            Vector2 d = point - Center;
            float length = ((Vector3)d).magnitude;
            return length <= WorldRadius ? point : Center + d * (WorldRadius / length);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float ContactGap = 0.01f;
        const float Friction = 0.4f;

        internal class Contact
        {
            internal Collider2D a;
            internal Collider2D b;
            internal bool trigger;
        }

        internal static readonly List<Contact> contacts = new List<Contact>();

        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in Host.objects)
            {
                if (go.activeInHierarchy)
                {
                    list.AddRange(go.components.OfType<Collider2D>().Where(c => c.enabled));
                }
            }
            return list;
        }

        internal static void Step()
        {
            float dt = Host.FrameTime;
            List<Collider2D> colliders = LiveColliders();
            var pushed = new List<(Collider2D, Collider2D)>();
            // Colliders that physics does not move come last, so that no other body can push a body into them.
            List<Collider2D> solids = colliders.Where(c => !c.isTrigger).OrderBy(c => c.attachedRigidbody == null || c.attachedRigidbody.isKinematic).ToList();
            foreach (GameObject go in Host.objects.ToList())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.isKinematic || !go.activeInHierarchy)
                {
                    continue;
                }
                body.velocity += gravity * (body.gravityScale * dt);
                Vector2 start = go.transform.position;
                go.transform.position += (Vector3)(body.velocity * dt);
                bool resting = false;
                foreach (Collider2D own in solids.Where(c => c.attachedRigidbody == body))
                {
                    foreach (Collider2D other in solids)
                    {
                        if (other.attachedRigidbody != body && PushOut(body, own, other, start, out bool up))
                        {
                            pushed.Add((own, other));
                            resting |= up;
                        }
                    }
                }
                if (resting)
                {
                    float slow = Friction * ((Vector3)gravity).magnitude * body.gravityScale * dt;
                    body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(Math.Abs(body.velocity.x) - slow, 0);
                }
            }
            UpdateContacts(colliders, pushed);
        }

        // The shortest move of own out of other: from the nearest point of the other shape when a
        // circle is involved and its centre lies outside, else along the shallower axis of the boxes,
        // back to the side own came from (back: from where it is now to where the step started).
        static Vector2 Separation(Collider2D own, Collider2D other, Vector2 back)
        {
            CircleCollider2D circle = own as CircleCollider2D ?? other as CircleCollider2D;
            if (circle != null)
            {
                Collider2D shape = circle == own ? other : own;
                Vector2 d = circle.Center - shape.ClosestPoint(circle.Center);
                float length = ((Vector3)d).magnitude;
                if (length >= circle.WorldRadius)
                {
                    return Vector2.zero;
                }
                if (length > 0)
                {
                    return d * ((circle.WorldRadius - length) / length * (circle == own ? 1 : -1));
                }
            }
            Vector2 a = own.Center, b = other.Center, ea = own.Extents, eb = other.Extents;
            float overlapX = ea.x + eb.x - Math.Abs(a.x - b.x);
            float overlapY = ea.y + eb.y - Math.Abs(a.y - b.y);
            if (overlapX <= 0 || overlapY <= 0)
            {
                return Vector2.zero;
            }
            Vector2 was = a + back;
            if (overlapX < overlapY)
            {
                return new Vector2(Before(was.x, a.x, b.x) ? b.x - eb.x - ea.x - a.x : b.x + eb.x + ea.x - a.x, 0);
            }
            return new Vector2(0, Before(was.y, a.y, b.y) ? b.y - eb.y - ea.y - a.y : b.y + eb.y + ea.y - a.y);
        }

        // Whether own belongs on the lower side of other on an axis: where it came from, or where it
        // is heading if it started level with the other's centre.
        static bool Before(float was, float now, float other)
        {
            return was != other ? was < other : now < other;
        }

        // Moves the body out of the other collider and stops its velocity into it; up tells whether
        // the other collider holds the body from below.
        static bool PushOut(Rigidbody2D body, Collider2D own, Collider2D other, Vector2 start, out bool up)
        {
            Vector2 push = Separation(own, other, start - (Vector2)body.transform.position);
            up = push.y > 0;
            if (push == Vector2.zero)
            {
                return false;
            }
            body.transform.position += (Vector3)push;
            Vector2 normal = push * (1 / ((Vector3)push).magnitude);
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
            if (into < 0)
            {
                body.velocity -= normal * into;
            }
            return true;
        }

        static bool Touching(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D circle)
            {
                return b.Distance(a.Center) <= circle.WorldRadius + ContactGap;
            }
            if (b is CircleCollider2D)
            {
                return Touching(b, a);
            }
            Vector2 ca = a.Center, cb = b.Center, ea = a.Extents, eb = b.Extents;
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x + ContactGap && Math.Abs(ca.y - cb.y) <= ea.y + eb.y + ContactGap;
        }

        static void UpdateContacts(List<Collider2D> colliders, List<(Collider2D, Collider2D)> pushed)
        {
            var touching = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = a.attachedRigidbody, bb = b.attachedRigidbody;
                    if ((ba != null || bb != null) && ba != bb && (Touching(a, b) || pushed.Contains((a, b)) || pushed.Contains((b, a))))
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach (Contact c in contacts.ToList())
            {
                // A collider whose isTrigger changed meets its partners anew, as in Unity.
                if (!c.a.Live || !c.b.Live || !touching.Contains((c.a, c.b)) || c.trigger != (c.a.isTrigger || c.b.isTrigger))
                {
                    contacts.Remove(c);
                    Notify(c, "Exit");
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!contacts.Any(c => c.a == a && c.b == b) && a.Live && b.Live)
                {
                    var contact = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    contacts.Add(contact);
                    Notify(contact, "Enter");
                }
            }
        }

        static void Notify(Contact c, string phase)
        {
            Deliver(c.a, c.b, c.trigger, phase);
            Deliver(c.b, c.a, c.trigger, phase);
        }

        static void Deliver(Collider2D to, Collider2D other, bool trigger, string phase)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            object argument = trigger ? other : new Collision2D { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed && b.enabled)
                {
                    Host.Call(b, message, argument);
                }
            }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return LiveColliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point) <= radius);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = ((Vector3)direction).magnitude;
            Vector2 step = direction * (1 / length);
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in LiveColliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                // March along the ray by the distance to the shape until it is reached.
                float travelled = 0;
                while (travelled <= distance)
                {
                    float gap = c.Distance(origin + step * travelled);
                    if (gap <= 1e-4f)
                    {
                        if (travelled < best.distance)
                        {
                            best = new RaycastHit2D { collider = c, distance = travelled };
                        }
                        break;
                    }
                    travelled += gap;
                }
            }
            return best.collider == null ? default : best;
        }

        public static bool IsTouchingLayers(Collider2D collider, int layerMask)
        {
            return collider.Live && LiveColliders().Any(c => c != collider && (layerMask & 1 << c.gameObject.layer) != 0 && Touching(collider, c));
        }
    }
}
