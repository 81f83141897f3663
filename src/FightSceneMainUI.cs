/*
 * Drives the NGUI fight-scene HUD. At Start it looks up labels and tweens by child name. It
 * forwards attack presses to the player's CarControl and runs the two item skills, the revive
 * panel, the timer, combo, score and end-of-round screens. State is shared with the Player
 * singleton (item counts, zuanshi, mode, selected item type) and with CenterFPU, which applies
 * skill and revive effects. IsJieSu, set by GameJieSu or by the timer going below zero, blocks
 * pausing, buying and skill use. Restart and exit share recoverclickcount, so only the first call
 * reaching RecoverOperation or BtnContinueClick loads a level.
 */
using UnityEngine;
using System.Collections;

public class FightSceneMainUI : MonoBehaviour {
    [SerializeField]
    public Setting_UI setting;
    public CarControl carcontrol;
    public LoadingPanel loadingpanel;

    /// <summary>
    /// Each skill button has children named CD (a fill-amount tween used as the cooldown overlay),
    /// Label (the count) and Btn_buy, which Start and init find by name.
    /// </summary>
    public GameObject DefenseSkillBtn;
    private TweenFillAmount DefenseSkill_TF;

    public GameObject FinalSkillBtn;
    private TweenFillAmount FinalSkill_TF;

    public GameObject normalatkBtn;
    public GameObject winui;
    public GameObject loseui;

    public GameObject TimeShow;
    private UILabel timeshowlabel;

    public GameObject TimeTipShow;
    public GameObject UseItemBuyPanel;

    [SerializeField]
    private GameObject ResurgenceUI;//复活的UI

    private int secondtemp;
    private bool _gamestart;
    private bool _timestop;

    private bool IswinuiEffectStart;
    private bool Curwinuieffectisfrist;

    [SerializeField]
    private GameObject StartMask;

    [SerializeField]
    private GameObject Bosshowtip;

    public GameObject SucessTip;

    public UILabel DefenseSkillNumLabel;
    public UILabel FinalSkillNumLabel;

    /// <summary>
    /// Each stays false from a successful use until its finish callback runs, 5 s or 6.5 s later.
    /// </summary>
    private bool skill1can;
    private bool skill2can;

    private Player player;
    [SerializeField]
    private Camera uicamera;
    [SerializeField]
    private Camera maincamera;
    [SerializeField]
    private GameObject hudtemp;
    private Vector3 p1;
    /// <summary>
    /// Combo and Score must already be assigned, because their children are looked up here with no
    /// null check.
    /// </summary>
    void Start()
    {
        player = Player.GetInstance();
        carcontrol = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>();
        UIEventListener.Get(normalatkBtn).onPress = ATK;

        skill1can = true;
        skill2can = true;

        // GameStart runs after 4 s and lifts StartMask; init runs after 0.1 s and fills in the
        // skill counts and buy buttons.
        Invoke("GameStart", 4f);
        Invoke("init", 0.1f);
        if (TimeShow == null)
        {
            TimeShow = transform.Find("Panel_main/Time").gameObject;
            TimeShow.SetActive(true);
        }

        timeshowlabel = TimeShow.transform.Find("Label").GetComponent<UILabel>();
        // 120 is above 10, so the label starts white with the countdown sound stopped.
        GameTimeShow(120);

        // The timer is hidden outside StoryModel, while the score panel below is shown only
        // outside it.
        if (player.GameModel != "StoryModel")
        {
            TimeHide();
        }




        TimeTipShow = transform.Find("Panel_main/TimeTipShow").gameObject;
        SucessTip = transform.Find("Panel_main/SucessTipShow").gameObject;


        combolabel = Combo.transform.Find("combo/Label").GetComponent<UILabel>();
        TS_ComboLabel = Combo.transform.Find("combo").GetComponent<TweenScale>();


        scorelabel = Score.transform.Find("Label").GetComponent<UILabel>();
        TA_Score = Score.transform.Find("New").GetComponent<TweenAlpha>();

        if (player.GameModel != "StoryModel")
        {
            NGUITools.SetActive(Score, true);
        }
        else
        {
            NGUITools.SetActive(Score,false);
        }

        FinalSkill_TF = FinalSkillBtn.transform.Find("CD").GetComponent<TweenFillAmount>();

        DefenseSkill_TF = DefenseSkillBtn.transform.Find("CD").GetComponent<TweenFillAmount>();
    }

    /// <summary>
    /// Refreshes both skill buttons from the permanent plus in-round counts. A total of 0 or less
    /// shows Btn_buy. The label goes through NumToString, so a total of 3 shows "03" and 0 shows
    /// blank.
    /// </summary>
    private void init()
    {
        if (player.item3num + player.item3temp > 0){
            NGUITools.SetActive(DefenseSkillBtn.transform.Find("Btn_buy").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(DefenseSkillBtn.transform.Find("Btn_buy").gameObject, true);

        }

        if (player.item4num + player.item4temp > 0)
        {
            NGUITools.SetActive(FinalSkillBtn.transform.Find("Btn_buy").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(FinalSkillBtn.transform.Find("Btn_buy").gameObject, true);
        }
        DefenseSkillBtn.transform.Find("Label").GetComponent<UILabel>().text = NumToString(player.item3num + player.item3temp);
        FinalSkillBtn.transform.Find("Label").GetComponent<UILabel>().text = NumToString(player.item4num + player.item4temp);
    }

    void GameStart()
    {
        _gamestart = true;
        NGUITools.SetActive(StartMask, false);
    }
    /// <summary>
    /// Once true, GameStop, BuyItem3, BuyItem4 and both skills do nothing; nothing in this class
    /// sets it back.
    /// </summary>
    private bool IsJieSu = false;
    public void GameJieSu()
    {
        IsJieSu = true;
    }
    public bool CanSetBtn = false; 
    /// <summary>
    /// Opens the settings panel and marks the timer stopped, unless UseFinalSkill has set CanSetBtn
    /// or the round has ended.
    /// </summary>
    public void GameStop()
    {
        if (!CanSetBtn && !IsJieSu)
        {
            _timestop = true;
            NGUITools.SetActive(setting.gameObject, true);
            setting.SetPanelShow();
        }
    }

    /// <summary>
    /// Clears only the stop flag and does not hide the settings panel.
    /// </summary>
    public void GameRecover()
    {
        _timestop = false;
    }

    /// <summary>
    /// Skill2finish does not clear CanSetBtn, so this call is what lets GameStop work again after
    /// the final skill.
    /// </summary>
    public void SetBtnCanClick()
    {
        CanSetBtn = false;
    }
    /// <summary>
    /// Registered as the normal attack button's onPress: pressing starts the car's normal attack
    /// and releasing stops it.
    /// </summary>
    public void ATK(GameObject g, bool ispress)
    {
        if (ispress)
        {
            carcontrol.normalAtk();
        }
        else
        {
            carcontrol.StopNormalatk();
        }
    }

    /// <summary>
    /// Adds to the in-round count only, then refreshes the buttons, so Btn_buy hides once the total
    /// is positive.
    /// </summary>
    public void Item3Add(int num)
    {
        player.item3temp += num;
        init();
    }

    public void Item4Add(int num)
    {
        player.item4temp += num;
        init();
    }

    /// <summary>
    /// Records which item the purchase panel is for and freezes the game with Time.timeScale 0;
    /// nothing here restores the time scale.
    /// </summary>
    public void BuyItem3()
    {
        if (!IsJieSu)
        {
            player.curselectitemtype = 3;
            NGUITools.SetActive(UseItemBuyPanel, true);
            Time.timeScale = 0;
        }
    }

    public void BuyItem4()
    {
        if (!IsJieSu)
        {
            player.curselectitemtype = 4;
            NGUITools.SetActive(UseItemBuyPanel, true);
            Time.timeScale = 0;
        }
    }

    public void ItemInit()
    {
        init();
    }

    public void GoldAndZuanshiUpdate()
    {
        GetComponent<HpAndItemUdateEffect>().GoldAndZuanshiUpdate();
    }

    /// <summary>
    /// Current revive price in zuanshi, doubled on each paid showing of the revive panel.
    /// </summary>
    private int basemoneyneed = 5;
    private int Resurgencecout = 1;
    /// <summary>
    /// A free revive sets the price to 0 and uses up the flag. Otherwise the price doubles, and a
    /// price of 0 becomes 10. Starting from 5, paid shows cost 10, 20 and 40; after a free show,
    /// the next paid one costs 10.
    /// </summary>
    public void ResurgenceUIShow()
    {
        ResurgenceUI.SetActive(true);
        //判断是否是第一次复活，免费的
        if (Player.GetInstance().Freeresurgence){
            basemoneyneed = 0;
            Player.GetInstance().Freeresurgence = false;
            ResurgenceUI.transform.Find("GameObject/CD/Btn_Resurgence/Label").GetComponent<UILabel>().text = (basemoneyneed*0).ToString();
        }
        else
        {
            basemoneyneed *= 2;
            if (basemoneyneed == 0)
            {
                basemoneyneed = 10;
            }
            ResurgenceUI.transform.Find("GameObject/CD/Btn_Resurgence/Label").GetComponent<UILabel>().text = (basemoneyneed).ToString();
        }

        // The tweens are rewound before playing forward, so the panel animation and its CD
        // countdown restart on every show.
        ResurgenceUI.transform.Find("GameObject").GetComponent<TweenScale>().ResetToBeginning();
        ResurgenceUI.transform.Find("GameObject/Btn_Close").GetComponent<TweenAlpha>().ResetToBeginning();
        ResurgenceUI.transform.Find("GameObject/CD").GetComponent<TweenFillAmount>().ResetToBeginning();

        ResurgenceUI.transform.Find("GameObject").GetComponent<TweenScale>().Play(true);
        ResurgenceUI.transform.Find("GameObject/Btn_Close").GetComponent<TweenAlpha>().Play(true);
        ResurgenceUI.transform.Find("GameObject/CD").GetComponent<TweenFillAmount>().Play(true);

        player.NotimeStop();
    }

    /// <summary>
    /// With enough zuanshi, it charges the price and refills HP through HpAndItemUdateEffect. It
    /// then resumes the game through CenterFPU and sets Time.timeScale back to 1. Otherwise the
    /// shop opens on its diamond tab and is handed the CD tween.
    /// </summary>
    public void ResurgenceBtnClick()
    {
        if (player.zuanshi >= basemoneyneed)
        {
            if (Player.GetInstance().Freeresurgence)
            {
                player.Usezuanshi(basemoneyneed*0);
                Player.GetInstance().Freeresurgence = false;
            }
            else
            {
                player.Usezuanshi(basemoneyneed);
                Resurgencecout += 1;
            }
            GetComponent<HpAndItemUdateEffect>().HPUpdate(10000, true);
            CenterFPU.Getinstance.GameStop(false);
            ResurgenceUI.SetActive(false);
            Time.timeScale = 1;

            CenterFPU.Getinstance.GameTiemRecover();
            GoldAndZuanshiUpdate();

            player.NotimeStop();
        }
        else
        {
            // With ignoreTimeScale off, the countdown tween advances only with scaled time.
            ResurgenceUI.transform.Find("GameObject/CD").GetComponent<TweenFillAmount>().ignoreTimeScale = false;
            LiBaoCenter.Getinstance.ShowShoppanel(shopTabType.diamond, ResurgenceUI.transform.Find("GameObject/CD").GetComponent<TweenFillAmount>());
        }
    }

    /// <summary>
    /// Declining the revive restores the time scale, hides the panel and calls CenterFPU.jiesuan
    /// with false.
    /// </summary>
    public void ResurgenceCloseBtnClick()
    {
        Time.timeScale = 1;
        ResurgenceUI.SetActive(false);
        CenterFPU.Getinstance.jiesuan(false);
    }


	/// <summary>
	/// Pads counts 1 to 9 with a leading zero, so 7 gives "07" and 12 gives "12"; 0 and negatives
	/// give an empty string, leaving the label blank.
	/// </summary>
	private string NumToString(int num)
	{
		if (num >= 10)
		{
			return num.ToString();
		}
		if (num > 0)
		{
			return "0" + num.ToString();
		}
		return string.Empty;
	}

    /// <summary>
    /// Acts only when the skill is ready, the round is not over and UseItemUse(3) succeeds. The
    /// button's collider is then disabled and the shield opens through CenterFPU. Two 5 s Invokes
    /// re-enable the button and close the shield. The final log runs on every call.
    /// </summary>
    public void UseDefenseSkill()
    {
        if (skill1can && !IsJieSu) 
        {
            if (player.UseItemUse(3))
            {
                init();
                skill1can = false;
                DefenseSkillBtn.GetComponent<BoxCollider>().enabled = false;
                CenterFPU.Getinstance.wudihudunOpen();
                Invoke("Skill1finish", 5f);
                Invoke("wudihudunclose", 5f);
                NGUITools.SetActive(DefenseSkill_TF.gameObject, true);
                DefenseSkill_TF.ResetToBeginning();
                DefenseSkill_TF.Play(true);
                GetComponent<HpAndItemUdateEffect>().invincibleStart();
            }
            else
            {
                Debug.Log("数量不足");
            }
        }
        Debug.Log("UseDefenseSkill");

    }

    /// <summary>
    /// Also refused while carcontrol.CanSwerve is true. On success it starts CenterFPU's final
    /// skill and disables the button until Skill2finish runs 6.5 s later. It also blocks GameStop
    /// through CanSetBtn and plays the clip chosen by chaorenid.
    /// </summary>
    public void UseFinalSkill()
    {
        if (skill2can && !carcontrol.CanSwerve && !IsJieSu)
        {
            if (player.UseItemUse(4))
            {
                init();
                skill2can = false;
                FinalSkillBtn.GetComponent<BoxCollider>().enabled = false;
                NGUITools.SetActive(FinalSkill_TF.gameObject, true);
                FinalSkill_TF.ResetToBeginning();
                FinalSkill_TF.Play(true);
                CenterFPU.Getinstance.StartFinalSkill();
                Invoke("Skill2finish", 6.5f);

                CanSetBtn = true;
                AudioPlay();
            }
            else
            {
                Debug.Log("数量不足");
            }
        }
        Debug.Log("UseFinalSkill");
    }

    /// <summary>
    /// Runs 5 s after UseDefenseSkill; hides the cooldown overlay and makes the button clickable
    /// again.
    /// </summary>
    void Skill1finish()
    {
        DefenseSkillBtn.GetComponent<BoxCollider>().enabled = true;
        skill1can = true;
        NGUITools.SetActive(DefenseSkill_TF.gameObject, false);
    }

    /// <summary>
    /// Also runs 5 s after use; ends the shield in CenterFPU and the invincibility effect.
    /// </summary>
    void wudihudunclose()
    {
        CenterFPU.Getinstance.wudihudunClose();
        GetComponent<HpAndItemUdateEffect>().invincibleStop();
    }

    void Skill2finish()
    {
        FinalSkillBtn.GetComponent<BoxCollider>().enabled = true;

        skill2can = true;

        NGUITools.SetActive(FinalSkill_TF.gameObject, false);
    }

    /// <summary>
    /// On a win, args[3] must hold the star count as an int; args[2] is not read here. Unboxing
    /// throws InvalidCastException if an argument has another type.
    /// </summary>
    public void openui(params object[] args)
    {
        //args 0 胜利失败
        //args 1 模式

        //////////////音乐
        if ((bool)args[0])
        {
            //胜利
            Player.GetInstance().AudioPlay("shenglijiesuan");
        }
        else
        {
            //失败
            Player.GetInstance().AudioPlay("shibaijiesuan");
        }


        // The first four modes show stars and the win panel, then record the stars and call
        // guankaijiesuo. UnlimitedModel and ChallengeModel only show stars and the panel. An
        // unrecognised mode shows neither panel, so only the sound plays.
        if ((string)args[1] == "GameTimemodel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);

                //重置关卡难度记录
                player.guangkaireocrd((int)args[3]);

                player.guankaijiesuo();
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }else if ((string)args[1] == "SuipianModel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);
                player.guangkaireocrd((int)args[3]);
                player.guankaijiesuo();
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }
        else if ((string)args[1] == "BossKillModel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);
                player.guangkaireocrd((int)args[3]);
                player.guankaijiesuo();
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }
        else if ((string)args[1] == "MonsterKillmodel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);
                player.guangkaireocrd((int)args[3]);
                player.guankaijiesuo();
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }
        else if ((string)args[1] == "UnlimitedModel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }
        else if ((string)args[1] == "ChallengeModel")
        {
            if ((bool)args[0])
            {
                XingxingShow((int)args[3]);
                NGUITools.SetActive(winui, true);
            }
            else
            {
                NGUITools.SetActive(loseui, true);
            }
        }        
        
    }


    /// <summary>
    /// Counts restart and exit requests in this scene; RecoverOperation and BtnContinueClick act
    /// only when their increment makes it 1.
    /// </summary>
    private int recoverclickcount = 0;
    /// <summary>
    /// StoryModel restarts at once. UnlimitedModel and ChallengeModel use a remaining attempt
    /// through taozhancountuse with 2 and 1; with none left, tiaozhancoutbuy tries to pay. Other
    /// modes do nothing.
    /// </summary>
    public void Recover()
    {
        if (player.GameModel == "StoryModel")
        {
            ////如果是剧情模式，直接免费复苏
            RecoverOperation();
        }
        else if (player.GameModel == "UnlimitedModel")
        {
            if (recoverclickcount == 0)
            {
                if (player.UnlimitedModelHave>0)
                {
                    player.taozhancountuse(2);
                    RecoverOperation();
                }
                else
                {
                    //复苏挑战次数买
                    tiaozhancoutbuy(2);
                }
            }

        }
        else if (player.GameModel == "ChallengeModel")
        {

            if (recoverclickcount == 0)
            {
                if (player.ChallengeModelHave > 0)
                {
                    player.taozhancountuse(1);
                    RecoverOperation();
                }
                else
                {
                    //复苏挑战次数买
                    tiaozhancoutbuy(1);
                }
            }
        }
    }


    /// <summary>
    /// Type 1 (ChallengeModel) costs 20 and type 2 (UnlimitedModel) costs 10. If Usezuanshi fails,
    /// the purchase panel opens with curselectitemtype 5 or 6. The counter is left unchanged, so
    /// Recover can run again.
    /// </summary>
    private void tiaozhancoutbuy(int type)
    {
        if (type == 1)
        {
            if (player.Usezuanshi(20))
            {
                RecoverOperation();
            }
            else
            {
                player.curselectitemtype = 5;
                NGUITools.SetActive(UseItemBuyPanel, true);
            }
        }
        else if (type == 2)
        {
            if (player.Usezuanshi(10))
            {
                RecoverOperation();
            }
            else
            {
                player.curselectitemtype = 6;
                NGUITools.SetActive(UseItemBuyPanel, true);
            }
        }
    }

    /// <summary>
    /// Reloads the current scene once; later calls only raise the counter. Before loading it sets
    /// the time scale to 1 and clears both xiaogouhave flags. Between SuitCancel and SuitAddition
    /// it calls UseItemUse for items 1 and 2.
    /// </summary>
    private void RecoverOperation()
    {
        recoverclickcount++;
        if (recoverclickcount == 1)
        {
            //不付钱的话，可以直接重玩
            Time.timeScale = 1;
            Player.GetInstance().item1xiaogouhave = false;
            Player.GetInstance().item2xiaogouhave = false;

            Player.GetInstance().SuitCancel();
	        Player.GetInstance().UseItemUse(1);
	        Player.GetInstance().UseItemUse(2);
            Player.GetInstance().SuitAddition();
            

            // If the win panel is open and no card has been clicked, CardClick3 runs first and the
            // load waits 1 s; otherwise the scene loads at once.
            if (winui.activeInHierarchy&&winui.GetComponent<Winui>().clickcount == 0)
            {
                winui.GetComponent<Winui>().CardClick3();
                StartCoroutine(LoadLevel(player.CurSceneName));
            }
            else
            {
                Application.LoadLevel(player.CurSceneName);
            }
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so this depends on Time.timeScale having just been set to
    /// 1.
    /// </summary>
    IEnumerator LoadLevel(string level)
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Returns to MainUI using the same once-only counter, so after a restart this does nothing,
    /// and the other way round. Unlike RecoverOperation it calls only SuitCancel. The normal path
    /// hides g and loads through loadingpanel.
    /// </summary>
    public void BtnContinueClick(GameObject g)
    {
        recoverclickcount++;
        if (recoverclickcount == 1)
        {
            //不付钱的话，可以直接重玩
            Time.timeScale = 1;
            Player.GetInstance().item1xiaogouhave = false;
            Player.GetInstance().item2xiaogouhave = false;


            Player.GetInstance().SuitCancel();

            if (winui.activeInHierarchy && winui.GetComponent<Winui>().clickcount == 0)
            {
                winui.GetComponent<Winui>().CardClick3();
                StartCoroutine(LoadLevel("MainUI"));
            }
            else
            {
                NGUITools.SetActive(g, false);
                loadingpanel.Startloading("MainUI");
            }
        }
    }


    /// <summary>
    /// Hides all three stars, then shows the first num of them: 2 shows stars one and two, 0 or
    /// less shows none, and anything above 3 shows all three.
    /// </summary>
    private void XingxingShow(int num)
    {
        NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing1").gameObject, false);
        NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing2").gameObject, false);
        NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing3").gameObject, false);

        if (num >= 1)
        {
            NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing1").gameObject, true);
        }
        if (num >= 2)
        {
            NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing2").gameObject, true);
        }
        if (num >= 3)
        {
            NGUITools.SetActive(winui.transform.Find("BG/Xingxing/xingxing3").gameObject, true);
        }
    }

    public void ShowBossTip()
    {
        NGUITools.SetActive(Bosshowtip, true);
        // Alpha is set back to 1 before the loop plays, so each show starts fully visible.
        Bosshowtip.GetComponent<UITexture>().alpha = 1;
        Bosshowtip.GetComponent<UIEffectLoop>().Play();
    }

    public void HideBossTip()
    {
        NGUITools.SetActive(Bosshowtip, false);
    }

    /// <summary>
    /// Each call schedules its own hide 4 s later, so a second call within that time is hidden by
    /// the first call's timer.
    /// </summary>
    public void SucessTipShow()
    {
        SucessTip.SetActive(true);
        Invoke("SucessTipShowHide", 4f);
    }

    private void SucessTipShowHide()
    {
        SucessTip.SetActive(false);
    }

    public void TimeTipshow()
    {
        TimeTipShow.SetActive(true);
        Invoke("TimeTiphide", 4f);
    }

	/// <summary>
	/// Last countdown value for which NotimePlay ran, so the sound starts once per new value rather
	/// than on every call.
	/// </summary>
	private int lasttime_time = 0;

    private void TimeTiphide()
    {
        TimeTipShow.SetActive(false);
    }

    /// <summary>
    /// Above 10 the label is white, its pulse tween is off and the countdown sound stops. From 0 to
    /// 10 it turns red and pulses. Below 0 it shows 0, stops the pulse and the sound, and sets
    /// IsJieSu. For example, 11 gives white, 5 gives red pulsing, and -1 gives "0" and ends the
    /// round.
    /// </summary>
    public void GameTimeShow(int time)
    {
        if (time <= 10)
        {
            if (time < 0)
            {
                time = 0;
                timeshowlabel.GetComponent<TweenScale>().enabled = false;
                timeshowlabel.transform.localScale = Vector3.one;
                player.NotimeStop();
                IsJieSu = true;
            }
            else
            {
                if (time != lasttime_time)
                {
                    lasttime_time = time;
                    player.NotimePlay();
                }
                timeshowlabel.GetComponent<TweenScale>().enabled = true;
            }
            timeshowlabel.color = Color.red;
        }
        else
        {
            timeshowlabel.color = Color.white;
            timeshowlabel.GetComponent<TweenScale>().enabled = false;
            player.NotimeStop();
        }
        timeshowlabel.text = time.ToString();
    }

    /// <summary>
    /// Restores unit scale as well, since a disabled TweenScale leaves the label at whatever scale
    /// it had reached.
    /// </summary>
    public void GameTimeScaleRecover()
    {
        timeshowlabel.GetComponent<TweenScale>().enabled = false;
        timeshowlabel.transform.localScale = Vector3.one;
        player.NotimeStop();
    }

    public void TimeHide()
    {
        TimeShow.SetActive(false);
    }    

    private void AudioPlay()
    {
        // chaorenid 1 to 5 each select one skill clip; any other id plays nothing.
        switch (Player.GetInstance().chaorenid)
        { 
                case 1:
                    Player.GetInstance().AudioPlay("jiekejineng");  
                      break;
                case 2:
                      Player.GetInstance().AudioPlay("aisijineng");  
                      break;
                case 3:
                      Player.GetInstance().AudioPlay("saiwenjineng");  
                      break;
                case 4:
                      Player.GetInstance().AudioPlay("tailuojineng");  
                      break;
                case 5:
                      Player.GetInstance().AudioPlay("zufeijineng");  
                      break;
        }
    }

    public GameObject Combo;
    private UILabel combolabel;
    private TweenScale TS_ComboLabel;
    /// <summary>
    /// Shows the combo counter and re-enables its scale tween; ComboTsHide stops the tween and
    /// resets the scale.
    /// </summary>
    public void ComboShow(int combocpunt)
    {
        NGUITools.SetActive(Combo, true);
        TS_ComboLabel.enabled = true;
        combolabel.text = combocpunt.ToString();
    }

    public void ComboHide()
    {
        NGUITools.SetActive(Combo, false);
    }

    public void ComboTsHide()
    {
        TS_ComboLabel.enabled = false;
        combolabel.transform.localScale = Vector3.one;
    }

    public GameObject Score;
    private UILabel scorelabel;
    private TweenAlpha TA_Score;
    public void ScoreShow(int score)
    {
        scorelabel.text = score.ToString();
    }

    /// <summary>
    /// Shows the New marker, plays its alpha tween and hides it again 2 s later.
    /// </summary>
    public void TA_ScoreShow()
    {
        NGUITools.SetActive(TA_Score.gameObject, true);
        TA_Score.Play(true);
        Invoke("TA_ScoreHide",2f);
    }

    private void TA_ScoreHide()
    {
        NGUITools.SetActive(TA_Score.gameObject, false);
    }
}
