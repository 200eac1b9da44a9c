/*
 * Lazily created singleton that registers itself for config loading in Init. In LoadConfig it
 * reads a text asset from the shared init bundle, checks its MD5 and deserializes it into a
 * dictionary of almanac combinations keyed by string. Init must run first, because configKey stays
 * null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientAlmanacData : ClientDataBase {

    private string configKey;
    private static ClientAlmanacData instance;

    public Dictionary<string, ClientAlmanacCtrl> dic;

    private ClientAlmanacData()
    {
    }
    public static ClientAlmanacData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientAlmanacData();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset temp = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // On a checksum mismatch a login-again dialog is shown, InitCallBack runs and dic stays
        // unassigned.
        if (!GameTools.MD5Right(configKey, temp.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientAlmanacCtrl>>(temp.text);

    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "almanac_combination_md5"; 
    }
}
