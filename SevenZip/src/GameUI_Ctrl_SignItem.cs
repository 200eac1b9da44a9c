/*
 * Shows one reward from a drop entry. drop.type is parsed as an integer and cast to DropType, and
 * each case looks up the id in the matching client table to set icon, count, name and, for graded
 * rewards, a quality colour. A null drop deactivates the whole object, and a type with no case
 * leaves the widgets as they were. The background object is shown for cards, gold, gems and items,
 * and hidden for equipment, skills and stones.
 */
using UnityEngine;

public class GameUI_Ctrl_SignItem : MonoBehaviour
{
    public GameObject itemBG;
    public UITexture itemIcon;
    public UILabel itemCount;
    public UILabel itemName;
    public ClientDropCtrl drop;
    

    public void Init()
    {
        if (drop != null)
        {
            // The same id is used in every case; which table it keys depends on the type: card,
            // equipment, skill, stone or item.
            string id = drop.id;
            // drop.type is text, so int.Parse needs a numeric string, and the number must match a
            // DropType value to reach a case.
            switch ((DropType)int.Parse(drop.type))
            {
                case DropType.CARD:
                    
                    itemBG.SetActive(true);
                    ClientCardCtrl card2Ctrl = ClientCardData.Instance.GetClientCardCtrl(id);
                    // Card frames are chosen by quality; quality 3 gives the sprite "Quailty_3".
                    itemBG.GetComponent<UISprite>().spriteName = "Quailty_" + card2Ctrl.quality;
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card2Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = card2Ctrl.name;
                    itemName.color = GameTools.GetSkillColor((QuType)card2Ctrl.quality);
                    
                    break;
                // Card chips reuse the card's frame and icon and append a localized suffix to the
                // card name.
                case DropType.CardChip:
                    itemBG.SetActive(true);
                    ClientCardCtrl card3Ctrl = ClientCardData.Instance.GetClientCardCtrl(id);
                    itemBG.GetComponent<UISprite>().spriteName = "Quailty_" + card3Ctrl.quality;
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card3Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = card3Ctrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53);
                    itemName.color = GameTools.GetSkillColor((QuType)card3Ctrl.quality);
                    
                    break;
                case DropType.EQUIP:
                    itemBG.SetActive(false);
                    ClientEquipmentCtrl equip2Ctrl = ClientEquipment.Instance.GetEquipCtrl(id);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip2Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = equip2Ctrl.name;
                    itemName.color = GameTools.GetSkillColor((QuType)equip2Ctrl.quality);
                    
                    break;
                // Equipment chips reuse the equipment icon and append a localized suffix to the
                // equipment name.
                case DropType.EquipmentChip:
                    itemBG.SetActive(false);
                    ClientEquipmentCtrl equip3Ctrl = ClientEquipment.Instance.GetEquipCtrl(id);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip3Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = equip3Ctrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
                    itemName.color = GameTools.GetSkillColor((QuType)equip3Ctrl.quality);
                    
                    break;
                case DropType.SKILL:
                    itemBG.SetActive(false);
                    ClientSkillCtrl skill2Ctrl = ClientSkillData.Instance.GetClientSkillCtrl(id);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill2Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = skill2Ctrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
                    itemName.color = GameTools.GetSkillColor((QuType)skill2Ctrl.quality);
                    
                    break;
                // Skill chips append a fixed English suffix rather than a localized string.
                case DropType.SkillChip:
                    itemBG.SetActive(false);
                    ClientSkillCtrl skill3Ctrl = ClientSkillData.Instance.GetClientSkillCtrl(id);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill3Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = skill3Ctrl.name + "Incompleted Chapter";
                    itemName.color = GameTools.GetSkillColor((QuType)skill3Ctrl.quality);
                    
                    break;
                case DropType.STONE:
                    itemBG.SetActive(false);
                    // Stones are always looked up at level 1, whatever the drop describes.
                    ClientStoneAttributeCtrl stone3Ctrl = ClientStoneData.Instance.GetStoneCtrl(id, 1);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(stone3Ctrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = stone3Ctrl.name;
                    itemName.color = GameTools.GetSkillColor((QuType)stone3Ctrl.quality);
                    
                    break;
                // Gold has no table entry. It uses a fixed frame sprite, a texture loaded by name
                // and a localized label, and the name keeps whatever colour it already had.
                case DropType.GOLD:
                    itemBG.SetActive(true);
                    itemBG.GetComponent<UISprite>().spriteName = "Ctrl_All_Choose";
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    itemCount.text = drop.count.ToString();
                    itemName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                    
                    break;
                case DropType.GEM:
                    itemBG.SetActive(true);
                    itemBG.GetComponent<UISprite>().spriteName = "Ctrl_All_Choose";
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    itemCount.text = drop.count.ToString();
                    itemName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                    
                    break;
                // Items share the currency frame, but their icon and name come from the item
                // table; the name colour is not set.
                case DropType.ITEM:
                    itemBG.SetActive(true);
                    itemBG.GetComponent<UISprite>().spriteName = "Ctrl_All_Choose";
                    ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(id);
                    itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);
                    itemCount.text = drop.count.ToString();
                    itemName.text = itemCtrl.name;
                    
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Init never calls SetActive(true), so reusing this object for a real drop after a
            // null one needs the caller to reactivate it.
            gameObject.SetActive(false);
        }


    }
}
