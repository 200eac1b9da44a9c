/*
 * Shows a pet detail panel. The pet object starts at a world position set by the caller and tweens
 * from there into its layout place while scaling up. The star count, quality frame and model image
 * are read from the card stored under petId. The buttons appear 0.4 seconds later and are hidden
 * again on close or hide.
 */
using UnityEngine;
using System.Linq;

public class GameUI_GameZhengRong_PetDetail : GameUI {
	
	public TweenPosition posi;
	public TweenScale scal;
	public GameObject pet;
	public GameObject root;

	public UISprite[] buttons;
	public TweenAlpha[] alphas;
	
	public string petId;
	public Vector3 _position;
	Vector3 pos;
	public int index;
	
	public UILabel star;
	public UITexture icon;
	public UISprite kuang;

	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
		Open();
	}

	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
		Close();
	}
	
	void Open(){
		
		root.SetActive(true);
		pet.transform.position = _position;
		// The tween starts from the pet's local position after it has been moved to _position.
		pos.x = pet.transform.localPosition.x;
		pos.y = pet.transform.localPosition.y;
		pos.z = pet.transform.localPosition.z;
		
		posi.enabled = true;
		posi.Reset();
		posi.from = pos;
		posi.Play(true);
		scal.enabled = true;
		scal.Reset();
		
		scal.Play(true);
	
		GameCardCtrl gameCardCtrl = GameCards.Instance.dic[petId];
		star.text = gameCardCtrl.star.ToString();
		// A quality not listed here leaves the frame sprite as it was.
		switch(gameCardCtrl.quality){
		case QuType.BAI:
			kuang.spriteName = "baise";
			break;
		case QuType.LV:
			kuang.spriteName = "lvse";
			break;
		case QuType.LAN:
			kuang.spriteName = "lanse";
			break;
		case QuType.ZI:
			kuang.spriteName = "zise";
			break;
		case QuType.CHENG:
			kuang.spriteName = "chengse";
			break;
		}
		icon.mainTexture = GameMonoTools.Instance.GetPetModelTexture(0,gameCardCtrl.data.model);
		Invoke("ShowButtons",0.4f);
		
	}
	
	void Close(){
		
		root.SetActive(false);
		
		HideButtons();
		
		// AppearUI looks the card up by petId, so a new id must be set before the panel reappears.
		petId = string.Empty;
		
	}
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		root.SetActive(true);
		
		ShowButtons();
		GameCardCtrl gameCardCtrl = GameCards.Instance.dic[petId];
		star.text = gameCardCtrl.star.ToString();
		
	}
	
	public override void HideUI ()
	{
		base.HideUI ();
		root.SetActive(false);
		HideButtons();
	}
	
	public void ShowButtons(){
		for(int i = 0 ; i < buttons.Length ; i++){
			buttons[i].enabled = true;
			
		}
	}
	
	public void HideButtons(){
		for(int i = 0 ; i < buttons.Length ; i++){
			buttons[i].enabled = false;
	
		}
	}
}
