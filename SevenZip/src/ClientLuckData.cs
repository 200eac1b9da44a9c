/*
 * Singleton that loads the luck table, keyed by id, and returns the entry for an id or a fixed
 * default entry.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 运气数据文件
/// </summary>
public class ClientLuckData : ClientDataBase {

    private static ClientLuckData instance;
    private string configKey;
    private Dictionary<string, ClientLuckCtrl> dic;
    private ClientLuckData() { }
    public static ClientLuckData Instance {
        get {
            if (instance == null) {
                instance = new ClientLuckData();
            }
            return instance;
        }
    }

    public override void Init() {
        configKey = "luck_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientLuckCtrl>>(temp.text);
    }

    public ClientLuckCtrl GetLuck(string id) {
        if (dic.ContainsKey(id)) {
            return dic[id];
        } else {
            // An unknown id falls back to the fixed default key, which must exist in the table, or
            // the indexer throws.
            return dic["ya10138"];
        }
    }
}
