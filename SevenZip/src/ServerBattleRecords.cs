/*
 * Plain data shapes that ServerBattle fills from server JSON and login records: elite and event
 * battle-end rewards, per-level daily counts and best stars, and the raw per-level records that
 * ServerBattle.InitData turns into those maps.
 */
using System;
using System.Collections.Generic;
///<summary>
///战斗结束以后返回的数据
///</summary>
public class ServerEliteBattleFeedBack
{
    public int gold;
    public int level;
    public int exp;
    public List<DropCtrl> drop;
}
public class ServerBattleBase
{
    public Dictionary<string,string> last_dungeon;
    public Dictionary<string, Dictionary<string, ServerBattleDailyInfo>> daily_recored;
    public Dictionary<string, Dictionary<string, ServerBattleNormalInfo>> normal_recored;
    public int fatigue;
}
/// <summary>
/// 普通关卡的数据结构
/// </summary>
public class ServerBattleNormalInfo
{
    public Boolean finish;
    /// <summary>
    /// Best star; ServerBattle only ever raises it.
    /// </summary>
    public int star;
}

/// <summary>
/// 战斗每日信息
/// </summary>
public class ServerBattleDailyInfo
{
    /// <summary>
    /// 已战斗次数
    /// </summary>
    public int count;

	public int buyCount;

    public bool vip_reset;
}
public class LoginBattle 
{
   public bool drop;
   public string monsterId;
}
public class ServerBattleNormalRecord 
{
    public int playCount;
    public int buyCount;
    public int star;
    /// <summary>
    /// InitData uses this as the inner key of both progress maps.
    /// </summary>
    public string fieldId;
}
