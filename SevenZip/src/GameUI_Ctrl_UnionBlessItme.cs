/*
 * Fills one prize cell of the guild prayer wheel from a GuildBlessDrop. The drop type decides
 * which data table gives the icon, whether a quality frame is shown and at what scale, and what
 * the tip opens. It also decides whether a one-letter tag marks a fragment. Every handled branch
 * shows the count as X plus the number, so a count of 5 reads X5.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBlessItme : MonoBehaviour
{
    public UITexture mItem_bg;

    public UITexture mItem_icon;

    public UILabel mItem_name;

    public UILabel mItem_num;

    public GameUI_Ctrl_Icon mTip;

    public void Init(GuildBlessDrop dropCtrl)
    {
        InitDrawItems(dropCtrl);
    }

    private void InitDrawItems(GuildBlessDrop dropCtrl)
    {
        // Drop types not listed here leave the cell's widgets exactly as they were.
        switch ((DropType)dropCtrl.dropType)
        {
            case DropType.CARD:
                mTip.Init(dropCtrl.dropId, DropType.CARD);
                ClientCardCtrl card = ClientCardData.Instance.GetClientCardCtrl(dropCtrl.dropId);
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
                // The frame texture name is built from the card quality, so quality 3 loads Q_Lv3;
                // the frame is then scaled to 110.
                mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + card.quality);
                mItem_bg.transform.localScale = new Vector3(110f, 110f, 0f);
                mItem_num.text = "X" + dropCtrl.count;
                mItem_name.text = string.Empty;
                break;
            case DropType.CardChip:
                // Card fragments open the same card tip as a whole card, keyed by the same card
                // id.
                mTip.Init(dropCtrl.dropId, DropType.CARD);
                ClientCardCtrl card2 = ClientCardData.Instance.GetClientCardCtrl(dropCtrl.dropId);
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card2.icon);
                mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + card2.quality);
                mItem_bg.transform.localScale = new Vector3(110f, 110f, 0f);
                mItem_num.text = "X" + dropCtrl.count;
                // Only the first character of the LANG_53 text is shown, as a tag that sets
                // fragments apart from whole cards.
                mItem_name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53).Substring(0,1);
                break;
            case DropType.EQUIP:
                mTip.Init(dropCtrl.dropId, DropType.EQUIP);
                ClientEquipmentCtrl equip = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.dropId);
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip.icon);
                // Equipment cells hide the background object instead of setting a frame, and
                // nothing in this class turns it back on for later Init calls on the same cell.
                mItem_bg.gameObject.SetActive(false);
                mItem_num.text = "X" + dropCtrl.count;
                mItem_name.text = string.Empty;
                break;
            case DropType.EquipmentChip:
                mTip.Init(dropCtrl.dropId, DropType.EQUIP);
                ClientEquipmentCtrl equip2 = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.dropId);
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip2.icon);
                mItem_bg.gameObject.SetActive(false);
                mItem_num.text = "X" + dropCtrl.count;
                // Same one-letter tag as card fragments, taken from LANG_50 instead.
                mItem_name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50).Substring(0, 1);
                break;
            case DropType.GEM:
                // Gems and gold get no tip: the tip collider is switched off and fixed icon names
                // are loaded.
                mTip.CloseCollider();
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                mItem_bg.transform.localScale = new Vector3(110f, 110f, 0f);
                mItem_num.text = "X" + dropCtrl.count;
                mItem_name.text = string.Empty;
                break;
            case DropType.GOLD:
                mTip.CloseCollider();
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                mItem_bg.transform.localScale = new Vector3(110f, 110f, 0f);
                mItem_num.text = "X" + dropCtrl.count;
                mItem_name.text = string.Empty;
                break;
            case DropType.ITEM:
                mTip.Init(dropCtrl.dropId, DropType.ITEM);
                ClientItemCtrl item = ClientItemData.Instance.GetClientItemCtrl(dropCtrl.dropId);
                mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(item.icon);
                mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                // Items use a 90 frame, smaller than the 110 used for cards, gems and gold.
                mItem_bg.transform.localScale = new Vector3(90f, 90f, 0f);
                mItem_num.text = "X" + dropCtrl.count;
                mItem_name.text = string.Empty;
                break;
        }
    }

    public void Clear()
    {
        // Only the references are dropped; no widget object is destroyed here.
        mItem_bg = null;
        mItem_icon = null;
        mItem_name = null;
        mItem_num = null;
        mTip = null;
    }
}
