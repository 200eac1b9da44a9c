/*
 * Singleton that loads the equipment tables from the asset bundle and answers lookups on them.
 * Init stores the four asset keys and registers the instance in InitData.Instance.clientDataList,
 * and LoadConfig must run after it because it loads by those keys. LoadConfig checks the main
 * table with GameTools.MD5Right, parses it into dic, builds dic_Handbook from dic, and then parses
 * the upgrade, experience and refine tables. If the check fails, it shows a confirm dialog, calls
 * InitCallBack and returns, so every table keeps whatever it held before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 回忆星符数据
/// </summary>
public class ClientEquipment : ClientDataBase {

    private string configKey;
    private string identifyConfigKey;
    private string refineConfigKey;
    private string refineNeedExpConfigKey;

    private static ClientEquipment instance;
    public Dictionary<string, ClientEquipmentCtrl> dic;
    public Dictionary<EquipmentPositionType, List<string>> dic_Handbook;//图鉴数据.Key:部位类型.Value:道具ID
    public Dictionary<string, int> dic_RefineNeedExp;//装备当前等级升到下级所需经验
    public Dictionary<string, Dictionary<string, IdentifyMessage>> dic_IdentifyMessage;//装备升级信息<星符品质,<当前等级,数据>>
    public Dictionary<string, Dictionary<string, RefineMessage>> dic_RefineMessage;//装备精炼信息<品质,<消耗道具数量,数据>>

    /// <summary>
    /// The constructor is private, so the instance can only come from the Instance getter, which
    /// creates it on first access.
    /// </summary>
    private ClientEquipment() { }
    public static ClientEquipment Instance {
        get {
            if (instance == null) {
                instance = new ClientEquipment();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        TextAsset loadTextAsset = InitData.Instance.bundle.Load(this.configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, loadTextAsset.text) == false) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // Keys of the main table are equipment ids, and they are the ids that GetEquipCtrl and the
        // handbook lists use.
        this.dic = JsonUtil.DeserializeObject<Dictionary<string, ClientEquipmentCtrl>>(loadTextAsset.text);
        // This call must follow the assignment of dic, because InitHandbookData enumerates dic and
        // reads each entry's position and quality.
        InitHandbookData();//初始化图鉴
        loadTextAsset = InitData.Instance.bundle.Load(this.identifyConfigKey) as TextAsset;
        this.dic_IdentifyMessage = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, IdentifyMessage>>>(loadTextAsset.text);
        UnityEngine.Debug.Log(loadTextAsset.text);
        loadTextAsset = InitData.Instance.bundle.Load(this.refineNeedExpConfigKey) as TextAsset;
        UnityEngine.Debug.Log(loadTextAsset.text);
        this.dic_RefineNeedExp = JsonUtil.DeserializeObject<Dictionary<string, int>>(loadTextAsset.text);
        loadTextAsset = InitData.Instance.bundle.Load(this.refineConfigKey) as TextAsset;
        UnityEngine.Debug.Log(loadTextAsset.text);
        this.dic_RefineMessage = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, RefineMessage>>>(loadTextAsset.text);
    }

    public override void Init() {
        configKey = "equipment_md5";
        identifyConfigKey = "equip_property_md5";
        refineConfigKey = "equip_refine_material_md5";
        refineNeedExpConfigKey = "equip_property_level_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    /// <summary>
    /// An unknown id is logged as an error and yields null, so callers must check the result before
    /// using it.
    /// </summary>
    public ClientEquipmentCtrl GetEquipCtrl(string id) {
        if (this.dic.ContainsKey(id)) {
            return this.dic[id];
        }
        else {
            UnityEngine.Debug.LogError("装备Id不存在 " + id);
            return null;
        }
    }

    /// <summary>
    /// 按部位归类道具数据
    /// </summary>
    public void InitHandbookData() {
        dic_Handbook = new Dictionary<EquipmentPositionType, List<string>>();

        foreach (var id in dic.Keys) {
            // The integer position is cast straight to the enum, so a value with no named member
            // still forms its own group under that raw number.
            var type = (EquipmentPositionType)dic[id].position;
            if (!dic_Handbook.ContainsKey(type)) {
                dic_Handbook.Add(type, new List<string>());
            }
            dic_Handbook[type].Add(id);
        }
        //排序
        foreach (var data in dic_Handbook) {
            // After grouping, each part's id list is ordered by CompareEquipByQuality, so a
            // handbook page lists its highest quality items first.
            data.Value.Sort(new Comparison<string>(CompareEquipByQuality));
        }
    }

    /// <summary>
    /// Orders null ids after all others and non-null ids by descending quality; both ids must be
    /// keys of dic, or the lookup throws.
    /// </summary>
    int CompareEquipByQuality(string str1, string str2) {
        if (str1 == null) {
            if (str2 == null) {
                return 0;
            }
            else {
                return 1;
            }
        }
        else {
            if (str2 == null) {
                return -1;
            }
            else {
                // The operands are swapped on purpose: with qualities 5 for str1 and 3 for str2,
                // 3.CompareTo(5) is negative, so str1 sorts first. Equal qualities give 0, and
                // List.Sort is not stable, so the order of equal-quality items is not fixed.
                int ret = dic[str2].quality.CompareTo(dic[str1].quality);
                return ret;
            }
        }
    }
}

public class ClientEquipmentCtrl {
    public int levelReq;
    public int baseValue;
    public int growthValue;
    public int chipNum;
    public int quality;
    public string eqid;
    public string desc;
    public int type;
    public int price;
    public string nature;
    public string icon;
    public string name;
    public int position;
    public string almanacId;//图鉴id
    public int stack;

    public string ChipNum {
        get {
            // Pads to two digits for display: 7 gives "07", while 12 gives "12".
            if (chipNum < 10) {
                return "0" + chipNum;
            }
            else {
                return chipNum.ToString();
            }
        }
    }
}

public class IdentifyMessage {
    public int gold;
    public int itemCount;
    public string itemId;
    public int maximum;
    public int type;
}
public class RefineMessage {
    public int exp;
    public int gold;
}
