// Stand-in for UnityEngine.RaycastHit: what a raycast met.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }
}
