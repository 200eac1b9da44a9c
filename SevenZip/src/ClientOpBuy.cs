/*
 * Loads the limited-time offer list and exposes it by position. Init sets the key and registers
 * the singleton. LoadConfig checks the asset with GameTools.MD5Right and deserializes the list
 * only when the check passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientOpBuy : ClientDataBase
{
    string configKey;
    private List<ClientOpBuyCtrl> datas;
    private static ClientOpBuy instance;
    private ClientOpBuy(){}
    public static ClientOpBuy Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientOpBuy();
            }
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "op_limit_time_buy_md5";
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
        datas = JsonUtil.DeserializeObject<List<ClientOpBuyCtrl>>(asset.text);
    }

    public int OpBuyCount
    {
        get
        {
            // datas stays null until LoadConfig succeeds, so reading this property earlier throws
            // NullReferenceException.
            return datas.Count;
        }
    }

    public ClientOpBuyCtrl GetOpBuyCtrl(int index)
    {
        return datas[index];
    }

    public bool CanBuy
    {
        get
        {
            // True whenever at least one offer is configured; start and end times are not checked
            // here.
            if (OpBuyCount == 0)
            {
                return false;
            }
            return true;
        }
    }
}
