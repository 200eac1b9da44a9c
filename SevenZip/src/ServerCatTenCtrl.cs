/// <summary>
/// 卜卦一次返回的实体
/// </summary>
public class ServerCatTenCtrl
{
    /// <summary>
    /// Carries the same fields as ServerCatBeckonFeedBack, declared in a different order.
    /// </summary>
    public ServerCatBeckonCtrl beckon;
    public int leftSecond;  // 倒计时
    public int maxCostBeckonCount;
    public int maxNowBeckonCount;
    public int costBeckonCount;
    public int nowBeckonCount;
    public int queryRepeatCount; //占卜次数
}
