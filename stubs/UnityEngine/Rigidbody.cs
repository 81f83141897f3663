// Stand-in for UnityEngine.Rigidbody: its velocity moves its object each fixed step; it makes its
// object's colliders take part in triggers.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
