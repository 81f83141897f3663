// Stand-ins for the engine's inspector attributes: SerializeField marks a private field that scene
// loading and Instantiate set and copy; HideInInspector only hides a field from the editor.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
