/*
 * Chooses the main-menu tutorial step from the Player's flags: the intro hint first, then the
 * gift, then the upgrade hint if IsSuipianTishi is set and ISqianghuanFirst is not. If none
 * applies, the panel hides itself. Every shown step restarts the menu music through audioStop
 * after 0.1 s. Clicks chain the hints with delays: HandClick1 leads to GreenHand2 after 1 s,
 * HandClick2 to GreenHand4 after 1.1 s, and HandClick4 starts the game. HandClick3 shows
 * QianghuaBtn after 0.6 s, and QianghuaClick closes the panel.
 */
using UnityEngine;

public class GreenHandPanel_Main : MonoBehaviour {
    public GameObject modelselectpanel;
    public MainUI_ModelSelect modelselectpanel_mainui;
    public MainUI_MenuBtnClick menubtn;
    public MainUI_CanKuBtnClick cankubtn;
    public ModelSelectPanel1 modelSelectPanel1;
    public GameObject GreenHand1; public GameObject GreenHand2;public GameObject Greenlibao;
    public GameObject greenHand3;
    public GameObject GreenHand4;
    public GameObject QianghuaBtn;
    private Player player;
	void Start () {
        player = Player.GetInstance();
        if (!player.IsGreenHandTishi)
        {
            GreenHand1.SetActive(true);
            Invoke("audioStop", 0.1f);
        }
        else if (!player.IsGetGreenHandlibao)
        {
            Greenlibao.SetActive(true);
            Invoke("audioStop", 0.1f);
        }
        else if (player.IsSuipianTishi && !player.ISqianghuanFirst)
        {
            greenHand3.SetActive(true);
            Invoke("audioStop", 0.1f);
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

	
    public void HandClick1()
    {
        NGUITools.SetActive(modelselectpanel,true);
       NGUITools.SetActive(GreenHand1,false);
        Invoke("hand2Show",1f);
    }
    void hand2Show()
    {
        NGUITools.SetActive(GreenHand2, true);
    }
    public void HandClick2()
    {
        NGUITools.SetActive(GreenHand2,false);
        // Passes this panel's GameObject to StoryModelClick before GreenHand4 is shown.
        modelselectpanel_mainui.StoryModelClick(gameObject);
        Invoke("hand4Show", 1.1f);
    }
    /// <summary>
    /// Grants one each of items 3 and 4 and records tutorial operation 2, then closes the panel.
    /// </summary>
    public void LiBaoget()
    {
        Greenlibao.SetActive(false);
        player.GreenHandOperation(2);
        player.UseItemAdd(3, 1);
        player.UseItemAdd(4, 1);
        gameObject.SetActive(false);
    }

    public void HandClick3()
    {
        menubtn.WeaponClick();
        NGUITools.SetActive(greenHand3,false);
        Invoke("QianghuaShow",0.6f);
    }

    void hand4Show()
    {
        NGUITools.SetActive(GreenHand4,true);
    }

    public void HandClick4()
    {
        NGUITools.SetActive(GreenHand4, false);
        NGUITools.SetActive(gameObject,false);
        modelSelectPanel1.StartGame();
    }
    /// <summary>
    /// Opens the upgrade screen, closes the panel and records tutorial operation 3.
    /// </summary>
    public void QianghuaClick()
    {
        cankubtn.UPbtnclick();
        gameObject.SetActive(false);
        player.GreenHandOperation(3);
    }

    void QianghuaShow()
    {
        QianghuaBtn.SetActive(true);
    }
    /// <summary>
    /// Stops the current audio and starts the "jiemianbeijing" menu BGM.
    /// </summary>
    void audioStop()
    {
        Player.GetInstance().AudioStop();
        player.AudioPlayBgm("jiemianbeijing");
    }
}
