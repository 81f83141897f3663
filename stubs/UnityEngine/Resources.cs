// Stand-in for UnityEngine.Resources: Load reads the shipped Resources/ file of that name, beside
// the program, as a TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads every file only as a TextAsset, so asking for any other type gives null, unlike
    /// Unity's Resources.Load.
    /// </summary>
    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                TextAsset asset = new TextAsset(File.ReadAllText(file));
                asset.name = Path.GetFileName(path);
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }
    }
}
