// Stand-in for Unity: plain 3D ray casts against box colliders (the weapon tree's buttons).

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            // The box stays axis-aligned and ignores the object's rotation, unlike Unity's
            // BoxCollider, which turns with its transform.
            return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)));
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled collider on an active object that the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    float distance;
                    if (c.enabled && Enters(ray, c.WorldBounds(), out distance) && distance < nearest)
                    {
                        nearest = distance;
                        hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * distance, distance = distance };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static bool Enters(Ray ray, Bounds b, out float distance)
        {
            float near = 0f;
            float far = float.PositiveInfinity;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                float direction = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                float min = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                float max = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                if (Mathf.Abs(direction) < 1e-6f)
                {
                    if (origin < min || origin > max)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min - origin) / direction;
                float t2 = (max - origin) / direction;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            // A ray that starts inside the box hits it at distance 0, unlike Unity, where a ray
            // cast does not detect a collider that contains its origin.
            distance = near;
            return true;
        }
    }
}
