// Stand-in for UnityEngine.AudioSource: the state of a sound player (clip, loop, volume,
// playing); no sound is made, and with no clip nothing plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
    }
}
