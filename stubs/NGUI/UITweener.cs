// Stand-in for NGUI's UITweener: moves a value from "from" to "to" over duration seconds while
// enabled, forward or back, and runs onFinished when it gets to the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool forward = true;

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        factor += (duration > 0f ? delta / duration : 1f) * (forward ? 1f : -1f);
        bool end = forward ? factor >= 1f : factor <= 0f;
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (!end) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void Play(bool playForward = true)
    {
        forward = playForward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    protected abstract void Sample(float t);
}
