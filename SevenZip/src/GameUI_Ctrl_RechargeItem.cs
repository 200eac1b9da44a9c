/*
 * Shows one reward entry, with its icon, name and count, for the type and id set before Init runs.
 * Init looks the entry up in the table for its type. GOLD uses a language string and a fixed icon.
 * Types with no case keep their current icon and name but still get the count. The count always
 * shows itemCount as written.
 */
using UnityEngine;

public class GameUI_Ctrl_RechargeItem : MonoBehaviour
{
    public DropType type;
    public string id;
    public int itemCount = 0;

    public UITexture icon;

    public UILabel count;

    /// <summary>
    /// This field hides the inherited Object.name, so name in this class refers to the label, not
    /// the object's name.
    /// </summary>
    public UILabel name;

    public void Init()
    {

        switch (type)
        {
            case DropType.CARD:
                string cardIcon = ClientCardData.Instance.GetClientCardCtrl(id).icon;
                name.text = ClientCardData.Instance.GetClientCardCtrl(id).name;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(cardIcon);
                break;
            case DropType.EQUIP:
                string equipIcon = ClientEquipment.Instance.GetEquipCtrl(id).icon;

                name.text = ClientEquipment.Instance.GetEquipCtrl(id).name;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipIcon);
                break;
            case DropType.SKILL:
                string skillIcon = ClientSkillData.Instance.GetClientSkillCtrl(id).icon;
                name.text = ClientSkillData.Instance.GetClientSkillCtrl(id).name;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skillIcon);
                break;
            case DropType.GOLD:
                name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
            case DropType.ITEM:
                string itemIcon = ClientItemData.Instance.GetClientItemCtrl(id).icon;
                name.text = ClientItemData.Instance.GetClientItemCtrl(id).name;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemIcon);
                break;
        }

        count.text = itemCount.ToString();
    }
}
