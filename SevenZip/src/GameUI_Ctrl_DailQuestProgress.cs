/*
 * Shows one daily-quest progress reward as a box sprite and a label sprite, and passes a click to
 * GameUI_DailyQuest.Ins with the stored award key and the slot index.
 */
using UnityEngine;

public class GameUI_Ctrl_DailQuestProgress : MonoBehaviour {

	public UISprite sprite_Icon;
	public UISprite sprite_Font;
	public eDailyQuestProgressType type;
	public int index;
	public string awardId=string.Empty;

	void OnDestroy(){

		sprite_Icon=null;
		sprite_Font=null;
	}

	/// <summary>
	/// The sprite names are built from the slot index. With index 2, canGet true gives "Box_OK_2"
	/// and "Font_OK_2", and false gives "Box_2" and "Font_2". MakePixelPerfect then resizes each
	/// sprite to its new image.
	/// </summary>
	public void InitData (bool canGet,string awardKey){

		awardId=awardKey;

		if (!canGet) {
			sprite_Icon.spriteName="Box_"+index;
			sprite_Font.spriteName="Font_"+index;
			sprite_Icon.MakePixelPerfect();
			sprite_Font.MakePixelPerfect();
		}else{
			sprite_Icon.spriteName="Box_OK_"+index.ToString();
			sprite_Font.spriteName="Font_OK_"+index.ToString();
			sprite_Icon.MakePixelPerfect();
			sprite_Font.MakePixelPerfect();
		}
	}

	public void SetCannotGet(){
		sprite_Icon.spriteName="Box_"+index.ToString();
		sprite_Font.spriteName="Font_"+index.ToString();
		sprite_Icon.MakePixelPerfect();
		sprite_Font.MakePixelPerfect();
	}

	public void ClickGetAward(){
		GameUI_DailyQuest.Ins.GetDailyQuestAward(awardId,index);
	}
}
