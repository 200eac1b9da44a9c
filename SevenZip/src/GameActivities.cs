/*
 * Keeps the client-side state of timed reward and shop events. For each event it holds a start/end
 * window, config rows turned into display entries, and progress counters, and it relays player
 * actions to ServerActivities. InitNowTime and InitOpTime must run first, because InitGameData
 * builds an event's data only when its window contains nowTime. Init must also run before
 * InitGameData, since it creates the lists the builders append to. Server results arrive in the
 * private handlers subscribed by InitCallBack, which apply drops through GameDrop, refresh local
 * counters and raise this class's own events; some counters instead follow GameCards, GameLuckyCat
 * or GameEquipment events hooked up by the builders.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;


/// <summary>
/// Singleton reached through Instance; the private constructor keeps other code from creating
/// copies. Every window check and remaining-time value here measures from the nowTime field, which
/// InitNowTime sets from a server string, not from the device clock.
/// </summary>
public class GameActivities : GameBase
{

    //C#单例模式
    private static GameActivities instance;
    //当前时间
    public DateTime nowTime;

    ///////限时抢购
    public DateTime opBuyStartTime;
    public DateTime opBuyEndTime;

    /// <summary>
    /// Created empty by Init and filled by InitOpBuy, one entry per ClientOpBuy config row.
    /// </summary>
    public List<GameOpBuyCtrl> opBuyList;

    //////累积消费
    public DateTime opCostStartTime;
    public DateTime opCostEndTime;

    /// <summary>
    /// Running total copied from the server cost bean's heapCost; set only when the cost window is
    /// open during InitGameData.
    /// </summary>
    public int awardCostNowCost;
    public List<GameAwardCostCtrl> costList;
    /// <summary>
    /// Copied from the server cost bean's nowIndex at init and read again after each claim result,
    /// so it tracks the server rather than being advanced locally.
    /// </summary>
    public int nowCostIndex;
    ////////累积充值
    public DateTime opChargeStartTime;
    public DateTime opChargeEndTime;

    /// <summary>
    /// Running total copied from the server charge bean's heapCharge when the charge window is
    /// open.
    /// </summary>
    public int awardChargeNowCharge;
    public List<GameAwardChargeCtrl> chargeList;
    /// <summary>
    /// Mirrors the server charge bean's nowIndex, refreshed after each claim result.
    /// </summary>
    public int nowChargeIndex;

    public DateTime chargeGiftStartTime;
    public DateTime chargeGiftEndTime;
    /// <summary>
    /// Text from charge-gift config row 0; that row's drops fill topDrops, and the claimable tiers
    /// start at row 1.
    /// </summary>
    public string info;
    /// <summary>
    /// Score from the server chargeGift bean, read again after each claim.
    /// </summary>
    public int nowPoint;
    public List<GameChargeGift> chargeGiftList;
    /// <summary>
    /// Reset to empty by InitChargeGift and replaced wholesale by the list the rank handler
    /// receives.
    /// </summary>
    public List<GameChargeGiftRank> chargeGiftRankList;
    public OpDropCtrl[] topDrops;

    public DateTime firstBackStartTime;
    public DateTime firstBackEndTime;
    public string firstBackInfo;

    /// <summary>
    /// One entry per pot config row from index 1 on; rebuilt after each exchange so the per-row
    /// counts follow the pot bean.
    /// </summary>
    public List<SoccerCharge> soccerChargeList;
    /// <summary>
    /// Drops listed under the "pot" key of opDropConfigs; getPetId scans it for the first card.
    /// </summary>
    public List<OpDropCtrl> awardList;
    /// <summary>
    /// Decoded from the pot bean's comma-separated ids by InitCurAwardList and rebuilt after each
    /// fresh or save result.
    /// </summary>
    public List<CurAwardGift> curAwardList;

    public DateTime equipmentStartTime;
    public DateTime equipmentEndTime;
    public string equipmentInfo;
    public List<EquipmentCtrl> equipmentList;

    public DateTime groupBuyStartTime;
    public DateTime groupBuyEndTime;
    /// <summary>
    /// Count from the server group-buy bean, read once by InitGroupBuy.
    /// </summary>
    public int selfGroupBuyCount;
    public int groupBuyNowCount;
    /// <summary>
    /// This field and the five after it are parsed from the underscore-separated info of group-buy
    /// config row 0.
    /// </summary>
    public int groupBuyPrePrice;
    public int groupBuyNowPrice;
    public DropType coinType;
    public string groupBuyName;
    public string groupBuyDesc;
    public string groupBuyActivityDesc;
    public string groupBuyDropId;
    public List<GroupBuyCtrl> groupBuyList;

    public DateTime stoneCombineStartTime;
    public DateTime stoneCombineEndTime;
    public string stoneCombineInfo;
    public int stoneCombineCount;
    public List<StoneCombineCtrl> stoneCombineList;

    public DateTime dailyCostStartTime;
    public DateTime dailyCostEndTime;
    public int titleCost;
    public OpDropCtrl titleDailyCostDrop;
    /// <summary>
    /// Two 1-based numbers split from daily-cost row 0's dropId: the tier, then the drop within
    /// that tier's drop list.
    /// </summary>
    public string[] DailyResDropId;
    public string titleDropId;
    /// <summary>
    /// Starts from the server daily-cost bean and grows locally by each gem drop reported to
    /// CostGemCallBack.
    /// </summary>
    public int dailyCostNowCount;
    public List<DailyCostCtrl> dailyCostList;

    public DateTime skillRefStartTime;
    public DateTime skillRefEndTime;
    public string skillRefInfo;
    /// <summary>
    /// Mirrors the server skill bean count, which SkillRefCallBack increments on each rotation.
    /// </summary>
    public int skillRefCount;
    public List<SkillRefCtrl> skillRefList;

    public DateTime stoneStartTime;
    public DateTime stoneEndTime;
    public string stoneInfo;
    /// <summary>
    /// Starts from the server stone bean count and grows by the draw counts the GameLuckyCat events
    /// report.
    /// </summary>
    public int stoneCount;
    public List<StoneCtrl> stoneList;

    public DateTime petAdvStartTime;
    public DateTime petAdvEndTime;
    public string petAdvInfo;
    public List<PetAdvCtrl> petAdvList;

    public DateTime petEvoStartTime;
    public DateTime petEvoEndTime;
    public string petEvoInfo;
    public List<PetEvoCtrl> petEvoList;

    public DateTime singleBackStartTime;
    public DateTime singleBackEndTime;
    public string singleBackInfo;
    public List<SingleBackCtrl> singleList;

    public DateTime mysteryStartTime;
    public DateTime mysteryEndTime;
    public string mysteryInfo;

    public DateTime dailyChargeStartTime;
    public DateTime dailyChargeEndTime;
    /// <summary>
    /// Number of daily-charge rewards already claimed; also the index of the next entry
    /// DailyChargeCallBack marks.
    /// </summary>
    public int haveGetCount;
    /// <summary>
    /// Number of daily-charge rewards unlocked; Pay raises it by one per qualifying payment.
    /// </summary>
    public int canGetCount;
    public List<GameDailyCharge> dailyChargeList;

    public DateTime bonusStartTime;
    public DateTime bonusEndTime;
    public GameBonus bonus;

    /// <summary>
    /// This field and the two after it are copied from lucky config row 0: free draws, gem price
    /// per draw and points per draw.
    /// </summary>
    public int configFreeTime;
    public int configGemCost;
    public int configPointGet;
    public List<JiFenBox> configBox;
    public OpDropCtrl[] configDrawItem;
    /// <summary>
    /// Free draws left; the draw handlers spend these before charging gems.
    /// </summary>
    public int remainFreeTime;
    public int MyPoint;
    public DateTime luckyStartTime;
    public DateTime luckyEndTime;

    /// <summary>
    /// Slot uses so far; CanSlot, SlotGem and SlotMax all read it.
    /// </summary>
    public int slotmachineUsedTime;

    /// <summary>
    /// Used as a set of card advance stages seen; values stay empty strings.
    /// </summary>
    public Dictionary<int, string> advDic = new Dictionary<int, string>();
    /// <summary>
    /// Used as a set of tinySpot values from evolved cards; values stay empty strings.
    /// </summary>
    public Dictionary<int, string> evoDic = new Dictionary<int, string>();
    /// <summary>
    /// Holds at most one key, "level", with the highest level reported by the equipment event.
    /// </summary>
    public Dictionary<string, int> equipmentDic = new Dictionary<string, int>();
    public Dictionary<int, string> stoneCombineDic = new Dictionary<int, string>();

    private GameActivities()
    {
    }

    /// <summary>
    /// Raised by the result handlers below, each only when it has subscribers; most carry the
    /// display list built by GameTools.GetShowList.
    /// </summary>
    public event GameOpBuyCallBack gameOpBuyCallBack;
    public event GameOpDownloadCallBack gameOpDownloadCallBack;
    public event GameOpAwardCostCallBack gameOpAwardCostCallBack;
    public event GameOpAwardChargeCallBack gameOpAwardChargeCallBack;
    public event GameChargeGiftCallBack gameChargeGiftCallBack;
    public event GetChargeGiftRankCallBack getChargeGiftRankCallBack;
    public event GameQiangZhiFreshCallBack gameQiangZhiFreshCallBack;
    public event GameJiFenExchangeCallBack gameJiFenExchangeCallBack;
    public event GameSaveBrokenPotPoistionCallBack gameSaveBrokenPotPoistionCallBack;
    public event GameDailyChargeCallBack gameDailyChargeCallBack;
    public event GameBonusCallBack gameBonusCallBack;
    public event GameOneCallBack gameOneCallBack;
    public event GameTenCallBack gameTenCallBack;
    public event GameGetLuckyAwarkCallBack gameGetLuckyAwarkCallBack;
    public event GameEquipmentOKCallBack gameEquipmentOKCallBack;
    public event GameStoneGoldOKCallBack gameStoneGoldOKCallBack;
    public event GameSkillFreshOKCallBack gameSkillFreshOKCallBack;
    public event GamePetAdvOKCallBack gamePetAdvOKCallBack;
    public event GamePetEvoOKCallBack gamePetEvoOKCallBack;
    public event GameSlotCallBack gameSlotCallBack;
    public event GameGetCDKPricesOKCallBack gameGetCDKPricesOKCallBack;

    /// <summary>
    /// Created on first read and reused on every later read.
    /// </summary>
    public static GameActivities Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameActivities();
            }
            return instance;
        }
    }

    /// <summary>
    /// Time left in the buy window, from GameTools.GetLeftTime between nowTime and opBuyEndTime;
    /// the other *LeftTime properties repeat this with their own end time.
    /// </summary>
    public TimeSpan opBuyLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, opBuyEndTime);
        }
    }

    /// <summary>
    /// True only when GameTools.BeInTime places nowTime in the buy window; the later window checks
    /// have the same shape with their own start and end.
    /// </summary>
    public bool CanOpBuy
    {
        get
        {
            if (GameTools.BeInTime(nowTime, opBuyStartTime, opBuyEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Builds entries from the client-side ClientOpBuy table rather than server data, taking the
    /// gem price from promote and the purchase cap from buyTime. Appends, so it relies on Init
    /// having just recreated opBuyList.
    /// </summary>
    private void InitOpBuy()
    {
        for (int i = 0; i < ClientOpBuy.Instance.OpBuyCount; i++)
        {
            ClientOpBuyCtrl config = ClientOpBuy.Instance.GetOpBuyCtrl(i);
            GameOpBuyCtrl ctrl = new GameOpBuyCtrl();
            opBuyList.Add(ctrl);
            ctrl.content = config.content;
            ctrl.dropId = config.dropId;
            ctrl.gem = config.promote;
            ctrl.maxCount = config.buyTime;
            ctrl.icon = config.icon;
        }
    }

    /// <summary>
    /// Only sends the request; the result reaches OpBuyCallBack through the server event subscribed
    /// in InitCallBack.
    /// </summary>
    public void OpBuy(string dropId)
    {
        ServerActivities.Instance.OpBuy(dropId);
    }

    /// <summary>
    /// Applies the drops, then copies the gem balance from ServerPlayer into GamePlayer so the
    /// local count matches the server after the purchase, and gives listeners the display list.
    /// </summary>
    private void OpBuyCallBack(int buyCount, List<GameDropCtrl> gameDrop)
    {
        GameDrop.Instance.CheckDrop(gameDrop);
        GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
        if (gameOpBuyCallBack != null)
        {
            gameOpBuyCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public void OpDownload()
    {
        ServerActivities.Instance.OpDownload();
    }

    /// <summary>
    /// Same steps as the buy result: apply drops, sync gems from ServerPlayer, notify with the
    /// display list.
    /// </summary>
    private void OpDownloadCallBack(List<GameDropCtrl> gameDrop)
    {
        GameDrop.Instance.CheckDrop(gameDrop);
        GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
        if (gameOpDownloadCallBack != null)
        {
            gameOpDownloadCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public TimeSpan awardCostLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, opCostEndTime);
        }
    }

    public bool CanAwardCost
    {
        get
        {
            if (GameTools.BeInTime(nowTime, opCostStartTime, opCostEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Makes one tier per costData row, keeping its array position as index and its level as the
    /// gem amount; rows with levels 100 and 500 give tiers (0, 100) and (1, 500).
    /// </summary>
    private void InitAwardCost()
    {
        awardCostNowCost = ServerActivities.Instance.cost.heapCost;
        nowCostIndex = ServerActivities.Instance.cost.nowIndex;
        for (int i = 0; i < ServerActivities.Instance.costData.Length; i++)
        {
            OpCostData data = ServerActivities.Instance.costData[i];
            GameAwardCostCtrl ctrl = new GameAwardCostCtrl();
            costList.Add(ctrl);
            ctrl.index = i;
            ctrl.dropId = data.dropId;
            ctrl.gem = data.level;
        }
    }

    public void OpAwardCost()
    {
        ServerActivities.Instance.OpAwardcost();
    }

    /// <summary>
    /// Reads the new index from the server before applying drops and notifying, so listeners
    /// already see the advanced tier.
    /// </summary>
    private void OpAwardCostCallBack(List<GameDropCtrl> gameDrop)
    {
        nowCostIndex = ServerActivities.Instance.cost.nowIndex;
        GameDrop.Instance.CheckDrop(gameDrop);
        if (gameOpAwardCostCallBack != null)
        {
            gameOpAwardCostCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public TimeSpan awardChargeLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, opChargeEndTime);
        }
    }

    public bool CanAwardCharge
    {
        get
        {
            if (GameTools.BeInTime(nowTime, opChargeStartTime, opChargeEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Makes one tier per chargeData row, with its position as index and its level as the money
    /// amount.
    /// </summary>
    private void InitAwardCharge()
    {
        awardChargeNowCharge = ServerActivities.Instance.charge.heapCharge;
        nowChargeIndex = ServerActivities.Instance.charge.nowIndex;
        for (int i = 0; i < ServerActivities.Instance.chargeData.Length; i++)
        {
            OpChargeData data = ServerActivities.Instance.chargeData[i];
            GameAwardChargeCtrl ctrl = new GameAwardChargeCtrl();
            chargeList.Add(ctrl);
            ctrl.index = i;
            ctrl.dropId = data.dropId;
            ctrl.money = data.level;
        }
    }

    public void OpAwardCharge()
    {
        ServerActivities.Instance.OpAwardCharge();
    }

    /// <summary>
    /// Refreshes the charge index from the server before applying drops and notifying listeners.
    /// </summary>
    private void OpAwardChargeCallBack(List<GameDropCtrl> gameDrop)
    {
        nowChargeIndex = ServerActivities.Instance.charge.nowIndex;
        GameDrop.Instance.CheckDrop(gameDrop);
        if (gameOpAwardChargeCallBack != null)
        {
            gameOpAwardChargeCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public TimeSpan chargeGiftLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, chargeGiftEndTime);
        }
    }

    public bool CanChargeGift
    {
        get
        {
            if (GameTools.BeInTime(nowTime, chargeGiftStartTime, chargeGiftEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Row 0 of chargeGiftData is a header supplying info and topDrops; rows 1 onward become gifts.
    /// A row with level 100 and info "50" yields needPoint 100 and totalCount 50; info must be
    /// integer text or int.Parse throws FormatException. Each gift shows only the first drop of its
    /// drop list.
    /// </summary>
    private void InitChargeGift()
    {
        chargeGiftList = new List<GameChargeGift>();
        chargeGiftRankList = new List<GameChargeGiftRank>();
        info = ServerActivities.Instance.chargeGiftData[0].info;
        nowPoint = ServerActivities.Instance.chargeGift.score;
        topDrops = ServerActivities.Instance.opDropConfigs[ServerActivities.Instance.chargeGiftData[0].dropId];
        for (int i = 1; i < ServerActivities.Instance.chargeGiftData.Length; i++)
        {
            ChargeGiftData data = ServerActivities.Instance.chargeGiftData[i];
            GameChargeGift gift = new GameChargeGift();
            gift.id = data.id;
            gift.needPoint = data.level;
            gift.totalCount = int.Parse(data.info);
            gift.item = ServerActivities.Instance.opDropConfigs[ServerActivities.Instance.chargeGiftData[i].dropId][0];
            chargeGiftList.Add(gift);
        }
    }

    public void ChargeGift(string id)
    {
        ServerActivities.Instance.GetChargeGift(id);
    }

    /// <summary>
    /// Re-reads the score after the claim so spent points are reflected before listeners redraw.
    /// </summary>
    private void ChargeGiftCallBack(List<GameDropCtrl> gameDrop)
    {
        nowPoint = ServerActivities.Instance.chargeGift.score;
        GameDrop.Instance.CheckDrop(gameDrop);
        if (gameChargeGiftCallBack != null)
        {
            gameChargeGiftCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public void GetChargeGiftRank()
    {
        ServerActivities.Instance.GetChargeGiftRank();
    }

    /// <summary>
    /// Stores the received list as-is, then raises a parameterless event; listeners read
    /// chargeGiftRankList for the data.
    /// </summary>
    private void GetChargeGiftRankHandler(List<GameChargeGiftRank> _chargeGiftList)
    {
        chargeGiftRankList = _chargeGiftList;
        if (getChargeGiftRankCallBack != null)
        {
            getChargeGiftRankCallBack();
        }
    }

    public TimeSpan firstBackLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, firstBackEndTime);
        }
    }

    public bool CanFirstBack
    {
        get
        {
            if (GameTools.BeInTime(nowTime, firstBackStartTime, firstBackEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Level of first-back config row 0, read from the server data on each access.
    /// </summary>
    public int FirstDiscount
    {
        get
        {
            return ServerActivities.Instance.opFirstBackConfigs[0].level;
        }
    }

    public void InitFirstBack()
    {
        firstBackInfo = ServerActivities.Instance.opFirstBackConfigs[0].info;
    }

    /// <summary>
    /// Read from opDoubleConfigs row 0 on each access instead of being stored by InitOpTime; with
    /// no rows it returns DateTime.Now, as doubleEndTime does.
    /// </summary>
    public DateTime doubleStartTime
    {
        get
        {
            if (ServerActivities.Instance.opDoubleConfigs != null && ServerActivities.Instance.opDoubleConfigs.Length > 0)
            {
                return Convert.ToDateTime(ServerActivities.Instance.opDoubleConfigs[0].startTime);
            }
            return DateTime.Now;
        }
    }

    public DateTime doubleEndTime
    {
        get
        {
            if (ServerActivities.Instance.opDoubleConfigs != null && ServerActivities.Instance.opDoubleConfigs.Length > 0)
            {
                return Convert.ToDateTime(ServerActivities.Instance.opDoubleConfigs[0].endTime);
            }
            return DateTime.Now;
        }
    }

    public TimeSpan DoubleLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, doubleEndTime);
        }
    }

    /// <summary>
    /// Uses the config-derived double window, so it does not depend on InitOpTime.
    /// </summary>
    public bool CanDoubleCost
    {
        get
        {
            if (GameTools.BeInTime(nowTime, doubleStartTime, doubleEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the dropId of the first CARD-type drop in awardList, or an empty string when there
    /// is none. Reads through the static instance field, which is this same singleton, and needs
    /// awardList built by initZajinGuanInfo.
    /// </summary>
    public string getPetId()
    {
        string petId = string.Empty;
        List<OpDropCtrl> list = instance.awardList;
        foreach (OpDropCtrl drop in list)
        {
            if (drop.dropType == (int)DropType.CARD)
            {
                petId = drop.dropId;
                break;
            }
        }
        return petId;
    }

    /// <summary>
    /// Sends the fresh request; QiangZhiFreshCallBack rebuilds curAwardList from the updated pot
    /// bean.
    /// </summary>
    public void QiangZhiFresh(string freshType)
    {
        ServerActivities.Instance.QiangZhiFresh(freshType);
    }

    /// <summary>
    /// Rebuilds the award list before notifying, so listeners reading curAwardList see the new ids;
    /// the bean itself is passed through.
    /// </summary>
    private void QiangZhiFreshCallBack(OpPotQBean gameDrop)
    {
        InitCurAwardList();
        if (gameQiangZhiFreshCallBack != null)
        {
            gameQiangZhiFreshCallBack(gameDrop);
        }
    }

    public void JiFenExchange(int index, string dropId)
    {
        ServerActivities.Instance.JiFenExchange(index, dropId);
    }

    /// <summary>
    /// Rebuilds soccerChargeList from the pot bean so its counts reflect the exchange, then passes
    /// listeners the unchanged index with the display list.
    /// </summary>
    public void JiFenExchangeCallBack(int index, List<GameDropCtrl> gameDrop)
    {
        InitSoccerChargeList();
        if (gameJiFenExchangeCallBack != null)
        {
            gameJiFenExchangeCallBack(index, GameTools.GetShowList(gameDrop));
        }
    }

    public void SaveZjgAward()
    {
        ServerActivities.Instance.SaveZjgAward();
    }

    /// <summary>
    /// Order matters: the charge rows come from configs and bean items, awardList from the "pot"
    /// drop entry, and curAwardList from the bean's ids.
    /// </summary>
    public void initZajinGuanInfo()
    {
        InitSoccerChargeList();
        awardList = new List<OpDropCtrl>();
        OpDropCtrl[] drops = ServerActivities.Instance.opDropConfigs["pot"];
        awardList = new List<OpDropCtrl>();
        for (int i = 0; i < drops.Length; i++)
        {
            awardList.Add(drops[i]);
        }
        InitCurAwardList();
    }

    /// <summary>
    /// Skips config row 0, which holds the pot window and guanziInfo. A row with id 7, level 3 and
    /// info "10", with bean items {"7": 4}, gives val 4, count 10, level 3; a missing id key leaves
    /// val 0.
    /// </summary>
    public void InitSoccerChargeList()
    {
        OpPotConfigs[] configs = ServerActivities.Instance.opPotConfigs;
        soccerChargeList = new List<SoccerCharge>();
        for (int i = 1; i < configs.Length; i++)
        {
            SoccerCharge charge = new SoccerCharge();
            charge.id = configs[i].id;
            charge.val = 0;
            if (ServerActivities.Instance.opPotQBean.items.ContainsKey(configs[i].id.ToString()))
            {
                charge.val = ServerActivities.Instance.opPotQBean.items[configs[i].id.ToString()];
            }
            charge.dropid = configs[i].dropId;
            charge.count = int.Parse(configs[i].info);
            charge.level = configs[i].level;
            soccerChargeList.Add(charge);
        }
    }

    /// <summary>
    /// Each id is a signed number: a positive n gives entry n-1 not yet taken, anything else gives
    /// entry -n-1 taken. "3,-1" yields (2, not taken) and (0, taken); a 0 yields id -1 marked
    /// taken. ids must hold at least one number, since splitting an empty string gives one empty
    /// piece that int.Parse rejects.
    /// </summary>
    public void InitCurAwardList()
    {
        curAwardList = new List<CurAwardGift>();
        string[] ids = ServerActivities.Instance.opPotQBean.ids.Split(',');
        for (int i = 0; i < ids.Length; i++)
        {
            CurAwardGift gift = new CurAwardGift();
            int value = int.Parse(ids[i]);
            if (value > 0)
            {
                gift.id = value - 1;
                gift.haveGet = false;
            }
            else
            {
                gift.id = -value - 1;
                gift.haveGet = true;
            }
            curAwardList.Add(gift);
        }
    }

    public void SaveBrokenPotPoistion(string freetimes, string index)
    {
        ServerActivities.Instance.SaveBrokenPotPoistion(freetimes, index);
    }

    /// <summary>
    /// Rebuilds curAwardList from the updated bean, then forwards dropId and the raw drop list, not
    /// a display list, to listeners.
    /// </summary>
    public void SaveBrokenPotPoistionCallBack(string dropId, List<GameDropCtrl> gameDrop)
    {
        InitCurAwardList();
        if (gameSaveBrokenPotPoistionCallBack != null)
        {
            gameSaveBrokenPotPoistionCallBack(dropId, gameDrop);
        }
    }

    /// <summary>
    /// Pot window from opPotConfigs row 0 on each access; with no rows both ends fall back to
    /// DateTime.Now.
    /// </summary>
    public DateTime ZaJinGuanStartTime
    {
        get
        {
            if (ServerActivities.Instance.opPotConfigs != null && ServerActivities.Instance.opPotConfigs.Length > 0)
            {
                return Convert.ToDateTime(ServerActivities.Instance.opPotConfigs[0].startTime);
            }
            return DateTime.Now;
        }
    }

    public DateTime ZaJinGuanEndTime
    {
        get
        {
            if (ServerActivities.Instance.opPotConfigs != null && ServerActivities.Instance.opPotConfigs.Length > 0)
            {
                return Convert.ToDateTime(ServerActivities.Instance.opPotConfigs[0].endTime);
            }
            return DateTime.Now;
        }
    }

    public TimeSpan ZaJinGuanLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, ZaJinGuanEndTime);
        }
    }

    public bool CanZaJinGuanCost
    {
        get
        {
            if (GameTools.BeInTime(nowTime, ZaJinGuanStartTime, ZaJinGuanEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Counts comma-separated entries in the bean's idx: "" gives 0, "2,5,8" gives 3.
    /// </summary>
    public int clickTimes
    {
        get
        {
            if (opPotQBean.idx == string.Empty)
            {
                return 0;
            }
            return opPotQBean.idx.Split(',').Length;
        }
    }

    public OpPotQBean opPotQBean
    {
        get
        {
            return ServerActivities.Instance.opPotQBean;
        }
    }

    /// <summary>
    /// Row 0 of opPotConfigs, the same row that supplies the pot window.
    /// </summary>
    public OpPotConfigs guanziInfo
    {
        get
        {
            return ServerActivities.Instance.opPotConfigs[0];
        }
    }

    public string getJinGuanPosition
    {
        get
        {
            return ServerActivities.Instance.opPotQBean.idx.ToString();
        }
    }

    public string getJinGuanIds
    {
        get
        {
            return ServerActivities.Instance.opPotQBean.ids.ToString();
        }
    }

    public TimeSpan equipmentLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, equipmentEndTime);
        }
    }

    public bool CanEquipment
    {
        get
        {
            if (GameTools.BeInTime(nowTime, equipmentStartTime, equipmentEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Unlike most builders, the loop includes row 0, so the info row also becomes an entry. It
    /// then subscribes GameUpdateEquipmentCallBack to the GameEquipment event.
    /// </summary>
    public void InitEquipment()
    {
        equipmentInfo = ServerActivities.Instance.equipmentConfigs[0].info;
        equipmentList = new List<EquipmentCtrl>();
        for (int i = 0; i < ServerActivities.Instance.equipmentConfigs.Length; i++)
        {
            EquipmentCtrl ctrl = new EquipmentCtrl();
            equipmentList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.equipmentConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.equipmentConfigs[i].dropId;
            ctrl.val = ServerActivities.Instance.equipmentConfigs[i].level;
        }
        GameEquipment.Instance.gameUpdateEquipForActiveCallBack += new GameEquipment.GameUpdateEquipForActiveCallBack(GameUpdateEquipmentCallBack);
    }

    /// <summary>
    /// Keeps only the highest level seen: reports of 3, 5, then 4 leave "level" at 5.
    /// </summary>
    private void GameUpdateEquipmentCallBack(int level)
    {
        if (!equipmentDic.ContainsKey("level"))
        {
            equipmentDic.Add("level", level);
        }
        else
        {
            int oldLevel = equipmentDic["level"];
            if (level > oldLevel)
            {
                equipmentDic["level"] = level;
            }
        }
    }

    public TimeSpan groupBuyLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, groupBuyEndTime);
        }
    }

    /// <summary>
    /// Row 0's info must split into at least six '_' parts: two prices, a numeric coin type, then
    /// name, description and activity text. "120_90_3_A_B_C" gives prices 120 and 90. An underscore
    /// inside the name or descriptions shifts the later fields. Rows 1 onward become tiers whose
    /// count is the row's level.
    /// </summary>
    public void InitGroupBuy()
    {
        string groupBuyInfo = ServerActivities.Instance.opLimitedGroupbuyConfigs[0].info;
        groupBuyDropId = ServerActivities.Instance.opLimitedGroupbuyConfigs[0].dropId;
        string[] parts = groupBuyInfo.Split('_');
        groupBuyPrePrice = int.Parse(parts[0]);
        groupBuyNowPrice = int.Parse(parts[1]);
        coinType = (DropType)int.Parse(parts[2]);
        groupBuyName = parts[3];
        groupBuyDesc = parts[4];
        groupBuyActivityDesc = parts[5];
        groupBuyList = new List<GroupBuyCtrl>();
        for (int i = 1; i < ServerActivities.Instance.opLimitedGroupbuyConfigs.Count; i++)
        {
            GroupBuyCtrl ctrl = new GroupBuyCtrl();
            groupBuyList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.opLimitedGroupbuyConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.opLimitedGroupbuyConfigs[i].dropId;
            ctrl.count = ServerActivities.Instance.opLimitedGroupbuyConfigs[i].level;
        }
        selfGroupBuyCount = ServerActivities.Instance.opLimitedGroupbuyQBean.count;
    }

    public bool CanGroupBuy
    {
        get
        {
            if (GameTools.BeInTime(nowTime, groupBuyStartTime, groupBuyEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public TimeSpan stoneCombineLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, stoneCombineEndTime);
        }
    }

    /// <summary>
    /// All rows, row 0 included, become entries; row 0 also supplies the info text.
    /// </summary>
    public void InitStoneCombine()
    {
        stoneCombineInfo = ServerActivities.Instance.opStoneCombineConfigs[0].info;
        stoneCombineList = new List<StoneCombineCtrl>();
        for (int i = 0; i < ServerActivities.Instance.opStoneCombineConfigs.Count; i++)
        {
            StoneCombineCtrl ctrl = new StoneCombineCtrl();
            stoneCombineList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.opStoneCombineConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.opStoneCombineConfigs[i].dropId;
            ctrl.val = ServerActivities.Instance.opStoneCombineConfigs[i].level;
        }
    }

    private void StoneCombineBack(int level)
    {
        if (!stoneCombineDic.ContainsKey(level))
        {
            stoneCombineDic.Add(level, string.Empty);
        }
    }

    public bool CanStoneCombine
    {
        get
        {
            if (GameTools.BeInTime(nowTime, stoneCombineStartTime, stoneCombineEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public TimeSpan dailyCostLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, dailyCostEndTime);
        }
    }

    /// <summary>
    /// Rows 1 onward become tiers, so a 1-based number k in DailyResDropId maps to
    /// dailyCostList[k-1], which is config row k. With dropId "2_3", titleDropId is tier 1's drop
    /// id and titleDailyCostDrop is index 2 of that drop list.
    /// </summary>
    public void InitDailyCost()
    {
        titleCost = ServerActivities.Instance.opDailyCostConfigs[0].level;
        DailyResDropId = ServerActivities.Instance.opDailyCostConfigs[0].dropId.Split('_');
        dailyCostNowCount = ServerActivities.Instance.opDailyCostQBean.count;
        dailyCostList = new List<DailyCostCtrl>();
        for (int i = 1; i < ServerActivities.Instance.opDailyCostConfigs.Count; i++)
        {
            DailyCostCtrl ctrl = new DailyCostCtrl();
            dailyCostList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.opDailyCostConfigs[i].id;
            ctrl.count = ServerActivities.Instance.opDailyCostConfigs[i].level;
            ctrl.dropId = ServerActivities.Instance.opDailyCostConfigs[i].dropId;
        }
        int titleIndex = int.Parse(DailyResDropId[0]) - 1;
        int dropIndex = int.Parse(DailyResDropId[1]) - 1;
        titleDropId = dailyCostList[titleIndex].dropId;
        OpDropCtrl[] drops = ServerActivities.Instance.opDropConfigs[titleDropId];
        titleDailyCostDrop = drops[dropIndex];
    }

    /// <summary>
    /// Adds only decreases: pre 500, now 320 adds 180, while a rise in gems adds nothing.
    /// </summary>
    public void CostGemCallBack(int pre, int now)
    {
        if (now < pre)
        {
            int cost = pre - now;
            dailyCostNowCount += cost;
        }
    }

    public bool CanDailyCost
    {
        get
        {
            if (GameTools.BeInTime(nowTime, dailyCostStartTime, dailyCostEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public TimeSpan skillRefLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, skillRefEndTime);
        }
    }

    /// <summary>
    /// All skill config rows become entries, row 0 included; the starting count comes from the
    /// server bean.
    /// </summary>
    public void InitSkillRef()
    {
        skillRefInfo = ServerActivities.Instance.skillFreshConfig[0].info;
        skillRefCount = ServerActivities.Instance.opSkillQBean.count;
        skillRefList = new List<SkillRefCtrl>();
        for (int i = 0; i < ServerActivities.Instance.skillFreshConfig.Length; i++)
        {
            SkillRefCtrl ctrl = new SkillRefCtrl();
            skillRefList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.skillFreshConfig[i].id;
            ctrl.dropId = ServerActivities.Instance.skillFreshConfig[i].dropId;
            ctrl.count = ServerActivities.Instance.skillFreshConfig[i].level;
        }
        // Removes any earlier subscription before adding, so repeated calls keep a single handler
        // and each skill rotation counts once.
        GameCards.Instance.gameRotateSkillOKCallBack -= new GameCards.GameRotateSkillOKCallBack(SkillRefCallBack);
        GameCards.Instance.gameRotateSkillOKCallBack += new GameCards.GameRotateSkillOKCallBack(SkillRefCallBack);
    }

    /// <summary>
    /// Increments the server bean's count as well as the local mirror, so a later InitSkillRef
    /// reads the same total; nothing happens if the bean is null.
    /// </summary>
    private void SkillRefCallBack(string id)
    {
        if (ServerActivities.Instance.opSkillQBean != null)
        {
            ServerActivities.Instance.opSkillQBean.count++;
            skillRefCount = ServerActivities.Instance.opSkillQBean.count;
        }
    }

    public bool CanSkillRef
    {
        get
        {
            if (GameTools.BeInTime(nowTime, skillRefStartTime, skillRefEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public TimeSpan stoneLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, stoneEndTime);
        }
    }

    /// <summary>
    /// All stone config rows become entries, row 0 included; the count starts from the server stone
    /// bean.
    /// </summary>
    public void InitStone()
    {
        stoneInfo = ServerActivities.Instance.OpStoneGoldConfigs[0].info;
        stoneCount = ServerActivities.Instance.opStoneGoldQBean.count;
        stoneList = new List<StoneCtrl>();
        for (int i = 0; i < ServerActivities.Instance.OpStoneGoldConfigs.Length; i++)
        {
            StoneCtrl ctrl = new StoneCtrl();
            stoneList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.OpStoneGoldConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.OpStoneGoldConfigs[i].dropId;
            ctrl.count = ServerActivities.Instance.OpStoneGoldConfigs[i].level;
        }
        // Removes any earlier subscriptions before adding, so repeated calls keep a single handler
        // each and stoneCount grows once per draw.
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack -= new GameLuckyCat.GameMiaoMiaoZhaoCaiOnceOkCallBack(MiaoMiaoOneCallBack);
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiMulOkCallBack -= new GameLuckyCat.GameMiaoMiaoZhaoCaiMulOkCallBack(MiaoMiaoSomeCallBack);
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack += new GameLuckyCat.GameMiaoMiaoZhaoCaiOnceOkCallBack(MiaoMiaoOneCallBack);
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiMulOkCallBack += new GameLuckyCat.GameMiaoMiaoZhaoCaiMulOkCallBack(MiaoMiaoSomeCallBack);
    }

    /// <summary>
    /// A single draw adds one to stoneCount.
    /// </summary>
    private void MiaoMiaoOneCallBack()
    {
        stoneCount++;
        Debug.Log("MiaoMiaoCallBack");
    }

    /// <summary>
    /// A multi draw adds the reported count, such as 10 for a ten-draw.
    /// </summary>
    private void MiaoMiaoSomeCallBack(int count)
    {
        stoneCount += count;
        Debug.Log("MiaoMiaoCallBack");
    }

    public bool CanStone
    {
        get
        {
            if (GameTools.BeInTime(nowTime, stoneStartTime, stoneEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public TimeSpan petAdvLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, petAdvEndTime);
        }
    }

    public bool CanPetAdv
    {
        get
        {
            if (GameTools.BeInTime(nowTime, petAdvStartTime, petAdvEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// All advance config rows become entries; GamePetAdvCallBack(int) is subscribed to the card
    /// advance event.
    /// </summary>
    public void InitPetAdv()
    {
        petAdvInfo = ServerActivities.Instance.opPetAdvanceConfigs[0].info;
        petAdvList = new List<PetAdvCtrl>();
        for (int i = 0; i < ServerActivities.Instance.opPetAdvanceConfigs.Length; i++)
        {
            PetAdvCtrl ctrl = new PetAdvCtrl();
            petAdvList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.opPetAdvanceConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.opPetAdvanceConfigs[i].dropId;
            ctrl.val = ServerActivities.Instance.opPetAdvanceConfigs[i].level;
        }
        GameCards.Instance.gameAdvancedCardOKCallBack += new GameCards.GameAdvancedCardOKCallBack(GamePetAdvCallBack);
    }

    /// <summary>
    /// Records each stage once; repeats of the same stage are ignored.
    /// </summary>
    private void GamePetAdvCallBack(int stage)
    {
        Debug.Log("AdvCallBack:" + stage.ToString());
        if (!advDic.ContainsKey(stage))
        {
            advDic.Add(stage, string.Empty);
        }
    }

    public TimeSpan petEvoLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, petEvoEndTime);
        }
    }

    public bool CanPetEvo
    {
        get
        {
            if (GameTools.BeInTime(nowTime, petEvoStartTime, petEvoEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The evolve event's delegate type GameEvolutionCallBack selects the GameCardCtrl overload of
    /// GamePetAdvCallBack, which fills evoDic rather than advDic.
    /// </summary>
    public void InitPetEvo()
    {
        petEvoInfo = ServerActivities.Instance.opPetEvolveConfigs[0].info;
        petEvoList = new List<PetEvoCtrl>();
        for (int i = 0; i < ServerActivities.Instance.opPetEvolveConfigs.Length; i++)
        {
            PetEvoCtrl ctrl = new PetEvoCtrl();
            petEvoList.Add(ctrl);
            ctrl.id = ServerActivities.Instance.opPetEvolveConfigs[i].id;
            ctrl.dropId = ServerActivities.Instance.opPetEvolveConfigs[i].dropId;
            ctrl.val = ServerActivities.Instance.opPetEvolveConfigs[i].level;
        }
        GameCards.Instance.gameEvolveCardOKCallBack += new GameCards.GameEvolutionCallBack(GamePetAdvCallBack);
    }

    /// <summary>
    /// Records each card's tinySpot once in evoDic; repeated values are ignored.
    /// </summary>
    private void GamePetAdvCallBack(GameCardCtrl card)
    {
        if (!evoDic.ContainsKey(card.data.tinySpot))
        {
            evoDic.Add(card.data.tinySpot, string.Empty);
        }
    }

    public TimeSpan singleBackLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, singleBackEndTime);
        }
    }

    public bool CanSingleBack
    {
        get
        {
            if (GameTools.BeInTime(nowTime, singleBackStartTime, singleBackEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One entry per single-back row, row 0 included, each carrying only that row's dropId.
    /// </summary>
    public void InitSingleBack()
    {
        singleList = new List<SingleBackCtrl>();
        singleBackInfo = ServerActivities.Instance.opSingleBackConfigs[0].info;
        for (int i = 0; i < ServerActivities.Instance.opSingleBackConfigs.Length; i++)
        {
            SingleBackCtrl ctrl = new SingleBackCtrl();
            singleList.Add(ctrl);
            ctrl.allVal = ServerActivities.Instance.opSingleBackConfigs[i].dropId;
        }
    }

    public TimeSpan mysteryLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, mysteryEndTime);
        }
    }

    public bool CanMystery
    {
        get
        {
            if (GameTools.BeInTime(nowTime, mysteryStartTime, mysteryEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public void InitMystery()
    {
        mysteryInfo = ServerActivities.Instance.opMysteryShopConfigs[0].info;
    }

    /// <summary>
    /// Level of mystery shop row 0, read from the server data on each access.
    /// </summary>
    public int MysteryDiscount
    {
        get
        {
            return ServerActivities.Instance.opMysteryShopConfigs[0].level;
        }
    }

    public TimeSpan dailyChargeLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, dailyChargeEndTime);
        }
    }

    /// <summary>
    /// Any nonzero isRecharge counts as charged today.
    /// </summary>
    public bool beChargeToday
    {
        get
        {
            if (ServerActivities.Instance.dailyCharge.isRecharge == 0)
            {
                return false;
            }
            return true;
        }
    }

    public bool CanDailyCharge
    {
        get
        {
            if (GameTools.BeInTime(nowTime, dailyChargeStartTime, dailyChargeEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// With haveGetCount 2, canGetCount 4 and six rows, entries 0-1 are claimed, 2-3 are claimable,
    /// and 4-5 keep their default canGet. Appends to dailyChargeList, which Init creates.
    /// </summary>
    private void InitDailyCharge()
    {
        haveGetCount = ServerActivities.Instance.dailyCharge.prevDay;
        canGetCount = ServerActivities.Instance.dailyCharge.heapDay;
        for (int i = 0; i < ServerActivities.Instance.dailyChargeData.Length; i++)
        {
            GameDailyCharge charge = new GameDailyCharge();
            charge.drops = ServerActivities.Instance.opDropConfigs[ServerActivities.Instance.dailyChargeData[i].dropId];
            if (i + 1 <= haveGetCount)
            {
                charge.haveGet = true;
            }
            else
            {
                charge.haveGet = false;
                if (i + 1 <= canGetCount)
                {
                    charge.canGet = true;
                }
            }
            dailyChargeList.Add(charge);
        }
    }

    public void DailyCharge()
    {
        ServerActivities.Instance.DailyCharge();
    }

    /// <summary>
    /// Marks the entry at the claimed count and then advances it, so claims go in list order: count
    /// 2 marks entry 2 and becomes 3.
    /// </summary>
    private void DailyChargeCallBack(List<GameDropCtrl> gameDrop)
    {
        GameDrop.Instance.CheckDrop(gameDrop);
        dailyChargeList[haveGetCount].haveGet = true;
        haveGetCount++;
        if (gameDailyChargeCallBack != null)
        {
            gameDailyChargeCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    /// <summary>
    /// Unlocks the next reward only inside the window, when the server has no charge recorded today
    /// and rows remain. With canGetCount 4 of 6, entry 4 becomes claimable, the count becomes 5 and
    /// the server bean's heapDay rises to match.
    /// </summary>
    public void Pay()
    {
        try
        {
            if (CanDailyCharge && !beChargeToday && canGetCount < dailyChargeList.Count)
            {
                dailyChargeList[canGetCount].canGet = true;
                canGetCount++;
                ServerActivities.Instance.dailyCharge.heapDay++;
            }
        }
        catch
        {
        }
    }

    public void ResetEveryDayData()
    {
    }

    public TimeSpan bonusLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, bonusEndTime);
        }
    }

    public bool CanBonus
    {
        get
        {
            if (GameTools.BeInTime(nowTime, bonusStartTime, bonusEndTime))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Reads only bonus row 0: its drops, its level as the claim limit, and its info split on '_'
    /// into title and text, which needs at least two parts.
    /// </summary>
    private void InitBonus()
    {
        bonus = new GameBonus();
        string dropId = ServerActivities.Instance.bonusData[0].dropId;
        bonus.drops = ServerActivities.Instance.opDropConfigs[dropId];
        bonus.canGetCount = ServerActivities.Instance.bonusData[0].level;
        bonus.haveGetCount = ServerActivities.Instance.bonus.heapDay;
        bonus.haveGetToday = ServerActivities.Instance.bonus.haveGetToday;
        string[] parts = ServerActivities.Instance.bonusData[0].info.Split('_');
        bonus.title = parts[0];
        bonus.info = parts[1];
    }

    public void OpBonus()
    {
        ServerActivities.Instance.OpBonus();
    }

    /// <summary>
    /// Counts the claim and sets haveGetToday locally, matching what the server recorded, before
    /// listeners redraw.
    /// </summary>
    private void OpBonusCallBack(List<GameDropCtrl> gameDrop)
    {
        GameDrop.Instance.CheckDrop(gameDrop);
        bonus.haveGetCount++;
        bonus.haveGetToday = true;
        if (gameBonusCallBack != null)
        {
            gameBonusCallBack(GameTools.GetShowList(gameDrop));
        }
    }

    public TimeSpan luckyLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, luckyEndTime);
        }
    }

    public bool CanLucky
    {
        get
        {
            if (GameTools.BeInTime(nowTime, luckyStartTime, luckyEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public void GameLuckyOne()
    {
        ServerActivities.Instance.ServerLuckyOne();
    }

    /// <summary>
    /// Adds one draw's points, then spends a free draw if any remain; otherwise it subtracts
    /// configGemCost from ServerPlayer's gems and writes that back with unchanged gold (gems 1000
    /// at cost 50 become 950). Listeners get the raw drop list.
    /// </summary>
    public void GameOneHandler(List<GameDropCtrl> drop)
    {
        GameDrop.Instance.CheckDrop(drop);
        MyPoint += configPointGet;
        if (remainFreeTime > 0)
        {
            remainFreeTime--;
        }
        else
        {
            int gem = ServerPlayer.Instance.data.gem - configGemCost;
            ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
        }
        if (gameOneCallBack != null)
        {
            gameOneCallBack(drop);
        }
    }

    public void GameLuckyTen()
    {
        ServerActivities.Instance.ServerLuckyTen();
    }

    /// <summary>
    /// A ten-draw uses free draws first and charges gems only for the rest. Free 12 leaves 2 with
    /// no charge; free 3 at cost 20 charges 20*7 = 140 and leaves 0; free 0 charges 200. Points
    /// rise by ten draws' worth.
    /// </summary>
    public void GameTenHandler(List<GameDropCtrl> drop)
    {
        GameDrop.Instance.CheckDrop(drop);
        MyPoint += configPointGet * 10;
        if (remainFreeTime >= 10)
        {
            remainFreeTime -= 10;
        }
        else if (remainFreeTime > 0)
        {
            int gem = ServerPlayer.Instance.data.gem - configGemCost * (10 - remainFreeTime);
            ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
            remainFreeTime = 0;
        }
        else
        {
            int gem = ServerPlayer.Instance.data.gem - configGemCost * 10;
            ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
        }
        if (gameTenCallBack != null)
        {
            gameTenCallBack(drop);
        }
    }

    public void GameGetLuckyAwark(string dropid)
    {
        ServerActivities.Instance.ServerGetLuckyBoxAwark(dropid);
    }

    /// <summary>
    /// Marks the box whose dropId equals awarkId as claimed; configBox must hold such a box.
    /// </summary>
    public void GameGetLuckyAwarkHandler(List<GameDropCtrl> drop, string awarkId)
    {
        GameDrop.Instance.CheckDrop(drop);
        configBox.Find(x => x.dropId == awarkId).isReward = true;
        if (gameGetLuckyAwarkCallBack != null)
        {
            gameGetLuckyAwarkCallBack(GameTools.GetShowList(drop));
        }
    }

    /// <summary>
    /// Row 0 of luckyData holds draw settings and the draw item drops; rows 1 onward become point
    /// boxes. A box's isReward comes from award beans whose flag equals its dropId, with status 0
    /// meaning not claimed. If several match, the last one wins; with no match it keeps its
    /// default.
    /// </summary>
    private void InitLucky()
    {
        MyPoint = ServerActivities.Instance.opLuckyBean.heapScore;
        remainFreeTime = ServerActivities.Instance.opLuckyBean.remainFree;
        configFreeTime = ServerActivities.Instance.luckyData[0].FreeTime;
        configGemCost = ServerActivities.Instance.luckyData[0].GemCost;
        configPointGet = ServerActivities.Instance.luckyData[0].PointGet;
        configBox = new List<JiFenBox>();
        for (int i = 1; i < ServerActivities.Instance.luckyData.Length; i++)
        {
            JiFenBox box = new JiFenBox();
            box.id = ServerActivities.Instance.luckyData[i].id;
            box.dropId = ServerActivities.Instance.luckyData[i].dropId;
            box.level = ServerActivities.Instance.luckyData[i].level;
            if (ServerActivities.Instance.opLuckyAwardBeans.Length == 0)
            {
                box.isReward = false;
            }
            else
            {
                foreach (LuckyAwardFeedBack feedBack in ServerActivities.Instance.opLuckyAwardBeans)
                {
                    if (feedBack.flag == box.dropId)
                    {
                        if (feedBack.status == 0)
                        {
                            box.isReward = false;
                        }
                        else
                        {
                            box.isReward = true;
                        }
                    }
                }
            }
            configBox.Add(box);
        }
        configDrawItem = ServerActivities.Instance.opDropConfigs[ServerActivities.Instance.luckyData[0].dropId];
    }

    /// <summary>
    /// Parses the server time with Convert.ToDateTime using the current culture, then passes the
    /// same string to GameNewActivity's InitNewNowTime through MonoManager.
    /// </summary>
    public void InitNowTime(string val)
    {
        nowTime = Convert.ToDateTime(val);
        MonoManager.Ins.InvokeDllMethod("GameNewActivity", "InitNewNowTime", true, new ParamData[] { new ParamData(typeof(string), val) });
    }

    /// <summary>
    /// Each entry sets the window matching its type; a later entry of the same type overwrites an
    /// earlier one, and unknown types are skipped. Without a list, the windows named in the null
    /// branch get both ends from DateTime.Now. Stone, equipment, pet, group-buy, stone-combine and
    /// daily-cost windows keep their earlier values, and nothing is forwarded.
    /// </summary>
    public void InitOpTime(List<OpTimeCtrl> optimes)
    {
        if (optimes == null)
        {
            optimes = new List<OpTimeCtrl>();
            opChargeStartTime = DateTime.Now;
            opChargeEndTime = DateTime.Now;
            opCostStartTime = DateTime.Now;
            opCostEndTime = DateTime.Now;
            opBuyStartTime = DateTime.Now;
            opBuyEndTime = DateTime.Now;
            dailyChargeStartTime = DateTime.Now;
            dailyChargeEndTime = DateTime.Now;
            bonusStartTime = DateTime.Now;
            bonusEndTime = DateTime.Now;
            luckyStartTime = DateTime.Now;
            luckyEndTime = DateTime.Now;
            chargeGiftStartTime = DateTime.Now;
            chargeGiftEndTime = DateTime.Now;
            singleBackStartTime = DateTime.Now;
            singleBackEndTime = DateTime.Now;
            firstBackStartTime = DateTime.Now;
            firstBackEndTime = DateTime.Now;
            mysteryStartTime = DateTime.Now;
            mysteryEndTime = DateTime.Now;
            skillRefStartTime = DateTime.Now;
            skillRefEndTime = DateTime.Now;
            return;
        }
        for (int i = 0; i < optimes.Count; i++)
        {
            switch ((OpTimeType)optimes[i].type)
            {
                case OpTimeType.CHARGE:
                    opChargeStartTime = Convert.ToDateTime(optimes[i].start);
                    opChargeEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.COST:
                    opCostStartTime = Convert.ToDateTime(optimes[i].start);
                    opCostEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.BUY:
                    opBuyStartTime = Convert.ToDateTime(optimes[i].start);
                    opBuyEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.DailyCharge:
                    dailyChargeStartTime = Convert.ToDateTime(optimes[i].start);
                    dailyChargeEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.Bonus:
                    bonusStartTime = Convert.ToDateTime(optimes[i].start);
                    bonusEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.Lucky:
                    luckyStartTime = Convert.ToDateTime(optimes[i].start);
                    luckyEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.Gift:
                    chargeGiftStartTime = Convert.ToDateTime(optimes[i].start);
                    chargeGiftEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.FirstBack:
                    firstBackStartTime = Convert.ToDateTime(optimes[i].start);
                    firstBackEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                // The double window is not stored; doubleStartTime and doubleEndTime read it from
                // opDoubleConfigs instead.
                case OpTimeType.Double:
                    break;
                case OpTimeType.Stone:
                    stoneStartTime = Convert.ToDateTime(optimes[i].start);
                    stoneEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.Equipment:
                    equipmentStartTime = Convert.ToDateTime(optimes[i].start);
                    equipmentEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.MyStory:
                    mysteryStartTime = Convert.ToDateTime(optimes[i].start);
                    mysteryEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.PetAdv:
                    petAdvStartTime = Convert.ToDateTime(optimes[i].start);
                    petAdvEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.PetEvo:
                    petEvoStartTime = Convert.ToDateTime(optimes[i].start);
                    petEvoEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.SkillFresh:
                    skillRefStartTime = Convert.ToDateTime(optimes[i].start);
                    skillRefEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
                case OpTimeType.SingleBack:
                    singleBackStartTime = Convert.ToDateTime(optimes[i].start);
                    singleBackEndTime = Convert.ToDateTime(optimes[i].end);
                    break;
            }
        }
        // Forwards the full time list to GameNewActivity only on the non-null path.
        MonoManager.Ins.InvokeDllMethod("GameNewActivity", "InitNewOpTime", true, new ParamData[] { new ParamData(typeof(List<OpTimeCtrl>), optimes) });
    }

    /// <summary>
    /// Recreates the four lists that the cost, charge, buy and daily-charge builders append to; the
    /// other lists are created inside their own builders.
    /// </summary>
    public override void Init()
    {
        base.Init();
        costList = new List<GameAwardCostCtrl>();
        chargeList = new List<GameAwardChargeCtrl>();
        opBuyList = new List<GameOpBuyCtrl>();
        dailyChargeList = new List<GameDailyCharge>();
        InitCallBack();
    }

    /// <summary>
    /// Builds each event only when its window contains nowTime, so nowTime and the windows must
    /// already be set. The pot event's window comes from its config rows, not from InitOpTime.
    /// </summary>
    public override void InitGameData()
    {
        // Must come first, because CanSlot reads the used count.
        slotmachineUsedTime = ServerActivities.Instance.slotmachineUsedTime;
        if (CanSlot)
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Slot, true);
        }
        if (CanAwardCost)
        {
            InitAwardCost();
        }
        if (CanAwardCharge)
        {
            InitAwardCharge();
        }
        if (CanOpBuy)
        {
            InitOpBuy();
        }
        if (CanDailyCharge)
        {
            InitDailyCharge();
        }
        if (CanSingleBack)
        {
            InitSingleBack();
        }
        if (CanBonus)
        {
            InitBonus();
        }
        if (CanLucky)
        {
            InitLucky();
        }
        if (CanChargeGift)
        {
            InitChargeGift();
        }
        if (CanFirstBack)
        {
            InitFirstBack();
        }
        if (CanMystery)
        {
            InitMystery();
        }
        if (CanSkillRef)
        {
            InitSkillRef();
        }
        if (CanPetAdv)
        {
            InitPetAdv();
        }
        if (CanPetEvo)
        {
            InitPetEvo();
        }
        if (CanStone)
        {
            InitStone();
        }
        if (CanEquipment)
        {
            InitEquipment();
        }
        if (CanZaJinGuanCost)
        {
            initZajinGuanInfo();
        }
    }

    /// <summary>
    /// Gem price of the next slot use, looked up by the number of uses so far.
    /// </summary>
    public int SlotGem
    {
        get
        {
            return ClientBaseConfig.Instance.data.GetSlotGem(slotmachineUsedTime);
        }
    }

    /// <summary>
    /// False once uses equal the configured maximum; otherwise true only if the player has enough
    /// gems for the next use and has reached the slot's open level.
    /// </summary>
    public bool CanSlot
    {
        get
        {
            if (slotmachineUsedTime == ClientBaseConfig.Instance.data.GetSlotMaxCount())
            {
                return false;
            }
            if (GamePlayer.Instance.data.gem >= SlotGem && GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Activity_Slot))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True while uses remain below the configured maximum.
    /// </summary>
    public bool SlotMax
    {
        get
        {
            if (slotmachineUsedTime < ClientBaseConfig.Instance.data.GetSlotMaxCount())
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Subscribes only when InitData reports a first login; otherwise it returns without adding
    /// handlers. Each call that passes the check adds one handler per server event.
    /// </summary>
    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerActivities.Instance.serverSlotCallBack += new ServerActivities.ServerSlotCallBack(SlotCallBack);
        ServerActivities.Instance.sendCDKCallBack += new ServerActivities.SendCDKCallBack(SendCDKCallBack);
        ServerActivities.Instance.opBuyCallBack += new ServerActivities.OpBuyCallBack(OpBuyCallBack);
        ServerActivities.Instance.opDownloadCallBack += new ServerActivities.OpDownloadCallBack(OpDownloadCallBack);
        ServerActivities.Instance.opAwardcostCallBack += new ServerActivities.OpAwardcostCallBack(OpAwardCostCallBack);
        ServerActivities.Instance.opAwardChargeCallBack += new ServerActivities.OpAwardChargeCallBack(OpAwardChargeCallBack);
        ServerActivities.Instance.dailyChargeCallBack += new ServerActivities.DailyChargeCallBack(DailyChargeCallBack);
        ServerActivities.Instance.opBonusCallBack += new ServerActivities.OpBonusCallBack(OpBonusCallBack);
        ServerActivities.Instance.serverOneCallBack += new ServerActivities.ServerOneCallBack(GameOneHandler);
        ServerActivities.Instance.serverLuckyTenCallBack += new ServerActivities.ServerLuckyTenCallBack(GameTenHandler);
        ServerActivities.Instance.serverGetAwarkCallBack += new ServerActivities.ServerGetAwarkCallBack(GameGetLuckyAwarkHandler);
        ServerActivities.Instance.chargeGiftCallBack += new ServerActivities.ChargeGiftCallBack(ChargeGiftCallBack);
        ServerActivities.Instance.getChargeGiftRankCallBack += new ServerActivities.GetChargeGiftRankCallBack(GetChargeGiftRankHandler);
        ServerActivities.Instance.serverOpEquipmentCallBack += new ServerActivities.ServerOpEquipmentCallBack(GameEquipmentCallBack);
        ServerActivities.Instance.serverStoneGoldCallBack += new ServerActivities.ServerStoneGoldCallBack(GameStoneGoldCallBack);
        ServerActivities.Instance.serverSkillFreshCallBack += new ServerActivities.ServerSkillFreshCallBack(GameSkillFreshCallBack);
        // The ServerOpPetAdvCallBack delegate type selects the List<GameDropCtrl> overload of
        // GamePetAdvCallBack, not the card-event overloads.
        ServerActivities.Instance.serverOpPetAdvCallBack += new ServerActivities.ServerOpPetAdvCallBack(GamePetAdvCallBack);
        ServerActivities.Instance.serverOpPetEvoCallBack += new ServerActivities.ServerOpPetEvoCallBack(GamePetEvoCallBack);
        ServerActivities.Instance.qiangZhiFreshCallBack += new ServerActivities.QiangZhiFreshCallBack(QiangZhiFreshCallBack);
        ServerActivities.Instance.jiFenExchangeCallBack += new ServerActivities.JiFenExchangeCallBack(JiFenExchangeCallBack);
        ServerActivities.Instance.saveBrokenPotPoistionCallBack += new ServerActivities.SaveBrokenPotPoistionCallBack(SaveBrokenPotPoistionCallBack);
    }

    public void GameOPEquipment(string id)
    {
        ServerActivities.Instance.ServerOpEquipment(id);
    }

    /// <summary>
    /// This and the stone, skill, pet advance and pet evolve result handlers below share one
    /// pattern: apply drops through GameDrop, then notify with the display list.
    /// </summary>
    private void GameEquipmentCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gameEquipmentOKCallBack != null)
        {
            gameEquipmentOKCallBack(GameTools.GetShowList(drops));
        }
    }

    public void GameStoneGold(string id)
    {
        ServerActivities.Instance.ServerStoneGold(id);
    }

    private void GameStoneGoldCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gameStoneGoldOKCallBack != null)
        {
            gameStoneGoldOKCallBack(GameTools.GetShowList(drops));
        }
    }

    public void GameSkillFresh(string id)
    {
        ServerActivities.Instance.ServerSkillFresh(id);
    }

    private void GameSkillFreshCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gameSkillFreshOKCallBack != null)
        {
            gameSkillFreshOKCallBack(GameTools.GetShowList(drops));
        }
    }

    public void GamePetAdv(string id)
    {
        ServerActivities.Instance.ServerOpPetAdv(id);
    }

    private void GamePetAdvCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gamePetAdvOKCallBack != null)
        {
            gamePetAdvOKCallBack(GameTools.GetShowList(drops));
        }
    }

    public void GamePetEvo(string id)
    {
        ServerActivities.Instance.ServerOpPetEvo(id);
    }

    private void GamePetEvoCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gamePetEvoOKCallBack != null)
        {
            gamePetEvoOKCallBack(GameTools.GetShowList(drops));
        }
    }

    public void Slot()
    {
        ServerActivities.Instance.ServerSlot();
    }

    /// <summary>
    /// Syncs gems from ServerPlayer and counts the use before checking CanSlot, so the remind badge
    /// turns off once the next use is unaffordable or the cap is reached. The gem argument is
    /// passed through unchanged.
    /// </summary>
    public void SlotCallBack(int gem)
    {
        GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
        slotmachineUsedTime++;
        if (!CanSlot)
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Slot, false);
        }
        if (gameSlotCallBack != null)
        {
            gameSlotCallBack(gem);
        }
    }

    public void SendCDK(string cdk)
    {
        ServerActivities.Instance.SendCDK(cdk);
    }

    /// <summary>
    /// Applies the code's drops and notifies listeners with the display list.
    /// </summary>
    private void SendCDKCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        if (gameGetCDKPricesOKCallBack != null)
        {
            gameGetCDKPricesOKCallBack(GameTools.GetShowList(drops));
        }
    }

    /// <summary>
    /// Delegates taking GetItemCtrl lists receive GameTools.GetShowList output; GameOneCallBack,
    /// GameTenCallBack and GameSaveBrokenPotPoistionCallBack receive the raw GameDropCtrl list
    /// instead.
    /// </summary>
    public delegate void GameBonusCallBack(List<GetItemCtrl> list);
    public delegate void GameChargeGiftCallBack(List<GetItemCtrl> list);
    public delegate void GameDailyChargeCallBack(List<GetItemCtrl> list);
    public delegate void GameEquipmentOKCallBack(List<GetItemCtrl> list);
    public delegate void GameGetCDKPricesOKCallBack(List<GetItemCtrl> list);
    public delegate void GameGetLuckyAwarkCallBack(List<GetItemCtrl> drop);
    public delegate void GameJiFenExchangeCallBack(int index, List<GetItemCtrl> gameDrop);
    public delegate void GameOneCallBack(List<GameDropCtrl> drop);
    public delegate void GameOpAwardChargeCallBack(List<GetItemCtrl> list);
    public delegate void GameOpAwardCostCallBack(List<GetItemCtrl> list);
    public delegate void GameOpBuyCallBack(List<GetItemCtrl> list);
    public delegate void GameOpDownloadCallBack(List<GetItemCtrl> list);
    public delegate void GamePetAdvOKCallBack(List<GetItemCtrl> list);
    public delegate void GamePetEvoOKCallBack(List<GetItemCtrl> list);
    public delegate void GameQiangZhiFreshCallBack(OpPotQBean gameDrop);
    public delegate void GameSaveBrokenPotPoistionCallBack(string dropId, List<GameDropCtrl> gameDrop);
    public delegate void GameSkillFreshOKCallBack(List<GetItemCtrl> list);
    public delegate void GameSlotCallBack(int gem);
    public delegate void GameStoneGoldOKCallBack(List<GetItemCtrl> list);
    public delegate void GameTenCallBack(List<GameDropCtrl> drop);
    public delegate void GetChargeGiftRankCallBack();
}
