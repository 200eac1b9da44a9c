/*
 * Loads two monster tables with the same row type: the general one into dic and the tower one into
 * towerDic. Init sets both keys and registers the singleton. LoadConfig checks each asset with
 * GameTools.MD5Right; on failure it shows a confirm dialog, calls InitCallBack and returns, so a
 * failed first check leaves both tables unloaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientMonsterData : ClientDataBase
{
    string configKey;
    string monsterTowerKey;
    private static ClientMonsterData instance;
    public Dictionary<string, ClientMonsterCtrl> dic;
    public Dictionary<string, ClientMonsterCtrl> towerDic;
    private ClientMonsterData() { }
    public static ClientMonsterData Instance
    {
        get
        {
            if (instance == null) instance = new ClientMonsterData();
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientMonsterCtrl>>(asset.text);

        // The tower table is read only after the general table has passed its check.
        asset = (TextAsset)InitData.Instance.bundle.Load(monsterTowerKey);
        if (!GameTools.MD5Right(monsterTowerKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        towerDic = JsonUtil.DeserializeObject<Dictionary<string, ClientMonsterCtrl>>(asset.text);
    }

    public override void Init()
    {
        configKey = "monster_md5";
        monsterTowerKey = "monster_tower_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public ClientMonsterCtrl GetClientMonsterCtrl(string id)
    {
        // Searches only dic, not towerDic, and returns null for an unknown id instead of throwing.
        if (dic.ContainsKey(id))
        {
            return dic[id];
        }
        return null;
    }
}
