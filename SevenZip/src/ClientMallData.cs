/*
 * Loads the mall price table and the milk and bread price table, and splits mall entries into
 * daoJu and VIP lists. Init registers the singleton and sets both bundle keys. LoadConfig verifies
 * each text asset with GameTools.MD5Right before deserializing it. If a check fails, it shows a
 * confirm dialog, calls InitCallBack and returns, leaving that table and any later one unloaded.
 * Lookups by item id or by flag scan datas and return the first match, or null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// 商城数据
/// </summary>
public class ClientMallData : ClientDataBase
{
    string configKey;
    string configKey2;
    private static ClientMallData instance;
    public ClientMallCtrl[] datas;
    public List<ClientMallCtrl> daoJuDatas;
    public List<ClientMallCtrl> vipBags;

    public List<string> daoJuIds;
    public List<string> vipIds;

    public List<int> milkPrices;
    public List<int> breadPrices;
    public List<int> masterballPrices;
    private ClientMallData(){}
    public static ClientMallData Instance
    {
        get
        {
            return instance ?? (instance = new ClientMallData());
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
        datas = JsonUtil.DeserializeObject<ClientMallCtrl[]>(asset.text);
        // InitList runs before the second table is read, so the mall lists are ready even if the
        // price check below fails.
        InitList();

        asset = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        Dictionary<string, BreadMilkCtrl> dicPrice = JsonUtil.DeserializeObject<Dictionary<string, BreadMilkCtrl>>(asset.text);
        milkPrices = new List<int>();
        breadPrices = new List<int>(); ;
        masterballPrices = new List<int>();
        // Each dictionary entry adds one price to each of the three lists in enumeration order, so
        // a given index refers to the same row in all of them.
        foreach (var one in dicPrice)
        {
            var cur = one.Value;
            milkPrices.Add(cur.milkPrice);
            breadPrices.Add(cur.breadPrice);
            masterballPrices.Add(cur.masterballPrice);
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "mall_price_md5";
        configKey2 = "milk_bread_price_md5";
    }

    public ClientMallCtrl GetMallCtrlById(string itemId)
    {
        return datas.FirstOrDefault(data => data.itemId == itemId);
    }

    public ClientMallCtrl GetMallCtrlByBuyFlag(string flag)
    {
        return datas.FirstOrDefault(data => data.flag == flag);
    }

    public ClientMallCtrl GetMallCtrl(int money)
    {
        // Builds a fresh entry that is not in datas, with a fixed item id and the given amount as
        // its price; flag and price type stay unset.
        return new ClientMallCtrl() { itemId = "it_mz001", price = money};
    }

    public void InitList()
    {
        daoJuDatas = new List<ClientMallCtrl>();
        daoJuIds = new List<string>();
        vipBags = new List<ClientMallCtrl>();
        vipIds = new List<string>();
        foreach (var one in datas)
        {
            // Type 0 entries go to the daoJu lists and type 1 to the VIP lists. Any other type is
            // skipped and never gets its price info set.
            if (one.type == 0)
            {
                one.SetPriceAndDiscountInfo();
                daoJuDatas.Add(one);
                daoJuIds.Add(one.flag);
            }
            else if (one.type == 1)
            {
                one.SetPriceAndDiscountInfo();
                vipBags.Add(one);
                vipIds.Add(one.flag);
            }
        }
        // Sorts ascending by order, so orders 3, 1, 2 become 1, 2, 3; the VIP list keeps its
        // config order.
        daoJuDatas.Sort((mall0, mall1) => mall0.order - mall1.order);//根据order排序
    }
}
