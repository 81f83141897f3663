/*
 * Keeps the player's saved state in one singleton component that survives scene loads, and copies
 * each change into the GameDataMange component on the same GameObject. Start allocates fixed-size
 * arrays, copies the saved values into them, clears the daily counters when the server date has
 * moved on, builds the config lists from the loader components, and then sorts the three
 * inventories. Most mutators follow one pattern: get GameDataMange, call Load, change both the
 * field and gameData, then Save. Equipment ids are split by range: characters 1–9, cars 11–19 and
 * weapons 21–29. TaskSort rebuilds the task lists from the claimed-task record and the progress
 * counters.
 */
using UnityEngine;
using System.Collections.Generic;
public class Player:MonoBehaviour
{
	/// <summary>
	/// Set by the most recent Awake and read through GetInstance.
	/// </summary>
	private static Player instance;

	public string sdk_name="";
	public string sdk_number="";
	public string sdk_banben="";
	public string sdk_Company="";
	public string sdk_type = "1";
	public string sdk_xianshi = "true";
	public string sdk_xingyun = "true";
	/// <summary>
	/// Every Audio* wrapper near the end forwards to this. AudioSet also saves the on/off choice.
	/// </summary>
	public AudioMange audiomange;

	/// <summary>
	/// AttributeUpdate indexes chaorendatas with this id directly. The sorters place the slot
	/// holding it first.
	/// </summary>
	public int chaorenid;//超人选择
	/// <summary>
	/// Expected in 11–19. carDatas is indexed with carid-10, so car 13 reads list entry 3.
	/// </summary>
	public int carid;//飞机选择
	/// <summary>
	/// Expected in 21–29. weapondatas is indexed with weaponid-20.
	/// </summary>
	public int weaponid;//武器选择

	public int gold;
	public int zuanshi;

	/// <summary>
	/// Start gives each array five slots. getindexinplayeritems treats a slot with id 0 or below as
	/// free, and the sorters write id -1 into unused slots.
	/// </summary>
	public ItemData[]Playeritems_chaoren;//玩家拥有的超人物品
	public ItemData[]Playeritems_car;//飞机物品
	public ItemData[]Playeritems_weapon;//武器物品


	public bool Musichave;
	public string GameModel;
	/// <summary>
	/// Highest unlocked track. guankaijiesuo raises it to curtrackid+1 and never past 32.
	/// </summary>
	public int curmaxlevel;
	/// <summary>
	/// Holds 32 entries indexed by curtrackid-1. guangkaireocrd keeps the best result, at most 3,
	/// and treats a negative entry as 0.
	/// </summary>
	public int[] guankapassrecord;

	public int MaxHP;//最大生命值
	public int Hurt;//伤害

	public int SkillID;
	public int SkillHurt;//技能伤害Skillhrut=skillhurt_base+skillhurtAdd*等级

	/// <summary>
	/// Counts for item types 1 to 4. UseItemAdd adds only while the saved count is under 99. Types
	/// 3 and 4 can also draw on item3temp and item4temp.
	/// </summary>
	public int item1num;
	public int item2num;
	public int item3num;
	public int item4num;

	/// <summary>
	/// UseItemUse sets these when item 1 or 2 is spent. This class never clears them or writes them
	/// to gameData.
	/// </summary>
	public bool item1xiaogouhave;
	public bool item2xiaogouhave;

	public int curselectitemtype;//选中的物品类型

	/// <summary>
	/// Lifetime play counters. TaskFinishJuge compares them with asknum for green-hand and
	/// achievement tasks.
	/// </summary>
	public  int ChallengeModelCount;
	public  int UnlimitedModelcount;
	public  int StoryModelcount;
	public  int equipintensifycount;//装备强化次数
	public  int xingxinghave;//获得的星星数量
	public  int monsterkillcount;//杀死小怪数量
	public  int bosskillcount;//Bosskill kill number
	public  int equipcount_20;//20级装备数量

	/// <summary>
	/// One entry per task id, at index id-1, sized 17 in Start. An entry of -1 means unclaimed;
	/// TaskSort writes 1 when a reward is taken.
	/// </summary>
	public int[] finishtasks;
	/// <summary>
	/// TaskFinishAwardCountGet recomputes this as the number of tasks that meet their goal but are
	/// unclaimed.
	/// </summary>
	public int CurTaskAwardGetCount;

	/// <summary>
	/// Task ids (rows of taskdatas) shown per category, sized 4, 3 and 4 in Start. TaskSort refills
	/// them in row order, so the table must not hold more tasks of a kind than its array has room
	/// for.
	/// </summary>
	public  int[] Greenhandtasks;
	public  int[] DayTasks;
	public  int[] AchievementTasks;

	/// <summary>
	/// Per-list counts of claimable tasks, filled by TaskFinishAwardCountGet.
	/// </summary>
	public int GreenhandtaskFinishcount;
	public int DayTaskFinishcount;
	public int AchievementFinishcount;

	/// <summary>
	/// Daily copies of the play counters. GuankatiaozhanCountClear_Day zeroes them, and
	/// TaskFinishJuge reads them for Day tasks.
	/// </summary>
	public int ChallengeModelCounttemp;
	public int UnlimitedModelcounttemp;
	public int StoryModelcounttemp;

	public int lastyerar_task;		//记录时间 用于判断是否过天  重置一些计数
	public int lastmonth_task;
	public int lastday_task;

	public int Logincout;//游戏登录次数统计

	/// <summary>
	/// CheckTaskFinish adds one to CurDay and stamps lastyear, lastmonth and lastday with the
	/// server date.
	/// </summary>
	public int CurDay;						//签到相关
	public int lastyear;
	public int lastmonth;
	public int lastday;
	public bool CheckAwardGet;

	/// <summary>
	/// 1-based track number. guangkaireocrd and guankaijiesuo read it, so it must be set before
	/// either runs.
	/// </summary>
	public int curtrackid;
	public string CurSceneName;//当前关卡场景名称

	public  int tiaozhanmoshiscore;//最高关卡记录
	public  int wujinmoshiscore;//最高关卡记录

	public bool LoopPlay;//循环模式
	/// <summary>
	/// Start fills these once from NetTime.Today. Sign-in, the daily reset and the attempt refill
	/// copy them as their "last" dates.
	/// </summary>
	public int CurYear_Net;		//网络时间
	public int CurMouth_Net;
	public int CurDay_Net;

	/// <summary>
	/// LibaoBuy sets these for types 1 to 3.
	/// </summary>
	public bool libao1Buy;
	public bool libao2buy;
	public bool libao3buy;

	/// <summary>
	/// Remaining attempts. taozhancountRecover refills them and taozhancountadd caps them: 10 for
	/// UnlimitedModelHave and 3 for ChallengeModelHave.
	/// </summary>
	public int UnlimitedModelHave;
	public int ChallengeModelHave;
	/// <summary>
	/// Date of the last refill, written by taozhancountRecover.
	/// </summary>
	public int lastyerar_taozhan;	
	public int lastmonth_taozhan;
	public int lastday_taozhan;

	/// <summary>
	/// SuitAddition sets these bonuses and SuitCancel clears them; none of them is saved.
	/// UseItemUse spends item3temp and item4temp before the saved item3num and item4num.
	/// </summary>
	public bool ALLAttributeAdd;
	public int item3temp;
	public int item4temp;
	public bool Freeresurgence;
	public bool GoldAdd;

	/// <summary>
	/// One-time guide flags. Each is set permanently by one case of GreenHandOperation and loaded
	/// in LoadPlayer.
	/// </summary>
	public bool IsGreenHandTishi;
	public bool IsGetGreenHandlibao;
	public bool ISqianghuanFirst;
	public bool IsSuipianTishi;
	public bool IsMonstrKillTishi;
	public bool IsBossKillTishi;
	public bool ISGreenHand_bossFrist;

	/// <summary>
	/// Fixed-size reward tables of 12, 4 and 12 rows. TxtDataInit fills them from table rows 1
	/// onward.
	/// </summary>
	public faipai[] faipadatas;
	public faipai_daoju[] faipai_daojudatas;
	public faipai_equip[] faipai_equipdatas;

	/// <summary>
	/// Config rows where list index equals table row and row 0 is a placeholder. A character id is
	/// its own index; car and weapon ids subtract 10 and 20.
	/// </summary>
	public  List<CarData> carDatas=new List<CarData>();						//配置表数据
	public  List<ChaoRenData> chaorendatas=new List<ChaoRenData>();							//配置表数据
	public  List<WeaponData> weapondatas=new List<WeaponData>();							//配置表数据
	public List<TaskData> taskdatas =new List<TaskData>();//配置表数据
	public List<StoryModelData> storymodeldatas=new List<StoryModelData>();//配置表数据

	public List<MonsterData> monsterdatas=new List<MonsterData>();//配置表数据

	public  List<CheckDate> checkdatas=new List<CheckDate>();						//配置表数据
	
	/// <summary>
	/// Loaders assigned in the Inspector. TxtDataInit reads each one through GetSize and
	/// GetDataByRowAndCol.
	/// </summary>
	[SerializeField]
	private LoadStoryModelGuanka loadstorymodel;
	[SerializeField]
	private LoadCar loadcar;
	[SerializeField]
	private LoadChaoRen loadchaoren;
	[SerializeField]
	private LoadMonster loadmonster;
	[SerializeField]
	private LoadWeapon loadweapon;
	[SerializeField]
	private Loadtask loadtask;
	[SerializeField]
	private LoadCheck loadcheck;

	[SerializeField]
	private LoadFaiPai loadfaipai;
	[SerializeField]
	private LoadFaiPai_daoju loadfaipai_daoju;
	[SerializeField]
	private LoadFaiPai_equip loadfaipai_equip;
	
	
	#region 自动保存加载数据

	/// <summary>
	/// Logs and returns null until some Player has run Awake, so callers must check the result.
	/// </summary>
	public static Player GetInstance()
	{
		if(instance == null)
		{
			Debug.Log("can not get the player instance!");
			return null;
		}
		return instance;
	}

	void Awake()
	{

		// Each Awake overwrites the static reference, so the latest Player wins. DontDestroyOnLoad
		// keeps the object through scene loads.
		instance = this;
		DontDestroyOnLoad(instance);
	}
	void Start()
	{
		// These sizes bound every later copy. LoadPlayer copies as many entries as the saved
		// arrays hold, so a saved array must not be longer than the one allocated here.
		guankapassrecord = new int[32];

		Playeritems_chaoren=new ItemData[5];
		Playeritems_car=new ItemData[5];
		Playeritems_weapon=new ItemData[5];

		finishtasks=new int[17];
		Greenhandtasks = new int[4];
		DayTasks = new int[3];
		AchievementTasks = new int[4];

		// Must come after the allocations, since it writes into these arrays.
		LoadPlayer();
		//网络时间: the date server's answer; a new day clears the daily tasks
		System.DateTime nettime=NetTime.Today();
		CurYear_Net=nettime.Year;
		CurMouth_Net=nettime.Month;
		CurDay_Net=nettime.Day;
		// Whole days between the stored task date and the server date; stored day 10 and server
		// day 11 of the same month gives 1, which resets. The DateTime constructor throws
		// ArgumentOutOfRangeException if the stored parts do not form a valid date.
		if((nettime-new System.DateTime(lastyerar_task,lastmonth_task,lastday_task)).Days>=1){
			GuankatiaozhanCountClear_Day();
		}
		// Forces a full collection every 10 seconds, starting 10 seconds after Start.
		InvokeRepeating("GCCollection",10f,10f);
		// Runs after LoadPlayer, so the sorters at its end see the loaded slots and equipped ids.
		TxtDataInit();
		// Delayed so it runs after everything above; it indexes the config lists by the equipped
		// ids.
		Invoke("AttributeUpdate",0.5f);
	}
	void GCCollection( )
	{
		System.GC.Collect();
		Debug.Log("GCCollection...");
	}
	/// <summary>
	/// Saves gameData as it is, without copying any field into it first.
	/// </summary>
	void SavePlayerData()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Save();
	}
	/// <summary>
	/// Copies every saved value into the matching field. Arrays are copied element by element into
	/// the arrays Start made, so later writes to a field array do not reach gameData on their own.
	/// </summary>
	void LoadPlayer()
	{
		
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();

		gamedatamange.Load();

		for(int i=0;i<gamedatamange.gameData.Playeritems_car.Length;i++)
		{
			this.Playeritems_car[i]=gamedatamange.gameData.Playeritems_car[i];
		}
		for(int i=0;i<gamedatamange.gameData.Playeritems_chaoren.Length;i++)
		{
			this.Playeritems_chaoren[i]=gamedatamange.gameData.Playeritems_chaoren[i];
		}
		for(int i=0;i<gamedatamange.gameData.Playeritems_weapon.Length;i++)
		{
			this.Playeritems_weapon[i]=gamedatamange.gameData.Playeritems_weapon[i];
		}
		
		chaorenid=gamedatamange.gameData.chaorenid;
		carid=gamedatamange.gameData.carid;
		weaponid=gamedatamange.gameData.weaponid;

		gold=gamedatamange.gameData.gold;
		zuanshi=gamedatamange.gameData.zuanshi;
		Musichave=gamedatamange.gameData.Musichave;

		curmaxlevel=gamedatamange.gameData.curmaxlevel;
		for(int i=0;i<gamedatamange.gameData.guankapassrecord.Length;i++)
		{
			this.guankapassrecord[i]=gamedatamange.gameData.guankapassrecord[i];
		}

		this.item1num=gamedatamange.gameData.item1num;
		this.item2num=gamedatamange.gameData.item2num;
		this.item3num=gamedatamange.gameData.item3num;
		this.item4num=gamedatamange.gameData.item4num;

		this.ChallengeModelCount=gamedatamange.gameData.ChallengeModelCount;
		this.UnlimitedModelcount=gamedatamange.gameData.UnlimitedModelcount;
		this.StoryModelcount=gamedatamange.gameData.StoryModelcount;
		
		this.equipintensifycount=gamedatamange.gameData.equipintensifycount;//装备强化次数
		this.xingxinghave=gamedatamange.gameData.xingxinghave;//获得的星星数量
		this.monsterkillcount=gamedatamange.gameData.monsterkillcount;//杀死小怪数量
		this.bosskillcount=gamedatamange.gameData.bosskillcount;//Bosskill kill number
		this.equipcount_20=gamedatamange.gameData.equipcount_20;//20级装备数量

		for(int i=0;i<gamedatamange.gameData.finishtasks.Length;i++){
			this.finishtasks[i]=gamedatamange.gameData.finishtasks[i];
		}
		this.CurTaskAwardGetCount=gamedatamange.gameData.CurTaskAwardGetCount;

		for(int i=0;i<gamedatamange.gameData.Greenhandtasks.Length;i++){
			this.Greenhandtasks[i]=gamedatamange.gameData.Greenhandtasks[i];
		}
		for(int i=0;i<gamedatamange.gameData.DayTasks.Length;i++){
			this.DayTasks[i]=gamedatamange.gameData.DayTasks[i];
		}
		for(int i=0;i<gamedatamange.gameData.AchievementTasks.Length;i++){
			this.AchievementTasks[i]=gamedatamange.gameData.AchievementTasks[i];
		}

		this.CurDay=gamedatamange.gameData.CurDay;
		this.lastday=gamedatamange.gameData.lastday;
		this.lastmonth=gamedatamange.gameData.lastmonth;
		this.lastyear=gamedatamange.gameData.lastyear;
		this.CheckAwardGet=gamedatamange.gameData.CheckAwardGet;

		this.tiaozhanmoshiscore=gamedatamange.gameData.tiaozhanmoshiscore;
		this.wujinmoshiscore=gamedatamange.gameData.wujinmoshiscore;

		this.Logincout=gamedatamange.gameData.Logincout;//游戏登录次数统计
		this.StoryModelcounttemp=gamedatamange.gameData.StoryModelcounttemp;
		this.ChallengeModelCounttemp=gamedatamange.gameData.ChallengeModelCounttemp;
		this.UnlimitedModelcounttemp=gamedatamange.gameData.UnlimitedModelcounttemp;
		this.lastyerar_task=gamedatamange.gameData.lastyerar_task;		 //记录时间 用于判断是否过天  重置一些计数
		this.lastmonth_task=gamedatamange.gameData.lastmonth_task;
		this.lastday_task=gamedatamange.gameData.lastday_task;

		this.UnlimitedModelHave=gamedatamange.gameData.UnlimitedModelHave;
		this.ChallengeModelHave=gamedatamange.gameData.ChallengeModelHave;
		this.lastyerar_taozhan=gamedatamange.gameData.lastyerar_taozhan;
		this.lastday_taozhan=gamedatamange.gameData.lastday_taozhan;
		this.lastmonth_taozhan=gamedatamange.gameData.lastmonth_taozhan;

		this.libao1Buy=gamedatamange.gameData.libao1Buy;
		this.libao2buy=gamedatamange.gameData.libao2buy;
		this.libao3buy=gamedatamange.gameData.libao3buy;

		// A negative first daily slot means the task lists were never built. TaskInit is delayed
		// because taskdatas is still empty here; TxtDataInit fills it later in the same Start.
		if(DayTasks[0]<0){
			Invoke("TaskInit",0.5f);
		}
		
		// A first car slot with id 0 or below is taken as a fresh save.
		if(this.Playeritems_car[0].id<=0){
			PlayitemsInit();			//玩家首次游戏需要设置拥有的物品 主要是为了解锁相关
		}

		this.IsGreenHandTishi=gamedatamange.gameData.IsGreenHandTishi;
		this.IsGetGreenHandlibao=gamedatamange.gameData.IsGetGreenHandlibao;
		this.ISqianghuanFirst=gamedatamange.gameData.ISqianghuanFirst;
		this.IsSuipianTishi=gamedatamange.gameData.IsSuipianTishi;
		this.IsMonstrKillTishi=gamedatamange.gameData.IsMonstrKillTishi;
		this.IsBossKillTishi=gamedatamange.gameData.IsBossKillTishi;
	}
	#endregion
	
	/// <summary>
	/// Gives characters 1–5, cars 11–15 and weapons 21–25 at level 0, with only the first of each
	/// unlocked. Each call takes the next free slot, so on a fresh save they fill slots 0 to 4 in
	/// this order.
	/// </summary>
	void PlayitemsInit(){
		ItemAdd(1,0,true,"chaoren");
		ItemAdd(2,0,false,"chaoren");
		ItemAdd(3,0,false,"chaoren");
		ItemAdd(4,0,false,"chaoren");
		ItemAdd(5,0,false,"chaoren");
		
		ItemAdd(11,0,true,"car");
		ItemAdd(12,0,false,"car");
		ItemAdd(13,0,false,"car");
		ItemAdd(14,0,false,"car");
		ItemAdd(15,0,false,"car");

		ItemAdd(21,0,true,"weapon");
		ItemAdd(22,0,false,"weapon");
		ItemAdd(23,0,false,"weapon");
		ItemAdd(24,0,false,"weapon");
		ItemAdd(25,0,false,"weapon");
	}
	/// <summary>
	/// Writes one new item into the first free slot of its type, in both the field array and
	/// gameData. When no slot is free it logs instead. An unknown type changes nothing, but Save
	/// still runs.
	/// </summary>
	void ItemAdd(int id,int level,bool unlock ,string type){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData newitem;
		newitem=new ItemData();
		newitem.id=id;
		newitem.level=level;
		newitem.unlock=unlock;
		newitem.type=type;
		if(type=="chaoren"){
			int additempoint=getindexinplayeritems(type);
			if(additempoint>=0){
				gamedatamange.gameData.Playeritems_chaoren[additempoint]=newitem;
				Playeritems_chaoren[additempoint]=newitem;
			}
			else{
				Debug.Log("物品添加失败");
			}
		}
		else if(type=="car"){
			int additempoint=getindexinplayeritems(type);
			if(additempoint>=0){
				gamedatamange.gameData.Playeritems_car[additempoint]=newitem;
				Playeritems_car[additempoint]=newitem;
			}
			else{
				Debug.Log("物品添加失败");
			}
		}
		else if(type=="weapon"){
			int additempoint=getindexinplayeritems(type);
			if(additempoint>=0){
				gamedatamange.gameData.Playeritems_weapon[additempoint]=newitem;
				Playeritems_weapon[additempoint]=newitem;
			}
			else{
				Debug.Log("物品添加失败");
			}
		}
		gamedatamange.Save();
	}
	/// <summary>
	/// Index of the first slot whose id is 0 or below. Returns -1 when every slot is taken or the
	/// type is unknown.
	/// </summary>
	int getindexinplayeritems(string type)
	{
		if(type=="chaoren")
		{
			for(int i=0;i<Playeritems_chaoren.Length;i++)
			{
				if(Playeritems_chaoren[i].id<=0)
				{
					return i;
				}
			}
		}
		else if(type=="car")
		{
			for(int i=0;i<Playeritems_car.Length;i++)
			{
				if(Playeritems_car[i].id<=0)
				{
					return i;
				}
			}
		}
		else if(type=="weapon")
		{
			for(int i=0;i<Playeritems_weapon.Length;i++)
			{
				if(Playeritems_weapon[i].id<=0)
				{
					return i;
				}
			}
		}
			
		return -1;
	}
	/// <summary>
	/// Blanks all three saved inventories to id -1, level 0, locked. Only gameData changes, not the
	/// field arrays, and the loop uses the car array's length for all three.
	/// </summary>
	void itemclear(){

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData newitem;
		newitem=new ItemData();
		newitem.id=-1;
		newitem.level=0;
		newitem.type=null;
		newitem.unlock=false;
		for(int i=0;i<Playeritems_car.Length; i++)
		{
			gamedatamange.gameData.Playeritems_car[i]=newitem;
			gamedatamange.gameData.Playeritems_chaoren[i]=newitem;
			gamedatamange.gameData.Playeritems_weapon[i]=newitem;
		}
		gamedatamange.Save();
	}

	/// <summary>
	/// Exact-id search that returns -1 when the id is not held. Callers below use the result
	/// directly as an array index, so the id must be present.
	/// </summary>
	public int GetPointByIDInPlayeritems( int id,string type){
		if(type=="chaoren")
		{
			for(int i=0;i<Playeritems_chaoren.Length;i++)
			{
				if(Playeritems_chaoren[i].id==id)
				{
					return i;
				}
			}
		}
		else if(type=="car")
		{
			for(int i=0;i<Playeritems_car.Length;i++)
			{
				if(Playeritems_car[i].id==id)
				{
					return i;
				}
			}
		}
		else if(type=="weapon")
		{
			for(int i=0;i<Playeritems_weapon.Length;i++)
			{
				if(Playeritems_weapon[i].id==id)
				{
					return i;
				}
			}
		}
		return -1;
	}
	/// <summary>
	/// Each table loop covers rows 0 to GetSize()-2. Row 0 is never read; it gets a placeholder
	/// with moneykind -1 so that list index equals row number. int.Parse and float.Parse throw
	/// FormatException on a malformed cell, and float.Parse follows the current culture.
	/// </summary>
	void TxtDataInit()
	{

		for(int i=0;i<loadcar.GetSize()-1;i++)
		{	
			CarData p;
			p=new CarData();
			if(i==0){
					p.id=i;
					p.iconame=null;
					p.ico=null;
					p.HP_Base=i;
					p.HPAdd=i;
					p.UPmoney=i;
					p.UnlockMoney=i;
					p.moneykind=-1;


			}else{
					p.id=i;
					p.iconame=loadcar.GetDataByRowAndCol(i,7);
					p.ico=loadcar.GetDataByRowAndCol(i,1);
					p.HP_Base=int.Parse(loadcar.GetDataByRowAndCol(i,2));
					p.HPAdd=int.Parse(loadcar.GetDataByRowAndCol(i,3));
					p.UPmoney=int.Parse(loadcar.GetDataByRowAndCol(i,4));
					p.UnlockMoney=int.Parse(loadcar.GetDataByRowAndCol(i,5));
					p.moneykind=int.Parse(loadcar.GetDataByRowAndCol(i,6));
					
			}
		
			carDatas.Add(p);
		}
		for(int i=0;i<loadchaoren.GetSize()-1;i++)
		{	
			ChaoRenData p;
			p=new ChaoRenData();
			if(i==0){
					p.id=i;
					p.chaorenico=null;
					p.skilliconame=null;
					p.skillhurt_base=i;
					p.skillhurtAdd=i;
					p.UPmoney=i;
					p.UnlockMoney=i;
					p.moneykind=-1;
					p.iconame_game=null;
					p.iconame=null;


			}else{
				p.id=i;
				p.chaorenico=loadchaoren.GetDataByRowAndCol(i,1);
				p.skilliconame=loadchaoren.GetDataByRowAndCol(i,3);
				p.skillhurt_base=int.Parse(loadchaoren.GetDataByRowAndCol(i,4));
				p.skillhurtAdd=int.Parse(loadchaoren.GetDataByRowAndCol(i,5));
				p.UPmoney=int.Parse(loadchaoren.GetDataByRowAndCol(i,6));
				p.UnlockMoney=int.Parse(loadchaoren.GetDataByRowAndCol(i,7));
				p.moneykind=int.Parse(loadchaoren.GetDataByRowAndCol(i,8));
				p.iconame_game=loadchaoren.GetDataByRowAndCol(i,2);
				p.iconame=loadchaoren.GetDataByRowAndCol(i,9);
			}
			chaorendatas.Add(p);
		}
		for(int i=0;i<loadweapon.GetSize()-1;i++)
		{	
			WeaponData p;
			p=new WeaponData();
			if(i==0){
					p.id=i;
					p.iconame=null;
					p.ico=null;
					p.Hurt_Base=i;
					p.HurtAdd=i;
					p.UPmoney=i;
					p.UnlockMoney=i;
					p.moneykind=-1;
				
			}else{
				p.id=i;
				p.iconame=loadweapon.GetDataByRowAndCol(i,1);
				p.ico=loadweapon.GetDataByRowAndCol(i,2);
				p.Hurt_Base=int.Parse(loadweapon.GetDataByRowAndCol(i,3));
				p.HurtAdd=int.Parse(loadweapon.GetDataByRowAndCol(i,4));
				p.UPmoney=int.Parse(loadweapon.GetDataByRowAndCol(i,5));
				p.UnlockMoney=int.Parse(loadweapon.GetDataByRowAndCol(i,6));
				p.moneykind=int.Parse(loadweapon.GetDataByRowAndCol(i,7));
			}
			weapondatas.Add(p);
		}
		
		for(int i=0;i<loadtask.GetSize()-1;i++)
		{	
			TaskData p;
			p=new TaskData();
			if(i==0){
				p.id=i;
				p.kind=i;
				p.tasknameico=null;
				p.asknum=i;
				p.awardnum=i;
				p.recovertime=null;
				p.ForId=i;
				p.NextId=i;
				p.taskfinishType=i;
				p.taskintroduce=null;
				p.Awardkind=-1;

			}else{
				p.id=i;
				p.kind=int.Parse(loadtask.GetDataByRowAndCol(i,1));
				p.tasknameico=loadtask.GetDataByRowAndCol(i,2);
				p.asknum=int.Parse(loadtask.GetDataByRowAndCol(i,3));
				p.awardnum=int.Parse(loadtask.GetDataByRowAndCol(i,4));
				p.Awardkind=int.Parse(loadtask.GetDataByRowAndCol(i,5));
				p.recovertime=loadtask.GetDataByRowAndCol(i,6);
				p.ForId=int.Parse(loadtask.GetDataByRowAndCol(i,7));
				p.NextId=int.Parse(loadtask.GetDataByRowAndCol(i,8));
				p.taskfinishType=int.Parse(loadtask.GetDataByRowAndCol(i,9));
				p.taskintroduce=loadtask.GetDataByRowAndCol(i,10);
				
			}
			taskdatas.Add(p);
		}

		for(int i=0;i<loadstorymodel.GetSize()-1;i++)
		{	
			StoryModelData p;
			p=new StoryModelData();
			if(i==0){
				p.id=i;
				p.Starlevel1num=i;
				p.Starlevel2num=i;
				p.Starlevel3num=i;
				p.type=i;
				
				
			}else{
				p.id=i;
				p.Starlevel1num=int.Parse(loadstorymodel.GetDataByRowAndCol(i,1));
				p.Starlevel2num=int.Parse(loadstorymodel.GetDataByRowAndCol(i,2));
				p.Starlevel3num=int.Parse(loadstorymodel.GetDataByRowAndCol(i,3));
				p.sceneid=int.Parse(loadstorymodel.GetDataByRowAndCol(i,5));
				p.type=int.Parse(loadstorymodel.GetDataByRowAndCol(i,4));
				p.monster1=int.Parse(loadstorymodel.GetDataByRowAndCol(i,7));
				p.monster2=int.Parse(loadstorymodel.GetDataByRowAndCol(i,8));
				p.boss=int.Parse(loadstorymodel.GetDataByRowAndCol(i,9));
				p.AtkORHud=float.Parse(loadstorymodel.GetDataByRowAndCol(i,10));
				p.MonsterCreateTime=float.Parse(loadstorymodel.GetDataByRowAndCol(i,11));
				p.MonsterNum=int.Parse(loadstorymodel.GetDataByRowAndCol(i,12));
				p.Obstaclenum=int.Parse(loadstorymodel.GetDataByRowAndCol(i,13));
				
			}
			storymodeldatas.Add(p);
		}

		for(int i=0;i<loadmonster.GetSize()-1;i++)
		{	
			MonsterData p;
			p=new MonsterData();
			if(i==0){
				p.id=i;
				p.monstername=null;
				p.HP=i;
				p.Hurt=i;
			}else{
				p.id=i;
				p.monstername=loadmonster.GetDataByRowAndCol(i,1);
				p.HP=int.Parse(loadmonster.GetDataByRowAndCol(i,3));
				p.Hurt=int.Parse(loadmonster.GetDataByRowAndCol(i,4));
			}
			monsterdatas.Add(p);
		}
		for(int i=0;i<loadcheck.GetSize()-1;i++)
		{	
			CheckDate p;
			p=new CheckDate();
			if(i==0){
				p.days=-1;
				p.award=0;
				p.awardtype=-1;
			}else{
				p.days=int.Parse(loadcheck.GetDataByRowAndCol(i,0));
				p.award=int.Parse(loadcheck.GetDataByRowAndCol(i,1));
				p.awardtype=int.Parse(loadcheck.GetDataByRowAndCol(i,2));
			}
			checkdatas.Add(p);
		}
		// Fixed row counts read from rows 1 onward (i+1), so each of these tables must hold at
		// least 12, 4 and 12 data rows.
		faipadatas=new faipai[12];
		faipai_daojudatas=new faipai_daoju[4];
		faipai_equipdatas=new faipai_equip[12];

		for(int i=0;i<faipadatas.Length;i++){
			
			faipai fp=new faipai();
			
			fp.type=int.Parse(loadfaipai.GetDataByRowAndCol(i+1,1));
			fp.awardtype=int.Parse(loadfaipai.GetDataByRowAndCol(i+1,3));
			fp.awardnum=int.Parse(loadfaipai.GetDataByRowAndCol(i+1,4));
			fp.awardper=float.Parse(loadfaipai.GetDataByRowAndCol(i+1,5));
			
			faipadatas[i]=fp;
		}

		for(int i=0;i<faipai_daojudatas.Length;i++){
			faipai_daoju fp=new faipai_daoju();
			fp.id=int.Parse(loadfaipai_daoju.GetDataByRowAndCol(i+1,0));
			fp.awardper=float.Parse(loadfaipai_daoju.GetDataByRowAndCol(i+1,2));
			fp.ico=loadfaipai_daoju.GetDataByRowAndCol(i+1,3);

			faipai_daojudatas[i]=fp;
		}

		for(int i=0;i<faipai_equipdatas.Length;i++){
			faipai_equip fp=new faipai_equip();
			fp.id=int.Parse(loadfaipai_equip.GetDataByRowAndCol(i+1,0));
			fp.nameico=loadfaipai_equip.GetDataByRowAndCol(i+1,1);
			fp.ico=loadfaipai_equip.GetDataByRowAndCol(i+1,2);
			fp.awardper=float.Parse(loadfaipai_equip.GetDataByRowAndCol(i+1,3));
			fp.zhuanshi=int.Parse(loadfaipai_equip.GetDataByRowAndCol(i+1,4));
			faipai_equipdatas[i]=fp;
		}
		
		// Sorting last puts the equipped item in slot 0 of each inventory before the delayed
		// AttributeUpdate runs.
		chaorensort();
		weaponsort();
		carsort();
	}

	/// <summary>
	/// Adds num without any check; a negative num lowers the balance.
	/// </summary>
	public void goldAdd(int num)
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		gold+=num;
		gamedatamange.gameData.gold=gold;
		gamedatamange.Save();
	}

	/// <summary>
	/// When gold is short, returns false and leaves both gold and the save untouched. With 100
	/// gold, num 120 gives false and num 80 leaves 20.
	/// </summary>
	public bool UseGold(int num)
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(gold<num)
		{
			return false;
		}
		gold-=num;
		gamedatamange.gameData.gold=gold;
		gamedatamange.Save();
		return true;
	}
	
	/// <summary>
	/// Same as goldAdd, for zuanshi.
	/// </summary>
	public void zuanshiAdd(int num)
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		zuanshi+=num;
		gamedatamange.gameData.zuanshi=zuanshi;
		gamedatamange.Save();
	}
	
	/// <summary>
	/// Same as UseGold, for zuanshi.
	/// </summary>
	public bool Usezuanshi(int num)
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(zuanshi<num)
		{
			return false;
		}
		zuanshi-=num;
		gamedatamange.gameData.zuanshi=zuanshi;
		gamedatamange.Save();
		return true;
	}


	/// <summary>
	/// Equips the item in slot point. The saved id comes from gameData's slot and the field from
	/// the local slot; they agree because every writer updates both. Stats are recomputed but the
	/// slots are not re-sorted.
	/// </summary>
	public void equipreplace(int point,string type){
		
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(type=="chaoren"){
			gamedatamange.gameData.chaorenid=gamedatamange.gameData.Playeritems_chaoren[point].id;
			this.chaorenid=Playeritems_chaoren[point].id;
		}
		else if(type=="weapon"){
			gamedatamange.gameData.weaponid=gamedatamange.gameData.Playeritems_weapon[point].id;
			this.weaponid=Playeritems_weapon[point].id;
		}
		else if(type=="car"){
			gamedatamange.gameData.carid=gamedatamange.gameData.Playeritems_car[point].id;
			this.carid=Playeritems_car[point].id;
		}
		AttributeUpdate();
		gamedatamange.Save();
	}
	/// <summary>
	/// Routes by id range: 1–9 characters, 11–19 cars, 21–29 weapons. The ids 0, 10, 20 and
	/// anything 30 or above do nothing. The id must be held, or the -1 slot index is used as an
	/// array index.
	/// </summary>
	public void equipreplace(int id){
		if(id>0&&id<10){
			equipreplace(GetPointByIDInPlayeritems(id,"chaoren"),"chaoren");
			
		}
		else if(id>10&&id<20){
			equipreplace(GetPointByIDInPlayeritems(id,"car"),"car");
			
		}
		else if(id>20&&id<30){
			equipreplace(GetPointByIDInPlayeritems(id,"weapon"),"weapon");
		}
	}
	
	/// <summary>
	/// Adds addlevel to the slot's level with no cap, in both arrays, then recomputes stats.
	/// </summary>
	public void EquipUP(int point,string type,int addlevel){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData newItemdata=new ItemData();
	
		if(type=="chaoren"){
			// Read the slot, change the copy, write it back to both arrays, so they hold the same
			// updated item.
			newItemdata=Playeritems_chaoren[point];
			newItemdata.level+=addlevel;
			Playeritems_chaoren[point]=newItemdata;
			gamedatamange.gameData.Playeritems_chaoren[point]=newItemdata;
		}
		else if(type=="weapon"){
			
			newItemdata=Playeritems_weapon[point];
			newItemdata.level+=addlevel;
			Playeritems_weapon[point]=newItemdata;
			gamedatamange.gameData.Playeritems_weapon[point]=newItemdata;
		}
		else if(type=="car"){
			
			newItemdata=Playeritems_car[point];
			newItemdata.level+=addlevel;
			Playeritems_car[point]=newItemdata;
			gamedatamange.gameData.Playeritems_car[point]=newItemdata;
		}
		AttributeUpdate();
		gamedatamange.Save();
	}

	/// <summary>
	/// Sets the level to 10 whatever it was before, then recomputes stats.
	/// </summary>
	public void EquipUpMax(int point,string type){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData newItemdata=new ItemData();
		
		if(type=="chaoren"){
			newItemdata=Playeritems_chaoren[point];
			newItemdata.level=10;
			Playeritems_chaoren[point]=newItemdata;
			gamedatamange.gameData.Playeritems_chaoren[point]=newItemdata;
		}
		else if(type=="weapon"){
			
			newItemdata=Playeritems_weapon[point];
			newItemdata.level=10;
			Playeritems_weapon[point]=newItemdata;
			gamedatamange.gameData.Playeritems_weapon[point]=newItemdata;
		}
		else if(type=="car"){
			
			newItemdata=Playeritems_car[point];
			newItemdata.level=10;
			Playeritems_car[point]=newItemdata;
			gamedatamange.gameData.Playeritems_car[point]=newItemdata;
		}
		AttributeUpdate();
		gamedatamange.Save();
	}
	/// <summary>
	/// Derives combat stats from the equipped ids and their slot levels; each equipped id must be
	/// in its array, or the -1 index throws. Example: car 12 at level 3 with HP_Base 100 and HPAdd
	/// 20 reads carDatas[2] and gives MaxHP 100+3*20=160.
	/// </summary>
	public void AttributeUpdate(){
		// SkillID is simply the character id.
		SkillID=chaorenid;
		int point=GetPointByIDInPlayeritems(chaorenid,"chaoren");
		int level=Playeritems_chaoren[point].level;
		SkillHurt=chaorendatas[chaorenid].skillhurt_base+chaorendatas[chaorenid].skillhurtAdd*level;
		
		point=GetPointByIDInPlayeritems(carid,"car");
		level=Playeritems_car[point].level;
		MaxHP=carDatas[carid-10].HP_Base+level*carDatas[carid-10].HPAdd;
		
		point=GetPointByIDInPlayeritems(weaponid,"weapon");
		level=Playeritems_weapon[point].level;
		Hurt=weapondatas[weaponid-20].Hurt_Base+level*weapondatas[weaponid-20].HurtAdd;

	}

	/// <summary>
	/// Reads the same moneykind column that GetEquipUnlockMoneyKind uses. Returns -1 for an unknown
	/// type.
	/// </summary>
	public int GetEquipUpMoneyKind(int point,string type){
		if(type=="chaoren"){
			int id=Playeritems_chaoren[point].id;
			
			return chaorendatas[id].moneykind;
		}
		else if(type=="weapon"){
			int id=Playeritems_weapon[point].id;
			
			return weapondatas[id-20].moneykind;
			
		}
		else if(type=="car"){
			int id=Playeritems_car[point].id;
			
			return carDatas[id-10].moneykind;
		}
		return -1;
	}
	/// <summary>
	/// Cost of the next level is UPmoney times (level+1), so UPmoney 200 at level 4 costs 1000.
	/// Returns -1 for an unknown type.
	/// </summary>
	public int GetEquipUPMonyNeed(int point,string type){
		if(type=="chaoren"){
			int id=Playeritems_chaoren[point].id;
			int currenlevel=Playeritems_chaoren[point].level;

			return chaorendatas[id].UPmoney*currenlevel+chaorendatas[id].UPmoney;
		}
		else if(type=="weapon"){
			int id=Playeritems_weapon[point].id;
			int currenlevel=Playeritems_weapon[point].level;
			
			return weapondatas[id-20].UPmoney*currenlevel+weapondatas[id-20].UPmoney;
			
		}
		else if(type=="car"){
			int id=Playeritems_car[point].id;
			int currenlevel=Playeritems_car[point].level;
			
			return carDatas[id-10].UPmoney*currenlevel+carDatas[id-10].UPmoney;
		}
		return -1;
	}
	
	/// <summary>
	/// Marks the slot unlocked in both arrays and saves. It does not re-sort, so the slot keeps its
	/// place until a sorter runs.
	/// </summary>
	public void equipunlock(int point,string type){

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData newItemdata=new ItemData();

		if(type=="chaoren"){
			newItemdata=Playeritems_chaoren[point];
			newItemdata.unlock=true;
			Playeritems_chaoren[point]=newItemdata;
			gamedatamange.gameData.Playeritems_chaoren[point]=newItemdata;
		}
		else if(type=="weapon"){
			
			newItemdata=Playeritems_weapon[point];
			newItemdata.unlock=true;
			Playeritems_weapon[point]=newItemdata;
			gamedatamange.gameData.Playeritems_weapon[point]=newItemdata;
		}
		else if(type=="car"){
			
			newItemdata=Playeritems_car[point];
			newItemdata.unlock=true;
			Playeritems_car[point]=newItemdata;
			gamedatamange.gameData.Playeritems_car[point]=newItemdata;
		}
		gamedatamange.Save();
	}
	/// <summary>
	/// Same id-range routing as equipreplace(int).
	/// </summary>
	public void equipunlock(int id){
		if(id>0&&id<10){
			equipunlock(GetPointByIDInPlayeritems(id,"chaoren"),"chaoren");
		}
		else if(id>10&&id<20){
			equipunlock(GetPointByIDInPlayeritems(id,"car"),"car");
		}
		else if(id>20&&id<30){
			equipunlock(GetPointByIDInPlayeritems(id,"weapon"),"weapon");
		}
	}
	/// <summary>
	/// Returns the slot's unlock flag, and false for ids outside the three ranges.
	/// </summary>
	public bool EquipLockState(int id){
		if(id>0&&id<10){
			int point=GetPointByIDInPlayeritems(id,"chaoren");
			return Playeritems_chaoren[point].unlock;
		}
		else if(id>10&&id<20){
			int point=GetPointByIDInPlayeritems(id,"car");
			return Playeritems_car[point].unlock;
		}
		else if(id>20&&id<30){
			int point=GetPointByIDInPlayeritems(id,"weapon");
			return Playeritems_weapon[point].unlock;
		}
		return false;
	}
	public int GetEquipUnlockMoneyKind(int point,string type){
		if(type=="chaoren"){
			int id=Playeritems_chaoren[point].id;
			
			return chaorendatas[id].moneykind;
		}
		else if(type=="weapon"){
			int id=Playeritems_weapon[point].id;
			
			return weapondatas[id-20].moneykind;
			
		}
		else if(type=="car"){
			int id=Playeritems_car[point].id;
			
			return carDatas[id-10].moneykind;
		}
		return -1;
	}
	/// <summary>
	/// Flat unlock price from the table, the same at any level.
	/// </summary>
	public int GetEquipUnlockMonyNeed(int point,string type){
		if(type=="chaoren"){
			int id=Playeritems_chaoren[point].id;

			return chaorendatas[id].UnlockMoney;
		}
		else if(type=="weapon"){
			int id=Playeritems_weapon[point].id;
			
			return weapondatas[id-20].UnlockMoney;
			
		}
		else if(type=="car"){
			int id=Playeritems_car[point].id;
			
			return carDatas[id-10].UnlockMoney;
		}
		return -1;
	}
	
	/// <summary>
	/// Adds num to item type 1–4. The 99 limit is checked against the saved count before adding, so
	/// 98 plus 5 gives 103. A negative field count is reset to 0 first. Other types only save.
	/// </summary>
	public void UseItemAdd(int type,int num){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(type==1){
			if(gamedatamange.gameData.item1num<99){
				if(item1num<0){
					item1num=0;
				}
				item1num+=num;
				gamedatamange.gameData.item1num=item1num;
			}else{
				Debug.Log("已达到可拥有的极限数量");
			}
		}
		else if(type==2){
			if(gamedatamange.gameData.item2num<99){
				if(item2num<0){
					item2num=0;
				}
				item2num+=num;
				gamedatamange.gameData.item2num=item2num;
			}else{
				Debug.Log("已达到可拥有的极限数量");
			}
		}
		else if(type==3){
			if(gamedatamange.gameData.item3num<99){
				if(item3num<0){
					item3num=0;
				}
				item3num+=num;
				gamedatamange.gameData.item3num=item3num;
			}else{
				Debug.Log("已达到可拥有的极限数量");
			}
		}
		else if(type==4){
			if(gamedatamange.gameData.item4num<99){
				if(item4num<0){
					item4num=0;
				}
				item4num+=num;
				gamedatamange.gameData.item4num=item4num;
			}else{
				Debug.Log("已达到可拥有的极限数量");
			}
		}
		gamedatamange.Save();
	}

	/// <summary>
	/// Returns false when fewer than num are available, and otherwise removes one item. Types 3 and
	/// 4 count the suit bonus as available and spend it first: item3num 2 with item3temp 1 still
	/// saves 2 after one use. Unknown types return true.
	/// </summary>
	public bool UseItemUse(int type,int num=1){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(type==1){
			if(item1num<num){
				gamedatamange.Save();
				return false;
			}
			item1num-=1;
			gamedatamange.gameData.item1num-=1;
			item1xiaogouhave=true;
		}
		else if(type==2){
			if(item2num<num){
				gamedatamange.Save();
				return false;
			}
			item2num-=1;
			gamedatamange.gameData.item2num-=1;
			item2xiaogouhave=true;
		}
		else if(type==3){
			if((item3num+item3temp)<num){
				gamedatamange.Save();
				return false;
			}
			if(item3temp>0){
				item3temp-=1;
			}else{
				item3num-=1;
			}
			// Only the saved stock is written back; the temp bonus stays in memory.
			gamedatamange.gameData.item3num=item3num;
		}
		else if(type==4){
			if((item4num+item4temp)<num){
				gamedatamange.Save();
				return false;
			}
			if(item4temp>0){
				item4temp-=1;
			}else{
				item4num-=1;
			}
			gamedatamange.gameData.item4num=item4num;
		}
		gamedatamange.Save();
		return true;
	}
	
	/// <summary>
	/// Rebuilds the slot order: the equipped character goes into slot 0, then the unlocked ones,
	/// then the locked ones, each by id from the highest, with empty slots (id -1) at the end. Assumes exactly one slot holds
	/// chaorenid; otherwise slot 0 gets a blank default ItemData.
	/// </summary>
	public void chaorensort(){

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData equipped=new ItemData();
		ItemData tempSetindex=new ItemData();
		
		List<ItemData> templistUnLock=new List<ItemData>();
		List<ItemData> templistLock=new List<ItemData>();
		// Free slots are locked, so they join the locked list. Their id of -1 is the smallest,
		// which puts them last after sorting.
		for(int i=0;i<Playeritems_chaoren.Length;i++){
			if(Playeritems_chaoren[i].id==this.chaorenid){
				equipped=Playeritems_chaoren[i];
			}
			else if(Playeritems_chaoren[i].unlock==true){
				templistUnLock.Add(Playeritems_chaoren[i]);
			}else{
				templistLock.Add(Playeritems_chaoren[i]);
			}
		}
		tempSetindex=new ItemData();
		
		//对unlock列表排序
		for(int i=0;i<templistUnLock.Count;i++){
			int set=i; 
			for(; set<templistUnLock.Count;set++){
			    if(templistUnLock[set].id>templistUnLock[i].id){
					tempSetindex=templistUnLock[set];
					templistUnLock[set]=templistUnLock[i];
					templistUnLock[i]=tempSetindex;
				}
			}
		}
		//对lock列表排序
		for(int i=0;i<templistLock.Count;i++){
			int set=i; 
			for(; set<templistLock.Count;set++){
				if(templistLock[set].id>templistLock[i].id){
					tempSetindex=templistLock[set];
					templistLock[set]=templistLock[i];
					templistLock[i]=tempSetindex;
				}
			}
		}
		//数组归零

		ItemData tempItemData=new ItemData();//排序完成后进行归零
		tempItemData.id=-1;
		tempItemData.level=0;
		tempItemData.type=null;
		tempItemData.unlock=false;
		
		// Blanking first leaves any slot that is not refilled below at id -1.
		for(int i=0;i<Playeritems_chaoren.Length;i++)
		{
			Playeritems_chaoren[i]=tempItemData;
			gamedatamange.gameData.Playeritems_chaoren[i]=tempItemData;
		}
		Playeritems_chaoren[0]=equipped;
		int point=1;
		for(int i=0;i<templistUnLock.Count;i++)
		{
			Playeritems_chaoren[point]=templistUnLock[i];
			point++;
		}
		for(int i=0;i<templistLock.Count;i++)
		{
			Playeritems_chaoren[point]=templistLock[i];
			point++;
		}
		// The reordered array is then copied whole into gameData.
		for(int i=0;i<Playeritems_chaoren.Length;i++)
		
		{
			gamedatamange.gameData.Playeritems_chaoren[i]=Playeritems_chaoren[i];
		}
		gamedatamange.Save();
	}
	/// <summary>
	/// Same ordering as chaorensort, applied to weapons around weaponid: the equipped item first,
	/// then unlocked and locked items, each by descending id.
	/// </summary>
	public void weaponsort(){

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData equipped=new ItemData();
		ItemData tempSetindex=new ItemData();
		
		List<ItemData> templistUnLock=new List<ItemData>();
		List<ItemData> templistLock=new List<ItemData>();
		for(int i=0;i<Playeritems_weapon.Length;i++){
			if(Playeritems_weapon[i].id==this.weaponid){
				equipped=Playeritems_weapon[i];
			}
			else if(Playeritems_weapon[i].unlock==true){
				templistUnLock.Add(Playeritems_weapon[i]);
			}else{
				templistLock.Add(Playeritems_weapon[i]);
			}
		}
		tempSetindex=new ItemData();
		
		//对unlock列表排序
		for(int i=0;i<templistUnLock.Count;i++){
			int set=i; 
			for(; set<templistUnLock.Count;set++){
			    if(templistUnLock[set].id>templistUnLock[i].id){
					tempSetindex=templistUnLock[set];
					templistUnLock[set]=templistUnLock[i];
					templistUnLock[i]=tempSetindex;
				}
			}
		}
		//对lock列表排序
		for(int i=0;i<templistLock.Count;i++){
			int set=i; 
			for(; set<templistLock.Count;set++){
				if(templistLock[set].id>templistLock[i].id){
					tempSetindex=templistLock[set];
					templistLock[set]=templistLock[i];
					templistLock[i]=tempSetindex;
				}
			}
		}
		//数组归零

		ItemData tempItemData=new ItemData();//排序完成后进行归零
		tempItemData.id=-1;
		tempItemData.level=0;
		tempItemData.type=null;
		tempItemData.unlock=false;

		for(int i=0;i<Playeritems_weapon.Length;i++)
		{
			Playeritems_weapon[i]=tempItemData;
			gamedatamange.gameData.Playeritems_weapon[i]=tempItemData;
		}
		Playeritems_weapon[0]=equipped;
		int point=1;
		for(int i=0;i<templistUnLock.Count;i++)
		{
			Playeritems_weapon[point]=templistUnLock[i];
			point++;
		}
		for(int i=0;i<templistLock.Count;i++)
		{
			Playeritems_weapon[point]=templistLock[i];
			point++;
		}
		for(int i=0;i<Playeritems_weapon.Length;i++)
		
		{
			gamedatamange.gameData.Playeritems_weapon[i]=Playeritems_weapon[i];
		}
		gamedatamange.Save();
	}
	/// <summary>
	/// Same ordering as chaorensort, applied to cars around carid.
	/// </summary>
	public void carsort(){
		
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ItemData equipped=new ItemData();
		ItemData tempSetindex=new ItemData();
		
		List<ItemData> templistUnLock=new List<ItemData>();
		List<ItemData> templistLock=new List<ItemData>();
		for(int i=0;i<Playeritems_car.Length;i++){
			if(Playeritems_car[i].id==this.carid){
				equipped=Playeritems_car[i];
			}
			else if(Playeritems_car[i].unlock==true){
				templistUnLock.Add(Playeritems_car[i]);
			}else{
				templistLock.Add(Playeritems_car[i]);
			}
		}
		tempSetindex=new ItemData();
		
		//对unlock列表排序
		for(int i=0;i<templistUnLock.Count;i++){
			int set=i; 
			for(; set<templistUnLock.Count;set++){
			    if(templistUnLock[set].id>templistUnLock[i].id){
					tempSetindex=templistUnLock[set];
					templistUnLock[set]=templistUnLock[i];
					templistUnLock[i]=tempSetindex;
				}
			}
		}
		//对lock列表排序
		for(int i=0;i<templistLock.Count;i++){
			int set=i; 
			for(; set<templistLock.Count;set++){
				if(templistLock[set].id>templistLock[i].id){
					tempSetindex=templistLock[set];
					templistLock[set]=templistLock[i];
					templistLock[i]=tempSetindex;
				}
			}
		}
		//数组归零

		ItemData tempItemData=new ItemData();//排序完成后进行归零
		tempItemData.id=-1;
		tempItemData.level=0;
		tempItemData.type=null;
		tempItemData.unlock=false;

		for(int i=0;i<Playeritems_car.Length;i++)
		{
			Playeritems_car[i]=tempItemData;
			gamedatamange.gameData.Playeritems_car[i]=tempItemData;
		}
		Playeritems_car[0]=equipped;
		int point=1;
		for(int i=0;i<templistUnLock.Count;i++)
		{
			Playeritems_car[point]=templistUnLock[i];
			point++;
		}
		for(int i=0;i<templistLock.Count;i++)
		{
			Playeritems_car[point]=templistLock[i];
			point++;
		}
		for(int i=0;i<Playeritems_car.Length;i++)
		
		{
			gamedatamange.gameData.Playeritems_car[i]=Playeritems_car[i];
		}
		gamedatamange.Save();
	}


	/// <summary>
	/// Increments the counter in both places, then runs TaskSort so any task this completes moves
	/// to the front of its list.
	/// </summary>
	public void equipintensifycountAdd()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		equipintensifycount++;
		gamedatamange.gameData.equipintensifycount++;//Equipment strengthening times
		gamedatamange.Save();
		TaskSort();
	}
	public void equipcount_20Add()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		equipcount_20++;
		gamedatamange.gameData.equipcount_20++;//20 level equipment number
		gamedatamange.Save();
		TaskSort();
	}
	/// <summary>
	/// First build of the three task lists. Task ids are rows of taskdatas from 1; kinds 1, 2 and 3
	/// go to the green-hand, daily and achievement arrays in row order. An achievement with a ForId
	/// enters only once that prerequisite is claimed.
	/// </summary>
	void TaskInit(){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();

		int datalenth=taskdatas.Count;
		int GreenhandtaskCount=0;
		int DaytaskCount=0;
		int AchievementtaskCount=0;

		for(int i=1;i<datalenth;i++){
			if(taskdatas[i].kind==1){
				Greenhandtasks[GreenhandtaskCount]=i;
				GreenhandtaskCount++;
			}else if(taskdatas[i].kind==2){
				DayTasks[DaytaskCount]=i;
				DaytaskCount++;
			}else if(taskdatas[i].kind==3){
				if(taskdatas[i].ForId!=-1){
					if(!finishtasksContain(taskdatas[i].ForId))
						continue;
				}
				AchievementTasks[AchievementtaskCount]=i;
				AchievementtaskCount++;
			}
		}

		// Claimed tasks move to the end and tasks that TaskFinishJuge accepts move to the front,
		// in the order found. After a move to the end, the same index is checked again (i--) and
		// the scan ends one earlier. Day [4,5,6] with 4 claimed and 5 done stays [5,6,4].
		int arraylenth=Greenhandtasks.Length;
		int taskid=-1;
		int insertIndex=0;
		for(int i=0;i<arraylenth;i++){
			taskid=Greenhandtasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Greenhand",i,Greenhandtasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Greenhand")){
				Arrayinsert("Greenhand",i ,insertIndex) ;
				insertIndex++;
			}
		}

		insertIndex=0;
		arraylenth=DayTasks.Length;
		for(int i=0;i<arraylenth;i++){
			taskid=DayTasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Day",i,DayTasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Day")){
				Arrayinsert("Day",i ,insertIndex) ;
				insertIndex++;
			}
		}
		insertIndex=0;
		arraylenth=AchievementTasks.Length;
		for(int i=0;i<arraylenth;i++){
			taskid=AchievementTasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Achievement",i,Greenhandtasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Achievement")){
				Arrayinsert("Achievement",i ,insertIndex) ;
				insertIndex++;
			}
		}
		// Copies the ordered lists and the claim record into gameData before the single Save.
		for(int i=0;i<AchievementTasks.Length;i++){
			gamedatamange.gameData.AchievementTasks[i]=AchievementTasks[i];
		}
		for(int i=0;i<DayTasks.Length;i++){
			gamedatamange.gameData.DayTasks[i]=DayTasks[i];
		}
		for(int i=0;i<Greenhandtasks.Length;i++){
			gamedatamange.gameData.Greenhandtasks[i]=Greenhandtasks[i];
		}
		for(int i=0;i<finishtasks.Length;i++){
			gamedatamange.gameData.finishtasks[i]=finishtasks[i];
		}
	
		gamedatamange.Save();
	}
	
	/// <summary>
	/// Moves the entry at curpoint to targetpoint and shifts the entries between by one: [4,5,6]
	/// with 0→2 becomes [5,6,4], and 2→0 gives [6,4,5]. Does nothing when the indexes are equal or
	/// targetpoint is past the end.
	/// </summary>
	void Arrayinsert(string type ,int curpoint,int targetpoint){
		
		if(type=="Greenhand"){
			if(targetpoint>=Greenhandtasks.Length||curpoint==targetpoint){return;}

			int taskid=Greenhandtasks[curpoint];
			if(curpoint>targetpoint){
				for(int i=curpoint ;i>targetpoint;i--){
					Greenhandtasks[i]=Greenhandtasks[i-1];
				}
				Greenhandtasks[targetpoint]=taskid;
			}else{
				for(int i=curpoint ;i<targetpoint;i++){
					Greenhandtasks[i]=Greenhandtasks[i+1];
				}
				Greenhandtasks[targetpoint]=taskid;
			}
		}else if(type=="Day"){
			if(targetpoint>=DayTasks.Length||curpoint==targetpoint){return;}
			
			int taskid=DayTasks[curpoint];
			if(curpoint>targetpoint){
				for(int i=curpoint ;i>targetpoint;i--){
					DayTasks[i]=DayTasks[i-1];
				}
				DayTasks[targetpoint]=taskid;
			}else{
				for(int i=curpoint ;i<targetpoint;i++){
					DayTasks[i]=DayTasks[i+1];
				}
				DayTasks[targetpoint]=taskid;
			}
			
		}else if(type=="Achievement"){
			if(targetpoint>=AchievementTasks.Length||curpoint==targetpoint){return;}
			
			int taskid=AchievementTasks[curpoint];
			if(curpoint>targetpoint){
				for(int i=curpoint ;i>targetpoint;i--){
					AchievementTasks[i]=AchievementTasks[i-1];
				}
				AchievementTasks[targetpoint]=taskid;
			}else{
				for(int i=curpoint ;i<targetpoint;i++){
					AchievementTasks[i]=AchievementTasks[i+1];
				}
				AchievementTasks[targetpoint]=taskid;
			}
		}
	}

	/// <summary>
	/// A task id counts as claimed when its entry at id-1 is anything but -1. Ids must be 1–17 to
	/// fit the 17-entry array.
	/// </summary>
	public bool finishtasksContain(int id){
		if(finishtasks[id-1]!=-1){
			return true;
		}
		else {
			return false;
		}

	}
	/// <summary>
	/// Rebuilds and reorders the task lists like TaskInit, with its own achievement rule. Passing
	/// "Taskfinish" and an id first marks that id claimed in both arrays. Other arguments, or none,
	/// only re-sort.
	/// </summary>
	public void TaskSort(params object[] args){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		// (int)args[1] unboxes, so the id must be passed as an int.
		if(args.Length>=2&&(string)args[0]=="Taskfinish"){
			finishtasks[(int)args[1]-1]=1;
			gamedatamange.gameData.finishtasks[(int)args[1]-1]=1;
		}
		
		int datalenth=taskdatas.Count;
		int GreenhandtaskCount=0;
		int DaytaskCount=0;
		int AchievementtaskCount=0;
		
		for(int i=1;i<datalenth;i++){
			if(taskdatas[i].kind==1){
				Greenhandtasks[GreenhandtaskCount]=i;
				GreenhandtaskCount++;
			}else if(taskdatas[i].kind==2){
				DayTasks[DaytaskCount]=i;
				DaytaskCount++;
			}else if(taskdatas[i].kind==3){
				// An achievement is listed while its prerequisite (ForId, or none when -1) is
				// claimed and it is not. The last of a chain (NextId -1) also stays once claimed.
				// Chain 8→9→10 with 8 claimed lists 9; with all three claimed, 10 is listed and
				// sorts to the end.
				if(taskdatas[i].ForId==-1||finishtasksContain(taskdatas[i].ForId)){
					if(!finishtasksContain(i)){
						AchievementTasks[AchievementtaskCount]=i;
						AchievementtaskCount++;
						continue;
					}
				}
				if(taskdatas[i].NextId==-1&&finishtasksContain(i))
				{
					AchievementTasks[AchievementtaskCount]=i;
					AchievementtaskCount++;
				}
			}
		}
		
		int arraylenth=Greenhandtasks.Length;
		int taskid=-1;
		int insertIndex=0;
		for(int i=0;i<arraylenth;i++){
			taskid=Greenhandtasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Greenhand",i,Greenhandtasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Greenhand")){
				Arrayinsert("Greenhand",i ,insertIndex) ;
				insertIndex++;
			}
		}
		
		insertIndex=0;
		arraylenth=DayTasks.Length;
		for(int i=0;i<arraylenth;i++){
			taskid=DayTasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Day",i,DayTasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Day")){
				Arrayinsert("Day",i ,insertIndex) ;
				insertIndex++;
			}
		}
		insertIndex=0;
		arraylenth=AchievementTasks.Length;
		for(int i=0;i<arraylenth;i++){
			taskid=AchievementTasks[i];
			if(finishtasksContain(taskid)){
				Arrayinsert("Achievement",i,Greenhandtasks.Length-1) ;
				i--;
				arraylenth--;
			}else if(TaskFinishJuge(taskid,"Achievement")){
				Arrayinsert("Achievement",i ,insertIndex) ;
				insertIndex++;
			}
		}
		for(int i=0;i<AchievementTasks.Length;i++){
			gamedatamange.gameData.AchievementTasks[i]=AchievementTasks[i];
		}
		for(int i=0;i<DayTasks.Length;i++){
			gamedatamange.gameData.DayTasks[i]=DayTasks[i];
		}
		for(int i=0;i<Greenhandtasks.Length;i++){
			gamedatamange.gameData.Greenhandtasks[i]=Greenhandtasks[i];
		}
		for(int i=0;i<finishtasks.Length;i++){
			gamedatamange.gameData.finishtasks[i]=finishtasks[i];
		}

		gamedatamange.Save();
	}

	/// <summary>
	/// Checks progress toward task id's asknum. Non-Day lists use the lifetime counters by
	/// taskfinishType 1–8, and type 8 needs only one equipcount_20 whatever asknum is. Day lists
	/// use the daily counters and know only types 1–3. Any other type returns false.
	/// </summary>
	bool TaskFinishJuge(int id,string type1){
		int judgeType=taskdatas[id].taskfinishType;
		int asktimes=taskdatas[id].asknum;
		if(type1!="Day"){
			switch(judgeType){
			case 1:
				if(StoryModelcount>=asktimes)
					return true;
				else 
					return false;
			case 2:
				if(UnlimitedModelcount>=asktimes)
					return true;
				else 
					return false;
			case 3:
				if(ChallengeModelCount>=asktimes)
					return true;
				else 
					return false;
			case 4:
				if(equipintensifycount>=asktimes)
					return true;
				else 
					return false;
			case 5:
				if(xingxinghave>=asktimes)
					return true;
				else 
					return false;
			case 6:
				if(monsterkillcount>=asktimes)
					return true;
				else 
					return false;
			case 7:
				if(bosskillcount>=asktimes)
					return true;
				else 
					return false;
			case 8:
				if(equipcount_20>=1)
					return true;
				else 
					return false;
				
			default:
				return false;
			
			}
		}else{
			switch(judgeType){
			case 1:
				if(StoryModelcounttemp>=asktimes)
					return true;
				else 
					return false;
			case 2:
				if(UnlimitedModelcounttemp>=asktimes)
					return true;
				else 
					return false;
			case 3:
				if(ChallengeModelCounttemp>=asktimes)
					return true;
				else 
					return false;
			default:
				return false;
				
			}
		}

	}
	/// <summary>
	/// Each of the three known type strings marks the id claimed through TaskSort; any other string
	/// does nothing.
	/// </summary>
	public void TaskFnishAwardGet(string type,int id)
	{

		if(type=="Greenhandtask")
		{

			TaskSort("Taskfinish",id);
			
		}
		else if(type=="DayTask")
		{
			TaskSort("Taskfinish",id);
		}
		else if(type=="AchievementTask")
		{
			TaskSort("Taskfinish",id);
		}
	}
	/// <summary>
	/// Counts, per list, the tasks that meet their goal but are unclaimed, then re-sorts and stores
	/// the total.
	/// </summary>
	public void TaskFinishAwardCountGet(){
		GreenhandtaskFinishcount=0;
		DayTaskFinishcount=0;
		AchievementFinishcount=0;
		for(int i=0;i<Greenhandtasks.Length;i++){
			if(!finishtasksContain(Greenhandtasks[i])&&TaskFinishJuge(Greenhandtasks[i],"Greenhand"))
			{
				GreenhandtaskFinishcount++;
			}
		}
		for(int i=0;i<DayTasks.Length;i++){
			if((!finishtasksContain(DayTasks[i]))&&TaskFinishJuge(DayTasks[i],"Day"))
			{
				DayTaskFinishcount++;
			}
		}
		for(int i=0;i<AchievementTasks.Length;i++){
			if((!finishtasksContain(AchievementTasks[i]))&&TaskFinishJuge(AchievementTasks[i],"Achievement"))
			{
				AchievementFinishcount++;
			}
		}
		TaskSort();
		CurTaskAwardGetCount=GreenhandtaskFinishcount+DayTaskFinishcount+AchievementFinishcount;
	}

	/// <summary>
	/// Linear search by id that returns 0 when nothing matches, which is also row 0's placeholder
	/// value.
	/// </summary>
	public int GetMonsterHPById(int id){
		for(int i=0;i<monsterdatas.Count;i++){
			if(monsterdatas[i].id==id){
				return monsterdatas[i].HP;
			}
		
		}
		return 0;
	}
	public int GetMonsterHurtById(int id){
		for(int i=0;i<monsterdatas.Count;i++){
			if(monsterdatas[i].id==id){
				return monsterdatas[i].Hurt;
			}
			
		}
		return 0;
	}
	/// <summary>
	/// Inserts thousands commas, with mod the number of digits before the first comma. 1234567 has
	/// mod 1, so commas go before indexes 1 and 4: 1,234,567. With mod 0, as in 123456, commas go
	/// before each nonzero multiple of 3: 123,456.
	/// </summary>
	public  string NumberToString(int num)
	{
		string numstr=num.ToString();
		int mod=numstr.Length%3;
		System.Text.StringBuilder stringbuilder=new System.Text.StringBuilder();
		for(int i=0;i<numstr.Length;i++)
		{
			if((i-mod)%3==0&&mod!=0)
				stringbuilder.Append(",");
			else if(i%3==0&&i!=0&&mod==0)
				stringbuilder.Append(",");
			stringbuilder.Append(numstr[i]);

		}
		return stringbuilder.ToString();
		
	}
	/// <summary>
	/// Pads to three digits: 7 gives 007 and 42 gives 042. Zero, negatives and 1000 or more log and
	/// return null.
	/// </summary>
	public  string LevelNumToString(int level)
	{
		if(level<10&&level>0)
		{
			return "00"+level.ToString();
		}
		else if(level>=10&&level<100)
		{
			return "0"+level.ToString();
		}
		else if(level>=100&&level<1000)
		{
			return level.ToString();
		}
		Debug.Log("等级不合法");
		return null;
		
	}

	/// <summary>
	/// Damage dealt counts 10 per point and distance 60, so 50 and 20 give 500+1200=1700.
	/// </summary>
	public int scoreGet(int hurtout,int traveldistance)
	{
		return hurtout*10+traveldistance*60;
	}


	/// <summary>
	/// Records a sign-in: advances CurDay, stamps the server date as the last sign-in and sets
	/// CheckAwardGet, all saved together.
	/// </summary>
	public void CheckTaskFinish() //Sign-in-task completion
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		CurDay+=1;
		lastyear=CurYear_Net;
		lastmonth=CurMouth_Net;
		lastday=CurDay_Net;
		CheckAwardGet=true;
		gamedatamange.gameData.CurDay=CurDay;
		gamedatamange.gameData.lastyear=lastyear;
		gamedatamange.gameData.lastmonth=lastmonth;
		gamedatamange.gameData.lastday=lastday;
		gamedatamange.gameData.CheckAwardGet=CheckAwardGet;
		gamedatamange.Save();
	}

	/// <summary>
	/// Keeps the best star result for the current track and adds only the gain to xingxinghave: old
	/// 1, new 3 records 3 and adds 2. The clamp to 3 comes after the comparison, so 5 against a
	/// stored 3 passes and adds 0.
	/// </summary>
	public void guangkaireocrd(int num)
	{
		if(guankapassrecord[curtrackid-1]<num)
		{

			GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
			gamedatamange.Load();
			if(guankapassrecord[curtrackid-1]<0)
			{
				guankapassrecord[curtrackid-1]=0;
			}
			if(num>3)
			{
				num=3;
			}
			xingxinghave+=num-guankapassrecord[curtrackid-1];
			guankapassrecord[curtrackid-1]=num;
			gamedatamange.gameData.guankapassrecord[curtrackid-1]=num;
			gamedatamange.gameData.xingxinghave=xingxinghave;
			gamedatamange.Save();
		}
		
	}
	/// <summary>
	/// Unlocks the next track only when the current track is the highest unlocked: curtrackid 5
	/// with curmaxlevel 5 gives 6. Track 32 unlocks nothing, matching the 32-entry record.
	/// </summary>
	public void guankaijiesuo()//Level unlock
	{
		if((this.curmaxlevel<=this.curtrackid)&&this.curtrackid<32)//If the customs in the goal is less than the current passage, the level of the highest, the next level to unlock
		{
			
			GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
			gamedatamange.Load();
			this.curmaxlevel=this.curtrackid+1;
			gamedatamange.gameData.curmaxlevel=this.curtrackid+1;
			gamedatamange.Save();
		}
	}

	/// <summary>
	/// Stores only a strictly higher score; Load and Save run only in that case.
	/// tiaozhanmoshirecord works the same way.
	/// </summary>
	public void wujinmoshirecord(int score)
	{
		if(score>wujinmoshiscore)
		{
			GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
			gamedatamange.Load();
			wujinmoshiscore=score;
			gamedatamange.gameData.wujinmoshiscore=score;
			gamedatamange.Save();
		}
	}
	public void tiaozhanmoshirecord(int score)
	{
		if(score>tiaozhanmoshiscore)
		{
			GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
			gamedatamange.Load();
			tiaozhanmoshiscore=score;
			gamedatamange.gameData.tiaozhanmoshiscore=score;
			gamedatamange.Save();
		}
	}

	
	/// <summary>
	/// Counts one play in both the lifetime and the daily counter. TaskSort is not called here, so
	/// the task order updates on its next run.
	/// </summary>
	public  void StoryModeltiaozhan_Add()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		StoryModelcount++;
		StoryModelcounttemp++;
		gamedatamange.gameData.StoryModelcount++;
		gamedatamange.gameData.StoryModelcounttemp++;
		gamedatamange.Save();
	}
	
	public  void ChallengeModeltiaozhan_Add()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ChallengeModelCount++;
		ChallengeModelCounttemp++;
		
		gamedatamange.gameData.ChallengeModelCount++;
		gamedatamange.gameData.ChallengeModelCounttemp++;
		gamedatamange.Save();
	}
	public  void UnlimitedModeltiaozhan_Add()
	{
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		UnlimitedModelcount++;
		UnlimitedModelcounttemp++;
		gamedatamange.gameData.UnlimitedModelcount++;
		gamedatamange.gameData.UnlimitedModelcounttemp++;
		gamedatamange.Save();
	}

	/// <summary>
	/// Adds num to the kill count in both places with no task re-sort.
	/// </summary>
	public void MonsterKillNumUpdate(int num){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		monsterkillcount+=num;
		gamedatamange.gameData.monsterkillcount+=num;
		gamedatamange.Save();
	}
	public void BossKillNumUpdate(int num){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		bosskillcount+=num;
		gamedatamange.gameData.bosskillcount+=num;
		gamedatamange.Save();
	}

	/// <summary>
	/// Zeroes the daily counters, stamps the server date as the task date, and sets finishtasks for
	/// ids 5, 6 and 7 back to -1 so they read as unclaimed. The fields change before Load and are
	/// written into gameData after it.
	/// </summary>
	public void GuankatiaozhanCountClear_Day(){
		StoryModelcounttemp=0;
		ChallengeModelCounttemp=0;
		UnlimitedModelcounttemp=0;

		lastyerar_task=CurYear_Net;		 //记录时间 用于判断是否过天  重置一些计数
		lastmonth_task=CurMouth_Net;
		lastday_task=CurDay_Net;

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		gamedatamange.gameData.StoryModelcounttemp=0;
		gamedatamange.gameData.ChallengeModelCounttemp=0;
		gamedatamange.gameData.UnlimitedModelcounttemp=0;
		gamedatamange.gameData.lastday_task=lastday_task;
		gamedatamange.gameData.lastmonth_task=lastmonth_task;
		gamedatamange.gameData.lastyerar_task=lastyerar_task;
		finishtasks[4]=-1;//编号 -1 的直接无法被匹配到  不会产生相应功能
		finishtasks[5]=-1;
		finishtasks[6]=-1;
		gamedatamange.gameData.finishtasks[4]=-1;
		gamedatamange.gameData.finishtasks[5]=-1;
		gamedatamange.gameData.finishtasks[6]=-1;
		
		
		gamedatamange.Save();
	}
	/// <summary>
	/// Refills both attempt counts to their caps of 3 and 10 and stamps the server date.
	/// </summary>
	public void taozhancountRecover(){
	

		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		ChallengeModelHave=3;
		UnlimitedModelHave=10;
		gamedatamange.gameData.ChallengeModelHave=3;
		gamedatamange.gameData.UnlimitedModelHave=10;
		
		lastyerar_taozhan=CurYear_Net;		
		lastmonth_taozhan=CurMouth_Net;
		lastday_taozhan=CurDay_Net;
		

		gamedatamange.gameData.lastday_taozhan=lastday_taozhan;
		gamedatamange.gameData.lastmonth_taozhan=lastmonth_taozhan;
		gamedatamange.gameData.lastyerar_taozhan=lastyerar_taozhan;
		gamedatamange.Save();
	}

	/// <summary>
	/// Adds num to attempts of type 1 (ChallengeModelHave) or type 2 (UnlimitedModelHave), then
	/// clamps both to 3 and 10: 2 plus 5 challenge attempts gives 3.
	/// </summary>
	public void taozhancountadd(int type,int num){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(type==1){
			this.ChallengeModelHave+=num;
		}else if(type==2){
			this.UnlimitedModelHave+=num;
		}
		if(this.ChallengeModelHave>3){
			this.ChallengeModelHave=3;
		}
		if(this.UnlimitedModelHave>10){
			this.UnlimitedModelHave=10;
		}
		gamedatamange.gameData.ChallengeModelHave=this.ChallengeModelHave;
		gamedatamange.gameData.UnlimitedModelHave=this.UnlimitedModelHave;
		gamedatamange.Save();
	}

	/// <summary>
	/// Spends one attempt and returns true. At zero, or for an unknown type, returns false without
	/// saving.
	/// </summary>
	public bool taozhancountuse(int type){
		
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		if(type==1){
			if(ChallengeModelHave<=0){
				return false;
			}
			ChallengeModelHave-=1;
			gamedatamange.gameData.ChallengeModelHave=ChallengeModelHave;
			gamedatamange.Save();
			return true;
		}else if(type==2){
			if(UnlimitedModelHave<=0){
				return false;
			}
			UnlimitedModelHave-=1;
			gamedatamange.gameData.UnlimitedModelHave=UnlimitedModelHave;
			gamedatamange.Save();
			return true;
		}
		return false;
	}


	/// <summary>
	/// Cases 1–6 each set one guide flag permanently; other values do nothing.
	/// </summary>
	public void GreenHandOperation(int type){
		
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		switch(type){
		case 1:
			gamedatamange.Load();
			IsGreenHandTishi=true;
			gamedatamange.gameData.IsGreenHandTishi=true;
			gamedatamange.Save();
			break;
		case 2:
			gamedatamange.Load();
			IsGetGreenHandlibao=true;
			gamedatamange.gameData.IsGetGreenHandlibao=true;
			gamedatamange.Save();
			break;
		case 3:
			gamedatamange.Load();
			ISqianghuanFirst=true;
			gamedatamange.gameData.ISqianghuanFirst=true;
			gamedatamange.Save();
			break;
		case 4:
			gamedatamange.Load();
			IsSuipianTishi=true;
			gamedatamange.gameData.IsSuipianTishi=true;
			gamedatamange.Save();
			break;
		case 5:
			gamedatamange.Load();
			IsMonstrKillTishi=true;
			gamedatamange.gameData.IsMonstrKillTishi=true;
			gamedatamange.Save();
			break;
		case 6:
			gamedatamange.Load();
			IsBossKillTishi=true;
			gamedatamange.gameData.IsBossKillTishi=true;
			gamedatamange.Save();
			break;
		}
	}
	public void GameLoginCoutAdd(){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		Logincout+=1;
		gamedatamange.gameData.Logincout+=1;
		gamedatamange.Save();
	}

	/// <summary>
	/// Stores and saves the music choice, and stops or starts audio to match.
	/// </summary>
	public void AudioSet(bool open){
		this.Musichave=open;
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		gamedatamange.gameData.Musichave=open;
		if(!open){
			audiomange.Stop();
		}else{
			audiomange.Play();
		}
		gamedatamange.Save();
	}
	public void AudioPlay(string audioname){
		audiomange.Play(audioname);
	}
	public void AudioPlayLoopStop(){
		audiomange.AudioPlayLoopStop();
	}
	public void AudioStop(){
		audiomange.Stop();
	}
	public void AudioPlayBgm(string bgmname){
		audiomange.BGMPlay(bgmname);
	}
	public void Bgmvolume(float volume){
		audiomange.Bgmvolume(volume);
	}

	public void NotimePlay(){
		audiomange.NotimePlayer();
	}
	public void NotimeStop(){
		audiomange.NoTimeStop();
	}
	/// <summary>
	/// Applies a set bonus only when chaorenid, carid-10 and weaponid-20 are equal; 3, 13 and 23
	/// give set 3, which grants item3temp 1. When the ids do not match, or the set is above 5, the
	/// bonuses are left as they were.
	/// </summary>
	public void SuitAddition()//Add equipment set attribute
	{
		if(chaorenid==carid -10 && chaorenid==weaponid-20){
			if(chaorenid==1){
				ALLAttributeAdd=true;
				GoldAdd=false;
				item3temp=0;
				item4temp=0;
				Freeresurgence=false;
			}else if(chaorenid==2){
				ALLAttributeAdd=false;
				GoldAdd=false;
				item3temp=0;
				item4temp=1;
				Freeresurgence=false;
			}else if(chaorenid==3){
				ALLAttributeAdd=false;
				GoldAdd=false;
				item3temp=1;
				item4temp=0;
				Freeresurgence=false;
			}else if(chaorenid==4){
				ALLAttributeAdd=true;
				GoldAdd=true;
				item3temp=0;
				item4temp=0;
				Freeresurgence=false;
			}else if(chaorenid==5){
				ALLAttributeAdd=false;
				GoldAdd=false;
				item3temp=0;
				item4temp=0;
				Freeresurgence=true;
			}
		}
	}
	/// <summary>
	/// Resets all five bonuses; SuitAddition leaves them unchanged for mismatched ids, so this is
	/// what clears them.
	/// </summary>
	public void SuitCancel()
	{
		ALLAttributeAdd=false;
		GoldAdd=false;
		item3temp=0;
		item4temp=0;
		Freeresurgence=false;
	}

	/// <summary>
	/// Types 1–3 record a purchase; every path, including unknown types, saves.
	/// </summary>
	public void LibaoBuy(int type){
		GameDataMange gamedatamange=transform.gameObject.GetComponent<GameDataMange>();
		gamedatamange.Load();
		switch(type){
		case 1:
			this.libao1Buy=true;
			gamedatamange.gameData.libao1Buy=true;
			gamedatamange.Save();
			break;
		case 2:
			this.libao2buy=true;
			gamedatamange.gameData.libao2buy=true;
			gamedatamange.Save();
			break;
		case 3:
			this.libao3buy=true;
			gamedatamange.gameData.libao3buy=true;
			gamedatamange.Save();
			break;
		default:
			gamedatamange.Save();
			break;
		}
	}

	/// <summary>
	/// Application.persistentDataPath with a trailing slash.
	/// </summary>
	static string GetDataPath(){
		return Application.persistentDataPath + "/";
	}
}
