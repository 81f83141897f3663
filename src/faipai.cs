/// <summary>
/// 翻牌奖励表的一行（fanpai 表）。
/// </summary>
public class faipai
{
	public int type;
	public int awardtype;
	public int awardnum;
	public float awardper;
}
