/// <summary>
/// 任务配置表的一行（TaskData 表）。kind 1 新手, 2 每日, 3 成就.
/// </summary>
public class TaskData
{
	public int id;
	public int kind;
	public string tasknameico;
	public int asknum;
	public int awardnum;
	public int Awardkind;
	public string recovertime;
	public int ForId;
	public int NextId;
	public int taskfinishType;
	public string taskintroduce;
}
