/// <summary>
/// 剧情类型
/// </summary>
public enum DramaOpenType
{
	/// <summary>
	/// 进入前
	/// </summary>
	ENTERTASK = 0,
	/// <summary>
	/// 退出后
	/// </summary>
	LEAVETASK,
	/// <summary>
	/// 点击场景中图标
	/// </summary>
	CLICKICON
}
