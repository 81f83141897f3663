// Stand-in for UnityEngine.AndroidJavaObject as the device's activity: Call hands the request to
// the Device stand-in.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) { Device.Call(methodName, args); }
        public void Dispose() { }
    }
}
