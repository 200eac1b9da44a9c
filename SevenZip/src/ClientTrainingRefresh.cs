/*
 * Loads two MD5-checked arrays: per-level skill and card values, and per-level prices. Each getter
 * indexes with level-1, so level 1 reads entry 0, and a level of 0 or one past the array length is
 * out of range. Init must set both keys before LoadConfig runs. A failed check stops loading, so
 * prices stays unset if the first array fails.
 */
using UnityEngine;
public class ClientTrpData : ClientDataBase
{
    private string configKey;
    private string configKey2;
    public ClientTrpCtrl[] datas;
    public int[] prices;
    private static ClientTrpData instance;

    private ClientTrpData()
    {

    }

    public static ClientTrpData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientTrpData();
            }
            return instance;
        }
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
        // The asset parses as a plain JSON array, not a keyed object, so entry order defines the
        // levels.
        datas = JsonUtil.DeserializeObject<ClientTrpCtrl[]>(configAsset.text);
        TextAsset configAsset2 = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, configAsset2.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        prices = JsonUtil.DeserializeObject<int[]>(configAsset2.text);

    }

    public override void Init()
    {
        configKey = "trp_md5";
        configKey2 = "trp_price_md5";
        InitData.Instance.clientDataList.Add(this);
    }


    public int GetSkillTrp(int level)
    {
        return datas[level - 1].skill;
    }

    public int GetCardTrp(int level)
    {
        return datas[level - 1].card;
    }

    public int GetTrpPrices(int level)
    {
        return prices[level - 1];
    }
}

public class ClientTrpCtrl
{
    public int skill;
    public int card;
}
