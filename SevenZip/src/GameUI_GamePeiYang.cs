/*
 * Runs the pet screen: it picks a pet, wires the pet manager and check box, and forwards the
 * train, OK and cancel clicks to the pet manager. It has a point-conversion action that first
 * tries an automatic card resolve by quality, and asks for confirmation when that returns false.
 * Swapping pets opens the pet chooser with a one-shot pair of callbacks and hides the pet panel
 * until a choice or cancel arrives. A resolve reply shows the points gained and refreshes the
 * point label.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GamePeiYang : GameUI {
	public static GameUI_GamePeiYang Ins;
	public GameUI_Ctrl_PetTranManager petManager;
	public TweenScale self;
	public GameUI_Ctrl_TrainCheckBoxManager checkBox;
    public GameUI_GamePetChoose petChoose;

    public string tempPetId;

	public GameObject tips;

	void Awake()
	{
        // Callbacks are subscribed before Init runs, and Ins is assigned last.
        InitCallBack();
		Init();
        PlayerUIAnimation();
		Ins = this;
	}

	void Clear()
	{
		self = null;
		petManager.Clear ();
		checkBox.Clear ();
        petChoose = null;

        // Each entry of the shared PrefabPet list is nulled, then the list itself is emptied.
        for (int i = 0; i < HxSingleton<HxIO>.Ins.PrefabPet.Count; ++i)
        {
            HxSingleton<HxIO>.Ins.PrefabPet[i] = null;
        }
        HxSingleton<HxIO>.Ins.PrefabPet.Clear();
	}

	public override void Init() {
		// Runs only when no pet was chosen yet. teams[1] is preferred. Otherwise the teams are
		// scanned from index 0 and the first card found is used; for example, if teams[1] is empty
		// and teams[0] has a card, that card's id is chosen. If every slot is empty, petId stays
		// empty.
		if(petManager.petId.Equals(string.Empty))	//如果没有设定宠物
		{
			if(GameTeam.Instance.teams[1].card != null)
			{
				petManager.petId = GameTeam.Instance.teams[1].card.id;		//首先选择第一队的宠物
				
			}else
			{
				for (int i = 0; i < GameTeam.Instance.teams.Length; i++) {
					if(GameTeam.Instance.teams[i].card != null)
					{
						petManager.petId = GameTeam.Instance.teams[i].card.id;
						break;
					}
				}
			}
			
		}
		petManager.Init ();
        checkBox.Init();
    }


	public void ShowTips()
	{
		tips.SetActive (true);
	}

	public void HideTips()
	{
		tips.SetActive (false);
	}

	public override void InitCallBack()
	{
		petManager.InitCallBack();
        GameCards.Instance.gameResolveCardOKCallBack += ResolveCardCallBack;
	}
	public override void UnitCallBack()
	{
		petManager.UnitCallBack();
        GameCards.Instance.gameResolveCardOKCallBack -= ResolveCardCallBack;
	}

	
	
	
	public void ClickTrain()
	{
		petManager.ClickTrain ();
		
	}
	
	public void ClickOK()
	{
		petManager.ClickOK();
	}
	
	public void ClickCancel()
	{
		petManager.ClickCancel ();
	}
	
	public void ClickGetPoint()
	{
        // A confirmation is asked for only when the automatic resolve returns false.
        if (!AutoResolveCard())
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, "Do you want to convert pets?");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

            // Both handlers are added together, and each one removes both, so only one answer is
            // handled per prompt.
            GameUI_Confirm.Ins.clickConfirmCallBack += this.HandleclickConfirmCallBack;
            GameUI_Confirm.Ins.clickCancelCallBack += this.HandleclickCancelCallBack;
        }
	}

    public void HandleclickConfirmCallBack()
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_178));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        GameUI_Confirm.Ins.clickConfirmCallBack -= this.HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= this.HandleclickCancelCallBack;
	}

    public void HandleclickCancelCallBack()
	{
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= this.HandleclickCancelCallBack;

	}

    bool AutoResolveCard()
    {
        // Passes the qualities BAI and LV to GameResolveQualityCards and returns its result.
        List<QuType> list = new List<QuType>();
        list.Add(QuType.BAI);
        list.Add(QuType.LV);

        return GameCards.Instance.GameResolveQualityCards(list);
    }

    void GetPointHandler()
    {
    }

	public void SetPetId(string petId)
	{
		petManager.petId = petId;
	}
	
	public override void CloseUI(GameUIType type) {
		// Unlike the union screen, the base close runs before this object is cleared and
		// destroyed.
		base.CloseUI(type);
		Close();
	}
	
	public void Close()
	{
		Clear();
		Destroy (this.gameObject);
	}

    public override void HideUI()
    {
        // Hides only the pet manager's object, not the whole screen.
        this.petManager.gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        this.petManager.gameObject.SetActive(true);
    }

    public void ClickResolvePoint()
    {
        HideUI();
        GetPointBag();
    }

    public void GetPointBag()
    {
    }

    public void OpenPetBag()
    {
    }

    public void ClosePetBag()
    {		
        AppearUI();
		petChoose.CloseUI (GameUIType.NONE);
    }

    public void ClickBagOK()
    {
        AppearUI();
		// An empty tempPetId keeps the current pet. petManager is re-initialised either way.
		if (!tempPetId.Equals (string.Empty)) {
			petManager.petId = tempPetId;
		}
		petChoose.CloseUI (GameUIType.NONE);
		petManager.Init ();
    }

    public void ClickChangePet()
    {
		// The static bag type is set before the chooser is created.
		GameUI_Con_Choose_Pet.bagType = PetBagType.TRAIN;
		GameUI_Con_Choose_Pet.Ins.InstanceUIObj (); 
		// The chooser's over and cancel callbacks are one-shot: both handlers remove both
		// subscriptions.
		GameUI_GamePetChoose.instance.choosePetOverCallBack += ChangePetOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChangePetCancelCallBack;
        this.HideUI();

    }

	public void ChangePetOverCallBack(string petId)
	{
		AppearUI();
		petManager.petId = petId;
		petManager.Init();
		GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChangePetOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChangePetCancelCallBack;
	}

	public void ChangePetCancelCallBack()
	{
		AppearUI();
		GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChangePetOverCallBack;
		GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChangePetCancelCallBack;
	}
		
	void ResolveCardCallBack(int trp, string[] args)
	{
		// Builds the message as LANG_100, then the points value trp, then LANG_101. The point
		// label is then refreshed from the player's trainPoint.
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_100)+trp+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_101));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		petManager.point.text = GamePlayer.Instance.data.trainPoint.ToString();
	}

}
