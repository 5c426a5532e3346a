// Stand-in for Unity's 2D physics, kept plain: bodies moved by gravity, drag and velocity, colliders as
// axis-aligned boxes, bodies pushed out of static colliders, and OnTriggerEnter2D when a trigger starts to overlap.
using System.Collections.Generic;
using System.Linq;
using Pair = System.ValueTuple<UnityEngine.Collider2D, UnityEngine.Collider2D>;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, drag;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // The velocity changes at once here, whereas Unity keeps a Force until the next
            // physics step and applies it then.
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>
        /// Every collider is an axis-aligned box in this stub, so transform rotation is ignored,
        /// unlike Unity, where colliders turn with the transform.
        /// </summary>
        internal virtual Vector2 Size { get { return Vector2.one; } }

        internal Rigidbody2D Body
        {
            get
            {
                Rigidbody2D body = null;
                for (Transform t = transform; t != null && body == null; t = t.parent)
                    body = t.GetComponent<Rigidbody2D>();
                return body;
            }
        }

        internal Vector2 Center { get { return (Vector2)transform.position + Vector2.Scale(offset, transform.lossyScale); } }

        internal Vector2 Half
        {
            get
            {
                Vector2 s = Vector2.Scale(Size, transform.lossyScale);
                return new Vector2(Mathf.Abs(s.x) / 2, Mathf.Abs(s.y) / 2);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    // There is no sprite to trace: a 1 x 1 box.
    public class PolygonCollider2D : Collider2D { }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<Pair> ignored = new HashSet<Pair>();
        static HashSet<Pair> touching = new HashSet<Pair>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        internal static void Step(float dt)
        {
            GameObject[] live = Engine.objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (Rigidbody2D rb in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
            {
                rb.velocity = (rb.velocity + gravity * (rb.gravityScale * dt)) * (1 / (1 + rb.drag * dt));
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            Collider2D[] colliders = live.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
            // Only bodies against colliders without a Rigidbody2D are separated here. Unity also
            // separates two bodies from each other and sends OnCollisionEnter2D, which this stub
            // never does.
            foreach (Collider2D c in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() != null))
                foreach (Collider2D wall in colliders.Where(w => !w.isTrigger && w.Body == null && !ignored.Contains((c, w))))
                    PushOut(c, wall);

            HashSet<Pair> now = new HashSet<Pair>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D body = a.Body;
                    if ((a.isTrigger || b.isTrigger) && (body == null || body != b.Body) && !ignored.Contains((a, b)) && Overlaps(Overlap(a, b)))
                        now.Add((a, b));
                }
            Pair[] entered = now.Where(p => !touching.Contains(p)).ToArray();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter2D", b);
                foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) Engine.Send(m, "OnTriggerEnter2D", a);
            }
        }

        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center, ha = a.Half, hb = b.Half;
            return new Vector2(ha.x + hb.x - Mathf.Abs(ca.x - cb.x), ha.y + hb.y - Mathf.Abs(ca.y - cb.y));
        }

        static bool Overlaps(Vector2 overlap) { return overlap.x > 0 && overlap.y > 0; }

        // Out along the shorter way; the body's velocity on that axis is zeroed.
        static void PushOut(Collider2D c, Collider2D wall)
        {
            Vector2 o = Overlap(c, wall);
            if (!Overlaps(o)) return;
            Rigidbody2D rb = c.GetComponent<Rigidbody2D>();
            Vector3 p = rb.transform.position;
            if (o.x < o.y) { p.x += Mathf.Sign(c.Center.x - wall.Center.x) * o.x; rb.velocity.x = 0; }
            else { p.y += Mathf.Sign(c.Center.y - wall.Center.y) * o.y; rb.velocity.y = 0; }
            rb.transform.position = p;
        }
    }
}
