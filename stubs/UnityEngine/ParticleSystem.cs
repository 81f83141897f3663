// Stand-in for UnityEngine.ParticleSystem: whether the effect plays; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }
}
