/*
 * Shows one team slot as FREE, FULL or CLOSE and records that in state, which
 * GameUI_Ctrl_PetManager.ClickOne reads. Init shows a card's name, level and model icon, or an
 * empty slot. Hide locks the slot and shows its opening level.
 */
using UnityEngine;

public class GameUI_Ctrl_PetInfo : MonoBehaviour {

	public int index;
	public UITeamState state;
	public GameCardCtrl card;

	public UILabel name;
	public UILabel level;
	public UITexture icon;
	public UILabel openLevel;

	public UISprite bgFree;
	public UISprite bgFull;
	public UISprite bgLock;

	public void Init(GameCardCtrl _card){
		card = _card;
		openLevel.enabled = false;
		// With no card the icon is left untouched; only name and level are disabled.
		if(card == null){
			name.enabled = false;
			level.enabled = false;

			state = UITeamState.FREE;
			bgFree.enabled = true;
			bgFull.enabled = false;
			bgLock.enabled = false;
		}else{
			name.enabled = true;
			name.text = card.data.name;
			level.enabled = true;
			level.text = card.level.ToString();
			icon.enabled = true;
			icon.mainTexture = GameMonoTools.Instance.GetPetModelTexture(index,card.data.model);
			state = UITeamState.FULL;
			bgFree.enabled = false;
			bgFull.enabled = true;
			bgLock.enabled = false;
		}


	}

	public void Hide(){
		name.enabled = false;
		level.enabled = false;

		bgFree.enabled = true;
		bgFull.enabled = false;
		bgLock.enabled = true;
		state = UITeamState.CLOSE;
		openLevel.enabled = true;
		// The text is a language string followed by this slot's entry in team_member_open_level.
		openLevel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientBaseConfig.Instance.data.team_member_open_level[index];
	}
}
