/*
 * Reward summary for killing a monster: Init writes the visitor prestige, discovery gold and
 * last-hit prestige from a ServerInfectHitReward. ClickOK hides the summary and opens the prestige
 * exchange when GameInfect reports a claimable prestige award.
 */
using UnityEngine;

public class GameUI_GodKillRewardResult: MonoBehaviour
{
	
	public UILabel label_Visiter;
	public UILabel label_Trigger;
	public UILabel label_LastBeat;
	
	
	
	public void Init(ServerInfectHitReward reward)
	{
		label_Visiter.text = reward.normalBeatPrestige.ToString()+" Prestige" ;
		label_Trigger.text = reward.foundMonsterGold.ToString()+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
		label_LastBeat.text = reward.lastBeatPrestige.ToString() +" Prestige";
	}
	
	public void ClickOK()
	{
		gameObject.SetActive (false);
		if(GameInfect.Instance.JudgeCanGetPrestigeAward())
		{
			GameUI_God.Ins.OpenPrestigeExchangeUI();
		}
	}
}
