/*
 * Fills one equipment list entry from GameEquipment.Instance.dic, so equipmentId must be set
 * before Init. It shows name, level, quality colours, icon, a star bar, whether the item is worn
 * and by which team card, and the single stat that matches the item's type. Init hides the tag,
 * and AddTag and RemoveTag toggle it. Clear drops the widget references.
 */
using UnityEngine;

public class GameUI_Ctrl_Equipment : MonoBehaviour{
	
	public UILabel name;
	public UILabel level;
	public UILabel state;
	public UILabel stateValue;
	public UILabel valName;
	public UILabel valValue;
    public UILabel quVal;

	public UISprite tag;
	public UISprite qualityBG;
    public UISprite star;
    public UITexture icon;
	public int index;//当前对象的下标
	public int baseIndex=0;
	public string equipmentId;
	public void Init(){

		GameEquipmentCtrl equipment=GameEquipment.Instance.dic[equipmentId];
		name.text=equipment.name;
		level.text=equipment.level.ToString();
		qualityBG.spriteName="QualityBG_"+((int)equipment.quality).ToString();
        quVal.text = GameTools.GetQualityFont(equipment.quality);
        name.color = GameTools.GetSkillColor(equipment.quality);
        icon.mainTexture=HxSingleton<HxIO>.Ins.LoadEquip(equipment.icon);
        // The star bar is 60 units wide per quality step, capped at six: quality 4 gives 240 and
        // quality 8 gives 360.
        int q=(int)equipment.quality;
        if(q>=6)
        {
            q = 6;
        }
        
        star.gameObject.transform.localScale = new Vector3(60*q, 60, 1);
        // A teamIndex of -1 means the item is not worn. Any other value indexes GameTeam's teams
        // to read the wearing card's name.
        if(equipment.teamIndex!=-1)
        {
            GameCardCtrl teamCard = GameTeam.Instance.teams[equipment.teamIndex].card;
            state.enabled = true;
            stateValue.enabled = true;
            stateValue.text = teamCard.data.name;
            state.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_35);
        }
        else
        {
            state.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_34);
            stateValue.enabled = false;
        }
        // Only one stat is shown, chosen by the equipment type. A type not listed here leaves both
        // stat labels with their earlier text.
        switch (equipment.type)
        {
            case EquipmentType.Attack:
                valValue.text = equipment.Attack.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4) + ":";
                break;
            case EquipmentType.HP:
                valValue.text = equipment.Hp.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5) + ":";
                break;
            case EquipmentType.MDef:
                valValue.text = equipment.MDef.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14) + ":";
                break;
            case EquipmentType.PDef:
                valValue.text = equipment.PDef.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13) + ":";
                break;
            case EquipmentType.Pt:
                valValue.text = equipment.Pt.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12) + ":";
                break;
        }
        // The value is appended to the stat name, giving text like "name: 120", and the separate
        // value label is hidden.
        valName.text = valName.text +" "+valValue.text;
        valValue.gameObject.SetActive(false);
        RemoveTag();
	}
	public void AddTag(){
		tag.enabled=true;
	}
	public void RemoveTag(){
		tag.enabled=false;
	}
    public void Clear()
    {
        name = null;
        level = null;
        state = null;
        stateValue = null;
        
        valName = null;
        valValue = null;

        tag = null;
        qualityBG = null;

        star = null;
        icon = null;
    }
}
