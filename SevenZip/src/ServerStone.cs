/*
 * Keeps the player's stones in a dictionary and handles the stone draw, ten-draw and upgrade
 * requests. InitData builds the dictionary and puts equipped stones into ServerTeam's team slots,
 * so ServerTeam's arrays must exist by then. On success each handler updates the dictionary and
 * the player's currencies, then raises its OK event. Any other error code goes to the matching
 * error event instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerStone
{
    public delegate void ServerVisitStoneOKCallBack(VisitStoneFeedBack feed);
    public event ServerVisitStoneOKCallBack serverVisitStoneOKCallBack;
    public delegate void ServerVisitStoneErrorCallBack(GameErrorType type);
    public event ServerVisitStoneErrorCallBack serverVisitStoneErrorCallBack;

    public delegate void ServerVisitStoneTenTimesOKCallBack(VisitStoneTenTimesFeedBack feed);
    public event ServerVisitStoneTenTimesOKCallBack serverVisitStoneTenTimesOKCallBack;
    public delegate void ServerVisitStoneTenTimesErrorCallBack(GameErrorType type);
    public event ServerVisitStoneTenTimesErrorCallBack serverVisitStoneTenTimesErrorCallBack;

    public delegate void ServerUpgradeStoneOKCallBack(string mainId ,List<string> others);
    public event ServerUpgradeStoneOKCallBack serverUpgradeStoneOKCallBack;
    public delegate void ServerUpgradeStoneErrorCallBack(GameErrorType type);
    public event ServerUpgradeStoneErrorCallBack serverUpgradeStoneErrorCallBack;

    private static ServerStone instance;

    /// <summary>
    /// Keyed by each stone's id field, not stoneId; null until InitData runs, and Dictionary.Add
    /// throws on a duplicate id.
    /// </summary>
    public Dictionary<string, ServerStoneCtrl> dic;

    public static ServerStone Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerStone();
            }
            return instance;
        }
    }

    private ServerStone()
    {
    }

    public void InitData(List<ServerStoneCtrl> stones)
    {
        dic = new Dictionary<string, ServerStoneCtrl>();
        foreach (var stone in stones)
        {
            // teamIndex and idx are 1-based, and 0 means unequipped; teamIndex 2 with idx 3 goes
            // to teams[1].stone[2], the same object that dic holds.
            if (stone.teamIndex != 0)
            {
                ServerTeam.Instance.teams[stone.teamIndex - 1].stone[stone.idx - 1] = stone;
            }
            dic.Add(stone.id, stone);
        }
    }

    public void VisitStone(int index ,bool gem)
    {
        // gem selects GachaStoneGems, which takes no index; otherwise index is passed to
        // GachaStoneFree.
        if (gem)
        {
            ServerHelper.Instance.GachaStoneGems(VisitStoneHandler);
        }
        else
        {
            ServerHelper.Instance.GachaStoneFree(index,VisitStoneHandler);
        }
    }

    public void VisitStoneHandler(Response res)
    {
        switch(res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                VisitStoneFeedBack feed = JsonUtil.DeserializeObject<VisitStoneFeedBack>(res.value);
                // The drawn stone is added before listeners run; an id already in dic would make
                // Add throw.
                dic.Add(feed.add_stone.id, feed.add_stone);
                ServerPlayer.Instance.UpdatePlayer(feed.gem, feed.gold);
                if (serverVisitStoneOKCallBack != null)
                {
                    serverVisitStoneOKCallBack(feed);
                }
                // stv is written after the callback, so listeners still see the previous value on
                // ServerPlayer.
                ServerPlayer.Instance.data.stv = feed.stv;
                break;
            default:
                if (serverVisitStoneErrorCallBack != null)
                {
                    serverVisitStoneErrorCallBack(res.errorMsg);
                }
                break;
        }
    }

    public void VisitStoneTenTimes()
    {
        ServerHelper.Instance.GachaTenStone(VisitStoneTenTimesHandler);
    }

    public void VisitStoneTenTimesHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                VisitStoneTenTimesFeedBack feed = JsonUtil.DeserializeObject<VisitStoneTenTimesFeedBack>(res.value);
                // Currencies are updated before the drawn stones are added and before listeners
                // run.
                ServerPlayer.Instance.UpdatePlayer(feed.gems,feed.gold);
                foreach (var stoneData in feed.stone)
                {
                    dic.Add(stoneData.id, stoneData);
                }
                if (serverVisitStoneTenTimesOKCallBack != null)
                {
                    serverVisitStoneTenTimesOKCallBack(feed);
                }
                break;
            default:
                if (serverVisitStoneTenTimesErrorCallBack != null)
                {
                    serverVisitStoneTenTimesErrorCallBack(res.errorMsg);
                }
                break;
        }
    }

    public void UpgradeStone(string mainStoneId ,Dictionary<string,string> costStoneIds)
    {
        ServerHelper.Instance.UpgrateStone(mainStoneId,costStoneIds,UpgradeStoneHandler);
    }

    /// <summary>
    /// An error is passed to the error callback. Level and exp are copied onto the existing object rather than
    /// replacing it, so any team slot holding that same object sees the change.
    /// </summary>
    public void UpgradeStoneHandler(Response res)
    {
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            if (serverUpgradeStoneErrorCallBack != null)
            {
                serverUpgradeStoneErrorCallBack(res.errorMsg);
            }
            return;
        }
        ServerUpgradeStoneFeedBack feedback = JsonUtil.DeserializeObject<ServerUpgradeStoneFeedBack>(res.value);
        string id = feedback.stone.id;
        ServerStoneCtrl ctrl = feedback.stone;

        // The indexer throws KeyNotFoundException if the main stone is not in dic.
        dic[id].level = feedback.stone.level;
        dic[id].exp = feedback.stone.exp;

        List<string> others = new List<string>();
        // Each arg is the id of a stone used up by the upgrade; it is removed from dic and
        // collected for the listeners.
        foreach (var item in res.args)
        {
            dic.Remove(item.ToString());
            others.Add(item.ToString());
        }
        if (serverUpgradeStoneOKCallBack != null)
        {
            serverUpgradeStoneOKCallBack(id,others);
        }
    }

    /// <summary>
    /// Null or empty input does nothing; a duplicate id makes Add throw partway through, and the
    /// stones added before it stay in dic.
    /// </summary>
    public void AddStone(ServerStoneCtrl[] stones)
    {
        if (stones == null || stones.Length == 0)
        {
            return;
        }
        for (int i = 0; i < stones.Length; i++)
        {
            dic.Add(stones[i].id, stones[i]);
        }

    }

    public void AddStone(ServerStoneCtrl stone)
    {
        dic.Add(stone.id,stone);
    }
}

/// <summary>
/// dic and the team handlers look stones up by id; teamIndex and idx are the 1-based team and slot,
/// and both are 0 when the stone is unequipped.
/// </summary>
public class ServerStoneCtrl
{
    public string stoneId;
    public int idx;
    public int level;
    public string id;
    public int exp;

    public int teamIndex;

    public int count;
}
