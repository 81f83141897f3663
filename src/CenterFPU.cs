/*
 * Acts as the scene-wide hub for a track run. Other scripts reach it through the static
 * Getinstance, which Awake sets, and report damage, distance, kills, fragments, pickups and boss
 * events to it. It forwards those reports to the RaceRecord counters, the main UI, TrackMange, the
 * player's CarControl and the two camera scripts. Start reads Player's GameModel and, in
 * StoryModel, the current track's type to choose one goal, then lets Update tick five seconds
 * later. Every goal that is reached runs a shared shutdown that stops spawning and clears Zidan,
 * enemies and obstacles, guarded by EndCreate. jiesuan then chooses the result screen and stars
 * for the mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class CenterFPU : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake when it is not assigned. HpAndItemUdateEffect, RaceRecord and
    /// FightSceneMainUI are all read from this one object, so they must sit on it.
    /// </summary>
    public GameObject UIRoot;
    HpAndItemUdateEffect hpAndItemUdateEffect;
    public SmoothFollow smoothFollow;
    public CameraFollow camerafollow;
    RaceRecord racecount;
    FightSceneMainUI mainui;
    CarControl playercontrol;
    TrackMange trackmange;

    #region 字段
    [SerializeField]
    Camera UIcamera;
    [SerializeField]
    bool isSwerve;
    private float GameSucessTime = 120;
    [SerializeField]
    SkillRelease skillrelease;
    /// <summary>
    /// Overwritten in Start from the track's Starlevel3num in Suipian mode; fragmentnumupdate ends
    /// the run once _fragmentget reaches it.
    /// </summary>
    [SerializeField]
    int fragmentCount;      //碎片数量
    [SerializeField]
    bool IsSuipianModel;    //碎片模式
    [SerializeField]
    bool IsHaveFinaldistanceModel;//是否有终点
    [SerializeField]
    bool IsScoreModel;  //分数模式
    [SerializeField]
    bool IsBossKillModel;//杀死boss
    [SerializeField]
    bool IsMonsterKillmodel;//杀死怪物
    /// <summary>
    /// Set in Start from the track's Starlevel3num in monster mode; monsterkillUpdate ends the run
    /// once _monsterkill reaches it.
    /// </summary>
    [SerializeField]
    int Monsterkillnum; //杀死怪物数量
    [SerializeField]
    TaskTipUI tasktipui;   //任务ui
    [SerializeField]
    GreenHandPanel_Track GreenhandPanel;
    /// <summary>
    /// Each end path checks and sets this flag, so the shutdown sequence and GameOver run at most
    /// once per run.
    /// </summary>
    private bool EndCreate;
    #endregion

    private static CenterFPU instance;
    /// <summary>
    /// Logs and returns null until an instance's Awake has run. ObstacleCreate and
    /// RaceFinishCollider call it from their own callbacks, so this object must already be awake by
    /// then.
    /// </summary>
    public static CenterFPU Getinstance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("CenterFPU is no init");
            }

            return instance;
        }
    }

    /// <summary>
    /// Resolves scene references through fixed hierarchy paths under UI Root_Tracks, so renaming
    /// those objects breaks the lookups. instance is set here, before any Start runs.
    /// </summary>
    private void Awake()
    {
        if (UIRoot == null)
        {
            UIRoot = GameObject.Find("UI Root_Tracks");
        }
        hpAndItemUdateEffect = UIRoot.GetComponent<HpAndItemUdateEffect>();
        racecount = UIRoot.GetComponent<RaceRecord>();
        mainui = UIRoot.GetComponent<FightSceneMainUI>();
        instance = this;
        trackmange = GetComponent<TrackMange>();
        if (camerafollow == null)
        {
            camerafollow = Camera.main.GetComponent<CameraFollow>();
        }
        if (skillrelease == null)
        {
            skillrelease = GameObject.Find("UI Root_Tracks/Panel_popup/Skill").GetComponent<SkillRelease>();
        }
        if (tasktipui == null)
        {
            tasktipui = GameObject.Find("UI Root_Tracks/Panel_main/takstip").GetComponent<TaskTipUI>();
        }
        if (UIcamera == null)
        {
            UIcamera = GameObject.Find("UI Root_Tracks/Camera").GetComponent<Camera>();
        }
    }
    /// <summary>
    /// jinbi is the prefab that ObstacleCreate instantiates for every pickup it places.
    /// </summary>
    public GameObject jinbi;
    public GameObject item3;
    public GameObject item4;
    public GameObject zuanshi;

    public GameObject NormaleDeatheffect;
    void Start()
    {
        // Takes the object tagged Player and expects a CarControl on it; this lookup happens in
        // Start, not Awake.
        playercontrol = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>();

        var player = Player.GetInstance();
        // StoryModel always enables IsHaveFinaldistanceModel so the countdown can end the run. It
        // then maps track type 1 to score, 2 to Suipian, 3 to monster kills and 4 to boss kill.
        // Any other type leaves only the countdown and skips tasktipui.init.
        if (player.GameModel == "StoryModel")
        {
            IsBossKillModel = false;
            IsSuipianModel = false;
            IsMonsterKillmodel = false;
            IsScoreModel = false;
            IsHaveFinaldistanceModel = true;
            if (player.storymodeldatas[player.curtrackid].type == 1)
            {
                IsScoreModel = true;
            }
            else if (player.storymodeldatas[player.curtrackid].type == 2)
            {
                IsSuipianModel = true;
                fragmentCount = player.storymodeldatas[player.curtrackid].Starlevel3num;
            }
            else if (player.storymodeldatas[player.curtrackid].type == 3)
            {
                IsMonsterKillmodel = true;
                Monsterkillnum = player.storymodeldatas[player.curtrackid].Starlevel3num;
            }
            else if (player.storymodeldatas[player.curtrackid].type == 4)
            {
                IsBossKillModel = true;
            }

            if (IsScoreModel)
            {
                tasktipui.init(1, player.storymodeldatas[player.curtrackid].Starlevel3num);
            }
            else if (IsMonsterKillmodel)
            {
                tasktipui.init(3, player.storymodeldatas[player.curtrackid].Starlevel3num);
            }
            else if (IsBossKillModel)
            {
                tasktipui.init(4);
            }
            else if (IsSuipianModel)
            {
                tasktipui.init(2, player.storymodeldatas[player.curtrackid].Starlevel3num);
            }
        }
        else
        {
            // Other modes show no task tip and clear every goal flag, so apart from
            // ChallengeModel's boss check in BosskillUpdate, no goal ends the run early.
            tasktipui.init(-1);
            IsBossKillModel = false;
            IsHaveFinaldistanceModel = false;
            IsSuipianModel = false;
            IsMonsterKillmodel = false;
            IsScoreModel = false;
        }


        // Invoke runs on scaled time. Until GameStart sets ISGameStart, Update skips the countdown
        // and the combo timers, which gives a five-second lead-in.
        Invoke("GameStart", 5);
    }

    bool ISGameStart;
    void GameStart()
    {
        ISGameStart = true;
    }

    /// <summary>
    /// hurt为负，为加血
    /// </summary>
    /// <param name="hurt"></param>
    /// <returns></returns>
    public bool BeATK(int hurt)
    {

        // Always reports true. HPUpdate receives hurt unchanged, while HPAdd passes true as a
        // second argument.
        hpAndItemUdateEffect.HPUpdate(hurt);
        return true;
    }


    /// <summary>
    /// 障碍物碰撞摄像机和玩家弹白效果
    /// </summary>
    public void CameraShake_Obscale()
    {
        smoothFollow.ShakeStart_obstacle();
    }

    public void CameraShakeStop_Obscale()
    {
        smoothFollow.ShakeStop_obstacle();
    }

    public void CameraShake()
    {
        smoothFollow.StartShake();
    }

    public void HPAdd(int num)
    {
        hpAndItemUdateEffect.HPUpdate(num, true);
    }

    public void HpUpdate(float hp)
    {
        racecount.PlayerHp = hp;
    }

    public void Playerrecover()
    {
        playercontrol.Recover();
    }

    /// <summary>
    /// Only types 3 and 4 reach the UI; any other type is ignored.
    /// </summary>
    public void itemAdd(int type, int num)
    {
        if (type == 3)
        {
            mainui.Item3Add(num);
        }
        else if (type == 4)
        {
            mainui.Item4Add(num);
        }
    }

    public int CurTrackIndex_player;
    private void Update()
    {
        // Nothing ticks before GameStart. The countdown runs only in StoryModel, while the combo
        // timers run in every mode.
        if (ISGameStart)
        { 
            if (Player.GetInstance().GameModel == "StoryModel")
            {
                gametimeUpdate();
            }

            // ComboTimetemp counts scaled time, but ComboTSHideTime counts RealTime.deltaTime.
            // Each timer resets itself to 3 or 4 after firing, so its hide call repeats on that
            // period while no new combo arrives.
            ComboTimetemp -= Time.deltaTime;
            ComboTSHideTime -= RealTime.deltaTime;
            if (ComboTimetemp <= 0)
            {
                combocount = 0;
                ComboTimetemp = 3;
                mainui.ComboHide();
            }
            if (ComboTSHideTime <= 0)
            {
                ComboTSHideTime = 4;
                mainui.ComboTsHide();
            }
        }
    }

    #region combo
    private bool isjiesuan;
    private int combocount;
    private float ComboTimetemp;
    private float ComboTSHideTime;
    /// <summary>
    /// Each hit restarts the 3-second window and raises the count: hits at t=0, 2 and 4.5 show 1, 2
    /// and 3, but a gap longer than 3 s lets Update reset the count to 0 first. Setting
    /// ComboTSHideTime to 0.1 makes ComboTsHide fire about 0.1 s later.
    /// </summary>
    public void ComboStart()
    {
        ComboTimetemp = 3f;
        ComboTSHideTime = 0.1f;
        combocount++;
        mainui.ComboShow(combocount);

    }

    #endregion

    #region 消息
    /// <summary>
    /// Called each frame from Update in StoryModel. Once isjiesuan is set, the timer display stops
    /// and GameTimeScaleRecover is called on every tick instead.
    /// </summary>
    public void gametimeUpdate()
    {

        GameSucessTime -= Time.deltaTime;
        if (Player.GetInstance().GameModel == "StoryModel")
        {
            if (!isjiesuan)
            {
                // From 40 s left onward, CurveCreatePro is forced to 0 on every frame.
                if (GameSucessTime <= 40)
                {
                    trackmange.CurveCreatePro = 0;
                }
                mainui.GameTimeShow((int)GameSucessTime);
            }
            else
            {
                mainui.GameTimeScaleRecover();
            }
        }
        // Time-out end. GameSucessTime keeps falling below 0, but EndCreate lets this branch run
        // only once.
        if (IsHaveFinaldistanceModel && GameSucessTime <= 0 && !EndCreate)
        {

            // On track 4 with neither IsBossKillTishi nor ISGreenHand_bossFrist set, the
            // green-hand panel appears instead of the normal end. EndCreate and isjiesuan are
            // still set, so no other end condition fires later and the timer display stops.
            if (Player.GetInstance().curtrackid == 4 && !Player.GetInstance().IsBossKillTishi
                && !Player.GetInstance().ISGreenHand_bossFrist)
            {
                GreenhandPanel.Resure();
                EndCreate = true;
                isjiesuan = true;
            }
            else
            {
                // Shared shutdown: stop curve spawning and switch TrackMange into its ending,
                // clear Zidan, enemies and obstacles, show a tip, then call GameJieSu and the
                // player's GameOver. The score, kill, fragment and boss paths repeat this with a
                // different tip and a slightly different call order.
                EndCreate = true;
                trackmange.StartCreateEnd = true;
                trackmange.CurveCreatePro = 0;
                trackmange.IsGameFinish = true;
                ZidanClear();
                EnemyDeath();
                trackmange.ObscaleClear();
                mainui.TimeTipshow();
                mainui.GameJieSu();
                playercontrol.GameOver();
            }
        }


    }

    /// <summary>
    /// Score is recomputed only here, and in jiesuan and GetStarLevel, from Player.scoreGet over
    /// the recorded damage out and distance. Score-based checks therefore advance only when
    /// distance is reported.
    /// </summary>
    public void traveldistanceUpdate(int distance)
    {
        racecount._traveldistance = distance;
        var player = Player.GetInstance();
        if (IsScoreModel)
        {
            int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);

            if (Player.GetInstance().IsGreenHandTishi)
            {

                tasktipui.scoreupdate(cscore);
            }
            // Example with Starlevel3num 20000: curve spawning stops from cscore 15000 and the run
            // ends at 20000. The first check has no EndCreate guard, so it repeats on every call.
            if (cscore >= player.storymodeldatas[player.curtrackid].Starlevel3num - 5000)
            {
                trackmange.CurveCreatePro = 0;
            }
            if (cscore >= player.storymodeldatas[player.curtrackid].Starlevel3num && !EndCreate)
            {
                EndCreate = true;
                trackmange.StartCreateEnd = true;
                trackmange.CurveCreatePro = 0;
                trackmange.IsGameFinish = true;
                ZidanClear();
                EnemyDeath();
                trackmange.ObscaleClear();
                mainui.SucessTipShow();
                mainui.GameJieSu();
                playercontrol.GameOver();
            }
        }
        else
        {
            int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
            mainui.ScoreShow(cscore);
            // Outside score mode the live score is shown. The new-best hint fires once per
            // instance when cscore passes tiaozhanmoshiscore in ChallengeModel, or wujinmoshiscore
            // in any other mode. A stored best of 0 suppresses the hint.
            if (player.GameModel == "ChallengeModel")
            {
                if (cscore > player.tiaozhanmoshiscore
                    && !ScoreNewIsShow && player.tiaozhanmoshiscore != 0)
                {
                    mainui.TA_ScoreShow();
                    ScoreNewIsShow = true;
                }
            }
            else
            {
                if (cscore > player.wujinmoshiscore
                    && !ScoreNewIsShow && player.wujinmoshiscore != 0)
                {
                    mainui.TA_ScoreShow();
                    ScoreNewIsShow = true;
                }
            }
        }


    }
    /// <summary>
    /// Repeats Awake's lookup when skillrelease is null, so the prefab can still be stored.
    /// </summary>
    public void SkillFabSet(GameObject g)
    {
        if (skillrelease == null)
        {
            skillrelease = GameObject.Find("UI Root_Tracks/Panel_popup/Skill").GetComponent<SkillRelease>();
        }

        skillrelease.skillprefab = g;
    }

    #region 特效飞行
    /// <summary>
    /// Adds to the run total, then maps the pickup's world point through the main camera's screen
    /// space into the UI camera's world space with z set to 0. The fly effect therefore starts
    /// where the pickup appears on screen.
    /// </summary>
    public void goldgetUpdate(int gold, Vector3 p)
    {

        racecount._goldget += gold;
        p = Camera.main.WorldToScreenPoint(p);
        p = UIcamera.ScreenToWorldPoint(p);
        p.z = 0;
        hpAndItemUdateEffect.GoldAdd(gold, p);
    }

    /// <summary>
    /// Same screen mapping as goldgetUpdate, but nothing is added to racecount.
    /// </summary>
    public void zuanshigetUpdate(int zuanshi, Vector3 p)
    {
        p = Camera.main.WorldToScreenPoint(p);
        p = UIcamera.ScreenToWorldPoint(p);
        p.z = 0;

        hpAndItemUdateEffect.ZuanshiAdd(zuanshi, p);
    }

    #endregion
    #endregion

    #region 各种加成
    public void hurtoutUpdate(int hurt)
    {
        racecount._hurtout += hurt;
    }

    /// <summary>
    /// The task tip receives hud times 100, truncated; for example, 0.456 becomes 45.
    /// </summary>
    public void BossHudUpdate(float hud)
    {
        racecount.BossHud = hud;
        if (IsBossKillModel)
        {
            tasktipui.bosshudupdate((int)(hud * 100));
        }
    }
    #endregion


    bool ScoreNewIsShow;
    #region 复活
    /// <summary>
    /// 打开复活UI
    /// </summary>
    public void ResurgenceUiShow()
    {

        // Freezes scaled time first. On track 4, before IsBossKillTishi is set, the green-hand
        // panel appears in place of the normal revive UI.
        Time.timeScale = 0;
        var player = Player.GetInstance();
        if (player.curtrackid==4 && !player.IsBossKillTishi)
        {
            GreenhandPanel.Resure();
        }
        else
        {
            mainui.ResurgenceUIShow();
        } 
    }


    #endregion

    #region 结算

    /// <summary>
    /// 根据游戏模式打开结算界面
    /// </summary>
    private void jiesuan()
    {
        // Runs through Invoke five seconds after a win. It first triggers green-hand step 4 when
        // IsSuipianTishi is unset and curmaxlevel is 2. GameModel names are checked before the
        // story goal flags.
        var player = Player.GetInstance();
        if (!player.IsSuipianTishi && player.curmaxlevel == 2)
        {
            player.GreenHandOperation(4);
        }

        int starlevel = GetStarLevel();

        // UnlimitedModel and ChallengeModel always pass 3 stars to openui; the value from
        // GetStarLevel, which is 0 for them, is not used here.
        if (player.GameModel == "UnlimitedModel")
        {
            int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
            mainui.openui(true, "UnlimitedModel", racecount._gametime, 3);

            player.BossKillNumUpdate(racecount._bosskillnum);
            player.wujinmoshirecord(cscore);
        }
        else if (player.GameModel == "ChallengeModel")
        {
            int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
            mainui.openui(true, "ChallengeModel", racecount._hurtout, 3);
            // In ChallengeModel, a BossHud at or below 0 counts as one boss kill.
            if (racecount.BossHud <= 0)
            {
                player.BossKillNumUpdate(1);
            }

            player.tiaozhanmoshirecord(cscore);
            
        }
        else if (IsBossKillModel)
        {
            // A star level of 0 opens the failure screen and records nothing. Any star counts a
            // story clear, and only 3 stars also add a boss kill.
            if (starlevel <= 0)
            {
                mainui.openui(false, "BossKillModel", racecount._gametime);
            }
            else
            {
                mainui.openui(true, "BossKillModel", racecount.PlayerHp, starlevel);
                player.StoryModeltiaozhan_Add();
                if (starlevel>=3)
                {
                    player.BossKillNumUpdate(1);
                }
                if (player.curtrackid == 4 && !player.IsBossKillTishi)
                {
                    player.GreenHandOperation(6);
                }
            }

            // AttributeUpdate runs in boss mode whether or not the level was cleared.
            player.AttributeUpdate();
        }
        else if (IsScoreModel)
        {
            if (starlevel <= 0)
            {
                mainui.openui(false, "GameTimemodel", racecount._gametime);
            }
            else
            {
                mainui.openui(true, "GameTimemodel", racecount._gametime, starlevel);
                player.StoryModeltiaozhan_Add();
            }
        }
        else if (IsMonsterKillmodel)
        {
            if (starlevel <= 0)
            {
                mainui.openui(false, "MonsterKillmodel", racecount._monsterkill, "", player.storymodeldatas[player.curtrackid].Starlevel3num);
            }
            else
            {
                mainui.openui(true, "MonsterKillmodel", racecount._monsterkill, starlevel, player.storymodeldatas[player.curtrackid].Starlevel3num);
                player.StoryModeltiaozhan_Add();
                player.MonsterKillNumUpdate(racecount._monsterkill);
            }
        }
        else if (IsSuipianModel)
        {
            if (starlevel <= 0)
            {
                mainui.openui(false, "SuipianModel", racecount._fragmentget);
            }
            else
            {
                mainui.openui(true, "SuipianModel", racecount._fragmentget, starlevel);
                player.StoryModeltiaozhan_Add();
            }
        }

    }
    /// <summary>
    /// 结算调用
    /// </summary>
    /// <param name="iswin"></param>
    public void jiesuan(bool iswin)
    {
        // RaceFinishCollider calls this with true. Setting IsStartJiesuan on TrackMange and
        // isjiesuan here also stops gametimeUpdate from refreshing the timer.
        Debug.Log("jiesuan");
        mainui.HideBossTip();
        trackmange.IsStartJiesuan = true;

        isjiesuan = true;
        if (!iswin)
        {
            // A loss freezes scaled time. UnlimitedModel and ChallengeModel still open a success
            // screen with 3 stars, save the score and run the shutdown, while story modes open
            // their failure screen at once.
            Time.timeScale = 0;
            if (Player.GetInstance().GameModel == "UnlimitedModel")
            {
                int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
                mainui.openui(true, "UnlimitedModel", racecount._gametime, 3);
                Player.GetInstance().wujinmoshirecord(cscore);

                Player.GetInstance().UnlimitedModeltiaozhan_Add();
                trackmange.CurveCreatePro = 0;
                trackmange.IsGameFinish = true;
                ZidanClear();
                EnemyDeath();
                trackmange.ObscaleClear();
                mainui.GameJieSu();
            }
            else if (Player.GetInstance().GameModel == "ChallengeModel")
            {
                int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
                mainui.openui(true, "ChallengeModel", racecount._hurtout, 3);

                Player.GetInstance().tiaozhanmoshirecord(cscore);
                Player.GetInstance().ChallengeModeltiaozhan_Add();
                trackmange.CurveCreatePro = 0;
                trackmange.IsGameFinish = true;
                ZidanClear();
                EnemyDeath();
                trackmange.ObscaleClear();
                mainui.GameJieSu();
            }
            else if (IsBossKillModel)
            {
                mainui.openui(false, "BossKillModel", racecount._gametime);
            }
            else if (IsScoreModel)
            {
                mainui.openui(false, "GameTimemodel", racecount._gametime);
            }
            else if (IsMonsterKillmodel)
            {
                mainui.openui(false, "MonsterKillmodel", racecount._monsterkill, "", 0);
            }
            else if (IsSuipianModel)
            {
                mainui.openui(false, "SuipianModel", racecount._fragmentget);
            }

        }
        else
        {
            // A win plays the StartJieSuanRoation rotation and clears obstacles and Zidan, then
            // waits 5 s of scaled time before the parameterless jiesuan builds the result.
            // Time.timeScale is not zeroed here, so the delay does elapse.
            StartJieSuanRoation();
            trackmange.ObscaleClear();
            trackmange.ZidanClear();
            Invoke("jiesuan", 5);
        }
    }
    /// <summary>
    /// Forces curtrackid to 1 before the delayed result, so greenHandJiesuan1 and later Player
    /// calls see track 1.
    /// </summary>
    public void greenHandJiesuan()
    {
        trackmange.IsStartJiesuan = true;
        isjiesuan = true;
        Player.GetInstance().curtrackid = 1;
        StartJieSuanRoation();
        Invoke("greenHandJiesuan1", 5f);
    }

    void greenHandJiesuan1()
    {
        // Always reports a 3-star GameTimemodel clear, then triggers green-hand step 1.
        mainui.openui(true, "GameTimemodel", racecount._gametime, 3);
        Player.GetInstance().StoryModeltiaozhan_Add();
        Player.GetInstance().GreenHandOperation(1);

    }

    /// <summary>
    /// 根据游戏模式获取星级
    /// </summary>
    /// <returns></returns>
    private int GetStarLevel()
    {
        // Score is computed up front for every mode but used only in score mode. Each branch tests
        // the 3-star threshold first, so the highest star level met wins.
        int cscore = Player.GetInstance().scoreGet(racecount._hurtout, racecount._traveldistance);
        if (Player.GetInstance().GameModel == "UnlimitedModel")
        {
            return 0;

        }
        else if (Player.GetInstance().GameModel == "ChallengeModel")
        {
            return 0;
        }
        else if (IsBossKillModel)
        {
            var player = Player.GetInstance();
            // Boss mode compares remaining boss health as a percentage, so lower is better. With
            // BossHud 0.2 (20), Starlevel3num 10 and Starlevel2num 30, the result is 2.
            if (player.storymodeldatas[player.curtrackid].Starlevel3num >= (racecount.BossHud * 100))
            {
                return 3;
            }
            else if (player.storymodeldatas[player.curtrackid].Starlevel2num >= (racecount.BossHud * 100))
            {
                return 2;
            }
            else if (player.storymodeldatas[player.curtrackid].Starlevel1num >= (racecount.BossHud * 100))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (IsScoreModel)
        {
            var player = Player.GetInstance();
            // For example, cscore 15000 against Starlevel3num 20000, Starlevel2num 12000 and
            // Starlevel1num 5000 gives 2 stars.
            if (cscore >= player.storymodeldatas[player.curtrackid].Starlevel3num)
            {
                return 3;
            }
            else if (cscore >= player.storymodeldatas[player.curtrackid].Starlevel2num)
            {
                return 2;
            }
            else if (cscore >= player.storymodeldatas[player.curtrackid].Starlevel1num)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (IsMonsterKillmodel)
        {
            var player = Player.GetInstance();
            if (racecount._monsterkill >= player.storymodeldatas[player.curtrackid].Starlevel3num)
            {
                return 3;
            }
            else if (racecount._monsterkill >= player.storymodeldatas[player.curtrackid].Starlevel2num)
            {
                return 2;
            }
            else if (racecount._monsterkill >= player.storymodeldatas[player.curtrackid].Starlevel1num)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else if (IsSuipianModel)
        {
            var player = Player.GetInstance();
            if (racecount._fragmentget >= player.storymodeldatas[player.curtrackid].Starlevel3num)
            {
                return 3;
            }
            else if (racecount._fragmentget >= player.storymodeldatas[player.curtrackid].Starlevel2num)
            {
                return 2;
            }
            else if (racecount._fragmentget >= player.storymodeldatas[player.curtrackid].Starlevel1num)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        return 0;
    }

    public int GetGametime()
    {
        return racecount._gametime;
    }


    #endregion

    #region 正式玩法
    /// <summary>
    /// Restores the full 120 s. EndCreate is not reset, so a run that already timed out does not
    /// end a second time.
    /// </summary>
    public void GameTiemRecover()
    {
        GameSucessTime = 120;
    }

    public void monsterkillUpdate(int num, int id)
    {
        // The kill total counts in every mode, and from 27 kills onward curve creation is forced
        // off regardless of mode.
        racecount._monsterkill += num;
        if (racecount._monsterkill >= 27)
        {
            trackmange.CurveCreatePro = 0;
        }

        // The task tip is updated after the end check, so it shows the total including this kill.
        if (IsMonsterKillmodel && racecount._monsterkill >= Monsterkillnum && !EndCreate)
        {
            EndCreate = true;
            trackmange.StartCreateEnd = true;
            trackmange.CurveCreatePro = 0;
            trackmange.IsGameFinish = true;
            ZidanClear();
            EnemyDeath();
            trackmange.ObscaleClear();
            mainui.SucessTipShow();
            playercontrol.GameOver();
            mainui.GameJieSu();
        }

        if (IsMonsterKillmodel)
        {
            tasktipui.monsterkillnumupdate(racecount._monsterkill);
        }


    }
    public void fragmentnumupdate(int num)
    {
        // Same pattern as monsterkillUpdate, with a fixed threshold of 8 for curves and
        // fragmentCount as the goal.
        racecount._fragmentget += num;
        if (racecount._fragmentget >= 8)
        {
            trackmange.CurveCreatePro = 0;
        }

        if (racecount._fragmentget >= fragmentCount && IsSuipianModel && !EndCreate)
        {
            EndCreate = true;
            trackmange.StartCreateEnd = true;
            trackmange.CurveCreatePro = 0;
            trackmange.IsGameFinish = true;
            ZidanClear();
            EnemyDeath();
            trackmange.ObscaleClear();
            mainui.SucessTipShow();
            playercontrol.GameOver();
            mainui.GameJieSu();
        }
        if (IsSuipianModel)
        {
            tasktipui.suipianupdate(racecount._fragmentget);
        }

    }

    public void BosskillUpdate(bool flag)
    {
        // The first boss kill in StoryModel, while IsBossKillTishi is unset, runs green-hand step
        // 6 and shows tip 1 on GreenhandPanel after 1 s of scaled time.
        if (!Player.GetInstance().IsBossKillTishi && Player.GetInstance().GameModel == "StoryModel")
        {
            Player.GetInstance().GreenHandOperation(6);
            Player.GetInstance().AttributeUpdate();
            Invoke("GreenhandPanelShow", 1);
        }
        racecount._bosskill = flag;
        // Only boss mode and ChallengeModel end the run on a kill, and in boss mode the task tip
        // is set to 0 first. Other modes only record the flag.
        if (IsBossKillModel || Player.GetInstance().GameModel == "ChallengeModel")
        {
            if (flag && !EndCreate)
            {
                EndCreate = true;
                trackmange.StartCreateEnd = true;
                trackmange.CurveCreatePro = 0;
                trackmange.IsGameFinish = true;
                ZidanClear();
                EnemyDeath();
                trackmange.ObscaleClear();
                if (IsBossKillModel)
                {
                    tasktipui.bosshudupdate(0);
                }
                mainui.SucessTipShow();
                playercontrol.GameOver();
                mainui.GameJieSu();
            }
        }


    }

    void GreenhandPanelShow()
    {
        GreenhandPanel.ShowTip1();
    }

    /// <summary>
    /// In UnlimitedModel, each reported kill asks TrackMange to create the next boss.
    /// </summary>
    public void BossKillNumUpdate(int num)
    {
        racecount._bosskillnum += num;
        if (Player.GetInstance().GameModel == "UnlimitedModel")
        {
            trackmange.StartCreateBoss();
        }
    }


    public void enemyReduce(GameObject g)
    {
        trackmange.ReduceEnemy(g);
    }

    /// <summary>
    /// Removes the enemy straight from the list instead of going through ReduceEnemy.
    /// </summary>
    public void enemyReduce_greenhand(GameObject g)
    {
        trackmange.enemys.Remove(g);
    }
    public void enemyAdd(GameObject g)
    {
        trackmange.enemys.Add(g);
    }

    public bool CanAutoATK()
    {
        return trackmange.CanAutoATK();
    }


    #endregion

    #region 正式玩法新
    public void CreateHurtNum(Transform t, int num)
    {
        hpAndItemUdateEffect.createHurtLabel(t, num);

    }
    /// <summary>
    /// 赋值true左边滑动 false右边滑动
    /// </summary>
    /// <param name="flag"></param>
    public void SwerveStateUpdate(bool flag)
    {
        isSwerve = flag;
    }


    /// <summary>
    /// 得到左右滑动的状态
    /// </summary>
    /// <returns></returns>
    public bool GetSwerveState()
    {
        return isSwerve;
    }

    public void TrackReplace(Transform t, float length, string kind)
    {
        trackmange.TrackReplace(t, length, kind);
    }
    #endregion

    #region 摄像机状态
    /// <summary>
    /// Pauses everything through GameStop, then runs Cameraswitch step 1. The later steps are
    /// public entry points, and SkilFinalAnimfinish supplies step 3.
    /// </summary>
    public void StartFinalSkill()
    {
        Debug.Log("StartFinalSkill GameStop");
        GameStop(true);
        Cameraswitch(1);
        ZidanClear();
    }
    public void SkilFinalAnimfinish()
    {
        Cameraswitch(3);

        Debug.Log("SkilFinalAnimfinish");

    }

    public Vector3 GetCenterEnemyPostion()
    {
        return Vector3.zero;
    }


    /// <summary>
    /// The bonuses compound and truncate: SkillHurt 100 becomes 120 with item1xiaogouhave, then 126
    /// with ALLAttributeAdd. ALLAttributeAdd alone gives 105.
    /// </summary>
    private void StartFinalSkill1()
    {
        int hurtold = Player.GetInstance().SkillHurt;
        if (Player.GetInstance().item1xiaogouhave)
        {
            hurtold += (int)(hurtold * 0.2f);
        }
        if (Player.GetInstance().ALLAttributeAdd)
        {
            hurtold += (int)(hurtold * 0.05f);
        }
        trackmange.EnemysAtk(hurtold);

    }

    public void EnemyDeath()
    {
        trackmange.EnemyDeath();
    }


    public void ZidanClear()
    {
        trackmange.ZidanClear();
    }
    public void ZidanAdd(GameObject g)
    {
        trackmange.ZidanAdd(g);
    }
    public void ZidanReduce(GameObject g)
    {
        trackmange.ZidanReduce(g);
    }

    Transform SkillCamera;
    /// <summary>
    /// Step 2 stores the Transform from skillrelease.StartSkill, which step 3 hands to
    /// camerafollow, so step 2 must run before step 3. Step 5 restores position and camera, then
    /// falls into step 6, which undoes the GameStop pause.
    /// </summary>
    public void Cameraswitch(int type)
    {
        switch (type)
        {
            case 1:
                trackmange.ObscaleClear();
                playercontrol.StartMove();
                break;
            case 2:
                ZidanClear();
                SkillCamera = skillrelease.StartSkill();
                playercontrol.PostionInZero();
                break;
            case 3:
                skillrelease.SkillFinish();
                camerafollow.SeconCamerSwitch(SkillCamera);
                break;
            case 4:
                //hurt
                StartFinalSkill1();
                break;
            case 5:
                playercontrol.PostionRecover();
                trackmange.ObscaleClear();
                smoothFollow.SkillOver();
                Cameraswitch(6);
                mainui.SetBtnCanClick();
                break;
            case 6:
                GameStop(false);
                break;
            default:
                break;
        }
    }


    public void wudihudunOpen()
    {
        playercontrol.wudihudunOpen();

    }
    public void wudihudunClose()
    {
        playercontrol.wudihudunClose();
    }

    /// <summary>
    /// Sends one pause state to both camera scripts, TrackMange and the player. Only CarControl
    /// receives args; bosstipShow, for example, passes "stop".
    /// </summary>
    public void GameStop(bool state, params string[] args)
    {
        camerafollow.GameStopState(state);
        playercontrol.GameStopState(state,args);
        trackmange.GameStopState(state);
        smoothFollow.GameStopState(state);
    }
    /// <summary>
    /// 开始结算旋转
    /// </summary>
    private void StartJieSuanRoation()
    {
        // Stops the track but explicitly unpauses smoothFollow so its rotation can play, then puts
        // the player into JieSuanState.
        trackmange.GameStopState(true);
        smoothFollow.StartRoation();
        smoothFollow.GameStopState(false);
        playercontrol.JieSuanState(true);
        smoothFollow.ShakeStop_obstacle();
    }
    #endregion

    #region Boss来袭



    public void bosstipShow()
    {
        Debug.Log("bosstipShow  GameStop");
        ZidanClear();
        GameStop(true,"stop");
        mainui.ShowBossTip();
        // Walks the list from the end, so the remaining indices stay valid if Death removes the
        // enemy from trackmange.enemys.
        for (int i = trackmange.enemys.Count-1; i >=0; i--)
        {
            trackmange.enemys[i].GetComponent<MonsterLife>().Death();
        }

    }

    public void bosstiphide()
    {
        GameStop(false);
        mainui.HideBossTip();
    }
    #endregion

    #region 左右摇摄像机滑动

    //UI界面左右滑动界面
    public void LeftMove(float MoveScale)
    {
        // Left maps to StartRoation(false) and right to StartRoation(true); MoveScale passes
        // through unchanged.
        smoothFollow.StartRoation(false,MoveScale);
    }
    public void RightMove(float MoveScale)
    {
        smoothFollow.StartRoation(true, MoveScale);
    }
    public void StopMove()
    {
        smoothFollow.StopRoation();
    }


    #endregion

    #region 测试
    public void SetCurTrackHpPer(float hpper)
    {
        trackmange.CurMonsterHpAdd = hpper;
    }

    public void SetCurTrackAtkPer(float AtkPer)
    {
        trackmange.CurAtkPer = AtkPer;
    }
    #endregion

    #region greenhand
    public void SetSkillPostion(Vector3 p)
    {
        skillrelease.SetSkillPostion(p);

    }
    #endregion
}
