/*
 * Loads one table of ClientTotalRechargeCtrl entries, each a value paired with a drop id, from the
 * level_md5 asset. LoadConfig parses the asset directly, without the GameTools.MD5Right check the
 * other loaders run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientTotalRecharge:ClientDataBase
{
    private static ClientTotalRecharge instance;
    private string configKey;
    public List<ClientTotalRechargeCtrl> datas;

    private ClientTotalRecharge()
    {

    }

    public static ClientTotalRecharge Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientTotalRecharge();
            }
            return instance;
        }
    }

    public override void Init()
    {
        configKey = "level_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig()
    {
        TextAsset configAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        datas = JsonUtil.DeserializeObject<List<ClientTotalRechargeCtrl>>(configAsset.text);
    }



}

public class ClientTotalRechargeCtrl
{
    public int val;
    public string dropId;
}
