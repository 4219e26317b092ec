// Stand-in for Unity's UnityEngine.Camera (main camera lookup and a simple perspective projection).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public bool useOcclusionCulling = true;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        float TanHalf
        {
            get { return (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0); }
        }

        float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// This projection and ScreenPointToRay assume a perspective camera covering the whole
        /// screen, unlike Unity, which uses the camera's own viewport rect and projection matrix.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = local.z * TanHalf;
            float sx = (local.x / (h * Aspect) + 1f) * 0.5f * Screen.width;
            float sy = (local.y / h + 1f) * 0.5f * Screen.height;
            return new Vector3(sx, sy, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = (position.x / Screen.width * 2f - 1f) * TanHalf * Aspect;
            float vy = (position.y / Screen.height * 2f - 1f) * TanHalf;
            Vector3 dir = transform.rotation * new Vector3(vx, vy, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
        }
    }
}
