using UnityEngine;

/// <summary>
/// Plays the tween on this object over and over (the boss warning's flashing) for as long as the
/// object is shown.
/// </summary>
public class UIEffectLoop : MonoBehaviour {
    private UITweener tween;

    void Awake()
    {
        tween = GetComponent<UITweener>();
        tween.SetOnFinished(Play);
    }

    public void Play()
    {
        tween.ResetToBeginning();
        tween.Play(true);
    }
}
