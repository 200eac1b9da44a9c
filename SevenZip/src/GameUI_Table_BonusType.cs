/*
 * One bonus row: an optional extra icon slot and a set of normal icon slots. Insert fills them
 * from the drop table entries of two lottery configs, and Clear hides them all. GetIcon resolves a
 * drop's texture by its drop type.
 */
using UnityEngine;

public class GameUI_Table_BonusType : MonoBehaviour
{
    public GameUI_Icon_BonusItem[] BonusNormal;
    public GameUI_Icon_BonusItem BonusEx;

    public void Clear()
    {
      
        // BonusEx may be unassigned for rows that have no extra slot, so it is checked for null.
        if(BonusEx != null)
        BonusEx.Clear();

        for (int i = 0; i < BonusNormal.Length; i++)
        {
            BonusNormal[i].Clear();
        }
    }

    public void Insert(OpLotteryConfigs Bonus_Ex, OpLotteryConfigs Bonus_Normal)
    {

        // The extra config is looked up only when an extra slot exists, and only its first drop is
        // shown.
        if(BonusEx != null)
        {
            OpDropCtrl[] Drops_Ex = ServerActivities.Instance.opDropConfigs[Bonus_Ex.dropId];
            BonusEx.Insert(GetIcon(Drops_Ex[0]), Drops_Ex[0].count);
        }
        
        OpDropCtrl[] Drops_Normal = ServerActivities.Instance.opDropConfigs[Bonus_Normal.dropId];

        // Normal drops fill the slots in order. Slots not reached keep the hidden state set by
        // Clear.
        for (int i = 0; i < Drops_Normal.Length; i++)
        {
            BonusNormal[i].Insert(GetIcon(Drops_Normal[i]), Drops_Normal[i].count);
        }
    }

    /// <summary>
    /// Card-type drops load pet icons and equipment-type drops load equipment icons. Gold uses the
    /// "gold" asset and items use item icons; any other type returns null.
    /// </summary>
    Texture GetIcon(OpDropCtrl drops)
    {
        Texture Icon = null ;

        switch ((DropType)drops.dropType)
        {
            case DropType.CARD:
                Icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            case DropType.CardChip:
                Icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            case DropType.EQUIP:
                Icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            case DropType.EquipmentChip:
                Icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            case DropType.GOLD:
                Icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
            case DropType.ITEM:
                Icon = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(drops.dropId).icon);
                break;
        }

        return Icon;
    }

}
