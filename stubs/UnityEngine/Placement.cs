// Part of the engine stand-in: where Instantiate puts a copy when the caller names a place.
namespace UnityEngine
{
    internal class Placement
    {
        public Vector3 position;
        public Quaternion rotation;
    }
}
