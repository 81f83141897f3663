/*
 * Runs a track's spawning and segment recycling. Start reads difficulty from the game mode, using
 * per-track story data or fixed values, and prunes the monster and boss prefab lists. After a 5 s
 * delay, FixedUpdate counts down timers that spawn monster waves, a boss, obstacles with gold, and
 * fragment pickups. TrackReplace moves pooled segments ahead of the player and sometimes inserts a
 * curve. While a curve is out (ISHaveCurve), monsters and bosses cannot be placed. Lane slots are
 * indices into MonsterCareatePoint_X; a spawned monster takes one, and ReduceEnemy gives it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class TrackMange : MonoBehaviour
{
    public List<GameObject> monster;
    public List<GameObject> boss;
    /// <summary>
    /// Pool of boss list indices not yet drawn; it is refilled when empty, so every boss comes up
    /// once before any repeats.
    /// </summary>
    ArrayList bossindexs = new ArrayList();
    /// <summary>
    /// The boss being spawned or alive. It is kept outside enemys, so damage, death and pause
    /// handle it separately.
    /// </summary>
    private GameObject curboss;
    [SerializeField]
    private GameObject Suipiantemp;
    private bool ISCreateSuipian;
    private float CreateSuipiantime = 6;
    private float CreateSuipiantimeTemp;
    private float CreateSuipianNum = 1;
    private float monsterCreateTime = 4;
    private float monsterCreateTimetemp = 0;
    public int Maxmonsternum = 3;
    List<GameObject> zidans = new List<GameObject>();
    public List<GameObject> obscales = new List<GameObject>();
    public List<GameObject> enemys = new List<GameObject>();
    /// <summary>
    /// Slot index of each monster, kept at the same position as its entry in enemys; both are
    /// appended together in CreateMonster and removed together in ReduceEnemy.
    /// </summary>
    ArrayList enemypoint_X = new ArrayList();
    [SerializeField]
    private float[] MonsterCareatePoint_X;
    /// <summary>
    /// Free slot indices into MonsterCareatePoint_X, filled with 0..n-1 in Start.
    /// </summary>
    ArrayList monstercareatepoint;

    public float ItemCreatetime = 20;
    private float ItemCreatetimetemp = 0;
    private float BossCreatetime = 20;
    private float BossCreatetimetemp = 20;
    [SerializeField]
    private bool BossCanCreate = true;
    private float GameTime1 = 0;
    private GameObject player;
    /// <summary>
    /// Seconds per difficulty step in Unlimited and Challenge modes, counted by GameTime1, which
    /// only runs after Init.
    /// </summary>
    private float MonsterHpAddTime = 30;
    public bool ismonstercreate = false;
    public float CurAtkPer = 1;
    private bool GameStop = false;
    public bool IsStartJiesuan = false;
    public bool IsGameFinish = false;
    private bool IsInit = false;

    public float CurMonsterHpAdd;

    [SerializeField]
    private float CurSaidaoLength;
    [SerializeField]
    private List<Transform> saidao_Lines = new List<Transform>();
    [SerializeField]
    private List<float> saidao_lineLength = new List<float>();
    [SerializeField]
    private List<Transform> saidao_Curves = new List<Transform>();
    [SerializeField]
    private List<float> saidao_CurveLength = new List<float>();
    [HideInInspector]
    public float CurveCreatePro = 0.1f;
    /// <summary>
    /// Holds the inspector value of CurveCreatePro. Start captures it and then forces 0.1;
    /// StartCreateBoss restores it after a boss.
    /// </summary>
    private float CurveCreateProTemp;
    public int CurveCreateCountMax = 1;

    private float zhangaiCreatetime = 3;
    private float zhangaiCreatetimetemp = 0;
    public bool CanCreateZhangai = true;
    public GameObject[] zhangais;

    /// <summary>
    /// Cap on Curnum, the obstacle count for curves, in every mode except story.
    /// </summary>
    private int MaxObstackeNum_Curve = 3;

    //终点相关
    public bool ISHaveCurve = false;
    public bool StartCreateEnd = false;
    public Transform endtemp;
    /// <summary>
    /// Only incremented, so once it reaches CurveCreateCountMax no further curves are inserted
    /// unless the max is raised.
    /// </summary>
    private int CurveCreateCount = 0;
    public int Curnum = 1;

    public float ObscaleAddTime = 30;


	
	void Start ()
    {
        // Copies the intervals into their countdowns so the first wave, item and obstacle come one
        // full interval after Init.
        monsterCreateTimetemp = monsterCreateTime;
        ItemCreatetimetemp = ItemCreatetime;
        zhangaiCreatetimetemp = zhangaiCreatetime;
        CurveCreateProTemp = CurveCreatePro;
        CurveCreatePro = 0.1f;
        player = GameObject.FindGameObjectWithTag("Player");
        if (ISCreateSuipian)
            BossCreatetimetemp = CreateSuipiantime;
        // Every lane starts free: for three X positions the list is 0, 1, 2.
        monstercareatepoint = new ArrayList();
        for (int i = 0; i < MonsterCareatePoint_X.Length; i++)
            monstercareatepoint.Add(i);
        if (ISCreateSuipian)
            CreateSuipiantimeTemp = 12;

        if (Player.GetInstance().GameModel == "StoryModel")
        {
            BossCreatetime = 20;
            CurAtkPer = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].AtkORHud;
            CurMonsterHpAdd = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].AtkORHud;
            monsterCreateTime = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].MonsterCreateTime;
            monsterCreateTimetemp = monsterCreateTime;
            Curnum = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].Obstaclenum;
			
			// if the story mode has boss in the current track then update BossCanCreate
			if(Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].boss != -1){
				BossCanCreate = true;
			}else{
				BossCanCreate = false;
			}
            // Only type 2 story tracks spawn fragments; the first comes 12 s into the spawning
            // phase.
            if(Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].type == 2)
            {
                ISCreateSuipian = true;
                CreateSuipiantimeTemp = 12;
            }
            else
            {
                ISCreateSuipian = false;
            }
            Maxmonsternum = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].MonsterNum;

            int id1 = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].monster1;
            int id2 = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].monster2;
            int bossid = Player.GetInstance().storymodeldatas[Player.GetInstance().curtrackid].boss;
            // Walks backwards so RemoveAt does not skip entries. It keeps only prefabs named after
            // monster1 or monster2, drops null entries, and destroys the rest.
            for (int i = monster.Count - 1; i >= 0; i--)
            {
                if (monster[i] == null)
                    monster.RemoveAt(i);
                else if (monster[i].name != id1.ToString() && monster[i].name != id2.ToString())
                {
                    Destroy(monster[i]);
                    monster.RemoveAt(i);
                }
            }
            // The same pruning keeps only the boss whose name matches the track's boss id.
            for (int i = boss.Count - 1; i >= 0; i--)
            {
                if (boss[i] == null)
                    boss.RemoveAt(i);
                else if (boss[i].name != bossid.ToString())
                {
                    Destroy(boss[i]);
                    boss.RemoveAt(i);
                }
            }
        }
        else if(Player.GetInstance().GameModel == "UnlimitedModel")
        {
            BossCreatetime = 30;
            BossCanCreate = true;
            CurAtkPer = 1;
            CurMonsterHpAdd = 1;
        }
        else if(Player.GetInstance().GameModel == "ChallengeModel")
        {
            BossCreatetime = 20;
            CurAtkPer = 6;
            CurMonsterHpAdd = 6;
            BossCanCreate = true;
        }
        // Arms the boss countdown with the interval the mode has just set.
        BossCreatetimetemp = BossCreatetime;
        
        if (Player.GetInstance().curtrackid>4)
            Time.timeScale = 1;
        // Filled after pruning, so each index is valid in the shortened boss list.
        for (int i = 0; i < boss.Count; i++)
            bossindexs.Add(i);

        // Nothing spawns and no timer runs until Init sets IsInit 5 s later.
        this.Invoke("Init",5);

   	}
    void Init()
    {
        IsInit = true;
    }
    void FixedUpdate()
    {
        if (!GameStop && IsInit)
        {
            //CreateMonster
            monsterCreateTimetemp-=Time.deltaTime;
            ItemCreatetimetemp -= Time.deltaTime;
            GameTime1 += Time.deltaTime;
            if (CanCreateZhangai)
                zhangaiCreatetimetemp -= Time.deltaTime;
            // When CanCreateZhangai is false the countdown freezes. A countdown already at or
            // below zero still triggers an attempt every step.
            if (zhangaiCreatetimetemp <= 0)
                CreateZhangai();
            if (ISCreateSuipian)
                CreateSuipiantimeTemp -= Time.deltaTime;
            if ((!ismonstercreate) && monsterCreateTimetemp <= 0 && !IsGameFinish)
            {
                // A wave waits for the player to stop swerving and for room under Maxmonsternum.
                if (!CenterFPU.Getinstance.GetSwerveState() && enemys.Count < Maxmonsternum)
                {
                    monsterCreateTimetemp = monsterCreateTime;
                    if (monstercareatepoint.Count >= 1)
                    {
                        // The upper bound is exclusive: with 3 free slots num is 1 or 2, and with
                        // 1 free slot Range(1,1) returns 1. Example clamp: 2 alive, cap 3, num 2
                        // becomes 1.
                        int num = Random.Range(1, monstercareatepoint.Count);
                        if (num + enemys.Count > Maxmonsternum)
                            num = Maxmonsternum - enemys.Count;
                        if (num > 0)
                        {
                            StartCoroutine(CreateMonster(num));
                        }
                    }
                }
                else if (enemys.Count < Maxmonsternum)
                    monsterCreateTimetemp = monsterCreateTime;
            }
            // The boss countdown runs only while BossCanCreate is true. A successful CreateBoss
            // turns it off until StartCreateBoss turns it back on.
            if (BossCanCreate)
            {
               
                    BossCreatetimetemp -= Time.deltaTime;
                    if (!CenterFPU.Getinstance.GetSwerveState() && BossCreatetimetemp <= 0)
                    {
                        CreateBoss();
                    }
                
            }
            if (ISCreateSuipian && CreateSuipiantimeTemp <= 0)
                CreateSuiPian();

            //limit max Curnum
            if (Player.GetInstance().GameModel != "StoryModel" && Curnum > MaxObstackeNum_Curve)
                Curnum = MaxObstackeNum_Curve;

            if (Player.GetInstance().GameModel == "UnlimitedModel")
            {
                // Difficulty steps with time. At GameTime1 = 95 and a 30 s step, the step is 3, so
                // Maxmonsternum becomes 3 and CurAtkPer and CurMonsterHpAdd become 2.5. The
                // monster count caps at 5 from 150 s, while the multipliers keep rising.
                Maxmonsternum = (int)(GameTime1 / MonsterHpAddTime);
                if (Maxmonsternum == 0)
                    Maxmonsternum = 1;
                else if (Maxmonsternum>5)
                {
                    Maxmonsternum = 5;
                }
                CurAtkPer = (int)(GameTime1 / MonsterHpAddTime)*0.5f + 1;
                CurMonsterHpAdd = (int)(GameTime1 / MonsterHpAddTime)*0.5f + 1;
            }
            else if (Player.GetInstance().GameModel == "ChallengeModel")
            {
                // Challenge mode ramps only the monster count; its multipliers stay at 6.
                Maxmonsternum = (int)(GameTime1/MonsterHpAddTime);
                if(Maxmonsternum == 0)
                    Maxmonsternum = 1;
                else if (Maxmonsternum > 5)
                {
                    Maxmonsternum = 5;
                }
            }


            //Create end
            if (StartCreateEnd && !ISHaveCurve)
            {
                endtemp.transform.position = new Vector3(endtemp.transform.position.x, endtemp.position.y, player.transform.position.z + 60);
                endtemp.gameObject.SetActive(true);
                StartCreateEnd = false;
            }
        }
    }
    /// <summary>
    /// Spawns num monsters 0.3 s apart, each in a randomly chosen free lane.
    /// </summary>
    IEnumerator CreateMonster(int num)
    {
        for (int i = 0; i < num; i++)
        {
            // Any prefab in the pruned list may be picked, and the same one can be picked more
            // than once.
            GameObject clone = Instantiate(monster[Random.Range(0, monster.Count)]);
            // A monster that may not be placed right now (during a curve) is destroyed unshown.
            if (monsterCanCreate(clone, "monster"))
            {
                // The slot leaves the free list and is recorded in enemypoint_X just before the
                // clone is added to enemys, which keeps the two lists aligned.
                int index = Random.Range(0, monstercareatepoint.Count);
                int slot = (int)monstercareatepoint[index];
				
                enemypoint_X.Add(slot);
				
                monstercareatepoint.RemoveAt(index);
                MonsterCreateStyle(clone, "monster", MonsterCareatePoint_X[slot]);
                // Scales health by CurMonsterHpAdd and attack by CurAtkPer, the values current at
                // spawn time.
                clone.GetComponent<MonsterLife>().Init(CurMonsterHpAdd);
                clone.GetComponent<MonsterAI>().init(CurAtkPer);
                enemys.Add(clone);
                clone.SetActive(true);
            }
            else
                Destroy(clone);
            yield return new WaitForSeconds(0.3f);
        }
    }
    void CreateBoss()
    {
        // An empty pool is refilled with every index, which starts a new cycle.
        if (bossindexs.Count<=0)
            for (int i = 0; i < boss.Count; i++)
                bossindexs.Add(i);
        int index = Random.Range(0,bossindexs.Count);
        int num = (int)bossindexs[index];
        bossindexs.RemoveAt(index);
        GameObject clone = Instantiate(boss[num]);
        // A boss drawn during a curve is not shown but destroyed, its index goes back to the pool,
        // and the next attempt comes after 1 s instead of the full interval.
        if (monsterCanCreate(clone, "boss"))
        {
            // On success the tip is shown, curves are switched off (CurveCreatePro = 0), the boss
            // timer stops, and the boss is activated 2 s later by CreateBoss1.
            CenterFPU.Getinstance.bosstipShow();
            curboss = clone;
            CurveCreatePro = 0;
            BossCanCreate = false;
            this.Invoke("CreateBoss1", 2);
        }
        else
        {
            Destroy(clone);
            bossindexs.Add(num);
            BossCreatetimetemp = 1;
        }
    }
    /// <summary>
    /// Drops one fragment pickup 60 units ahead in a random lane and restarts its countdown.
    /// </summary>
    void CreateSuiPian()
    {
            // While a curve is out nothing is created and the countdown stays at or below zero, so
            // it retries every step.
            if(!ISHaveCurve)
             {
                GameObject clone = Instantiate(Suipiantemp);
                clone.transform.position = new Vector3(MonsterCareatePoint_X[Random.Range(0, MonsterCareatePoint_X.Length)], Suipiantemp.transform.position.y, player.transform.position.z + 60);
                CreateSuipiantimeTemp = CreateSuipiantime;
                clone.SetActive(true);
                clone.GetComponent<DropItem>().init("suipian", 1);
             }

    }
    void CreateBoss1()
    {
        // Skipped if settlement has begun or the boss has been cleared during the 2 s delay. The
        // boss is initialised, scaled and activated before the camera shows it.
        if (!IsStartJiesuan && curboss != null)
        {
            curboss.GetComponent<BossControl>().init();
            curboss.GetComponent<MonsterLife>().Init(CurMonsterHpAdd);
            curboss.GetComponent<BossAI>().Init(CurAtkPer);
            curboss.SetActive(true);
            curboss.GetComponent<BossControl>().CamerShow();
        }
    }
    /// <summary>
    /// Re-arms the boss cycle with a full interval and restores the curve chance that CreateBoss
    /// set to zero.
    /// </summary>
    public void StartCreateBoss()
    {
        BossCreatetimetemp = BossCreatetime;
        BossCanCreate = true;
        CurveCreatePro = CurveCreateProTemp;
    }
    /// <summary>
    /// Applies hurt to each tracked enemy according to its tag. Walking from the end means an entry
    /// removed during the call does not shift the entries still to be visited.
    /// </summary>
    public void EnemysAtk(int hurt)
    {
        for (int i = enemys.Count-1; i >= 0; i--)
			{
                if (enemys[i]!=null)
                {
                    if (enemys[i].tag == "Enemy")
                        enemys[i].GetComponent<MonsterLife>().BeATK(hurt);
                    else if (enemys[i].tag=="obstacle")
                        enemys[i].GetComponent<Obstaclelife>().BeAtk(hurt);
                    else if (enemys[i].tag == "Boss")
                        enemys[i].GetComponent<MonsterLife>().BeATK(hurt);
                    else if(enemys[i].tag == "MonsterGreenhand")
                    {
                        enemys[i].GetComponent<GreenHand_Monster>().BeAtk(hurt);
                    }            
                }
			}
        // The boss is hit only while it is active in the scene, with SkillHurt called before the
        // damage.
        if (curboss != null && curboss.activeInHierarchy)
        {
            curboss.GetComponent<MonsterLife>().SkillHurt();
            curboss.GetComponent<MonsterLife>().BeATK(hurt);
        }
            

    }
    /// <summary>
    /// Kills every tracked enemy and the boss; obstacles are given 1000 damage instead of a death
    /// call.
    /// </summary>
    public void EnemyDeath()
    {
        for (int i = enemys.Count - 1; i >= 0; i--)
        {
            {
                if (enemys[i] != null)
                {
                    if (enemys[i].tag == "Enemy")
                        enemys[i].GetComponent<MonsterLife>().Death();
                    else if (enemys[i].tag == "obstacle")
                        enemys[i].GetComponent<Obstaclelife>().BeAtk(1000);
                    else if (enemys[i].tag == "Boss")
                        enemys[i].GetComponent<MonsterLife>().Death();
                }
            }
        }
        // The boss is killed even if it has not been activated yet.
        if (curboss != null)
            curboss.GetComponent<MonsterLife>().Death();

    }
    /// <summary>
    /// Keeps zidans free of duplicates.
    /// </summary>
    public void ZidanAdd(GameObject g)
    {
        if (!zidans.Contains(g))
            zidans.Add(g);
    }
    public void ZidanReduce(GameObject g)
    {
        if (zidans.Contains(g))
            zidans.Remove(g);
    }
    /// <summary>
    /// Destroys every tracked projectile still alive, then empties the list.
    /// </summary>
    public void ZidanClear()
    {
        for (int i = 0; i < zidans.Count; i++)
        {
            if (zidans[i] != null)
                Destroy(zidans[i]);
        }
        zidans.Clear();
    }
    public void ObscaleClear()
    {
        for (int i = 0; i < obscales.Count; i++)
        {
            if (obscales[i] != null)
                obscales[i].GetComponent<ObstacleCollider>().destory();
        }
        obscales.Clear();
    }
    /// <summary>
    /// Monster ids 1–4 go 100 units ahead in lane X. Boss ids 5 and 6 go 10 units behind, and ids 7
    /// and 8 go 20 up and 20 ahead. The track index is X / 3.2 truncated, so X = 6.4 gives 2. Any
    /// other id is left where it was.
    /// </summary>
    void MonsterCreateStyle(GameObject g,string type, float X)
    {
        if (type == "monster")
        {
            switch (g.GetComponent<MonsterLife>().GetId())
            {
                case 1:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z + 100);
                    g.GetComponent<MonsterControl>().curTrackIndex = (int)(X/3.2f);
                    break;
                case 2:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z + 100);
                    g.GetComponent<MonsterControl>().curTrackIndex = (int)(X / 3.2f);
                    break;
                case 3:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z + 100);
                    g.GetComponent<MonsterControl>().curTrackIndex = (int)(X / 3.2f);
                    break;
                case 4:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z + 100);
                    g.GetComponent<MonsterControl>().curTrackIndex = (int)(X / 3.2f);
                    break;
            }
        }
        else if (type == "boss")
        {
            switch (g.GetComponent<MonsterLife>().GetId())
            {
                case 5:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z - 10);
                    g.GetComponent<BossControl>().CurtrackIndex = (int)(X / 3.2f);
                    break;
                case 6:
                    g.transform.position = new Vector3(X, g.transform.position.y, player.transform.position.z - 10);
                    g.GetComponent<BossControl>().CurtrackIndex = (int)(X / 3.2f);
                    break;
                case 7:
                    g.transform.position = new Vector3(X, g.transform.position.y + 20, player.transform.position.z + 20);
                    g.GetComponent<BossControl>().CurtrackIndex = (int)(X / 3.2f);
                    break;
                case 8:
                    g.transform.position = new Vector3(X, g.transform.position.y + 20, player.transform.position.z + 20);
                    g.GetComponent<BossControl>().CurtrackIndex = (int)(X / 3.2f);
                    break;
            }
        }
    }
    /// <summary>
    /// For ids 1–4 (monster) and 5–8 (boss), the answer depends only on whether a curve is out. Any
    /// other id or type returns false, so such a clone is always destroyed.
    /// </summary>
    bool monsterCanCreate(GameObject g, string type)
    {
        if (type == "monster")
        {
            switch (g.GetComponent<MonsterLife>().GetId())
            {
                case 1:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
                case 2:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
               case 3:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
                case 4:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
            }

        }
        else if (type == "boss")
        {
            switch (g.GetComponent<MonsterLife>().GetId())
            {
                case 5:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
				case 6:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
                 case 7:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
				case 8:
                    if (ISHaveCurve)
                        return false;
                    else
                        return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Called when the player leaves a segment. The segment goes back to its pool and is hidden,
    /// and CurSaidaoLength drops by its length. A pooled curve or line is then placed at g.z plus
    /// the new total. Example: total 300, passed 50, drawn 50 gives a position of g.z + 300.
    /// </summary>
    public void TrackReplace(Transform g,float length,string kind)
    {
        int num = 0;
        CurSaidaoLength -=length;
        // Gives 1..999, because the int upper bound is exclusive.
        int randNum = UnityEngine.Random.Range(1, 1000);
        if (kind == "Line")
        {
            saidao_Lines.Add(g);
            saidao_lineLength.Add(length);
        }
        else
        {
            saidao_Curves.Add(g);
            saidao_CurveLength.Add(length);
            // Passing a curve ends the curve phase, which lets monsters, bosses and fragments
            // spawn again.
            ISHaveCurve = false;
        }
        // The passed segment is already back in its pool, so it may be drawn and shown again in
        // this same call.
        g.gameObject.SetActive(false);
        // A curve needs the random roll, a pooled curve, no boss (a destroyed boss counts as
        // none), and fewer inserted curves than the max.
        if (randNum <= (CurveCreatePro)*1000 && saidao_Curves.Count > 0 && !curboss && CurveCreateCount<CurveCreateCountMax)
        {
            num = Random.Range(0, saidao_Curves.Count);

            CurSaidaoLength +=saidao_CurveLength[num];
            saidao_Curves[num].gameObject.SetActive(true);
            saidao_Curves[num].position = new Vector3(saidao_Curves[num].position.x, saidao_Curves[num].position.y, g.position.z + CurSaidaoLength);
            saidao_Curves[num].GetComponent<ObstacleCreate>().CreateObstacle(Curnum,1);
            saidao_Curves.RemoveAt(num);
            saidao_CurveLength.RemoveAt(num);

            ISHaveCurve = true;
            // Every current enemy is put into a swerve through its MonsterControl.
            for (int i = 0; i < enemys.Count; i++)
            {
                if (enemys[i] != null)
                    enemys[i].GetComponent<MonsterControl>().SwerveState(true);
            }
            CurveCreateCount++;
        }
        else if (saidao_Lines.Count > 0)
        {
            num = Random.Range(0, saidao_Lines.Count);
            CurSaidaoLength += saidao_lineLength[num];
            saidao_Lines[num].gameObject.SetActive(true);

            saidao_Lines[num].position = new Vector3(saidao_Lines[num].position.x, saidao_Lines[num].position.y, g.position.z + CurSaidaoLength);          
            // The pending end marker is attached to the newly placed straight segment.
            if (StartCreateEnd)
            {
                saidao_Lines[num].GetComponent<ObstacleCreate>().CreateEnd(endtemp);
                StartCreateEnd = false;
            }
            saidao_Lines.RemoveAt(num);
            saidao_lineLength.RemoveAt(num);

        }

    }
	/// <summary>
	/// Freezes or resumes the spawn timers and forwards the state to each monster, each boss in
	/// enemys, and the current boss; obstacles are not told.
	/// </summary>
	public void GameStopState(bool state)
	{
        GameStop = state;
		for( int i = 0 ;i<enemys.Count;i++)
		{
                if (enemys[i] != null)
                {
                    if (enemys[i].tag == "Enemy")
                    {
                        enemys[i].GetComponent<MonsterAI>().GameStopState(GameStop);
                        enemys[i].GetComponent<MonsterControl>().GameStopState(GameStop);
                    }
                    else if (enemys[i].tag == "Boss")
                    {
                        enemys[i].GetComponent<BossAI>().GameStopState(GameStop);
                        enemys[i].GetComponent<BossControl>().GameStopState(GameStop);
                    }
                        
                }
		}
        if (curboss != null)
        {
            curboss.GetComponent<BossAI>().GameStopState(GameStop);
            curboss.GetComponent<BossControl>().GameStopState(GameStop);
        }
	}
    /// <summary>
    /// Returns the monster's lane slot to the free list and removes it from both parallel lists. If
    /// the object is the current boss, the boss reference is cleared instead.
    /// </summary>
    public void ReduceEnemy(GameObject g)
    {
        if (enemys.Contains(g))
        {
            for (int i = 0; i < enemys.Count; i++)
            {
                if (enemys[i] == g)
                {
                    monstercareatepoint.Add(enemypoint_X[i]);
                    enemypoint_X.RemoveAt(i);
                    break;
                }
            }

            enemys.Remove(g);
           
        }
		else if(curboss==g)
		{
			curboss = null;
		}
    }
    /// <summary>
    /// True when a monster or the boss is ahead of the player by more than 0 and at most 20 units,
    /// with less than 1 unit of X difference. Example: player at z 100 and enemy at z 115 with dx
    /// 0.5 gives true. Always false once settlement starts.
    /// </summary>
    public bool CanAutoATK()
    {
        if (IsStartJiesuan)
            return false;
        for (int i = 0; i < enemys.Count; i++)
        {
            if (enemys[i] != null)
            {
                {
                    if (enemys[i].transform.position.z - player.transform.position.z > 0)
                    {
                        if (enemys[i].transform.position.z - player.transform.position.z <= 20)
                        {
                            if (Mathf.Abs(enemys[i].transform.position.x-player.transform.position.x)<1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        if (curboss!=null)
        {
            if (curboss.transform.position.z - player.transform.position.z > 0)
            {
                if (curboss.transform.position.z - player.transform.position.z <= 20)
                {
                    if (Mathf.Abs(curboss.transform.position.x - player.transform.position.x) < 1)
                    {
                        return true;
                    }
                }

            }

        }

        return false;
    }
    /// <summary>
    /// Puts a random obstacle in the player's lane 80 units ahead, and a gold coin at the same
    /// distance in another lane.
    /// </summary>
    private void CreateZhangai()
    {
        if (!CenterFPU.Getinstance.GetSwerveState()&& !IsGameFinish)
        {
            zhangaiCreatetimetemp = zhangaiCreatetime;
            GameObject g = Instantiate(zhangais[Random.Range(0, zhangais.Length)]);
            g.transform.position = new Vector3(player.transform.position.x, g.transform.position.y, player.transform.position.z + 80);
            g.SetActive(true);

            obscales.Add(g);
            GameObject goldtemp = Instantiate(CenterFPU.Getinstance.jinbi);
            List<float> templists = new List<float>();
            for (int i = 0; i < MonsterCareatePoint_X.Length; i++)
                templists.Add(MonsterCareatePoint_X[i]);
            // The player's lane X is index × 3.2 (index 1 gives 3.2). It is removed from the
            // candidates only when it matches a spawn X exactly.
            if (templists.Contains(CenterFPU.Getinstance.CurTrackIndex_player*3.2f))
                templists.Remove(CenterFPU.Getinstance.CurTrackIndex_player * 3.2f);
            goldtemp.transform.position = new Vector3(templists[Random.Range(0, templists.Count)], goldtemp.transform.position.y, player.transform.position.z + 80);
            goldtemp.SetActive(true);
            goldtemp.GetComponent<DropItem>().init("gold", 1);
        }
    }


}
