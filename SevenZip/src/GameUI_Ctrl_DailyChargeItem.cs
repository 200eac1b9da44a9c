/*
 * Renders one reward slot of a daily-charge row. GameUI_Ctrl_DailyCharge sets type, id and count
 * and calls Init to show the icon, name and count, or calls Hide for slots beyond the day's drops.
 */
using UnityEngine;

public class GameUI_Ctrl_DailyChargeItem : MonoBehaviour
{
    public UISprite bg;
    public UITexture icon;
    public UILabel name;
    public UILabel itemCount;
    public DropType type;
    public string id;
    public int count;

    public void Init()
    {
        // The widgets are re-enabled first so that a slot hidden on an earlier refresh becomes
        // visible again.
        bg.enabled = true;
        icon.enabled = true;
        name.enabled = true;
        itemCount.enabled = true;

        // Icon and name come from the record matching the type, and the icons are loaded through
        // HxIO. GOLD uses a fixed texture and a language string and does not read id.
        switch (type)
        {
            case DropType.ITEM:
                {
                    ClientItemCtrl ctrl = ClientItemData.Instance.GetClientItemCtrl(id);
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(ctrl.icon);
                    name.text = ctrl.name;
                    break;
                }
            case DropType.EQUIP:
                {
                    ClientEquipmentCtrl ctrl = ClientEquipment.Instance.GetEquipCtrl(id);
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ctrl.icon);
                    name.text = ctrl.name;
                    break;
                }
            case DropType.CARD:
                {
                    ClientCardCtrl ctrl = ClientCardData.Instance.dic[id];
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
                    name.text = ctrl.name;
                    break;
                }
            case DropType.GOLD:
                {
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                    break;
                }
            case DropType.CardChip:
                {
                    ClientCardCtrl ctrl = ClientCardData.Instance.dic[id];
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
                    // Chip rewards show the card or equipment name plus a red suffix, coloured
                    // with NGUI tags: [ff0000] opens the colour and [-] closes it.
                    name.text = ctrl.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53) + ")[-]";
                    break;
                }
            case DropType.EquipmentChip:
                {
                    ClientEquipmentCtrl ctrl = ClientEquipment.Instance.GetEquipCtrl(id);
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ctrl.icon);
                    name.text = ctrl.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-]";
                    break;
                }
            // For types not handled here the slot keeps its previous icon and name.
            default:
                break;
        }
        // Always written, for example count 3 shows X3.
        this.itemCount.text = "X" + count.ToString();
    }

    public void Hide()
    {
        // Only visibility changes; type, id and count stay as they were until Init runs again.
        bg.enabled = false;
        icon.enabled = false;
        name.enabled = false;
        itemCount.enabled = false;
    }
}
