/// <summary>
/// Skill 前端动画播放顺序标记KEY
/// </summary>

public enum ENKey
{
	/// <summary>
	/// NONE at 0 is the default; ELE through COMBO are 1 to 3.
	/// </summary>
	NONE = 0,
	ELE,	//ELEMENT	元素
	SKILL,	//技能
	COMBO,	//连击
}
