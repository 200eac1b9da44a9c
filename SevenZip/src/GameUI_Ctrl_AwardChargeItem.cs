/*
 * Renders one reward slot. The parent row sets type, id and count and then calls Init, which turns
 * them into an icon, a name and a count label. Hide blanks the slot when the row has fewer drops
 * than slots.
 */
using UnityEngine;

public class GameUI_Ctrl_AwardChargeItem : MonoBehaviour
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
        // Re-enables the widgets because the same slot may have been hidden by Hide on an earlier
        // refresh of the row.
        bg.enabled = true;
        icon.enabled = true;
        name.enabled = true;
        itemCount.enabled = true;

        // Each case loads the icon through HxIO and sets the name from the matching client data.
        // GOLD ignores id and uses a fixed texture and a language string.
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
                    // Chip entries reuse the card or equipment record and append a suffix in red,
                    // using NGUI colour tags where [ff0000] starts the colour and [-] ends it.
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
            // A type not listed here leaves the icon and name from the slot's previous use.
            default:
                break;
        }
        // Written for every type; count 5 gives X5.
        this.itemCount.text = "X" + count.ToString();
    }

    public void Hide()
    {
        // Only the widgets are disabled; type, id and count keep their values until the next Init.
        bg.enabled = false;
        icon.enabled = false;
        name.enabled = false;
        itemCount.enabled = false;
    }

}
