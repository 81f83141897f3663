// Stand-in for UnityEngine.Physics: Raycast against the colliders' world boxes, filtered by layer.
namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// This stub tests each collider's axis-aligned world box rather than its real shape,
        /// unlike Unity. A ray starting inside a box hits it here at distance 0, while Unity does
        /// not report colliders that contain the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min, max;
                c.WorldBox(out min, out max);
                float d;
                if (Hit(ray, min, max, out d) && d <= best)
                {
                    best = d;
                    found = true;
                    hitInfo.collider = c;
                    hitInfo.point = ray.origin + ray.direction * d;
                }
            }
            return found;
        }

        /// <summary>The slab test: where the ray first enters the box, if it does.</summary>
        static bool Hit(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                near = System.Math.Max(near, t1);
                far = System.Math.Min(far, t2);
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }
}
