/*
 * Tracks one capture field's limits and counts, and derives how many captures remain from them.
 */
using UnityEngine;

public class ServerCaptrueFieldCtrl
{
    //关卡id
    public string fieldId;
    //关卡名称
    public string name;
    //最大可猎捕次数
    public int maxCount;
    //已猎捕次数
    public int playCount;
    //已购买次数
    public int buyCount;
    //开放等级
    public int openLevel;

    /// <summary>
    /// This is maxCount minus playCount; buyCount is not added. For example, 5 max and 2 played
    /// gives 3, and more plays than max gives a negative value.
    /// </summary>
    public int residueCount
    {
        get
        {
            return maxCount - playCount;
        }
    }
}
