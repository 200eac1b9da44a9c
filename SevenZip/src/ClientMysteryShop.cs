/*
 * Loads the mystery shop table into dic, keyed by string. Init sets the key and registers the
 * singleton. LoadConfig checks the asset with GameTools.MD5Right; on failure it shows a confirm
 * dialog, calls InitCallBack and returns, leaving dic as it was.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientMysteryShop : ClientDataBase
{
    string configKey;
    private static ClientMysteryShop instance;
    public Dictionary<string, ClientMysteryShopCtrl> dic;
    private ClientMysteryShop() { }
    public static ClientMysteryShop Instance
    {
        get
        {
            if (instance == null) instance = new ClientMysteryShop();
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
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientMysteryShopCtrl>>(asset.text);
    }

    public override void Init()
    {
        configKey = "mystery_shop_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}
