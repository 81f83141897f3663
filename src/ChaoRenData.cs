/// <summary>
/// 超人配置表的一行（ChaoRenData 表）。
/// </summary>
public class ChaoRenData
{
	/// <summary>
	/// A new record equips the character with id 1, the value GameData.chaorenid starts at.
	/// </summary>
	public int id;
	public string chaorenico;
	public string iconame_game;
	public string skilliconame;
	public int skillhurt_base;
	public int skillhurtAdd;
	public int UPmoney;
	public int UnlockMoney;
	public int moneykind;
	public string iconame;
}
