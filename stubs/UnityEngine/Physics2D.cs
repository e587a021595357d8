// Stand-in for Unity: plain 2D physics (Collider2D shapes, Physics2D overlap queries, trigger callbacks).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        public Bounds bounds
        {
            get
            {
                Vector2 min;
                Vector2 max;
                GetAabb(out min, out max);
                float z = transform.position.z;
                return new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, z),
                    new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        internal virtual bool IsCircle
        {
            get { return false; }
        }

        internal Vector2 WorldPoint(Vector2 local)
        {
            Vector3 p = transform.TransformPoint(new Vector3(offset.x + local.x, offset.y + local.y, 0f));
            return new Vector2(p.x, p.y);
        }

        // World-space axis-aligned box of the shape.
        internal virtual void GetAabb(out Vector2 min, out Vector2 max)
        {
            min = WorldPoint(new Vector2(0f, 0f));
            max = min;
        }

        internal virtual void GetCircle(out Vector2 center, out float radius)
        {
            center = WorldPoint(new Vector2(0f, 0f));
            radius = 0f;
        }

        internal void AabbOfLocalPoints(Vector2[] localPoints, out Vector2 min, out Vector2 max)
        {
            if (localPoints == null || localPoints.Length == 0)
            {
                min = WorldPoint(new Vector2(0f, 0f));
                max = min;
                return;
            }
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = 0; i < localPoints.Length; i++)
            {
                Vector2 w = WorldPoint(localPoints[i]);
                minX = Math.Min(minX, w.x);
                minY = Math.Min(minY, w.y);
                maxX = Math.Max(maxX, w.x);
                maxY = Math.Max(maxY, w.y);
            }
            min = new Vector2(minX, minY);
            max = new Vector2(maxX, maxY);
        }

        internal bool IsLive()
        {
            return this != null && enabled && gameObject != null && gameObject.activeInHierarchy;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override void GetAabb(out Vector2 min, out Vector2 max)
        {
            float hx = size.x * 0.5f;
            float hy = size.y * 0.5f;
            // A rotated box becomes the axis-aligned box around its four corners, so overlaps are
            // tested against a larger area than Unity's oriented box.
            AabbOfLocalPoints(new Vector2[]
            {
                new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy)
            }, out min, out max);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool IsCircle
        {
            get { return true; }
        }

        internal override void GetCircle(out Vector2 center, out float worldRadius)
        {
            center = WorldPoint(new Vector2(0f, 0f));
            Vector3 s = transform.lossyScale;
            worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal override void GetAabb(out Vector2 min, out Vector2 max)
        {
            Vector2 c;
            float r;
            GetCircle(out c, out r);
            min = new Vector2(c.x - r, c.y - r);
            max = new Vector2(c.x + r, c.y + r);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[]
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        internal override void GetAabb(out Vector2 min, out Vector2 max)
        {
            // Only the bounding box of the points is used here, not the polygon's own outline as
            // in Unity.
            AabbOfLocalPoints(points, out min, out max);
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -1;
        public const int AllLayers = -1;

        private struct Shape
        {
            public Collider2D collider;
            public bool circle;
            public Vector2 center;
            public float radius;
            public Vector2 min;
            public Vector2 max;
        }

        private struct Pair : IEquatable<Pair>
        {
            public Collider2D a;
            public Collider2D b;

            public Pair(Collider2D x, Collider2D y)
            {
                if (x.GetInstanceID() <= y.GetInstanceID())
                {
                    a = x;
                    b = y;
                }
                else
                {
                    a = y;
                    b = x;
                }
            }

            public bool Equals(Pair other)
            {
                return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
            }

            public override bool Equals(object obj)
            {
                return obj is Pair && Equals((Pair)obj);
            }

            public override int GetHashCode()
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 397
                    ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
            }
        }

        private static List<Pair> contacts = new List<Pair>();
        private static HashSet<Pair> contactSet = new HashSet<Pair>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> result = new List<Collider2D>();
            foreach (Shape s in LiveShapes())
            {
                if ((layerMask & (1 << s.collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                bool hit = s.circle
                    ? CircleCircle(point, radius, s.center, s.radius)
                    : CircleBox(point, radius, s.min, s.max);
                if (hit)
                {
                    result.Add(s.collider);
                }
            }
            return result.ToArray();
        }

        internal static void HostStep()
        {
            List<Shape> shapes = LiveShapes();
            List<Pair> current = new List<Pair>();
            HashSet<Pair> currentSet = new HashSet<Pair>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape x = shapes[i];
                    Shape y = shapes[j];
                    // A pair is reported whenever either side is a trigger, while Unity also needs
                    // a Rigidbody2D on at least one side; pairs of solid colliders here get no
                    // collision response and no OnCollisionEnter2D message.
                    if (!x.collider.isTrigger && !y.collider.isTrigger)
                    {
                        continue;
                    }
                    if (ReferenceEquals(x.collider.gameObject, y.collider.gameObject))
                    {
                        continue;
                    }
                    if (Overlaps(x, y))
                    {
                        Pair p = new Pair(x.collider, y.collider);
                        if (currentSet.Add(p))
                        {
                            current.Add(p);
                        }
                    }
                }
            }

            List<Pair> previous = contacts;
            HashSet<Pair> previousSet = contactSet;
            contacts = current;
            contactSet = currentSet;

            foreach (Pair p in previous)
            {
                if (!currentSet.Contains(p))
                {
                    SendExit(p);
                }
            }
            foreach (Pair p in current.ToArray())
            {
                bool entering = !previousSet.Contains(p);
                string message = entering ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                if (!p.a.IsLive() || !p.b.IsLive())
                {
                    if (entering)
                    {
                        // Neither side was told about the contact, so no exit is owed later.
                        contacts.Remove(p);
                        contactSet.Remove(p);
                    }
                    continue;
                }
                p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
                if (!p.a.IsLive() || !p.b.IsLive())
                {
                    continue;
                }
                p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void HostReset()
        {
            contacts = new List<Pair>();
            contactSet = new HashSet<Pair>();
        }

        private static void SendExit(Pair p)
        {
            if (p.a != null && p.a.gameObject != null)
            {
                p.a.gameObject.SendMessage("OnTriggerExit2D", p.b, SendMessageOptions.DontRequireReceiver);
            }
            if (p.b != null && p.b.gameObject != null)
            {
                p.b.gameObject.SendMessage("OnTriggerExit2D", p.a, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static List<Shape> LiveShapes()
        {
            List<Shape> shapes = new List<Shape>();
            List<GameObject> objects = new List<GameObject>(EngineHost.AllGameObjects());
            foreach (GameObject go in objects)
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider2D col in go.GetComponents<Collider2D>())
                {
                    if (col == null || !col.enabled)
                    {
                        continue;
                    }
                    Shape s = new Shape();
                    s.collider = col;
                    s.circle = col.IsCircle;
                    if (s.circle)
                    {
                        col.GetCircle(out s.center, out s.radius);
                    }
                    col.GetAabb(out s.min, out s.max);
                    shapes.Add(s);
                }
            }
            return shapes;
        }

        private static bool Overlaps(Shape x, Shape y)
        {
            if (x.circle && y.circle)
            {
                return CircleCircle(x.center, x.radius, y.center, y.radius);
            }
            if (x.circle)
            {
                return CircleBox(x.center, x.radius, y.min, y.max);
            }
            if (y.circle)
            {
                return CircleBox(y.center, y.radius, x.min, x.max);
            }
            return x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y;
        }

        private static bool CircleCircle(Vector2 c1, float r1, Vector2 c2, float r2)
        {
            float dx = c1.x - c2.x;
            float dy = c1.y - c2.y;
            float r = r1 + r2;
            return dx * dx + dy * dy <= r * r;
        }

        private static bool CircleBox(Vector2 c, float r, Vector2 min, Vector2 max)
        {
            float px = Math.Max(min.x, Math.Min(c.x, max.x));
            float py = Math.Max(min.y, Math.Min(c.y, max.y));
            float dx = c.x - px;
            float dy = c.y - py;
            return dx * dx + dy * dy <= r * r;
        }
    }
}
