/*
 * Fills one friend or friend-request entry and stores the playerId in roleId. The refuse and agree
 * handlers pass roleId on to GameUI_GameMainUIFriend. Init also sets the signature;
 * InitRequestFriend does not.
 */
using UnityEngine;

public class GameUI_Ctrl_MainUIFriend : MonoBehaviour 
{
	public UITexture tx_Friend_Icon;
	public UILabel label_Friend_Name;
	public UILabel label_Friend_Signature;
	public UILabel label_Friend_LoginTime;
	public UISprite sprite_Friend_Sex;

	/// <summary>
	/// Stays -1 until Init or InitRequestFriend has run.
	/// </summary>
	private int roleId = -1;
	
	public int RoleId
	{
		get { return roleId; }
	}

	void OnDestroy()
	{
		sprite_Friend_Sex = null;
		tx_Friend_Icon = null;
	}

	public void Init(ServerFriendCtrl ctrl)
	{
		roleId = ctrl.playerId;
		label_Friend_Name.text = ctrl.name;
		label_Friend_Signature.text = ctrl.signature;
		// Gender 0 selects the "nv" sprite and any other value selects "nan". MakePixelPerfect
		// then resizes the sprite to match it.
		sprite_Friend_Sex.spriteName = ctrl.gender == 0 ? "nv" : "nan";
		sprite_Friend_Sex.MakePixelPerfect();
		////设置头像
		tx_Friend_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType.ToString() + "_Icon");
	}
	public void InitRequestFriend(ServerFriendCtrl ctrl)
	{
		roleId = ctrl.playerId;
		label_Friend_Name.text = ctrl.name;
		sprite_Friend_Sex.spriteName = ctrl.gender == 0 ? "nv" : "nan";
		sprite_Friend_Sex.MakePixelPerfect();
		////设置头像
		tx_Friend_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType.ToString() + "_Icon");
	}
	/// <summary>
	/// Both handlers use the roleId stored by the last Init call.
	/// </summary>
	private void ClickRefused()
	{
		GameUI_GameMainUIFriend.Ins.RefusedFriend(roleId);
	}
	private void ClickAgreed()
	{
		GameUI_GameMainUIFriend.Ins.AgreedFriend(roleId);
	}
}
