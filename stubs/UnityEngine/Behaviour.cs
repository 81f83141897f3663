// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off. Switching a
// script runs its OnEnable or OnDisable once it has woken on an active object.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null) Engine.EnabledChanged(mb);
            }
        }
    }
}
