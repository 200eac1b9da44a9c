/// <summary>
/// 抽取卡片的类型
/// </summary>
public enum GachaType
{
	/// <summary>
	/// A gap after TEN at 4; SKILLONE and SKILLTEN are 14 and 15.
	/// </summary>
	NORMAL = 1,
	GOOD = 2,
	GREAT = 3,
	TEN = 4,
	
	SKILLONE = 14,
	SKILLTEN = 15,
}
