// Stand-in for the Unity engine: 2D trigger physics (BoxCollider2D, Rigidbody2D, Physics2D) and the
// 3D raycast against BoxColliders (Physics.Raycast).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal bool Active => gameObject.activeInHierarchy && isEnabled && !destroyed;
        void OnDisable() => Physics2D.Leave(this);
        internal virtual Vector2 Extents => Vector2.zero;
        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position, e = Extents + other.Extents;
            return Mathf.Abs(a.x - b.x) < e.x && Mathf.Abs(a.y - b.y) < e.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Extents
        {
            get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * (Engine.FrameTime / mass); }
        /// <summary>
        /// This divides by mass, where Unity divides by the body's rotational inertia.
        /// </summary>
        public void AddTorque(float torque) { if (!isKinematic) angularVelocity += torque * Engine.FrameTime / mass * Mathf.Rad2Deg; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        // One physics step: bodies move, then pairs that begin to overlap, either a trigger, get
        // OnTriggerEnter2D on both objects' scripts.
        internal static void Step()
        {
            float dt = Engine.FrameTime * Time.timeScale;
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.isKinematic) body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                body.transform.localEulerAngles += new Vector3(0, 0, body.angularVelocity * dt);
            }
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.Active).ToArray();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.Active && b.Active) a.gameObject.Send("OnTriggerEnter2D", b);
                if (a.Active && b.Active) b.gameObject.Send("OnTriggerEnter2D", a);
            }
        }

        static void Send(this GameObject go, string message, Collider2D other)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList()) Engine.Call(c, message, other);
        }

        internal static void Reset() => touching.Clear();
        internal static void Leave(Collider2D c) => touching.RemoveWhere(pair => pair.Item1 == c.id || pair.Item2 == c.id);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
            {
                Vector2 p = c.transform.position, e = c.Extents;
                float dx = Mathf.Max(0, Mathf.Abs(point.x - p.x) - e.x), dy = Mathf.Max(0, Mathf.Abs(point.y - p.y) - e.y);
                return c.Active && (layerMask & (1 << c.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius;
            });
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>A ray straight into the screen hits the nearest active BoxCollider under it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray's direction is ignored: a box is hit when the origin's x and y lie over it,
            // and the lowest z wins; Unity casts along the direction and takes the nearest hit.
            var box = Object.FindObjectsOfType<BoxCollider>().Where(b =>
            {
                Vector3 p = b.transform.position, s = b.transform.lossyScale;
                return Mathf.Abs(ray.origin.x - p.x) <= Mathf.Abs(b.size.x * s.x) / 2 && Mathf.Abs(ray.origin.y - p.y) <= Mathf.Abs(b.size.y * s.y) / 2;
            }).OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = box };
            return box != null;
        }
    }
}
