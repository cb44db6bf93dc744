// Stand-in for the game engine (UnityEngine): plain 2D physics. Bodies fall and move by their
// velocity; box colliders report the first step they overlap; there is no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public bool isKinematic;

        internal override void CopyFrom(Component source)
        {
            Rigidbody2D b = (Rigidbody2D)source;
            velocity = b.velocity;
            angularVelocity = b.angularVelocity;
            gravityScale = b.gravityScale;
            isKinematic = b.isKinematic;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The body on this object or the nearest one above it.
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D b = t.gameObject.GetComponent<Rigidbody2D>();
                    if (b != null) return b;
                }
                return null;
            }
        }

        internal virtual Bounds WorldBox() { return new Bounds(transform.position, Vector3.zero); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;

        internal override Bounds WorldBox()
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
        }

        internal override void CopyFrom(Component source)
        {
            BoxCollider2D c = (BoxCollider2D)source;
            size = c.size;
            center = c.center;
            isTrigger = c.isTrigger;
            enabled = c.enabled;
        }
    }

    /// <summary>
    /// Constrains nothing here, unlike Unity's SliderJoint2D, which holds a body to movement along
    /// one line.
    /// </summary>
    public class SliderJoint2D : Component { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static Vector2 gravity = new Vector2(0, -9.81f);

        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Register(Component c)
        {
            if (c is Rigidbody2D b) bodies.Add(b);
            if (c is Collider2D k) colliders.Add(k);
        }

        internal static void Unregister(Component c)
        {
            if (c is Rigidbody2D b) bodies.Remove(b);
            if (c is Collider2D k) colliders.Remove(k);
        }

        static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in bodies.ToArray())
            {
                // Kinematic bodies are skipped outright, so their velocity never moves them here.
                // In Unity a kinematic body is spared gravity and forces but still moves by its
                // velocity.
                if (!Live(b) || b.isKinematic) continue;
                b.velocity = b.velocity + (Vector2)Vector3.Times(gravity, b.gravityScale * dt);
                b.transform.position = b.transform.position + Vector3.Times(b.velocity, dt);
                b.transform.rotation = Quaternion.Product(b.transform.rotation, Quaternion.Euler(0, 0, b.angularVelocity * dt));
            }

            List<Collider2D> live = colliders.FindAll(c => Live(c) && c.enabled);
            List<Rigidbody2D> owners = live.ConvertAll(c => c.attachedRigidbody);
            List<Bounds> boxes = live.ConvertAll(c => c.WorldBox());
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D, Rigidbody2D, Rigidbody2D)> entered = new List<(Collider2D, Collider2D, Rigidbody2D, Rigidbody2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Rigidbody2D a = owners[i], b = owners[j];
                    if (a == null && b == null || a == b || !Overlap(boxes[i], boxes[j])) continue;
                    (Collider2D, Collider2D) pair = (live[i], live[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add((live[i], live[j], a, b));
                }
            }
            touching = now;

            // Only enter messages are sent, and no body is stopped or pushed apart; Unity also
            // sends stay and exit messages and resolves solid contacts.
            foreach ((Collider2D x, Collider2D y, Rigidbody2D a, Rigidbody2D b) in entered)
            {
                if (x.destroyed || y.destroyed) continue;
                if (x.isTrigger || y.isTrigger)
                {
                    Engine.SendMessage(x.gameObject, "OnTriggerEnter2D", y);
                    Engine.SendMessage(y.gameObject, "OnTriggerEnter2D", x);
                }
                else if (a != null && !a.isKinematic || b != null && !b.isKinematic)
                {
                    Vector2 va = a == null ? new Vector2(0, 0) : a.velocity, vb = b == null ? new Vector2(0, 0) : b.velocity;
                    Engine.SendMessage(x.gameObject, "OnCollisionEnter2D", new Collision2D { collider = y, relativeVelocity = vb - va });
                    Engine.SendMessage(y.gameObject, "OnCollisionEnter2D", new Collision2D { collider = x, relativeVelocity = va - vb });
                }
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        // The enabled collider under the point whose layer is in the mask.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (Collider2D c in colliders)
            {
                if (!Live(c) || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds box = c.WorldBox();
                // Direction and distance are ignored: only a box that contains the origin counts,
                // and the first one registered wins. Unity casts along the direction up to the
                // distance and returns the nearest hit.
                if (origin.x >= box.min.x && origin.x <= box.max.x && origin.y >= box.min.y && origin.y <= box.max.y)
                    return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }
    }
}
