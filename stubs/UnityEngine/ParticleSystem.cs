// Stand-in for UnityEngine.ParticleSystem: an effect the scripts start and pause; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Pause() { }
    }
}
