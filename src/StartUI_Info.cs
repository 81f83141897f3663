/*
 * Shows and hides the start screen's info panel with a scale tween. Closing deactivates the panel
 * only after the reverse tween ends, and Show clears that pending callback first.
 */
using UnityEngine;

public class StartUI_Info : MonoBehaviour {

    public TweenScale TS_Info;
    public void Close() {
        Player.GetInstance().AudioPlay("dianjianniu");
        TS_Info.Play(false);
        TS_Info.SetOnFinished(delegate()
       {
           Hide();
       });
    }
    public void Show() {
        TS_Info.onFinished.Clear();
        TS_Info.Play(true);
        NGUITools.SetActive(gameObject, true);
    }
    private void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
