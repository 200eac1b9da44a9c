/*
 * Keeps the client-side collection of the player's gems and keeps it in step with the server.
 * After Init and InitGameData copy the server's gems into three views, server callbacks wired by
 * InitCallBack add or remove gems in all three together. The views are an id list in acquisition
 * order, a dictionary by id, and per-type lists whose NONE entry holds every gem. Request methods
 * such as GameVisitStone only forward to ServerStone, and the results arrive later through the
 * matching *CallBack handler. Each handler then raises one of this class's events for UI
 * listeners. The class also builds sorted, filtered and auto-equip recommendation lists from the
 * same data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class GameStone : GameBase
{
    private static GameStone instance;

    /// <summary>
    /// Ids in the order gems were added, so GetAllStones can return a stable order that the
    /// dictionary does not give.
    /// </summary>
    public List<string> allStonesIndexes;
    public Dictionary<string, GameStoneCtrl> allStonesDic;
    /// <summary>
    /// One list per property type, plus NONE as the list of every gem; any gem type missing from
    /// the keys added in Init throws KeyNotFoundException when added.
    /// </summary>
    public Dictionary<GameProType, List<GameStoneCtrl>> stoneList;

    /// <summary>
    /// Server array copied at InitGameData and replaced by each visit result.
    /// </summary>
    public int[] stv;

    private GameStone() { }

    public static GameStone Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameStone();
            }
            return instance;
        }
    }
 
    /// <summary>
    /// Must run before InitGameData or any add, since every add path indexes these collections
    /// directly.
    /// </summary>
    public override void Init()
    {
        base.Init();
        allStonesIndexes = new List<string>();
        allStonesDic = new Dictionary<string, GameStoneCtrl>();
        stoneList = new Dictionary<GameProType, List<GameStoneCtrl>>();
        stoneList.Add(GameProType.PSTRIKE, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.MDEF, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.PDEF, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.STRENGTH, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.INTELLIGENCE, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.ARTIFICE, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.CRYSTAL, new List<GameStoneCtrl>());
        stoneList.Add(GameProType.NONE, new List<GameStoneCtrl>());
        InitCallBack();
    }

    public override void InitGameData()
    {
        // Every server gem goes into all three views; a duplicate key already in allStonesDic
        // would make Add throw.
        foreach (string key in ServerStone.Instance.dic.Keys)
        {
            GameStoneCtrl stone = new GameStoneCtrl();
            ServerStoneCtrl serverStone = ServerStone.Instance.dic[key];
            stone.Init(serverStone);
            allStonesIndexes.Add(key);
            allStonesDic.Add(key, stone);
            stoneList[GameProType.NONE].Add(stone);
            stoneList[stone.type].Add(stone);
        }
        stv = ServerPlayer.Instance.data.stv;
        LoginCtrl.nowProgress = "初始化果实...";
    }

    /// <summary>
    /// Null or empty input is a no-op; a stone id already present throws on Add after earlier
    /// stones in the array have been registered.
    /// </summary>
    public void AddStone(ServerStoneCtrl[] stones)
    {

        if (stones == null || stones.Length == 0)
        {
            return;
        }

        for (int i = 0; i < stones.Length; i++)
        {
            GameStoneCtrl stone = new GameStoneCtrl();
            stone.Init(stones[i]);
            allStonesIndexes.Add(stone.id);
            allStonesDic.Add(stone.id, stone);
            stoneList[GameProType.NONE].Add(stone);
            stoneList[stone.type].Add(stone);
        }
    }

    /// <summary>
    /// An unknown id throws KeyNotFoundException before anything is removed, so the views never end
    /// up partly updated.
    /// </summary>
    public void RemoveStone(string id)
    {
        GameStoneCtrl stone = allStonesDic[id];
        stoneList[GameProType.NONE].Remove(stone);
        stoneList[stone.type].Remove(stone);
        allStonesIndexes.Remove(stone.id);
        allStonesDic.Remove(stone.id);
    }

    /// <summary>
    /// Clears isChoose on every gem object, so any UI selection state is lost; order follows
    /// dictionary enumeration.
    /// </summary>
    public List<GameStoneCtrl> GetStones()
    {
        List<GameStoneCtrl> dicStones = new List<GameStoneCtrl>();
        foreach (var dic in Instance.allStonesDic)
        {
            GameStoneCtrl stone = dic.Value;
            stone.isChoose = false;
            dicStones.Add(stone);
        }
        return dicStones;
    }

    /// <summary>
    /// Orders by the quality enum's integer value, ascending or descending; List.Sort is unstable,
    /// so gems of equal quality may come back in any order.
    /// </summary>
    public List<GameStoneCtrl> SortStones(bool isQuaAsc)
    {
        List<GameStoneCtrl> tempStones = new List<GameStoneCtrl>();
        foreach (var dic in Instance.allStonesDic)
        {
            GameStoneCtrl stone = dic.Value;
            stone.isChoose = false;
            tempStones.Add(stone);
        }
        if (isQuaAsc)
        {
            tempStones.Sort((stone0, stone1) => (int)stone0.quality - (int)stone1.quality);
        }
        else
        {
            tempStones.Sort((stone0, stone1) => (int)stone1.quality - (int)stone0.quality);
        }
        return tempStones;
    }

    public delegate void GameVisitStoneOKCallBack(GameStoneCtrl stone);
    public event GameVisitStoneOKCallBack gameVisitStoneOKCallBack;

    public delegate void GameVisitStoneErrorCallBack(GameErrorType type);
    public event GameVisitStoneErrorCallBack gameVisitStoneErrorCallBack;

    public delegate void GameVisitStoneTenTimesOKCallBack(List<GameStoneCtrl> stones);
    public event GameVisitStoneTenTimesOKCallBack gameVisitStoneTenTimesOKCallBack;

    public delegate void GameVisitStoneTenTimesErrorCallBack(GameErrorType type);
    public event GameVisitStoneTenTimesErrorCallBack gameVisitStoneTenTimesErrorCallBack;

    public delegate void GameUpgradeStoneOKCallBack();
    public event GameUpgradeStoneOKCallBack gameUpgradeStoneOKCallBack;

    public delegate void GameUpgradeStoneErrorCallBack(GameErrorType type);
    public event GameUpgradeStoneErrorCallBack gameUpgradeStoneErrorCallBack;

    /// <summary>
    /// The first gem's quality decides the mode: if it is BAI or LV, every gem of that quality is
    /// marked chosen and its GetOfferExp is summed into the upgrade UI's tempAddExp. For example,
    /// [LV, BAI, LV] selects the first and third and adds both their offers. Any other quality
    /// returns the list untouched, with no selection change.
    /// </summary>
    public List<GameStoneCtrl> GetLowQuaStoneChoosen(List<GameStoneCtrl> addStones)
    {
        if (addStones.Count > 0)
        {
            GameStoneCtrl stone = addStones[0];
            QuType inquality = QuType.ALL;
            if (stone.quality == QuType.BAI)
            {
                inquality = QuType.BAI;
            }
            else if (stone.quality == QuType.LV)
            {
                inquality = QuType.LV;
            }
            else
            {
                inquality = QuType.ALL;
            }
            if (inquality == QuType.ALL)
            {
                return addStones;
            }
            // The UI's running total and chosen list are reset first, so the total reflects only
            // this pass.
            GameUI_Ctrl_UpgradeStone.instance.tempAddExp = 0;
            GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Clear();
            int index = 0;
            foreach (GameStoneCtrl gameStone in addStones)
            {
                index++;
                if (gameStone.quality == inquality)
                {
                    gameStone.isChoose = true;
                    if (!GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Contains(gameStone))
                    {
                        GameUI_Ctrl_UpgradeStone.instance.tempAddExp += gameStone.GetOfferExp();
                        GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Add(gameStone);
                    }
                }
                else
                {
                    gameStone.isChoose = false;
                }
            }
        }
        return addStones;
    }

    //得到装备的宝石
    public List<GameStoneCtrl> GetEquipedStones()
    {
        List<GameStoneCtrl> getStones = new List<GameStoneCtrl>();
        foreach (GameTeamCtrl teamCtrl in GameTeam.Instance.teams)
        {
            foreach (GameStoneCtrl stone in teamCtrl.stones)
            {
                // Empty slots are null entries in a team's stones and are skipped.
                if (stone != null)
                {
                    getStones.Add(stone);
                }
            }
        }
        return getStones;
    }

    //根据品质排序
    public List<GameStoneCtrl> SortStonesByQualityAndLevel(List<GameStoneCtrl> tempStones, bool isQuaAsc, bool isLevelAsc)
    {
        // Sort key is quality*1000+level, so quality dominates while levels stay below 1000:
        // quality 2 level 1 gives 2001, which sorts after quality 1 level 30 at 1030.
        if (isQuaAsc)
        {
            if (isLevelAsc)
            {
                return tempStones.OrderBy(a => (int)a.quality * 1000 + a.level).ToList();
            }
            else
            {
                return null;
            }
        }
        else
        {
            if (isLevelAsc)
            {
                return null;
            }
            else
            {
                return tempStones.OrderByDescending(a => (int)a.quality * 1000 + a.level).ToList();
            }
        }
    }

    /// <summary>
    /// Fills up to as many picks as the team has open slot indexes, passing earlier picks back in
    /// so each new pick has a different type. The i-th pick is paired with the i-th open index as
    /// "id_index", e.g. picks A and B with indexes [0,3] give ["A_0","B_3"]. Null is returned when
    /// nothing can be picked.
    /// </summary>
    public List<string> GetRecommandStones(int teamIndex)
    {
        List<GameStoneCtrl> tempGetStones = new List<GameStoneCtrl>();
        List<int> indexes = ClientBaseConfig.Instance.data.GetStoneOpenIndexs(teamIndex);
        int count = indexes.Count;
        for (int i = 0; i < count; i++)
        {
            GameStoneCtrl stone = GetCanAutoEquipStone(teamIndex, tempGetStones);
            if (stone == null)
            {
                // Stops at the first failure, so the result may cover fewer slots than are open.
                break;
            }
            else
            {
                tempGetStones.Add(stone);
            }
        }

        if (tempGetStones != null && tempGetStones.Count > 0)
        {
            List<string> str = new List<string>();
            for (int i = 0; i < tempGetStones.Count; i++)
            {
                string s = tempGetStones[i].id + "_" + indexes[i];
                str.Add(s);
            }
            return str;
        }
        else
        {
            return null;
        }
    }
    
    //从宝石背包中筛选出最适合的宝石
    private GameStoneCtrl GetCanAutoEquipStone(int teamIndex, List<GameStoneCtrl> tempGetStones)
    {
        List<GameStoneCtrl> removeStones = new List<GameStoneCtrl>();
        foreach (GameTeamCtrl teamCtrl in GameTeam.Instance.teams)
        {
            removeStones.AddRange(teamCtrl.stones);
        }

        removeStones.AddRange(tempGetStones);

        List<GameStoneCtrl> getStones = new List<GameStoneCtrl>(GameTeam.Instance.teams[teamIndex].stones);

        getStones.AddRange(tempGetStones);

        // Only the first gem of each type is kept; later duplicates of a type add nothing.
        Dictionary<GameProType, GameStoneCtrl> dic = new Dictionary<GameProType, GameStoneCtrl>();
        foreach (GameStoneCtrl stone in getStones)
        {
            if (stone != null)
            {
                if (!dic.ContainsKey(stone.type))
                {
                    dic.Add(stone.type, stone);
                }
            }
        }

        List<GameStoneCtrl> canGetStones = new List<GameStoneCtrl>();
        foreach (GameStoneCtrl stone in allStonesDic.Values)
        {
            if (stone != null)
            {
                if (!dic.ContainsKey(stone.type) && !stone.stoneId.Equals("bs107"))
                {
                    canGetStones.Add(stone);
                }
            }
        }

        var stones = canGetStones.Where(a => (!removeStones.Contains(a)));
        return stones.ToList().OrderBy(a => (int)a.quality * 1000 + a.level).ToList().FirstOrDefault();
    }

    //去除已经被装备的宝石
    public List<GameStoneCtrl> RemoveEquipedStone(List<GameStoneCtrl> totalStones, List<GameStoneCtrl> needToRemoveStones)
    {
        foreach (GameStoneCtrl stone in needToRemoveStones)
        {
            totalStones.Remove(stone);
        }
        return totalStones;
    }

    /// <summary>
    /// Handlers are attached only when firstLogin is set; otherwise this call adds no
    /// subscriptions, so any existing ones stay as they are.
    /// </summary>
    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerStone.Instance.serverVisitStoneOKCallBack += new ServerStone.ServerVisitStoneOKCallBack(VisitStoneOKCallBack);
        ServerStone.Instance.serverVisitStoneErrorCallBack += new ServerStone.ServerVisitStoneErrorCallBack(VisitStoneErrorCallBack);
        ServerStone.Instance.serverVisitStoneTenTimesOKCallBack += new ServerStone.ServerVisitStoneTenTimesOKCallBack(VisitStoneTenTimesOKCallBack);
        ServerStone.Instance.serverVisitStoneTenTimesErrorCallBack += new ServerStone.ServerVisitStoneTenTimesErrorCallBack(VisitStoneTenTimesErrorCallBack);
        ServerStone.Instance.serverUpgradeStoneOKCallBack += new ServerStone.ServerUpgradeStoneOKCallBack(UpgardeStoneOkCallBack);
        ServerStone.Instance.serverUpgradeStoneErrorCallBack += new ServerStone.ServerUpgradeStoneErrorCallBack(UpgradeStoneErrorCallBack);
    }

    /// <summary>
    /// Sends the request only; the outcome arrives later in VisitStoneOKCallBack or
    /// VisitStoneErrorCallBack.
    /// </summary>
    public void GameVisitStone(int index, bool gem)
    {
        ServerStone.Instance.VisitStone(index, gem);
    }

    public void VisitStoneOKCallBack(VisitStoneFeedBack feed)
    {
        GameStoneCtrl stone = new GameStoneCtrl();
        stone.Init(feed.add_stone);
        // Set after Init, so the new gem is always treated as being in the bag whatever placement
        // the server sent.
        stone.teamIndex = -1;
        stone.posIndex = -1;
        stv = feed.stv;
        // Listeners run before the gem is added to stoneList and allStonesDic.
        if (gameVisitStoneOKCallBack != null)
        {
            gameVisitStoneOKCallBack(stone);
        }
        allStonesIndexes.Add(stone.id);
        allStonesDic.Add(stone.id, stone);
        stoneList[GameProType.NONE].Add(stone);
        stoneList[stone.type].Add(stone);
    }

    public void VisitStoneErrorCallBack(GameErrorType type)
    {
        if (gameVisitStoneErrorCallBack != null)
        {
            gameVisitStoneErrorCallBack(type);
        }
    }

    public void GameVisitStoneTenTimes()
    {
        ServerStone.Instance.VisitStoneTenTimes();
    }

    /// <summary>
    /// Placement is set to -1 before Init, so Init then overwrites it with the server's values. All
    /// gems are registered and stv is updated before the single listener call receives the full
    /// batch.
    /// </summary>
    public void VisitStoneTenTimesOKCallBack(VisitStoneTenTimesFeedBack feed)
    {
        List<GameStoneCtrl> lists = new List<GameStoneCtrl>();
        foreach (ServerStoneCtrl cast in feed.stone)
        {
            GameStoneCtrl ctrl = new GameStoneCtrl();
            ctrl.posIndex = -1;
            ctrl.teamIndex = -1;
            ctrl.Init(cast);
            lists.Add(ctrl);

            allStonesIndexes.Add(ctrl.id);
            allStonesDic.Add(ctrl.id, ctrl);
            stoneList[GameProType.NONE].Add(ctrl);
            stoneList[ctrl.type].Add(ctrl);
        }
        stv = feed.stv;
        if (gameVisitStoneTenTimesOKCallBack != null)
        {
            gameVisitStoneTenTimesOKCallBack(lists);
        }
    }

    /// <summary>
    /// Iterator that does nothing until enumerated, for example by a Unity StartCoroutine. It
    /// registers each result gem, raises the single-visit event for it and then waits 0.3 seconds
    /// before the next.
    /// </summary>
    private IEnumerator SendTenTimesCallBack(VisitStoneTenTimesFeedBack feed)
    {
        List<GameStoneCtrl> lists = new List<GameStoneCtrl>();
        foreach (TenStoneClass ten in feed.result)
        {
            GameStoneCtrl ctrl = new GameStoneCtrl();
            ctrl.posIndex = -1;
            ctrl.teamIndex = -1;
            ctrl.Init(ten.add_stone);

            allStonesIndexes.Add(ctrl.id);
            allStonesDic.Add(ctrl.id, ctrl);
            lists.Add(ctrl);

            stoneList[GameProType.NONE].Add(ctrl);
            stoneList[ctrl.type].Add(ctrl);

            if (gameVisitStoneOKCallBack != null)
            {
                gameVisitStoneOKCallBack(ctrl);
            }
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void VisitStoneTenTimesErrorCallBack(GameErrorType type)
    {
        if (gameVisitStoneTenTimesErrorCallBack != null)
        {
            gameVisitStoneTenTimesErrorCallBack(type);
        }
    }

    public void UpgradeStone(string mainStoneId, Dictionary<string, string> costStoneIds)
    {
        ServerStone.Instance.UpgradeStone(mainStoneId, costStoneIds);
    }

    /// <summary>
    /// Re-reads the main gem from ServerStone.dic, so the server layer must already hold its new
    /// level and exp. Init also resets its placement from that data. Consumed gems are removed
    /// before listeners are told.
    /// </summary>
    public void UpgardeStoneOkCallBack(string mainId, List<string> deletes)
    {
        GameStoneCtrl mainCtrl = Instance.allStonesDic[mainId];
        mainCtrl.Init(ServerStone.Instance.dic[mainId]);
        foreach (string id in deletes)
        {
            RemoveStone(id);
        }
        if (gameUpgradeStoneOKCallBack != null)
        {
            gameUpgradeStoneOKCallBack();
        }
    }

    public void UpgradeStoneErrorCallBack(GameErrorType type)
    {
        if (gameUpgradeStoneErrorCallBack != null)
        {
            gameUpgradeStoneErrorCallBack(type);
        }
    }

    /// <summary>
    /// True when the given level meets the slot's threshold; for example, with a threshold of 5,
    /// level 5 passes and level 4 fails.
    /// </summary>
    public bool IfCanEquipStone(int index, int level)
    {
        int curStoneLevelLimit = GetCurStoneLevelLimit(index);
        if (level >= curStoneLevelLimit)
        {
            return true;
        }
        return false;
    }

    public int GetCurStoneLevelLimit(int index)
    {
        int[] slotLevel = ClientBaseConfig.Instance.data.stone_slot_level;
        // An index outside stone_slot_level throws IndexOutOfRangeException.
        int level = slotLevel[index];
        return level;
    }

    /// <summary>
    /// Follows allStonesIndexes, so the order matches acquisition, and it clears isChoose on each
    /// gem as GetStones does.
    /// </summary>
    public List<GameStoneCtrl> GetAllStones()
    {
        List<GameStoneCtrl> tmpCtrls = new List<GameStoneCtrl>();
        foreach (string id in allStonesIndexes)
        {
            GameStoneCtrl ctrl = allStonesDic[id];
            ctrl.isChoose = false;
            tmpCtrls.Add(ctrl);
        }
        return tmpCtrls;
    }

    public int[] GetCurStoneSTVInfo()
    {
        // Reads the player data directly, not the stv field that visit callbacks replace.
        return ServerPlayer.Instance.data.stv;
    }

    public List<GameStoneCtrl> GetAllStonesInBag()
    {
        List<GameStoneCtrl> ctrls = new List<GameStoneCtrl>();
        foreach (KeyValuePair<string, GameStoneCtrl> dic in allStonesDic)
        {
            // A bag gem has both indexes at -1, which Init produces from server values of 0.
            if (dic.Value.teamIndex == -1 && dic.Value.posIndex == -1)
            {
                ctrls.Add(dic.Value);
            }
        }
        return ctrls;
    }

    public bool StoneFull()
    {
        // Counts every owned gem, equipped ones included, against the configured bag maximum.
        if (allStonesDic.Keys.Count >= ClientBaseConfig.Instance.data.stone_bag_max_count)
        {
            return true;
        }
        return false;
    }
    


}
