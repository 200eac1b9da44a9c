/*
 * Keeps the client-side crystal inventory and the crystals set into equipment slots, built from
 * the ServerCrystal caches. Init creates the empty collections and subscribes to the server's
 * compose result. InitGameData then rebuilds the inventory and the four slots on each
 * GameEquipment entry. ComposeCrystal sends the request to ServerCrystal, and the callback adjusts
 * counts through AddCrystal and RemoveCrystal. It also copies gem and money from ServerPlayer and
 * raises gameComposeCrystalOKCallBack. Drops reach this class through UpdateCrystal, and
 * SortCrystal reads the inventory for display lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 宝石管理
/// </summary>
public class GameCrystal : GameBase
{
    static GameCrystal instance;

    private GameCrystal()
    {

    }

    public static GameCrystal Instance
    {
        get
        {
            if (instance == null)
                instance = new GameCrystal();
            return instance;
        }
    }

    /// <summary>
    /// AddCrystal and UpdateCrystal append an id only when they create its entry. InitGameData
    /// resets this list and fills only datas, so the list can hold fewer ids than datas.
    /// </summary>
    public List<string> crystalIds;
    /// <summary>
    /// Inventory keyed by crystal id, each value carrying its held count.
    /// </summary>
    public Dictionary<string, GameCrystalCtrl> datas;

    public override void Init()
    {
        base.Init();
        InitCallBack();
        crystalIds = new List<string>();
        datas = new Dictionary<string, GameCrystalCtrl>();
    }

    /// <summary>
    /// The unsubscribe runs before the subscribe, so calling this again leaves exactly one
    /// ComposeCrystalCallBack attached instead of stacking handlers.
    /// </summary>
    public void InitCallBack()
    {
        ServerCrystal.Instance.serverComposeCrystalOKCallBack -= ComposeCrystalCallBack;
        ServerCrystal.Instance.serverComposeCrystalOKCallBack += ComposeCrystalCallBack;

    }
    public override void InitGameData()
    {
        crystalIds = new List<string>();
        datas = new Dictionary<string, GameCrystalCtrl>();
        for (int i = 0; i < ServerCrystal.Instance.datas.Count; i++)
        {
            ServerCrystalCtrl ctrl = ServerCrystal.Instance.datas[i];
            GameCrystalCtrl gameCtrl = new GameCrystalCtrl();
            // Dictionary.Add throws on a repeated jewelId, so the server list must hold each id
            // once.
            this.datas.Add(ctrl.jewelId, gameCtrl);
            gameCtrl.Init(ctrl);
        }
        foreach (string key in ServerCrystal.Instance.equipmentCrystalInfo.Keys)
        {
            string equipmentId = key;
            List<ServerEquipmentCrystalInfo> info = ServerCrystal.Instance.equipmentCrystalInfo[key];
            // Every equipment id in equipmentCrystalInfo must already exist in GameEquipment.dic,
            // or the indexer throws KeyNotFoundException.
            GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[key];
            if (ctrl.crystals == null)
            {
                // An equipment without slots gets four closed ones; only entries reported by the
                // server open a slot below.
                ctrl.crystals = new GameEquipmentCrystalCtrl[4];
                for (int i = 0; i < 4; i++)
                {
                    ctrl.crystals[i] = new GameEquipmentCrystalCtrl();

                    ctrl.crystals[i].open = false;
                }
            }


            for (int i = 0; i < info.Count; i++)
            {
                ServerEquipmentCrystalInfo crystalInfo = info[i];
                // Server slot indexes are 1-based: index 1 opens crystals[0] and index 4 opens
                // crystals[3]. Any other value throws.
                ctrl.crystals[crystalInfo.index - 1].open = true;
                // A null or empty id marks a slot that is open but holds no crystal.
                if (crystalInfo.id != null && !crystalInfo.id.Equals(string.Empty))
                {
                    GameCrystalCtrl crystal = new GameCrystalCtrl();
                    crystal.Init(crystalInfo.id, equipmentId, crystalInfo.index);
                    ctrl.crystals[crystalInfo.index - 1].crystal = crystal;
                }
            }


        }
    }

    /// <summary>
    /// 合成宝石
    /// </summary>
    public void ComposeCrystal(string _id, int blessCount, int retain)
    {
        ServerCrystal.Instance.ComposeCrystal(_id, blessCount, retain);
    }

    public delegate void GameComposeCrystalOKCallBack(bool success);
    public event GameComposeCrystalOKCallBack gameComposeCrystalOKCallBack;
    /// <summary>
    /// Always consumes blessCount blessing stones. On success it adds one target crystal and
    /// removes the recipe's count of source crystals. For example, with a recipe count of 3 and 5
    /// held, 2 remain and the target gains 1. On failure the sources are removed only when retain
    /// is 0.
    /// </summary>
    void ComposeCrystalCallBack(bool success, string id, int blessCount, int retain)
    {
        GameItemData.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.zhufushi, blessCount);
        int needCount = ClientCrystal.Instance.GetSynthesisCtrl(id).count;
        if (success)
        {
            string targetId = ClientCrystal.Instance.GetSynthesisCtrl(id).targetId;
            AddCrystal(targetId, 1);

            RemoveCrystal(id, needCount);
        }
        else
        {
            if (retain == 0)
            {
                RemoveCrystal(id, needCount);

            }
        }
        // Gem and gold are already updated on ServerPlayer, so they are copied here before
        // listeners are notified.
        GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
        GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;

        if (gameComposeCrystalOKCallBack != null)
            gameComposeCrystalOKCallBack(success);

     
    }

    /// <summary>
    /// 添加宝石
    /// </summary>
    public void AddCrystal(string _id, int count)
    {
        if (datas.ContainsKey(_id))
        {
            datas[_id].count += count;
        }
        else
        {
            // Init sets count to 1 and no equipment, and the next line overwrites count with the
            // amount added.
            GameCrystalCtrl ctrl = new GameCrystalCtrl();
            ctrl.Init(_id, string.Empty, 0);
            ctrl.count = count;
            crystalIds.Add(_id);
            datas.Add(_id, ctrl);
        }
    }

    /// <summary>
    /// 移除宝石
    /// </summary>
    public void RemoveCrystal(string _id, int count)
    {
        if (datas.ContainsKey(_id))
        {

            int heldCount = datas[_id].count;
            // Removal happens only when enough are held. Asking for 3 with 2 held leaves the count
            // at 2, and entries whose count reaches 0 stay in datas.
            if (heldCount >= count)
            {
                datas[_id].count = datas[_id].count - count;

            }



        }


    }
    /// <summary>
    /// Keeps crystals of the given type with a positive count, drops any whose type is listed in
    /// typeConditions, and orders the rest by level, highest first. If typeConditions contains type
    /// itself, the result is empty.
    /// </summary>
    public List<GameCrystalCtrl> SortCrystal(GameProType type, GameProType[] typeConditions)
    {
        if (datas == null)
        {
            return new List<GameCrystalCtrl>();
        }
        List<GameCrystalCtrl> crystals = datas.Values.Where((crystal) => crystal.type == (int)type && crystal.count > 0).ToList();
        for (int i = 0; i < typeConditions.Length; i++)
        {
            // ToList evaluates each filter right away, so every pass uses the current
            // typeConditions[i] rather than the captured loop variable's final value.
            crystals = crystals.Where((crystal) => !(crystal.type == (int)typeConditions[i])).ToList();
        }
        return crystals.OrderByDescending((crystal) => crystal.level).ToList();
    }

    public void UpdateCrystal(string id)
    {
        // A known id gets its count resynced from ServerCrystal.dic, and an unknown id gets a new
        // entry in both datas and crystalIds. The id must exist in ServerCrystal.dic either way.
        if (datas.ContainsKey(id))
        {
            datas[id].count = ServerCrystal.Instance.dic[id].count;
        }

        else
        {
            GameCrystalCtrl crystal = new GameCrystalCtrl();
            crystal.Init(ServerCrystal.Instance.dic[id]);
            datas.Add(crystal.id, crystal);
            crystalIds.Add(crystal.id);
        }

    }
}
