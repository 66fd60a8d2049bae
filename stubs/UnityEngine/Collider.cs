// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider and CapsuleCollider (Unity engine): shapes placed by their Transform that Physics' rays meet; no contacts or trigger messages.
using System;

namespace UnityEngine
{
    /// <summary>
    /// None of the bounds here look at enabled or at whether the object is active; Unity gives an
    /// empty box for a disabled collider or one on an inactive object.
    /// </summary>
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The world-space box around the shape.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        internal static float Coord(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal static Vector3 Axis(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }

        internal static Bounds Around(Vector3 a, Vector3 b, float radius)
        {
            Vector3 r = new Vector3(radius, radius, radius);
            Vector3 lo = Vector3.Min(a, b) - r, hi = Vector3.Max(a, b) + r;
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 e = Abs(size) * 0.5f;
                Vector3 lo = Vector3.zero, hi = Vector3.zero;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                    lo = i == 0 ? p : Vector3.Min(lo, p);
                    hi = i == 0 ? p : Vector3.Max(hi, p);
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        // Slab test in the box's own space, where the ray parameter stays the world distance.
        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Matrix4x4 w2l = transform.worldToLocalMatrix;
            Vector3 o = w2l.MultiplyPoint3x4(ray.origin), d = w2l.MultiplyVector(ray.direction);
            Vector3 e = Abs(size) * 0.5f, lo = center - e, hi = center + e;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = Coord(o, i), di = Coord(d, i), li = Coord(lo, i), hi_ = Coord(hi, i);
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < li || oi > hi_) return false;
                    continue;
                }
                float t1 = (li - oi) / di, t2 = (hi_ - oi) / di;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tEnter) { tEnter = t1; axis = i; }
                if (t2 < tExit) tExit = t2;
            }
            if (axis < 0 || tEnter > tExit || tEnter < 0f) return false;
            Vector3 n = Axis(axis) * (Coord(d, axis) > 0f ? -1f : 1f);
            // Normals go to world space with the inverse transpose of the local-to-world matrix.
            normal = new Vector3(w2l.m00 * n.x + w2l.m10 * n.y + w2l.m20 * n.z,
                                 w2l.m01 * n.x + w2l.m11 * n.y + w2l.m21 * n.z,
                                 w2l.m02 * n.x + w2l.m12 * n.y + w2l.m22 * n.z).normalized;
            distance = tEnter;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        private float WorldRadius { get { Vector3 s = Abs(transform.lossyScale); return Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z)); } }

        public override Bounds bounds { get { Vector3 c = transform.TransformPoint(center); return Around(c, c, WorldRadius); } }

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            return Physics.RaySphere(ray, transform.TransformPoint(center), WorldRadius, out distance, out normal);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>The axis of the capsule in its own space: 0 X, 1 Y, 2 Z.</summary>
        public int direction = 1;

        internal static void Segment(Transform t, Vector3 center, float radius, float height, int direction, out Vector3 p0, out Vector3 p1, out float r)
        {
            Vector3 s = Abs(t.lossyScale);
            float along = Coord(s, direction);
            r = Math.Abs(radius) * Math.Max(Coord(s, (direction + 1) % 3), Coord(s, (direction + 2) % 3));
            float half = Math.Max(Math.Abs(height) * along * 0.5f - r, 0f);
            Vector3 c = t.TransformPoint(center), u = t.rotation * Axis(direction);
            p0 = c - u * half;
            p1 = c + u * half;
        }

        public override Bounds bounds
        {
            get { Vector3 a, b; float r; Segment(transform, center, radius, height, direction, out a, out b, out r); return Around(a, b, r); }
        }

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 a, b;
            float r;
            Segment(transform, center, radius, height, direction, out a, out b, out r);
            return Physics.RayCapsule(ray, a, b, r, out distance, out normal);
        }
    }
}
