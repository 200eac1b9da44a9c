/*
 * Turns a list of drops into display entries for reward popups, one GetItemCtrl per drop in the
 * same order. Each drop type uses its own source for icon and name. Most types look up per-type
 * game data dictionaries by drop.id. Chips use client data lookups, and currencies use language
 * entries with fixed icon names.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameNewTools{

    public GameNewTools()
    { }

    /// <summary>
    /// drops must not be null, since the foreach would throw.
    /// </summary>
    public static List<GetItemCtrl> GetShowList(List<GameDropCtrl> drops)
    {
        List<GetItemCtrl> show = new List<GetItemCtrl>();
        foreach (GameDropCtrl drop in drops)
        {
            GetItemCtrl get = new GetItemCtrl();
            switch (drop.type)
            {
                case DropType.CARD:
                    get.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(GameCards.Instance.dic[drop.id].data.icon);
                    get.itemName = GameCards.Instance.dic[drop.id].data.name;
                    get.count = drop.count;
                    break;
                case DropType.EQUIP:
                    get.icon = HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[drop.id].icon);
                    get.itemName = GameEquipment.Instance.dic[drop.id].name;
                    get.count = drop.count;
                    break;
                // EXP sets only the count, leaving icon and name at their defaults.
                case DropType.EXP:
                    get.count = drop.count;
                    break;
                case DropType.ITEM:
                    get.icon = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[drop.id].icon);
                    get.itemName = GameItemData.Instance.datas[drop.id].name;
                    get.count = drop.count;
                    break;
                case DropType.CRYSTAL:
                    get.icon = HxSingleton<HxIO>.Ins.LoadPreciousStone(GameCrystal.Instance.datas[drop.id].icon);
                    get.itemName = GameCrystal.Instance.datas[drop.id].crystalName;
                    get.count = drop.count;
                    break;
                case DropType.GOLD:
                    get.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    get.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                    get.count = drop.count;
                    break;
                case DropType.GEM:
                    get.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    get.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                    get.count = drop.count;
                    break;
                // HONORPOINT, ST and AddCard add an entry with every field left at its default,
                // count included.
                case DropType.HONORPOINT:
                    break;
                case DropType.STONE:
                    get.icon = HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[drop.id].icon);
                    get.itemName = GameStone.Instance.allStonesDic[drop.id].name;
                    get.count = drop.count;
                    break;
                case DropType.ST:
                    break;
                case DropType.AddCard:
                    break;
                case DropType.Trp:
                    get.icon = HxSingleton<HxIO>.Ins.LoadItem("Trp");
                    get.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_187);
                    get.count = drop.count;
                    break;
                // Chip types take their icon from the client card, skill or equipment data for
                // drop.id, but show a generic name rather than the item's own.
                case DropType.CardChip:
                    get.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drop.id).icon);
                    get.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53);
                    get.count = drop.count;
                    break;
                case DropType.SkillChip:
                    get.icon = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(drop.id).icon);
                    // A fixed literal instead of a language lookup, so this name does not follow
                    // ClientLanguageData.
                    get.itemName ="技能残章";
                    get.count = drop.count;
                    break;
                case DropType.EquipmentChip:
                    get.icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drop.id).icon);
                    get.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50);
                    get.count = drop.count;
                    break;
            }
            // Added even when no case matched, so the output stays one-to-one and in order with
            // the input drops.
            show.Add(get);
        }
        return show;
    }
}
