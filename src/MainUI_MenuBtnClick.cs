/*
 * Handles the main menu buttons. On enable it marks the menu as the current panel and refreshes
 * the task reward badge 0.2 seconds later. The stash-related buttons hide the menu, switch to
 * CanKuPanel and wire that panel's callbacks into switchpanel. The other buttons open the task,
 * check, shop and mode-select panels, and most play the "dianjianniu" sound.
 */
using UnityEngine;
public class MainUI_MenuBtnClick : MonoBehaviour
{
    [SerializeField]
    private GameObject CanKuPanel;
    [SerializeField]
    private MainUI_biaotiBtnClick mainbiao;
    [SerializeField]
    private MainUI_CanKuBtnClick maincankubtnclick;
    [SerializeField]
    private GameObject ModelSelectPanel;
    [SerializeField]
    private GameObject Taskpanel;
    [SerializeField]
    private GameObject TaskBtn;





    [SerializeField]
    private MainUI_SwitchPanel switchpanel;

    [SerializeField]
    private CheckPanel Checkpanel;
    [SerializeField]
    private ShopPanel shoppanel;

    void OnEnable()
    {
        mainbiao.curpanelname = "Panel_Menu";
        // Invoke finds the method by its name string, so renaming Init would quietly stop the
        // delayed refresh.
        Invoke("Init", 0.2f);
    }

    public void Init()
    {
        Player.GetInstance().TaskFinishAwardCountGet();
        // A count of zero or less hides the badge. Otherwise the badge shows the number, for
        // example 3.
        if (Player.GetInstance().CurTaskAwardGetCount <=0)
        {
            NGUITools.SetActive(TaskBtn.transform.Find("title").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(TaskBtn.transform.Find("title").gameObject, true);
            TaskBtn.transform.Find("title/Label").GetComponent<UILabel>().text = Player.GetInstance().CurTaskAwardGetCount.ToString();            
        }
    }



    public void CanKuClick()
    {

        NGUITools.SetActive(this.gameObject, false);
        switchpanel.StartSwitch("CanKuPanel");
        // del is extended with +=, so each click appends handlers: here the tab handler runs
        // first, then ItemClick1. del1 is assigned with =, which replaces the previous sort
        // initializer.
        switchpanel.del += maincankubtnclick.chaorenbtnclick;
        switchpanel.del += maincankubtnclick.ItemClick1;
        switchpanel.del1 = maincankubtnclick.GetComponent<MainUI_CanKu>().ChaorenSortInit;
        Player.GetInstance().AudioPlay("dianjianniu");
    }
    /// <summary>
    /// Wired the same way as CanKuClick, so both buttons open the stash on the chaoren tab.
    /// </summary>
    public void ChaoRenClick()
    {
        NGUITools.SetActive(this.gameObject, false);
        switchpanel.StartSwitch("CanKuPanel");
        switchpanel.del += maincankubtnclick.chaorenbtnclick;
        switchpanel.del += maincankubtnclick.ItemClick1;
        switchpanel.del1 = maincankubtnclick.GetComponent<MainUI_CanKu>().ChaorenSortInit;
        Player.GetInstance().AudioPlay("dianjianniu");
    }
    public void CarClick()
    {
        NGUITools.SetActive(this.gameObject, false);
        switchpanel.StartSwitch("CanKuPanel");
        switchpanel.del += maincankubtnclick.carbtnclick;
        switchpanel.del += maincankubtnclick.ItemClick1;
        switchpanel.del1 = maincankubtnclick.GetComponent<MainUI_CanKu>().CarSortInit;
        Player.GetInstance().AudioPlay("dianjianniu");
    }
    public void WeaponClick()
    {
        NGUITools.SetActive(this.gameObject, false);
        switchpanel.StartSwitch("CanKuPanel");
        switchpanel.del += maincankubtnclick.weaponbtnclick;
        switchpanel.del += maincankubtnclick.ItemClick1;
        switchpanel.del1 = maincankubtnclick.GetComponent<MainUI_CanKu>().WeaponSortInit;
        Player.GetInstance().AudioPlay("dianjianniu");
    }
    public void HouDongClick()
    {
        Debug.Log("HouDongClick");
    }

    public void TaskClick()
    {
        Taskpanel.GetComponent<MainUI_TaskPanel>().Show();
        Player.GetInstance().AudioPlay("dianjianniu");
    }

    public void StartGame()
    {
        // SelectEquip runs before the mode-select panel is activated.
        LiBaoCenter.Getinstance.SelectEquip();

        NGUITools.SetActive(ModelSelectPanel, true);
        Player.GetInstance().AudioPlay("dianjianniu");
    }

    public void CheckClick()
    {
        Checkpanel.gameObject.SetActive(true);
        // The tween is rewound and its finish callbacks are cleared before it plays forward. This
        // restarts the pop-in from its start scale each time, and callbacks left from earlier
        // plays do not fire.
        Checkpanel.transform.Find("BG").GetComponent<TweenScale>().ResetToBeginning();
        Checkpanel.transform.Find("BG").GetComponent<TweenScale>().onFinished.Clear();
        Checkpanel.transform.Find("BG").GetComponent<TweenScale>().Play(true);
    }

    public void ShopClick()
    {
        shoppanel.Show();
        Player.GetInstance().AudioPlay("dianjianniu");
    }

}
