// Stand-in for UnityEngine.AudioClip: a sound, here only its name; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
}
