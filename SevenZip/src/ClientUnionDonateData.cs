/*
 * Loads the guild donate table, keyed to a cost type, cost, experience and contribution, from an
 * MD5-checked asset. Init sets the key and registers the singleton in clientDataList, so it has to
 * run before LoadConfig. A failed check shows a confirm dialog, calls InitCallBack and leaves dic
 * unassigned.
 */
using System.Collections.Generic;

public class ClientUnionDonateData : ClientDataBase
{
    private string configKey;
    private static ClientUnionDonateData instance;
    public Dictionary<string, ClientUnionDonateCtrl> dic;

    private ClientUnionDonateData()
    {
    }

    public static ClientUnionDonateData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientUnionDonateData();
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
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientUnionDonateCtrl>>(configAsset.text);
    }

    public override void Init()
    {
        configKey = "guild_donate_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}

public class ClientUnionDonateCtrl
{
    public int costType;
    public int cost;
    public int exp;
    public int contribution;
}
