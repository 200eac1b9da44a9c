/*
 * Shows one skill from the static skill field, which Init reads during Awake, so it must be set
 * before the panel is created. The static ins lets the pet panel attach to
 * closeSkillDetailCallBack and openResetSkillCallBack. InitTipAndBtn shows the slot tip and the
 * reset button only when showChange is set, and ClickReset checks player level and card stage
 * before opening the reset panel.
 */
using UnityEngine;

public class GameUI_Detail_Skill : GameUI {
	public static GameSkillCtrl skill;
	public static bool showChange;

	public UITexture skillIcon;
	public UILabel skillName;
	public UILabel skillQuality;
	public UILabel desc;
	public UILabel level;
	public UISprite nature;
	public UISprite quSprite;
	public UISprite star;

	public UILabel tip;
	public GameObject resetBtn;

	#region  CALL BACK
	public delegate void CloseSkillDetailCallBack();
	public event CloseSkillDetailCallBack closeSkillDetailCallBack;

	public delegate void OpenResetSkillCallBack();
	public event OpenResetSkillCallBack openResetSkillCallBack;
	#endregion

	public static GameUI_Detail_Skill ins;
	public UILabel lockInfo;

	void Clear(){
		skillIcon = null;
		skillName = null;
		skillQuality = null;
		desc = null;
		level = null;
		nature = null;
		quSprite = null;
		star = null;

		for(int i = 0;i < HxSingleton<HxIO>.Ins.ICON.Count; i++){
			HxSingleton<HxIO>.Ins.ICON[i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear();
	}

	void Awake(){
		ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}

	/// <summary>
	/// The quality value picks the sprite and the star width: quality 3 gives the sprite "Q_3" and
	/// an x scale of 180, with no cap unlike the equipment panel.
	/// </summary>
	public override void Init(){
		skillIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill (skill.icon);
		skillName.text = skill.name;
		skillQuality.text = GameTools.GetQualityFont(skill.quality);
		skillName.color = GameTools.GetSkillColor(skill.quality);
		desc.text = skill.desc;
		level.text = skill.level.ToString();
		quSprite.spriteName = "Q_"+(int)skill.quality;
		nature.spriteName = ((int)skill.nature).ToString();
		this.star.gameObject.transform.localScale = new Vector3(60*(int)skill.quality,60,1);

		InitTipAndBtn();
		
	}

	public override void CloseUI(GameUIType type = GameUIType.NONE){
		Close();
	}

	/// <summary>
	/// The panel is closed before the close event fires, so listeners see a panel that is already
	/// marked for destruction.
	/// </summary>
	public void ClickClose(){
		CloseUI();
		if(closeSkillDetailCallBack!=null)closeSkillDetailCallBack();
	}

	public void ClickReset(){
		// Reset needs player level 6 or more and a card stage of at least 1; each refusal shows
		// its own message and returns.
		if(GamePlayer.Instance.data.playerLevel<6){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_84));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		if(GameCards.Instance.dic[skill.cardId].stage<1){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_85));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		// cardId and index are set before InstanceUIObj so the reset panel can read them when it
		// starts.
		GameUI_Con_SKillResetMain.Ins.cardId = skill.cardId;
		GameUI_Con_SKillResetMain.Ins.index = skill.index;
		GameUI_Con_SKillResetMain.Ins.InstanceUIObj();
		if(openResetSkillCallBack!=null)openResetSkillCallBack();
		CloseUI();
	}

	void Close(){
		Clear();
		Destroy(gameObject);
	}

	void InitTipAndBtn(){
		if(!showChange){
			tip.enabled = false;
			resetBtn.SetActive(false);
		}else{
			// Index -1 only shows a tip. Indexes 0 and 1 show the reset button when the skill is
			// unlocked. Index 2 never shows the button, whether locked or not. lockInfo is only
			// set for indexes 0 to 2.
			switch(skill.index){
			case -1:
				tip.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10028);
				resetBtn.SetActive(false);
				break;
			case 0:
				tip.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10029);
				if(skill.beLock){
					lockInfo.enabled = true;
					lockInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10030);
					resetBtn.SetActive(false);
				}else{
					lockInfo.enabled = false;
					resetBtn.SetActive(true);
				}
				break;
			case 1:
				tip.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10031);
				if(skill.beLock){
					lockInfo.enabled = true;
					lockInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10032);
					resetBtn.SetActive(false);
				}else{
					lockInfo.enabled = false;
					resetBtn.SetActive(true);
				}
				break;
			case 2:
				tip.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10033);
				if(skill.beLock){
					lockInfo.enabled = true;
					lockInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10034);
					resetBtn.SetActive(false);
				}else{
					lockInfo.enabled = false;
					resetBtn.SetActive(false);
				}
				break;
			default:
				tip.enabled = false;
				resetBtn.SetActive(false);
				break;
			}
		}
	}
}
