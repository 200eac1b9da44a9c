/*
 * Loads an array of sign-in entries, each a name and a drop id, from the asset bundle once
 * GameTools.MD5Right accepts the text. Init sets the key and registers the singleton.
 */
using UnityEngine;

public class ClientSign : ClientDataBase
{
    private string configKey;

    private ClientSign() { }

    private static ClientSign instance;
    public static ClientSign Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientSign();
            }
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "signin_md5";
    }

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
        datas = JsonUtil.DeserializeObject<ClientSignCtrl[]>(textAsset.text);
    }

    private ClientSignCtrl[] datas;

    /// <summary>
    /// day is a zero-based array index, so the first entry is day 0. A day outside the array throws
    /// IndexOutOfRangeException, and an array never loaded throws NullReferenceException.
    /// </summary>
    public ClientSignCtrl GetSignCtrl(int day)
    {
        return datas[day];
    }
}

public class ClientSignCtrl
{
    public string name;
    public string dropid;
}
