using UnityEngine;

/// <summary>
/// One limited-time offer. Start and end times are kept as text and are not parsed here.
/// </summary>
public class ClientOpBuyCtrl 
{
    /// <summary>
    /// 允许购买次数
    /// </summary>
    public int buyTime;
    /// <summary>
    /// 道具id
    /// </summary>
    public string dropId;
    /// <summary>
    /// 置灰日期
    /// </summary>
    public string endTime;
    /// <summary>
    /// 价格
    /// </summary>
    public int price;
    /// <summary>
    /// 促销价
    /// </summary>
    public int promote;
    /// <summary>
    /// 购买开始日期
    /// </summary>
    public string startTime;
    /// <summary>
    /// 充值活动的描述
    /// </summary>
    public string content;
    /// <summary>
    /// 充值活动图标
    /// </summary>
    public string icon;
}
