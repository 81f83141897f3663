// Stand-in for the game's NGUI TweenFillAmount: tweens the fill of the sprite on the same object.
using UnityEngine;

public class TweenFillAmount : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float t)
    {
        UISprite s = GetComponent<UISprite>();
        if (s != null) s.fillAmount = Mathf.Lerp(from, to, t);
    }
}
