/*
 * Screen wrapper: Open and Close show or hide its first child while the GameObject stays alive.
 * OpenUI and CloseUI only pass through to GameUI.
 */
using UnityEngine;

public class GameUI_GamePetChoose_Stone : GameUI 
{
	public TweenScale self;


	public UIButtonMessage btn_ok;

	public UIButtonMessage btn_cancel;

	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
	}

	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
	}

	public void Open()
	{
		this.gameObject.transform.GetChild (0).gameObject.SetActive (true);
	}

	public void Close()
	{
		this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
	}

	public override void Init ()
	{

	}
}
