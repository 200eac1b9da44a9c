/// <summary>
/// ENType 角色动画播放 - 属性层次
/// </summary>
public enum ENType
{
	/// <summary>
	/// ATTACK through TEST are 1 to 5.
	/// </summary>
	NONE = 0,
	ATTACK,
	SKILL,
	COMBO,
	RECYCLE,
	TEST,
}
