/// <summary>
/// 存档记录: every value Player loads in LoadPlayer and saves back. A new record is the first play:
/// empty item slots (id -1), no task lists (-1) and no claimed tasks (-1), so LoadPlayer builds
/// the default items and the task lists; the first character, car and weapon are equipped. Its
/// last sign-in, task and attempt dates are 1 January of year 1, so the first day is a new day.
/// </summary>
public class GameData
{
	public ItemData[] Playeritems_chaoren = EmptyItems();
	public ItemData[] Playeritems_car = EmptyItems();
	public ItemData[] Playeritems_weapon = EmptyItems();

	public int chaorenid = 1;
	public int carid = 11;
	public int weaponid = 21;

	public int gold;
	public int zuanshi;
	public bool Musichave = true;

	public int curmaxlevel = 1;
	public int[] guankapassrecord = new int[32];

	public int item1num;
	public int item2num;
	public int item3num;
	public int item4num;

	public int ChallengeModelCount;
	public int UnlimitedModelcount;
	public int StoryModelcount;
	public int equipintensifycount;
	public int xingxinghave;
	public int monsterkillcount;
	public int bosskillcount;
	public int equipcount_20;

	public int[] finishtasks = Filled(17);
	public int CurTaskAwardGetCount;
	public int[] Greenhandtasks = Filled(4);
	public int[] DayTasks = Filled(3);
	public int[] AchievementTasks = Filled(4);

	public int CurDay;
	public int lastyear = 1;
	public int lastmonth = 1;
	public int lastday = 1;
	public bool CheckAwardGet;

	public int tiaozhanmoshiscore;
	public int wujinmoshiscore;

	public int Logincout;
	public int StoryModelcounttemp;
	public int ChallengeModelCounttemp;
	public int UnlimitedModelcounttemp;
	public int lastyerar_task = 1;
	public int lastmonth_task = 1;
	public int lastday_task = 1;

	public int UnlimitedModelHave;
	public int ChallengeModelHave;
	public int lastyerar_taozhan = 1;
	public int lastmonth_taozhan = 1;
	public int lastday_taozhan = 1;

	public bool libao1Buy;
	public bool libao2buy;
	public bool libao3buy;

	public bool IsGreenHandTishi;
	public bool IsGetGreenHandlibao;
	public bool ISqianghuanFirst;
	public bool IsSuipianTishi;
	public bool IsMonstrKillTishi;
	public bool IsBossKillTishi;

	static ItemData[] EmptyItems()
	{
		ItemData[] items = new ItemData[5];
		for (int i = 0; i < items.Length; i++)
		{
			items[i].id = -1;
		}
		return items;
	}

	static int[] Filled(int size)
	{
		int[] values = new int[size];
		for (int i = 0; i < size; i++)
		{
			values[i] = -1;
		}
		return values;
	}
}
