/*
 * Shows the player's invite count, their own invite code, and one reward button per invite
 * threshold. Awake registers the GameInvite callbacks. OpenUI shows the first child, hides the
 * main menu, shows the main section with the code input hidden, and fills the buttons. Claiming a
 * reward or sending a code goes through GameInvite; the callbacks show the items received, then
 * refresh the buttons or close the input.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Invite : GameUI
{
	public UILabel haveInvite;

	public UILabel inviteCode;

	public GameUI_Ctrl_InviteBtn[] btns;

	public GameObject main;

	public GameObject input;

	public UILabel codeInput;

	private void Awake()
	{
		InitCallBack();
	}

	public override void Init()
	{
		haveInvite.text = GameInvite.Instance.nowInviteCount.ToString();
		inviteCode.text = GameInvite.Instance.inviteCode;
		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].nowCount = GameInvite.Instance.nowInviteCount;
			// Button i gets threshold lists[i], and its state comes from dic keyed by that
			// threshold. lists needs at least btns.Length entries and dic needs each threshold, or
			// these lookups throw.
			btns[i].needCount = GameInvite.Instance.lists[i];
			btns[i].canGet = GameInvite.Instance.dic[btns[i].needCount].canGet;
			btns[i].haveGet = GameInvite.Instance.dic[btns[i].needCount].haveGot;
			btns[i].Init();
		}
	}

	public override void OpenUI(GameUIType _type)
	{
		base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		GameUI_MainManager.uiManager.MainMenuHide();
		main.SetActive(true);
		input.SetActive(false);
		Init();
	}

	public override void CloseUI(GameUIType type)
	{
		Close();
	}

	public void Close()
	{
		// Closing only hides the first child, so the object and its callbacks stay alive.
		base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		GameUI_MainManager.uiManager.MainMenuAppear();
	}

	public override void AppearUI()
	{
		base.AppearUI();
	}

	public override void HideUI()
	{
		base.HideUI();
	}

	public override void InitCallBack()
	{
		GameInvite.Instance.gameInviteOKCallBack += InviteCallBack;
		GameInvite.Instance.gameGetInvitePricesOKCallBack += GetInvitePriceOKCallBack;
	}

	public override void UnitCallBack()
	{
		GameInvite.Instance.gameInviteOKCallBack -= InviteCallBack;
		GameInvite.Instance.gameGetInvitePricesOKCallBack -= GetInvitePriceOKCallBack;
	}

	public void GetInvitePrice(GameObject obj)
	{
		// The button component sits on the parent of the clicked object.
		GameUI_Ctrl_InviteBtn inviteBtn = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_InviteBtn>();
		GameInvite.Instance.GetInvitePrices(inviteBtn.needCount);
	}

	public void GetInvitePriceOKCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list, base.transform);
		// Init runs again so the counts and claim flags show the new state.
		Init();
	}

	public void Invite()
	{
		GameInvite.Instance.Invite(codeInput.text);
	}

	public void InviteCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list, base.transform);
		CloseInput();
	}

	public void OpenInputCode()
	{
		input.SetActive(true);
	}

	public void CloseInput()
	{
		input.SetActive(false);
	}
}
