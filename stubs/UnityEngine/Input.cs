// Stand-in for UnityEngine.Input: the mouse (the touch screen's stand-in), as the host sets it
// for each frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool held;
        internal static bool wasHeld;
        internal static Vector3 position;

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
    }
}
