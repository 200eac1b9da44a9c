/// <summary>
/// Starts at 1; Bind_None is 5 rather than 0, so a default 0 matches no member.
/// </summary>
public enum EnSdkBindStatus
{
	/// <summary>
	/// 只绑定了游客
	/// </summary>
	Bind_Guest = 1,
	/// <summary>
	/// 只绑定了Email
	/// </summary>
	Bind_Email = 2,
	/// <summary>
	/// 绑定了Facebook和Email
	/// </summary>
	Bind_FBandEmail = 3,
	/// <summary>
	/// 只绑定Facebook
	/// </summary>
	Bind_FB = 4,
	/// <summary>
	/// 无绑定
	/// </summary>
	Bind_None = 5,
}
