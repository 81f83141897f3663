/// <summary>
/// 玩家拥有的一件物品（超人、飞机或武器）。Player copies it by value and writes it back after a change.
/// </summary>
public struct ItemData
{
	public int id;
	public int level;
	public bool unlock;
	public string type;
}
