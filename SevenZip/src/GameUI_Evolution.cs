/*
 * Runs the pet evolution screen for the card whose instance id is in static cardId. Init fills the
 * current and next pet panels and two material rows. ClickEvolution checks training, a prior
 * evolution, level, materials and stage before asking GameCards to evolve. The success callback
 * records the new id for ClickClose to report and chains timed Invokes for the effect sequence.
 * Choosing another pet hides this screen and re-runs Init with the picked id.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUI_Evolution : GameUI 
{
	/// <summary>
	/// Static so callers can set it before the prefab wakes; Awake reads it through Init.
	/// </summary>
	public static string cardId;
	
	public delegate void ClosePetEvolutionCallBack(string id);
	public event ClosePetEvolutionCallBack closePetEvolutionCallBack;
	/// <summary>
	/// Stays empty until an evolution succeeds, then holds the new card's instance id.
	/// </summary>
	public string nextId = string.Empty;
	public GameUI_Ctrl_EvolutionPet preCard;
	public GameUI_Ctrl_EvolutionPet nextCard;
	public GameUI_Ctrl_EvolutionItem item1;
	public GameUI_Ctrl_EvolutionItem item2;
	
	public static GameUI_Evolution ins;
	public UILabel level;
	public GameObject levelObj;
	public GameObject btn_change;
	/// <summary>
	/// Set by the success callback and blocks a second evolution from this screen instance.
	/// </summary>
	private bool haveEvo;
	
	void Awake()
	{
		ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}
	
	public override void Init()
	{
		// An empty id means no pet is chosen yet, so the panels keep their prefab state.
		if(cardId.Equals(string.Empty)){
			return;
		}
		preCard.cardId = GameCards.Instance.dic[cardId].cardId;
		preCard.beNext = false;
		preCard.Init();
		nextCard.preId = GameCards.Instance.dic[cardId].cardId;
		// RandowId is shown as the preview; with more than one nextIds entry the result is hidden
		// as random.
		nextCard.cardId = ClientEvolution.Instance.dic[GameCards.Instance.dic[cardId].cardId].RandowId;
		if(ClientEvolution.Instance.dic[GameCards.Instance.dic[cardId].cardId].nextIds.Length>1){
			nextCard.beRandow = true;
		}else{
			nextCard.beRandow = false;
		}
		nextCard.Init();
		item1.cardId = cardId;
		item1.beNext = false;
		item1.Init();
		item2.cardId = cardId;
		item2.beNext = true;
		item2.Init();
		// Level gate: green once the card's level reaches cardLevel; for example, level 30 against
		// 30 shows green.
		int needLevel = ClientEvolution.Instance.dic[GameCards.Instance.dic[cardId].cardId].cardLevel;
		level.text  = needLevel.ToString();
		if(GameCards.Instance.dic[cardId].level >= needLevel)
		{
			level.color = Color.green;
		}
		else
		{
			level.color = Color.red;
		}
	}
	
	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
	}
	
	public override void CloseUI(GameUIType type)
	{
		Close();
	}
	
	/// <summary>
	/// Toggles only the first child, so this object itself stays active.
	/// </summary>
	public override void AppearUI()
	{
		transform.GetChild(0).gameObject.SetActive(true);
	}
	
	public override void HideUI()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
	
	public override void InitCallBack()
	{
		GameCards.Instance.gameEvolveCardOKCallBack += EvolutionCallBack;
	}
	
	public override void UnitCallBack()
	{
		GameCards.Instance.gameEvolveCardOKCallBack -= EvolutionCallBack;
	}
	
	void Close()
	{
		gameObject.SetActive(false);
		Invoke("InvokeClose",0.1f);
	}
	
	void InvokeClose()
	{
		Destroy(gameObject);
	}
	
	public void ClickClose()
	{
		// Listeners receive nextId before the screen closes; it is empty if no evolution took
		// place.
		if(closePetEvolutionCallBack != null){
			closePetEvolutionCallBack(nextId);
		}
		CloseUI(GameUIType.NONE);
	}
	
	public void ClickEvolution()
	{
		// The checks run in order and each stops with its own message; only the stage check offers
		// a choice.
		if(GameEducate.Instance.trainingPetsList.Contains(cardId))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_124));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(haveEvo)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_125));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		int nowLevel = GameCards.Instance.dic[cardId].level;
		int needLevel = ClientEvolution.Instance.dic[GameCards.Instance.dic[cardId].cardId].cardLevel;
		if(nowLevel < needLevel)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_126));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(item1.nowCount < item1.needCount || item2.nowCount < item2.needCount )
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_127));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		
		// A stage above zero opens a two-button confirm; ClickCancel and ClickConfirm each unhook
		// both handlers.
		if(GameCards.Instance.dic[cardId].stage > 0)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_128));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickCancelCallBack += ClickCancel;
			GameUI_Confirm.Ins.clickConfirmCallBack += ClickConfirm;
			return;
		}
		
		GameCards.Instance.Evolution(cardId);
	}
	
	/// <summary>
	/// The cancel choice goes ahead with the evolution.
	/// </summary>
	void ClickCancel()
	{
		GameCards.Instance.Evolution(cardId);
		GameUI_Confirm.Ins.clickCancelCallBack -= ClickCancel;
		GameUI_Confirm.Ins.clickConfirmCallBack -= ClickConfirm;
	}
	
	/// <summary>
	/// The confirm choice skips evolution, closes all UI and opens the melt screen.
	/// </summary>
	void ClickConfirm()
	{
		GameUI_Confirm.Ins.clickCancelCallBack -= ClickCancel;
		GameUI_Confirm.Ins.clickConfirmCallBack -= ClickConfirm;
		GameUI_MainManager.CloseAllUI();
		GameUI_Con_Pet_Melt.Ins.InstanceUIObj();
	}
	
	void EvolutionCallBack(GameCardCtrl ctrl)
	{
		haveEvo = true;
		GameObject effev = (GameObject)Instantiate((GameObject)Resources.Load("Effect/tx_jinhua_zong"));
		effev.transform.parent = gameObject.transform;
		effev.transform.localPosition = new Vector3(0,0,-1000);
		nextId = ctrl.id;
		// Timeline from this callback: PrePetToCenter at 1s, EffAppear at 2.1s and NextPetShow at
		// 3.7s.
		Invoke("PrePetToCenter",1);
		levelObj.SetActive(false);
		btn_change.SetActive(false);
		// Swaps the ??? preview for the actual result so that NextPetShow has a loaded model to
		// animate.
		if(nextCard.beRandow)
		{
			nextCard.beRandow = false;
			nextCard.cardId = ctrl.cardId;
			nextCard.Init();
		}
		// Each local count drops by one cost, matching the spend.
		item1.Ref();
		item2.Ref();
	}
	
	void PrePetToCenter()
	{
		preCard.ObjToCenter();
		nextCard.HideObj();
		Invoke("EffAppear",1.1f);
	}
	
	void EffAppear()
	{
		GameObject effobj = (GameObject)Instantiate((GameObject)Resources.Load("Effect/tx_chongzhi"));
		effobj.transform.parent = gameObject.transform;
		effobj.transform.localPosition = new Vector3(0,0,-1000);
		Invoke("NextPetShow",1.6f);
	}
	
	void NextPetShow()
	{
		preCard.HideObj();
		nextCard.AppearInCenter();
	}
	
	public void ClickChoosePet()
	{
		GameUI_Con_Choose_Pet.removeList.Clear();
		GameUI_Con_Choose_Pet.bagType = PetBagType.EVOLUTION;
		GameUI_Con_Choose_Pet.haveChooseDic = new Dictionary<string, string>();
		// The current card goes into haveChooseDic before the chooser opens.
		if(!cardId.Equals(string.Empty))
			GameUI_Con_Choose_Pet.haveChooseDic.Add(cardId, null);
		GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
		GameUI_GamePetChoose.instance.choosePetOverCallBack += ChooseCardOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChooseCardCancelCallBack;
		HideUI();
	}
	
	public void ChooseCardOverCallBack(string id)
	{
		AppearUI();
		GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChooseCardOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;
		// Picking a pet reruns Init, which rebuilds both models and both material rows for the new
		// id.
		cardId = id;
		Init();
	}
	
	public void ChooseCardCancelCallBack()
	{
		AppearUI();
		GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChooseCardOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;
	}
}
