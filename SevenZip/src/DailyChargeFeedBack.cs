/// <summary>
/// Login-day counts for the daily charge reward.
/// </summary>
public class DailyChargeFeedBack
{
    /// <summary>
    /// 上次领取的累计天数
    /// </summary>
    public int prevDay;
    /// <summary>
    /// 当前天数
    /// </summary>
    public int heapDay;
    /// <summary>
    /// 今日是否已经充值过了
    /// </summary>
    public int isRecharge;
}
