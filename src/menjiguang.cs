/*
 * Plays the door's move tween when the player enters and chains the scale tween to its end. After
 * 2 s both tweens play back.
 */
using UnityEngine;

public class menjiguang : MonoBehaviour
{

    public TweenPosition TP_men;
    public TweenScale TS_men;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {   
            TP_men.SetOnFinished(Hide);
            TP_men.Play(true);
            Invoke("recover",2);
        }
    }
    void Hide()
    {
        TS_men.ResetToBeginning();
        TS_men.Play(true);
    }
    void recover()
    {
        TS_men.Play(false);
        // The finish callback is cleared before the reverse play, so reaching the start again does
        // not call Hide.
        TP_men.onFinished.Clear();
        TP_men.Play(false);
    }

}
