/*
 * Loads a table of nature restraint entries keyed by string from the asset bundle and looks them
 * up by card nature. Init sets the key and registers the singleton. LoadConfig checks the text
 * with GameTools.MD5Right first and leaves datas unassigned if it is rejected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientRestraint : ClientDataBase
{
    private string configKey;

    private ClientRestraint() { }
    private static ClientRestraint instance;
    public static ClientRestraint Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientRestraint();
            }
            return instance;
        }
    }

    private Dictionary<string, ClientRestraintCtrl> datas;

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<Dictionary<string, ClientRestraintCtrl>>(textAsset.text);
    }

    public override void Init()
    {
        configKey = "restraint_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    /// <summary>
    /// The enum's integer value becomes the key as a decimal string, so a nature with value 3 reads
    /// key "3". A missing key throws KeyNotFoundException.
    /// </summary>
    public ClientRestraintCtrl GetRestraintCtrl(eCardNature nature)
    {
        string key = ((int)nature).ToString();
        return datas[key];
    }
}

public class ClientRestraintCtrl
{
    public int beenRestraintNature;
    public int restraintNature;
}
