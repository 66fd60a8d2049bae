// Stand-in for UnityEngine.Camera (Unity engine): draws nothing, but maps between world, viewport and screen with a real perspective projection over Screen.width/height.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        [SerializeField] private float aspectValue = -1f;

        /// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in EngineLoop.FindActive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>Width over height of the screen unless set.</summary>
        public float aspect
        {
            get { return aspectValue > 0f ? aspectValue : (float)pixelWidth / Math.Max(1, pixelHeight); }
            set { aspectValue = value; }
        }

        public void ResetAspect() { aspectValue = -1f; }

        private float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // Camera space: x right, y up, z the distance in front of the camera.
        private Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        private Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

        /// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCamera(position);
            float t = TanHalf;
            return new Vector3((c.x / (c.z * t * aspect) + 1f) * 0.5f, (c.y / (c.z * t) + 1f) * 0.5f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float t = TanHalf, z = position.z;
            return FromCamera(new Vector3((position.x * 2f - 1f) * t * aspect * z, (position.y * 2f - 1f) * t * z, z));
        }

        /// <summary>Pixels from the bottom left corner, z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        /// <summary>A ray from the near plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = TanHalf;
            Vector3 dir = new Vector3((position.x / pixelWidth * 2f - 1f) * t * aspect, (position.y / pixelHeight * 2f - 1f) * t, 1f);
            return new Ray(FromCamera(dir * nearClipPlane), transform.rotation * dir);
        }
    }
}
