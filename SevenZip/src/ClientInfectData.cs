/*
 * Singleton that loads the infect mode's six tables from the asset bundle and serves lookups over
 * them. Init stores the six keys and registers the instance with InitData. LoadConfig then loads
 * energy prices, monsters, prestige exchange rewards, prestige reset prices, merit awards and
 * quality data in that order, checking each one with GameTools.MD5Right before parsing it. A
 * failed check shows a confirm dialog, calls InitCallBack and stops, so the tables after that
 * point keep whatever they held before. Monster, exchange and quality lists are reshaped into
 * dictionaries keyed by monster id, level group and quality.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 感染玩法数据
/// </summary>
public class ClientInfectData : ClientDataBase {

    private static ClientInfectData instance;
    /// <summary>
    /// 品质
    /// </summary>
    string configKey_Nature;
    /// <summary>
    /// 购买体力的价格
    /// </summary>
    string configKey_energy_cost;
    /// <summary>
    /// 地图怪物数据
    /// </summary>
    string configKey_Monster;
    /// <summary>
    /// 声望兑换数据
    /// </summary>
    string configKey_Prestige_Exchange;
    /// <summary>
    /// 声望重置消耗
    /// </summary>
    string configKey_Prestige_Reset_Price;
    /// <summary>
    /// 功勋奖励数据
    /// </summary>
    string configKey_Merit_Award;
    /// <summary>
    /// 购买体力魔石价格数据
    /// </summary>
    List<int> data_Energy_cost;
    /// <summary>
    /// 声望重置购买价格数据
    /// </summary>
    List<int> data_Reset_Price;
    /// <summary>
    /// 怪物数据<怪物id,怪物数据>
    /// </summary>
    Dictionary<string, ClientInfectMonsterCtrl> data_Monster;
    /// <summary>
    /// 声望兑换数据<等级大段,兑换数据>
    /// </summary>
    Dictionary<InfectGroupType, List<ClientInfectPrestigeExchangeCtrl>> data_PrestigeExchange;
    /// <summary>
    /// 功勋奖励数据
    /// </summary>
    List<ClientInfectMeritAwardCtrl> data_MeritAward;
    /// <summary>
    /// 品质数据
    /// </summary>
    Dictionary<InfectQualityType, ClientInfectNatureCtrl> data_Nature;

    private ClientInfectData() { }
    public static ClientInfectData Instance {
        get {
            if (instance == null) {
                instance = new ClientInfectData();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        //购买体力的魔石价格数据
        TextAsset temp = InitData.Instance.bundle.Load(configKey_energy_cost) as TextAsset;
        if (GameTools.MD5Right(configKey_energy_cost, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // The list index is the position that GetBuyEnergyCount reads.
        data_Energy_cost = JsonUtil.DeserializeObject<List<int>>(temp.text);
        //怪兽数据
        temp = InitData.Instance.bundle.Load(configKey_Monster) as TextAsset;
        if (GameTools.MD5Right(configKey_Monster, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        var monsterData_temp = JsonUtil.DeserializeObject<List<ClientInfectMonsterCtrl>>(temp.text);
        this.data_Monster = new Dictionary<string, ClientInfectMonsterCtrl>();
        int count = monsterData_temp.Count;
        for (int i = 0; i < count; i++) {
            // The list is re-keyed by monsterId. Dictionary.Add throws on a repeated monsterId,
            // which would end LoadConfig before the later tables load.
            this.data_Monster.Add(monsterData_temp[i].monsterId, monsterData_temp[i]);
        }
        //声望兑换奖励数据
        temp = InitData.Instance.bundle.Load(this.configKey_Prestige_Exchange) as TextAsset;
        if (GameTools.MD5Right(this.configKey_Prestige_Exchange, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        var prestigeExchangeData_temp = JsonUtil.DeserializeObject<List<ClientInfectPrestigeExchangeCtrl>>(temp.text);
        count = prestigeExchangeData_temp.Count;
        this.data_PrestigeExchange = new Dictionary<InfectGroupType, List<ClientInfectPrestigeExchangeCtrl>>();
        // All four groups are created up front, so a group with no entries in the file still
        // returns an empty list from GetLevelGroupRewardInfo.
        this.data_PrestigeExchange.Add(InfectGroupType.Group39, new List<ClientInfectPrestigeExchangeCtrl>());
        this.data_PrestigeExchange.Add(InfectGroupType.Group59, new List<ClientInfectPrestigeExchangeCtrl>());
        this.data_PrestigeExchange.Add(InfectGroupType.Group79, new List<ClientInfectPrestigeExchangeCtrl>());
        this.data_PrestigeExchange.Add(InfectGroupType.Group100, new List<ClientInfectPrestigeExchangeCtrl>());
        for (int i = 0; i < count; i++) {
            // Each entry's level, cast to InfectGroupType, must be one of the four groups, or the
            // indexer throws. Within a group, entries keep file order, and that order is the index
            // GetLevelRewardFroIndex uses.
            this.data_PrestigeExchange[(InfectGroupType)prestigeExchangeData_temp[i].level].Add(prestigeExchangeData_temp[i]);
        }
        //声望重置价格数据
        temp = InitData.Instance.bundle.Load(this.configKey_Prestige_Reset_Price) as TextAsset;
        if (GameTools.MD5Right(this.configKey_Prestige_Reset_Price, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // The list is indexed by how many resets have been made, as GetRestPrestigeUseGemsCount
        // reads it.
        this.data_Reset_Price = JsonUtil.DeserializeObject<List<int>>(temp.text);
        //功勋奖励数据
        temp = InitData.Instance.bundle.Load(this.configKey_Merit_Award) as TextAsset;
        if (GameTools.MD5Right(this.configKey_Merit_Award, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // File order matters here: GetMearitAward reads by 1-based position, and
        // GetNextGroupMeritAwardCount scans forward from an index.
        this.data_MeritAward = JsonUtil.DeserializeObject<List<ClientInfectMeritAwardCtrl>>(temp.text);
        //品质数据
        temp = InitData.Instance.bundle.Load(this.configKey_Nature) as TextAsset;
        if (GameTools.MD5Right(this.configKey_Nature, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        var natureData_temp = JsonUtil.DeserializeObject<List<ClientInfectNatureCtrl>>(temp.text);
        this.data_Nature = new Dictionary<InfectQualityType, ClientInfectNatureCtrl>();
        count = natureData_temp.Count;
        for (int i = 0; i < count; i++) {
            // Keyed by quality cast to InfectQualityType; Add throws if two rows share a quality.
            this.data_Nature.Add((InfectQualityType)natureData_temp[i].quality, natureData_temp[i]);
        }
    }

    /// <summary>
    /// Must run before LoadConfig, which reads every key set here.
    /// </summary>
    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey_Nature = "infect_attr_md5";
        this.configKey_energy_cost = "infect_energy_cost_md5";
        this.configKey_Monster = "infect_monster_md5";
        this.configKey_Prestige_Exchange = "prestige_exchange_md5";
        this.configKey_Prestige_Reset_Price = "prestige_reset_price_md5";
        this.configKey_Merit_Award = "merit_award_md5";
    }

    /// <summary>
    /// 获取品质基础数据(星数,随机时间,播放速度)
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ClientInfectNatureCtrl GetInfectNature(InfectQualityType type) {
        if (data_Nature.ContainsKey(type)) {
            return data_Nature[type];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// 获取怪兽配置数据
    /// </summary>
    /// <param name="monsterId"></param>
    /// <returns></returns>
    public ClientInfectMonsterCtrl GetInfectMonster(string monsterId) {
        if (data_Monster.ContainsKey(monsterId)) {
            return data_Monster[monsterId];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// 获取等级大段奖励
    /// </summary>
    /// <param name="type">等级大段</param>
    /// <returns></returns>
    public List<ClientInfectPrestigeExchangeCtrl> GetLevelGroupRewardInfo(InfectGroupType type) {
        if (this.data_PrestigeExchange.ContainsKey(type)) {
            return this.data_PrestigeExchange[type];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// 获取指定index的1级奖励的组信息
    /// </summary>
    /// <param name="type">等级大段</param>
    /// <param name="index">等级大段中等级索引(0-10)</param>
    public ClientInfectPrestigeExchangeCtrl GetLevelRewardFroIndex(InfectGroupType type, int index) {
        if (this.data_PrestigeExchange.ContainsKey(type)) {
            // An index past the end gives null: in a group with 11 entries, index 10 returns the
            // last entry and index 11 returns null.
            if (this.data_PrestigeExchange[type].Count > index) {
                return this.data_PrestigeExchange[type][index];
            }
            else {
                return null;
            }
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// 获取重置声望的魔石价格
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public int GetRestPrestigeUseGemsCount(int count) {
        // With prices [10, 20, 50], a count of 1 returns 20, and any count from 3 upward returns
        // 0.
        if (count < data_Reset_Price.Count) {
            return data_Reset_Price[count];
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// 获取等级不超过指定值的功勋奖励数量
    /// </summary>
    /// <param name="group"></param>
    /// <returns></returns>
    public int GetGroupMeritAwardCount(int group) {
        int count = 0;
        // Counts rows regardless of their order: with levels [1, 1, 2, 3] and a group of 2, the
        // result is 3.
        foreach (var item in data_MeritAward) {
            if (item.level <= group) {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// 获取奖励列表中从索引起与其同等级的奖励数量
    /// </summary>
    /// <param name="index">索引</param>
    public int GetNextGroupMeritAwardCount(int index) {
        if (index >= data_MeritAward.Count) {
            return 0;
        }
        int level = data_MeritAward[index].level;
        int resultCount = 0;

        // Counts every later row with the same level, not only the adjacent ones. With levels [1,
        // 1, 2, 2, 1] and index 0, rows 0, 1 and 4 match, giving 3.
        for (int i = index; i < data_MeritAward.Count; i++) {
            if (data_MeritAward[i].level == level) {
                resultCount += 1;
            }
        }
        return resultCount;
    }

    /// <summary>
    /// 获取功勋奖励
    /// </summary>
    /// <param name="index">部队的功勋等级</param>
    /// <returns></returns>
    public ClientInfectMeritAwardCtrl GetMearitAward(int index) {
        // Converts the 1-based merit level to a list index, so level 1 reads row 0; level 0 or a
        // level past the end gives null.
        index -= 1;
        if (index >= 0 && index < data_MeritAward.Count) {
            return data_MeritAward[index];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// 获取购买体力的魔石价格
    /// </summary>
    public int GetBuyEnergyCount(int index) {
        // With prices [5, 10], index 1 returns 10 and index 2 returns -1.
        if (index < this.data_Energy_cost.Count) {
            return this.data_Energy_cost[index];
        }
        else 
            return -1;
    }
}

public class ClientInfectNatureCtrl {
    public int appendFromRange;
    public int appendToRange;
    public int escapeSeconds;
    public int lastBeatRate;
    public int quality;
    public string name;
}

public class ClientInfectMonsterCtrl {
    //最后一击的声望奖励
    public int lastBeatPrestige;
    //普通一击的声望奖励
    public int normalBeatPrestige;
    //怪物自带等级
    public int level;
    //怪物品质
    public int quality;
    //播放速度
    public int speed;
    //怪物满血的总声望值
    public int totalPrestige;
    //怪物Id
    public string monsterId;
    //召唤怪物后  掉落id
    public string zhaohuanDropId;
}

public class ClientInfectPrestigeExchangeCtrl {
    public int level;
    public int prestigeValue;
    public string dropId;
}

public class ClientInfectMeritAwardCtrl {
    public int level;
    public int merit;
    public int maxPurchase;
    public string dropId;
}
