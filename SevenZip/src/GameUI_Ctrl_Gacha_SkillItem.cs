/*
 * Reads the digit at index 11 of the button name: 0 runs ten skill gachas, and any other digit
 * runs one.
 */
using UnityEngine;

public class GameUI_Ctrl_Gacha_SkillItem : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	public void Gacha (GameObject obj) {
		int state=int.Parse(obj.name.Substring(11,1));
		if (state == 0) {
			ServerGacha.Instance.GachaSkillTenTimes();
		}else{
			ServerGacha.Instance.GachaSkill(state);
		}
	}
}
