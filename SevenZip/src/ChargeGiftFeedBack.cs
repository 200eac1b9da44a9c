/*
 * Holds a dictionary from string keys to int counts plus a score.
 */
using System.Collections.Generic;

public class ChargeGiftFeedBack
{
    public Dictionary<string, int> items;

    /// <summary>
    /// 累计积分
    /// </summary>
    public int score;
}
