/*
 * Swaps the sprite between two frames every WaitTime seconds. tiemtemp starts at 0, so the first
 * swap happens on the first frame. With IgnoreTimeScale set, RealTime keeps it blinking while
 * timeScale is 0.
 */
using UnityEngine;

public class GreenHandTouch : MonoBehaviour {
    //屏幕上提示箭头闪耀的类；
    private bool isfrist;
    public float WaitTime;
    private float tiemtemp;
    public UISprite sprite;
    public bool IgnoreTimeScale;
    void Update()
    {
        if (!IgnoreTimeScale)
        {
            tiemtemp -= Time.deltaTime;
        }
        else
        {
            tiemtemp -= RealTime.deltaTime;
        }
        
        if (tiemtemp <= 0f)
        {
            if (isfrist)
            {
                sprite.spriteName = "huanyinglaidao_a1";
            }
            else
            {
                sprite.spriteName = "huanyinglaidao_a2";
            }
            isfrist = !isfrist;
            tiemtemp = WaitTime;
        }
    }
}
