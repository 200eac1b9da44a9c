/*
 * Keeps client-side copies of in-game activity state and relays each activity request to the
 * server. For most activities, a public method calls a ServerHelper request and passes a handler.
 * The handler parses the JSON in res.value, converts any drop list with
 * ServerDrops.Instance.CheckDrop, adjusts the cached player, item or activity data, and then
 * raises that activity's event if it has subscribers. All state lives on one lazily created
 * singleton. Many handlers expect their config arrays and beans (opPotConfigs, opPotQBean, cost,
 * charge, dailyCharge, bonus, the various QBeans) to be filled in elsewhere before the matching
 * response arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerActivities
{
	private ServerActivities()
	{
	}

	private static ServerActivities instance;

    /// <summary>
    /// Creates the single instance on first access and returns that same object on every later
    /// read.
    /// </summary>
    public static ServerActivities Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerActivities();
            }
            return instance;
        }
    }

    #region 商城CD
    public event ShopCDChangeCallBack shopCDChangeCallBack;
    /// <summary>
    /// Stays at -1 until a countdown is assigned; EnterMysteryHandler and RefMysteryHandler set it
    /// from MysteryShop.leftSecond.
    /// </summary>
    private int m_shopCD = -1;
    public int shopCD
    {
        get { return m_shopCD; }
        // Every assignment fires shopCDChangeCallBack, even when the new value equals the old one.
        set
        {
            m_shopCD = value;
            if (shopCDChangeCallBack != null)
                shopCDChangeCallBack();
        }
    }
    #endregion

    #region 老虎机
    public event ServerSlotCallBack serverSlotCallBack;
    public string nowTime;
    public Dictionary<string, OpDropCtrl[]> opDropConfigs;
    /// <summary>
    /// Sends the number of the play about to be made, one past slotmachineUsedTime; for example,
    /// after 2 plays it sends 3.
    /// </summary>
    public void ServerSlot()
    {
        ServerHelper.Instance.Slot(slotmachineUsedTime + 1, ServerSlotHandler);
    }
    /// <summary>
    /// Takes the play count from res.args[0], looks up that play's gem price in ClientBaseConfig,
    /// and credits the gems the server reports in res.value. Both changes are applied to the cached
    /// player in one step. Example: 100 gems, price 20, win 50 gives 130. The counter is then
    /// advanced so the next ServerSlot sends the following number, and listeners receive the gems
    /// won. int.Parse throws if res.value is not an integer.
    /// </summary>
    public void ServerSlotHandler(Response res)
    {
        int count = (int)res.args[0];
        int gem = ClientBaseConfig.Instance.data.GetSlotGem(count);
        int addGem = int.Parse(res.value);
        ServerPlayer.Instance.data.gem = ServerPlayer.Instance.data.gem - gem + addGem;
        slotmachineUsedTime++;
        if (serverSlotCallBack != null)
        {
            serverSlotCallBack(addGem);
        }
    }
    #endregion

    #region CDK
    public event SendCDKCallBack sendCDKCallBack;
    public void SendCDK(string cdk)
    {
        ServerHelper.Instance.SendCDK(cdk, SendCDKHandler);
    }

    void SendCDKHandler(Response res)
    {
		Debug.Log(res.value);
        // res.value holds a JSON list of DropCtrl; the converted drops go to listeners only and
        // nothing is stored here.
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        if (sendCDKCallBack != null)
        {
            sendCDKCallBack(ServerDrops.Instance.CheckDrop(drops));
        }
    }
    #endregion

    #region 购买活动
    public event OpBuyCallBack opBuyCallBack;
    public event OpDownloadCallBack opDownloadCallBack;
    public int nowAwardCostGem;

    public int nowAwardChargeMoney;

    /// <summary>
    /// Holds one entry per dropId with the number of purchases seen in this session, maintained by
    /// AddOpBuyCtrl.
    /// </summary>
    public List<ServerOpBuyFeedBack> opBuyList;

    public List<ServerOpDownloadFeedBack> opDownloadList;

    public void OpBuy(string dropId)
    {
        ServerHelper.Instance.OpBuy(dropId,OpBuyHandler);
    }

    /// <summary>
    /// Counts the purchase locally before parsing the feedback, so GetOpBuyCount already includes
    /// it when listeners run. The gem deduction applies the promote value of every ClientOpBuy
    /// entry whose dropId matches; if two entries match, both are subtracted. The buyCount passed
    /// to listeners comes from the server feedback, not from opBuyList.
    /// </summary>
    void OpBuyHandler(Response res)
    {
        string dropId = res.args[0].ToString();
        AddOpBuyCtrl(dropId);
        OpBuyFeedBack feedback = JsonUtil.DeserializeObject<OpBuyFeedBack>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(feedback.drop);
        int length = ClientOpBuy.Instance.OpBuyCount;
        for (int i = 0; i < length; i++)
        {
            if (ClientOpBuy.Instance.GetOpBuyCtrl(i).dropId.Equals(dropId))
            {
                ServerPlayer.Instance.data.gem -= ClientOpBuy.Instance.GetOpBuyCtrl(i).promote;
            }
        }
        if (opBuyCallBack != null)
        {
            opBuyCallBack(feedback.buyCount, gameDrops);
        }
    }

    public void OpDownload()
    {
        ServerHelper.Instance.OpDownload(OpDownloadHandler);
    }

    void OpDownloadHandler(Response res)
    {
		Debug.Log("OpDownloadHandler ~~~~~~~~~~~~~~~~~~~~~~  Response:" + res);
        // res.args[0] is read as the drop id here, even though OpDownload passes no id of its own
        // to ServerHelper.
        string dropId = res.args[0].ToString();
        AddOpDownloadCtrl(dropId);
        OpDownloadFeedBack feedback = JsonUtil.DeserializeObject<OpDownloadFeedBack>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(feedback.drop);
        if (opDownloadCallBack != null)
        {
            opDownloadCallBack(gameDrops);
        }
    }

    /// <summary>
    /// Does a linear search by dropId and either increments the matching entry or appends a new
    /// entry with count 1. The list is created on first use.
    /// </summary>
    void AddOpBuyCtrl(string dropId)
    {
        if (opBuyList == null)
        {
            opBuyList = new List<ServerOpBuyFeedBack>();
        }
        for (int i = 0; i < opBuyList.Count; i++)
        {
            if (opBuyList[i].dropId.Equals(dropId))
            {
                opBuyList[i].buyCount++;
                return;
            }
        }
        ServerOpBuyFeedBack feedback = new ServerOpBuyFeedBack();
        feedback.dropId = dropId;
        feedback.buyCount = 1;
        opBuyList.Add(feedback);
    }

    void AddOpDownloadCtrl(string dropId)
    {
        Debug.Log("Add Op Download Ctrl");
    }

    /// <summary>
    /// Returns 0 for a dropId that has never been bought. It also creates the empty list when none
    /// exists, so opBuyList is non-null after any call.
    /// </summary>
    public int GetOpBuyCount(string dropId)
    {
        if (opBuyList == null)
        {
            opBuyList = new List<ServerOpBuyFeedBack>();
        }
        for (int i = 0; i < opBuyList.Count; i++)
        {
            if (opBuyList[i].dropId.Equals(dropId))
            {
                return opBuyList[i].buyCount;
            }
        }
        return 0;
    }
    #endregion
    #region 福利
    public event OpBonusCallBack opBonusCallBack;

    public void OpBonus()
    {
        ServerHelper.Instance.GetFuLiAward(OpBonusHandler);
    }
    /// <summary>
    /// Marks the bonus as recharged and adds one accumulated day before parsing the reward. The
    /// bonus field must already hold an object.
    /// </summary>
    void OpBonusHandler(Response res)
    {
        bonus.isRecharge = 1;
        bonus.heapDay++;
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDop = ServerDrops.Instance.CheckDrop(drops);
        if (opBonusCallBack != null)
        {
            opBonusCallBack(gameDop);
        }
    }
    #endregion
    #region 消耗奖励活动

    public event OpAwardcostCallBack opAwardcostCallBack;
    public AwardCostFeedBack cost;
    public OpCostData[] costData;

    public void OpAwardcost()
    {
        ServerHelper.Instance.OpAwardCost(OpAwardcostHandler);
    }
    void OpAwardcostHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDop = ServerDrops.Instance.CheckDrop(drops);
        // Runs before the listeners, so they already see the updated prevCost.
        CostNext();
        if (opAwardcostCallBack != null)
        {
            opAwardcostCallBack(gameDop);
        }
    }
    /// <summary>
    /// Copies the level of the tier at cost.nowIndex into prevCost. A nowIndex of int.MaxValue
    /// leaves prevCost unchanged; any other value must be a valid index into costData. Example:
    /// nowIndex 2 with costData[2].level 500 sets prevCost to 500.
    /// </summary>
    void CostNext()
    {
        int nowIndex = cost.nowIndex;
        if (nowIndex == int.MaxValue)
            return;
        cost.prevCost = Instance.costData[nowIndex].level;
    }
    #endregion
    #region 充值奖励活动
    public event OpAwardChargeCallBack opAwardChargeCallBack;
    public AwardChargeFeedBack charge;
    public OpChargeData[] chargeData;

    public void OpAwardCharge()
    {
        ServerHelper.Instance.OpAwardCharge(OpAwardChargeHandler);
    }
    void OpAwardChargeHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDop = ServerDrops.Instance.CheckDrop(drops);
        // Runs before the listeners, so they already see the updated prevCharge.
        ChargeNext();
        if (opAwardChargeCallBack != null)
        {
            opAwardChargeCallBack(gameDop);
        }
    }
    /// <summary>
    /// Mirrors CostNext for the charge activity: int.MaxValue means there is no tier to record, and
    /// any other nowIndex must index chargeData.
    /// </summary>
    void ChargeNext()
    {
        int nowIndex = charge.nowIndex;
        if (nowIndex == int.MaxValue)
            return;
        charge.prevCharge = Instance.chargeData[nowIndex].level;
    }

    #endregion

    #region 每日充值
    public event DailyChargeCallBack dailyChargeCallBack;
    public DailyChargeFeedBack dailyCharge;
    public OpDailyChargeData[] dailyChargeData;
    #endregion
    #region 每日充值碎片
    /// <summary>
    /// Adds a payment to the running charge total and mirrors that total into GameActivities. If
    /// daily charge is open and beChargeToday is false, dailyCharge is marked recharged. While
    /// heapDay is below the number of dailyChargeData tiers, the next dailyChargeList entry at
    /// canGetCount is unlocked. Example: 7 tiers, heapDay 3, canGetCount 3 gives heapDay 4, entry 3
    /// claimable, and canGetCount 4. Once heapDay reaches the tier count, payments still set
    /// isRecharge but unlock nothing.
    /// </summary>
    public void AddChargeVal(int money)
    {
        charge.heapCharge += money;

        GameActivities.Instance.awardChargeNowCharge = charge.heapCharge;

        if (GameActivities.Instance.CanDailyCharge &&
           !GameActivities.Instance.beChargeToday)
        {
            dailyCharge.isRecharge = 1;
            if (dailyCharge.heapDay < Instance.dailyChargeData.Length)
            {
                dailyCharge.heapDay++;
                GameActivities.Instance.dailyChargeList[GameActivities.Instance.canGetCount].canGet =
                    true;
                GameActivities.Instance.canGetCount++;
            }
        }
    }
    #endregion

    #region 豪华砸罐子
    public OpPotQBean opPotQBean;
    public OpPotConfigs[] opPotConfigs;

    #endregion

    #region 豪华双倍
    public OpDoubleConfigs[] opDoubleConfigs;

    public OpDoubleBean opDoubleBean;

    #endregion

    #region 首日上限

    public OpFirstBackConfigs[] opFirstBackConfigs;

    public OpFirstBackBean opFirstBackBean;

    #endregion

    #region 技能刷新

    public OpSkillFreshConfigs[] skillFreshConfig;

    public OpSkillQBean opSkillQBean;

    /// <summary>
    /// Counts slot plays already made; ServerSlot sends this value plus one and ServerSlotHandler
    /// increments it after each reply.
    /// </summary>
    public int slotmachineUsedTime;

    #endregion

    #region 神秘

    public OpSingleBackConfigs[] opSingleBackConfigs;

    public OpSingleBackBean opSingleBackBean;

    public OpMysteryShopConfigs[] opMysteryShopConfigs;

    public OpMysteryShopBean opMysteryShopBean;

    /// <summary>
    /// Response shape read by SaveBrokenPotPoistionHandler: the drops won plus a pot state, from
    /// which ids and remainFree are copied.
    /// </summary>
    public class OpPotBeanDrop
    {
        public List<DropCtrl> drop;
        public OpPotQBean opPotQBean;
    }

    public MysteryShop shop;

    public int firstPayState;

    /// <summary>
    /// Any non-zero firstPayState counts as having paid, including negative values.
    /// </summary>
    public bool HaveFirstPay
    {
        get
        {
            if (firstPayState == 0)
            {
                return false;
            }
            return true;
        }
    }

    #region 砸罐子

    public OpStoneGoldConfigs[] OpStoneGoldConfigs;

    public OpStoneGoldQBean opStoneGoldQBean;
    #endregion
    #endregion

    #region 宠物进化

    public OpPetEvolveConfigs[] opPetEvolveConfigs;

    public OpPetEvolveQBean opPetEvolveQBean;
    #endregion

    #region 宠物进阶
    public OpPetAdvanceConfigs[] opPetAdvanceConfigs;

    public OpPetAdvanceQBean opPetAdvanceQBean;
    #endregion

    #region 装备抽奖

    public OpEquipmentStrengthConfigs[] equipmentConfigs;

    public OpEquipmentStrengthQBean equipmentBean;

    #endregion

    #region 充值返利

    public event ChargeGiftCallBack chargeGiftCallBack;
    public ChargeGiftFeedBack chargeGift;
    public ChargeGiftData[] chargeGiftData;
    public event GetChargeGiftRankCallBack getChargeGiftRankCallBack;
    #endregion

    #region 钻兑换礼品

    public OpStoneCombineQBean opStoneCombineQBean;

    public List<OpActivity> opStoneCombineConfigs;

    #endregion

    #region 日常消耗兑换

    public OpDailyCostQBean opDailyCostQBean;

    public List<OpActivity> opDailyCostConfigs;

    #endregion

    #region 限时团购
    public OpLimitedGroupbuyQBean opLimitedGroupbuyQBean;

    public List<OpActivity> opLimitedGroupbuyConfigs;

    #endregion

    #region 限时兑换

    public ChargeGiftFeedBack opStoreQBean;

    #endregion

    #region 幸运礼盒转盘

    public OpLuckyData[] luckyData;

    #endregion

    #region 幸运礼盒礼品

    public LuckyAwardFeedBack[] opLuckyAwardBeans;

    #endregion

    #region 幸运礼盒

    public LuckyFeedBack opLuckyBean;

    #endregion

    #region 极品礼包

    public OpJplbData[] jplbData;

    #endregion

    #region 幸运转盘
    public event ServerOneCallBack serverOneCallBack;
    public event ServerLuckyTenCallBack serverLuckyTenCallBack;
    public void ServerLuckyOne()
    {
        ServerHelper.Instance.DrawOneZhuanPan(ServerOneHandler);
    }
    /// <summary>
    /// Converts the single-draw drops and hands them to listeners. It does not call
    /// GameDrop.Instance.CheckDrop itself and changes no cached state.
    /// </summary>
    public void ServerOneHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        if (serverOneCallBack != null)
        {
            serverOneCallBack(gameDrops);
        }
    }

    public void ServerLuckyTen()
    {
        ServerHelper.Instance.DrawTenZhuanPan(ServerTenHandler);
    }
    /// <summary>
    /// Handles the ten-draw reply the same way as ServerOneHandler, but raises
    /// serverLuckyTenCallBack.
    /// </summary>
    public void ServerTenHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        if (serverLuckyTenCallBack != null)
        {
            serverLuckyTenCallBack(gameDrops);
        }
    }
    #endregion

    #region 装备抽奖
    public event ServerOpEquipmentCallBack serverOpEquipmentCallBack;

    public void ServerOpEquipment(string id)
    {
        ServerHelper.Instance.OpEquipment(id, ServerOpEquipmentHandler);
    }
    /// <summary>
    /// Marks the id from res.args[0] as done by storing the string "1" for it in
    /// equipmentBean.items, overwriting or adding as needed. If items is null, the mark is skipped
    /// but listeners still receive the drops; equipmentBean itself must not be null.
    /// </summary>
    void ServerOpEquipmentHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        string id = res.args[0].ToString();
        if (equipmentBean.items != null)
        {
            if (equipmentBean.items.ContainsKey(id)) equipmentBean.items[id] = "1";
            else equipmentBean.items.Add(id, "1");
        }
        if (serverOpEquipmentCallBack != null)
        {
            serverOpEquipmentCallBack(gameDrops);
        }
    }
    #endregion
    #region 砸罐子
    public event ServerStoneGoldCallBack serverStoneGoldCallBack;
    public void ServerStoneGold(string id)
    {
        ServerHelper.Instance.StoneGold(id, ServerStoneGoldHandler);
    }
    /// <summary>
    /// Uses the same marking as ServerOpEquipmentHandler, applied to opStoneGoldQBean.items.
    /// </summary>
    void ServerStoneGoldHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        string id = res.args[0].ToString();
        if (opStoneGoldQBean.items != null)
        {
            if (opStoneGoldQBean.items.ContainsKey(id)) opStoneGoldQBean.items[id] = "1";
            else opStoneGoldQBean.items.Add(id, "1");
        }
        if (serverStoneGoldCallBack != null)
        {
            serverStoneGoldCallBack(gameDrops);
        }
    }
    #endregion
    #region 技能刷新
    public event ServerSkillFreshCallBack serverSkillFreshCallBack;
    public void ServerSkillFresh(string id)
    {
        ServerHelper.Instance.OpSkillFresh(id, ServerSkillFreshHandler);
    }
    /// <summary>
    /// Uses the same marking as ServerOpEquipmentHandler, applied to opSkillQBean.items.
    /// </summary>
    void ServerSkillFreshHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        string id = res.args[0].ToString();
        if (opSkillQBean.items != null)
        {
            if (opSkillQBean.items.ContainsKey(id)) opSkillQBean.items[id] = "1";
            else opSkillQBean.items.Add(id, "1");
        }
        if (serverSkillFreshCallBack != null)
        {
            serverSkillFreshCallBack(gameDrops);
        }
    }
    #endregion
    #region 宠物进阶
    public event ServerOpPetAdvCallBack serverOpPetAdvCallBack;
    public void ServerOpPetAdv(string id)
    {
        ServerHelper.Instance.OpPetAdv(id, ServerOpPetAdvHandler);
    }
    /// <summary>
    /// Uses the same marking as ServerOpEquipmentHandler, applied to opPetAdvanceQBean.items.
    /// </summary>
    void ServerOpPetAdvHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        string id = res.args[0].ToString();
        if (opPetAdvanceQBean.items != null)
        {
            if (opPetAdvanceQBean.items.ContainsKey(id)) opPetAdvanceQBean.items[id] = "1";
            else opPetAdvanceQBean.items.Add(id, "1");
        }
        if (serverOpPetAdvCallBack != null)
        {
            serverOpPetAdvCallBack(gameDrops);
        }
    }
    #endregion
    #region 宠物进化
    public event ServerOpPetEvoCallBack serverOpPetEvoCallBack;
    public void ServerOpPetEvo(string id)
    {
        ServerHelper.Instance.OpPetEvo(id, ServerOpPetEvoHandler);
    }
    /// <summary>
    /// Uses the same marking as ServerOpEquipmentHandler, applied to opPetEvolveQBean.items.
    /// </summary>
    void ServerOpPetEvoHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        string id = res.args[0].ToString();
        if (opPetEvolveQBean.items != null)
        {
            if (opPetEvolveQBean.items.ContainsKey(id)) opPetEvolveQBean.items[id] = "1";
            else opPetEvolveQBean.items.Add(id, "1");
        }
        if (serverOpPetEvoCallBack != null)
        {
            serverOpPetEvoCallBack(gameDrops);
        }
    }
    #endregion
    #region 转盘奖励领取
    public event ServerGetAwarkCallBack serverGetAwarkCallBack;
    public void ServerGetLuckyBoxAwark(string awarkID)
    {
        ServerHelper.Instance.GetZhuanPanAwark(awarkID, ServerGetAwarkHandler);
    }
    /// <summary>
    /// Passes res.args[0] through as the award id so listeners can tell which award was claimed. No
    /// cached state changes here.
    /// </summary>
    public void ServerGetAwarkHandler(Response res)
    {
            List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
            List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
            string awarkId = res.args[0].ToString();
            if (serverGetAwarkCallBack != null)
            {
                serverGetAwarkCallBack(gameDrops, awarkId);
            }
    }
    #endregion
    #region 强制刷新
    public event QiangZhiFreshCallBack qiangZhiFreshCallBack;
    public void QiangZhiFresh(string freshType)
    {
        ServerHelper.Instance.QiangZhiFresh(freshType, QiangZhiFreshHandler);
    }
    /// <summary>
    /// Parses the new pot state first. When res.args[0] prints as "1", it charges the gem cost
    /// found at index 3 of the first pot config's underscore-separated info string, applying it
    /// through UpdatePlayer with gold unchanged. Example: info "a_b_c_10" costs 10 gems. The cached
    /// opPotQBean is then replaced wholesale by the server copy, and listeners get that same
    /// object.
    /// </summary>
    void QiangZhiFreshHandler(Response res)
    {
        OpPotQBean potBean = JsonUtil.DeserializeObject<OpPotQBean>(res.value);
        string retcount = res.args[0].ToString();
        if ("1".Equals(retcount))
        {
            // Index 3 must exist in the info string, or Split leaves too few parts and indexing
            // throws.
            int gem = ServerPlayer.Instance.data.gem - int.Parse(instance.opPotConfigs[0].info.Split('_')[3]);
            ServerPlayer.Instance.UpdatePlayer(gem,ServerPlayer.Instance.data.gold);
        }
        opPotQBean = potBean;
        if (qiangZhiFreshCallBack != null)
        {
            qiangZhiFreshCallBack(potBean);
        }
    }
    #endregion
    #region 保存最新积分兑换
    public event JiFenExchangeCallBack jiFenExchangeCallBack;
    public void JiFenExchange(int index, string dropId)
    {
        ServerHelper.Instance.JiFenExchange(index, dropId, JiFenExchangeHandler);
    }
    /// <summary>
    /// Applies the drops to game data, then adds one to the stock count of id res.args[0] in
    /// opPotQBean.items. It also subtracts the level of soccerChargeList entry res.args[1] from the
    /// pot score; example: score 300 with level 120 leaves 180. When opPotQBean is null, the stock
    /// and score updates are skipped, but the drops are still applied and listeners still get the
    /// index.
    /// </summary>
    void JiFenExchangeHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        GameDrop.Instance.CheckDrop(gameDrops);
        string id = res.args[0].ToString();
        int idx = int.Parse(res.args[1].ToString());
        if (opPotQBean != null)
        {
            if (opPotQBean.items.ContainsKey(id))
            {
                opPotQBean.items[id] = opPotQBean.items[id] + 1;//库存加1
            }
            else
            {
                opPotQBean.items.Add(id, 1);
            }
            //扣除积分
            Instance.opPotQBean.score -= GameActivities.Instance.soccerChargeList[idx].level;
        }
        if (jiFenExchangeCallBack != null)
        {
            jiFenExchangeCallBack(idx, gameDrops);
        }
    }
    #endregion
    #region 带走奖励
    public void SaveZjgAward()
    {
        ServerHelper.Instance.SaveZjgAward(SaveZjgAwardCallBackHandler);
    }

    /// <summary>
    /// Charges the gem cost found at index 4 of the first pot config's info string. The response
    /// body is not read and no event is raised.
    /// </summary>
    void SaveZjgAwardCallBackHandler(Response res)
    {
        int gem = ServerPlayer.Instance.data.gem - int.Parse(instance.opPotConfigs[0].info.Split('_')[4]);
        ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
    }
    #endregion

    #region 保存游戏位置
    public event SaveBrokenPotPoistionCallBack saveBrokenPotPoistionCallBack;
    public void SaveBrokenPotPoistion(string freetimes, string dropId)
    {
        ServerHelper.Instance.SaveBrokenPotPoistion(freetimes, dropId, SaveBrokenPotPoistionHandler);
    }
    /// <summary>
    /// Applies the drops and copies ids from the server pot state, then charges for the smash. If
    /// res.args[1] parses above 0, remainFree is taken from the server state. Otherwise, the hammer
    /// count at index 1 of the pot info is removed from both ServerItem and GameItemData so the two
    /// item stores stay in step. The score gain at index 2 is added on every smash, free or not.
    /// </summary>
    void SaveBrokenPotPoistionHandler(Response res)
    {
        OpPotBeanDrop feedback =  JsonUtil.DeserializeObject<OpPotBeanDrop>(res.value);
        List<DropCtrl> drops = feedback.drop;
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        GameDrop.Instance.CheckDrop(gameDrops);
        instance.opPotQBean.ids = feedback.opPotQBean.ids;
        string ids = res.args[0].ToString();
        string fqTime = res.args[1].ToString();
        if (int.Parse(fqTime) > 0)
        {
            Instance.opPotQBean.remainFree = feedback.opPotQBean.remainFree;
        }
        else
        {  
            int count = int.Parse(instance.opPotConfigs[0].info.Split('_')[1]);
            ServerItem.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.littleHammer, count);
            GameItemData.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.littleHammer, count);
        }
        // idx builds up smashed ids as a comma-separated string; an empty idx takes ids alone,
        // e.g. "5", and later replies append, giving "5,8".
        if (opPotQBean.idx == string.Empty)
        {
            opPotQBean.idx = ids;
        }
        else
        {
            opPotQBean.idx = opPotQBean.idx + "," + ids;
        }
        Instance.opPotQBean.score += int.Parse(Instance.opPotConfigs[0].info.Split('_')[2]);
        if (saveBrokenPotPoistionCallBack != null)
        {
            saveBrokenPotPoistionCallBack(ids, gameDrops);
        }
    }
    #endregion

    #region 限时商城
    public void EnterMystery()
    {
        ServerHelper.Instance.EnterMystery(EnterMysteryHandler);
    }

    public event EnterMysteryCallBack enterMysteryCallBack;

    /// <summary>
    /// Replaces the cached shop and sets shopCD from leftSecond. That fires shopCDChangeCallBack
    /// before enterMysteryCallBack runs.
    /// </summary>
    void EnterMysteryHandler(Response res)
    {
        shop = JsonUtil.DeserializeObject<MysteryShop>(res.value);
        shopCD = shop.leftSecond;
        if (enterMysteryCallBack != null)
        {
            enterMysteryCallBack();
        }
    }

    public void RefMystery(int type)
    {
        ServerHelper.Instance.RefreshMystery(type, RefMysteryHandler);
    }

    /// <summary>
    /// The shop is replaced first in every case, then res.args[0] selects the extra step. Type 0
    /// resets the countdown from the new shop. Type 1 takes a fixed 15 gems and mirrors the total
    /// to GamePlayer. Type 2 uses up one refresh item keyed by GameItemData.refObj: both stores
    /// drop the entry when the ServerItem count is 1, otherwise both counts decrement. Other types
    /// change nothing further.
    /// </summary>
    void RefMysteryHandler(Response res)
    {
        shop = JsonUtil.DeserializeObject<MysteryShop>(res.value);
        int type = (int)res.args[0];
        switch (type)
        {
            case 0:
                shopCD = shop.leftSecond;
                break;
            case 1:
                ServerPlayer.Instance.data.gem -= 15;
                GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
                break;
            case 2:
                if (ServerItem.Instance.datas[GameItemData.Instance.refObj].count == 1)
                {
                    ServerItem.Instance.datas.Remove(GameItemData.Instance.refObj);
                    GameItemData.Instance.datas.Remove(GameItemData.Instance.refObj);
                }
                else
                {
                    ServerItem.Instance.datas[GameItemData.Instance.refObj].count--;
                    GameItemData.Instance.datas[GameItemData.Instance.refObj].count--;
                }
                break;
        }
        if (refMysteryCallBack != null)
        {
            refMysteryCallBack();
        }
    }
    public event RefMysteryCallBack refMysteryCallBack;

    public void BuyInMystery(int payType, int price, int index, string id)
    {
        ServerHelper.Instance.BuyInMystery(payType, price, index, id, BuyInMysteryHandler);
    }

    /// <summary>
    /// Zeroes the countdown of the bought slot, which is looked up by its index as a string key and
    /// must exist. It then deducts price from the currency chosen by payType: 1 crystal, 2 gem, 3
    /// gold (mirrored to GamePlayer money); any other value charges nothing. res.value here is a
    /// single DropCtrl, not a list.
    /// </summary>
    void BuyInMysteryHandler(Response res)
    {
        int payType = (int)res.args[0];
        int price = (int)res.args[1];
        int index = (int)res.args[2];
        shop.mysteryMap[index.ToString()].time = 0;
        switch (payType)
        {
            case 1:
                ServerPlayer.Instance.data.crystal -= price;
                GamePlayer.Instance.data.crystal = ServerPlayer.Instance.data.crystal;
                break;
            case 2:
                ServerPlayer.Instance.data.gem -= price;
                GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
                break;
            case 3:
                ServerPlayer.Instance.data.gold -= price;
                GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
                break;
        }
        DropCtrl drop = JsonUtil.DeserializeObject<DropCtrl>(res.value);
        List<GameDropCtrl> gameDrop = ServerDrops.Instance.CheckDrop(drop);
        GameDrop.Instance.CheckDrop(gameDrop);
        if (buyInMysteryCallBack != null)
        {
            buyInMysteryCallBack(index, gameDrop);
        }
    }
    public event BuyInMysteryCallBack buyInMysteryCallBack;
    #endregion

    #region 每日充值
    public void DailyCharge()
    {
        ServerHelper.Instance.DailyCharge(DailyChargeHandler);
    }

    /// <summary>
    /// Only converts the drops and notifies listeners; dailyCharge progress is advanced in
    /// AddChargeVal, not here.
    /// </summary>
    void DailyChargeHandler(Response res)
    {
        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrop = ServerDrops.Instance.CheckDrop(drops);
        if (dailyChargeCallBack != null)
        {
            dailyChargeCallBack(gameDrop);
        }
    }
    #endregion

    #region 充值返利
    public void GetChargeGift(string id)
    {
        ServerHelper.Instance.ChargeGift(id,ChargeGiftHandler);
    }

    /// <summary>
    /// Subtracts from chargeGift.score the level of every chargeGiftData entry whose id matches,
    /// then counts the claim in chargeGift.items, starting new ids at 1. Example: score 1000 with
    /// level 300 leaves 700, and items[id] goes from 2 to 3. chargeGiftData and chargeGift.items
    /// must be set beforehand.
    /// </summary>
    void ChargeGiftHandler(Response res)
    {
        string id = res.args[0].ToString();
        foreach (ChargeGiftData data in chargeGiftData)
        {
            if (data.id.Equals(id))
            {
                chargeGift.score -= data.level;
            }
        }
        if (chargeGift.items.ContainsKey(id))
            chargeGift.items[id]++;
        else
            chargeGift.items.Add(id, 1);

        List<DropCtrl> drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> gameDrop = ServerDrops.Instance.CheckDrop(drops);

        if (chargeGiftCallBack != null)
        {
            chargeGiftCallBack(gameDrop);
        }
    }

    public void GetChargeGiftRank()
    {
        ServerHelper.Instance.GetChargeGiftRank(GetChargeGiftRankHandler);
    }

    /// <summary>
    /// Parses the rank list from res.value and forwards it unchanged; no rank data is cached.
    /// </summary>
    void GetChargeGiftRankHandler(Response res)
    {
        List<GameChargeGiftRank> ranks = JsonUtil.DeserializeObject<List<GameChargeGiftRank>>(res.value);
        if (getChargeGiftRankCallBack != null)
        {
            getChargeGiftRankCallBack(ranks);
        }
    }
    #endregion

    #region 返利

    public OpBonusData[] bonusData;
    public BonusFeedBack bonus;
    #endregion

    /// <summary>
    /// These are the signatures of the events above; each handler invokes its event only when at
    /// least one subscriber is attached.
    /// </summary>
    public delegate void BuyInMysteryCallBack(int index, List<GameDropCtrl> gameDrop);
    public delegate void ChargeGiftCallBack(List<GameDropCtrl> drop);
    public delegate void DailyChargeCallBack(List<GameDropCtrl> drop);
    public delegate void EnterMysteryCallBack();
    public delegate void GetChargeGiftRankCallBack(List<GameChargeGiftRank> arg);
    public delegate void JiFenExchangeCallBack(int index, List<GameDropCtrl> gameDrop);
    public delegate void OpAwardChargeCallBack(List<GameDropCtrl> gameDrop);
    public delegate void OpAwardcostCallBack(List<GameDropCtrl> gameDrop);
    public delegate void OpBonusCallBack(List<GameDropCtrl> gameDrop);
    public delegate void OpBuyCallBack(int buyCount, List<GameDropCtrl> gameDrop);
    public delegate void OpDownloadCallBack(List<GameDropCtrl> gameDrop);
    public delegate void QiangZhiFreshCallBack(OpPotQBean gameDrop);
    public delegate void RefMysteryCallBack();
    public delegate void SaveBrokenPotPoistionCallBack(string dropId, List<GameDropCtrl> gameDrop);
    public delegate void SendCDKCallBack(List<GameDropCtrl> drops);
    public delegate void ServerGetAwarkCallBack(List<GameDropCtrl> drop, string awarkId);
    public delegate void ServerLuckyTenCallBack(List<GameDropCtrl> drop);
    public delegate void ServerOneCallBack(List<GameDropCtrl> drop);
    public delegate void ServerOpEquipmentCallBack(List<GameDropCtrl> drop);
    public delegate void ServerOpPetAdvCallBack(List<GameDropCtrl> drop);
    public delegate void ServerOpPetEvoCallBack(List<GameDropCtrl> drop);
    public delegate void ServerSkillFreshCallBack(List<GameDropCtrl> drop);
    public delegate void ServerSlotCallBack(int gem);
    public delegate void ServerStoneGoldCallBack(List<GameDropCtrl> drop);
    public delegate void ShopCDChangeCallBack();
}

/// <summary>
/// Shop state received from the server: slots keyed by their index as a string, plus the seconds
/// left, which feed shopCD.
/// </summary>
public class MysteryShop
{
    public Dictionary<string, MysteryShopCtrl> mysteryMap;
    public int leftSecond;
}

public class MysteryShopCtrl
{
    public string flag;

    /// <summary>
    /// Each new instance starts at 7200; BuyInMysteryHandler sets it to 0 for a slot once it is
    /// bought.
    /// </summary>
    public int time = 7200;
}

public class OpBuyFeedBack
{
    public List<DropCtrl> drop;
    /// <summary>
    /// OpBuyHandler forwards this server-side count to listeners, rather than the local count in
    /// opBuyList.
    /// </summary>
    public int buyCount;
}

/// <summary>
/// Same shape as OpBuyFeedBack; OpDownloadHandler reads only drop.
/// </summary>
public class OpDownloadFeedBack
{
    public List<DropCtrl> drop;
    public int buyCount;
}




public class DailyChargeDropFeedBack
{
    public List<DropCtrl> drop;
}
