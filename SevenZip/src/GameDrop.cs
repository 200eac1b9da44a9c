/*
 * Applies a list of drop results to the client-side managers. Each drop's type selects the
 * handler. Cards, equipment, items and stones are read by id from the matching Server cache and
 * added. Chips, crystals and medal chips update by id and count, and energy adds the count
 * directly. Gem, gold, stamina and training points are copied from ServerPlayer, which already
 * holds the new totals. Skill, skill chip, experience and SP drops change nothing here.
 */
using System.Collections.Generic;
/// <summary>
/// 掉落处理类
/// </summary>

public class GameDrop
{
    static GameDrop instance;
    private GameDrop()
    {

    }

    public static GameDrop Instance
    {
        get
        {
            if (instance == null)
                instance = new GameDrop();
            return instance;
        }
    }

    public void CheckDrop(List<GameDropCtrl> ctrls)
    {
        for (int i = 0; i < ctrls.Count; i++)
        {
            switch (ctrls[i].type)
            {
                case DropType.CARD:
                    // The dropped id must already be in ServerCard.dic, or the lookup throws; the
                    // equipment, item and stone cases below have the same precondition.
                    GameCards.Instance.AddCard(ServerCard.Instance.dic[ctrls[i].id]);
                    break;
                case DropType.EQUIP:
                    GameEquipment.Instance.addEquipment(ServerEquipment.Instance.dic[ctrls[i].id]);
                    break;
                case DropType.SKILL:
                    break;


                case DropType.ITEM:
                    GameItemData.Instance.AddItem(ServerItem.Instance.datas[ctrls[i].id]);
                    break;
                case DropType.CardChip:
                    GameCards.Instance.UpdateCardChip(ctrls[i].id, ctrls[i].count);
                    break;
                case DropType.CRYSTAL:
                    // Crystal counts come from ServerCrystal rather than from the drop's count, so
                    // ServerCrystal must be updated first.
                    GameCrystal.Instance.UpdateCrystal(ctrls[i].id);
                    break;
                case DropType.EquipmentChip:
                    GameEquipment.Instance.AddEquipmentChip(ctrls[i].id, ctrls[i].count);
                    break;
                case DropType.SkillChip:
                    break;
                case DropType.STONE:
                    GameStone.Instance.AddStone(new ServerStoneCtrl[] { ServerStone.Instance.dic[ctrls[i].id] });
                    break;

                case DropType.EXP:
                    break;
                case DropType.GEM:
                    // The drop's own count is ignored for these currency cases; the totals are
                    // copied as ServerPlayer holds them.
                    GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
                    break;
                case DropType.GOLD:
                    GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
                    break;
                case DropType.ST:
                    GamePlayer.Instance.data.st = ServerPlayer.Instance.data.stamina;
                    break;
                case DropType.SP:
                    break;
                case DropType.Trp:
                    GamePlayer.Instance.data.trainPoint = ServerPlayer.Instance.data.trp;
                    break;
                case DropType.HUOLI:
                    // Energy is the one currency case that adds the drop count instead of copying
                    // a server total.
                    GameInfect.Instance.infect_Data.energy += ctrls[i].count;
                    break;
                case DropType.MEDLCHIP:
                    GameMedal.Instance.AddChip(ctrls[i].id, ctrls[i].count);
                    break;
            }

        }
    }

    /// <summary>
    /// Wraps a single drop in a one-element list so both overloads share the same dispatch.
    /// </summary>
    public void CheckDrop(GameDropCtrl drop)
    {
        List<GameDropCtrl> ctrls = new List<GameDropCtrl>();
        ctrls.Add(drop);

        CheckDrop(ctrls);

    }


}
