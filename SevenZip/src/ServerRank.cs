/*
 * Client-side arena ranking state and requests. Each action method sends a request through
 * ServerHelper and names one of this class's handlers for the reply. On a NO_ERROR reply the
 * handler parses the JSON value, updates the shared fields and singletons such as GameRank, then
 * raises its event. The shared fields are the ladder, score, position, last fight result, award
 * flags and exchange purchase counts. InitData must run before ExchangeHandler or
 * GetRankAwardHandler, which use the dictionary and list it stores. CheckFeed reads pvpFeed, so it
 * depends on RankWinHandler having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerRank
{
    /// <summary>
    /// Raised with no arguments after ShowRankHandler has stored the ladder, score and position;
    /// listeners read those fields.
    /// </summary>
    public delegate void ServerRankOkCallBack();

    public event ServerRankOkCallBack serverRankOkCallBack;

    public delegate void ServerChallengeRankOKCallBack(PVPFeedBack feed);

    public event ServerChallengeRankOKCallBack serverChallengeRankOKCallBack;

    public delegate void ServerRefreshOkCallBack(int score);

    public event ServerRefreshOkCallBack serverRefreshOkCallBack;

    public delegate void ServerGetRankAwardOkCallBack(int level);

    public event ServerGetRankAwardOkCallBack serverGetRankAwardOkCallBack;

    public delegate void ServerExchangeOkCallBack(int count, string result);

    public event ServerExchangeOkCallBack serverExchangeOkCallBack;

    public delegate void ServerExchangeCardOkCallBack(string dropId);

    public event ServerExchangeCardOkCallBack serverExchangeCardOkCallBack;

    public delegate void ServerRankViewSomeOneOkCallBack(ServerPlayerDataPackage package);

    public event ServerRankViewSomeOneOkCallBack serverRankViewSomeOneOkCallBack;

    /// <summary>
    /// Created by Instance on first access; the constructor is private, so Instance is the only way
    /// to get one.
    /// </summary>
    private static ServerRank instance;

    public static ServerRank Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerRank();
            }
            return instance;
        }
    }

    private ServerRank()
    {
    }

    /// <summary>
    /// Ladder entries from the last ShowRank reply, also passed to GameRank.SetRankDic.
    /// </summary>
    public ServerRankCtrl[] datas;

    /// <summary>
    /// Set by ShowRankHandler and replaced by the plain-number reply of RefreshHandler.
    /// </summary>
    public int score;

    /// <summary>
    /// Set by ShowRankHandler and again by RankWinHandler from the fight result.
    /// </summary>
    public int position;

    /// <summary>
    /// Last fight result, set by RankWinHandler and read by CheckFeed; null until a fight result
    /// has come back.
    /// </summary>
    public PVPFeedBack pvpFeed;

    /// <summary>
    /// Award flags keyed by level as a string; claiming level 3 removes the key "3".
    /// </summary>
    public Dictionary<string, bool> arenaAward;

    public List<RankExchange> exchangeDatas;

    /// <summary>
    /// Keeps the caller's dictionary and list objects, so later changes made by the handlers show
    /// through the caller's references.
    /// </summary>
    public void InitData(Dictionary<string, bool> val, List<RankExchange> exchangeDatas)
    {
        arenaAward = val;
        this.exchangeDatas = exchangeDatas;
    }

    public void ShowRank()
    {
        ServerHelper.Instance.ShowRank(ShowRankHandler);
    }
    public void ShowRankHandler(Response res)
    {
        UnityEngine.Debug.Log(res.value);
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ShowRankFeedBack feed =
                    JsonUtil.DeserializeObject<ShowRankFeedBack>(res.value);
                datas = feed.ladder;
                score = feed.score;
                position = feed.rank;
                // Copies score and position into GameRank alongside the ladder.
                GameRank.Instance.ownerScores = score;
                GameRank.Instance.ownerPosotion = position;
                GameRank.Instance.SetRankDic(datas);
                if (serverRankOkCallBack != null)
                {
                    serverRankOkCallBack();
                }
                break;
        }
    }

    public void ChallengeRank(string roleId)
    {
        ServerHelper.Instance.ChallengeRank(roleId, ChallengeRankHandler);
    }

    public void ChallengeRankHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                PVPFeedBack feed = JsonUtil.DeserializeObject<PVPFeedBack>(res.value);
                if (serverChallengeRankOKCallBack != null)
                {
                    serverChallengeRankOKCallBack(feed);
                }
                break;
            // The server asks for a ladder reset: a confirm dialog is shown, and confirming
            // reloads the ranking through ShowRank.
            case GameErrorType.RANK_NEED_RESET:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20050));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                // HandleclickConfirmCallBack removes itself when it fires, so each subscription
                // added here reloads the ranking at most once.
                GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
                break;
        }
    }

    void HandleclickConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        ShowRank();
    }

    public void RefreshRankScores()
    {
        ServerHelper.Instance.RefreshScore(RefreshHandler);
    }

    private void RefreshHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // The reply value is the new score as plain text; int.Parse throws if it is not an
                // integer.
                score = int.Parse(res.value);
                if (serverRefreshOkCallBack != null)
                {
                    serverRefreshOkCallBack(score);
                }
                break;
        }   
    }

    /// <summary>
    /// Sends state as the challenge outcome; RankWinHandler stores the returned fight result.
    /// </summary>
    public void RankWin(int state)
    {
        ServerHelper.Instance.SubmitRankChallengeResult(state, RankWinHandler);
    }

    public void RankWinHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                pvpFeed = JsonUtil.DeserializeObject<PVPFeedBack>(res.value);
                GameRank.Instance.SetRankDic(pvpFeed.ladder);
                GameRank.Instance.SetRankFeed(pvpFeed);
                GameRank.Instance.hasChallengeCount = pvpFeed.arenaTimes;
                // Experience gained is the reply's total exp minus the exp the local player data
                // holds now, e.g. 1500 - 1200 = 300. It is computed before the level and exp
                // update on the next line.
                GameRank.Instance.addExp = pvpFeed.exp - GamePlayer.Instance.data.exp;
                ServerPlayer.Instance.UpdatePlayerLevel(pvpFeed.level, pvpFeed.exp);
                ServerPlayer.Instance.UpdatePlayerSp(pvpFeed.sp);
                position = pvpFeed.position;
                // pvpFeed stays set after the scene change, so CheckFeed can show its awards
                // later.
                PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();

                break;
        }   
    }

    /// <summary>
    /// Converts, applies and shows the awards of the last fight result on the fight result screen.
    /// A null or empty award list does nothing, but pvpFeed itself must already be set.
    /// </summary>
    public void CheckFeed()
    {
        if (pvpFeed.award != null && pvpFeed.award.Count > 0)
        {
            List<GameDropCtrl> ctrls = ServerDrops.Instance.CheckDrop(pvpFeed.award);
            GameDrop.Instance.CheckDrop(ctrls);
            GameTools.ShowDrops(ctrls, GameUI_FightResult.instance.transform);
        }
    }

    public void ExchangeNew(int count,string dropId)
    {
        ServerHelper.Instance.ExchangeNew(count,dropId, ExchangeHandler);
    }


    public void ExchangeHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // The array is copied into a list because ServerDrops.CheckDrop takes a List.
                DropCtrl[] dropCtrls = JsonUtil.DeserializeObject<DropCtrl[]>(res.value);
                List<DropCtrl> dropCtrlList = new List<DropCtrl>();
                for (int i = 0; i < dropCtrls.Length; i++)
                {
                    dropCtrlList.Add(dropCtrls[i]);
                }
                List<GameDropCtrl> ctrl = ServerDrops.Instance.CheckDrop(dropCtrlList);
                GameDrop.Instance.CheckDrop(ctrl);
                GameTools.ShowDrops(ctrl, GameUI_Rank.instance.transform);

                // args[0] and args[1] hold the count and drop id, both read through ToString.
                int count = int.Parse(res.args[0].ToString());
                string dropId = res.args[1].ToString();
                bool found = false;
                // Adds count to every entry with this drop id; a new entry is appended only when
                // none matched.
                foreach (var item in exchangeDatas)
                {
                    if (item.dropId.Equals(dropId))
                    {
                        found = true;
                        item.purchase += count;
                    }
                }
                if (!found)
                {
                    RankExchange rankExchange = new RankExchange();
                    rankExchange.dropId = dropId;
                    rankExchange.purchase = count;
                    exchangeDatas.Add(rankExchange);
                }
                // These two drop ids raise serverExchangeOkCallBack with the count; every other
                // drop id raises serverExchangeCardOkCallBack with the id only.
                if (dropId.Equals("jingjichangqianliwan1") || dropId.Equals("jingjichangqianliwan10"))
                {
                    if (serverExchangeOkCallBack != null)
                    {
                        serverExchangeOkCallBack(count, dropId);
                    }
                }
                else
                {
                    if (serverExchangeCardOkCallBack != null)
                    {
                        serverExchangeCardOkCallBack(dropId);
                    }
                }
                break;
        }
    }

    public void GetRankAward(int level)
    {
        ServerHelper.Instance.GetRankAward(level, GetRankAwardHandler);
    }

    public void GetRankAwardHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                // args[0] must be a boxed int; the cast throws for any other type.
                int level = (int)res.args[0];
                // Removing the key marks the level's award as claimed; a missing key is simply
                // skipped.
                if (arenaAward.ContainsKey(level.ToString()))
                {
                    arenaAward.Remove(level.ToString());
                }
                if (serverGetRankAwardOkCallBack != null)
                {
                    serverGetRankAwardOkCallBack(level);
                }
                break;
        }
    }
    
    public void RankViewSomeOne(string roleId)
    {
        ServerHelper.Instance.RankViewSomeOne(roleId, RankViewSomeOneHandler);
    }

    /// <summary>
    /// Parses the reply and raises the event without looking at errorMsg.
    /// </summary>
    public void RankViewSomeOneHandler(Response res)
    {
        UnityEngine.Debug.Log(res.value);
        ServerPlayerDataPackage package = JsonUtil.DeserializeObject<ServerPlayerDataPackage>(res.value);
        if (serverRankViewSomeOneOkCallBack != null)
        {
            serverRankViewSomeOneOkCallBack(package);
        }
    }
}

/// <summary>
/// One ladder entry as parsed from ShowRank and fight replies: place, name, level, player and
/// avatar ids, and card ids.
/// </summary>
public class ServerRankCtrl
{
    public int level;

    public string name;

    public int rank;

    public string playerId;

    public string avatarId;

    public string[] cardIds;
}

public class ExchangeCtrl
{
    public DropCtrl[] drop;
}
