/// <summary>
/// Stores previous and current cumulative cost with a creation time string, and derives a position
/// in the shared costData table from prevCost.
/// </summary>
public class AwardCostFeedBack
{
    /// <summary>
    /// 获取的累计消费
    /// </summary>
    public int prevCost;

    /// <summary>
    /// 当前的累计消费
    /// </summary>
    public int heapCost;

    public string createTime;

    /// <summary>
    /// 下标从1开始，到unit.Max_Value
    /// </summary>
    public int nowIndex
    {
        get
        {
            if (prevCost == 0)
                return 0;
            // Scans ServerActivities.Instance.costData and the first matching level wins: with
            // levels 10,50,100, prevCost 50 returns 2, while 100 or any unmatched value returns
            // int.MaxValue.
            for (int i = 0; i < ServerActivities.Instance.costData.Length; i++)
            {
                if (ServerActivities.Instance.costData[i].level == prevCost)
                {
                    if (i == ServerActivities.Instance.costData.Length - 1)
                        return int.MaxValue;
                    else 
                        return i+1;
                }
            }
            return int.MaxValue;
        }
    }
}
