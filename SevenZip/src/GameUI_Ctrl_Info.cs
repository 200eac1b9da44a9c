/*
 * Fills one stat panel for a card. The left panel (beRight false) shows current base attack, HP
 * and fight points. The right panel shows next-stage values with red gain labels measured against
 * the current values.
 */
using UnityEngine;

public class GameUI_Ctrl_Info : MonoBehaviour
{
	public UILabel attack;
	public UILabel hp;
	public UILabel fight;
	public bool beRight = false;
	public string cardId;
	
	public UILabel addAttack;
	public UILabel addHp;
	public UILabel addFight;
	
	public void Clear()
	{
		attack = null;
		hp = null;
		fight = null;
		addAttack = null;
		addHp = null;
		addFight = null;
	}
	
	public void Init()
	{
		GameCardCtrl ctrl = GameCards.Instance.dic[cardId];
		if(!beRight)
		{
			attack.text = ctrl.CardBaseAttackVal.ToString();
			hp.text = ctrl.CardBaseHpVal.ToString();
			ctrl.InitFightData();
			fight.text = ctrl.CardAllFightPoint.ToString();
		}else
		{
			int nextAttack = ctrl.CardNextStageBaseAttackVal;
			int nextHp = ctrl.CardNextStageBaseHpVal;
			attack.text = nextAttack.ToString();
			hp.text = nextHp.ToString();
			ctrl.InitFightData();
			int oldFight = ctrl.CardAllFightPoint;
			bool isMax = true;
			int nextPoint = 0;
			// Next-stage fight points come from raising ctrl.stage by one, rerunning
			// InitFightData, and lowering the stage again; at stage 8 the stage is left unchanged.
			// If InitFightData throws, the fight label keeps its text and nextPoint stays 0.
			if(ctrl.stage != 8)
			{
				ctrl.stage ++;
				isMax = false;
			}
			try
			{
				ctrl.InitFightData();
				nextPoint = ctrl.CardAllFightPoint;
				fight.text = nextPoint.ToString();
			}catch
			{
			}
			if(!isMax)
			{
				ctrl.stage --;
			}
				addAttack.text = "[ff0000]( + " + (nextAttack - ctrl.CardBaseAttackVal) + ")[-]";
				addHp.text = "[ff0000]( + " + (nextHp - ctrl.CardBaseHpVal) + ")[-]";
				addFight.text = "[ff0000]( + " + (nextPoint - oldFight) + ")[-]";
		}
	}
}
