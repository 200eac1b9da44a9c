/// <summary>
/// ENProperty 属性层动画属性
/// 用于元素属性判断包含关系
/// </summary>

public enum ENProperty
{
	/// <summary>
	/// Normal through Psychic are 1 to 6.
	/// </summary>
	NONE = 0,
	Normal,
	Nature,	
	Flame,	
	Water,	
	Posion,
	Psychic	
}
