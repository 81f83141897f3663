/*
 * Shows the recharge panel with either the gold tweens or the diamond tweens restarted and
 * visible. It records the panel name in the title bar while shown, and Hidepanel hides everything
 * and restores "Panel_Menu".
 */
using UnityEngine;

public class chongzhipanel : MonoBehaviour {
    public TweenAlpha[] TAS_gold;
    public TweenAlpha[] TAS_Zuanshi;
    public MainUI_biaotiBtnClick biaoti;
    void OnEnable()
    {
        biaoti.curpanelname = "chongzhipanel";
    }
    public void init(string type)
    {
        // Activating the panel runs OnEnable when the panel was inactive, so the title records
        // "chongzhipanel". A type other than "gold" or "zuanshi" shows the panel with no tweens.
        this.gameObject.SetActive(true);
        if (type == "gold")
        {
            for (int i = 0; i < TAS_gold.Length; i++)
            {
                 TAS_gold[i].ResetToBeginning();
                // ResetToBeginning followed by Play(true) replays each fade from its start on
                // every call.
                TAS_gold[i].Play(true);
                NGUITools.SetActive(TAS_gold[i].gameObject, true);
            }
        }
        else if(type == "zuanshi")
        {
            for (int i = 0; i < TAS_Zuanshi.Length; i++)
            {
                TAS_Zuanshi[i].ResetToBeginning();
                TAS_Zuanshi[i].Play(true);
                NGUITools.SetActive(TAS_Zuanshi[i].gameObject, true);
            }
        }
    }

    public void Hidepanel()
    {
        this.gameObject.SetActive(false);
        for (int i = 0; i < TAS_Zuanshi.Length; i++)
        {
            NGUITools.SetActive(TAS_Zuanshi[i].gameObject, false);
        }
        for (int i = 0; i < TAS_gold.Length; i++)
        {
            NGUITools.SetActive(TAS_gold[i].gameObject, false);
        }
        biaoti.curpanelname = "Panel_Menu";
    }
}
