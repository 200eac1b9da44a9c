/*
 * Plain record of the player's server fields. Gold and gem are kept as encoded strings, with
 * properties that convert them on each read and write.
 */
using System.Collections.Generic;

public class ServerPlayerCtrl
{
    public string avatarId;     //头像
    public string name;
    private string m_gold;
    /// <summary>
    /// Stored as value*17+1 in text: setting 10 stores "171", and reading gives (171-1)/17 = 10.
    /// Multiplying as long avoids overflow for any int. Reading before any set throws because
    /// m_gold is still null.
    /// </summary>
    public int gold
    {
        get
        {
            return (int)((long.Parse(m_gold) - 1) / 17);
        }
        set
        {
            m_gold = (value * 17L + 1).ToString();
        }
    }
    /// <summary>
    /// Same encoding as gold, for example 3 is stored as "52". Here the multiply and the parse are
    /// done in int, and reading before any set throws on the null string.
    /// </summary>
    private string m_gem;
    public int gem
    {
        get
        {
            return (int.Parse(m_gem) - 1) / 17;
        }
        set
        {
            m_gem = (value * 17 + 1).ToString();
        }
    }
    public int level;
    public int exp;
    public int vipLevel;
    public int trp;//训练点数
    public int stamina;
    public int[] stv;   //精力最大值
    public int sp;
    public int arenaTime;//竞技场次数
    public int gender;
    public int spRecoverTime;
    public int staminaRecoverTime;
    public int roleType;
    public int trainerIdx;
    public int vipCharge;//vip经验

    public string playerId;
    public int equipment_strength_cooldown;
    public int equipment_strength_tired;
    public int recoverTime;
    public VipCtrl vip;
    public int fatigue_last_time;//体力,玩家疲劳度 大于服务器时间该值则按照stamina_recover_time确认玩家体力
    public int sp_last_recover_before;//体力恢复时间
    public Dictionary<string, bool> arena_award;
    public int charm;
    public int tuhao;
    public int avatar;
    public int crystal;
    public int trainHaltCount;
    public int prevRoleType;
}
/// <summary>
/// Per-player VIP level, charge, and per-period purchase and reset counters.
/// </summary>
public class VipCtrl
{
    public int vip_last_update_time;
    public int level;
    public int charge;
    public int buy_stamina_count;
    public int buy_sp_count;
    public int buy_arena_times;
    public int buy_dungeon_reset_count;
    public int buy_arena_protect_times;	//竞技场保护次数
    public int reset_infection_pretige_score_times;//重置瘟疫地牢活动的声望积分次数
}
