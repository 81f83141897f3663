// Stand-in for NGUI's RealTime: frame time that the time scale does not touch.
using UnityEngine;

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
