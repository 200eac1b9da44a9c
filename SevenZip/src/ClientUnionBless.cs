/*
 * Loads the guild bless table, keyed to code, quality and drop id, from an MD5-checked asset. Init
 * sets the key and registers the singleton in clientDataList, so it has to run before LoadConfig.
 * A failed check shows a confirm dialog, calls InitCallBack and leaves dic unassigned.
 */
using System.Collections.Generic;

public class ClientUnionBlessData : ClientDataBase
{
    private string configKey;
    private static ClientUnionBlessData instance;
    public Dictionary<string, ClientUnionBlessCtrl> dic;

    private ClientUnionBlessData()
    {
    }

    public static ClientUnionBlessData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientUnionBlessData();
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
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientUnionBlessCtrl>>(configAsset.text);
    }

    public override void Init()
    {
        configKey = "guild_bless_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}

public class ClientUnionBlessCtrl
{
    public int code;
    public int quality;
    public string dropId;
}
