// Stand-in for UnityEngine.CharacterController (Unity engine): an upright capsule that Move slides over the other colliders' surfaces with rays (walls stop it, ground holds it up).
using System;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public sealed class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public float skinWidth = 0.08f;
        public float stepOffset = 0.3f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        private void Shape(out Vector3 c, out float r, out float half)
        {
            Vector3 s = Abs(transform.lossyScale);
            c = transform.TransformPoint(center);
            r = Math.Abs(radius) * Math.Max(s.x, s.z);
            half = Math.Max(Math.Abs(height) * s.y * 0.5f, r);
        }

        public override Bounds bounds
        {
            get { Vector3 c; float r, half; Shape(out c, out r, out half); return Around(c + Vector3.up * (r - half), c + Vector3.up * (half - r), r); }
        }

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c;
            float r, half;
            Shape(out c, out r, out half);
            return Physics.RayCapsule(ray, c + Vector3.up * (r - half), c + Vector3.up * (half - r), r, out distance, out normal);
        }

        /// <summary>Moves by motion: sideways until a wall (minus the radius), down until the ground, up until a ceiling.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = CollisionFlags.None;
            Vector3 start = transform.position, c;
            float r, half;
            Shape(out c, out r, out half);
            Transform self = transform;
            RaycastHit hit;
            Vector3 side = new Vector3(motion.x, 0f, motion.z);
            float sideLen = side.magnitude;
            // A blocked sideways motion is cut short along its own direction rather than slid
            // along the wall, and stepOffset is never read, so no step is climbed; Unity's
            // controller slides along walls and climbs steps up to stepOffset.
            if (sideLen > 0f && Physics.Cast(c, side, sideLen + r + skinWidth, Physics.DefaultRaycastLayers, false, self, out hit))
            {
                float allowed = Math.Max(0f, hit.distance - r - skinWidth);
                if (allowed < sideLen) { side = side / sideLen * allowed; flags |= CollisionFlags.Sides; }
            }
            c += side;
            float up = motion.y;
            if (up <= 0f)
            {
                if (Physics.Cast(c, Vector3.down, half - up + skinWidth, Physics.DefaultRaycastLayers, false, self, out hit))
                {
                    up = Math.Max(up, half - hit.distance);
                    flags |= CollisionFlags.Below;
                }
            }
            else if (Physics.Cast(c, Vector3.up, half + up, Physics.DefaultRaycastLayers, false, self, out hit))
            {
                up = Math.Max(0f, hit.distance - half);
                flags |= CollisionFlags.Above;
            }
            transform.position = start + side + Vector3.up * up;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            collisionFlags = flags;
            velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }
}
