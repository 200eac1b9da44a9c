/*
 * Shows one equipment item's details from the static equipment field, which must be set before the
 * panel is created because Awake calls Init straight away. Init fills the labels and icon, sets
 * the star strip width and turns buttons and inlay slots on or off from quality, plusType and the
 * static show flags. Each Click method either shows a confirm message or passes the item id to
 * another panel and raises the matching event. Close raises the close event, empties the shared
 * ICON list and destroys the panel.
 */
using UnityEngine;

public class GameUI_Detail_Equipment : GameUI {

	public static GameUI_Detail_Equipment Ins;

	public UILabel equipmentName;
	public UITexture equipmentIcon;
	public UILabel valName;
	public UILabel valValue;
	public UILabel level;
	public UILabel quality;
	public UILabel desc;

	public UISprite star;

	public UILabel addValue;

	public static GameEquipmentCtrl equipment;
	public static bool showChange;
	public static bool showUpgrade;
	public GameObject changeBtn;
	public GameObject upgradeBtn;
	public GameObject addValueObj;

	public GameObject btnIdentify;
	public GameObject btnRefine;

	public GameObject preciousBtn;
	public GameUI_Ctrl_PreciousStone_InlayItem[] mInlayItem;

	/// <summary>
	/// Init only ever sets this to true, for ZI, CHENG and HEI quality, and it then decides whether
	/// the inlay button and slots are usable.
	/// </summary>
	public bool canInlay = false;

	#region CALLBACK
	public delegate void EquipRefineOverCallBack();
	public event EquipRefineOverCallBack equipRefineOverCallBack;

	public delegate void DetailToRefineCallBack(string id);
	public event DetailToRefineCallBack detailToRefineCallBack;

	public delegate void EquipIdentifyOverCallBack();
	public event EquipIdentifyOverCallBack equipIdentifyOverCallBack;

	public delegate void DetailToIdentifyCallBack(string id);
	public event DetailToIdentifyCallBack detailToIdentifyCallBack;

	public delegate void DetailToEquipChooseCallBack(string id);
	public event DetailToEquipChooseCallBack detailToEquipChooseCallBack;

	public delegate void CloseEquipDetailCallBack();
	public event CloseEquipDetailCallBack closeEquipDetailCallBack;

	public delegate void EquipUpgradeOverCallBack();
	public event EquipUpgradeOverCallBack equipUpgradeOverCallBack;

	public delegate void DetailToEquipUpgradeCallBack();
	public event DetailToEquipUpgradeCallBack detailToEquipUpgradeCallBack;
	#endregion
		
	void Clear(){
		equipmentName = null;
		equipmentIcon = null;
		valName = null;
		valValue = null;
		level = null;
		quality = null;
		desc = null;
		star = null;

		preciousBtn = null;

		changeBtn = null;

		// ICON is a shared list on the HxIO singleton, so emptying it here also affects any other
		// panel whose icons are held in the same list.
		for(int i = 0;i < HxSingleton<HxIO>.Ins.ICON.Count; i++){
			HxSingleton<HxIO>.Ins.ICON[i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear();
	}

	void Awake(){
		Ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}

	public override void Init(){
		equipmentName.text = equipment.name;
		equipmentName.color = GameTools.GetSkillColor(equipment.quality);
		// The strip is 60 units per quality step, capped at six steps: a quality value of 8 is cut
		// to 6, giving an x scale of 360.
		int star_width = (int)equipment.quality;
		if(star_width > 6){
			star_width = 6;
		}
		this.star.gameObject.transform.localScale = new Vector3(60*star_width,60,1);

		equipmentIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipment.icon);

		level.text = equipment.level.ToString();
		desc.text = equipment.desc;

		// CHENG and HEI share one label and both enable inlay; BAI and LV leave canInlay
		// unchanged.
		switch(equipment.quality){
		case QuType.BAI:
			quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23);
			break;
		case QuType.LV:
			quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24);
			break;
		case QuType.LAN:
			quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25);
			break;
		case QuType.ZI:
			quality.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26);
			canInlay = true;
			break;
		case QuType.CHENG:
		case QuType.HEI:
			quality.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
			canInlay = true;
			break;
		}

		// There is no default case, so an unlisted type leaves valName and valValue with whatever
		// they held before.
		switch(equipment.type){
		case EquipmentType.Attack:
			valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4);
			valValue.text = equipment.Attack.ToString();
			break;
		case EquipmentType.HP:
			valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5);
			valValue.text = equipment.Hp.ToString();
			break;
		case EquipmentType.Pt:
			valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12);
			valValue.text = equipment.Pt.ToString();
			break;
		case EquipmentType.MDef:
			valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
			valValue.text = equipment.MDef.ToString();
			break;
		case EquipmentType.PDef:
			valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
			valValue.text = equipment.PDef.ToString();
			break;
		}
		if(showChange){
			changeBtn.SetActive(true);
		}else{
			changeBtn.SetActive(false);
		}

		if(showUpgrade){
			upgradeBtn.SetActive(true);
		}else{
			upgradeBtn.SetActive(false);
		}

		// With plusType 0, BAI and LV items hide the bonus row and the identify and refine
		// buttons; every other quality shows them with the LANG_377 text. With a nonzero plusType
		// the object states are left as they are and only the text is set.
		if(equipment.plusType == 0){
			switch(equipment.quality){
			case QuType.BAI:
			case QuType.LV:
				addValueObj.SetActive(false);
				btnIdentify.SetActive(false);
				btnRefine.SetActive(false);
				break;
			default:
				addValueObj.SetActive(true);
				btnIdentify.SetActive(true);
				btnRefine.SetActive(true);
				addValue.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_377);
				break;
			}
		}else{
			// The text is built as level, bonus name and value: plusLevel 3, an attack bonus and
			// plusValue 50 give "LV.3 ", the attack label, and " 50".
			addValue.text = "LV."+equipment.plusLevel+" "+GetTypeDetail(equipment.plusType)+" "+equipment.plusValue;
		}

		if(canInlay)
		{
			this.preciousBtn.SetActive(true);
			// Slots are filled by index, so when crystals is present it needs at least as many
			// entries as mInlayItem has slots.
			if(equipment.crystals==null)
				for(int i=0;i<this.mInlayItem.Length;++i)
					this.mInlayItem[i].NotOpen(false);
			else
				for(int i=0; i<this.mInlayItem.Length;++i)
					this.mInlayItem[i].Init(equipment.crystals[i],false);
		}
		else
		{
			this.preciousBtn.SetActive(false);
			for(int i=0; i<this.mInlayItem.Length;++i)
				this.mInlayItem[i].CannotInlay();
		}
	}

	/// <summary>
	/// Maps a numeric bonus type to its localized stat name; any value outside the nine listed
	/// cases gives an empty string.
	/// </summary>
	public static string GetTypeDetail(int type){

		string str = string.Empty;
		switch((EquipmentAddType)type){
		case EquipmentAddType.attack:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4);
			break;
		case EquipmentAddType.hp:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5);
			break;
		case EquipmentAddType.critical:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_15);
			break;
		case EquipmentAddType.tenacity:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_16);
			break;
		case EquipmentAddType.block:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_19);
			break;
		case EquipmentAddType.wreck:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20);
			break;
		case EquipmentAddType.pt:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12);
			break;
		case EquipmentAddType.pd:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
			break;
		case EquipmentAddType.md:
			str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
			break;
		default:
			str = string.Empty;
			break;
		}
		return str;
	}

	public override void CloseUI(GameUIType type = GameUIType.NONE){
		Close();
	}

	/// <summary>
	/// The close event is raised before Clear and Destroy, so its listeners run while this panel's
	/// fields are still set.
	/// </summary>
	public void Close(){
		if(closeEquipDetailCallBack!=null)
		{
			closeEquipDetailCallBack();
		}

		Clear();

		Destroy(gameObject);
	}
	/// <summary>
	/// Refining is gated twice: first by the open level of Game_Equip_Change, then by plusLevel
	/// being above zero. The static equipmentId is assigned before InstanceUIObj, so the new panel
	/// can read it as it starts.
	/// </summary>
	public void ClickRefine(){
		GameUIType type = GameUIType.Game_Equip_Change;
		int openLevel = ClientLevelUpData.Instance.GetOpenLevel(type);
		if(GamePlayer.Instance.data.playerLevel >= openLevel){
			//打开洗练面板
			if(equipment.plusLevel>0){
				GameUI_Con_EquipRefine.equipmentId = equipment.id;
				GameUI_Con_EquipRefine.Ins.InstanceUIObj();
				if(detailToRefineCallBack!=null)
				{
					detailToRefineCallBack(equipment.id);
				}
				CloseUI();
			}else{
				GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER ,"Only identified equipement can be reforged!");
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			}
		}else{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW ,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96)+openLevel);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
	}

	/// <summary>
	/// Removes itself from the refine panel's close event first, so each subscription triggers at
	/// most one forward.
	/// </summary>
	public void RefineOverCallBack(){
		GameUI_GameEquipmentRefine.Ins.closeEquipmentRefineCallBack -= RefineOverCallBack;
		if(equipRefineOverCallBack!=null)
		{
			equipRefineOverCallBack();
		}
	}

	/// <summary>
	/// Uses the same open level as refining, then needs a quality value above 2, so the two lowest
	/// enum values are refused with a message.
	/// </summary>
	public void ClickIdentify(){
		GameUIType type = GameUIType.Game_Equip_Change;
		int openLevel = ClientLevelUpData.Instance.GetOpenLevel(type);
		if(GamePlayer.Instance.data.playerLevel >= openLevel){
			//打开鉴定面板
			if((int)equipment.quality > 2){
				GameUI_Con_EquipIdentify.equipmentId = equipment.id;
				GameUI_Con_EquipIdentify.Ins.InstanceUIObj();
				if(detailToIdentifyCallBack!=null)
				{
					detailToIdentifyCallBack(equipment.id);
				}
				CloseUI();
			}else{
				GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW ,"Only Rare Equipment can be identified");
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			}
		}else{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW ,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96)+openLevel);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
	}

	/// <summary>
	/// Removes itself from the identify panel's close event before forwarding, so it fires once per
	/// subscription.
	/// </summary>
	void IdentifyOverCallBack(){
		GameUI_GameEquipmentIdentify.Ins.closeEquipmentIdentifyCallBack -= IdentifyOverCallBack;
		if(equipIdentifyOverCallBack!=null)
		{
			equipIdentifyOverCallBack();
		}
	}

	/// <summary>
	/// The id is sent to listeners before the panel closes.
	/// </summary>
	public void ClickChange(){
		if(detailToEquipChooseCallBack!=null)
		{
			detailToEquipChooseCallBack(equipment.id);
		}
		CloseUI();
	}

	public void ClickClose(){
		CloseUI();
	}

	/// <summary>
	/// Removes itself from the upgrade panel's close event, then forwards to this panel's own
	/// listeners.
	/// </summary>
	void UpgrateOverCallBack(){
		GameUI_GameEquipmentUpdrate.Ins.closeEquipmentUpgradeCallBack -= UpgrateOverCallBack;
		if(equipUpgradeOverCallBack!=null)
		{
			equipUpgradeOverCallBack();
		}
	}

	/// <summary>
	/// Unlike ClickChange, the panel is closed before its event is raised; Unity defers Destroy to
	/// the end of the frame, so the listeners still run.
	/// </summary>
	public void ClickUpgrade(){
		GameUI_Con_Upgrade_Equipment.equipmentId = equipment.id;
		GameUI_Con_Upgrade_Equipment.Ins.InstanceUIObj();
		CloseUI();

		if(detailToEquipUpgradeCallBack!=null)
		{
			detailToEquipUpgradeCallBack();
		}
	}

	/// <summary>
	/// The panel is only deactivated here, not cleared or destroyed, so it keeps its state behind
	/// the inlay panel.
	/// </summary>
	public void ClickPreciousStone()
	{
		GameUI_Con_PreciousInlay.equipmentId = equipment.id;
		GameUI_Con_PreciousInlay.Ins.InstanceUIObj();
		this.gameObject.SetActive(false);
	}
}
