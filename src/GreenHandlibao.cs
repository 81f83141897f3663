/*
 * Plays a two-layer flipbook, advancing one frame per replacetime seconds. When frame1 reaches
 * SecondPlayFrame, textture2 is enabled, and libao2 starts on the next tick alongside libao1.
 * After libao1 runs out, libao2 continues alone. When libao2 ends, Btn_get is shown. Example: with
 * 17, index 16 of libao1 is shown, textture2 appears on that same tick, and libao2[0] follows on
 * the tick after.
 */
using UnityEngine;


public class GreenHandlibao : MonoBehaviour {
    public Texture[] libao1;
    public Texture[] libao2;
    public UITexture textture1;
    public UITexture textture2;
    public GameObject Btn_get;
    public int SecondPlayFrame=17;
    public float replacetime;
    private float timetemp;
    private int frame1;
    private int frame2;
    private bool scenodstart;
    private bool fristStart;
	// Use this for initialization
	void Start () {
        timetemp = replacetime;
        fristStart = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (fristStart)
        {
            timetemp -= Time.deltaTime;
            if (timetemp <= 0)
            {
                textture1.mainTexture = libao1[frame1];
                frame1++;
                if (scenodstart)
                {
                    textture2.mainTexture = libao2[frame2];
                    frame2++;
                }
                else if (frame1 >= SecondPlayFrame)
                {
                    NGUITools.SetActive(textture2.gameObject, true);
                    scenodstart = true;
                }
                if (frame1 >= libao1.Length)
                {
                    fristStart = false;
                }
                timetemp = replacetime;
            }
        }
        else if(scenodstart)
        {
            timetemp -= Time.deltaTime;
            if (timetemp < 0)
            {
                textture2.mainTexture = libao2[frame2];
                frame2++;
                if (frame2 >= libao2.Length)
                {
                    scenodstart = false;
                    Show();
                } 
                timetemp = replacetime;
            }
        }
	}

    void Show()
    {
        Btn_get.SetActive(true);
    }
}
