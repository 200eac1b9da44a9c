/// <summary>
///  强化界面3个页签的状态值
/// </summary>
public enum EnhanceType
{
	/// <summary>
	/// None is -1, so a zeroed field means Strength, not no tab.
	/// </summary>
	None = -1,
	Strength = 0,
	Wisdom = 1,
	Skill = 2
}
