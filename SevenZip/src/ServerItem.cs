/*
 * Keeps the player's inventory as ServerItemCtrl objects keyed by item id, and InitData must build
 * the dictionary before any other member is used. The add and count methods edit entries in place,
 * and most remove an entry once its count reaches exactly zero. UseItem sends a request.
 * UseItemHandler applies the item's effect to player state by item type, spends one unit and
 * raises serverUseItemOKCallBack with converted drops. Experience seed types 1 to 4 map to fixed
 * item ids.
 */
using System.Collections.Generic;

/// <summary>
/// 服务器Item数据接口
/// </summary>
public class ServerItem {

    private static ServerItem instance;

    public static ServerItem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerItem();
            }
            return instance;
        }
    }

    public Dictionary<string,ServerItemCtrl> datas;

    public int nowOpenCount;
	
	/// <summary>
	/// Item ids for seed types 1 to 4, used by AddExpSeedCount and GetExpSeedCount.
	/// </summary>
	private string expSeed1 = "it_petseed001";
	
	private string expSeed2 = "it_petseed002";
	
	private string expSeed3 = "it_petseed003";
	
	private string expSeed4 = "it_petseed004";

    private ServerItem()
    {
    }

    public void InitData(List<ServerItemCtrl> items)
    {
        // A fresh dictionary replaces any earlier one. A duplicate itemId in items throws
        // ArgumentException.
        datas = new Dictionary<string, ServerItemCtrl>();
        foreach (ServerItemCtrl ctrl in items)
        {
            datas.Add(ctrl.itemId, ctrl);
        }
    }
    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="items"></param>
    public void AddItem(ServerItemCtrl[] items)
    {
        // A null or empty array does nothing.
        if (items == null || items.Length == 0)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            // This uses Add, so an id already present throws. The single-item overload updates the
            // count instead.
            datas.Add(items[i].itemId, items[i]);
        }
    }
    /// <summary>
    /// 添加单个物品
    /// </summary>
    /// <param name="item"></param>
    public void AddItem(ServerItemCtrl item)
    {
        if (datas.ContainsKey(item.itemId))
        {
            // The stored object is kept and only count is copied from item; the item's other
            // fields are dropped.
            datas[item.itemId].count = item.count;
        }
        else
        {
            datas.Add(item.itemId, item);
        }
    }
    /// <summary>
    /// 更新数量
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void UpdateItemCount(string id, int count)
    {
        // Zero removes the entry. Any other value, negative included, is written, and a missing id
        // throws KeyNotFoundException.
        if (count == 0)
        {
            datas.Remove(id);
        }
        else
        {
            datas[id].count = count;
        }
    }
    /// <summary>
    /// 减少数量
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void RemoveItemCount(string id, int count)
    {
        if (datas.ContainsKey(id))
        {
            // Example: count 5 minus 2 leaves 3, and 3 minus 3 removes the entry. 3 minus 5 leaves
            // -2 stored, and missing ids are ignored.
            datas[id].count -= count;
            if (datas[id].count == 0)
            {
                datas.Remove(id);
            }
        }
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    /// <param name="id"></param>
    public void UseItem(string id)
    {
        ServerHelper.Instance.UseItem(id, new ResponseHandler(UseItemHandler));
    }
    /// <summary>
    /// 使用物品回调
    /// </summary>
    /// <param name="res"></param>
    public void UseItemHandler(Response res)
    {

        // The drops come from res.value; res.errorMsg is not checked.
        List<DropCtrl> ctrls = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        //使用的物品ID
        string id = res.args[0].ToString();

        //物品类型
        string index = ((int)GameItemData.Instance.datas[id].itemType).ToString();
        // index is the item type's integer value as a string. It keys the client item's fun table,
        // whose element [1] holds the effect amount. id must exist in GameItemData.
        GameItemCtrl itemInfo = GameItemData.Instance.datas[id];
        switch (itemInfo.itemType)
        {
            //体力药水
            case ItemType.stamina:

                // The stamina amount is added directly to the player's stamina.
                int aAddValue = int.Parse(ClientItemData.Instance.GetClientItemCtrl(id).fun[index][1]);
                ServerPlayer.Instance.data.stamina += aAddValue;

                break;

            //欲望药水
            case ItemType.sp:

                int bAddValue = int.Parse(ClientItemData.Instance.GetClientItemCtrl(id).fun[index][1]);

                ServerPlayer.Instance.data.sp += bAddValue;
                break;

            //竞技场次数药剂
            case ItemType.arena_count:
                int cAddValue = int.Parse(ClientItemData.Instance.GetClientItemCtrl(id).fun[index][1]);

                // The amount is subtracted from both arenaTime and GameRank.hasChallengeCount.
                ServerPlayer.Instance.data.arenaTime -= cAddValue;
                GameRank.Instance.hasChallengeCount -= cAddValue;
                break;

            //摄像头挖掘
            case ItemType.key:
                // key, medium and protect change nothing here; only their count drops below.
                break;

            //路径探测
            case ItemType.medium:
                break;

            //路径保护
            case ItemType.protect:
                break;

            //矿井陷阱
            case ItemType.treasure:


                //除炸矿再挖
                if (ClientItemData.Instance.GetClientItemCtrl(id).fun[index].Length > 2)
                {
                    // ClientItemData.Instance.GetClientItemCtrl(id).fun[index][2] 减去 1
                    string ss = ClientItemData.Instance.GetClientItemCtrl(id).fun[index][2];
                    // The item named by element [2] must be in datas, and its entry is removed at
                    // zero like any other.
                    datas[ss].count -= 1;
                    if (datas[ss].count == 0)
                    {
                        datas.Remove(ss);
                    }
                }
                break;
        }

        // One unit of the used item is spent for every type. id must be present, or the indexer
        // throws.
        datas[id].count--;
        if (datas[id].count == 0)
        {
            datas.Remove(id);
        }

        //返回回调
        if (serverUseItemOKCallBack != null)
        {
            // ServerDrops.CheckDrop converts the drops before listeners see them.
            serverUseItemOKCallBack(id, ServerDrops.Instance.CheckDrop(ctrls));
        }
    }
    /// <summary>
    /// 自动使用物品。
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void AutoUseItem(string id,int count)
    {
        ServerHelper.Instance.AutoUseItem(id,count, new ResponseHandler(AutoUseItemHandler));
    }
    /// <summary>
    /// 自动使用物品回调。
    /// </summary>
    /// <param name="res"></param>
    public void AutoUseItemHandler(Response res)
    {
    }
    
    #region 经验种子相关
    /// <summary>
    /// 增加经验种子数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void AddExpSeedCount(int type, int count)
    {
        // Types outside 1 to 4 change nothing. An existing entry grows; otherwise a new
        // ServerItemCtrl is created with the given count.
        switch (type)
        {
            case 1:
                if (datas.ContainsKey(expSeed1))
                {
                    datas[expSeed1].count += count;
                }
                else
                {
                    ServerItemCtrl ctrl = new ServerItemCtrl();
                    ctrl.itemId = expSeed1;
                    ctrl.count = count;
                    datas.Add(expSeed1, ctrl);
                }
                break;
            case 2:
                if (datas.ContainsKey(expSeed2))
                {
                    datas[expSeed2].count += count;
                }
                else
                {
                    ServerItemCtrl ctrl = new ServerItemCtrl();
                    ctrl.itemId = expSeed2;
                    ctrl.count = count;
                    datas.Add(expSeed2, ctrl);
                }
                break;
            case 3:
                if (datas.ContainsKey(expSeed3))
                {
                    datas[expSeed3].count += count;
                }
                else
                {
                    ServerItemCtrl ctrl = new ServerItemCtrl();
                    ctrl.itemId = expSeed3;
                    ctrl.count = count;
                    datas.Add(expSeed3, ctrl);
                }
                break;
            case 4:
                if (datas.ContainsKey(expSeed4))
                {
                    datas[expSeed4].count += count;
                }
                else
                {
                    ServerItemCtrl ctrl = new ServerItemCtrl();
                    ctrl.itemId = expSeed4;
                    ctrl.count = count;
                    datas.Add(expSeed4, ctrl);
                }
                break;
        }
    }
    /// <summary>
    /// 获取种子数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetExpSeedCount(int type)
    {
        // A missing entry and an unknown type both give 0.
        switch (type)
        {
            case 1:
                if (datas.ContainsKey(expSeed1))
                {
                    return datas[expSeed1].count;
                }
                return 0;
            case 2:
                if (datas.ContainsKey(expSeed2))
                {
                    return datas[expSeed2].count;
                }
                return 0;
            case 3:
                if (datas.ContainsKey(expSeed3))
                {
                    return datas[expSeed3].count;
                }
                return 0;
            case 4:
                if (datas.ContainsKey(expSeed4))
                {
                    return datas[expSeed4].count;
                }
                return 0;
            default:
                return 0;
        }
    }
    #endregion


    public event ServerUseItemOKCallBack serverUseItemOKCallBack;

    public event ServerUseItemErrorCallBack serverUseItemErrorCallBack;

    public delegate void ServerUseItemOKCallBack(string id, List<GameDropCtrl> drops);

    public delegate void ServerUseItemErrorCallBack(GameErrorType type);
}
