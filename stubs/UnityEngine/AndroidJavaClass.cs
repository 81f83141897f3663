// Stand-in for UnityEngine.AndroidJavaClass: the device's Java class com.unity3d.player.UnityPlayer,
// whose static currentActivity is the device stand-in (see Device).
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject();
            }
            throw new InvalidOperationException("no device field " + className + "." + fieldName);
        }
    }
}
