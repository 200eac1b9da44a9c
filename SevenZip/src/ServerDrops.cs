/*
 * Applies a list of server drops to the local stores and returns what the client should show for
 * them. CheckDrop walks the drops in order and turns each into a GameDropCtrl tagged with its
 * DropType. It updates the matching singleton for cards, equipment, crystals, items, stones,
 * chips, currencies or level. It adds exactly one GameDropCtrl per input drop. The single-drop
 * overload wraps its argument in a list and takes the same path.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerDrops
{
    private static ServerDrops instance;
    
    private ServerDrops () { }
    
    public static ServerDrops Instance
    {
        get{ 
            if (instance == null) {
                instance = new ServerDrops();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Types with no handling, such as SKILL or SP, still yield an entry that carries only the
    /// type.
    /// </summary>
    public List<GameDropCtrl> CheckDrop (List<DropCtrl> drops)
    {
        List<GameDropCtrl> gameDrops = new List<GameDropCtrl>();
        for (int i = 0; i < drops.Count; i++)
        {
            GameDropCtrl dropCtrl = new GameDropCtrl();
            dropCtrl.type = (DropType)drops[i].type;
            switch ((DropType)drops[i].type)
            {
                case DropType.CARD:
                    // A dropped card is built locally from the drop's instance id, card id, stats
                    // and level.
                    ServerCardCtrl cardCtrl = new ServerCardCtrl();
                    cardCtrl.id = drops[i].insId;
                    cardCtrl.cardId = drops[i].id;
                    cardCtrl.artifice = drops[i].aft;
                    cardCtrl.intelligence = drops[i].ini;
                    cardCtrl.strength = drops[i].str;
                    cardCtrl.level = drops[i].level;
                    QuType quCard = (QuType)ClientCardData.Instance.GetClientCardCtrl(cardCtrl.cardId).quality;
                    // Total experience comes from the card quality and the drop level, before the
                    // level-0 fix-up below.
                    cardCtrl.exp = ClientCardExp.Instance.GetAllExp(quCard, cardCtrl.level);
                    cardCtrl.initStar = 1;
                    QuType q = (QuType)ClientCardData.Instance.dic[cardCtrl.cardId].quality;
                    // Star grows by one per 2.5 levels on top of 1, e.g. level 5 gives 1 +
                    // floor(2.0) = 3 and level 4 gives 1 + floor(1.6) = 2. The same potential goes
                    // into all three potential fields.
                    int star = cardCtrl.initStar + Mathf.FloorToInt(cardCtrl.level * 0.4f);
                    int potential = ClientBaseConfig.Instance.data.GetPotentialPoint(q, star);
                    cardCtrl.ptPotential = potential;
                    cardCtrl.pdPotential = potential;
                    cardCtrl.mdPotential = potential;
                    // A level of 0 is stored as 1, but exp and star above were already worked out
                    // from 0.
                    if (cardCtrl.level == 0)
                    {
                        cardCtrl.level = 1;
                    }
                    cardCtrl.skills = new ServerSkillCtrl[3];
                    for (int j = 0; j < cardCtrl.skills.Length; j++)
                    {
                        // Slot j takes skillId[j + 1], so the first listed skill is skipped. With
                        // three ids only slots 0 and 1 are filled, and unfilled slots stay null.
                        if (ClientCardData.Instance.GetClientCardCtrl(cardCtrl.cardId).skillId.Length > j + 1)
                        {
                            cardCtrl.skills[j] = new ServerSkillCtrl();
                            cardCtrl.skills[j].artId = ClientCardData.Instance.GetClientCardCtrl(cardCtrl.cardId).skillId[j + 1];
                            cardCtrl.skills[j].cardEntityId = cardCtrl.id;
                            // idx is 1-based, matching the skillId position used.
                            cardCtrl.skills[j].idx = j + 1;
                        }
                    }
                    ServerCard.Instance.AddCard(cardCtrl);
                    dropCtrl.id = cardCtrl.id;
                    dropCtrl.count = drops[i].count;
                    GameAlmanac.Instance.CheckDropAlmanac(drops[i].id);
                    break;
                case DropType.EQUIP:
                    ServerEquipmentCtrl equipCtrl = new ServerEquipmentCtrl();
                    equipCtrl.id = drops[i].insId;
                    equipCtrl.equipmentId = drops[i].id;
                    equipCtrl.strengthLevel = drops[i].level;
                    ServerEquipment.Instance.AddEquipment(equipCtrl);
                    dropCtrl.id = equipCtrl.id;
                    dropCtrl.count = drops[i].count;
                    GameAlmanac.Instance.CheckDropAlmanac(drops[i].id);
                    break;
                case DropType.CRYSTAL:
                    // Crystals stack by jewel id. A new id is added to both datas and dic, the
                    // same result as ServerCrystal.AddCrystal.
                    if (ServerCrystal.Instance.dic.ContainsKey(drops[i].id))
                    {
                        ServerCrystal.Instance.dic[drops[i].id].count += drops[i].count;
                    }
                    else
                    {
                        ServerCrystalCtrl crystalCtrl = new ServerCrystalCtrl();
                        crystalCtrl.jewelId = drops[i].id;
                        crystalCtrl.count = drops[i].count;
                        ServerCrystal.Instance.datas.Add(crystalCtrl);
                        ServerCrystal.Instance.dic.Add(crystalCtrl.jewelId, crystalCtrl);
                    }
                    dropCtrl.id = drops[i].id;
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.EXP:
                    // Only one level-up is checked. The summed experience is compared with the
                    // next level's requirement and kept whole, e.g. 90 plus 20 is 110 against 100,
                    // giving level + 1 with exp 110.
                    int exp = ServerPlayer.Instance.data.exp + drops[i].count;
                    int needExp = ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level + 1).levelExp;
                    if (exp >= needExp)
                    {
                        ServerPlayer.Instance.UpdatePlayerLevel(ServerPlayer.Instance.data.level + 1, exp);
                    }
                    else
                    {
                        ServerPlayer.Instance.UpdatePlayerLevel(ServerPlayer.Instance.data.level, exp);
                    }
                    break;
                case DropType.GEM:
                    dropCtrl.count = drops[i].count;
                    ServerPlayer.Instance.data.gem += drops[i].count;
                    dropCtrl.id = drops[i].id;
                    break;
                case DropType.GOLD:
                    dropCtrl.count = drops[i].count;
                    ServerPlayer.Instance.data.gold += drops[i].count;
                    dropCtrl.id = drops[i].id;
                    break;
                case DropType.ITEM:
                    // Items stack by item id; the instance id is used only when the item is new.
                    if (ServerItem.Instance.datas.ContainsKey(drops[i].id))
                    {
                        ServerItem.Instance.datas[drops[i].id].count += drops[i].count;
                    }
                    else
                    {
                        ServerItemCtrl itemCtrl = new ServerItemCtrl();
                        itemCtrl.id = drops[i].insId;
                        itemCtrl.itemId = drops[i].id;
                        itemCtrl.count = drops[i].count;
                        ServerItem.Instance.AddItem(itemCtrl);
                    }
                    dropCtrl.id = drops[i].id;
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.SKILL:
                    break;
                case DropType.SP:
                    break;
                // ST, Trp and HUOLI results carry a count but no id, and HUOLI changes no stored
                // value.
                case DropType.ST:
                    dropCtrl.count = drops[i].count;
                    ServerPlayer.Instance.data.stamina += drops[i].count;
                    break;
                case DropType.STONE:
                    // Each stone drop is one new stone at level 1 with no exp, keyed by instance
                    // id. A repeated instance id makes dic.Add throw.
                    ServerStoneCtrl stoneCtrl = new ServerStoneCtrl();
                    stoneCtrl.id = drops[i].insId;
                    stoneCtrl.stoneId = drops[i].id;
                    stoneCtrl.level = 1;
                    stoneCtrl.exp = 0;
                    dropCtrl.id = drops[i].insId;
                    dropCtrl.count = 1;
                    ServerStone.Instance.dic.Add(stoneCtrl.id, stoneCtrl);
                    break;
                case DropType.Trp:
                    ServerPlayer.Instance.data.trp += drops[i].count;
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.HUOLI:
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.CardChip:
                    // Chip drops are handed to their stores, which do the stacking.
                    ServerCard.Instance.AddCardChip(drops[i].id, drops[i].count);
                    dropCtrl.id = drops[i].id;
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.EquipmentChip:
                    ServerEquipment.Instance.AddEquipmentChip(drops[i].id, drops[i].count);
                    dropCtrl.id = drops[i].id;
                    dropCtrl.count = drops[i].count;
                    break;
                case DropType.SkillChip:
                    
                    break;
                case DropType.MEDLCHIP:
                    ServerMedal.Instance.AddChip(drops[i].id, drops[i].count);
                    dropCtrl.id = drops[i].id;
                    dropCtrl.count = drops[i].count;
                    break;
                default:
                    break;
            }
            gameDrops.Add(dropCtrl);
        }
        return gameDrops;
    }

    /// <summary>
    /// Wraps a single drop in a list so it goes through the same path as a list of drops.
    /// </summary>
    public List<GameDropCtrl> CheckDrop(DropCtrl drop)
    {
        List<DropCtrl> ctrls = new List<DropCtrl>();
        ctrls.Add(drop);
        return CheckDrop(ctrls);
    }
}
