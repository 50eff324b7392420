// Stand-in for the Unity engine: cameras, rays, box colliders, collisions and rigidbodies.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera[] allCameras => Engine.ActiveComponents<Camera>().Where(c => c.enabled).ToArray();

        // Plain orthographic: one world unit a pixel, from the camera's position along its forward.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is axis-aligned and ignores the transform's rotation and scale, unlike Unity's
        /// BoxCollider.
        /// </summary>
        Vector3 min => transform.position - size / 2;
        Vector3 max => transform.position + size / 2;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }

        // Slab test of the ray against the box; the distance along the ray, or -1 on a miss.
        internal float Hit(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray starting inside the box hits at distance 0, unlike Unity, which skips
            // colliders that contain the origin.
            return near <= far ? near : -1;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider other) { collider = other; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force / mass * Time.fixedDeltaTime;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.MaxValue);

        /// <summary>
        /// Hits are sorted nearest first; Unity leaves the order undefined.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) =>
            Engine.ActiveComponents<Collider>()
                .Select(c => new RaycastHit { collider = c, distance = c.Hit(ray) })
                .Where(h => h.distance >= 0 && h.distance <= maxDistance)
                .OrderBy(h => h.distance).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = RaycastAll(ray).FirstOrDefault();
            return hitInfo.collider != null;
        }
    }
}
