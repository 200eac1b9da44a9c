/*
 * Applies a list of server drop entries to local state and turns each into a display entry with
 * icon, name and count. The int type of each entry picks a branch. Cards, equipment and stones
 * become new instance records added to their stores; exp, gem, gold, sp and stamina overwrite the
 * player's values; items add a record to ServerItem. Gem, gold, sp, stamina and owned items take
 * the incoming count as a new total, so the displayed count is its difference from the old local
 * value. Skill drops only log an error, and types with no case are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerGetItems
{
    private static ServerGetItems instance;

    private ServerGetItems()
    {
    }

    public static ServerGetItems Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerGetItems();
            }
            return instance;
        }
    }

    /// <summary>
    /// The result keeps input order but can be shorter than args, since skill entries and unmatched
    /// types add nothing.
    /// </summary>
    public List<ServerGetItemInfo> CheckDropItems(List<ServerGetItemsCtrl> args)
    {
        List<ServerGetItemInfo> _info = new List<ServerGetItemInfo>();
        foreach (ServerGetItemsCtrl data in args)
        {
            switch ((DropType)data.type)
            {
                case DropType.CARD:
                    {
                        // A new card starts at zero exp, level and star; insId becomes the
                        // instance id and id the template id.
                        ServerCardCtrl _serverCard = new ServerCardCtrl();
                        _serverCard.id = data.insId;
                        _serverCard.cardId = data.id;
                        _serverCard.exp = 0;
                        _serverCard.level = 0;
                        _serverCard.star = 0;
                        _serverCard.strength = data.str;
                        _serverCard.intelligence = data.ini;
                        _serverCard.artifice = data.aft;
                        ServerCard.Instance.AddCard(_serverCard);

                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        // Cards show the shared default icon; the name comes from client card
                        // data, whose indexer throws if the template id is missing.
                        _item.icon = ServerImage.Instance.defultIcon;
                        _item.name = ClientCardData.Instance.dic[_serverCard.cardId].name;
                        _item.count = 1;
                        _info.Add(_item);
                    }
                    break;
                case DropType.EQUIP:
                    {
                        ServerEquipmentCtrl _serverEquipment = new ServerEquipmentCtrl();
                        _serverEquipment.id = data.insId;
                        _serverEquipment.equipmentId = data.id;
                        _serverEquipment.strengthLevel = 0;
                        ServerEquipment.Instance.AddEquipment(_serverEquipment);

                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.dic[_serverEquipment.equipmentId].icon);
                        _item.name = ClientEquipment.Instance.dic[_serverEquipment.equipmentId].name;
                        _item.count = 1;
                        _info.Add(_item);
                    }
                    break;
                case DropType.EXP:
                    {
                        // Exp is stored as the total sent, and a level of zero leaves the player's
                        // level unchanged. Unlike gem or gold, the shown count is data.count
                        // itself, not a difference.
                        ServerPlayer.Instance.data.exp = data.count;
                        if (data.level != 0)
                        {
                            ServerPlayer.Instance.data.level = data.level;
                        }
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadOther("exp");
                        _item.name = "exp";
                        _item.count = data.count;
                        _info.Add(_item);
                    }
                    break;
                case DropType.GEM:
                    {
                        // The difference is taken before the overwrite: with 120 gems held and a
                        // count of 150, the player stores 150 and the entry shows 30.
                        int _count = data.count - ServerPlayer.Instance.data.gem;
                        ServerPlayer.Instance.data.gem = data.count;
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                        _item.name = "gem";
                        _item.count = _count;
                        _info.Add(_item);
                    }
                    break;
                case DropType.GOLD:
                    {
                        int _count = data.count - ServerPlayer.Instance.data.gold;
                        ServerPlayer.Instance.data.gold = data.count;
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                        _item.name = "gold";
                        _item.count = _count;
                        _info.Add(_item);
                    }
                    break;
                case DropType.ITEM:
                    {
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.datas[data.id].icon);
                        _item.name = ClientItemData.Instance.datas[data.id].name;
                        // The gain is measured against an existing stack before AddItem runs:
                        // holding 3 with a count of 5 shows 2, while an item not yet held shows
                        // the full 5.
                        if (ServerItem.Instance.datas.ContainsKey(data.id))
                        {
                            _item.count = data.count - ServerItem.Instance.datas[data.id].count;
                        }
                        else
                        {
                            _item.count = data.count;
                        }
                        _info.Add(_item);

                        ServerItemCtrl serverItemCtrl = new ServerItemCtrl();
                        serverItemCtrl.id = data.insId;
                        serverItemCtrl.itemId = data.id;
                        // The record carries the total count, not the gain shown above.
                        serverItemCtrl.count = data.count;
                        ServerItem.Instance.AddItem(serverItemCtrl);
                    }
                    break;
                case DropType.SKILL:
                    {
                        // Nothing is added to the result for a skill drop.
                        Debug.LogError("NO SKILL GET");
                    }
                    break;
                case DropType.SP:
                    {
                        int _count = data.count - ServerPlayer.Instance.data.sp;
                        ServerPlayer.Instance.data.sp = data.count;
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadOther("sp");
                        _item.name = "sp";
                        _item.count = _count;
                        _info.Add(_item);
                    }
                    break;
                case DropType.ST:
                    {
                        int _count = data.count - ServerPlayer.Instance.data.stamina;
                        ServerPlayer.Instance.data.stamina = data.count;
                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        _item.icon = HxSingleton<HxIO>.Ins.LoadOther("st");
                        _item.name = "st";
                        _item.count = _count;
                        _info.Add(_item);
                    }
                    break;
                case DropType.STONE:
                    {
                        // Stones also start at zero exp and level and are keyed by insId.
                        ServerStoneCtrl tempData = new ServerStoneCtrl();
                        tempData.id = data.insId;
                        tempData.stoneId = data.id;
                        tempData.exp = 0;
                        tempData.level = 0;
                        ServerStone.Instance.AddStone(tempData);

                        ServerGetItemInfo _item = new ServerGetItemInfo();
                        // Icon and name come from the first attribute entry listed for the stone
                        // id.
                        _item.icon = HxSingleton<HxIO>.Ins.LoadStone(ClientStoneData.Instance.datasAttribute[tempData.stoneId][0].icon);
                        _item.name = ClientStoneData.Instance.datasAttribute[tempData.stoneId][0].name;
                        _item.count = 1;
                        _info.Add(_item);
                    }
                    break;
            }
        }
        return _info;
    }
}
/// <summary>
/// Incoming drop entry: type holds a DropType int, str, ini and aft are read only for cards, and
/// level only for exp.
/// </summary>
public class ServerGetItemsCtrl
{
    public int type;
    public string insId;
    public string id;
    public int count;
    public int str;
    public int ini;
    public int aft;
    public int level;
}

/// <summary>
/// count is a gain for currency, sp, stamina and held items, so it can be zero or negative when the
/// new total does not exceed the local one.
/// </summary>
public class ServerGetItemInfo
{
    public Texture icon;
    public string name;
    public int count;
}
