/*
 * Shows a pet's details by handing the static petId to the detail manager and the skill manager.
 * Each button either opens another panel for the same pet and raises the matching event, or shows
 * a confirm message when a check fails. Closing empties the shared PrefabPet list, hides the panel
 * at once and destroys it 0.1 seconds later. Skill clicks open the skill detail panel and listen
 * to its events until it closes or opens a skill reset.
 */
using UnityEngine;

public class GameUI_Detail_Pet : GameUI {
	public static GameUI_Detail_Pet Ins;

	public GameUI_Ctrl_XiangXiManager xiangXiCtrlManager;

	public static string petId;
	/// <summary>
	/// wasTeam chooses which companion panel ClickCompanion opens.
	/// </summary>
	public static bool showChange;
	public static bool wasTeam;

	public GameObject changeBtn;
	public GameObject tips;

	public GameUI_Ctrl_TeamSkillManager skillManager;
	#region CALLBACK
	public delegate void ClosePetDetailCallBack();
	public event ClosePetDetailCallBack closePetDetailCallBack;

	public delegate void OpenUpgradeCallBack();
	public event OpenUpgradeCallBack openUpgradeCallBack;

	public delegate void OpenAdvanceCallBack();
	public event OpenAdvanceCallBack openAdvanceCallBack;
	
	public delegate void OpenPotentialCallBack();
	public event OpenPotentialCallBack openPotentialCallBack;

	public delegate void OpenEvolutionCallBack();
	public event OpenEvolutionCallBack openEvolutionCallBack;

	public delegate void OpenCompanionCallBack();
	public event OpenCompanionCallBack openCompanionCallBack;
	#endregion

	void Clear(){
		xiangXiCtrlManager.Clear();
		// PrefabPet is a shared list on the HxIO singleton, so clearing it drops prefabs held for
		// any panel that uses it.
		for(int i = 0;i < HxSingleton<HxIO>.Ins.PrefabPet.Count; i++){
			HxSingleton<HxIO>.Ins.PrefabPet[i] = null;
		}
		HxSingleton<HxIO>.Ins.PrefabPet.Clear();
	}

	void Awake(){
		Ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}

	public override void Init(){
		xiangXiCtrlManager.petId = petId;
		xiangXiCtrlManager.Init();
		skillManager.cardId = petId;
		skillManager.Init();
	}

	public override void HideUI()
	{
		this.gameObject.SetActive(false);
	}

	public override void AppearUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public override void CloseUI(GameUIType type = GameUIType.NONE){
		Close();
	}

	public void ClickClose()
	{
		// Here the close event fires before closing, while the other Click methods raise their
		// event after opening the target panel.
		if(closePetDetailCallBack!=null)closePetDetailCallBack();
		CloseUI();
	}

	public void ClickUpgrade(){

		GameUI_Con_Upgrade_Pet.petId = petId;
		GameUI_Con_Upgrade_Pet.Ins.InstanceUIObj();
		if(openUpgradeCallBack!=null)openUpgradeCallBack();
		Close();
	}

	public void ClickAdvance(){
		GameUI_Con_Pet_Stage.Ins.petId = petId;
		GameUI_Con_Pet_Stage.Ins.InstanceUIObj();
		if(openAdvanceCallBack!=null)openAdvanceCallBack();
		Close();
	}

	public void ClickPotential(){
		GameUI_Con_Pet_Potential.cardId = petId;
		GameUI_Con_Pet_Potential.Ins.InstanceUIObj();
		if(openPotentialCallBack!=null)openPotentialCallBack();
		Close();
	}

	public void ClickEvolution(){
		// Three checks run in order: the card must allow evolution, must not be in the training
		// list and must not be a companion. The first check that fails shows its message and
		// stops.
		if(!GameCards.Instance.dic[petId].CanEvolution){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_155));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		if(GameEducate.Instance.trainingPetsList.Contains(petId)){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_124));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		if(GameCards.Instance.WasCompanion(petId)){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Is already a partner, can't evolve!");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		GameUI_Con_Pet_Evolution.Ins.petId = petId;
		GameUI_Con_Pet_Evolution.Ins.InstanceUIObj();
		if(openEvolutionCallBack!=null)openEvolutionCallBack();
		Close();
	}

	public void ClickCompanion(){

		// petInsId is set before the partner check, so it changes even when the check then
		// refuses.
		GameUI_Con_Bag_PetCompanion.petInsId = petId;

		if(!ClientCardData.Instance.WasHavePartner(GameCards.Instance.dic[petId].cardId)){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "The pet don't have partner!");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		if(wasTeam){
			GameUI_Con_Companion.Ins.InstanceUIObj();
		}else{
			GameUI_Con_Bag_PetCompanion.Ins.InstanceUIObj();
		}

		if(openCompanionCallBack!=null)openCompanionCallBack();

		Close();
	}

	public void Close(){
		Clear();
		this.gameObject.SetActive(false);
		// Invoke finds the method by its string name, so renaming InvokeClose would stop the
		// delayed Destroy without any compile error.
		Invoke("InvokeClose",0.1f);
	}
	void InvokeClose(){
		Destroy(gameObject);
	}

	public void ShowTips()
	{
		tips.SetActive(true);
		TweenScale ts = tips.GetComponent<TweenScale>();
		ts.enabled = true;
		// Reset before Play restarts the scale tween from its start on every call.
		ts.Reset();
		ts.Play(true);
	}

	public void HideTips()
	{
		tips.SetActive(false);
	}

	public void ClickSkill(GameObject obj){
		GameUI_Ctrl_TeamSkill skill_ctrl =  obj.GetComponent<GameUI_Ctrl_TeamSkill>();
		// Index -1 selects the card's main skill; any other index is looked up in the card's
		// skills list.
		if(skill_ctrl.index == -1){
			//主动技能
			GameUI_Con_Detail_Skill.skill = GameCards.Instance.dic[petId].skill;
			GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
			// This relies on GameUI_Detail_Skill.ins already pointing to the panel just created,
			// which its Awake sets.
			GameUI_Detail_Skill.ins.closeSkillDetailCallBack +=CloseSkillDetailCallBack;
			GameUI_Detail_Skill.ins.openResetSkillCallBack +=OpenResetSkillCallBack;
			return;
		}else{
			GameUI_Con_Detail_Skill.skill = GameCards.Instance.dic[petId].skills[skill_ctrl.index];
			GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
			GameUI_Detail_Skill.ins.closeSkillDetailCallBack +=CloseSkillDetailCallBack;
			GameUI_Detail_Skill.ins.openResetSkillCallBack +=OpenResetSkillCallBack;
		}
		return;
	}

	void CloseSkillDetailCallBack(){
		// Both handlers are removed together, so each opening of the skill panel adds one pair and
		// removes that same pair.
		GameUI_Detail_Skill.ins.closeSkillDetailCallBack -=CloseSkillDetailCallBack;
		GameUI_Detail_Skill.ins.openResetSkillCallBack -=OpenResetSkillCallBack;
	}

	void OpenResetSkillCallBack(){
		// All UI is closed before the reset panel opens; the handlers are then removed from the
		// skill panel.
		GameUI_MainManager.CloseAllUI();
		GameUI_Detail_Skill.ins.closeSkillDetailCallBack -=CloseSkillDetailCallBack;
		GameUI_Detail_Skill.ins.openResetSkillCallBack -=OpenResetSkillCallBack;

		GameUI_Con_SKillResetMain.Ins.cardId = petId;
		GameUI_Con_SKillResetMain.Ins.InstanceUIObj();
	}
}
