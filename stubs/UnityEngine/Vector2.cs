// Stand-in for UnityEngine.Vector2: the engine's 2D vector, with real math.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only length, distance and subtraction, unlike Unity's fuller Vector2.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    }
}
