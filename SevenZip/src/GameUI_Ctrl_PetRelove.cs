/*
 * Shows one pet's stats at its current star or, when next is set, at star + 1. Each stat is its
 * base value times (level + star): attack 10 at level 5 and star 2 gives 70, or 80 for the next
 * star. The next card also shows the per-step gain in red.
 */
using UnityEngine;

public class GameUI_Ctrl_PetRelove : MonoBehaviour {

	public string petId;

	public UITexture icon;
	public UILabel star;
	public UILabel att;
	public UILabel def;
	public UILabel all;
	public UILabel level;
	public UILabel skillLevel;

	public UILabel offAtt;
	public UILabel offDef;
	public UILabel offAll;

	//是下一星的卡
	public bool next;

	public void Init(){
		GameCardCtrl ctrl = GameCards.Instance.dic[petId];
		icon.mainTexture = GameMonoTools.Instance.GetPetModelTexture(0,ctrl.data.model);
		int index = ctrl.star;
		if(next){
			index ++;
		}
		star.text = index.ToString();
		// The skill level shown equals the star used.
		skillLevel.text = index.ToString();
		att.text = (ctrl.data.attack * (ctrl.level + index)).ToString();
		def.text = (ctrl.data.hp * (ctrl.level + index)).ToString();
		all.text = ((ctrl.data.attack + ctrl.data.hp) * (ctrl.level + index)).ToString();
		level.text = ctrl.level.ToString 	();
		if(next){
			offAtt.text = GameTools.GetColorFont(QuType.PEIYANG_RED,ctrl.data.attack.ToString());
			offDef.text = GameTools.GetColorFont(QuType.PEIYANG_RED,ctrl.data.hp.ToString());
			offAll.text = GameTools.GetColorFont(QuType.PEIYANG_RED,(ctrl.data.attack + ctrl.data.hp).ToString());
		}

	}
}
