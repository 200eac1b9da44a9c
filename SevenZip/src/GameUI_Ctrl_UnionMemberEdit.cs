/*
 * Action popup for one guild member, opened from a member row. Init shows one button group based
 * on the viewer's GameGuild bodyState and stores the target's id and name. Transferring leadership
 * and kicking both go through a confirm dialog, whose handler removes itself and then sends the
 * request with the overlay open. Editing the position hands the target to BodyEditManager and
 * closes this popup.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionMemberEdit : MonoBehaviour 
{
	public GameUI_Ctrl_UnionBodyEdit BodyEditManager;
	public string EditplayerID;
	public UILabel playerName;

	//按钮集合
	//huiyuan操作
	public GameObject Btns_huiyuan;
	//huizhang操作
	public GameObject Btns_huizhang;
	//fuhuizhang&zhanglao操作
	public GameObject Btns_other;

	public void Init(string ID, string Name)
	{
		//检测自己的权限设定按钮可见性
		Btns_huizhang.SetActive(false);
		Btns_huiyuan.SetActive(false);
		Btns_other.SetActive(false);
		// All groups are hidden first, so a bodyState not listed here leaves no buttons shown.
		switch(GameGuild.Instance.bodyState)
		{
		case GuildBodyState.HUIZHANG:
			Btns_huizhang.SetActive(true);
			break;
		case GuildBodyState.NORMEMBER:
			Btns_huiyuan.SetActive(true);
			break;
		case GuildBodyState.ZHANGLAO:
		case GuildBodyState.FUHUIZHANG:
			Btns_other.SetActive(true);
			break;
		default:break;
		}

		playerName.text = Name;
		EditplayerID = ID;
	}

	void AddFriend()
	{
		Debug.Log("AddFriend");
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
		// EditplayerID is parsed as an int, and a non-numeric id throws a FormatException.
		ServerFriend.Instance.AddFriend(int.Parse(EditplayerID));
	}
	
	/// <summary>
	/// Removes itself, shows the localized success text and closes the overlay.
	/// </summary>
	void ServerAddFriendOKCallBack(int roleid)
	{
		ServerFriend.Instance.serverAddFriendOKCallBack -= this.ServerAddFriendOKCallBack;
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));		
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();	
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
	}


	void ChangeHuiZhang()//转入盟主
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, "Are you sure transferrer Guild Leader to this player?");		
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		
		GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickChangeConfirmCallBacks;
	}

	void HandleclickChangeConfirmCallBacks()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickChangeConfirmCallBacks;
		Debug.Log("ChangeHuiZhang");
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
		ServerGuild.Instance.TurnLeader(EditplayerID);
	}

	void EditGuanZhi()	//编辑职位
	{
		Debug.Log("EditGuanZhi");
		BodyEditManager.gameObject.SetActive(true);
		// The body editor is set up before this popup closes and clears itself.
		BodyEditManager.Init(EditplayerID, playerName.text);
		CloseEditMember();
	}
	
	void TichuGongHui()	//踢出公会
	{
		// The viewer's bodyState as an int is compared with the target's bodyType. A smaller value
		// is refused, so a viewer at 1 cannot remove a target at 2, while equal values pass.
		if((int)GameGuild.Instance.bodyState < ServerGuild.Instance.GetGuildBodyByID(EditplayerID).bodyType)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "No permission");			
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, "Are you sure kicked the player out of Guild?");		
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

		GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickTiChuConfirmCallBacks;
	}
	
	void HandleclickTiChuConfirmCallBacks()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickTiChuConfirmCallBacks;
		Debug.Log("TichuGongHui");
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
		ServerGuild.Instance.FostExitGuild(EditplayerID);
	}

	public void CloseEditMember()
	{
		Debug.Log("CloseEditMember");
		Clear();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only two groups are hidden here; Init resets all three.
	/// </summary>
	public void Clear()
	{
		Btns_huiyuan.SetActive(false);
		Btns_huizhang.SetActive(false);
	}
}
