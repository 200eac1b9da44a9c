/*
 * Fills six team slots from GameTeam and turns a click on a slot object into a ClickResult.
 */
using UnityEngine;

public class GameUI_Ctrl_PetManager : MonoBehaviour {

	//0 1 2 3 4 5
	public GameUI_Ctrl_PetInfo[] pets;

	private ClickResult result;

	public void Init(){
		GameTeamCtrl[] teams = GameTeam.Instance.teams;
		// teams and pets each need at least six entries.
		for(int i = 0; i < 6; i ++){
			if(teams[i].open){
				pets[i].Init(teams[i].card);
			}
			else{
				pets[i].Hide();
			}
		}
	}

	/// <summary>
	/// Returns null while the UI manager is locked. The index is the first character left after
	/// removing "Pet" from the object name, so "Pet3" gives 3, only 0 to 9 can be read, and a
	/// non-digit makes int.Parse throw. A CLOSE result keeps index 0.
	/// </summary>
	public ClickResult ClickOne(GameObject obj){
		result  = new ClickResult();
		if(GameUI_MainManager.uiManager.beLock){
			return null;
		}
		string name = obj.name.Replace("Pet", string.Empty);
		name = name.Substring(0,1);
		int index = int.Parse(name);
		switch(pets[index].state){
		case UITeamState.FREE:
			result.state = UITeamState.FREE;
			result.index = index;
			break;
		case UITeamState.FULL:
			result.state = UITeamState.FULL;
			result.position = pets[index].gameObject.transform.position;
			result.card = pets[index].card;
			result.index = index;
			break;
		case UITeamState.CLOSE:
			result.state = UITeamState.CLOSE;
			break;
		}
		return result;
	}
}

public class ClickResult{
	public UITeamState state;
	public GameCardCtrl card;
	public Vector3 position;
	public int index;
}
