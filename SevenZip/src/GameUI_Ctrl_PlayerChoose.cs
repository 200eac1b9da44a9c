/*
 * Shows one selectable character choice. Choose reveals the selection tag and model and sets the
 * sex sprite from sex, while Cancel hides the tag and model but leaves the sprite as it was.
 */
using UnityEngine;

public class GameUI_Ctrl_PlayerChoose : MonoBehaviour {
	public UISprite chooseTag;
	public GameObject model;
	public SexType sex;
	public UISprite sexSprite;

	public void Choose(){
		chooseTag.enabled = true;
		model.SetActive(true);
		switch (sex) {
		case SexType.M:
			sexSprite.spriteName = "boy";
			break;
		case SexType.F:
			sexSprite.spriteName = "girl";
			break;
		default:
			break;
		}
	}
	public void Cancel(){
		chooseTag.enabled = false;
		model.SetActive(false);
	}
}
