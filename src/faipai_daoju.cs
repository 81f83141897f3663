/// <summary>
/// 翻牌道具表的一行（fanpai-daoju 表）。
/// </summary>
public class faipai_daoju
{
	public int id;
	public float awardper;
	public string ico;
}
