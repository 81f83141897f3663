// Stand-in for UnityEngine.Camera: a plain projection between the world and a 1280x720 screen,
// perspective (60 degrees high) or orthographic; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float width = 1280f;
        public const float height = 720f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 1f;

        /// <summary>The first enabled camera, on an active object, tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Objects())
                {
                    if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float Focal { get { return height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float PixelsPerUnit { get { return height * 0.5f / orthographicSize; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic) return new Vector3(width * 0.5f + local.x * PixelsPerUnit, height * 0.5f + local.y * PixelsPerUnit, local.z);
            float z = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(width * 0.5f + local.x / z * Focal, height * 0.5f + local.y / z * Focal, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 local = orthographic
                ? new Vector3((s.x - width * 0.5f) / PixelsPerUnit, (s.y - height * 0.5f) / PixelsPerUnit, s.z)
                : new Vector3((s.x - width * 0.5f) * s.z / Focal, (s.y - height * 0.5f) * s.z / Focal, s.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.forward);
            Vector3 dir = new Vector3((s.x - width * 0.5f) / Focal, (s.y - height * 0.5f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}
