/// <summary>
/// 怪物配置表的一行（MonsterData 表）。
/// </summary>
public class MonsterData
{
	public int id;
	public string monstername;
	public int HP;
	public int Hurt;
}
