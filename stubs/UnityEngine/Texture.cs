// Stand-in for UnityEngine.Texture: a picture, here only its name; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }
}
