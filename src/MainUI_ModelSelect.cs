/*
 * Runs the game-mode select screen. Three mode buttons slide in on enable. Clicking one sets
 * Player.GameModel and plays its scale tween, and when that tween finishes LoadModel hides the
 * menu and opens ModelSelectPanel. ClosePanel slides the buttons 2000 units left and hides the
 * panel when TP_C finishes. Unlimited and challenge counts are recovered once a new day is seen,
 * and those buttons stay masked until xingxinghave reaches 10 and 20. OnEnable restores tween
 * values cached on the first enable, because ClosePanel overwrites them.
 */
using UnityEngine;
using System;

public class MainUI_ModelSelect : MonoBehaviour
{

    [SerializeField]
    private MainUI_biaotiBtnClick biaoti;


    [SerializeField]
    public TweenPosition TP_S;
    [SerializeField]
    public TweenPosition TP_U;
    [SerializeField]
    public TweenPosition TP_C;
    [SerializeField]
    public TweenAlpha TA_Mask;

    [SerializeField]
    public TweenScale TS_S;
    [SerializeField]
    public TweenScale TS_C;
    [SerializeField]
    public TweenScale TS_U;

    [SerializeField]
    private GameObject ModelSelectPanel;

    [SerializeField]
    private GameObject menupanel;

    public GameObject StoryBtn;
    public GameObject UnlimitedBtn;
    public GameObject ChallengeBtn;

    public GameObject useitembuy;


    /// <summary>
    /// Set once the first OnEnable has cached the tween positions and durations from the scene.
    /// </summary>
    private bool isfrist = false;

    private Vector3 TPS_TO;
    private Vector3 TPU_TO;
    private Vector3 TPC_TO;

    private Vector3 TPS_From;
    private Vector3 TPU_From;
    private Vector3 TPC_From;

    private float TPS_Duration;
    private float TPC_Duration;
    private float TPU_Duration;

    public GameObject Mask_Unlimited;
    public GameObject Mask_Challenge;
    public GameObject UnlimitedCount;
    public GameObject ChallengeCount;

    Player player;

    /// <summary>
    /// Set after the daily check runs, so it runs at most once per instance. The flag stays false
    /// while the network date is zero, so OnEnable can retry.
    /// </summary>
    private bool taozhancountRecover = false;

    void Awake()
    {
        UIEventListener.Get(StoryBtn).onClick = StoryModelClick;
        UIEventListener.Get(UnlimitedBtn).onClick = UnlimitedModelClick;
        UIEventListener.Get(ChallengeBtn).onClick = ChallengeModelClick;

        player = Player.GetInstance();
        //陶战模式时间次数的清理
        if (player.CurDay_Net != 0 && player.CurMouth_Net != 0 && player.CurYear_Net != 0)
        {
            // The DateTime constructor throws for an out-of-range year, month or day, so the
            // stored last date must be valid. If the stored day is the one before the current day,
            // Days is 1 and the counts are recovered.
            DateTime dt1 = new DateTime(player.lastyerar_taozhan, player.lastmonth_taozhan, player.lastday_taozhan);
            DateTime dt2 = new DateTime(player.CurYear_Net, player.CurMouth_Net, player.CurDay_Net);
            if ((dt2 - dt1).Days >= 1)
            {
                player.taozhancountRecover();
            }
            taozhancountRecover = true;
        }
     
    }

    void OnEnable()
    {
        biaoti.curpanelname = "ModelSelect";
        
        //陶战模式时间次数的清理
        if (player.CurDay_Net != 0 && player.CurMouth_Net != 0 && player.CurYear_Net != 0 && !taozhancountRecover)
        {
            // Same check as in Awake, for when the network date arrives after Awake.
            DateTime dt1 = new DateTime(player.lastyerar_taozhan, player.lastmonth_taozhan, player.lastday_taozhan);
            DateTime dt2 = new DateTime(player.CurYear_Net, player.CurMouth_Net, player.CurDay_Net);
            if ((dt2 - dt1).Days >= 1)
            {
                player.taozhancountRecover();
            }
            taozhancountRecover = true;
        }


        if (!isfrist)
        {
            // Each button's scene position is its resting point and becomes the slide-in target.
            TP_S.to = TP_S.transform.localPosition;
            TPS_TO = TP_S.transform.localPosition;

            TP_C.to = TP_C.transform.localPosition;
            TPC_TO = TP_C.transform.localPosition;

            TP_U.to = TP_U.transform.localPosition;
            TPU_TO = TP_U.transform.localPosition;

            //需要同步y轴的坐标
            TP_S.from = new Vector3(TP_S.from.x, TP_S.to.y, TP_S.from.z);
            TP_C.from = new Vector3(TP_C.from.x, TP_C.to.y, TP_C.from.z);
            TP_U.from = new Vector3(TP_U.from.x, TP_U.to.y, TP_U.from.z);

            // Caching from, to and duration lets each later enable undo the values ClosePanel
            // writes.
            TPS_From = TP_S.from;
            TPC_From = TP_C.from;
            TPU_From = TP_U.from;

            TPS_Duration = TP_S.duration;
            TPC_Duration = TP_C.duration;
            TPU_Duration = TP_U.duration;

            isfrist = true;
        }


        // A click raises the chosen button to depth 10 so it draws over the others while it
        // scales. Alpha and depth are reset here for that reason.
        TP_C.GetComponent<UISprite>().alpha = 1f;
        TP_S.GetComponent<UISprite>().alpha = 1f;
        TP_U.GetComponent<UISprite>().alpha = 1f;

        TP_C.GetComponent<UISprite>().depth = 9;
        TP_S.GetComponent<UISprite>().depth = 9;
        TP_U.GetComponent<UISprite>().depth = 9;

        TP_S.to = TPS_TO;
        TP_C.to = TPC_TO;
        TP_U.to = TPU_TO;

        TP_S.from = TPS_From;
        TP_C.from = TPC_From;
        TP_U.from = TPU_From;

        TP_S.duration = TPS_Duration;
        TP_U.duration = TPU_Duration;
        TP_C.duration = TPC_Duration;


        TA_Mask.ResetToBeginning();

        TP_C.ResetToBeginning();
        TP_U.ResetToBeginning();
        TP_S.ResetToBeginning();

        TS_C.ResetToBeginning();
        TS_U.ResetToBeginning();
        TS_S.ResetToBeginning();

        // Clearing removes the Hide callback that ClosePanel left on TP_C, so the slide-in does
        // not hide the panel when it ends.
        TA_Mask.onFinished.Clear();
        TP_S.onFinished.Clear();
        TP_U.onFinished.Clear();
        TP_C.onFinished.Clear();

        // Each scale tween plays only from its own mode's click, and it opens the next panel when
        // it ends.
        TS_S.SetOnFinished(delegate ()
        {
            LoadModel();
        });
        TS_C.SetOnFinished(delegate ()
        {
            LoadModel();
        });
        TS_U.SetOnFinished(delegate ()
        {
            LoadModel();
            
        });   

        TP_S.Play(true);
        TP_U.Play(true);
        TP_C.Play(true);

        Taozhancountinit();
    }


    /// <summary>
    /// 陶战模式的每日次数初始化
    /// </summary>
    public void Taozhancountinit()
    {
        //=10
        if (player.xingxinghave >= 10)
        {
            // At 10 or more xingxinghave, the unlimited mode shows its remaining count out of 10.
            // Below that, the mask covers it and its label shows 10.
            Mask_Unlimited.SetActive(false);
            UnlimitedCount.SetActive(true);
            UnlimitedCount.transform.Find("curnum").GetComponent<UILabel>().text = player.UnlimitedModelHave + "";
            UnlimitedCount.transform.Find("maxnum").GetComponent<UILabel>().text = 10 + "";
        }
        else
        {
            Mask_Unlimited.SetActive(true);
            Mask_Unlimited.transform.Find("Label").GetComponent<UILabel>().text = 10 + "";
            UnlimitedCount.SetActive(false);
        }

        //=20
        if (player.xingxinghave >= 20)
        {
            // Challenge mode needs 20 and shows its count out of 3.
            Mask_Challenge.SetActive(false);
            ChallengeCount.SetActive(true);
            ChallengeCount.transform.Find("curnum").GetComponent<UILabel>().text = player.ChallengeModelHave + "";
            ChallengeCount.transform.Find("maxnum").GetComponent<UILabel>().text = 3 + "";
        }
        else
        {
            Mask_Challenge.SetActive(true);
            Mask_Challenge.transform.Find("Label").GetComponent<UILabel>().text = 20 + "";
            ChallengeCount.SetActive(false);
        }
    }


    #region Listeners 注册
    public void StoryModelClick(GameObject g)
    {
        // Story mode has no count or mask and always goes ahead.
        TS_S.GetComponent<UISprite>().depth = 10;
        TS_S.Play(true);
        TA_Mask.Play(true);
        Player.GetInstance().GameModel = "StoryModel";
        Player.GetInstance().AudioPlay("dianjianniu");
    }

    



    public void UnlimitedModelClick(GameObject g)
    {
        // With no plays left, the mode does not start. Instead curselectitemtype is set to 6 and
        // useitembuy opens; challenge does the same with type 5. Neither handler lowers the
        // counts.
        if (player.UnlimitedModelHave > 0)
        {
            TS_U.GetComponent<UISprite>().depth = 10;
            TS_U.Play(true);
            TA_Mask.Play(true);
            Player.GetInstance().GameModel = "UnlimitedModel";
            Player.GetInstance().AudioPlay("dianjianniu");
        }
        else
        {
            Player.GetInstance().curselectitemtype = 6;
            NGUITools.SetActive(useitembuy, true);
        }

    }
    public void ChallengeModelClick(GameObject g)
    {
        if( player.ChallengeModelHave > 0)
        {
            Player.GetInstance().GameModel = "ChallengeModel";
            TS_C.GetComponent<UISprite>().depth = 10;
            TS_C.Play(true);
            TA_Mask.Play(true);
            Player.GetInstance().AudioPlay("dianjianniu");
        }
        else
        {
            Player.GetInstance().curselectitemtype = 5;
            NGUITools.SetActive(useitembuy, true);
        }
    }


    #endregion


    public void ClosePanel()
    {

        // The slide-out is 0.2 seconds shorter than the slide-in: a cached duration of 0.5 gives
        // 0.3.
        TP_C.duration = TPC_Duration - 0.2f;

        TP_S.duration = TPS_Duration - 0.2f;

        TP_U.duration = TPU_Duration - 0.2f;

        TP_U.from = TPU_TO;
        TP_C.from = TPC_TO;
        TP_S.from = TPS_TO;

        // The target is the resting point moved 2000 units left on x, with y and z kept.
        TP_U.to = new Vector3(TPU_TO.x - 2000, TPU_TO.y, TPU_TO.z);
        TP_C.to = new Vector3(TPC_TO.x - 2000, TPC_TO.y, TPC_TO.z);
        TP_S.to = new Vector3(TPS_TO.x - 2000, TPS_TO.y, TPS_TO.z);

        TP_C.ResetToBeginning();
        TP_U.ResetToBeginning();
        TP_S.ResetToBeginning();

        TP_S.Play(true);
        TP_U.Play(true);
        TP_C.Play(true);

        // Only TP_C carries the finish callback, so the panel hides when that tween ends. Clearing
        // first stops repeated closes from stacking Hide calls.
        TP_C.onFinished.Clear();
        TP_C.SetOnFinished(delegate () { Hide(this.gameObject); });

    }

    void Hide(GameObject g)
    {
        Debug.Log("Hide");
        NGUITools.SetActive(g, false);
        biaoti.curpanelname = "Panel_Menu";//回到首页
    }


    void LoadModel()
    {
        // The scale tween leaves the clicked button enlarged, so all three scales go back to one
        // and the mask goes back to transparent before this panel hides. The next enable then
        // starts from that state.
        TS_C.transform.localScale = Vector3.one;
        TS_S.transform.localScale = Vector3.one;
        TS_U.transform.localScale = Vector3.one;
        TA_Mask.GetComponent<UISprite>().alpha = 0f;

        NGUITools.SetActive(menupanel, false);
        NGUITools.SetActive(ModelSelectPanel, true);
        NGUITools.SetActive(this.gameObject, false);
    }

}
