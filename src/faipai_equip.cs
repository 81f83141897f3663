/// <summary>
/// 翻牌装备表的一行（fanpai-zhuangbei 表）。
/// </summary>
public class faipai_equip
{
	public int id;
	public string nameico;
	public string ico;
	public float awardper;
	public int zhuanshi;
}
