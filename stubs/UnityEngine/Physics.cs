// Stand-in for UnityEngine.Physics and RaycastHit (Unity engine): rays meet the enabled Box/Sphere/Capsule colliders (and CharacterControllers) of active objects, layer masks honoured; nothing is simulated.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 m_Point;
        private Vector3 m_Normal;
        private float m_Distance;
        private Collider m_Collider;

        internal RaycastHit(Vector3 point, Vector3 normal, float distance, Collider collider)
        {
            m_Point = point; m_Normal = normal; m_Distance = distance; m_Collider = collider;
        }

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Collider collider { get { return m_Collider; } }
        /// <summary>
        /// Always gives the collider's own transform, unlike Unity, which returns the attached
        /// Rigidbody's transform when there is one, possibly a parent of the collider.
        /// </summary>
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        /// <summary>Unity's default: rays hit trigger colliders too.</summary>
        public static bool queriesHitTriggers = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, queriesHitTriggers, null, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, queriesHitTriggers, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, maxDistance, DefaultRaycastLayers, queriesHitTriggers, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, queriesHitTriggers, null, out hitInfo);
        }

        /// <summary>The nearest hit along the ray; colliders the ray starts inside, and those under 'ignore', are not hit.</summary>
        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool hitTriggers, Transform ignore, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero || maxDistance < 0f || float.IsNaN(maxDistance)) return false;
            Ray ray = new Ray(origin, dir);
            bool found = false;
            float best = maxDistance;
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                if (ignore != null && go.transform.IsChildOf(ignore)) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Collider col = c as Collider;
                    if (col == null || col.destroyed || !col.enabled || (col.isTrigger && !hitTriggers)) continue;
                    float d;
                    Vector3 n;
                    if (!col.Intersect(ray, out d, out n) || d > best) continue;
                    best = d;
                    hitInfo = new RaycastHit(ray.GetPoint(d), n, d, col);
                    found = true;
                }
            }
            return found;
        }

        // First entry of a ray (unit direction) into a sphere; none when the ray starts inside.
        internal static bool RaySphere(Ray ray, Vector3 center, float radius, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 oc = ray.origin - center;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - radius * radius;
            if (c <= 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = (ray.GetPoint(t) - center).normalized;
            return true;
        }

        // First entry into a capsule, the union of a finite cylinder and two end spheres.
        internal static bool RayCapsule(Ray ray, Vector3 p0, Vector3 p1, float radius, out float distance, out Vector3 normal)
        {
            distance = float.PositiveInfinity;
            normal = Vector3.zero;
            Vector3 axis = p1 - p0;
            float len = axis.magnitude;
            Vector3 u = len > 0f ? axis / len : Vector3.up;
            Vector3 oc = ray.origin - p0;
            float along0 = Mathf.Clamp(Vector3.Dot(oc, u), 0f, len);
            if ((ray.origin - (p0 + u * along0)).sqrMagnitude <= radius * radius) return false;
            Vector3 d = ray.direction;
            Vector3 dp = d - u * Vector3.Dot(d, u), op = oc - u * Vector3.Dot(oc, u);
            float a = dp.sqrMagnitude, b = Vector3.Dot(dp, op), c = op.sqrMagnitude - radius * radius;
            if (a > 1e-12f && len > 0f)
            {
                float disc = b * b - a * c;
                if (disc >= 0f)
                {
                    float t = (-b - (float)Math.Sqrt(disc)) / a;
                    float along = Vector3.Dot(oc + d * t, u);
                    if (t >= 0f && along >= 0f && along <= len)
                    {
                        distance = t;
                        normal = (ray.GetPoint(t) - (p0 + u * along)).normalized;
                    }
                }
            }
            float ts;
            Vector3 ns;
            if (RaySphere(ray, p0, radius, out ts, out ns) && ts < distance) { distance = ts; normal = ns; }
            if (RaySphere(ray, p1, radius, out ts, out ns) && ts < distance) { distance = ts; normal = ns; }
            return !float.IsPositiveInfinity(distance);
        }
    }
}
