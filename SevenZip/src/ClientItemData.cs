/*
 * Singleton that loads the item table, keyed by item id, and returns the entry for an id.
 * AddJplbItem can later add display-only entries built from OpJplbData into the same dictionary,
 * so it must run after a successful LoadConfig.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具数据
/// </summary>
public class ClientItemData : ClientDataBase {

    private string configKey;
    private static ClientItemData instance;
    public Dictionary<string, ClientItemCtrl> datas;
    private ClientItemData() { }
    public static ClientItemData Instance {
        get {
            if (instance == null) {
                instance = new ClientItemData();
            }
            return instance;
        }
    }

    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "item_md5";
    }

    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // Each LoadConfig call replaces datas, which drops any entries AddJplbItem added earlier.
        datas = JsonUtil.DeserializeObject<Dictionary<string, ClientItemCtrl>>(temp.text);
    }

    public ClientItemCtrl GetClientItemCtrl(string id) {
        if (datas.ContainsKey(id)) {
            return datas[id];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// Builds an entry for each OpJplbData, using info as both name and description, and files it
    /// under dropId as a string.
    /// </summary>
    public void AddJplbItem(OpJplbData[] jplbs) {
        foreach (var jplb in jplbs) {
            ClientItemCtrl temp = new ClientItemCtrl();
            temp.name = jplb.info;
            temp.icon = jplb.icon;
            temp.desc = jplb.info;
            // An id already present keeps its existing entry, so a loaded item is never
            // overwritten and a repeated dropId in the array is added only once.
            if (!datas.ContainsKey(jplb.dropId.ToString())) {
                datas.Add(jplb.dropId.ToString(), temp);
            }
        }
    }
}

public class ClientItemCtrl {
    public string desc;
    public string icon;
    public int level_required_max;
    public int level_required_min;
    public string model;
    public string name;
    public int stack;
    /// <summary>
    /// 物品开放使用的等级上限
    /// </summary>
    public int maxLevel;
    /// <summary>
    /// 物品开放使用的等级下限
    /// </summary>
    public int minLevel;
    /// <summary>
    /// 拥有数量的上限
    /// </summary>
    public int maxNum;
    /// <summary>
    /// 使用物品打开的商店功能Key,和传递正确的值
    /// yb: 押宝
    /// tp:探险
    /// draw:魔石商店
    /// tjcgj:特殊宠物商店(装备、宠物、古树的珠子)
    /// jlwxj：竞灵商店
    /// </summary>
    public Dictionary<string, string[]> fun;
}
