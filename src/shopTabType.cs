/// <summary>
/// The shop's pages as LiBaoCenter.ShowShoppanel takes them: 1 gems, 2 gold.
/// </summary>
public static class shopTabType {
	public const int diamond = 1;
	public const int gold = 2;
}
