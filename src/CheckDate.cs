/// <summary>
/// 签到配置表的一行（CheckData 表）。awardtype 1 金币, 2 钻石.
/// </summary>
public class CheckDate
{
	public int days;
	public int award;
	public int awardtype;
}
