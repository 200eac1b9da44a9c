/*
 * Shows another player's team read from ServerOtherPlayerTeam: the pet in one selected slot, its
 * five equipment items, three skills and a separate own skill, plus the row of team pets. Init
 * starts from the first of six slots holding a card. ClickPet and ChangeTeamIndex rebind the same
 * controls for another slot. While the screen is open the local player info panel is hidden, and
 * Close shows it again after firing the close callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_TeamOtherPlayer : GameUI {
	public delegate void GameOtherTeamCloseCallBack();
	public event GameOtherTeamCloseCallBack gameOtherTeamCloseCallBack;

	public int teamIndex = 0;

	public GameUI_Ctrl_OtherPlayerTeamEquipment[] equipments;

	public GameUI_Ctrl_OtherPlayerTeamPet pet;

	public GameUI_Ctrl_OtherPlayerTeamSkill[] skills;
	
	public Dictionary<int,ServerEquipmentCtrl[]> equipmentsDic;

	public GameUI_Ctrl_OtherPlayerTeamSkill selfSkill;

	public GameObject playerInfo;

	public TweenPosition upEff;

	public GameUI_Ctrl_TeamPetManager upManager;
	
	public static GameUI_TeamOtherPlayer ins;
	
	
	public GameUI_Ctrl_OtherPlayerUpPet[] upPets;

	// Use this for initialization
	void Awake () {
		ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
		playerInfo = GameUI_Ctrl_PlayerInfo.Ins.gameObject;
		playerInfo.SetActive(false);
		// Moves the effect to the player object's height, keeping its x, at z -500.
		upEff.gameObject.transform.position = new Vector3(upEff.gameObject.transform.position.x,
		                                                  GameUI_Ctrl_PlayerInfo.Ins.playerObj.gameObject.transform.position.y,
		                                                  -500f);
	}
	
	void Start(){
		playerInfo.SetActive(false);
	}
	
	public override void Init(){
		// If no slot has a card, teamIndex keeps its current value, 0 by default.
		for(int i = 0 ; i < 6 ; i++){
			if(ServerOtherPlayerTeam.Ins.teams[i].card != null){
				teamIndex = i;
				break;
			}
		}
		pet.team = ServerOtherPlayerTeam.Ins.teams[teamIndex];
		pet.Init();

		for(int i = 0 ; i < 5 ; i++){
			equipments[i].equipment = ServerOtherPlayerTeam.Ins.teams[teamIndex].equipments[i];
			equipments[i].Init();
		}
		ServerSkillCtrl[] ss = ServerOtherPlayerTeam.Ins.skills[ServerOtherPlayerTeam.Ins.teams[teamIndex].card.id];
		Debug.Log(ss.Length);
		// Slot i gets skill i only when ss has that many entries and the entry is not null;
		// otherwise the slot is cleared. The level is initStar plus 40 percent of the card level
		// rounded down, so initStar 3 at level 12 gives 3 + 4 = 7. This level is written into the
		// skill object held in ServerOtherPlayerTeam.
		for(int i = 0 ; i < 3 ; i++){
			if(i+1 <= ss.Length){
				if(ss[i] == null) {
					skills[i].skill = null;
					skills[i].Init();
				}else{
					skills[i].skill = ss[i];
					skills[i].skill.level = ServerOtherPlayerTeam.Ins.teams[teamIndex].card.initStar + Mathf.FloorToInt(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.level * 0.4f);
					skills[i].Init();
				}				
			}else{
				skills[i].skill = null;
				skills[i].Init();
			}

			
		}

		selfSkill.skill = new ServerSkillCtrl();
		// The own skill takes the first skill id of the card's client data.
		selfSkill.skill.artId = ClientCardData.Instance.GetClientCardCtrl(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.cardId).skillId[0];
		// The level starts at 1 rather than initStar, so at card level 12 it is 1 + 4 = 5.
		selfSkill.skill.level = 1 + Mathf.FloorToInt(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.level * 0.4f);		
		selfSkill.Init();
		
		for(int i = 0 ; i < upPets.Length ; i++){
			upPets[i].Init();
		}
	}
		
	public override void InitCallBack ()
	{
	}
	
	
	public override void UnitCallBack ()
	{
	}
	
	public override void CloseUI (GameUIType type){
		Close();
	}
	
	public void Close(){
		if(gameOtherTeamCloseCallBack != null){
			gameOtherTeamCloseCallBack();
		}
		
		playerInfo.SetActive(true);
		GameObject.Destroy(this.gameObject);
	}
	
	public void ClickPet(GameObject obj){
		GameUI_Ctrl_OtherPlayerUpPet upPet = obj.GetComponent<GameUI_Ctrl_OtherPlayerUpPet>();
		// A slot with no card or an empty card id leaves the current view unchanged.
		if(ServerOtherPlayerTeam.Ins.teams[upPet.teamIndex].card == null
		   ||ServerOtherPlayerTeam.Ins.teams[upPet.teamIndex].card.cardId.Equals(string.Empty)){
			return;
		}
		
		teamIndex = upPet.teamIndex;
		pet.team = ServerOtherPlayerTeam.Ins.teams[teamIndex];
		pet.Init();
		for(int i = 0 ; i < 5 ; i++){
			equipments[i].equipment = ServerOtherPlayerTeam.Ins.teams[teamIndex].equipments[i];
			equipments[i].Init();
		}
		ServerSkillCtrl[] ss = ServerOtherPlayerTeam.Ins.skills[ServerOtherPlayerTeam.Ins.teams[teamIndex].card.id];
		// Same skill binding and level rule as in Init, for the clicked slot.
		for(int i = 0 ; i < 3 ; i++){
			if(i+1 <= ss.Length){

				if(ss[i] == null) {
					skills[i].skill = null;
					skills[i].Init();
				}else{
					skills[i].skill = ss[i];
					skills[i].skill.level = ServerOtherPlayerTeam.Ins.teams[teamIndex].card.initStar + Mathf.FloorToInt(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.level * 0.4f);
					skills[i].Init();
				}	
			}else{
				skills[i].skill = null;
				skills[i].Init();
			}

		}
		selfSkill.skill = new ServerSkillCtrl();
		selfSkill.skill.artId = ClientCardData.Instance.GetClientCardCtrl(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.cardId).skillId[0];
		selfSkill.skill.level = 1 + Mathf.FloorToInt(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.level * 0.4f);

		selfSkill.Init();
		for(int i = 0 ; i < upPets.Length ; i++){
			upPets[i].Init();
		}
		
	}
	
	/// <summary>
	/// Unlike ClickPet, this takes the slot from upManager's pet list and copies the team's own
	/// skills without recomputing levels. It leaves the own skill and the pet row untouched, and
	/// does nothing for a slot with no card.
	/// </summary>
	public void ChangeTeamIndex(int index){
		
		GameUI_Ctrl_TeamPet upPet = upManager.pets[index];
		
		ServerOtherPlayerTeamCtrl t = ServerOtherPlayerTeam.Ins.teams[upPet.teamIndex];
		
		if(t.card != null){
			for(int i = 0 ; i < equipments.Length ; i++){
				equipments[i].equipment = t.equipments[i];
				equipments[i].Init();
			}
			for(int i = 0 ; i < skills.Length ; i++){
				skills[i].skill = t.skills[i];
				skills[i].Init();
			}
			pet.team = t;
			pet.Init();
		}
		
	}
}
