using UnityEngine;

/// <summary>
/// The task screen: the beginner, daily and achievement lists in Player's order, each slot with
/// the task, its progress and its award. A done task's Btn_Get claims the award once.
/// </summary>
public class MainUI_TaskPanel : MonoBehaviour {

	[SerializeField]
	private MainUI_biaotiBtnClick biaoti;
	[SerializeField]
	private MainUI_MenuBtnClick menubtnclick;	//主界面任务按钮的数字
	[SerializeField]
	private TweenScale TS;

	//三个任务列表的格子, 与Player.Greenhandtasks, DayTasks, AchievementTasks一一对应
	[SerializeField]
	private GameObject[] Greenhanditems;
	[SerializeField]
	private GameObject[] Dayitems;
	[SerializeField]
	private GameObject[] Achievementitems;

	private Player player;

	void Awake()
	{
		player = Player.GetInstance();
		BtnInit(Greenhanditems, "Greenhandtask");
		BtnInit(Dayitems, "DayTask");
		BtnInit(Achievementitems, "AchievementTask");
	}

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		biaoti.curpanelname = "TaskPanel";
		// The close callback is cleared so the opening tween does not hide the panel again.
		TS.onFinished.Clear();
		TS.Play(true);
		Init();
	}

	public void hide()
	{
		TS.SetOnFinished(new EventDelegate.Callback(Hidepanel));
		TS.Play(false);
	}

	void Hidepanel()
	{
		NGUITools.SetActive(gameObject, false);
		//回到首页
		biaoti.curpanelname = "Panel_Menu";
	}

	void Init()
	{
		ItemInit(Greenhanditems, "Greenhandtask");
		ItemInit(Dayitems, "DayTask");
		ItemInit(Achievementitems, "AchievementTask");
	}

	void BtnInit(GameObject[] items, string type)
	{
		for (int i = 0; i < items.Length; i++)
		{
			int point = i;
			UIEventListener.Get(items[i].transform.Find("Btn_Get").gameObject).onClick = (go) => { AwardGet(type, point); };
		}
	}

	void ItemInit(GameObject[] items, string type)
	{
		int[] tasks = TaskList(type);
		for (int i = 0; i < items.Length; i++)
		{
			TaskData data = player.taskdatas[tasks[i]];
			Transform item = items[i].transform;
			item.Find("name").GetComponent<UISprite>().spriteName = data.tasknameico;
			item.Find("introduce").GetComponent<UILabel>().text = data.taskintroduce;
			// Progress stops at the goal: 5 story runs of 3 show 3/3.
			int progress = TaskProgress(tasks[i], type);
			if (progress > data.asknum)
			{
				progress = data.asknum;
			}
			item.Find("progress").GetComponent<UILabel>().text = progress + "/" + data.asknum;
			if (data.Awardkind == 1)
			{
				item.Find("awardkind").GetComponent<UISprite>().spriteName = "jinbibit";
			}
			else if (data.Awardkind == 2)
			{
				item.Find("awardkind").GetComponent<UISprite>().spriteName = "zhuanshibit";
			}
			item.Find("awardnum").GetComponent<UILabel>().text = "+" + data.awardnum;
			// Claimed: the mask. Done and not claimed: the claim button.
			bool claimed = player.finishtasksContain(tasks[i]);
			NGUITools.SetActive(item.Find("mask").gameObject, claimed);
			NGUITools.SetActive(item.Find("Btn_Get").gameObject, !claimed && progress >= data.asknum);
		}
	}

	/// <summary>
	/// point is the slot; the list is read again here, since a claim reorders it.
	/// </summary>
	void AwardGet(string type, int point)
	{
		int id = TaskList(type)[point];
		TaskData data = player.taskdatas[id];
		// A claimed task, or one not done yet, pays nothing.
		if (player.finishtasksContain(id) || TaskProgress(id, type) < data.asknum)
		{
			return;
		}
		// Awardkind 1 is gold, 2 gems, paid through the title bar as the sign-in does.
		if (data.Awardkind == 1)
		{
			biaoti.goldUpdate(data.awardnum, true);
		}
		else if (data.Awardkind == 2)
		{
			biaoti.zuanshiupdate(data.awardnum, true);
		}
		player.TaskFnishAwardGet(type, id);
		Player.GetInstance().AudioPlay("zhuangbeiqianghua");
		Init();
		// The task badge on the menu counts one claim fewer.
		menubtnclick.Init();
	}

	int[] TaskList(string type)
	{
		if (type == "Greenhandtask")
		{
			return player.Greenhandtasks;
		}
		else if (type == "DayTask")
		{
			return player.DayTasks;
		}
		return player.AchievementTasks;
	}

	/// <summary>
	/// The counter a task's taskfinishType reads, as Player's completion rule reads it: daily
	/// tasks count today's runs (kinds 1-3 only), the others the totals.
	/// </summary>
	int TaskProgress(int id, string type)
	{
		int judgeType = player.taskdatas[id].taskfinishType;
		if (type == "DayTask")
		{
			switch (judgeType)
			{
				case 1:
					return player.StoryModelcounttemp;
				case 2:
					return player.UnlimitedModelcounttemp;
				case 3:
					return player.ChallengeModelCounttemp;
				default:
					return 0;
			}
		}
		switch (judgeType)
		{
			case 1:
				return player.StoryModelcount;
			case 2:
				return player.UnlimitedModelcount;
			case 3:
				return player.ChallengeModelCount;
			case 4:
				return player.equipintensifycount;
			case 5:
				return player.xingxinghave;
			case 6:
				return player.monsterkillcount;
			case 7:
				return player.bosskillcount;
			case 8:
				return player.equipcount_20;
			default:
				return 0;
		}
	}
}
