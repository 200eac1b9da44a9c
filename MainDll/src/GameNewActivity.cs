/*
 * Runs four time-limited activities from one lazily created instance: stone combine, daily gem
 * cost, group buy and lottery. It holds each activity's time window, parsed config and progress
 * counters. Static entry points set nowTime and the windows from server strings. InitGameData then
 * checks each window against nowTime and builds only the activities that are active, reading the
 * ServerNewActivity config lists. Player actions go out through ServerNewActivity or
 * ServerNewHelper; replies come back through callbacks that Init registers with MonoManager by
 * name, and these apply drops through GameDrop and forward display data under matching _Game
 * names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameNewActivity : GameNewBase
{ 
   
	#region 单例
	/// <summary>
	/// Created on the first read of Instance; the private constructor keeps creation to that path.
	/// </summary>
	private static GameNewActivity instance;

	private GameNewActivity()
	{
	}
	

	public static GameNewActivity Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameNewActivity();
			}
			return instance;
		}
	}
	#endregion //单例

    #region 变强超帮手
    /// <summary>
    /// Window bounds filled by InitOpTime from a type 20 entry; CanStoneCombine compares nowTime
    /// against them.
    /// </summary>
    public DateTime stoneCombineStartTime;
    public DateTime stoneCombineEndTime;
    
    /// <summary>
    /// Current time shared by every LeftTime and Can* property. It is set only by InitNowTime from
    /// a server string, so it stays fixed until set again rather than following the clock.
    /// </summary>
    public DateTime nowTime;
    public TimeSpan stoneCombineLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, stoneCombineEndTime);
        }
    }
    public string stoneCombineInfo;
    public int stoneCombineCount;
    public List<StoneNewCombineCtrl> stoneCombineList;
    /// <summary>
    /// Levels recorded by StoneCombineBack; StoneNewCombineCtrl.state reports 1 for a row whose val
    /// is a key here. The values are always empty strings.
    /// </summary>
    public Dictionary<int, string> stoneCombineDic = new Dictionary<int, string>();
    
    /// <summary>
    /// Builds one StoneNewCombineCtrl per entry of opStoneCombineConfigs, copying id, dropId and
    /// level (into val). It takes stoneCombineInfo from the first entry, so the list must not be
    /// empty. Unlike the other activities, the first entry also becomes a row.
    /// </summary>
    public void InitStoneCombine()
    {
        stoneCombineInfo = ServerNewActivity.Instance.opStoneCombineConfigs[0].info;
        UnityEngine.Debug.Log(ServerNewActivity.Instance.opStoneCombineConfigs[0].info);
        UnityEngine.Debug.Log(ServerNewActivity.Instance.opStoneCombineConfigs.Count);
        stoneCombineList = new List<StoneNewCombineCtrl>();
        for (int i = 0; i < ServerNewActivity.Instance.opStoneCombineConfigs.Count; i++)
        {
            StoneNewCombineCtrl combine = new StoneNewCombineCtrl();
            stoneCombineList.Add(combine); 
            combine.id = ServerNewActivity.Instance.opStoneCombineConfigs[i].id;
            combine.dropId = ServerNewActivity.Instance.opStoneCombineConfigs[i].dropId;
            combine.val = ServerNewActivity.Instance.opStoneCombineConfigs[i].level;
        }
    }

    /// <summary>
    /// Adding only when the key is absent keeps a repeated level from making Dictionary.Add throw.
    /// </summary>
    void StoneCombineBack(int level)
    {
        if(!stoneCombineDic.ContainsKey(level))
        {
            stoneCombineDic.Add(level, "");
        }
    }

    public bool CanStoneCombine
    {
        get
        {
            // InitGameData uses this to decide whether InitStoneCombine runs; the result depends
            // on GameTools.BeInTime and the current nowTime.
            if (GameTools.BeInTime(nowTime, stoneCombineStartTime, stoneCombineEndTime))
            {
                return true;
            }
            return false;
        }
    }

    public event GameStoneOKCallBack gameStoneOKCallBack;

    public delegate void GameStoneOKCallBack(List<GetItemCtrl> list);

    /// <summary>
    /// Only sends the request; the result comes back through GameStoneCombineCallBack.
    /// </summary>
    public void GameOPStoneCombine(string id)
    {
        ServerNewActivity.Instance.ServerOpStoneCombine(id);
    }

    /// <summary>
    /// Registered in Init under GameStoneCombineCallBack_Server and expects a
    /// List&lt;GameDropCtrl&gt; as its first argument. It applies the drops through GameDrop, then
    /// forwards display entries from GameNewTools.GetShowList to the GameStoneCombineCallBack_Game
    /// handler.
    /// </summary>
    void GameStoneCombineCallBack(params object[] da)
    {
        List<GameDropCtrl> drop = (List<GameDropCtrl>)da[0];
        GameDrop.Instance.CheckDrop(drop);
        MonoManager.Ins.CallMethod(GameNewTools.GetShowList(drop), "GameStoneCombineCallBack_Game");
    }
    #endregion
    #region 消耗钻石
    public DateTime dailyCostStartTime;
    public DateTime dailyCostEndTime;
    public int titleCost;
    /// <summary>
    /// Single reward shown in the title area, picked in InitDailyCost by the two indexes in
    /// DailyResDropId.
    /// </summary>
    public OpNewDropCtrl titleDailyCostDrop;
    public string[] DailyResDropId;
    public string titleDropId;
    /// <summary>
    /// Running gem spend for this activity, seeded from the server bean in InitDailyCost and raised
    /// by CostGemCallBack. DailyNewCostCtrl.state compares it with each row's count.
    /// </summary>
    public int dailyCostNowCount;
    public List<DailyNewCostCtrl> dailyCostList;

    public TimeSpan dailyCostLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, dailyCostEndTime);
        }
    }

    /// <summary>
    /// The first config entry is a header: its level becomes titleCost and its dropId holds two
    /// 1-based indexes joined by '_'. The remaining entries become rows, so dailyCostList[k] comes
    /// from config entry k+1.
    /// </summary>
    public void InitDailyCost()
    {
        titleCost = ServerNewActivity.Instance.opDailyCostConfigs[0].level;
        DailyResDropId = ServerNewActivity.Instance.opDailyCostConfigs[0].dropId.Split('_');
        dailyCostNowCount = ServerNewActivity.Instance.opDailyCostQBean.count;
        dailyCostList = new List<DailyNewCostCtrl>();
        for (int i = 1; i < ServerNewActivity.Instance.opDailyCostConfigs.Count; i++)
        {
            DailyNewCostCtrl cost = new DailyNewCostCtrl();
            dailyCostList.Add(cost);
            cost.id = ServerNewActivity.Instance.opDailyCostConfigs[i].id;
            cost.count = ServerNewActivity.Instance.opDailyCostConfigs[i].level;
            cost.dropId = ServerNewActivity.Instance.opDailyCostConfigs[i].dropId;
        }
        // Example: DailyResDropId from "2_3" takes dailyCostList[1] (config entry 2), looks up its
        // dropId in opDropConfigs and picks element 2 of that list. Both parts must exist and be
        // in range, or parsing or indexing throws.
        int dropId = int.Parse(DailyResDropId[0]) - 1;
        int dropIndex = int.Parse(DailyResDropId[1]) - 1;
        titleDropId = dailyCostList[dropId].dropId;
        List<OpNewDropCtrl> list = ServerNewActivity.Instance.opDropConfigs[titleDropId];
        titleDailyCostDrop = list[dropIndex];
    }

    /// <summary>
    /// Only a decrease counts as spending: pre 500 and now 300 add 200, while a rise or no change
    /// leaves the count alone.
    /// </summary>
    public void CostGemCallBack(int pre, int now)
    {       
        if (now < pre)
        {
            int val = pre - now;
            dailyCostNowCount += val;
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
    public event GameDailyCostOKCallBack gameDailyCostOKCallBack;

    public delegate void GameDailyCostOKCallBack(List<GetItemCtrl> list);

    /// <summary>
    /// Only sends the request; the reply arrives through GameDailyCostCallBack.
    /// </summary>
    public void GameOPDailyCost(string id)
    {
        ServerNewActivity.Instance.ServerOpDailyCost(id);
    }
#endregion
    #region 初始化

    /// <summary>
    /// Each activity is built only if nowTime already falls inside its window, so InitNowTime and
    /// InitOpTime must run first. Outside its window, an activity's lists and config fields stay
    /// unset.
    /// </summary>
    public override void InitGameData()
    {
        if (CanStoneCombine)
        {
            UnityEngine.Debug.Log("CanStoneCombine");
            InitStoneCombine();
        }
        if (CanDailyCost)
        {
            InitDailyCost();
        }
        if (CanGroupBuy)
        {
            InitGroupBuy();
        }
        if (CanLottery)
        {
            InitLottery();
        }
    }

    public void InitNowTime(string val)
    {
        nowTime = Convert.ToDateTime(val);
    }

    public static DateTime GetTime(string timeStamp)
    {
        // Adds a millisecond string to the epoch converted to local time. Appending four zeros
        // multiplies by 10000, turning milliseconds into 100-nanosecond ticks: "1500" becomes
        // 15000000 ticks, which is 1.5 seconds past the epoch.
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        long lTime = long.Parse(timeStamp + "0000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dateTimeStart.Add(toNow); // 得到转换后的本地时间
    }

    public void InitOpTime(List<OpTimeCtrl> optimes)
    {
        // With no list, only the stone combine window is set, to an empty range at the current
        // clock time; the other windows keep their earlier values.
        if (optimes == null)
        {
            UnityEngine.Debug.Log("optimes is null");
            optimes = new List<OpTimeCtrl>();
            stoneCombineStartTime = DateTime.Now;
            stoneCombineEndTime = DateTime.Now;
            return;
        }
        for (int i = 0; i < optimes.Count; i++)
        {
            UnityEngine.Debug.Log("Type:" + optimes[i].type);
            // The type code picks which window to overwrite. A later entry with the same type
            // replaces an earlier one, and other types are ignored.
            switch (optimes[i].type)
            {
                case 20:
                    {
                        stoneCombineStartTime = Convert.ToDateTime(optimes[i].start);
                        stoneCombineEndTime = Convert.ToDateTime(optimes[i].end);
                        UnityEngine.Debug.Log("stime:" + stoneCombineStartTime);
                        UnityEngine.Debug.Log("etime:" + stoneCombineEndTime);
                    }
                    break;
                case 21:
                    {
                        dailyCostStartTime = Convert.ToDateTime(optimes[i].start);
                        dailyCostEndTime = Convert.ToDateTime(optimes[i].end);
                        UnityEngine.Debug.Log("stime:" + dailyCostStartTime);
                        UnityEngine.Debug.Log("etime:" + dailyCostEndTime);
                    }
                    break;
                case 22:
                    {
                        UnityEngine.Debug.Log("group tme st time:" + optimes[i].start);
                        UnityEngine.Debug.Log("group tme ed time:" + optimes[i].end);
                        groupBuyStartTime = Convert.ToDateTime(optimes[i].start);
                        groupBuyEndTime = Convert.ToDateTime(optimes[i].end);
                        UnityEngine.Debug.Log("groupBuyStartTime:" + groupBuyStartTime);
                        UnityEngine.Debug.Log("groupBuyEndTime:" + groupBuyEndTime);
                    }
                    break;
                case 23:
                    opLotteryStartTime = Convert.ToDateTime(optimes[i].start);
                    opLotteryEndTime = Convert.ToDateTime(optimes[i].end);
                    UnityEngine.Debug.Log("opLotteryStartTime:" + opLotteryStartTime);
                    UnityEngine.Debug.Log("opLotteryEndTime:" + opLotteryEndTime);
                    break;
            }
        }
    }

    public override void ClearData()
    {
    }

    public override void Init()
    {
        base.Init();
        // base.Init has already added this instance to InitCltData.Ins.gameList. These callbacks
        // are looked up by name, so the strings must match the names MonoManager is invoked with.
        MonoManager.Ins.RegCallBack(GameStoneCombineCallBack, "GameStoneCombineCallBack_Server");
        MonoManager.Ins.RegCallBack(GameDailyCostCallBack, "GameDailyCostCallBack_Server");
        MonoManager.Ins.RegCallBack(GameGroupBuyCallBack, "GameGroupBuyCallBack_Server");
        MonoManager.Ins.RegCallBack(GameOPGroupBuyAwardCallBack, "gameGroupBuyAwardOKCallBack_Server");
        MonoManager.Ins.RegCallBack(GameGetGroupBuyCountCallBack, "gameGroupBuyCountOKCallBack_Server");
    }

    /// <summary>
    /// Static forwarders to the singleton; they create it if it does not exist yet.
    /// </summary>
    public static void InitNewNowTime(string val)
    {
        Instance.InitNowTime(val);
    }

    public static void InitNewOpTime(List<OpTimeCtrl> optimes)
    {
        Instance.InitOpTime(optimes);
    }

    /// <summary>
    /// Same flow as GameStoneCombineCallBack, but display entries come from GameTools.GetShowList
    /// and go to GameDailyCostCallBack_Game.
    /// </summary>
    void GameDailyCostCallBack(params object[] da)
    {
        List<GameDropCtrl> drop = (List<GameDropCtrl>)da[0];
        GameDrop.Instance.CheckDrop(drop);
        MonoManager.Ins.CallMethod(GameTools.GetShowList(drop), "GameDailyCostCallBack_Game");
    }

    #endregion

    #region 价格优惠  
    public TimeSpan groupBuyLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, groupBuyEndTime);
        }
    }
    /// <summary>
    /// These stay at default DateTime values until InitOpTime sees a type 22 entry.
    /// </summary>
    public DateTime groupBuyStartTime = new DateTime();
    public DateTime groupBuyEndTime = new DateTime();
    /// <summary>
    /// The player's own group-buy count from opLimitedGroupbuyQBean; GroupNewBuyCtrl.state needs it
    /// above zero to report 1.
    /// </summary>
    public int selfGroupBuyCount;
    public int groupBuyNowCount;
    public int groupBuyPrePrice;
    public int groupBuyNowPrice;
    public DropType coinType;
    public string groupBuyName;
    public string groupBuyDesc;
    public string groupBuyActivityDesc;
    public string groupBuyDropId;
    public List<GroupNewBuyCtrl> groupBuyList;

    /// <summary>
    /// The first config entry is a header whose info holds six '_'-separated fields: old price, new
    /// price, coin type as an integer, name, description and activity description. Example:
    /// "100_80_2_A_B_C" gives prices 100 and 80 and coinType (DropType)2. The remaining entries
    /// become rows, with level stored as count.
    /// </summary>
    public void InitGroupBuy()
    {
        string groupInfo = ServerNewActivity.Instance.opLimitedGroupbuyConfigs[0].info;
        groupBuyDropId = ServerNewActivity.Instance.opLimitedGroupbuyConfigs[0].dropId;
        string[] list = groupInfo.Split('_');
        groupBuyPrePrice = int.Parse(list[0]);
        groupBuyNowPrice = int.Parse(list[1]);
        coinType = (DropType)int.Parse(list[2]);
        groupBuyName = list[3];
        groupBuyDesc = list[4];
        groupBuyActivityDesc = list[5];
        groupBuyList = new List<GroupNewBuyCtrl>();
        for (int i = 1; i < ServerNewActivity.Instance.opLimitedGroupbuyConfigs.Count; i++)
        {
            GroupNewBuyCtrl buy = new GroupNewBuyCtrl();
            groupBuyList.Add(buy);
            buy.id = ServerNewActivity.Instance.opLimitedGroupbuyConfigs[i].id;
            buy.dropId = ServerNewActivity.Instance.opLimitedGroupbuyConfigs[i].dropId;
            buy.count = ServerNewActivity.Instance.opLimitedGroupbuyConfigs[i].level;
        }
        selfGroupBuyCount = ServerNewActivity.Instance.opLimitedGroupbuyQBean.count;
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

    public delegate void GameGroupBuyOKCallBack(List<GetItemCtrl> list);

    public delegate void GameGroupBuyAwardOKCallBack(List<GetItemCtrl> list);

    public event GameGroupBuyOKCallBack gameGroupBuyOKCallBack;

    public event GameGroupBuyAwardOKCallBack gameGroupBuyAwardOKCallBack;

    public event GameGroupBuyCountOKCallBack gameGroupBuyCountOKCallBack;

    public delegate void GameGroupBuyCountOKCallBack();

    public void GameOPGroupBuy(int count)
    {
        ServerNewActivity.Instance.ServerOpGroupBuy(count);
    }

    /// <summary>
    /// Copies gem and gold from ServerPlayer before applying the drops. It also refreshes
    /// selfGroupBuyCount from the server bean so that row states reflect the purchase.
    /// </summary>
    void GameGroupBuyCallBack(params object[] objs)
    {
        List<GameDropCtrl> drop = (List<GameDropCtrl>)objs[0];
        GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
        GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
        GameDrop.Instance.CheckDrop(drop);
        selfGroupBuyCount = ServerNewActivity.Instance.opLimitedGroupbuyQBean.count;
        MonoManager.Ins.CallMethod(GameTools.GetShowList(drop), "gameGroupBuyOKCallBack_game");
    }

    public void GameOPGroupBuyAward(string id)
    {
        ServerNewActivity.Instance.ServerOpGetGroupBuyAward(id);
    }

    /// <summary>
    /// Forwards the raw drop list, not display entries, to gameGroupBuyAwardCallBack_game.
    /// </summary>
    void GameOPGroupBuyAwardCallBack(params object[] da)
    {
        List<GameDropCtrl> drop = (List<GameDropCtrl>)da[0];
        GameDrop.Instance.CheckDrop(drop);
        MonoManager.Ins.CallMethod(drop, "gameGroupBuyAwardCallBack_game");
    }

    public void GameGetGroupBuyCount()
    {
        ServerNewActivity.Instance.ServerOpGetGroupBuyCount();
    }

    /// <summary>
    /// Passes no data on; the handler is only told that the count request finished.
    /// </summary>
    void GameGetGroupBuyCountCallBack(params object[] da)
    {
        MonoManager.Ins.CallMethod("gameGroupBuyCountCallBack_game");
    }
    #endregion
    #region 幸运转盘
    public TimeSpan lotteryLeftTime
    {
        get
        {
            return GameTools.GetLeftTime(nowTime, opLotteryEndTime);
        }
    }

    public DateTime opLotteryStartTime;
    public DateTime opLotteryEndTime;
    public string lotteryInfo;
    public int nowLotteryCount;

    public bool CanLottery
    {
        get
        {
            if (GameTools.BeInTime(nowTime, opLotteryStartTime, opLotteryEndTime))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Each of these properties reads lotteryDatas by a fixed string key on every access.
    /// </summary>
    public List<OpNewLotteryConfigs> lottery_12
    {
        get
        {
            return ServerNewActivity.Instance.lotteryDatas["12"];
        }
    }
    public List<OpNewLotteryConfigs> lottery_21
    {
        get
        {
            return ServerNewActivity.Instance.lotteryDatas["21"];
        }
    }
    public List<OpNewLotteryConfigs> lottery_24
    {
        get
        {
            return ServerNewActivity.Instance.lotteryDatas["24"];
        }
    }

    /// <summary>
    /// Takes the current count from ServerNewActivity.lottery and the info text from the first
    /// entry under key "12".
    /// </summary>
    void InitLottery()
    {
        nowLotteryCount = ServerNewActivity.Instance.lottery;
        lotteryInfo = lottery_12[0].info;
    }

    public delegate void GetLotteryRankCallBack(GetNewLotteryRankFeedBack[] feed);

    public event GetLotteryRankCallBack getLotteryRankCallBack;

    /// <summary>
    /// Asynchronous: the ranking reaches GetLotteryRankHandler and is not returned here.
    /// </summary>
    public void GetLotteryRank()
    {
        ServerNewHelper.Instance.GetLotteryRank(GetLotteryRankHandler);
    }
    void GetLotteryRankHandler(Response res)
    {
        // res.value holds JSON for a list of GetNewLotteryRankFeedBack; the parsed list goes to
        // the GetLotteryRank_Game handler.
        List<GetNewLotteryRankFeedBack> feed = (List<GetNewLotteryRankFeedBack>)MyJsonConvert.FromJsonToObjT<List<GetNewLotteryRankFeedBack>>(typeof(GetNewLotteryRankFeedBack), res.value);                
        UnityEngine.Debug.Log("Value:" + res.value);
        UnityEngine.Debug.Log("FeedCount:" + feed.Count);
        MonoManager.Ins.CallMethod(feed, "GetLotteryRank_Game");
    }
    #endregion
}
/// <summary>
/// 变强超帮手
/// </summary>
public class StoneNewCombineCtrl
{            
    public string id;
    public string dropId;
    public int val;

    /// <summary>
    /// Returns 0 when the server bean has no item map. For an id present in the map, it returns -1
    /// if the value is "1" and 1 for any other value. For an absent id, it returns 1 when
    /// stoneCombineDic holds this row's val, otherwise 0.
    /// </summary>
    public int state
    {
        get
        {
            if (ServerNewActivity.Instance.opStoneCombineQBean.items != null)
            {
                if (ServerNewActivity.Instance.opStoneCombineQBean.items.ContainsKey(id))
                {
                    if (ServerNewActivity.Instance.opStoneCombineQBean.items[id].Equals("1"))
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                if(GameNewActivity.Instance.stoneCombineDic.ContainsKey(val))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
/// <summary>
/// 消耗钻石活动
/// </summary>
public class DailyNewCostCtrl
{
    public string id;
    public int count;
    public string dropId;

    /// <summary>
    /// Same rules as StoneNewCombineCtrl.state, except that an absent id reports 1 once
    /// dailyCostNowCount reaches count. With count 500, a spend of 600 gives 1 and a spend of 400
    /// gives 0.
    /// </summary>
    public int state
    {
        get
        {
            if (ServerNewActivity.Instance.opDailyCostQBean.items != null)
            {
                if (ServerNewActivity.Instance.opDailyCostQBean.items.ContainsKey(id))
                {
                    if (ServerNewActivity.Instance.opDailyCostQBean.items[id].Equals("1"))
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                if (GameNewActivity.Instance.dailyCostNowCount >= count)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
/// <summary>
/// 团购
/// </summary>
public class GroupNewBuyCtrl
{
    public string id;
    public int count;
    public string dropId;

    /// <summary>
    /// Like the other state properties, but an absent id reports 1 only when groupBuyNowCount &gt;=
    /// count and selfGroupBuyCount &gt; 0; if either check fails, it returns 0.
    /// </summary>
    public int state
    {
        get
        {
            if (ServerNewActivity.Instance.opLimitedGroupbuyQBean.items != null)
            {
                if (ServerNewActivity.Instance.opLimitedGroupbuyQBean.items.ContainsKey(id))
                {
                    if (ServerNewActivity.Instance.opLimitedGroupbuyQBean.items[id].Equals("1"))
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                if (GameNewActivity.Instance.groupBuyNowCount >= count)
                {

                    if (GameNewActivity.Instance.selfGroupBuyCount > 0)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }

    }
}
