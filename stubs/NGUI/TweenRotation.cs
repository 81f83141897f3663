// Stand-in for NGUI's TweenRotation: tweens the object's local euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, t)); }
}
