/*
 * Declares plain field-holding types for timed activities: config records sharing id, start and
 * end time strings, level, drop id and an info string, and per-activity state such as item
 * dictionaries and counters. Logic sits only in computed properties of three types.
 * AwardChargeFeedBack.nowIndex turns prevCharge into a position by scanning the shared
 * ServerActivities.Instance.chargeData table, OpLuckyData parses its comma-separated info string
 * on each property read, and BonusFeedBack.haveGetToday maps the integer isRecharge to a bool.
 */
using System;
using System.Collections.Generic;

public class AwardChargeFeedBack
{
    /// <summary>
    /// 获取的累计充值
    /// </summary>
    public int prevCharge;

    /// <summary>
    /// 当前的累计充值
    /// </summary>
    public int heapCharge;

    public string createTime;

    /// <summary>
    /// 下标从1开始，到unit.Max_Value
    /// </summary>
    public int nowIndex
    {
        get
        {
            // Zero returns before the table is touched, so a zero prevCharge reads 0 even when
            // chargeData is not loaded.
            if (prevCharge == 0)
                return 0;
            // Scans ServerActivities.Instance.chargeData and the first entry whose level equals
            // prevCharge wins, returning its 0-based index plus one; with levels 100,500,1000 a
            // prevCharge of 500 gives 2. Matching the last entry (1000) or matching nothing (say
            // 300) both give int.MaxValue. chargeData must be set before a nonzero read, since its
            // Length is read directly.
            for (int i = 0; i < ServerActivities.Instance.chargeData.Length; i++)
            {
                if (ServerActivities.Instance.chargeData[i].level == prevCharge)
                {
                    if (i == ServerActivities.Instance.chargeData.Length - 1)
                        return int.MaxValue;
                    else
                        return i+1;
                }
            }
            return int.MaxValue;
        }
    }
}
/// <summary>
/// ServerOpBuyFeedBack and ServerOpDownloadFeedBack declare identical fields, dropId and buyCount.
/// </summary>
public class ServerOpBuyFeedBack
{
    public string dropId;

    public int buyCount;
}
public class ServerOpDownloadFeedBack
{
    public string dropId;

    public int buyCount;
}
public class OpStoneCombineQBean
{
    public Dictionary<string, string> items;
}
public class OpDailyCostQBean
{
    public int count;

    public Dictionary<string, string> items;
}
public class OpLimitedGroupbuyQBean
{
    public int count;

    public Dictionary<string, string> items;
}
public class OpActivity
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
/// <summary>
/// Value type: a default instance has a null info, and each property below then throws on Split.
/// </summary>
public struct OpLuckyData
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;

    /// <summary>
    /// 免费次数
    /// </summary>
    public int FreeTime
    {
        get
        {
            // info is read as at least three comma-separated integers by position; with info
            // "3,50,10" FreeTime is 3, GemCost 50 and PointGet 10. Each property splits the string
            // again on every read, and a missing part throws IndexOutOfRangeException while a
            // non-numeric part throws FormatException.
            string[] s = info.Split(new char[1] { ',' });
            return int.Parse(s[0]);
        }
    }
    /// <summary>
    /// 付费钻石
    /// </summary>
    public int GemCost
    {
        get
        {
            string[] s = info.Split(new char[1] { ',' });
            return int.Parse(s[1]);
        }
    }
    /// <summary>
    /// 获得的积分
    /// </summary>
    public int PointGet
    {
        get
        {
            string[] s = info.Split(new char[1] { ',' });
            return int.Parse(s[2]);
        }
    }
}
public class BonusFeedBack
{
    /// <summary>
    /// 累计登陆天数
    /// </summary>
    public int heapDay;

    public int isRecharge;
    /// <summary>
    /// 今天是否已经有返利奖励
    /// </summary>
    public bool haveGetToday
    {
        get
        {
            // Only the exact value 1 maps to true; 0, 2 or a negative value all read as false.
            if (isRecharge == 1)
                return true;
            else
                return false;
        }
    }
}
public class LuckyFeedBack
{
    public int heapScore;
    public int remainFree;
}
public class LuckyAwardFeedBack
{
    /// <summary>
    /// 领取的奖励得掉落id
    /// </summary>
    public string flag;
    /// <summary>
    /// 0成功,1 积分不足 (领取奖励)
    /// </summary>
    public int status;
}
public class OpJplbData
{
    /// <summary>
    /// 书匣的id
    /// </summary>
    public int id;
    /// <summary>
    /// 数量
    /// </summary>
    public int count;
    /// <summary>
    /// 掉落id
    /// </summary>
    public string dropId;
    public string icon;
    public string info;
}
/// <summary>
/// 鉴定装备返回的bean
/// </summary>
public class ServerEquipmentIdentifyFeedBack
{
    public int type ;
    public int value ;
    public int level;
    public int exp;
    public int gold;
}
/// <summary>
/// OpDoubleConfigs, like OpPotConfigs and OpDownloadConfigs, types id as int, while the other
/// config classes here keep it a string.
/// </summary>
public class OpDoubleConfigs
{
    public int id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
/// <summary>
/// Both fields are strings here, whereas BonusFeedBack and OpFirstBackBean hold heapDay or
/// isRecharge as int.
/// </summary>
public class OpDoubleBean
{
    public string heapDay;
    public string isRecharge;
}
public class OpPotConfigs
{
    public int id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
/// <summary>
/// remainFree is a string in this type but an int in LuckyFeedBack.
/// </summary>
public class OpPotQBean
{
    public int score;
    public string ids;
    public string idx;
    public string remainFree;
    public Dictionary<string, int> items;
}
public class OpSingleBackConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpSingleBackBean
{
}
public class OpFirstBackConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpFirstBackBean
{
    public int data;
    public int isRecharge;
}
public class OpSkillFreshConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpMysteryShopConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpMysteryShopBean
{
}
public class OpStoneGoldConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpStoneGoldQBean
{
    public int count;
    public Dictionary<string, string> items;
}
public class OpEquipmentStrengthConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpEquipmentStrengthQBean
{
    public Dictionary<string, string> items;
}
public class OpSkillQBean
{
    public int count;

    public Dictionary<string, string> items;
}

public class OpPetEvolveConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpPetEvolveQBean
{
    public Dictionary<string, string> items;
}
public class OpPetAdvanceConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpPetAdvanceQBean
{
    public Dictionary<string, string> items;
}
public class OpDownloadConfigs
{
    public int id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
public class OpDownloadBean
{
    public Dictionary<string, int> items;
}
public class OpLotteryConfigs
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}
