/// <summary>
/// 播放器动画类型
/// </summary>
public enum ENLv
{
	/// <summary>
	/// Key is 1.
	/// </summary>
	NONE = 0,
	Key,
}
