/// <summary>
/// 武器配置表的一行（WeaponData 表）。
/// </summary>
public class WeaponData
{
	public int id;
	public string iconame;
	public string ico;
	public int Hurt_Base;
	public int HurtAdd;
	public int UPmoney;
	public int UnlockMoney;
	public int moneykind;
}
