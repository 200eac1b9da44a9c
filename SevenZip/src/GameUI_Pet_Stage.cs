/*
 * Card advancement window. Awake fills the five child panels from the static cardId and subscribes
 * to the advancement reply. ClickStage checks the max stage, then the item count, then the card
 * count, and then sends up to needPetCount card ids along with the item count. When the reply
 * arrives, an effect is spawned and Init runs again so every panel reflects the new stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Pet_Stage : GameUI
{
	public GameUI_Ctrl_Info preInfo;
	public GameUI_Ctrl_Info nextInfo;
	public GameUI_Ctrl_Stage_Pet pet;
	public GameUI_Ctrl_Stage_Item bullet;
	public GameUI_Ctrl_Stage_Item card;
	static public GameUI_Pet_Stage ins;
	/// <summary>
	/// Must be set before the window is instantiated, because Awake reads it at once.
	/// </summary>
	static public string cardId;
    public GameObject help;
	
	public delegate void ClosePetStageCallBack();
	public event ClosePetStageCallBack closePetStageCallBack;

	void Awake()
	{
		ins = this;
        Init();
		InitCallBack ();
		PlayerUIAnimation();
	}
	
	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
	}

	public override void CloseUI(GameUIType type)
	{
		Close();
	}
	
	public override void InitCallBack ()
	{
		GameCards.Instance.gameAdvancedCardOKCallBack += AdvancedCardCallBack;
	}
	
	public override void UnitCallBack ()
	{
		GameCards.Instance.gameAdvancedCardOKCallBack -= AdvancedCardCallBack;
	}
	
	void Close()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Notifies listeners and asks GameUI_GameZhengRong.Ins, when it exists, to update its skills,
	/// then destroys this window.
	/// </summary>
	public void ClickClose()
	{
		if (closePetStageCallBack != null)
		{
			closePetStageCallBack();
		}
        if (GameUI_GameZhengRong.Ins != null)
        {
            GameUI_GameZhengRong.Ins.UpdateSkill();
        }
		CloseUI (GameUIType.NONE);
	}
	
	public void ClickStage()
	{
		if(GameCards.Instance.dic[cardId].stage == 8)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_253));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(bullet.CtrlEnough == false)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_254));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(card.CtrlEnough == false)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_255));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		// Takes the first needPetCount cards from the list the card row gathered in its last Init.
		// With 5 cards and 2 needed, the first 2 ids are sent.
		List<string> idList = new List<string>();
		if(card.cards != null)
		{
			for(int i = 0; i < card.cards.Count; i ++)
			{
				if(idList.Count < card.needPetCount)
				{
					idList.Add(card.cards[i].id);
				}
			}
		}
		GameCards.Instance.AdvancedCard(cardId, idList, bullet.needBundleCount);
	}
	
	/// <summary>
	/// Both requirement rows look up the stage after the current one, which is also the stage the
	/// right info panel previews.
	/// </summary>
	public void Init()
	{
		preInfo.cardId = cardId;
		preInfo.beRight = false;
		preInfo.Init();
		nextInfo.cardId = cardId;
		nextInfo.beRight = true;
		nextInfo.Init();
		pet.id = cardId;
		pet.Init();
		bullet.id = cardId;
		bullet.stage = GameCards.Instance.dic[cardId].stage + 1;
		bullet.Init();
		card.id = cardId;
		card.stage = GameCards.Instance.dic[cardId].stage + 1;
		card.Init();
	}
	
	private void AdvancedCardCallBack(int stage)
	{
		GameObject effPower = (GameObject)Instantiate(Resources.Load("Effect/tx_jinjie_zong"));
		effPower.transform.parent = gameObject.transform;
		effPower.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);
		Init();
    }
    
    public void ClickHelp()
    {
        help.SetActive(true);
    }
    
    public void CloseHelp()
    {
        help.SetActive(false);
    }
}
