/*
 * Loads the guild boss table, keyed to monster id, name, quality, gold, contribution and drop id,
 * from an MD5-checked asset. Init sets the key and registers the singleton in clientDataList, so
 * it has to run before LoadConfig. A failed check shows a confirm dialog, calls InitCallBack and
 * leaves dic unassigned.
 */
using System.Collections.Generic;

public class ClientUnionBossData : ClientDataBase
{
    private string configKey;
    private static ClientUnionBossData instance;
    public Dictionary<string, ClientUnionBossCtrl> dic;

    private ClientUnionBossData()
    {
    }

    public static ClientUnionBossData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientUnionBossData();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        UnityEngine.TextAsset configAsset = (UnityEngine.TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, configAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientUnionBossCtrl>>(configAsset.text);
    }

    public override void Init()
    {
        configKey = "guild_boss_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}

public class ClientUnionBossCtrl
{
    public string monsterId;
    public string name;
    public int quality;
    public int gold;
    public int contribution;
    public string dropId;
}
