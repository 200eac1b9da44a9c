/// <summary>
/// 背包 布局 类型
/// </summary>
public enum BagType
{
	/// <summary>
	/// Numbering starts at 1, so a default 0 matches no member.
	/// </summary>
	card = 1,
	skill = 2,
	equip = 3,
	item = 4,
}
