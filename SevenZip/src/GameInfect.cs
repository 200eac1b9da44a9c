/*
 * Client-side state for the infection event, held in a lazily created singleton. InitGameData
 * builds it from ServerInfect snapshots: the monster entries keyed by messageId, the set of
 * already-rewarded messages, the player's stats in a GameInfectBean, and the merit award counts.
 * Init attaches handlers to ServerInfect and GameHeart callbacks. Those handlers change the shared
 * state and then raise the matching public event for the UI. A fight runs in order: GamePreHit
 * stores hitMessageId, spends energy and fills FightData for both sides; InfectOverFight reports
 * the damage for that message; GameFightHit applies the server's result. The two rank handlers
 * turn server rank lists into GameInfectRankCtrl rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameInfect : GameBase
{
    public event GameExchangeMeritAwardCallBack gameExchangeMeritAwardCallBack;

    public event GameResetPrestigeRewardCallBack gameResetPrestigeRewardCallBack;

    public event GameGetHitRwardCallBack gameGetHitRwardCallBack;

    public event GameGetPrestigeRewardCallBack gameGetPrestigeRewardCallBack;

    public event GameInfectFightHitCallBack gameInfectFightHitCallBack;

    public event GameInfectPreHitCallBack gameInfectPreHitCallBack;

    public event GameInfectRefreshMonsterCallBack gameInfectRefreshMonsterCallBack;

    public event GameInfectBuyEnergyCallBack gameInfectBuyEnergyCallBack;

    public event GameInfectGetPrestigeRankCallBack gameInfectGetPrestigeRankCallBack;

    public event GameInfectGetDpsRankCallBack gameInfectGetDpsRankCallBack;

    public delegate void GameExchangeMeritAwardCallBack(int index);

    public delegate void GameResetPrestigeRewardCallBack();

    public delegate void GameGetHitRwardCallBack(string messageId, ServerInfectHitReward ctrl);

    public delegate void GameGetPrestigeRewardCallBack();

    public delegate void GameInfectFightHitCallBack(string messageId);

    public delegate void GameInfectPreHitCallBack(string monsterId);

    public delegate void GameInfectRefreshMonsterCallBack(string monsterId);

    public delegate void GameInfectBuyEnergyCallBack();

    public delegate void GameInfectGetPrestigeRankCallBack(List<GameInfectRankCtrl> list);

    public delegate void GameInfectGetDpsRankCallBack(List<GameInfectRankCtrl> list);

    /// <summary>
    /// Energy cap, used by GameInfectBean when regenerating, spending and filling energy.
    /// </summary>
    public const int EnergyMaxCount = 12;

    private static GameInfect instance;

    /// <summary>
    /// Message id of the monster being fought. GamePreHit sets it, and InfectOverFight,
    /// SendFriendThisMessageId and JudeInfectMessageIsSelf read it.
    /// </summary>
    private string hitMessageId = string.Empty;

    public Dictionary<string, GameInfectMonsterCtrl> dic_InfectMonster;

    /// <summary>
    /// Used as a set of message ids whose hit reward has been claimed; every stored value is true.
    /// </summary>
    public Dictionary<string, bool> dic_Infect_AlreadAward;

    private bool hitIsWin;

    /// <summary>
    /// Last fight result stored by GameFightHit. After that call its leftHp holds the hitHp value
    /// passed in, not the value the server sent.
    /// </summary>
    public ServerInfectHit TempHitData;

    public GameInfectBean infect_Data;

    /// <summary>
    /// Ascending upper bounds of the level brackets. GetLevelGrop returns the first bound that is
    /// at least the player's level.
    /// </summary>
    public int[] levelGroup = new int[4] { 39, 59, 79, 100 };

    /// <summary>
    /// Merit award index mapped to how many times it has been exchanged.
    /// </summary>
    public Dictionary<int, int> dic_MeritAward;

    /// <summary>
    /// Output list rebuilt by both rank handlers, so the DPS handler also replaces it.
    /// </summary>
    private List<GameInfectRankCtrl> list_PrestigeRank;

    public static GameInfect Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameInfect();
            }
            return instance;
        }
    }

    public string HitMessageId
    {
        get
        {
            return hitMessageId;
        }
    }

    public bool GetIsWin
    {
        get
        {
            return hitIsWin;
        }
    }

    /// <summary>
    /// Player level 45 fails the test against 39 and passes against 59, so the result is 59. Any
    /// level of 100 or less returns from the loop, and levels above 100 are clamped to 100.
    /// </summary>
    public int GetLevelGrop()
    {
        int level = ServerPlayer.Instance.data.level;
        for (int i = 0; i < 4; i++)
        {
            if (level <= levelGroup[i])
            {
                return levelGroup[i];
            }
        }
        if (level > 100)
        {
            return 100;
        }
        return 0;
    }

    /// <summary>
    /// Returns the bound of the bracket after the player's. Level 45 sits in bracket 59 and gets
    /// 79. Levels 80 to 100 and levels above 100 get 0.
    /// </summary>
    public int GetNetLevelGrop()
    {
        int level = ServerPlayer.Instance.data.level;
        for (int i = 0; i < 4; i++)
        {
            if (level <= levelGroup[i])
            {
                if (levelGroup[i] < 100)
                {
                    return levelGroup[i + 1];
                }
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Maps the bracket bound to its enum member. Any other value keeps the Group39 default.
    /// </summary>
    public InfectGroupType GetGroupType()
    {
        int levelGrop = GetLevelGrop();
        InfectGroupType result = InfectGroupType.Group39;
        switch (levelGrop)
        {
            case 39:
                result = InfectGroupType.Group39;
                break;
            case 59:
                result = InfectGroupType.Group59;
                break;
            case 79:
                result = InfectGroupType.Group79;
                break;
            case 100:
                result = InfectGroupType.Group100;
                break;
        }
        return result;
    }

    public void ResetMeritAwardInfo()
    {
    }

    /// <summary>
    /// Replaces all event state from the ServerInfect snapshot. The already-awarded set is filled
    /// before the monsters because GameInfectMonsterCtrl.Init reads it through
    /// JudgeInfectMessageReward. Dictionary.Add throws on a repeated id in either list.
    /// </summary>
    public override void InitGameData()
    {
        dic_InfectMonster = new Dictionary<string, GameInfectMonsterCtrl>();
        dic_Infect_AlreadAward = new Dictionary<string, bool>();
        foreach (string list_Infect_AlreadAward in ServerInfect.Instance.list_Infect_AlreadAward)
        {
            dic_Infect_AlreadAward.Add(list_Infect_AlreadAward, true);
        }
        foreach (ServerInfectData list_Infect_Datum in ServerInfect.Instance.list_Infect_Data)
        {
            GameInfectMonsterCtrl gameInfectMonsterCtrl = new GameInfectMonsterCtrl();
            gameInfectMonsterCtrl.Init(list_Infect_Datum);
            dic_InfectMonster.Add(list_Infect_Datum.messageId, gameInfectMonsterCtrl);
        }
        infect_Data = new GameInfectBean();
        infect_Data.Init(ServerInfect.Instance.data_Infect);
        // GameInfectBean.Init does not copy these three fields, so they are taken from
        // ServerInfect directly.
        infect_Data.prestigeRank = ServerInfect.Instance.prestigeRank;
        infect_Data.meritCount = ServerInfect.Instance.meritCount;
        infect_Data.beatRank = ServerInfect.Instance.beatRank;
        dic_MeritAward = new Dictionary<int, int>();
        foreach (ServerMeritAward list_MeritAward in ServerInfect.Instance.list_MeritAward)
        {
            // A repeated award index keeps the first count and ignores the rest.
            if (!dic_MeritAward.ContainsKey(list_MeritAward.idx))
            {
                dic_MeritAward.Add(list_MeritAward.idx, list_MeritAward.count);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the index is in neither the server list nor a local exchange, which is
    /// different from a stored count of 0.
    /// </summary>
    public int GetMeritAwardCount(int index)
    {
        if (dic_MeritAward.ContainsKey(index))
        {
            return dic_MeritAward[index];
        }
        return -1;
    }

    /// <summary>
    /// The handlers are attached only when firstLogin is true; otherwise only base.Init runs. Each
    /// += adds another invocation, so a second attach would make every handler fire twice.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerInfect.Instance.serverInfectTriggerCallBack += gameInfectTrigger;
        ServerInfect.Instance.serverInfectRefreshMonsterCallBack += GameInfectRefreshMonster;
        ServerInfect.Instance.serverInfectBuyEnergyCallBack += GameInfectBuyEnergy;
        ServerInfect.Instance.serverInfectPreHitCallBack += GamePreHit;
        ServerInfect.Instance.serverInfectFightHitCallBack += GameFightHit;
        ServerInfect.Instance.serverInfectSendFriendCallBack += SendFriendOk;
        ServerInfect.Instance.serverGetPrestigeRewardCallBack += GetPrestigeRewardOk;
        ServerInfect.Instance.serverHitRewardCallBack += GetHitRwardOk;
        ServerInfect.Instance.serverResetPrestigeRewardCallBack += ResetPrestigeRewardOk;
        ServerInfect.Instance.serverExchangeMeritAwardCallBack += ExchangeMeritAwardOk;
        ServerInfect.Instance.serverGetDpsRankCallBack += HandleserverGetDpsRankCallBack;
        ServerInfect.Instance.serverGetPrestigeRankCallBack += HandleserverGetPrestigeRankCallBack;
        GameHeart.ins.infectAddNotifyCallBack += NotifyCheckNew;
        GameHeart.ins.infectFinishNotifyCallBack += NotifyCheckFinish;
    }

    /// <summary>
    /// True when the message's reward was listed by the server or was recorded by GetHitRwardOk.
    /// </summary>
    public bool JudgeInfectMessageReward(string messageId)
    {
        if (dic_Infect_AlreadAward.ContainsKey(messageId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the current fight's monster was triggered by the local player and has not been
    /// shared with friends. The indexer throws if hitMessageId is not a key, for example while it
    /// is still empty before any GamePreHit.
    /// </summary>
    public bool JudeInfectMessageIsSelf()
    {
        if (dic_InfectMonster[hitMessageId].triggerPlayerName.Equals(GamePlayer.Instance.data.playerName) && !dic_InfectMonster[hitMessageId].Invite)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The win flag is kept for GetIsWin. The server's reply to OverFightHit comes back through
    /// GameFightHit.
    /// </summary>
    public void InfectOverFight(int hitHp, bool isWin)
    {
        hitIsWin = isWin;
        ServerInfect.Instance.OverFightHit(hitMessageId, hitHp);
    }

    public GameInfectMonsterCtrl GetGameInfectMonsterData(string message)
    {
        if (dic_InfectMonster.ContainsKey(message))
        {
            return dic_InfectMonster[message];
        }
        return null;
    }

    /// <summary>
    /// The entry is built from the trigger first. If the id already exists, the existing entry is
    /// kept and the new one is discarded.
    /// </summary>
    public void gameInfectTrigger(ServerInfectTrigger trigger)
    {
        GameInfectMonsterCtrl value = new GameInfectMonsterCtrl();
        value.Init(trigger);
        if (!dic_InfectMonster.ContainsKey(trigger.messageId))
        {
            dic_InfectMonster.Add(trigger.messageId, value);
        }
    }

    /// <summary>
    /// Shares the current fight's monster. SendFriendOk then marks it invited, which makes
    /// JudeInfectMessageIsSelf return false.
    /// </summary>
    public void SendFriendThisMessageId()
    {
        ServerInfect.Instance.SendFriend(hitMessageId);
    }

    public void SendFriendOk(string messageId)
    {
        dic_InfectMonster[messageId].SetInvite();
    }

    /// <summary>
    /// Drops are granted, then the local exchange count goes up by one. meritCount is replaced with
    /// the server's ctrl.merit rather than reduced locally.
    /// </summary>
    public void ExchangeMeritAwardOk(int index, ServerInfectMeritAwardCtrl ctrl)
    {
        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(ctrl.drop);
        GameDrop.Instance.CheckDrop(drops);
        if (dic_MeritAward.ContainsKey(index))
        {
            dic_MeritAward[index]++;
        }
        else
        {
            dic_MeritAward.Add(index, 1);
        }
        infect_Data.meritCount = ctrl.merit;
        if (this.gameExchangeMeritAwardCallBack != null)
        {
            this.gameExchangeMeritAwardCallBack(index);
        }
    }

    /// <summary>
    /// Progress and the reward tier go back to 0 while total prestige stays the same. The higher
    /// resetPrestigeCount feeds the gem cost in GetResetPrestigeUseGems.
    /// </summary>
    public void ResetPrestigeRewardOk()
    {
        infect_Data.progressRate = 0;
        infect_Data.resetPrestigeCount++;
        infect_Data.prestigeIdx = 0;
        if (this.gameResetPrestigeRewardCallBack != null)
        {
            this.gameResetPrestigeRewardCallBack();
        }
    }

    /// <summary>
    /// Messages not in the monster dictionary are ignored. Add throws if the same message is
    /// rewarded twice. For example, lastBeatPrestige 30 plus normalBeatPrestige 50 adds 80 to both
    /// prestige and progressRate, and the found gold is added to the local total.
    /// </summary>
    public void GetHitRwardOk(string messageId, ServerInfectHitReward ctrl)
    {
        if (dic_InfectMonster.ContainsKey(messageId))
        {
            dic_InfectMonster[messageId].isGetReward = true;
            dic_Infect_AlreadAward.Add(messageId, true);
            int gainedPrestige = ctrl.lastBeatPrestige + ctrl.normalBeatPrestige;
            infect_Data.prestige += gainedPrestige;
            infect_Data.progressRate += gainedPrestige;
            infect_Data.prestigeRank = ctrl.rankPrestige;
            ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gold + ctrl.foundMonsterGold);
            if (this.gameGetHitRwardCallBack != null)
            {
                this.gameGetHitRwardCallBack(messageId, ctrl);
            }
        }
    }

    public void GetPrestigeRewardOk(List<DropCtrl> drop)
    {
        // Moves to the next reward tier, which is the one JudgeCanGetPrestigeAward checks next.
        infect_Data.prestigeIdx++;
        if (this.gameGetPrestigeRewardCallBack != null)
        {
            this.gameGetPrestigeRewardCallBack();
        }
    }

    /// <summary>
    /// Expects messageId to be present; it is the one set by GamePreHit. Prestige, progress and
    /// both ranks come from the server result.
    /// </summary>
    public void GameFightHit(string messageId, int hitHp, ServerInfectHit hitCtrl)
    {
        dic_InfectMonster[messageId].monsterLeftHp = hitCtrl.leftHp;
        dic_InfectMonster[messageId].SelfAttack = true;
        infect_Data.prestige += hitCtrl.gainPrestige;
        infect_Data.progressRate += hitCtrl.gainPrestige;
        infect_Data.prestigeRank = hitCtrl.rankPrestige;
        infect_Data.beatRank = hitCtrl.rankBeat;
        // Damage share of the monster's total prestige plus one, truncated to int. For example,
        // hitHp 2500 of maxHp 10000 with totalPrestige 400 gives 0.25 × 400 + 1 = 101. beatScore
        // keeps only the best single hit.
        int hitScore = (int)((float)hitHp / (float)dic_InfectMonster[messageId].monsterMaxHp * ClientInfectData.Instance.GetInfectMonster(dic_InfectMonster[messageId].monsterId).totalPrestige + 1f);
        if (hitScore > infect_Data.beatScore)
        {
            infect_Data.beatScore = hitScore;
        }
        TempHitData = hitCtrl;
        TempHitData.leftHp = hitHp;
        if (this.gameInfectFightHitCallBack != null)
        {
            this.gameInfectFightHitCallBack(messageId);
        }
    }

    /// <summary>
    /// Must run before the fight scene reads FightData, because it fills both sides. hitType is the
    /// energy cost passed to CutEnergy.
    /// </summary>
    public void GamePreHit(string messageId, int leftHp, int hitType)
    {
        hitMessageId = messageId;
        infect_Data.CutEnergy(hitType);
        Debug.Log("infectHitType:" + hitType + " nowCount :" + infect_Data.energy);
        dic_InfectMonster[messageId].monsterLeftHp = leftHp;
        InitInfectMonsterFightData(messageId);
        InitInfectPlayerFightData();
        if (this.gameInfectPreHitCallBack != null)
        {
            this.gameInfectPreHitCallBack(messageId);
        }
    }

    /// <summary>
    /// Only HP is refreshed, and ids not already known are ignored.
    /// </summary>
    public void GameInfectRefreshMonster(ServerInfectData ctrl)
    {
        if (dic_InfectMonster.ContainsKey(ctrl.messageId))
        {
            dic_InfectMonster[ctrl.messageId].RefreshData(ctrl);
            if (this.gameInfectRefreshMonsterCallBack != null)
            {
                this.gameInfectRefreshMonsterCallBack(ctrl.messageId);
            }
        }
    }

    /// <summary>
    /// Energy and purchase count come from the server. The gem total is replaced with the server
    /// value and gold is passed through unchanged.
    /// </summary>
    public void GameInfectBuyEnergy(ServerInfectBuy buy)
    {
        infect_Data.energy = buy.energy;
        infect_Data.energyCount = buy.energyCount;
        ServerPlayer.Instance.UpdatePlayer(buy.gems, ServerPlayer.Instance.data.gold);
        if (this.gameInfectBuyEnergyCallBack != null)
        {
            this.gameInfectBuyEnergyCallBack();
        }
    }

    /// <summary>
    /// Builds a six-slot enemy line with the monster at its configured position and null in every
    /// other slot, so a position outside 0 to 5 leaves all slots empty. Max HP comes from the
    /// monster config; current HP comes from the entry's remaining HP.
    /// </summary>
    private void InitInfectMonsterFightData(string messageId)
    {
        List<Fighter> list = new List<Fighter>();
        ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(dic_InfectMonster[messageId].monsterId);
        for (int i = 0; i < 6; i++)
        {
            if (i == clientMonsterCtrl.position)
            {
                Fighter fighter = new Fighter();
                fighter.InitData(clientMonsterCtrl);
                fighter.hp = clientMonsterCtrl.hp;
                fighter.curHp = dic_InfectMonster[messageId].monsterLeftHp;
                list.Add(fighter);
            }
            else
            {
                list.Add(null);
            }
        }
        List<FightDataCtrl> ctrl = new List<FightDataCtrl>
    {
        new FightDataCtrl
        {
            fighters = list
        }
    };
        HxSingleton<FightData>.Ins.InitPVEEnemyData(ctrl);
    }

    /// <summary>
    /// One slot per team entry, with null where there is no entry or no card, so slot positions are
    /// kept. HitType 1 uses an attack multiplier of 1; every other type uses 2.5.
    /// </summary>
    private void InitInfectPlayerFightData()
    {
        GameTeamCtrl[] teams = GameTeam.Instance.teams;
        List<Fighter> list = new List<Fighter>();
        foreach (GameTeamCtrl gameTeamCtrl in teams)
        {
            Fighter fighter = new Fighter();
            if (gameTeamCtrl != null && gameTeamCtrl.card != null)
            {
                fighter.InitData(gameTeamCtrl);
                list.Add(fighter);
            }
            else
            {
                list.Add(null);
            }
        }
        FightDataCtrl fightDataCtrl = new FightDataCtrl();
        if (ServerInfect.Instance.HitType == 1)
        {
            fightDataCtrl.doubleAttack = 1f;
        }
        else
        {
            fightDataCtrl.doubleAttack = 2.5f;
        }
        fightDataCtrl.fighters = list;
        HxSingleton<FightData>.Ins.InitPlayerData(fightDataCtrl);
    }

    /// <summary>
    /// Adds monsters announced by the heartbeat. Ids already held are left unchanged.
    /// </summary>
    public void NotifyCheckNew(List<NotifyInfectNew> args)
    {
        int count = args.Count;
        for (int i = 0; i < count; i++)
        {
            if (!dic_InfectMonster.ContainsKey(args[i].messageId))
            {
                GameInfectMonsterCtrl gameInfectMonsterCtrl = new GameInfectMonsterCtrl();
                gameInfectMonsterCtrl.Init(args[i]);
                dic_InfectMonster.Add(gameInfectMonsterCtrl.messageId, gameInfectMonsterCtrl);
            }
        }
    }

    /// <summary>
    /// Setting HP to 0 makes the entry's isDie true, which changes its GetCompareName prefix.
    /// </summary>
    public void NotifyCheckFinish(List<NotifyInfectNew> args)
    {
        int count = args.Count;
        for (int i = 0; i < count; i++)
        {
            if (dic_InfectMonster.ContainsKey(args[i].messageId))
            {
                dic_InfectMonster[args[i].messageId].monsterLeftHp = 0;
            }
        }
    }

    /// <summary>
    /// The expected list has 23 rows: 20 top rows and then 3 rows around the player, with the
    /// player's own row at index topCount + 1 = 21. When the group is not the player's own, only
    /// the top rows with a non-zero score are kept.
    /// </summary>
    private void HandleserverGetPrestigeRankCallBack(ServerInfectRank rank, int groupLevel)
    {
        infect_Data.prestigeRank = rank.rank;
        list_PrestigeRank = new List<GameInfectRankCtrl>();
        int topCount = rank.infectRankList.Count - 3;
        int selfPlayerId = int.Parse(GamePlayer.Instance.data.playerId);
        if (groupLevel == GetLevelGrop())
        {
            // If the player ranks within the top 20 but the row at that rank is someone else, the
            // player's own row is copied in at that position. This makes the list 24 long while
            // topCount stays 20.
            if (rank.rank <= 20 && rank.infectRankList.Count == 23 && rank.infectRankList[rank.rank - 1].playerId != selfPlayerId)
            {
                rank.infectRankList.Insert(rank.rank - 1, rank.infectRankList[topCount + 1]);
            }
            for (int i = 0; i < topCount; i++)
            {
                // Top rows are numbered by position. A row with the player's id is kept only at
                // the player's own rank, and rows with a zero score are dropped.
                if ((rank.infectRankList[i].playerId != selfPlayerId || rank.rank == i + 1) && rank.infectRankList[i].prestigeScore != 0)
                {
                    GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                    gameInfectRankCtrl.Init(rank.infectRankList[i], i + 1, rank.infectRankList[i].prestigeScore);
                    list_PrestigeRank.Add(gameInfectRankCtrl);
                }
            }
            if (rank.infectRankList[topCount + 1].prestigeScore != 0 && rank.rank >= 20)
            {
                // rank 20 adds 1 trailing row, rank 21 adds 2, and rank 22 or lower adds 3.
                int trailingCount = rank.rank - 19;
                if (trailingCount > 3)
                {
                    trailingCount = 3;
                }
                for (int j = rank.infectRankList.Count - trailingCount; j < rank.infectRankList.Count; j++)
                {
                    if (rank.infectRankList[j].playerId != 0 && rank.infectRankList[topCount + 1].prestigeScore != 0)
                    {
                        GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                        // In a 23-row list, indexes 20, 21 and 22 get rank − 1, rank and rank + 1.
                        // At rank 25 these are 24, 25 and 26; at rank 21 only indexes 21 and 22
                        // are taken, as 21 and 22. Rows with playerId 0 are skipped.
                        gameInfectRankCtrl.Init(rank.infectRankList[j], rank.rank + j - (rank.infectRankList.Count - 2), rank.infectRankList[j].prestigeScore);
                        list_PrestigeRank.Add(gameInfectRankCtrl);
                    }
                }
            }
        }
        else
        {
            for (int k = 0; k < topCount; k++)
            {
                if (rank.infectRankList[k].prestigeScore != 0)
                {
                    GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                    gameInfectRankCtrl.Init(rank.infectRankList[k], k + 1, rank.infectRankList[k].prestigeScore);
                    list_PrestigeRank.Add(gameInfectRankCtrl);
                }
            }
        }
        if (this.gameInfectGetPrestigeRankCallBack != null)
        {
            this.gameInfectGetPrestigeRankCallBack(list_PrestigeRank);
        }
    }

    /// <summary>
    /// Follows the prestige handler step for step, but uses beatScore and updates beatRank.
    /// </summary>
    private void HandleserverGetDpsRankCallBack(ServerInfectRank rank, int groupLevel)
    {
        infect_Data.beatRank = rank.rank;
        list_PrestigeRank = new List<GameInfectRankCtrl>();
        int topCount = rank.infectRankList.Count - 3;
        int selfPlayerId = int.Parse(GamePlayer.Instance.data.playerId);
        if (groupLevel == GetLevelGrop())
        {
            if (rank.rank <= 20 && rank.infectRankList.Count == 23 && rank.infectRankList[rank.rank - 1].playerId != selfPlayerId)
            {
                rank.infectRankList.Insert(rank.rank - 1, rank.infectRankList[topCount + 1]);
            }
            for (int i = 0; i < topCount; i++)
            {
                if ((rank.infectRankList[i].playerId != selfPlayerId || rank.rank == i + 1) && rank.infectRankList[i].beatScore != 0)
                {
                    GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                    gameInfectRankCtrl.Init(rank.infectRankList[i], i + 1, rank.infectRankList[i].beatScore);
                    list_PrestigeRank.Add(gameInfectRankCtrl);
                }
            }
            if (rank.infectRankList[topCount + 1].beatScore != 0 && rank.rank >= 20)
            {
                int trailingCount = rank.rank - 19;
                if (trailingCount > 3)
                {
                    trailingCount = 3;
                }
                for (int j = rank.infectRankList.Count - trailingCount; j < rank.infectRankList.Count; j++)
                {
                    if (rank.infectRankList[j].playerId != 0 && rank.infectRankList[topCount + 1].beatScore != 0)
                    {
                        GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                        gameInfectRankCtrl.Init(rank.infectRankList[j], rank.rank + j - (rank.infectRankList.Count - 2), rank.infectRankList[j].beatScore);
                        list_PrestigeRank.Add(gameInfectRankCtrl);
                    }
                }
            }
        }
        else
        {
            for (int k = 0; k < topCount; k++)
            {
                if (rank.infectRankList[k].beatScore != 0)
                {
                    GameInfectRankCtrl gameInfectRankCtrl = new GameInfectRankCtrl();
                    gameInfectRankCtrl.Init(rank.infectRankList[k], k + 1, rank.infectRankList[k].beatScore);
                    list_PrestigeRank.Add(gameInfectRankCtrl);
                }
            }
        }
        if (this.gameInfectGetDpsRankCallBack != null)
        {
            this.gameInfectGetDpsRankCallBack(list_PrestigeRank);
        }
    }

    /// <summary>
    /// The bracket bound is cast straight to InfectGroupType here, while GetGroupType maps it. The
    /// result is false once every tier is claimed or when progress is below the next tier. For
    /// example, with tiers 100 and 300, prestigeIdx 1 and progressRate 250, it returns false.
    /// </summary>
    public bool JudgeCanGetPrestigeAward()
    {
        List<ClientInfectPrestigeExchangeCtrl> levelGroupRewardInfo = ClientInfectData.Instance.GetLevelGroupRewardInfo((InfectGroupType)Instance.GetLevelGrop());
        if (infect_Data.prestigeIdx >= levelGroupRewardInfo.Count || infect_Data.progressRate < levelGroupRewardInfo[infect_Data.prestigeIdx].prestigeValue)
        {
            return false;
        }
        return true;
    }
}
