/*
 * Shows one selectable chip row for the refine picker, reading the definition from
 * ClientEquipment.dic and the owned count from GameEquipment.chipDic by equipmentId. Init redraws
 * the row and always clears the selection mark. The refine manager therefore calls its CheckState
 * after Init, which puts the mark back from the shared choice list. AddTag and RemoveTag only
 * switch that mark's sprite on or off.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentChipItemRefine : MonoBehaviour
{

	public UILabel name;
	public UILabel quValue;
	public UISprite nature;
	public UILabel count;
	public UITexture icon;
	public int index;
	public int baseIndex;
	public string equipmentId;
	
	
	
	public UISprite qualityBG;
	public UISprite star;
    public UISprite selected;

	public void Init()
	{
		ClientEquipmentCtrl e = ClientEquipment.Instance.dic[equipmentId];
		
		name.text = e.name;
		nature.spriteName = e.nature.ToString();
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(e.icon);

        qualityBG.spriteName = "Quality_" + e.quality.ToString();
        
        // This uses the same star rule as the chip list: 60 units per quality step, capped at 6.
        // Quality 7 therefore gives 360.
        int th = e.quality;
        if (th >= 6)
            th = 6;
        star.gameObject.transform.localScale = new Vector3(60 * th, 60, 1);
        switch((QuType)e.quality){
            case QuType.BAI:
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23);
                break;
            case QuType.LV:
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24);
                break;
            case QuType.LAN:
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25);
                break;
            case QuType.ZI:
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26);
                break;
            case QuType.CHENG:
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
                break;
            case QuType.HEI:
                // The NGUI colour tags draw this text in grey and then restore the previous
                // colour.
                quValue.text = "[888888]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27) + "[-]";
                break;
        }
        // Only the owned count is shown here, with no required total.
        count.text =GameEquipment.Instance.chipDic[equipmentId].Count;
        selected.enabled = false;
	}

	public void Clear()
	{
		name = null;
		quValue = null;
		nature = null;
		count = null;
		icon = null;
        qualityBG = null;
        star = null;
	}

    public void AddTag() {
        selected.enabled = true;
    }
    public void RemoveTag() {
        selected.enabled = false;
    }

	void EquipmentAsembly()
	{
        GameUI_GameEquipment.Ins.EquipmentAsembly(equipmentId);
	}
}
