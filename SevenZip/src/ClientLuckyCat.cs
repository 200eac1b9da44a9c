/*
 * Holds the lucky-cat configuration tables and answers price and reward queries from them. Init
 * registers the singleton in InitData's client data list and sets the five bundle keys. LoadConfig
 * later reads each key from InitData's bundle and deserializes its text, so Init must run first.
 * Bless and beckon rows are looked up by string key and return null when absent. The MiaoMiao gold
 * and gem-cost arrays are indexed directly, by player level and by the used count held in
 * GameLuckyCat.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientLuckyCat : ClientDataBase
{
    string configKey;
    string configBeckonKey;
    string configLuckyCatWealthKey;
    string configMiaoMiaoGetGoldKey;
    string configMiaoMiaoCostGemKey;
    Dictionary<string, ClientLuckyBlessCtrl> datas;
    Dictionary<string, ClientLuckyBeckonCtrl> beckonDatas;

    public Dictionary<string, int[]> wealthDatas;
    /// <summary>
    /// 妙妙 下标0 代表1级 
    /// </summary>
    public int[] levelCanGetGoldCountDatas;

    public int[] gemToGoldCostGemCountDatas;

    private static ClientLuckyCat instance;
    private ClientLuckyCat() { }
    /// <summary>
    /// Created on first access; the constructor is private, so callers always go through this
    /// property.
    /// </summary>
    public static ClientLuckyCat Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientLuckyCat();
            }
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        InitData.Instance.clientDataList.Add(this);

        configKey = "luckycat_bless_md5";
        configBeckonKey = "luckycat_income_md5";
        configLuckyCatWealthKey = "luckycat_wealth_md5";
        configMiaoMiaoGetGoldKey = "fortune_level_md5";
        configMiaoMiaoCostGemKey = "fortune_cost_md5";
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        datas = JsonUtil.DeserializeObject<Dictionary<string, ClientLuckyBlessCtrl>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configBeckonKey);
        beckonDatas = JsonUtil.DeserializeObject<Dictionary<string, ClientLuckyBeckonCtrl>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configLuckyCatWealthKey);
        wealthDatas = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configMiaoMiaoGetGoldKey);
        levelCanGetGoldCountDatas = JsonUtil.DeserializeObject<int[]>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configMiaoMiaoCostGemKey);
        gemToGoldCostGemCountDatas = JsonUtil.DeserializeObject<int[]>(asset.text);
    }

    /// <summary>
    /// 获取贵人信息根据id
    /// </summary>
    public ClientLuckyBlessCtrl GetBlessCtrl(string id)
    {
        if (datas.ContainsKey(id))
        {
            return datas[id];
        }
        return null;
    }

    public ClientLuckyBeckonCtrl GetBeckonCtrl(int level)
    {
        // Beckon rows are keyed by the level's decimal string, so level 3 reads key "3".
        if (beckonDatas.ContainsKey(level.ToString()))
        {
            return beckonDatas[level.ToString()];
        }
        return null;
    }

    public int GetMiaoMiaoCanGetCoinCount()
    {
        // Level 1 reads index 0. A level of 0, or one past the array's end, throws
        // IndexOutOfRangeException.
        return levelCanGetGoldCountDatas[GamePlayer.Instance.data.playerLevel - 1];
    }

    /// <summary>
    /// 妙妙招财 今天是不是还有免费的
    /// </summary>
    public bool GetMiaoMiaoIfCanFreeZhaoCai()
    {
        int price = GetMiaoMiaoZhaoCaiPrice();
        // Any table entry of zero or less counts as free.
        if (price <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 妙妙招财价格
    /// </summary>
    public int GetMiaoMiaoZhaoCaiPrice()
    {
        int hasUseCount = GameLuckyCat.Instance.hasMiaoMiaoCount;
        // The cost table is indexed by how many times the feature has already been used: after two
        // uses, the next price is entry 2.
        int price = gemToGoldCostGemCountDatas[hasUseCount];
        return price;
    }

    public int GetMiaoMiaoMultiZhaoCaiPrice(int count)
    {
        int hasUseCount = GameLuckyCat.Instance.hasMiaoMiaoCount;
        int allCost = 0;
        for (int i = 0; i < count; i++)
        {
            // Sums consecutive entries starting at the used count. With 1 use and count 3, this
            // adds entries 1, 2 and 3; a count of 0 gives 0.
            allCost += gemToGoldCostGemCountDatas[hasUseCount + i];
        }
        return allCost;
    }
}
