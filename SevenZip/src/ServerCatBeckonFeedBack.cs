/// <summary>
/// Wraps one ServerCatBeckonCtrl with current and maximum beckon counters, a countdown in
/// leftSecond and a repeat count.
/// </summary>
public class ServerCatBeckonFeedBack
{
    public ServerCatBeckonCtrl beckon;
    public int nowBeckonCount;
    public int costBeckonCount;
    public int maxNowBeckonCount;
    public int maxCostBeckonCount;
    public int leftSecond;  // 倒计时
    public int queryRepeatCount; //占卜次数
}
