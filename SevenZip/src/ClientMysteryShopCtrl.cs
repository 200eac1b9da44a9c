/*
 * Describes one mystery shop offer and resolves its icon and display name from other config
 * tables. Both properties cast dropType to DropType and look up dropId again on every access.
 * Cards and card chips use the card table, equip and equipment chips use the equipment table, and
 * items use the item table. Any other drop type yields null.
 */
using UnityEngine;

public class ClientMysteryShopCtrl
{
    public string dropId;
    public int dropType;
    public int number;
    public int price;
    public int payType;

    public Texture Icon
    {
        get
        {
            switch ((DropType)dropType)
            {
                case DropType.CARD:
                    // A chip shares its whole item's icon, so a card chip shows the card's pet
                    // icon.
                    return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(dropId).icon);
                case DropType.CardChip:
                    return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(dropId).icon);
                case DropType.EquipmentChip:
                    return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(dropId).icon);
                case DropType.EQUIP:
                    return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(dropId).icon);
                case DropType.ITEM:
                    return HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(dropId).icon);
            }
            return null;
        }
    }
    public string Name
    {
        get
        {
            switch ((DropType)dropType)
            {
                case DropType.CARD:
                    return ClientCardData.Instance.GetClientCardCtrl(dropId).name;
                case DropType.CardChip:
                    // A chip's name is the whole item's name plus a suffix: "(Shadow)" for card
                    // chips, and a marked-up "(Part)" for equipment chips.
                    return ClientCardData.Instance.GetClientCardCtrl(dropId).name + "(Shadow)";
                case DropType.EquipmentChip:
                    return ClientEquipment.Instance.GetEquipCtrl(dropId).name + "[ff0000](Part)[-]";
                case DropType.EQUIP:
                    return ClientEquipment.Instance.GetEquipCtrl(dropId).name;
                case DropType.ITEM:
                    return ClientItemData.Instance.GetClientItemCtrl(dropId).name;
            }
            return null;
        }
    }
}
