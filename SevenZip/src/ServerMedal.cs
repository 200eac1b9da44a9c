/*
 * Holds client-side medal and medal-chip state and wraps the medal requests. InitData loads the
 * medal and chip arrays, and the lookups and AddChip read or change them. Each public request
 * method forwards to ServerHelper and passes one of this class's handlers as the reply callback.
 * Each handler parses Response.value (and sometimes Response.args), updates this singleton or
 * ServerPlayer, then raises its matching event only if something has subscribed. InitData has to
 * run before the lookups or AddChip, since they iterate medals and chips directly. The temp fields
 * keep the results of the last fight submission for later display.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerMedal {
    private static ServerMedal instance;

    public delegate void ServerMedalCompoundOkCallBack(string medalId, bool ifHasCd);

    public event ServerMedalCompoundOkCallBack serverMedalCompoundOkCallBack;

    public delegate void ServerMedalGetRecommendListOkCallBack(ServerMedalEnemy[] enemy, string chipId);

    public event ServerMedalGetRecommendListOkCallBack serverMedalGetRecommendListOkCallBack;

    public delegate void ServerMedalGrabOkCallBack(PVPFeedBack feed);

    public event ServerMedalGrabOkCallBack serverMedalGrabOkCallBack;

    public delegate void ServerMedalSubmitFightResultOkCallBack(bool isWin);

    public event ServerMedalSubmitFightResultOkCallBack serverMedalSubmitFightResultOkCallBack;

    public delegate void ServerMedalAvoidWardOkHandler();

    public event ServerMedalAvoidWardOkHandler serverMedalAvoidWardOkHandler;

    public delegate void ServerMedalFinishMedalOkCallBack(ServerGrabFinishFeedBack feed);

    public event ServerMedalFinishMedalOkCallBack serverMedalFinishMedalOkCallBack;

	public ServerMedalCtrl[] medals;
	public ChipCtrl[] chips;

	public bool wasSettingCombineMedal;

    public List<GameDropCtrl> tempDropList;

	//免战时间
	public int protectLeftTime;
    //临时存储
    public int tempAddExp;
    public int tempAddCoin;
    
	public static ServerMedal Instance
	{
		get
		{
			// Created lazily on first access; the private constructor keeps this the only
			// instance.
			return instance ?? (instance = new ServerMedal());
		}
	}

    private ServerMedal()
    {
		
	}

	public void InitData(ServerMedalCtrl[] medals,ChipCtrl[] chips,bool wasSettingCombineMedal,int protectLeftTime)
	{
		this.medals = medals;
		this.chips = chips;
		this.wasSettingCombineMedal = wasSettingCombineMedal;
		this.protectLeftTime = protectLeftTime;
	}

	/// <summary>
	/// Linear scan by flag; returns the first medal whose flag equals id, or null when none
	/// matches.
	/// </summary>
	public ServerMedalCtrl GetServerMedalCtrl(string id)
	{
		foreach (var m in medals) {
			if(m.flag.Equals(id))
			{
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the count of the first chip whose flag matches, or 0 when no chip has that flag.
	/// </summary>
	public int GetMedalChipCount(string chipIcon)
	{
		foreach(var c in chips)
		{
			if(c.flag.Equals(chipIcon))
			{
				return c.count;
			}
		}
		return 0;
	}

    public void CombineMedal(string medalId,bool isNormalInterface)
	{
        ServerHelper.Instance.CombineMedal(medalId, isNormalInterface, CombineMedalHandler);
	}

    public void CombineMedalHandler(Response res)
    {

        // args[0] marks which interface sent the request and args[1] carries the medal id; the
        // format of the reply value depends on that marker.
        string temp = res.args[0].ToString();
        string medalId = res.args[1].ToString();
        bool hasCd = false;
        // On the normal interface the value is just the remaining coin as an integer and the medal
        // is reported with a cooldown; otherwise it is a JSON object with leftGold and the
        // freshman-finished flag, and no cooldown is reported.
        if (temp.Equals("normalInterface"))
        {
            int coin = int.Parse(res.value);
            ServerPlayer.Instance.UpdatePlayer(coin);
            hasCd = true;
        }
        else
        {
            ServerFreshmabCombineFeedBaack feed = JsonUtil.DeserializeObject<ServerFreshmabCombineFeedBaack>(res.value);
            ServerPlayer.Instance.UpdatePlayer(feed.leftGold);
            this.wasSettingCombineMedal = feed.wasFinishedFreshman;
            hasCd = false;
        }
        if (serverMedalCompoundOkCallBack != null)
        {
            serverMedalCompoundOkCallBack(medalId, hasCd);
        }
	}

    public void GetMedalList( string chipId)
	{
        ServerHelper.Instance.GetMedalRecommendList( chipId, GetMedalListHandler);
	}

    public void GetMedalListHandler(Response res)
    {
        // args[0] echoes the chip id sent in the request, so subscribers know which chip the enemy
        // list belongs to.
        string chipId = res.args[0].ToString();
        ServerMedalEnemy[] enemy = JsonUtil.DeserializeObject<ServerMedalEnemy[]>(res.value);
        if (serverMedalGetRecommendListOkCallBack != null)
        {
            serverMedalGetRecommendListOkCallBack(enemy, chipId);
        }
    }

    public void GrabMedal(string medalChipId, string roleId)
    {
        ServerHelper.Instance.GrabMedal( medalChipId, roleId, GrabMedalHandler);
    }

    public void GrabMedalHandler(Response res)
    {
        PVPFeedBack feed = JsonUtil.DeserializeObject<PVPFeedBack>(res.value);
        if (serverMedalGrabOkCallBack != null)
        {
            serverMedalGrabOkCallBack(feed);
        }
    }

    public void SubmitMedalFightResult(bool isWin)
    {
        ServerHelper.Instance.SubmitMedalResult( isWin, SubmitMedalFightResultHandler);
    }

    public void SubmitMedalFightResultHandler(Response res)
    {
        Debug.Log("-> MedalFightWinHandler  value : " + res.value);
        HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult = true;
        ServerGrabMedalFeedBack feed = JsonUtil.DeserializeObject<ServerGrabMedalFeedBack>(res.value);
        // A null award sets tempDropList to null, so it never keeps drops from an earlier fight.
        if(feed.pvpData.award != null )
        {
            List<GameDropCtrl> list = ServerDrops.Instance.CheckDrop(feed.pvpData.award);
            GameDrop.Instance.CheckDrop(list);
            tempDropList = list;
        }
        else
        {
            tempDropList = null;
        }
        // Gains are taken as new totals minus the player's current totals, so this must run before
        // UpdatePlayer overwrites them; for example gold 500 before and pvpData.gold 650 gives
        // tempAddCoin 150.
        tempAddCoin = feed.pvpData.gold - ServerPlayer.Instance.data.gold;
        tempAddExp = feed.pvpData.exp - ServerPlayer.Instance.data.exp;
        // Gem and stamina are kept from the current player data; gold, level, exp and sp come from
        // the reply.
        ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem,feed.pvpData.gold,feed.pvpData.level,feed.pvpData.exp,feed.pvpData.sp,ServerPlayer.Instance.data.stamina);
        if (serverMedalSubmitFightResultOkCallBack != null)
        {
            // Subscribers receive the server's wasWrested flag, not the isWin value that was
            // submitted.
            if(feed.wasWrested)
                serverMedalSubmitFightResultOkCallBack(true);
            else
                serverMedalSubmitFightResultOkCallBack(false);
        }
    }

	public void MedalAvoidWar()
	{
        ServerHelper.Instance.AvoidWar( MedalAvoidWarHandler);
	}

	void MedalAvoidWarHandler(Response res)
	{
		// The avoid-war reply value is the player's remaining coin as a plain integer.
		int coin = int.Parse(res.value);
		ServerPlayer.Instance.UpdatePlayer(coin);
		if(serverMedalAvoidWardOkHandler != null)
		{
			serverMedalAvoidWardOkHandler();
		}
	}

    public void FinishMedal(string medalId)
    {
        ServerHelper.Instance.FinishMedal( medalId, FinishMedalOkHandler);
    }

    public void FinishMedalOkHandler(Response res)
    {
        string medalId = res.args[0].ToString();
        ServerGrabFinishFeedBack feed = JsonUtil.DeserializeObject<ServerGrabFinishFeedBack>(res.value);       
        if (serverMedalFinishMedalOkCallBack != null)
        {
            serverMedalFinishMedalOkCallBack(feed);
        }
    }

    /// <summary>
    /// Adds count to the first chip whose flag equals id; a negative count subtracts, and no chip
    /// is created when the id is absent.
    /// </summary>
    public void AddChip(string id, int count)
    {
        foreach(var m in chips)
        {
            if(m.flag.Equals(id))
            {
                m.count += count;
                break;
            }
        }
    }
}

/// <summary>
/// One medal entry as held in ServerMedal.medals; flag is the value GetServerMedalCtrl matches on.
/// </summary>
public class ServerMedalCtrl
{
	public int level;
	public int exp;

	public string flag;
	public int leftSeconds;

	public bool wasCombine;


}

public class ServerMedalEnemy
{
    //rolerId    int    对手的角色id
    //name    sting    对手的名字
    //level    int    对手的等级
    //cardIds    String    对手的3个卡片实体id
    public string roleId;
    public string name;
    public int level;
    public string[] cardIds;
}

/// <summary>
/// Reply to a medal fight submission: pvpData supplies the new player totals and the award, and
/// wasWrested is what the submit event reports.
/// </summary>
public class ServerGrabMedalFeedBack
{
    public PVPFeedBack pvpData;
    public bool wasWrested;
}

/// <summary>
/// Reply to a combine request sent outside the normal interface.
/// </summary>
public class ServerFreshmabCombineFeedBaack
{
    public int leftGold;
    public bool wasFinishedFreshman;
}

/// <summary>
/// Reply passed unchanged to the finish-medal event.
/// </summary>
public class ServerGrabFinishFeedBack
{
    public string flag;
    public int level;
    public int exp;
}
