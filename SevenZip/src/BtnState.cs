/// <summary>
/// Button state
/// 
/// active，正常状态
/// inactive，当使用但当前不可用状态
/// hide,没有被使用的状态
/// </summary>
public enum BtnState
{
	/// <summary>
	/// Lower-case members as named; values are 0, 1, 2 in declaration order.
	/// </summary>
	active,
	
	inactive,
	
	hide,
}
