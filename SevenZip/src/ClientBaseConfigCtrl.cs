/*
 * Holds the general game configuration deserialized from JSON: prices, cooldowns, level thresholds
 * and probability tables for many features. Field initializers give default values for bag sizes,
 * training counts, guild costs, chat limits and a few item ids. Its helper methods answer unlock
 * checks by comparing a player level with per-index threshold arrays, split the meal time strings
 * into parts, and look up potential points and slot gem costs. Every lookup indexes an array
 * directly, so an index outside the configured array throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientBaseConfigCtrl {
    public Price training_price1;//单次训练的价格
    public Price training_price2;
    public Price training_price3;
    public Price luckycat_critical_item_fresh_price;
    public int luckycat_open_level;
    public int luckycat_cooldown_max;
    public int luckycat_bless_cycle_day;
    public int luckycat_beckon_count_base;
    public int luckycat_beckon_gem_base;
    public int luckycat_beckon_count_reset_time;
    public int luckycat_beckon_gem_delta;
    public Price luckycat_beckon_reset_price;
    public int luckycat_feed_other_exp;
    public int luckycat_feed_other_count_max;
    public int luckycat_feed_other_required_level;
    public int luckycat_feed_other_cooldown;
    public int luckycat_feed_self_exp;
    public int luckycat_feed_self_count_max;
    public int luckycat_feed_self_required_level;
    public int luckycat_feed_self_cooldown;
    public Price luckycat_feed_critical_award;
    public int luckycat_fatigue_max;
    public int luckycat_cooldown_base;
    public int luckycat_max_level;
    public int[] luckycat_critical_point_probability;
    public int[] luckycat_level_critical_itme;
    public int garcha_10_cooldown;
    public int garcha_100_cooldown;
    public int garcha_10000_cooldown;
    /// <summary>
    /// Upper bound on NORMAL gacha draws, compared against the player's count in
    /// ClientBaseConfig.GetGachaState.
    /// </summary>
    public int garcha_10_times;
    public int garcha_100_times;
    public int garcha_10000_times;
    public Price garcha_10_price;//单次10抽取的价格
    public Price garcha_100_price;
    public Price garcha_10000_price;
    public int pet_star_1_price_param1;
    public int pet_star_1_price_param2;
    public int pet_star_2_price_param1;
    public int pet_star_2_price_param2;
    public int pet_star_3_price_param1;
    public int pet_star_3_price_param2;
    public int pet_star_4_price_param1;
    public int pet_star_4_price_param2;
    public int pet_star_5_price_param1;
    public int pet_star_5_price_param2;
    public int pet_levelup_gold_cost;
    public int pet_max_level;
    public int[] pet_star_base_exp;
    public int[] pet_level_limit;
    public int educate_duration;
    public int[] educate_auto_open_level;
    public int[] educate_open_gem;
    /// <summary>
    /// Player level needed per training slot, indexed by slot in ClientBaseConfig.IfCanOpen.
    /// </summary>
    public int[] educate_open_level;
    public int equipment_strength_fix_probablity_level;
    public int equipment_strength_extra_gem_price;
    public int equipment_strength_fix_probablity;
    public int equipment_strength_cooldown_base;
    public int equipment_max_level;
    public int equipment_strength_cooldown_cumulate_max;
    /// <summary>
    /// Player level needed per stone slot; GetStoneOpenIndexs checks indexes 0 to 5, so it needs at
    /// least six entries.
    /// </summary>
    public int[] stone_slot_level;
    /// <summary>
    /// Fields from here through chatTime carry initializer values rather than starting at zero.
    /// </summary>
    public int card_bag_max_count = 50;
    public int skill_bag_max_count = 50;
    public int equipment_bag_max_count = 50;
    public int stone_bag_max_count = 50;
    public int item_bag_max_count = 200;
    public int petTrain_4_Count1 = 50;
    public int petTrain_4_Count2 = 65;
    public int petTrain_4_Count3 = 80;
    public int petTrain_4_Count4 = 100;
    public int petTrain_3_Count1 = 5;
    public int petTrain_3_Count2 = 10;
    public int petTrain_3_Count3 = 15;
    public int petTrain_3_Count4 = 20;
    public int guildGem = 500;
    public int guildBlessGem = 60;
    public int guildShopGem = 20;
    public int guildRefBossGem = 100;
    public int chatLevel = 11;
    public int chatTime = 10;
    public int user_max_level;
    public int statmina_recove_interval;
    public int message_expiry_period;
    public int blacklist_expiry_period;
    public int fatigue_reset_time;
    public int yell_expiry_period;
    /// <summary>
    /// Player level needed per team slot, read by BeTeamOpen.
    /// </summary>
    public int[] team_member_open_level;
    public string user_pk_scene;
    public int formula_pAttack;
    public int formula_mAttack;
    public int formula_hp;
    public Price pet_reborn_price;
    public int arena_loot_gold_probability;
    public int arena_loot_pet_probability;
    public int arena_loot_skill_probability;
    public int arena_medium_price;
    public string arena_dedium_id;
    public int player_near_by_raidus;
    public int player_near_by_count;
    public string arena_medium_id;
    /// <summary>
    /// Each entry is a colon-separated time string with at least three parts, as GetMealTime
    /// expects, and each of the two arrays needs at least two entries.
    /// </summary>
    public string[] meal_time1;
    public string[] meal_time2;
    public int meal_point;
    public int arena_level;
    public int arena_times;
    public CopterProbability[] tower_enhance_probability;
    public int tower_enhance_interval_floor;
    public int tower_award_interval_floor;
    public int equipment_strength_fatigue_max;
    public int tower_ladder_size;
    public int potential_diamond_cost;
    public int tower_no_markup_ladder_position;
    public int tower_times;
    /// <summary>
    /// Points per star for each quality, indexed by quality value minus one in GetPotentialPoint.
    /// </summary>
    public int[] get_point_when_level_up;
    /// <summary>
    /// Player level needed per skill slot, read by BeTeamSkillOpen.
    /// </summary>
    public int[] skill_slot_level;
    public int dungeon_medal_probablity;
    public int medal_levelup_cooldown;
    public float equipment_degradation_price_rate;
    public float equipment_strength_cooldown_reset_price_N;
    public int sp_recover_interval;
    public int statmina_recover_interval;
    public int medal_grab_sp_cost;
    public int arena_sp_cost;
    public int scene_player_count;
    public int luckycat_roll_bless_price;
    public string[] slot_machine_open_time;
    public int skill_levelup_gold_cost;
    public int[] skill_star_base_exp;
    public int[] skill_level_limit;
    public int dungeon_vip0_sweep_star;
    public float dungeon_reset_benefit;
    public RankAward[] arena_rank_award;
    public int potential_gem_price;
    public string potential_item;
    public GachaSkillPrice[] garcha_skill_price;
    public GachaSkillPrice garcha_skill_10_price;
    public int invite_open_duration;
    public Infection[] infection_quality;
    public string[] pet_born_candidate;
    public string[] explore_times_recover_period;
    public int explore_critical_probability;
    public int explore_max_times;
    public int explore_times_on_levelup;
    public int explore_friend_count;
    public int explore_extra_times_probability;
    public float[] explore_gold_and_exp_revision;
    public int[] explore_critical_price;
    public int explore_critical_probability_growth;
    public int explore_critical_income_rate;
    public int infection_point_cost;
    public int infection_point_recover_interval;
    public int infection_point_max;
    public int infection_ladder_max_size;
    public int infection_explore_probability;
    public int infection_dungeon_probability;
    public int explore_friend_probability;
    public string[] open8Award;
    public int[] specFieldCosts;
    public int explore_max_count;
    public int[] potential_star_arg;
    public int train_eight_cost_gems;
    public Dictionary<string, int> train_fast;
    public int slotopennum;
    public int maxslotnum;
    public int tempVal;
    public bool alwaysMiku;
    public int change_role_type_gems;
    /// <summary>
    /// Gem cost per slot; its length is the maximum slot count reported by GetSlotMaxCount.
    /// </summary>
    public int[] slot;
    public string dakongshi = "it_baoshi_dakong";
    public string zhufushi = "it_baoshi_zhufu";
    public string littleHammer = "it_chuizi";

    /// <summary>
    /// A slot is open when its threshold is at or below the player level; with thresholds [1, 10,
    /// 20] and level 10, slots 0 and 1 are open and slot 2 is not.
    /// </summary>
    public bool BeTeamOpen(int teamIndex, int playerLevel)
    {
        if (team_member_open_level[teamIndex] <= playerLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same at-or-below comparison as BeTeamOpen, against skill_slot_level.
    /// </summary>
    public bool BeTeamSkillOpen(int skillIndex, int playerLevel)
    {
        if (skill_slot_level[skillIndex] <= playerLevel)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same at-or-below comparison, against stone_slot_level.
    /// </summary>
    public bool BeTeamStoneOpen(int stoneIndex, int playerLevel)
    {
        if (stone_slot_level[stoneIndex] <= playerLevel)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 1-based numbers of stone slots that the current player level unlocks and that are
    /// still empty on the given team, checking slots 0 to 5. With stone_slot_level [1, 5, 10, 15,
    /// 20, 25], level 6 and slot 0 filled, the result is [2]. A null team yields an empty list.
    /// </summary>
    public List<int> GetStoneOpenIndexs(int teamIndex)
    {
        List<int> temp = new List<int>();
        GameTeamCtrl gtc = GameTeam.Instance.teams[teamIndex];
        for (int i = 0; i < 6; i++)
        {
            if (BeTeamStoneOpen(i, GamePlayer.Instance.data.playerLevel))
            {
                if (gtc != null && gtc.stones[i] == null)
                {
                    temp.Add(i + 1);
                }
            }
        }

        return temp;
    }

    public string[] GetMealTime()
    {
        // Flattens four time strings into twelve parts in fixed order, three each from
        // meal_time1[0], meal_time1[1], meal_time2[0] and meal_time2[1]; "11:30:00" contributes
        // "11", "30", "00". A string with fewer than three parts throws.
        string[] temp = new string[12];
        string ram0 = meal_time1[0];
        string[] ramarr0 = ram0.Split(':');
        temp[0] = ramarr0[0];
        temp[1] = ramarr0[1];
        temp[2] = ramarr0[2];

        string ram1 = meal_time1[1];
        string[] ramarr1 = ram1.Split(':');
        temp[3] = ramarr1[0];
        temp[4] = ramarr1[1];
        temp[5] = ramarr1[2];

        string ram2 = meal_time2[0];
        string[] ramarr2 = ram2.Split(':');
        temp[6] = ramarr2[0];
        temp[7] = ramarr2[1];
        temp[8] = ramarr2[2];

        string ram3 = meal_time2[1];
        string[] ramarr3 = ram3.Split(':');
        temp[9] = ramarr3[0];
        temp[10] = ramarr3[1];
        temp[11] = ramarr3[2];

        return temp;
    }

    public int GetPotentialPoint(QuType qu, int star)
    {
        // Quality values start at 1, so the table is indexed by quality minus one and the entry is
        // scaled by star; a table value of 3 at star 4 gives 12.
        return get_point_when_level_up[(int)qu - 1] * star;
    }

    public int GetSlotGem(int index)
    {

        // Index is zero-based and must be below GetSlotMaxCount.
        return slot[index];
    }

    public int GetSlotMaxCount()
    {
        return slot.Length;
    }
	
}
