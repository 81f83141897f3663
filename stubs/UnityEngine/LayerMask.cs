// Stand-in for UnityEngine.LayerMask: the layer numbers of the names the scripts use.
namespace UnityEngine
{
    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy", "Boss" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
    }
}
