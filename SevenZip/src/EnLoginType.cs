/// <summary>
/// GuestLogin is fixed at 0 and the rest follow in order, so RegistPlay is 6. Reordering would
/// change stored or sent values.
/// </summary>
public enum EnLoginType
{
    /// <summary>
    /// 游客登录
    /// </summary>
    GuestLogin = 0,
    /// <summary>
    /// FB自动登录
    /// </summary>
    FackbookAutoLogin,
    /// <summary>
    /// FB登录
    /// </summary>
    FacebookLogin,
    /// <summary>
    /// FB登出
    /// </summary>
    FacebookLogout,
    /// <summary>
    /// 通用邮箱登录
    /// </summary>
    EmailLogin,
    /// <summary>
    /// 通用邮箱注册
    /// </summary>
    Regist,
    /// <summary>
    /// SDK帐号注册
    /// </summary>
    RegistPlay
}
