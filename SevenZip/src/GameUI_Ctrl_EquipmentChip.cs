/*
 * Fills one row of the equipment-chip list from the chip's definition in ClientEquipment.dic and
 * the owned chip entry in GameEquipment.chipDic, both looked up by equipmentId. The list manager
 * sets equipmentId and then calls Init each time the row is shown or reused for another entry, so
 * Init rewrites every widget it touches. Clear drops the widget references, and Init cannot run
 * after it.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentChip : MonoBehaviour {

	public UILabel name;
	public UILabel quValue;
	public UISprite nature;
	public UILabel count;
	public UITexture icon;
	public int index;
	public int baseIndex;
	public string equipmentId;
	public GameObject btn;
	public UISprite qualityBG;
	public UISprite star;



	public void Init(){
		ClientEquipmentCtrl e = ClientEquipment.Instance.dic[equipmentId];
		
		name.text = e.name;
		nature.spriteName = e.nature.ToString ();
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(e.icon);

        
        qualityBG.spriteName = "Quality_" + e.quality.ToString();

        // The star strip is 60 units wide per quality step, capped at six steps. Quality 4 gives
        // 240; quality 9 is capped to 6 and gives 360.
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
                quValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
                break;
        }
        // The label shows owned over required, for example 3/10.
        count.text = "" + GameEquipment.Instance.chipDic[equipmentId].Count + "/" + e.ChipNum;

        // The assemble button appears only once the owned count reaches chipNum, for example at
        // 10/10.
        if (GameEquipment.Instance.chipDic[equipmentId].count >= e.chipNum)
        {
            btn.SetActive(true);
        }
        else {
            btn.SetActive(false);
        }
	}


	public void Clear(){
		name = null;
		quValue = null;
		nature = null;
		count = null;
		icon = null;
        qualityBG = null;
        star = null;
        btn = null;
	}

	/// <summary>
	/// Passes this row's id to GameUI_GameEquipment.Ins to do the assembly.
	/// </summary>
	void EquipmentAsembly(){
        GameUI_GameEquipment.Ins.EquipmentAsembly(equipmentId);
	}
}
