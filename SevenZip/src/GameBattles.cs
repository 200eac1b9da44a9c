/*
 * Wraps the server battle module for the game layer. EnterBattle builds the stage and sends the
 * entry request with its gem cost; when the server replies, CallGameEnterBattle fills FightData
 * with enemy waves and a player lineup, then raises gameEnterBattleCallBack. BattleOverCallBack
 * and NewBattleOpenCallBack record the last won field and the newest opened chapter and field,
 * which GetBattleList and BattleWasClear read. The other methods derive costs, stars and award
 * eligibility from ServerBattle progress and the ClientBattleData chapter tables. Init must run
 * first so the server events reach these handlers and the newest ids are seeded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameBattles : GameBase
{
    private static GameBattles instance;
    public string nowLastBattleId;
    public string nowLastFieldId;
    private Dictionary<string, Dictionary<string, ServerBattleDailyInfo>> dailyInfo;
    private Dictionary<string, Dictionary<string, ServerBattleNormalInfo>> normalInfo;
    private List<GameCardCtrl> dropCards;
    public delegate void GameEnterBattleCallBack(string fieldId, int battleType);

    public delegate void GameBattleEndCallBack(int addGold, int addExp, int addLevel, string finishField, int star, List<DropCtrl> ctrls);

    public delegate void GameNewBattleOpenCallBack(string battleId, string fieldId);

    public event GameEnterBattleCallBack gameEnterBattleCallBack;

    public event GameBattleEndCallBack gameBattleEndCallBack;

    public event GameNewBattleOpenCallBack gameNewBattleOpenCallBack;

    private GameBattles()
    {

    }

    /// <summary>
    /// Created on first access; the constructor is private, so this is the only way to obtain the
    /// object.
    /// </summary>
    public static GameBattles Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameBattles();
            }
            return instance;
        }
    }

    public override void Init()
    {
        // Subscribes before copying the newest chapter and field from ServerBattle; until then
        // nowLastBattleId is null, and GetBattleList and BattleWasClear would throw on it.
        base.Init();
        InitCallBack();
        nowLastBattleId = ServerBattle.Instance.battleId;
        nowLastFieldId = ServerBattle.Instance.fieldId;
    }

    public override void InitGameData()
    {

    }

    public void InitCallBack()
    {
        // Handlers are detached before being attached, so a later Init adds no duplicate
        // subscriptions. ClearData detaches them either way, and removing a handler that was never
        // added does nothing.
        ServerBattle.Instance.serverEnterBattleCallBack -= CallGameEnterBattle;
        ServerBattle.Instance.serverBattleEndCallBack -= BattleOverCallBack;
        ServerBattle.Instance.serverNewBattleOpenCallBack -= NewBattleOpenCallBack;
        ServerBattle.Instance.serverEnterBattleCallBack += CallGameEnterBattle;
        ServerBattle.Instance.serverBattleEndCallBack += BattleOverCallBack;
        ServerBattle.Instance.serverNewBattleOpenCallBack += NewBattleOpenCallBack;
    }

    public override void ClearData()
    {
        // Detaches the same three handlers InitCallBack attaches; stored ids such as
        // nowLastBattleId are left unchanged.
        ServerBattle.Instance.serverEnterBattleCallBack -= CallGameEnterBattle;
        ServerBattle.Instance.serverBattleEndCallBack -= BattleOverCallBack;
        ServerBattle.Instance.serverNewBattleOpenCallBack -= NewBattleOpenCallBack;
    }

    public int GetNowCount(string battleId, string fieldId)
    {
        return ServerBattle.Instance.GetFieldNowCount(battleId, fieldId);
    }

    public int GetMaxCount(string battleId, string fieldId)
    {
        return ClientBattleData.Instance.GetMaxCount(battleId, fieldId);
    }

    public int GetNeedGem(string battleId, string fieldId)
    {
        // The cost grows with how far the current count is past the configured maximum. Below the
        // maximum it is free, at the maximum it costs 5, and each extra adds 5, capped at 8 extra
        // (45). For example, current 12 and maximum 10 gives 2, so 2 * 5 + 5 = 15.
        int now = GetNowCount(battleId, fieldId) - GetMaxCount(battleId, fieldId);
        if (now < 0) return 0;
        if (now > 8) now = 8;
        int gem = now * 5 + 5;
        return gem;
    }

    public int GetStar(string battleId, string fieldId)
    {
        return ServerBattle.Instance.GetFieldStar(battleId, fieldId);
    }

    /// <summary>
    /// 最新章节
    /// </summary>
    public List<string> GetBattleList()
    {
        List<string> list = new List<string>();
        // Lists chapters from the newest down to Ba10001 by stripping the prefix and offsetting by
        // 10000. For "Ba10003" the loop yields Ba10003, Ba10002 and Ba10001, while "Ba10000"
        // yields an empty list. int.Parse throws if the rest is not a number.
        string nowid = nowLastBattleId.Replace("Ba", string.Empty);
        int i = int.Parse(nowid);
        i -= 10000;
        for (; i > 0; i--)
        {
            list.Add("Ba" + (i + 10000).ToString());
        }
        return list;
    }

    private int GetFieldIndex(string fieldId)
    {
        // Returns the number after the underscore, so "Ba10001_4" gives 4; an id without an
        // underscore makes random[1] go out of range.
        string[] random = fieldId.Split(new string[] { "_" }, StringSplitOptions.None);
        string s = random[1];
        int i = int.Parse(s);
        return i;
    }

    public void EnterBattle(string battleId, string fieldId)
    {
        int gem = GetNeedGem(battleId, fieldId);
        // Clears the previous win and records the entered field, which CallGameEnterBattle later
        // uses to choose the player lineup and passes on to listeners.
        winFieldId = string.Empty;
        winBattleId = string.Empty;
        EnterFieldId = fieldId;
        HxSingleton<Stage>.Ins.MakeStage(battleId, fieldId);//创建舞台
        // The stage is built before the request is sent; the reply arrives through
        // serverEnterBattleCallBack in CallGameEnterBattle.
        ServerBattle.Instance.EnterBattle(battleId, fieldId, gem);
    }

    public void BattleWin(string battleId, string fieldId, int star)
    {
        // Only forwards the result; rewards and drops come back later through BattleOverCallBack.
        ServerBattle.Instance.BattleOver(battleId, fieldId, star);
    }

    public void BattleLose(string battleId, string fieldId)
    {

    }
    public string EnterFieldId = string.Empty;

    public string firstFieldId = string.Empty;

    public void SetFirstEnterFieldID(string id)
    {
        firstFieldId = id;
    }
    public string winFieldId = string.Empty;
    public string winBattleId = string.Empty;
    public bool isNewBattle;
    private void BattleOverCallBack(List<GameDropCtrl> drop, int addGold, int addExp, int addLevel, string nowFieldId, int star, bool isNew, List<DropCtrl> drops)
    {
        winFieldId = nowFieldId;
        // The chapter id is the part before the underscore, e.g. "Ba10001_3" gives "Ba10001".
        winBattleId = winFieldId.Split('_')[0];
        isNewBattle = isNew;
        // Two drop lists arrive: drop is added through GameDrop, while drops is only handed to
        // listeners.
        if (drop != null)
        {
            GameDrop.Instance.CheckDrop(drop);//add drop
        }
        if (gameBattleEndCallBack != null)
        {

            gameBattleEndCallBack(addGold, addExp, addLevel, nowFieldId, star, drops);
        }
    }

    private void CallGameEnterBattle(ServerBattleResult result, string battleId, string fieldId)
    {
        List<FightDataCtrl> m_FightDataCtrls = new List<FightDataCtrl>();
        List<Fighter> fighters = new List<Fighter>();
        // Each non-empty wave becomes one FightDataCtrl with exactly six slots. A monster goes
        // into the slot given by its table position, so unused slots stay null and an id missing
        // from ClientMonsterData is skipped. Positions outside 0 to 5 would throw. A fresh list
        // per wave keeps waves from sharing slots.
        foreach (LoginBattle[] item in result.waveArrages.Values)
        {
            if (item.Length == 0) continue;
            FightDataCtrl ctrl = new FightDataCtrl();
            fighters = new List<Fighter>();
            for (int i = 0; i < 6; i++)
            {
                fighters.Add(null);
            }

            foreach (LoginBattle task in item)
            {
                string id = task.monsterId;
                if (ClientMonsterData.Instance.dic.ContainsKey(id))
                {
                    ClientMonsterCtrl monsterCtrl = ClientMonsterData.Instance.dic[id];
                    Fighter fighter = new Fighter();
                    fighter.InitData(monsterCtrl);
                    fighters[monsterCtrl.position] = fighter;
                }
            }
            ctrl.fighters = fighters;
            m_FightDataCtrls.Add(ctrl);
        }
        HxSingleton<FightData>.Ins.InitPVEEnemyData(m_FightDataCtrls);

        // Chooses the player lineup. While firstFieldId is still empty, only Ba10000_1 uses the
        // scripted opening team and every other field uses the player's team. Afterwards the field
        // type decides, with type 1 adding assistance monsters. Listeners get type 0 in the first
        // branch and the field's own type otherwise.
        ClientFieldCtrl fieldCtrl = ClientBattleData.Instance.GetClientFieldCtrl(battleId, fieldId);
        int type = 0;
        if (firstFieldId.Equals(string.Empty))
        {
            if (EnterFieldId.Equals("Ba10000_1"))
            {
                InitFirstFightBattleData();
            }
            else
            {
                InitEnterBattleFightData();
            }
        }
        else if (fieldCtrl.type == 0)
        {
            InitEnterBattleFightData();
        }
        else if (fieldCtrl.type == 1)
        {
            type = 1;
            InitExternalAssistanceFightData(fieldId);
        }
        else
        {
            type = fieldCtrl.type;
            InitEnterBattleFightData();
        }

        if (gameEnterBattleCallBack != null)
        {
            // Listeners receive EnterFieldId as set by EnterBattle, not the fieldId argument from
            // the server.
            gameEnterBattleCallBack(EnterFieldId, type);
        }
    }

    public void InitEnterBattleFightData()
    {
        // Keeps one slot per team entry in the same order, with null for a missing entry or one
        // without a card, so each slot index matches its team index.
        GameTeamCtrl[] teams = GameTeam.Instance.teams;
        List<Fighter> fighters = new List<Fighter>();
        Fighter fighter;
        for (int i = 0; i < teams.Length; i++)
        {
            fighter = new Fighter();
            GameTeamCtrl data = teams[i];
            if (data != null && data.card != null)
            {
                fighter.InitData(data);
                fighters.Add(fighter);
            }
            else
            {
                fighters.Add(null);
            }
        }
        FightDataCtrl ctrl = new FightDataCtrl();
        ctrl.fighters = fighters;
        HxSingleton<FightData>.Ins.InitPlayerData(ctrl);
    }
    private void InitFirstFightBattleData()
    {
        List<Fighter> fighters = new List<Fighter>();
        Fighter fighter;
        // Fixed six-slot opening lineup with slots 1, 3 and 5 empty; each named id must exist in
        // ClientMonsterData, because the dictionary indexer throws otherwise.
        string[] teams = new string[] { "moZiJen_01", string.Empty, "moZiJen_03", string.Empty, "moZiJen_06", string.Empty };
        for (int i = 0; i < teams.Length; i++)
        {
            string data = teams[i];
            if (!data.Equals(string.Empty))
            {
                fighter = new Fighter();
                fighter.InitData(ClientMonsterData.Instance.dic[data]);
                fighters.Add(fighter);
            }
            else
            {
                fighters.Add(null);
            }
        }
        FightDataCtrl ctrl = new FightDataCtrl();
        ctrl.fighters = fighters;
        HxSingleton<FightData>.Ins.InitPlayerData(ctrl);
    }

    private void InitExternalAssistanceFightData(string fieldId)
    {
        GameTeamCtrl[] teams = GameTeam.Instance.teams;
        List<Fighter> fighters = new List<Fighter>();
        Fighter fighter;
        for (int i = 0; i < teams.Length; i++)
        {
            fighter = new Fighter();
            GameTeamCtrl data = teams[i];
            if (data != null && data.card != null)
            {
                fighter.InitData(data);
                fighters.Add(fighter);
            }
            else
            {
                fighters.Add(null);
            }
        }
        // Assistance ids are looked up under the field id with "_esp" appended. Each non-empty id
        // goes to its monster's position: an empty slot gets a new fighter, while an occupied slot
        // has its team fighter re-initialized with the monster data, so the assistant replaces
        // that team member.
        string[] assistanceIds = ClientBattleData.Instance.GetAssistance(fieldId + "_esp");
        if (assistanceIds != null)
        {
            for (int i = 0; i < assistanceIds.Length; i++)
            {
                if (!assistanceIds[i].Equals(string.Empty))
                {
                    ClientMonsterCtrl data = ClientMonsterData.Instance.dic[assistanceIds[i]];
                    if (fighters[data.position] == null)
                    {
                        fighter = new Fighter();
                        fighter.InitData(data);
                        fighters[data.position] = fighter;
                    }
                    else
                    {
                        fighters[data.position].InitData(data);
                    }
                }
            }
        }
        FightDataCtrl ctrl = new FightDataCtrl();
        ctrl.fighters = fighters;
        HxSingleton<FightData>.Ins.InitPlayerData(ctrl);
    }

    /// <summary>
    /// 战场是否可以领取全星奖励
    /// </summary>
    public bool BattleCanGetFullStarAward(string battleId)
    {
        // An already claimed chapter is excluded first. Otherwise every field from battleId_1 to
        // battleId_n needs 3 stars: for Ba10001 with 4 fields it checks Ba10001_1 through
        // Ba10001_4. A chapter with no fields returns true.
        bool getdata = ServerBattle.Instance.ServerJudgeBattleInFullStarList(battleId);
        if (getdata)
        {
            return false;
        }
        int count = ClientBattleData.Instance.GetClientBattleCtrl(battleId).field.Length;
        for (int i = 0; i < count; i++)
        {
            string fieldId = battleId + "_" + (i + 1).ToString();
            int star = GetStar(battleId, fieldId);
            if (star < 3)
            {
                return false;
            }
        }
        return true;
    }

    //章节是否可以领取全通奖励
    public bool BattleCanGetClearAward(string battleId)
    {
        // Only the last field matters: with 5 fields it checks battleId_5, and any star there,
        // with the award not yet claimed, makes it claimable.
        int count = ClientBattleData.Instance.GetClientBattleCtrl(battleId).field.Length;
        string fieldId = battleId + "_" + count.ToString();
        int star = GetStar(battleId, fieldId);
        bool getdata = ServerBattle.Instance.ServerJudgeBattleInClearanceList(battleId);
        if (star > 0 && !getdata)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 章节中关卡的总星数
    /// </summary>
    public int GetBattleMaxStar(string battleId)
    {
        int count = ClientBattleData.Instance.GetClientBattleCtrl(battleId).field.Length;
        // Three stars per field, so 6 fields give 18.
        return count * 3;
    }

    /// <summary>
    /// 章节中当前获得的星数
    /// </summary>
    public int GetBattleCurrentAllStar(string battleId)
    {
        int count = ClientBattleData.Instance.GetClientBattleCtrl(battleId).field.Length;
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            // Sums the stars of fields numbered 1 to count, the same ids the award checks build.
            index += GetStar(battleId, battleId + "_" + (i + 1));
        }
        return index;
    }

    public void NewBattleOpenCallBack(string battleId, string fieldId)
    {
        // Updating these ids extends GetBattleList and raises the bound used by BattleWasClear
        // before listeners are notified.
        this.nowLastBattleId = battleId;
        this.nowLastFieldId = fieldId;
        if (gameNewBattleOpenCallBack != null)
        {
            gameNewBattleOpenCallBack(battleId, fieldId);
        }
    }

    /// <summary>
    /// 已开启的精英章节
    /// </summary>
    public List<string> GetTotialEliteBattle()
    {
        List<string> lst = new List<string>();
        var dic = ClientBattleData.Instance.elite_Datas;
        foreach (var item in dic.Keys)
        {
            // An elite chapter counts as open once the field named by its opencon has at least one
            // star; the elite key is passed as the battle id for that lookup.
            if (GetStar(item, dic[item].opencon) > 0)
            {
                lst.Add(item);
            }
        }
        return lst;
    }

    public string NewBattleId;
    public string NewFieldId;

    /// <summary>
    /// 关卡是否已通过,包括关卡，主线，活动
    /// </summary>
    public bool BattleWasClear(string fieldId)
    {
        // Within the same chapter the numeric field index is compared, so "Ba10001_10" orders
        // after "Ba10001_9". Otherwise the id text is compared.
        string[] lastParts = nowLastFieldId.Split('_');
        string[] fieldParts = fieldId.Split('_');
        int lastIndex;
        int fieldIndex;
        if (lastParts.Length == 2 && fieldParts.Length == 2 && lastParts[0] == fieldParts[0]
            && int.TryParse(lastParts[1], out lastIndex) && int.TryParse(fieldParts[1], out fieldIndex))
        {
            // Equal indexes count as cleared, so the newest field itself is treated as passed.
            return lastIndex >= fieldIndex;
        }
        // With nowLastFieldId "Ba10001_5" and fieldId "Ba10002_1" the chapters differ, the text
        // compares lower, and the result is false.
        if (nowLastFieldId.CompareTo(fieldId) >= 0)
        {
            return true;
        }
        return false;
    }
}
