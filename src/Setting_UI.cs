/*
 * Drives an in-game settings panel. Opening pauses the game and scales the panel in; closing
 * scales it out and resumes time when the tween ends. The two audio buttons act as a toggle, with
 * one shown at a time to match the player's music setting.
 */
using UnityEngine;

public class Setting_UI : MonoBehaviour {
    public TweenScale ts;
    [SerializeField]
    private GameObject Btn_audioclose;
    [SerializeField]
    private GameObject btn_audioopne;
    public void SetPanelShow()
    {
        Time.timeScale = 0;
        init();
        // Drops the hide callback a prior close may have left, so it cannot fire when this opening
        // tween finishes.
        ts.onFinished.Clear();
        ts.Play(true);
    }
    public void SettingClose()
    {
        Player.GetInstance().AudioPlay("dianjianniu");
        ts.Play(false);
        // Hiding and resuming wait for the closing tween to finish.
        ts.SetOnFinished(delegate()
        {
            TSHide();
        });
    }

    public void exit()
    {
        // On Android, asks the current Unity activity to run its exitGame method.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("exitGame");
            }
        }
    }
    public void exit_mainui()
    {
        // Time is restored before loading, because the open panel had set it to zero.
        Time.timeScale = 1;
        Application.LoadLevel("MainUI");
    }
    public void AudioOpen()
    {
        Player.GetInstance().AudioSet(true);
        NGUITools.SetActive(Btn_audioclose, true);
        NGUITools.SetActive(btn_audioopne, false);
    }
    public void AudioClose()
    {
        Player.GetInstance().AudioSet(false);
        NGUITools.SetActive(Btn_audioclose, false);
        NGUITools.SetActive(btn_audioopne, true);
    }
    private void init()
    {
        if (Player.GetInstance().Musichave)
        {
            NGUITools.SetActive(Btn_audioclose, true);
            NGUITools.SetActive(btn_audioopne, false);
        }
        else
        {
            NGUITools.SetActive(Btn_audioclose, false);
            NGUITools.SetActive(btn_audioopne, true);
        }
    }
    public void TSHide()
    {

        NGUITools.SetActive(gameObject, false);
        Time.timeScale = 1;
    }
}
