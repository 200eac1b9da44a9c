/*
 * Tracks client-side mall state in a lazily created singleton: bought VIP bags, purchase limits
 * and pay cards. Each purchase, card or treasure action sends a request through ServerHelper. Its
 * handler turns the returned drops into game drops with ServerDrops.CheckDrop, applies them with
 * GameDrop.CheckDrop, and adjusts currencies and item counts before raising its event. The
 * ten-hunt handler deducts items from both ServerItem and GameItemData and counts purchases in
 * GameMall. GetGachaEffectIns loads the gacha effect prefab and keeps it in mallEffect.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class ServerMall  {

    private static ServerMall instance;

    /// <summary>
    /// Item ids of VIP bags already bought; MallBuyItemHandler adds to it without duplicates.
    /// </summary>
    public List<string> alreadyBuyVipBoxList;

    public Dictionary<string, int> alreadyBuyItemCountDic;

    public List<ItemLimitCtrl> buyItemLimitedList;

    /// <summary>
    /// Must be assigned before UsePayCard or UpdateMonthCard runs; UpdateMonthCard treats list slot
    /// 1 as the month card.
    /// </summary>
    public PayCardData payCard;

    private ServerMall() { }
    public static ServerMall Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerMall();
            }


            return instance;
        }
    }

    public delegate void ServerMallBuyOkCallBack(string vipId,string especItemId,int count);


    public event ServerMallBuyOkCallBack serverMallBuyOkCallBack;

    public delegate void ServerMallBuyErrorCallBack(GameErrorType type);

    public event ServerMallBuyErrorCallBack serverMallBuyErrorCallBack;

    /// <summary>
    /// Keeps the given list references, so later additions in the handlers also appear in the
    /// caller's lists.
    /// </summary>
    public void InitData(List<string> alreadyBuyVipBoxList, List<ItemLimitCtrl> buyItemLimitedList)
    {
        this.alreadyBuyVipBoxList = alreadyBuyVipBoxList;
        this.buyItemLimitedList = buyItemLimitedList;
    }

    public void MallBuyItem(string id, int count)
    {
        ServerHelper.Instance.MallBuy(id, count, MallBuyItemHandler);
    }

    /// <summary>
    /// Returns on any error without raising either event; on success, drops and currencies are
    /// applied before the VIP bag lookup.
    /// </summary>
    public void MallBuyItemHandler(Response res)
    {
        GameErrorType type = res.errorMsg;
        if (type != GameErrorType.NO_ERROR)
        {
            return;
        }

        MallItemBuyFeedBack feedback = JsonUtil.DeserializeObject<MallItemBuyFeedBack>(res.value);

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(feedback.drop);

        GameDrop.Instance.CheckDrop(drops);


        ServerPlayer.Instance.UpdatePlayer(feedback.gem,feedback.gold);

        // args[0] and args[1] are the id and count carried with the reply; the count is reparsed
        // from its string form.
        string vipId = res.args[0].ToString();
        int count = int.Parse(res.args[1].ToString());

        string bagId = null;
        //如果是VIP 礼包 
        foreach (var item in ClientMallData.Instance.vipBags)
        {
            if (item.flag.Equals(vipId))
            {
                bagId = item.itemId;
                break;
            }
        }

        if (!alreadyBuyVipBoxList.Contains(bagId))
        {
            alreadyBuyVipBoxList.Add(bagId);
        }

        // Listeners receive the matched bag item id first and the raw request id second.
        if (serverMallBuyOkCallBack != null)
        {
            serverMallBuyOkCallBack(bagId, vipId, count);
        }

    }

    public delegate void ServerUsePayCardOkCallBack(List<GameDropCtrl> list);

    public event ServerUsePayCardOkCallBack serverUsePayCardOkCallBack;

    public void UsePayCard()
    {
        ServerHelper.Instance.UsePayCard(UsePayCardHandler);
    }

    /// <summary>
    /// The reply is a JSON list of drops. Only the first non-null card whose type equals
    /// payCard.usingType loses one use, and the loop stops after it.
    /// </summary>
    void UsePayCardHandler(Response res)
    {
        Debug.Log("月卡周卡的返回值:" + res.value);

        List<DropCtrl> serverDrops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(serverDrops);

        foreach (var item in this.payCard.payCardList)
        {
            if (item != null && item.type == this.payCard.usingType)
            {
                item.heaptime--;
                // The count is clamped at zero; for example, 0 becomes -1 and is set back to 0.
                if (item.heaptime < 0)
                {
                    item.heaptime = 0;
                }
                break;
            }
        }

        GameDrop.Instance.CheckDrop(drops);

        if (serverUsePayCardOkCallBack != null)
        {
            serverUsePayCardOkCallBack(drops);
        }
    }

    public delegate void ServerHuntTreasureOnceCallBack(List<GameDropCtrl> drops);
    public event ServerHuntTreasureOnceCallBack serverHuntTreasureOnceCallBack;

    public void ServerHuntTreasureOnce(string itemId,string keyId)
    {
        ServerHelper.Instance.HuntTreaesureOnce(itemId,keyId,ServerHuntTreasureOnceHandler);
    }

    /// <summary>
    /// One hunt consumes one box and one key, named in args[0] and args[1], from both the server
    /// and game item stores.
    /// </summary>
    public void ServerHuntTreasureOnceHandler(Response res)
    {
        List<DropCtrl> serverDrops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(serverDrops);

        GameDrop.Instance.CheckDrop(drops);

        string itemId = res.args[0].ToString();
        string keyId = res.args[1].ToString();

        ServerItem.Instance.RemoveItemCount(itemId, 1);
        ServerItem.Instance.RemoveItemCount(keyId, 1);

        GameItemData.Instance.RemoveItemCount(itemId, 1);
        GameItemData.Instance.RemoveItemCount(keyId, 1);

        if (serverHuntTreasureOnceCallBack != null)
        {
            serverHuntTreasureOnceCallBack(drops);
        }
    }

    public GameUI_Ctrl_MallEffect mallEffect;

    /// <summary>
    /// Hides the previous effect and forces an asset unload and GC before loading a fresh instance.
    /// If the load returns null, the previous, now hidden instance is returned.
    /// </summary>
    private GameUI_Ctrl_MallEffect GetGachaEffectIns()
    {
        if (mallEffect != null)
        {
            mallEffect.gameObject.SetActive(false);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        GameObject effects = HxIO.Ins.LoadObject("GachaEffect");
        if (effects != null)
        {
            effects.transform.localScale = Vector3.one;
            // Placed at z = -1520 in local space with unit scale.
            effects.transform.localPosition = new Vector3(0f, 0f, -1520f);
            effects.SetActive(true);
            mallEffect = effects.GetComponent<GameUI_Ctrl_MallEffect>();
        }

        return mallEffect;
    }



    public delegate void ServerHuntTreasureTenCallBack(List<GameDropCtrl> drops);
    public event ServerHuntTreasureTenCallBack serverHuntTreasureTenCallBack;

    public void ServerHuntTreasureTen(string boxId, string keyId, int buyBoxCount, int totalGems)
    {
        ServerHelper.Instance.HuntTreasureTen(boxId, keyId, buyBoxCount, totalGems, ServerHuntTreasureTenHandler);
    }

    /// <summary>
    /// The args are read in the order box id, key id, gem total, box count.
    /// </summary>
    public void ServerHuntTreasureTenHandler(Response res)
    {
        string boxId = res.args[0].ToString();
        string keyId = res.args[1].ToString();

        int totalGem = int.Parse(res.args[2].ToString());
        int buyBoxCount = int.Parse(res.args[3].ToString());

        //开箱子
        if (ServerItem.Instance.datas.ContainsKey(boxId))
        {
            int buyCount = ServerItem.Instance.datas[boxId].count;

            if (buyCount > 10)
            {
                buyCount = 10;
            }

            ServerItem.Instance.datas[boxId].count -= buyCount;
        }

        // The purchase tally lives on GameMall, not on this class's own dictionary; an existing
        // entry is replaced by remove-then-add with the summed count.
        if (GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(boxId))
        {
            int alreadyCount = GameMall.Instance.alreadyBuyItemCountDic[boxId];

            alreadyCount = alreadyCount + buyBoxCount;
            GameMall.Instance.alreadyBuyItemCountDic.Remove(boxId);
            GameMall.Instance.alreadyBuyItemCountDic.Add(boxId, alreadyCount);
        }
        else
        {
            GameMall.Instance.alreadyBuyItemCountDic.Add(boxId, buyBoxCount);
        }

        if (ServerItem.Instance.datas.ContainsKey(keyId))
        {
            int buyCount = ServerItem.Instance.datas[keyId].count;

            if (buyCount > 10)
            {
                buyCount = 10;
            }
            ServerItem.Instance.datas[keyId].count -= buyCount;
        }

        if (GameItemData.Instance.datas.ContainsKey(boxId))
        {
            int buyCount = GameItemData.Instance.datas[boxId].count;

            if (buyCount > 10)
            {
                buyCount = 10;
            }

            GameItemData.Instance.datas[boxId].count -= buyCount;
        }


        if (GameItemData.Instance.datas.ContainsKey(keyId))
        {
            int buyCount = GameItemData.Instance.datas[keyId].count;

            if (buyCount > 10)
            {
                buyCount = 10;
            }

            GameItemData.Instance.datas[keyId].count -= buyCount;
        }

        // The -= updates the stored gem first and then passes the new value on; for example, 500
        // gems and a total of 300 give 200.
        ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem -= totalGem, ServerPlayer.Instance.data.gold);


        List<DropCtrl> serverDrops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(serverDrops);

        GameDrop.Instance.CheckDrop(drops);

        if (serverHuntTreasureTenCallBack != null)
        {
            serverHuntTreasureTenCallBack(drops);
        }
    }

    /// <summary>
    /// Acts only when the list has a slot 1. An empty slot gets a new type 1 card with 30 uses; an
    /// existing card gains 30, for example 5 becomes 35.
    /// </summary>
    public void UpdateMonthCard()
    {
        if (this.payCard.payCardList.Count > 1)
        {
            PayCardCtrl payCardCtrl = this.payCard.payCardList[1];

            if (payCardCtrl == null)
            {
                PayCardCtrl cardData = new PayCardCtrl();

                cardData.type = 1;

                cardData.heaptime = 30;
                this.payCard.payCardList.RemoveAt(1);
                this.payCard.payCardList.Insert(1, cardData);
            }
            else
            {
                payCardCtrl.heaptime += 30;
            }
        }
    }

}
