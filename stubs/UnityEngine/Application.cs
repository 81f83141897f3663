// Stand-in for UnityEngine.Application: LoadLevel asks the engine stand-in for a scene at the end
// of the frame; persistentDataPath is a folder on this machine that the host can point elsewhere.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return Engine.DataPath; } }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }
    }
}
