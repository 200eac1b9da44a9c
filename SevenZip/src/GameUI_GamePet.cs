/*
 * Runs the pet bag screen, which switches between a pet list and a chip list, resolves chosen pets
 * one by one or by quality tags, assembles chips, and opens a pet's detail view. Init subscribes
 * to the GameCards resolve and assembly events and opens the pet tab, and UnitCallBack removes the
 * same handlers. Resolving goes from ClickRemove to a confirm box, then Resolve, then
 * GameCards.ResolveCards; its success event shows the result and rebuilds this screen through
 * OpenAgain. A photo click stores the row and card in nowPet and nowGamePet and hooks the detail
 * view's events; the close event of each sub-screen shows this screen again and resets that row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameUI_GamePet : GameUI {

	/// <summary>
	/// Set in Awake, so it points at the instance that woke most recently.
	/// </summary>
	public static GameUI_GamePet Ins;
	/// <summary>
	/// Pet list; its bagChoose dictionary holds the keys that ClickRemove and Resolve read.
	/// </summary>
	public GameUI_Ctrl_GamePetChoose petCtrlManager;
	public GameUI_Ctrl_GamePetChipChoose petChipCtrlManager;
	/// <summary>
	/// Quality tag panel; ResolveQualityPets reads its tags.
	/// </summary>
	public GameUI_Ctrl_ChooseTagManager chooseTag;


	/// <summary>
	/// Tab labels; TurnToPet and TurnToChip set which one is chosen.
	/// </summary>
	public GameUI_Ctrl_BiaoQian petBiaoQian;
	public GameUI_Ctrl_BiaoQian chipBiaoQian;

	/// <summary>
	/// Resolve buttons; they are shown on the pet tab and hidden on the chip tab.
	/// </summary>
	public GameObject btn_resolve;
	public GameObject btn_resolveByQuality;

	

	/// <summary>
	/// Shows a count and a limit as "count/limit".
	/// </summary>
	public UILabel petCount;

	/// <summary>
	/// Init runs here, so the inspector references must already be assigned. Each new instance
	/// subscribes its own handlers to GameCards.Instance.
	/// </summary>
	private void Awake()
	{
		Ins = this;
		Init ();
	}

	/// <summary>
	/// Drops the screen's references, clears its controllers and empties the shared ICON list on
	/// HxSingleton&lt;HxIO&gt;.Ins; CloseUI calls it.
	/// </summary>
	public void Clear()
	{
		chooseTag.Clear ();
		petBiaoQian.Clear ();
		chipBiaoQian.Clear ();
		btn_resolve = null;
		btn_resolveByQuality = null;
		petCount = null;
		petCtrlManager.Clear ();
		petChipCtrlManager.Clear ();
		// Sets each ICON entry to null before the list itself is cleared.
		for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i ++) 
		{
			HxSingleton<HxIO>.Ins.ICON[i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear ();
	}

	public override void Init ()
	{
		// Subscribes before anything else, so resolve or assembly results that arrive later reach
		// this screen.
		InitCallBack ();

		// Assigned before petCtrlManager.Init runs: the pet bag type and no nature filter.
		petCtrlManager.bagType = PetBagType.PETBAG;
		petCtrlManager.nature = eCardNature.None;
		petCtrlManager.Init ();
		// If the pet list object is already active, TurnToPet returns at once and RefeashUI is not
		// called from here.
		TurnToPet ();

		// Example: 12 keys in GameCards.Instance.dic and nowOpenCount 50 give "12/50".
		petCount.text = GameCards.Instance.dic.Keys.Count.ToString () + "/" + GameCards.Instance.nowOpenCount.ToString ();
	}



	public void MakeOver()
	{
		PlayerUIAnimation ();
	}

	/// <summary>
	/// Each += here is matched by a -= in UnitCallBack. Without that, handlers of a destroyed
	/// screen stay attached to GameCards.Instance.
	/// </summary>
	public override void InitCallBack ()
	{
		GameCards.Instance.gameResolveCardOKCallBack += ResolveOKCallBack;
		GameCards.Instance.gameResolveCardErrorCallBack += ResolveErrorCallBack;

		GameCards.Instance.gameAssemblyCardOKCallBack += AssemblyOKCallBack;
		GameCards.Instance.gameAssemblyCardErrorCallBack += AssemblyErrorCallBack;
	}

	public override void UnitCallBack ()
	{
		GameCards.Instance.gameResolveCardOKCallBack -= ResolveOKCallBack;
		GameCards.Instance.gameResolveCardErrorCallBack -= ResolveErrorCallBack;
		
		GameCards.Instance.gameAssemblyCardOKCallBack -= AssemblyOKCallBack;
		GameCards.Instance.gameAssemblyCardErrorCallBack -= AssemblyErrorCallBack;
	}


	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so Clear still runs on a live object.
	/// After that, unused assets are unloaded and a garbage collection is forced.
	/// </summary>
	public override void CloseUI (GameUIType type)
	{
		petCtrlManager.needChange = false;
		petChipCtrlManager.needChange = false;
		GameUI_CallBack.Instance.BagResolveOver ();
		Destroy (this.gameObject);
		Clear ();
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	
	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
	}

	public override void RefeashUI ()
	{
		base.RefeashUI ();
		// Empties the selection before Ref, so the rebuilt list starts with nothing chosen.
		petCtrlManager.bagChoose.Clear ();

		petCtrlManager.Ref ();
	}

	/// <summary>
	/// Replaces this screen with a fresh one from GameUI_Con_Bag_Pet; the new one's Awake runs Init
	/// again.
	/// </summary>
	public void OpenAgain()
	{
		Destroy (this.gameObject);
		GameUI_Con_Bag_Pet.Ins.InstanceUIObj ();

	}

	public void RefeashChipUI()
	{
		petChipCtrlManager.Ref ();
	}

	/// <summary>
	/// Hides only the first child, so the component and its event handlers stay alive while a
	/// sub-screen is open.
	/// </summary>
	public override void HideUI ()
	{
		this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
	}

	/// <summary>
	/// Calls Ref again so that changes made in a sub-screen appear in the list.
	/// </summary>
	public override void AppearUI ()
	{
		base.AppearUI ();
		this.gameObject.transform.GetChild (0).gameObject.SetActive (true);
		petCtrlManager.Ref ();
	}




	public void ChooseFirstPet()
	{
		petCtrlManager.ChooseFirst ();
	}

	public void ChooseFirstChip()
	{
		petChipCtrlManager.ChooseFirst ();
	}

	public void ChooseFirstUpgratePet()
	{

	}

	#region 分解相关
	/// <summary>
	/// Does nothing when no pet is chosen. A chosen card whose teamIndex is not -1, or for which
	/// WasCompanion is true, stops the loop and shows a notice with no confirm. Otherwise the
	/// GetOfferTrp values are summed; for example, pets offering 30 and 45 pass 75 to the confirm
	/// box.
	/// </summary>
	public void ClickRemove()
	{
		if (petCtrlManager.bagChoose.Keys.Count == 0) 
		{
			return;
		} 

		int trp = 0;
		foreach (string key in petCtrlManager.bagChoose.Keys) 
		{
			if (GameCards.Instance.dic [key].teamIndex != -1 ||GameCards.Instance.WasCompanion(key)) 
			{
				CardInTeamMessageBoxOpen ();
				return;
			}

			trp += GameCards.Instance.dic[key].GetOfferTrp();
		}

		RemoveConfirmMessageBoxOpen (trp);
	}

	private void CardInTeamMessageBoxOpen()
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_181));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
	}

	/// <summary>
	/// The message is a language text, then the point value, then another language text. Resolve
	/// and CancalResolve each remove both handlers, so a later confirm dialog does not fire them
	/// again.
	/// </summary>
	private void RemoveConfirmMessageBoxOpen(int point)
	{
		string tmp = ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_182) + point.ToString () + ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_183);
		GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.ALL, tmp);
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
		GameUI_Confirm.Ins.clickConfirmCallBack += Resolve;
		GameUI_Confirm.Ins.clickCancelCallBack += CancalResolve;
	}

	private void CancalResolve()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= Resolve;
		GameUI_Confirm.Ins.clickCancelCallBack -= CancalResolve;
	}

	/// <summary>
	/// Rebuilds GameCards.Instance.resolveList from the selection and checks again for team
	/// membership and for pets in GameEducate's trainingPetsList. Either check stops with a notice
	/// before ResolveCards, so a partly filled list is never sent.
	/// </summary>
	private void Resolve()
	{
		GameCards.Instance.resolveList.Clear ();
		
		foreach (string key in petCtrlManager.bagChoose.Keys) 
		{
			if(GameCards.Instance.dic[key].teamIndex != -1)
			{
				GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_184));
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
				return;	
			}


			
			if(GameEducate.Instance.trainingPetsList.Contains(key))
			{
				GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_185));
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
				return;	
			}
			

			
			GameCards.Instance.resolveList.Add(GameCards.Instance.dic[key]);
		}

		// The result comes back through ResolveOKCallBack or ResolveErrorCallBack, which
		// InitCallBack hooked.
		GameCards.Instance.ResolveCards ();

		GameUI_Confirm.Ins.clickConfirmCallBack -= Resolve;
		GameUI_Confirm.Ins.clickCancelCallBack -= CancalResolve;
		
	}
	
	/// <summary>
	/// Shows the returned trp between two language texts. petCount is set from the GameItemData
	/// entry count over card_bag_max_count. OpenAgain then rebuilds the screen.
	/// </summary>
	private void ResolveOKCallBack(int trp, string[] args)
	{
		string tmp = ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_186) + trp.ToString () + ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_187);
		GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.SHOW, tmp);
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
		petCount.text = GameItemData.Instance.datas.Keys.Count.ToString () + "/" + ClientBaseConfig.Instance.data.card_bag_max_count;
		OpenAgain ();
	}
	
	private void ResolveErrorCallBack(GameErrorType error)
	{
	}

	#endregion

	/// <summary>
	/// obj is the clicked button; its parent must carry GameUI_Ctrl_PetChipBag, otherwise nothing
	/// is sent.
	/// </summary>
	public void ClickAssembly(GameObject obj)
	{
		GameUI_Ctrl_PetChipBag chipCtrl = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_PetChipBag> ();
		if (chipCtrl != null) 
		{
			GameCards.Instance.AssemblyCard(chipCtrl.petId);
		}
	}

	/// <summary>
	/// Closes every UI and opens the pet bag again, so the new pet from the chip appears.
	/// </summary>
	public void AssemblyOKCallBack(string chipId)
	{
		GameUI_MainManager.CloseAllUI();
		GameUI_Con_Bag_Pet.Ins.InstanceUIObj ();
	}

	public void AssemblyErrorCallBack(GameErrorType type)
	{
	}




	/// <summary>
	/// RefeashUI clears the selection and refreshes the list before it is shown. The chip list is
	/// cleared with AllClear before it is hidden.
	/// </summary>
	public void TurnToPet()
	{
		//处于当前状态则不切换
		if (petCtrlManager.gameObject.activeSelf == true) {
			return;		
		}
		RefeashUI ();
		petChipCtrlManager.AllClear ();
		petCtrlManager.gameObject.SetActive (true);
		petChipCtrlManager.gameObject.SetActive (false);
		btn_resolve.SetActive (true);
		btn_resolveByQuality.SetActive (true);
		petBiaoQian.Choose ();
		chipBiaoQian.UnChoose ();




	}

	/// <summary>
	/// The pet selection is kept here; it is emptied only when TurnToPet calls RefeashUI.
	/// </summary>
	public void TurnToChip()
	{
		//处于当前状态则不切换
		if (petChipCtrlManager.gameObject.activeSelf == true) {
			return;		
		}
		petCtrlManager.gameObject.SetActive (false);
		petChipCtrlManager.gameObject.SetActive (true);
		RefeashChipUI ();
		btn_resolve.SetActive (false);
		btn_resolveByQuality.SetActive (false);
		petBiaoQian.UnChoose ();
		chipBiaoQian.Choose ();
	}
	/// <summary>
	/// Row and card from the last photo click. nowGamePet keeps the card from before evolution,
	/// which ChangePet replaces.
	/// </summary>
	public GameUI_Ctrl_PetBag nowPet;
	public GameCardCtrl nowGamePet;
	/// <summary>
	/// The name of the UITexture child's GameObject is the pet id used as the key into dic. The row
	/// component sits two levels above obj. The static fields are set before InstanceUIObj, and the
	/// six handlers go on the GameUI_Detail_Pet.Ins that exists after that call.
	/// </summary>
	public void ClickPhoto(GameObject obj)
	{
		UITexture uit = obj.GetComponentInChildren<UITexture> ();
		string id = uit.gameObject.name;
		
		nowPet = obj.transform.parent.parent.gameObject.GetComponent<GameUI_Ctrl_PetBag> ();
		nowGamePet = GameCards.Instance.dic [id];

		GameUI_Con_Detail_Pet.petId = id;
		GameUI_Con_Detail_Pet.needShowChange = false;
		GameUI_Con_Detail_Pet.wasTeam = false;
		GameUI_Con_Detail_Pet.Ins.InstanceUIObj ();
		GameUI_Detail_Pet.Ins.closePetDetailCallBack+=ClosePetDetailCallBack;
		GameUI_Detail_Pet.Ins.openUpgradeCallBack += OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack += OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack += OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack += OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack += OpenPetCompanionCallBack;
	}

	/// <summary>
	/// Closing the detail view removes all six handlers and shows this screen again.
	/// </summary>
	void ClosePetDetailCallBack()
	{
		GameUI_Detail_Pet.Ins.closePetDetailCallBack-=ClosePetDetailCallBack;
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		AppearUI();
	}

	/// <summary>
	/// Each Open callback follows this pattern: hide this screen, remove the five open handlers
	/// while keeping the detail close handler, then hook the close event of the sub-screen that
	/// opened.
	/// </summary>
	void OpenUpgradeCallBack()
	{
		HideUI ();
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		GameUI_GameCardUpdrate.Ins.closeCallBack+=CloseUpgratePetCallBack;
	}

	void OpenAdvanceCallBack()
	{
		HideUI ();
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		GameUI_Pet_Stage.ins.closePetStageCallBack+=CloseAdvancePetCallBack;
	}

	void OpenEvolutionCallBack()
	{
		HideUI ();
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		GameUI_Evolution.ins.closePetEvolutionCallBack+=CloseEvolutionCallBack;
	}

	void OpenPotentialCallBack()
	{
		HideUI ();
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		GameUI_Potential.Ins.closePotentialCallBack+=ClosePotentialCallBack;
	}

	void OpenPetCompanionCallBack()
	{
		HideUI ();
		GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradeCallBack;
		GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenAdvanceCallBack;
		GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenEvolutionCallBack;
		GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPotentialCallBack;
		GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;
		GameUI_PetCompanionBag.Ins.closeCompanionBagCallBack += ClosePetCompanionCallBack;
	}

	void ClosePetCompanionCallBack()
	{
		GameUI_PetCompanionBag.Ins.closeCompanionBagCallBack -= ClosePetCompanionCallBack;
		nowPet.Reset(nowPet.petId);
		AppearUI ();
	}

	/// <summary>
	/// Also removes the detail close handler, then resets the row with nowPet.Reset.
	/// </summary>
	void CloseUpgratePetCallBack()
	{
		GameUI_Detail_Pet.Ins.closePetDetailCallBack-=ClosePetDetailCallBack;
		GameUI_GameCardUpdrate.Ins.closeCallBack-=CloseUpgratePetCallBack;
		nowPet.Reset (nowPet.petId);
		AppearUI ();
	}

	void CloseAdvancePetCallBack()
	{
		AppearUI ();
		GameUI_Pet_Stage.ins.closePetStageCallBack-=CloseAdvancePetCallBack;
		nowPet.Reset (nowPet.petId);
	}

	/// <summary>
	/// An empty id keeps the old card. Otherwise petCtrlManager swaps nowGamePet for the card with
	/// that id, and the row is reset to the new id.
	/// </summary>
	void CloseEvolutionCallBack(string id)
	{
		AppearUI ();
		GameUI_Evolution.ins.closePetEvolutionCallBack-=CloseEvolutionCallBack;
		if (!id.Equals(string.Empty)) 
		{
			GameCardCtrl card = GameCards.Instance.dic[id];
			petCtrlManager.ChangePet(nowGamePet,card);
			nowPet.Reset(id);
		} 
		else 
		{
			nowPet.Reset(nowPet.petId);
		}
	}

	void ClosePotentialCallBack()
	{
		AppearUI ();
		GameUI_Potential.Ins.closePotentialCallBack-=ClosePotentialCallBack;
		nowPet.Reset (nowPet.petId);
	}




	public void OpenChooseTag()
	{
		chooseTag.gameObject.SetActive (true);
		chooseTag.Init ();
	}

	public void CloseChooseTag()
	{
		chooseTag.gameObject.SetActive (false);
	}

	/// <summary>
	/// Collects the quality of each chosen tag. With no tag chosen, nothing is requested. If
	/// GameResolveQualityCards returns false, a notice is shown. The panel closes in every case.
	/// </summary>
	public void ResolveQualityPets()
	{
		List<QuType> types = new List<QuType>();
		foreach (GameUI_Ctrl_ChooseTag tag in chooseTag.tags) {
			if (tag.BeChoose == true) {
				types.Add(tag.quailty);		
			}	
		}
		if (types.Count > 0) {
			if(GameCards.Instance.GameResolveQualityCards(types) == false)
			{
				string tmp = ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_188);
				GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.SHOW, tmp);
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
			}
		}

		CloseChooseTag ();
	}
}
