/// <summary>
/// 飞机配置表的一行（CarData 表）。
/// </summary>
public class CarData
{
	/// <summary>
	/// A new record equips the car whose id is 11 (GameData.carid).
	/// </summary>
	public int id;
	public string ico;
	public int HP_Base;
	public int HPAdd;
	public int UPmoney;
	public int UnlockMoney;
	public int moneykind;
	public string iconame;
}
