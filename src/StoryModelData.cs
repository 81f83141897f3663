/// <summary>
/// 剧情模式关卡配置表的一行（StoryModelGuanka 表）。
/// </summary>
public class StoryModelData
{
	public int id;
	public int Starlevel1num;
	public int Starlevel2num;
	public int Starlevel3num;
	public int type;
	public int sceneid;
	public int monster1;
	public int monster2;
	public int boss;
	public float AtkORHud;
	public float MonsterCreateTime;
	public int MonsterNum;
	public int Obstaclenum;
}
