/*
 * Loads the medal attribute, medal and medal loot tables, and resolves medal data from medal ids
 * or chip ids. Init registers the singleton and sets the three keys. LoadConfig calls the base
 * first, then loads each table in order, checking it with GameTools.MD5Right. A failed check shows
 * a confirm dialog, calls InitCallBack and stops, so later tables stay unloaded. Chip ids are
 * split on '_' into a medal id and a chip number.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientMedalData : ClientDataBase
{
    string configAttributeKey;
    string configMedalKey;
    string configLootKey;
    private static ClientMedalData instance;
    public Dictionary<string, ClientMedalAttribute> attributeDatas;
    public Dictionary<string, ClientMedalCtrl> medalDatas;
    public ClientLootCtrl[] lootDatas;
    private ClientMedalData() { }
    public static ClientMedalData Instance
    {
        get
        {
            if (instance == null) instance = new ClientMedalData();
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configAttributeKey = "medal_attr_md5";
        configMedalKey = "medal_md5";
        configLootKey = "medal_loot_md5";
    }

    public override void LoadConfig()
    {
        base.LoadConfig();
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configAttributeKey);
        if (!GameTools.MD5Right(configAttributeKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        attributeDatas = JsonUtil.DeserializeObject<Dictionary<string, ClientMedalAttribute>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configMedalKey);
        if (!GameTools.MD5Right(configMedalKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        medalDatas = JsonUtil.DeserializeObject<Dictionary<string, ClientMedalCtrl>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configLootKey);
        if (!GameTools.MD5Right(configLootKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        lootDatas = JsonUtil.DeserializeObject<ClientLootCtrl[]>(asset.text);
    }

    public ClientMedalCtrl GetMedalCtrlById(string id)
    {
        // An unknown id gives null here, unlike GetMedalCtrl, which throws.
        if (medalDatas.ContainsKey(id))
        {
            return medalDatas[id];
        }
        return null;
    }

    /// <summary>
    /// 根据碎片id获取奖牌的信息
    /// </summary>
    public ClientMedalCtrl GetMedalCtrl(string chipId)
    {
        // Takes the text before the first '_' as the medal id. The direct index throws
        // KeyNotFoundException when that medal is absent.
        string medalId = chipId.Split('_')[0];
        return medalDatas[medalId];
    }

    //根据奖牌碎片ID拿奖牌碎片Icon图片
    public string GetMedalChipIcon(string chipId)
    {
        string medalId = chipId.Split('_')[0];
        // The chip number is 1-based but the icon suffix is 0-based, so chip id "abc_3" yields
        // "icabc_2". An id without '_' throws IndexOutOfRangeException.
        int chipIndex = int.Parse(chipId.Split('_')[1]);
        return "ic" + medalId + "_" + (chipIndex - 1);
    }
}
