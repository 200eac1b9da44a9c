/*
 * Loads one MD5-checked table that maps keys to a time string and an interval. As in the board
 * data loader, the first and last characters of the asset text are cut off before the JSON is
 * parsed. A failed check shows a dialog, calls InitCallBack and leaves datas unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientTimeRefData : ClientDataBase
{
    private string configKey;
    private static ClientTimeRefData instance;
    public Dictionary<string,ClientTimeRefCtrl> datas;

    private ClientTimeRefData()
    {
    }

    public static ClientTimeRefData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientTimeRefData();
            }
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "time_md5";
    }

    public override void LoadConfig()
    {
        TextAsset configAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, configAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        string tempString = configAsset.text.Substring(1, configAsset.text.Length - 2);
        datas = JsonUtil.DeserializeObject<Dictionary<string,ClientTimeRefCtrl>>(tempString);
    }
}

public class ClientTimeRefCtrl
{
    public string time;
    public int interval;
}
