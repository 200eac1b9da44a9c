/*
 * Keeps the client's copy of stage progress and runs each stage request against the server. A
 * public method sends the request through ServerHelper and names one of the handlers here as its
 * callback. That handler parses the Response, updates the player singletons and the per-stage
 * dictionaries, then raises its own event for listeners. battleDailyInfo and battleNormalInfo are
 * keyed first by the part of a level id before the first underscore and then by the full level id,
 * so InitData or InitDailyData/InitNormalData must run before any battle-end or sweep handler
 * touches them. InitGameData creates the two award dictionaries, so it must run before any award
 * check or claim. The elite and event end handlers both read enterEliteId, which must be set
 * through EnterEliteId first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 关卡系统.
/// </summary>
public class ServerBattle
{
    /// <summary>
    /// Single instance created on first read of Instance; the constructor is private, so Instance
    /// is the only way to reach the object.
    /// </summary>
    private static ServerBattle instance;

    public ServerBattleBase data;
    /// <summary>
    /// Last parsed enter-battle response; it is passed to serverEnterBattleCallBack and overwritten
    /// by every EnterBattleHandler call.
    /// </summary>
    private ServerBattleResult result;

    /// <summary>
    /// Elite entry counter: EliteBattleOverHandler subtracts one per reported result and
    /// EliteBattleBuyHandler adds one per purchase.
    /// </summary>
    public int eliteBattleCount;
    /// <summary>
    /// Number of elite purchases; EliteBattleBuyHandler increments it and then uses it minus one as
    /// the index into the elite price table.
    /// </summary>
    public int eliteBattleBuyCount;

    /// <summary>
    /// Event-match counter, raised by BuyFlashyMatchHandler and lowered by FlashyMatchOverHandler
    /// only when the stored end state is positive.
    /// </summary>
    public int matchCount;
    public int matchBuyCount;

    /// <summary>
    /// Current battle and field ids, read from the "battleId" and "fieldId" entries by InitGameData
    /// and again by CheckBattle when a newly allowed dungeon is reported.
    /// </summary>
    public string battleId;
    public string fieldId;

    /// <summary>
    /// Gold-stage counter; EndGoldBattleHandler lowers it by one after each reported win.
    /// </summary>
    public int goldBattleCount;
    //全满星的奖励领取.
    public Dictionary<string, bool> fullStarBattleAward;
    //清星奖励领取.
    public Dictionary<string, bool> clearanceBattleAward;

    //后一个string为levelId,不是fieldId
    public Dictionary<string, Dictionary<string, ServerBattleDailyInfo>> battleDailyInfo;
    /// <summary>
    /// Best star and finish flag per level, keyed the same way as battleDailyInfo;
    /// BattleOverHandler only ever raises a stored star.
    /// </summary>
    public Dictionary<string, Dictionary<string, ServerBattleNormalInfo>> battleNormalInfo;

    /// <summary>
    /// Last parsed battle-end response; as a field, it keeps the previous result until the next
    /// BattleOverHandler call.
    /// </summary>
    private BattleEndFeedBack feed;

    private ServerBattle()
	{
	}

    public static ServerBattle Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerBattle();
            }
            return instance;
        }
    }

    #region 普通杀怪.
    //---------------------------------------------------- 进入战斗.
    public delegate void ServerEnterBattleCallBack(ServerBattleResult result, string battleId, string fieldId);
    public event ServerEnterBattleCallBack serverEnterBattleCallBack;

    /// <summary>
    /// The battleId argument is not sent; the server gets only fieldId and gem, and the level id
    /// comes back in the response args.
    /// </summary>
    public void EnterBattle(string battleId, string fieldId, int gem)
    {
        ServerHelper.Instance.EnterBattle(fieldId, gem, EnterBattleHandler);
    }

    public void EnterBattleHandler(Response res)
    {
        result = JsonUtil.DeserializeObject<ServerBattleResult>(res.value);

        // The recover time is set to 1800 only when stamina is exactly 30 before this entry is
        // charged; after the spend below it is no longer 30.
        if (ServerPlayer.Instance.data.stamina == 30)
        {            //恢复时间
            GamePlayer.Instance.data.staminaRecoverTime = 1800;
            ServerPlayer.Instance.data.staminaRecoverTime = 1800;
        }
        int i = ServerPlayer.Instance.data.stamina;
        // Each normal entry costs one stamina locally; BattleOverHandler gives it back on a loss
        // for players below level 25.
        ServerPlayer.Instance.UpdatePlayerStamina(i - 1);

        // args[0] holds the level id, e.g. "3_5"; the part before the first underscore ("3") goes
        // to listeners as the battle id and the full string as the field id.
        string levelId = res.args[0].ToString();
        string[] filedIdArr = levelId.Split('_');
        string temp_fId = filedIdArr[0];
        if (serverEnterBattleCallBack != null)
        {
            serverEnterBattleCallBack(this.result, temp_fId, levelId);
        }
    }

    //---------------------------------------------------- 战斗结束.

    /// <param name="battleId">Battle identifier.</param>
    /// <param name="fieldId">Field identifier.</param>
    /// <param name="star">Star.</param>
    public void BattleOver(string battleId, string fieldId, int star)
    {
        // For players at level 25 or above a loss (star 0 or below) is not reported, so the
        // stamina spent on entry stays spent; lower-level players still report it so the handler
        // can refund.
        if (star <= 0 && GamePlayer.Instance.data.playerLevel >= 25)
        {
            return;
        }
        ServerHelper.Instance.BattleWin(fieldId, star, BattleOverHandler);
    }

    public delegate void ServerBattleEndCallBack(List<GameDropCtrl> drop, int gold, int exp, int level, string nowFieldId, int star, bool isNew, List<DropCtrl> drops);
    public event ServerBattleEndCallBack serverBattleEndCallBack;

    /// <summary>
    /// 战斗结束.
    /// </summary>
    public void BattleOverHandler(Response res)
    {
        bool isNew = false;
        // args[1] must hold the star count as a numeric string; int.Parse throws otherwise.
        int star = int.Parse((string)res.args[1]);

        string levelId = res.args[0].ToString();//levelId
        string[] levelArr = levelId.Split('_');
        string temp_fieldId = levelArr[0]; //fieldId

        // On a loss the handler refunds the entry stamina only for players below level 25 and, if
        // that brings stamina to exactly 30, clears both recover times; no progress, rewards or
        // events are recorded.
        if (star <= 0)//失败
        {
            if (GamePlayer.Instance.data.playerLevel < 25)
            {
                //状态返回
                int i = ServerPlayer.Instance.data.stamina;
                ServerPlayer.Instance.UpdatePlayerStamina(i + 1);
                if (ServerPlayer.Instance.data.stamina == 30)
                {
                    ServerPlayer.Instance.data.staminaRecoverTime = 0;
                    GamePlayer.Instance.data.staminaRecoverTime = 0;
                }
            }
            return;
        }

        //记录进度.

        //每日信息
        if (battleDailyInfo.ContainsKey(temp_fieldId))//关卡 0_1
        {
            if (battleDailyInfo[temp_fieldId].ContainsKey(levelId))
            {
                battleDailyInfo[temp_fieldId][levelId].count += 1;
            }
            else
            {
                ServerBattleDailyInfo _temp = new ServerBattleDailyInfo();
                _temp.count = 1;
                _temp.vip_reset = false;
                battleDailyInfo[temp_fieldId].Add(levelId, _temp);
            }
        }
        else
        {
            battleDailyInfo.Add(temp_fieldId, new Dictionary<string, ServerBattleDailyInfo>());
            ServerBattleDailyInfo _temp = new ServerBattleDailyInfo();
            _temp.count = 1;
            _temp.vip_reset = false;
            battleDailyInfo[temp_fieldId].Add(levelId, _temp);
        }
        //每日信息

        feed = JsonUtil.DeserializeObject<BattleEndFeedBack>(res.value);

        //计算各种奖赏.
        int addGold = 0;
        int addExp = 0;
        int addLevel = 0;
        // Gains are the server's new totals minus the local values before update, so they must be
        // taken before UpdatePlayerLevel and UpdatePlayer; e.g. local gold 1000 and feed.gold 1250
        // give addGold 250.
        addGold = feed.gold - ServerPlayer.Instance.data.gold;
        int nowLevel = ServerPlayer.Instance.data.level;
        int nowExp = ServerPlayer.Instance.data.exp;
        int newLevel = feed.level;
        int newExp = feed.exp;
        addExp = feed.exp - nowExp;
        // addLevel is a plain difference, e.g. 11 minus 10 gives 1; addExp is too, so it is
        // negative whenever feed.exp is below the local exp.
        addLevel = newLevel - nowLevel;
        ServerPlayer.Instance.UpdatePlayerLevel(feed.level, feed.exp);
        ServerPlayer.Instance.UpdatePlayer(feed.gold);
        List<GameDropCtrl> drpc = new List<GameDropCtrl>();
        //增加material
        if (feed.drop == null)
        {
            // A null drop list becomes empty so the chip can be appended and the merge loop below
            // can iterate it.
            feed.drop = new List<DropCtrl>();
        }
        // A non-empty chipId is added as one extra drop of count 1 and type 16, using the id as
        // its instance id as well.
        if (!feed.chipId.Equals(string.Empty))
        {
            DropCtrl matter = new DropCtrl();
            matter.id = feed.chipId;
            matter.insId = matter.id;
            matter.count = 1;
            matter.type = 16;

            feed.drop.Add(matter);
        }
        //增加material
        if (feed.drop != null)
        {
            // CheckDrop sees the list including the chip; its result is what listeners receive as
            // the first event argument.
            drpc = ServerDrops.Instance.CheckDrop(feed.drop);
        }
        // Merges drops with the same id into the first one seen by summing counts, e.g. [A×2, B×1,
        // A×3] becomes [A×5, B×1]. The first entry's DropCtrl object is reused, so its count also
        // changes inside feed.drop.
        List<DropCtrl> fixedList = new List<DropCtrl>();
        foreach (DropCtrl dropctrl in feed.drop)
        {
            bool is_new = false;
            foreach (DropCtrl ctrl in fixedList)
            {
                if (ctrl != null && ctrl.id.Equals(dropctrl.id))
                {
                    is_new = true;
                    ctrl.count += dropctrl.count;
                }
            }
            if (!is_new)
            {
                fixedList.Add(dropctrl);
            }
        }
        //计算奖赏完毕.

        //本地更新当天数据.
        if (battleNormalInfo.ContainsKey(temp_fieldId))
        {
            if (battleNormalInfo[temp_fieldId].ContainsKey(levelId))
            {
                if (star > battleNormalInfo[temp_fieldId][levelId].star)
                {
                    battleNormalInfo[temp_fieldId][levelId].star = star;
                }
            }
            else
            {
                ServerBattleNormalInfo _info = new ServerBattleNormalInfo();
                _info.finish = true;
                _info.star = star;
                battleNormalInfo[temp_fieldId].Add(levelId, _info);
            }
        }
        else
        {
            // isNew is true only when the battle id had no entry at all, i.e. the first win
            // anywhere in that battle, not the first win on a level.
            isNew = true;
            battleNormalInfo.Add(temp_fieldId, new Dictionary<string, ServerBattleNormalInfo>());
            ServerBattleNormalInfo _info = new ServerBattleNormalInfo();
            _info.finish = true;
            _info.star = star;
            battleNormalInfo[temp_fieldId].Add(levelId, _info);
        }
        //关卡通关.

        if (serverBattleEndCallBack != null)
        {
            // Listeners get the CheckDrop result as drop, the full level id as nowFieldId and the
            // merged list as drops.
            serverBattleEndCallBack(drpc, addGold, addExp, addLevel, levelId, star, isNew, fixedList);
        }

        // When wasDroped is set, the first finished-quest entry is queued in mainQuest_Award; this
        // relies on feed.notify and its finish list being present whenever wasDroped is true.
        if (feed.wasDroped)
            ServerQuest.Instance.mainQuest_Award.Add(feed.notify.finish_quest_notify[0]);

        // The notify block drives the quest checks and, through CheckBattle, the new-stage event.
        if (feed.notify != null)
        {
            ServerQuest.Instance.CheckFinishQuest(feed.notify.finish_quest_notify);//通知检测
            ServerQuest.Instance.CheckNewQuest(feed.notify.add_quest_notify);//通知检测
            CheckBattle(feed.notify.dungeon_allow);
        }

        // A non-empty messageId hands the trigger to ServerInfect as a fight trigger.
        if (feed.infectTrigger.messageId != string.Empty)
        {
            ServerInfect.Instance.SetTriggerInfo(feed.infectTrigger, InfectTriggerType.fight);
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds both progress maps from login records: each outer key becomes a battle entry and
    /// each record a level entry keyed by its fieldId, with play and buy counts in the daily map
    /// and the star in the normal map. finish and vip_reset stay false, and a repeated fieldId
    /// under one key makes Add throw.
    /// </summary>
    public void InitData(Dictionary<string, ServerBattleNormalRecord[]> dic_data)
    {
        battleDailyInfo = new Dictionary<string, Dictionary<string, ServerBattleDailyInfo>>();
        battleNormalInfo = new Dictionary<string, Dictionary<string, ServerBattleNormalInfo>>();
        Dictionary<string, ServerBattleDailyInfo> dailyDic = new Dictionary<string, ServerBattleDailyInfo>();
        Dictionary<string, ServerBattleNormalInfo> normalDic = new Dictionary<string, ServerBattleNormalInfo>();
        foreach (string key in dic_data.Keys)
        {
            // Fresh inner dictionaries per key, since each one is stored by reference in the outer
            // maps.
            dailyDic = new Dictionary<string, ServerBattleDailyInfo>();
            normalDic = new Dictionary<string, ServerBattleNormalInfo>();
            foreach (ServerBattleNormalRecord serverDic in dic_data[key])
            {
                ServerBattleDailyInfo ready = new ServerBattleDailyInfo();
                ready.count = serverDic.playCount;
                ready.buyCount = serverDic.buyCount;
                dailyDic.Add(serverDic.fieldId, ready);

                ServerBattleNormalInfo ready0 = new ServerBattleNormalInfo();
                ready0.star = serverDic.star;
                normalDic.Add(serverDic.fieldId, ready0);
            }
            battleDailyInfo.Add(key, dailyDic);
            battleNormalInfo.Add(key, normalDic);
        }
    }

    #region 模块管理

    /// <summary>
    /// 初始化关卡模块.
    /// </summary>
    /// <param name="battle">Battle.</param>
    public void InitGameData(Dictionary<string, string> battle, string[] awardStageBonusList, string[] clearStageList, int eliteCount, int eliteBuyCount, int goldStageCount, int matchCount, int matchBuyCount)
    {
        // Replaces both award dictionaries before filling them, so a second call keeps no old
        // entries; a duplicate id within one list makes Add throw.
        ClearGameData();

        eliteBattleCount = eliteCount;
        eliteBattleBuyCount = eliteBuyCount;

        this.matchCount = matchCount;
        this.matchBuyCount = matchBuyCount;

        goldBattleCount = goldStageCount;

        // battle must contain both keys, or the indexer throws KeyNotFoundException.
        battleId = battle["battleId"].ToString();
        fieldId = battle["fieldId"].ToString();

        int len = awardStageBonusList.Length;
        for (int i = 0; i < len; i++)
        {
            fullStarBattleAward.Add(awardStageBonusList[i], true);
        }

        len = clearStageList.Length;
        for (int i = 0; i < len; i++)
        {
            clearanceBattleAward.Add(clearStageList[i], true);
        }
    }

    private void ClearGameData()
    {
        fullStarBattleAward = new Dictionary<string, bool>();
        clearanceBattleAward = new Dictionary<string, bool>();
    }

    /// <summary>
    /// 初始化关卡信息.
    /// </summary>
    public void InitDailyData(Dictionary<string, Dictionary<string, ServerBattleDailyInfo>> ready)
    {
        // A null argument gives an empty map so later ContainsKey calls work; a non-null map is
        // stored by reference, so later changes here show in the caller's dictionary.
        battleDailyInfo = ready;
        if (battleDailyInfo == null)
            battleDailyInfo = new Dictionary<string, Dictionary<string, ServerBattleDailyInfo>>();
    }

    public void InitNormalData(Dictionary<string, Dictionary<string, ServerBattleNormalInfo>> normal)
    {
        battleNormalInfo = normal;
        if (battleNormalInfo == null)
            battleNormalInfo = new Dictionary<string, Dictionary<string, ServerBattleNormalInfo>>();
    }
    #endregion


    #region 新关卡开启
    public delegate void ServerNewBattleOpenCallBack(string battleId, string fieldId);
    public event ServerNewBattleOpenCallBack serverNewBattleOpenCallBack;

    /// <summary>
    /// A null map means no new stage was opened and nothing changes; otherwise both ids are
    /// overwritten before listeners are told.
    /// </summary>
    public void CheckBattle(Dictionary<string, string> battle)
    {
        if (battle == null)
        {
            return;
        }
        battleId = battle["battleId"].ToString();
        fieldId = battle["fieldId"].ToString();

        if (serverNewBattleOpenCallBack != null)
        {
            serverNewBattleOpenCallBack(battleId, fieldId);
        }
    }

    #endregion

    #region 星级奖励相关

    /// <summary>
    /// 判断FieldId是否存在于列表中,是:这个fieldId已领取,否:未领取.
    /// </summary>
    public bool ServerJudgeBattleInFullStarList(string battleId)
    {
        // True once the id is in the full-star list, whether it came from InitGameData or from a
        // claim handled this session.
        if (fullStarBattleAward.ContainsKey(battleId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断FieldId是否存在于列表中,是:这个fieldId已领取,否:未领取.
    /// </summary>
    public bool ServerJudgeBattleInClearanceList(string battleId)
    {
        if (clearanceBattleAward.ContainsKey(battleId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 领取全满星的奖励.
    /// </summary>
    public void GetBattleFullStarAward(string battleId)
    {
        // The id is recorded only in the handler, after the server answers.
        ServerHelper.Instance.BattleFullStarAward(battleId, GetBattleFullStarAwardHandler);
    }


    public delegate void GetBattleFullStarAwardCallBack(List<GetItemCtrl> ctrl, string battleId);
    public event GetBattleFullStarAwardCallBack getBattleFullStarAwardCallBack;

    /// <summary>
    /// 领取全满星的奖励的回调.
    /// </summary>
    public void GetBattleFullStarAwardHandler(Response res)
    {
        List<DropCtrl> dropList = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        // Uses Add, so the same id arriving a second time in one session throws.
        fullStarBattleAward.Add((string)res.args[0], true);
        // Drops are converted by ServerDrops, applied through GameDrop, then reduced by
        // GameTools.GetShowList for the event.
        List<GameDropCtrl> ctrl = ServerDrops.Instance.CheckDrop(dropList);
        GameDrop.Instance.CheckDrop(ctrl);

        if (getBattleFullStarAwardCallBack != null)
        {
            getBattleFullStarAwardCallBack(GameTools.GetShowList(ctrl), (string)res.args[0]);
        }
    }

    /// <summary>
    /// 领取清章奖励.
    /// </summary>
    public void GetBattleClearAward(string battleId)
    {
        ServerHelper.Instance.BattleClearAward(battleId, GetBattleClearAwardHandler);
    }


    public delegate void GetBattleClearAwardCallBack(List<GetItemCtrl> ctrl, string battleId);
    public event GetBattleClearAwardCallBack getBattleClearAwardCallBack;

    /// <summary>
    /// 领取清章奖励的回调.
    /// </summary>
    public void GetBattleClearAwardHandler(Response res)
    {
        List<DropCtrl> dropList = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        // Records the chapter as claimed before granting the drops, the same way as the full-star
        // claim.
        clearanceBattleAward.Add((string)res.args[0], true);
        List<GameDropCtrl> ctrl = ServerDrops.Instance.CheckDrop(dropList);
        GameDrop.Instance.CheckDrop(ctrl);

        if (getBattleClearAwardCallBack != null)
        {
            getBattleClearAwardCallBack(GameTools.GetShowList(ctrl), (string)res.args[0]);
        }
    }
    #endregion

    #region 扫荡

    //--------------------扫荡.
    public delegate void ServerBattleQuickFightCallBack(string fieldId, List<List<DropCtrl>> listDrop);
    public event ServerBattleQuickFightCallBack serverBattleQuickFightCallBack;

    public void QuickFight(string fieldId, int count)
    {
        ServerHelper.Instance.BattleQuickFight(fieldId, count, QuickFightHandler);
    }

    public void QuickFightHandler(Response res)
    {
        BattleQuickFightFeedBack feed = JsonUtil.DeserializeObject<BattleQuickFightFeedBack>(res.value);

        // args[1] is cast straight to int, so it must come back boxed as an int, unlike the string
        // star in BattleOverHandler.
        int count = (int)res.args[1];
        string levelId = res.args[0].ToString();//levelId

        string[] filedIdArr = levelId.Split('_');
        string temp_fId = filedIdArr[0];

        if (ServerPlayer.Instance.data.stamina == 30)
        {            //恢复时间
            GamePlayer.Instance.data.staminaRecoverTime = 1800;
            ServerPlayer.Instance.data.staminaRecoverTime = 1800;
        }
        // Stamina drops by one per sweep run, e.g. 20 stamina and count 3 leave 17; the 1800
        // recover time is set first, only when stamina was exactly 30.
        int i = ServerPlayer.Instance.data.stamina - count;
        ServerPlayer.Instance.UpdatePlayerStamina(i);

        //记录每日信息.
        if (battleDailyInfo.ContainsKey(temp_fId))
        {
            if (battleDailyInfo[temp_fId].ContainsKey(levelId))
            {
                battleDailyInfo[temp_fId][levelId].count+=count;
            }
            else
            {
                ServerBattleDailyInfo _temp = new ServerBattleDailyInfo();
                _temp.count = count;
                _temp.vip_reset = false;
                battleDailyInfo[temp_fId].Add(levelId, _temp);
            }
        }
        else
        {
            battleDailyInfo.Add(temp_fId, new Dictionary<string, ServerBattleDailyInfo>());
            ServerBattleDailyInfo _temp = new ServerBattleDailyInfo();
            _temp.count = count;
            _temp.vip_reset = false;
            battleDailyInfo[temp_fId].Add(levelId, _temp);
        }
        //记录每日信息.

        //计算掉落奖品.
        List<List<DropCtrl>> itemList = new List<List<DropCtrl>>();
        // Each value of dropList is one run's drops, taken in the dictionary's enumeration order;
        // chipIds is indexed by that same position j, so it needs at least as many entries as
        // there are runs.
        foreach (List<DropCtrl> list_ in feed.dropList.Values)
        {
            itemList.Add(list_);
        }
        //计算掉落奖品完毕.

        List<GameDropCtrl> drpc = new List<GameDropCtrl>();
        List<List<DropCtrl>> fixedlist = new List<List<DropCtrl>>();
        for (int j = 0; j < itemList.Count; j++)
        {
            // A run with a non-empty chip id gets one extra drop of type 16 appended to that run's
            // list before it is converted.
            if (feed.chipIds[j] != null
                && !feed.chipIds[j].Equals(string.Empty))
            {
                //增加material
                DropCtrl matter = new DropCtrl();
                matter.id = feed.chipIds[j];
                matter.insId = matter.id;
                matter.count = 1;
                matter.type = 16;

                itemList[j].Add(matter);
            }
            drpc.AddRange(ServerDrops.Instance.CheckDrop(itemList[j]));

            fixedlist.Add(itemList[j]);
        }
        // All runs' converted drops are applied in one GameDrop call; listeners get the per-run
        // lists, not merged by id.
        GameDrop.Instance.CheckDrop(drpc);

        //对玩家进行修改.
        ServerPlayer.Instance.UpdatePlayerLevel(feed.level, feed.exp);
        // No gains are computed here; the server totals simply replace the local ones.
        ServerPlayer.Instance.UpdatePlayer(feed.gold);

        if (serverBattleQuickFightCallBack != null)
        {
            serverBattleQuickFightCallBack(levelId, fixedlist);
        }
    }
    #endregion

    #region 购买战斗次数
    public delegate void ServerBattleBuyCountCallBack(string fieldId);
    public event ServerBattleBuyCountCallBack serverBattleBuyCountCallBack;

    public void BuyBattleFiveCount(string fieldId)
    {
        ServerHelper.Instance.BattleBuyFiveCount(fieldId, BuyBattleFiveCountHandler);
    }

    public void BuyBattleFiveCountHandler(Response res)
    {
        // The response value is the new gem total, parsed and set directly.
        int gem = int.Parse(res.value);
        ServerPlayer.Instance.UpdatePlayer(MoneyType.Gem, gem);
        string levelId = res.args[0].ToString();//levelId
        string[] filedIdArr = levelId.Split('_');
        string temp_fId = filedIdArr[0];

        if (battleDailyInfo.ContainsKey(temp_fId))
        {
            if (battleDailyInfo[temp_fId].ContainsKey(levelId))
            {
                // A purchase adds 5 to buyCount and takes 5 from the play count, e.g. count 10
                // becomes 5; count can go below zero if fewer than 5 plays were recorded. Nothing
                // changes when the level has no daily entry.
                battleDailyInfo[temp_fId][levelId].buyCount += 5;
                battleDailyInfo[temp_fId][levelId].count -= 5;
            }
            else 
            {
               
            }
        }
        else 
        {
   
        }
        if (serverBattleBuyCountCallBack != null)
        {
            serverBattleBuyCountCallBack(levelId);
        }
    }

    /// <summary>
    /// 获取战斗次数信息.
    /// </summary>
    public int GetBattleBuyCount(string battleId, string fieldId)
    {
        // Returns the level's buy count, or 0 when the battle or level has no daily entry.
        if (battleDailyInfo.ContainsKey(battleId) && battleDailyInfo[battleId].ContainsKey(fieldId))
        {
            return battleDailyInfo[battleId][fieldId].buyCount;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取关卡星级.
    /// </summary>
    public int GetFieldStar(string battleId, string fieldId)
    {
        // Best recorded star, or 0 when the map is not set yet or holds no record for the battle
        // or level.
        if (battleNormalInfo != null && battleNormalInfo.ContainsKey(battleId) && battleNormalInfo[battleId].ContainsKey(fieldId))
        {
            return battleNormalInfo[battleId][fieldId].star;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取关卡完成度
    /// </summary>
    public int GetFieldNowCount(string battleId, string fieldId)
    {
        // Today's play count, including sweep runs and reduced by purchases; 0 when unknown.
        if (battleDailyInfo != null && battleDailyInfo.ContainsKey(battleId)
            && battleDailyInfo[battleId].ContainsKey(fieldId))
        {
            return battleDailyInfo[battleId][fieldId].count;
        }
        else
        {
            return 0;
        }
    }

    #endregion

    #region
    //-----------------------------------------------------------精英副本 魔王副本 圣诞活动  模块
    //--------------------------进入
    private string enterEliteId;
    /// <summary>
    /// Write-only; the stored id picks the stamina cost in EliteBattleOverHandler (elite table) and
    /// FlashyMatchOverHandler (event table), so it must be set before either end call.
    /// </summary>
    public string EnterEliteId
    {
        set
        {
            this.enterEliteId = value;
        }
    }

    public delegate void ServerEnterEliteBattleCallBack();
    public event ServerEnterEliteBattleCallBack serverEnterEliteBattleCallBack;

    public void EnterEliteBattle(string id)
    {
        ServerHelper.Instance.EnterEliteBattle(id, EnterEliteBattleHandler);
    }

    /// <summary>
    /// Each response string is one wave of comma-separated monster ids; each known monster is
    /// placed in a six-slot list at its position. Unknown ids are logged and leave their slot null,
    /// two monsters with the same position keep only the later one, and a position outside 0 to 5
    /// throws.
    /// </summary>
    public void EnterEliteBattleHandler(Response res)
    {
        string[] monster_Res = JsonUtil.DeserializeObject<string[]>(res.value);//表达式返回数据
        List<FightDataCtrl> allBattleData = new List<FightDataCtrl>();
        List<Fighter> battle_preset = new List<Fighter>();
        Fighter fighter;
        FightDataCtrl fightCtrl;
        foreach (string st in monster_Res)
        {
            string[] once_fightData = st.Split(',');

            if (once_fightData.Length == 0)
                continue;
            fightCtrl = new FightDataCtrl();
            battle_preset = new List<Fighter>();
            for (int i = 0; i < 6; i++)
            {
                battle_preset.Add(null);
            }
            foreach (string keys in once_fightData)
            {
                if (ClientMonsterData.Instance.dic.ContainsKey(keys))
                {
                    ClientMonsterCtrl monster = ClientMonsterData.Instance.dic[keys];
                    fighter = new Fighter();
                    fighter.InitData(monster);
                    battle_preset[monster.position] = fighter;
                }
                else
                {
                    Debug.LogError(keys + " not in ClientMonsterCtrl Dic Data!!!!");
                }
            }
            fightCtrl.fighters = battle_preset;
            allBattleData.Add(fightCtrl);
           
        }
        // The waves go to the fight data before InitEnterBattleFightData builds the battle from
        // them, and only then are listeners told.
        HxSingleton<FightData>.Ins.InitPVEEnemyData(allBattleData);
        GameBattles.Instance.InitEnterBattleFightData();
        if (serverEnterEliteBattleCallBack != null)
        {
            serverEnterEliteBattleCallBack();
        }
    }

    //----------------------结束

    public delegate void ServerEliteBattleOverCallBack(List<DropCtrl> drops, int addExp, int addGold, int addLevel, int subSt);
    public event ServerEliteBattleOverCallBack serverEliteBattleOverCallBack;

    public void EliteBattleOver(int state)
    {
        ServerHelper.Instance.EliteBattleOver(state, EliteBattleOverHandler);
    }

    public void EliteBattleOverHandler(Response res)
    {
        // A zero in args[0] ends the handler with no stamina charge, counter change or event.
        if ((int)res.args[0] == 0)
            return;
        if (ServerPlayer.Instance.data.stamina == 30)
        {            //恢复时间
            GamePlayer.Instance.data.staminaRecoverTime = 1800;
            ServerPlayer.Instance.data.staminaRecoverTime = 1800;
        }
        // Stamina cost comes from the elite table entry for enterEliteId, e.g. cost 12 from 40
        // leaves 28; the event gets the cost as -12.
        int consumeSt = ClientBattleData.Instance.elite_Datas[this.enterEliteId].stamina;
        int leftSt = ServerPlayer.Instance.data.stamina - consumeSt;
        ServerPlayer.Instance.UpdatePlayerStamina(leftSt);
        ServerEliteBattleFeedBack feed = JsonUtil.DeserializeObject<ServerEliteBattleFeedBack>(res.value);

        this.eliteBattleCount--;

        //计算各种奖赏.
        int addGold = 0;
        int addExp = 0;
        int addLevel = 0;
        int nowLevel = ServerPlayer.Instance.data.level;
        int nowExp = ServerPlayer.Instance.data.exp;
        int newLevel = feed.level;
        int newExp = feed.exp;
        addExp = feed.exp - nowExp;
        addLevel = newLevel - nowLevel;
        ServerPlayer.Instance.UpdatePlayerLevel(feed.level, feed.exp);
        //掉落.
        List<GameDropCtrl> drpc = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drpc);

        List<DropCtrl> fixedList = new List<DropCtrl>();
        // Merges same-id drops into the first one seen, as in BattleOverHandler, but after the
        // drops were already applied, so the merge only shapes what listeners show.
        for (int i = 0; i < feed.drop.Count; i++)
        {
            bool isFind = false;
            for (int j = 0; j < fixedList.Count; j++)
            {
                if (fixedList[j].id.Equals(feed.drop[i].id))
                {
                    fixedList[j].count += feed.drop[i].count;
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                fixedList.Add((feed.drop[i]));
            }
           
        }

        //victory.
        if (serverEliteBattleOverCallBack != null)
        {
            serverEliteBattleOverCallBack(fixedList, addExp, addGold, addLevel, consumeSt * -1);
        }
    }

    //------------------------

    public delegate void ServerEliteBattleBuyOKCallBack();
    public event ServerEliteBattleBuyOKCallBack serverEliteBattleBuyOKCallBack;

    public void BuyEliteBattleCount()
    {
        ServerHelper.Instance.EliteBuyCount(EliteBattleBuyHandler);
    }

    private void EliteBattleBuyHandler(Response res)
    {
        // One purchase adds one entry; the price is specFieldCosts[eliteBattleBuyCount - 1] after
        // the increment, so the first buy uses index 0 and a count past the table length throws.
        // Gem is reduced locally and gold is kept.
        this.eliteBattleCount++;
        this.eliteBattleBuyCount++;
        int[] price = ClientBaseConfig.Instance.data.specFieldCosts;
        ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem - price[this.eliteBattleBuyCount - 1], ServerPlayer.Instance.data.gold);
        if (serverEliteBattleBuyOKCallBack != null)
        {
            serverEliteBattleBuyOKCallBack();
        }
    }


    //-------------------------金币副本------
    //--------------------------进入

    public delegate void EnterGoldBattleOKCallBack();
    public event EnterGoldBattleOKCallBack enterGoldBattleOKCallBack;

    public void EnterGoldBattle(string battleId)
    {
        ServerHelper.Instance.EnterGoldBattle(battleId, EnterGoldBattleHandler);
    }

    /// <summary>
    /// Builds gold-stage waves the same way as EnterEliteBattleHandler.
    /// </summary>
    private void EnterGoldBattleHandler(Response res)
    {
        string[] monster_Res = JsonUtil.DeserializeObject<string[]>(res.value);//表达式返回数据
        List<FightDataCtrl> allBattleData = new List<FightDataCtrl>();
        List<Fighter> battle_preset = new List<Fighter>();
        Fighter fighter;
        FightDataCtrl fightCtrl;
        foreach (string st in monster_Res)
        {
            string[] once_fightData = st.Split(',');

            if (once_fightData.Length == 0)
                continue;
            fightCtrl = new FightDataCtrl();
            battle_preset = new List<Fighter>();
            for (int i = 0; i < 6; i++)
            {
                battle_preset.Add(null);
            }
            foreach (string keys in once_fightData)
            {
                if (ClientMonsterData.Instance.dic.ContainsKey(keys))
                {
                    ClientMonsterCtrl monster = ClientMonsterData.Instance.dic[keys];
                    fighter = new Fighter();
                    fighter.InitData(monster);
                    battle_preset[monster.position] = fighter;
                }
                else
                {
                    Debug.LogError(keys + " not in ClientMonsterCtrl Dic Data!!!!");
                }
            }
            fightCtrl.fighters = battle_preset;
            allBattleData.Add(fightCtrl);
           
        }
        HxSingleton<FightData>.Ins.InitPVEEnemyData(allBattleData);
        GameBattles.Instance.InitEnterBattleFightData();
        if (this.enterGoldBattleOKCallBack != null)
        {
            enterGoldBattleOKCallBack();
        }
    }
    //----------------------结束

    public delegate void EndGoldBattleOKCallBack(int addGold, int addLingJing);
    public event EndGoldBattleOKCallBack endGoldBattleOKCallBack;

    /// <summary>
    /// Only a win is sent; a loss makes no request, so no handler runs and goldBattleCount stays
    /// the same.
    /// </summary>
    public void EndGoldBattle(bool isWin)
    {
        if (isWin)
        {
            ServerHelper.Instance.EndGoldBattle(isWin, EndGoldBattleHandler);
        }
    }

    private void EndGoldBattleHandler(Response res)
    {
        ServerEndGoldBattle feed = JsonUtil.DeserializeObject<ServerEndGoldBattle>(res.value);

        //计算各种奖赏.
        int addGold = 0;
        int addLingjing = 0;

        // Gains are the server totals minus the GamePlayer values before update, e.g. leftGold
        // 5000 against money 4200 gives 800.
        addGold = feed.leftGold - (int)GamePlayer.Instance.data.money;
        addLingjing = feed.crystal - GamePlayer.Instance.data.crystal;

        // Crystal is written on both player objects; gold is only reported to listeners, not
        // stored here.
        ServerPlayer.Instance.data.crystal = feed.crystal;
        GamePlayer.Instance.data.crystal = feed.crystal;

        //掉落.
        List<GameDropCtrl> drpc = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drpc);
        this.goldBattleCount--;
        //victory.
        if (endGoldBattleOKCallBack != null)
        {
            endGoldBattleOKCallBack(addGold, addLingjing);
        }
    }

    //----------------圣诞活动

    public delegate void ServerBuyFlashyMatchOKCallBack();
    public event ServerBuyFlashyMatchOKCallBack serverBuyFlashyMatchOKCallBack;

    public void BuyFlashyMatchCount()
    {
        ServerHelper.Instance.FlashyBuyCount(BuyFlashyMatchHandler);
    }

    private void BuyFlashyMatchHandler(Response res)
    {
        // Same pattern as the elite purchase, with the price taken from flashy_Price at
        // matchBuyCount - 1 after the increment.
        this.matchCount++;
        this.matchBuyCount++;
        int[] price = ClientBattleData.Instance.flashy_Price.ToArray();
        Debug.Log(price.Length);
        ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem - price[this.matchBuyCount - 1], ServerPlayer.Instance.data.gold);
        if (serverBuyFlashyMatchOKCallBack != null)
        {
            serverBuyFlashyMatchOKCallBack();
        }
    }

    //--------------------------进入

    public delegate void ServerEnterFlashyMatchCallBack();
    public event ServerEnterFlashyMatchCallBack serverEnterFlashyMatchCallBack;

    public void EnterFlashyMatch(string id)
    {
        ServerHelper.Instance.EnterFlashyMatch(id, EnterFlashyMatchHandler);
    }

    /// <summary>
    /// Builds event waves the same way as the elite and gold-stage entries.
    /// </summary>
    public void EnterFlashyMatchHandler(Response res)
    {
        string[] monster_Res = JsonUtil.DeserializeObject<string[]>(res.value);//表达式返回数据
        List<FightDataCtrl> allBattleData = new List<FightDataCtrl>();
        List<Fighter> battle_preset = new List<Fighter>();
        Fighter fighter;
        FightDataCtrl fightCtrl;
        foreach (string st in monster_Res)
        {
            string[] once_fightData = st.Split(',');

            if (once_fightData.Length == 0)
                continue;
            fightCtrl = new FightDataCtrl();
            battle_preset = new List<Fighter>();
            for (int i = 0; i < 6; i++)
            {
                battle_preset.Add(null);
            }
            foreach (string keys in once_fightData)
            {
                if (ClientMonsterData.Instance.dic.ContainsKey(keys))
                {
                    ClientMonsterCtrl monster = ClientMonsterData.Instance.dic[keys];
                    fighter = new Fighter();
                    fighter.InitData(monster);
                    battle_preset[monster.position] = fighter;
                }
                else
                {
                    Debug.LogError(keys + " not in ClientMonsterCtrl Dic Data!!!!");
                }
            }
            fightCtrl.fighters = battle_preset;
            allBattleData.Add(fightCtrl);
        }
        HxSingleton<FightData>.Ins.InitPVEEnemyData(allBattleData);
        GameBattles.Instance.InitEnterBattleFightData();
        if (serverEnterFlashyMatchCallBack != null)
        {
            serverEnterFlashyMatchCallBack();
        }
    }

    public delegate void ServerFlashyMatchOverCallBack(List<DropCtrl> drops, int addExp, int addGold, int addLevel, int subSt);
    public event ServerFlashyMatchOverCallBack serverFlashyMatchOverCallBack;

    /// <summary>
    /// End state kept from FlashyMatchOver, since the handler reads no state from args and uses
    /// this to decide whether to lower matchCount.
    /// </summary>
    public int flashyOverState = 0;
    public void FlashyMatchOver(int state)
    {
        this.flashyOverState = state;
        ServerHelper.Instance.FlashyMatchOver(state, FlashyMatchOverHandler);
    }

    public void FlashyMatchOverHandler(Response res)
    {
        Debug.Log(res.args.Count);
        // There is no early return here: stamina is charged for any state, using the event table
        // entry for enterEliteId.
        if (ServerPlayer.Instance.data.stamina == 30)
        {            //恢复时间
            GamePlayer.Instance.data.staminaRecoverTime = 1800;
            ServerPlayer.Instance.data.staminaRecoverTime = 1800;
        }
        int consumeSt = ClientBattleData.Instance.flashy_Datas[this.enterEliteId].stamina;
        int leftSt = ServerPlayer.Instance.data.stamina - consumeSt;
        ServerPlayer.Instance.UpdatePlayerStamina(leftSt);
        ServerEliteBattleFeedBack feed = JsonUtil.DeserializeObject<ServerEliteBattleFeedBack>(res.value);

        // Only a positive state uses up one match.
        if (this.flashyOverState > 0)
            this.matchCount--;

        //计算各种奖赏.
        int addGold = 0;
        int addExp = 0;
        int addLevel = 0;
        int nowLevel = ServerPlayer.Instance.data.level;
        int nowExp = ServerPlayer.Instance.data.exp;
        int newLevel = feed.level;
        int newExp = feed.exp;
        addExp = feed.exp - nowExp;
        addLevel = newLevel - nowLevel;
        ServerPlayer.Instance.UpdatePlayerLevel(feed.level, feed.exp);
        //掉落.
        List<GameDropCtrl> drpc = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drpc);

        List<DropCtrl> fixedList = new List<DropCtrl>();
        // Same id merge as the elite end, done after the drops are granted.
        for (int i = 0; i < feed.drop.Count; i++)
        {
            bool isFind = false;
            for (int j = 0; j < fixedList.Count; j++)
            {
                if (fixedList[j].id.Equals(feed.drop[i].id))
                {
                    fixedList[j].count += feed.drop[i].count;
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                fixedList.Add((feed.drop[i]));
            }
           
        }

        //victory.
        if (serverFlashyMatchOverCallBack != null)
        {
            serverFlashyMatchOverCallBack(fixedList, addExp, addGold, addLevel, consumeSt * -1);
        }
    }
    #endregion
}
