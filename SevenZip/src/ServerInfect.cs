/*
 * Holds infect-event state for the current player and wraps each infect server call in a request
 * and handler pair. Each request method hands ServerHelper a ResponseHandler bound to its handler.
 * That handler parses res.value as JSON or an integer, reads request parameters back from
 * res.args, and raises the matching event. InitData replaces the stored lists and ranks by
 * reference, and SetTriggerInfo records the latest trigger before notifying listeners. PreHit
 * writes hitType before its request, and PreHitHanlder and HitType both read that shared field.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 服务器Infect数据接口
/// </summary>
public class ServerInfect {

    private static ServerInfect instance;

    public static ServerInfect Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerInfect();
            }
            return instance;
        }
    }

    private ServerInfect()
    {
    }

    /// <summary>
    /// SetTriggerInfo sets this to true; only the Trigger setter can change it afterwards.
    /// </summary>
    private bool trigger = false;

    public bool Trigger
    {
        // Reads and writes go through Instance. The private constructor leaves the lazy getter as
        // the only creator, so Instance is this same object.
        get { return ServerInfect.Instance.trigger; }
        set { ServerInfect.Instance.trigger = value; }
    }

    public ServerInfectBean data_Infect;

    public List<string> list_Infect_AlreadAward;

    /// <summary>
    /// InitData replaces this list as a whole.
    /// </summary>
    public List<ServerInfectData> list_Infect_Data;
    public ServerInfectTrigger triggerInfect;
    public InfectTriggerType triggerType;

    public int prestigeRank;//声望组
    public int beatRank;//天梯击杀组

    /// <summary>
    /// Every argument is stored by reference, so later changes the caller makes to these lists show
    /// here. Nothing is merged with earlier data.
    /// </summary>
    public void InitData(List<string> alreadAward, List<ServerInfectData> data, ServerInfectBean bean,int prestigeRank,List<ServerMeritAward> meritAward,int meritCount,int beatRank)
    {
        this.data_Infect = bean;
        this.list_Infect_AlreadAward = alreadAward;
        this.list_Infect_Data = data;
        this.prestigeRank = prestigeRank;
        this.beatRank = beatRank;
        this.list_MeritAward = meritAward;
        this.meritCount = meritCount;
    }

    /// <summary>
    /// 设置触发信息
    /// </summary>
    /// <param name="ctrl"></param>
    /// <param name="type"></param>
    public void SetTriggerInfo(ServerInfectTrigger ctrl, InfectTriggerType type)
    {
        // The state is set before the event fires, so subscribers reading Trigger, triggerInfect
        // or triggerType see the new values.
        trigger = true;
        triggerInfect = ctrl;
        triggerType = type;
        if (serverInfectTriggerCallBack != null)
        {
            serverInfectTriggerCallBack(ctrl);
        }
    }
    /// <summary>
    /// 刷新伊芙感染怪物
    /// </summary>
    public void RefreshMonster(string messageId)
    {
        // The message id goes to the server; the handler receives only the decoded monster data.
        ServerHelper.Instance.InfectRefreshMonster(messageId,new ResponseHandler(this.RefreshMonsterHanlder));
    }
    /// <summary>
    /// 刷新伊芙感染怪物回调
    /// </summary>
    public void RefreshMonsterHanlder(Response res)
    {
        // Non-OK responses notify no one. The same holds for every handler in this class.
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // res.value holds the JSON of the refreshed ServerInfectData.
                ServerInfectData data = JsonUtil.DeserializeObject<ServerInfectData>(res.value);
                if (serverInfectRefreshMonsterCallBack != null)
                {
                    serverInfectRefreshMonsterCallBack(data);
                }
                break;
        }
    }
    /// <summary>
    /// 派出好友帮助
    /// </summary>
    public void SendFriend(string messageId)
    {
        ServerHelper.Instance.InfectSendFriend(messageId, new ResponseHandler(this.SendFriendHanlder));
    }
    /// <summary>
    /// 派出好友帮助
    /// </summary>
    public void SendFriendHanlder(Response res)
    {
        // Fires only when errorMsg is OK, passing args[0] as the message id.
        if (res.errorMsg == GameErrorType.NO_ERROR && serverInfectSendFriendCallBack != null)
        {
            serverInfectSendFriendCallBack((string)res.args[0]);
        }
    }


    /// <summary>
    /// The hit count passed to the most recent PreHit call.
    /// </summary>
    public int HitType
    {
        get { return hitType; }
    }

    /// <summary>
    /// serverInfectTriggerCallBack is raised by SetTriggerInfo. Each other event below is raised by
    /// a single handler, and only on NO_ERROR.
    /// </summary>
    public delegate void ServerInfectTriggerCallBack(ServerInfectTrigger trigger);
    public event ServerInfectTriggerCallBack serverInfectTriggerCallBack;

    public delegate void ServerInfectRefreshMonsterCallBack(ServerInfectData data);
    public event ServerInfectRefreshMonsterCallBack serverInfectRefreshMonsterCallBack;

    public delegate void ServerInfectSendFriendCallBack(String messageId);
    public event ServerInfectSendFriendCallBack serverInfectSendFriendCallBack;

    public delegate void ServerInfectPreHitCallBack(string messageId, int leftHp, int type);
    public event ServerInfectPreHitCallBack serverInfectPreHitCallBack;

    public delegate void ServerInfectFightHitCallBack(string messageId, int hitHP, ServerInfectHit hitCtrl);
    public event ServerInfectFightHitCallBack serverInfectFightHitCallBack;

    public delegate void ServerInfectBuyEnergyCallBack(ServerInfectBuy ctrl);
    public event ServerInfectBuyEnergyCallBack serverInfectBuyEnergyCallBack;

    public delegate void ServerHitRewardCallBack(string messageId, ServerInfectHitReward ctrl);
    public event ServerHitRewardCallBack serverHitRewardCallBack;

    public delegate void ServerResetPrestigeRewardCallBack();
    public event ServerResetPrestigeRewardCallBack serverResetPrestigeRewardCallBack;

    public delegate void ServerGetPrestigeRewardCallBack(List<DropCtrl> drop);
    public event ServerGetPrestigeRewardCallBack serverGetPrestigeRewardCallBack;

    public delegate void ServerGetPrestigeRankCallBack(ServerInfectRank rank,int groupLevel);
    public event ServerGetPrestigeRankCallBack serverGetPrestigeRankCallBack;

    public delegate void ServerGetDpsRankCallBack(ServerInfectRank rank, int groupLevel);
    public event ServerGetDpsRankCallBack serverGetDpsRankCallBack;

    public delegate void ServerExchangeMeritAwardCallBack(int index, ServerInfectMeritAwardCtrl ctrl);
    public event ServerExchangeMeritAwardCallBack serverExchangeMeritAwardCallBack;
    /// <summary>
    /// 对感染怪发起攻击
    /// </summary>
    /// <param name="hitCount"></param>
    public void PreHit(string messageId, int hitCount)
    {
        // The count is stored before sending, and the handler reports whatever hitType holds when
        // the response arrives. A second PreHit before the first reply therefore makes both
        // replies carry the second count.
        hitType = hitCount;
        ServerHelper.Instance.InfectPreHit(messageId, hitType, new ResponseHandler(this.PreHitHanlder));
    }
    /// <summary>
    /// 对感染怪发起攻击回调
    /// </summary>
    public void PreHitHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // res.value is the remaining HP as a decimal integer; int.Parse throws
                // FormatException on anything else.
                int leftHp = int.Parse(res.value);
                // args[0] must hold a string, the message id.
                string messageId = (string)res.args[0];
                if (serverInfectPreHitCallBack != null)
                {
                    serverInfectPreHitCallBack(messageId, leftHp, hitType);
                }
                break;
        }
    }
    /// <summary>
    /// 感染怪物战斗完毕，战斗结果交给服务器决定
    /// </summary>
    public void OverFightHit(string messageId, int hitHp)
    {
        // hitHp is sent as the fight outcome, and the server's decision comes back as a
        // ServerInfectHit.
        ServerHelper.Instance.InfectHitMonter(messageId, hitHp, new ResponseHandler(this.OverFightHitHanlder));
    }
    /// <summary>
    /// 感染怪物战斗完毕回调
    /// </summary>
    public void OverFightHitHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ServerInfectHit hit = JsonUtil.DeserializeObject<ServerInfectHit>(res.value);
                string messageId = (string)res.args[0];
                // The unboxing cast needs args[1] to be a boxed int; a long or string would throw
                // InvalidCastException.
                int hitHp = (int)res.args[1];
                if (serverInfectFightHitCallBack != null)
                {
                    serverInfectFightHitCallBack(messageId, hitHp, hit);
                }
                break;
        }
    }
    /// <summary>
    /// 购买体力
    /// </summary>
    public void BuyEnergy()
    {
        ServerHelper.Instance.InfectBuyEnergy(new ResponseHandler(this.BuyEnergyHanlder));
    }
    /// <summary>
    /// 购买体力
    /// </summary>
    public void BuyEnergyHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // The purchase result is decoded from res.value.
                ServerInfectBuy ctrl = JsonUtil.DeserializeObject<ServerInfectBuy>(res.value);
                if (serverInfectBuyEnergyCallBack != null)
                {
                    serverInfectBuyEnergyCallBack(ctrl);
                }
                break;
        }
    }
    /// <summary>
    /// 领取感染怪关卡得分奖励
    /// </summary>
    public void GetMonsterHitReward(string messageId)
    {
        ServerHelper.Instance.InfectGetHitReward(messageId, new ResponseHandler(this.GetMonsterHitRewardHanlder));
    }
    /// <summary>
    /// 领取感染怪关卡得分奖励
    /// </summary>
    public void GetMonsterHitRewardHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // The reward is decoded from res.value, and args[0] supplies the message id.
                ServerInfectHitReward ctrl = JsonUtil.DeserializeObject<ServerInfectHitReward>(res.value);
                string messageId = (string)res.args[0];
                if (serverHitRewardCallBack != null)
                {
                    serverHitRewardCallBack(messageId, ctrl);
                }
                break;
        }
    }
    /// <summary>
    /// 重置声望奖励
    /// </summary>
    public void ResetPrestigeReward()
    {
        ServerHelper.Instance.InfectPrestigeReset(new ResponseHandler(this.ResetPrestigeRewardHanlder));
    }
    /// <summary>
    /// 重置领取声望奖励
    /// </summary>
    public void ResetPrestigeRewardHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // res.value is the gem cost. It is passed to ServerPlayer.UpdatePlayer with
                // MoneyType.Gem before listeners hear of the reset.
                int cost = int.Parse(res.value);
                ServerPlayer.Instance.UpdatePlayer(MoneyType.Gem, cost);
                if (serverResetPrestigeRewardCallBack != null)
                {
                    serverResetPrestigeRewardCallBack();
                }
                break;
        }
    }
    /// <summary>
    /// 领取声望加成
    /// </summary>
    public void GetPrestigeBonusAward()
    {
        ServerHelper.Instance.InfectGetPrestigeReward(new ResponseHandler(this.GetPrestigeBonusHanlder));
    }
    /// <summary>
    /// 领取声望加成
    /// </summary>
    public void GetPrestigeBonusHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // ServerDrops.CheckDrop converts the raw drop list, and the converted list goes to
                // GameDrop. The event receives the unconverted DropCtrl list.
                List<DropCtrl> ctrls = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
                List<GameDropCtrl> dropCtrls = ServerDrops.Instance.CheckDrop(ctrls);
                GameDrop.Instance.CheckDrop(dropCtrls);
                if (serverGetPrestigeRewardCallBack != null)
                {
                    serverGetPrestigeRewardCallBack(ctrls);
                }
                break;
        }
    }
    /// <summary>
    /// 获取声望排行榜
    /// </summary>
    public void GetPrestigeRank(int group)
    {
        // The group travels with the request and comes back in args[0] as groupLevel.
        ServerHelper.Instance.InfectGetPrestigeRank(group, new ResponseHandler(this.GetPrestigeRankHanlder));
    }
    /// <summary>
    /// 获取声望排行榜
    /// </summary>
    public void GetPrestigeRankHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ServerInfectRank rank = JsonUtil.DeserializeObject<ServerInfectRank>(res.value);
                if (serverGetPrestigeRankCallBack != null)
                {
                    // args[0] must be a boxed int holding the group.
                    serverGetPrestigeRankCallBack(rank, (int)res.args[0]);
                }
                break;
        }
    }
    /// <summary>
    /// 获取输出伤害排行榜
    /// </summary>
    public void GetDpsRank(int group)
    {
        ServerHelper.Instance.InfectGetDpsRank(group, new ResponseHandler(this.GetDpsRankHanlder));
    }
    /// <summary>
    /// 获取输出伤害排行榜
    /// </summary>
    public void GetDpsRankHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ServerInfectRank rank = JsonUtil.DeserializeObject<ServerInfectRank>(res.value);
                if (serverGetDpsRankCallBack != null)
                {
                    // This uses the same decoding as the prestige rank; only the event raised
                    // differs.
                    serverGetDpsRankCallBack(rank, (int)res.args[0]);
                }
                break;
        }
    }
    /// <summary>
    /// 兑换功勋奖励
    /// </summary>
    public void ExchangeMeritAward(int index)
    {
        // The index comes back as args[0], so listeners know which award was exchanged.
        ServerHelper.Instance.InfectExchangeMerit(index, new ResponseHandler(this.ExchangeMeritAwardHanlder));
    }
    /// <summary>
    /// 兑换功勋奖励
    /// </summary>
    public void ExchangeMeritAwardHanlder(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ServerInfectMeritAwardCtrl ctrl = JsonUtil.DeserializeObject<ServerInfectMeritAwardCtrl>(res.value);
                int index = (int)res.args[0];
                if (serverExchangeMeritAwardCallBack != null)
                {
                    serverExchangeMeritAwardCallBack(index, ctrl);
                }
                break;
        }
    }
    
    /// <summary>
    /// InitData sets this together with meritCount.
    /// </summary>
    public List<ServerMeritAward> list_MeritAward;
    public int meritCount;
    /// <summary>
    /// PreHit writes this field; PreHitHanlder and HitType read it.
    /// </summary>
    private int hitType;
}
