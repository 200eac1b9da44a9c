/*
 * Loads dialog scripts: a JSON map from dialog id to an array of lines, each naming the speaking
 * NPC and its text. Init registers the instance in InitData's list and sets the asset key.
 * LoadConfig, run after it, checks the text with GameTools.MD5Right before deserializing, and
 * GetDialogById returns the array for an id or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对话数据内容相关
/// </summary>
public class ClientDialogData : ClientDataBase {
    private string configKey;
    private static ClientDialogData instance;
    private Dictionary<string, ClientDialogCtrl[]> datas;
    


    private ClientDialogData() {

    }

    public static ClientDialogData Instance {
        get {
            if (instance == null) {
                instance = new ClientDialogData();
            }
            return instance;
        }
    }

    /// <summary>
    /// 加载本地的配置，获取对应的内容
    /// </summary>
    public override void LoadConfig() {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // On a failed check the player gets an error prompt, InitCallBack makes the confirm click
        // bump the saved config version and quit, and datas is left unassigned.
        if (!GameTools.MD5Right(configKey, textAsset.text)) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<Dictionary<string, ClientDialogCtrl[]>>(textAsset.text);
    }


    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "dialog_md5";
    }

    /// <summary>
    /// Returns the shared array itself, so changes made by a caller show up in later lookups.
    /// </summary>
    public ClientDialogCtrl[] GetDialogById(string id) {
        if (datas.ContainsKey(id)) {
            return datas[id];
        }
        return null;
    }
}
/// <summary>
/// 一段对话的内容
/// </summary>
[Serializable]//一定要加序列化
public class ClientDialogCtrl {
    public string info;//对话的内容
    public string npcId;//npc的id
    public string npcName;//npc的 名字
}
