/// <summary>
/// 招财等级客户端表
/// </summary>
public class ClientLuckyBeckonCtrl
{
    /// <summary>
    /// 绑定金额
    /// </summary>
    public int applyBlessGold;
    /// <summary>
    /// 每小时的金额
    /// </summary>
    public int baseGold;
    /// <summary>
    /// 创建时候给的金额
    /// </summary>
    public int createBlessGold;
}
