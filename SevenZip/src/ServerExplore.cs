/*
 * Holds the client-side state for the explore feature. A lazily created singleton keeps the crit
 * and explore counters and the cooldown deadline. InitData seeds them from the server's cooldown
 * list and takes the maxima from config tables. Each Do method sends a request through
 * ServerHelper and passes its own handler. On success the handler deserializes res.value, updates
 * the counters and raises the matching event. Failed explore responses raise no event, while
 * failed crit upgrades and refreshes raise their error events.
 */
using System;
using System.Collections.Generic;

/*
探索的Server
 */
public class ServerExplore
{
    /// <summary>
    /// Raised after a successful explore. isBegin is true only when the count saved in DoExplore
    /// was 0 and the server's new count is not 0. Drop is a new list built from the server's drop
    /// array.
    /// </summary>
    public delegate void ExploreOKCallBack(bool Trigger, bool isBegin, bool wasCrit, List<DropCtrl> Drop);
    public event ExploreOKCallBack exploreOKCallBack;

    public delegate void ExoploreBeginTimeCallBack();
    public event ExoploreBeginTimeCallBack exoploreBeginTimeCallBack;

    public delegate void UpgradeExploreCriticalOKCallBack();
    public event UpgradeExploreCriticalOKCallBack upgradeExploreCriticalOKCallBack;

    public delegate void UpgradeExploreCriticalErrorCallBack();
    public event UpgradeExploreCriticalErrorCallBack upgradeExploreCriticalErrorCallBack;

    public delegate void FreshExploreOKCallBack();
    public event FreshExploreOKCallBack freshExploreOKCallBack;

    public delegate void FreshExploreErrorCallBack();
    public event FreshExploreErrorCallBack freshExploreErrorCallBack;



    private static ServerExplore instance;

    /// <summary>
    /// Created on first access; every later caller shares this one instance and its counters.
    /// </summary>
    public static ServerExplore Instance {
        get {
            if (instance == null) {
                instance = new ServerExplore();
            }

            return instance;
        }
    }

    private int CritCount;
    private int ExploreCount;
    private int MaxCritCount;
    private int MaxExploreCount;
    private int NowCdTime;
    /// <summary>
    /// Absolute local cooldown deadline, set to the current time plus the server's cd seconds plus
    /// one.
    /// </summary>
    private DateTime CurrentTime;

    public ServerFriendCtrl explore_Friend;

    //临时增加数据
    private int TempExploreCount = 0;
 
    public void InitCallBack()
    {
    }

    ServerExplore()
    {
        InitCallBack();
    }

    /// <summary>
    /// A max of 10 with ExploreCount 3 gives 7; the result goes below zero if the server count is
    /// larger than the configured max.
    /// </summary>
    public int ExploreResidue {
        get {
            return MaxExploreCount - ExploreCount;
        }
    }

    /// <summary>
    /// Lowering the used count raises ExploreResidue by one, until the count in the next explore or
    /// refresh response replaces it.
    /// </summary>
    public void AddExploreCount() {
        ExploreCount--;
    }

    public int critCount {
        get {
            return CritCount;
        }
    }

    public int maxCritCount {
        get {
            return MaxCritCount;
        }
    }
    /// <summary>
    /// Read from the VIP table on every access using the player's current VIP level, so it follows
    /// VIP changes without another InitData call.
    /// </summary>
    public int VipMaxCritCount
    {
        get {
            return ClientVipData.Instance.GetExploreCritCount(GamePlayer.Instance.data.vipLevel);
        }  
    }

    public int maxExploreCount {
        get {
            return MaxExploreCount;
        }
    }

    /// <summary>
    /// Positive while the cooldown runs and negative after CurrentTime has passed. Before InitData
    /// or a refresh sets CurrentTime, it is measured from DateTime.MinValue and is very negative.
    /// </summary>
    public TimeSpan nowCdTime {
        get {
            TimeSpan time = CurrentTime.Subtract(DateTime.Now);
            return time;
        }
    }
    /// <summary>
    /// Type 11 entries set the crit count, and type 12 entries set the explore count and deadline;
    /// other types are ignored. A later entry of the same type overwrites an earlier one. With cd
    /// 30 the deadline is now plus 31 seconds. An empty list leaves the counters as they were but
    /// still sets both maxima.
    /// </summary>
    public void InitData(ServerCDCtrl[] cdList) {
        foreach (ServerCDCtrl cd in cdList) {
            if (cd.type == 11) {
                CritCount = cd.count;
            }else if (cd.type == 12) {
                ExploreCount = cd.count;
                this.CurrentTime = DateTime.Now.AddSeconds(cd.cd + 1);
            }
        }

        // The crit maximum is the number of entries in the crit table, not a value sent by the
        // server.
        MaxCritCount = ClientExploreCritData.Instance.dic.Count;
        MaxExploreCount = ClientBaseConfig.Instance.data.explore_max_count;
    }
    //探索探测
    public void DoExplore() {
        ServerHelper.Instance.DoExplore(DoExploreHandler);
        // The copy is taken after the request is handed to ServerHelper, and DoExploreHandler
        // compares it with the new server count to detect a round starting from zero.
        TempExploreCount = ExploreCount;
    }
    /// <summary>
    /// Responses with an error are ignored. On success the drops go through ServerDrops and
    /// GameDrop before any listener is notified.
    /// </summary>
    public void DoExploreHandler(Response res) {
        if (res.errorMsg == GameErrorType.NO_ERROR) {
            ServerExploreFeedBack back = JsonUtil.DeserializeObject<ServerExploreFeedBack>(res.value);
            ExploreCount = back.alreadyCount;
            
            List<GameDropCtrl> list = ServerDrops.Instance.CheckDrop(new List<DropCtrl>(back.drop));
            GameDrop.Instance.CheckDrop(list);
            // Cleared first, so a response whose friend has playerId 0 leaves no friend from an
            // earlier explore behind.
            explore_Friend = null;
            if (back.recommendFriend.playerId != 0)
            {
                explore_Friend = back.recommendFriend;
            }
            //邪魅狂想面板Bean
            if (back.infectTrigger.messageId != string.Empty)
            {
                // An empty messageId means no infect trigger came with this explore.
                ServerInfect.Instance.SetTriggerInfo(back.infectTrigger, InfectTriggerType.explore);
            }
            if (exploreOKCallBack != null) {
                if (TempExploreCount == 0 && ExploreCount != 0) {
                    exploreOKCallBack(back.trigger, true, back.wasCritical, new List<DropCtrl>(back.drop));
                } else {
                    exploreOKCallBack(back.trigger, false, back.wasCritical, new List<DropCtrl>(back.drop));
                }
            }
        }
    }

    //暴击
    public void DoUpgradeExploreCritical() {
        ServerHelper.Instance.UpgradeExploreCritical(UpgradeExploreCriticalHandler);
    }

    public void UpgradeExploreCriticalHandler(Response res) {
        if (res.errorMsg == GameErrorType.NO_ERROR) {
            ServerCritFeedBack back = JsonUtil.DeserializeObject<ServerCritFeedBack>(res.value);
            CritCount = back.cd.count;
            // The server's gem balance replaces the player's gems, while gold is passed back
            // unchanged.
            ServerPlayer.Instance.UpdatePlayer(back.gem, ServerPlayer.Instance.data.gold);
            if (upgradeExploreCriticalOKCallBack != null) {
                upgradeExploreCriticalOKCallBack();
            }
        } else {
            if (upgradeExploreCriticalErrorCallBack != null) {
                upgradeExploreCriticalErrorCallBack();
            }
        }
    }

    //刷新
    public void DoFreshExplore() {
        ServerHelper.Instance.FreshExplore(FreshExploreHandler);
    }

    public void FreshExploreHandler(Response res) {
        if (res.errorMsg == GameErrorType.NO_ERROR) {
            // A refresh returns a single cooldown entry, and the deadline gets the same one-second
            // offset that InitData uses.
            ServerCDCtrl back = JsonUtil.DeserializeObject<ServerCDCtrl>(res.value);
            ExploreCount = back.count;
            NowCdTime = back.cd;
            CurrentTime = DateTime.Now.AddSeconds(NowCdTime + 1);
            if (freshExploreOKCallBack != null) {
                freshExploreOKCallBack();
            }
        }else {
            if (freshExploreErrorCallBack != null) {
                freshExploreErrorCallBack();
            }
        }
    }
}

//feed
public class ServerCritFeedBack {
    public ServerCDCtrl cd;
    public int gem;
    public bool trigger;
}

/// <summary>
/// Explore response read by DoExploreHandler; alreadyCount replaces ExploreCount, and drop is
/// applied and then copied into the event.
/// </summary>
public class ServerExploreFeedBack {
    public int alreadyCount;
    public bool trigger;
    public DropCtrl[] drop;
    public bool wasCritical;
    public ServerFriendCtrl recommendFriend;
    //包括moID，要显示的怪物形象，和过了这个动画后要跳转的页面。以及备注信息
    public ServerInfectTrigger infectTrigger;
}
