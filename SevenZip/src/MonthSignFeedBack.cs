/// <summary>
/// Sign-in reply: the day, reward multiple and month.
/// </summary>
public class MonthSignFeedBack
{
    /// <summary>
    /// 签到的日子
    /// </summary>
    public int day;

    /// <summary>
    /// 奖励倍数
    /// </summary>
    public int multiple;

    public int month;
}
