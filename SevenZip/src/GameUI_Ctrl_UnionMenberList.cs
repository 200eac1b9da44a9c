/*
 * A member row. Init looks up PlayerID in ServerGuild and fills the name, gender sprite, portrait,
 * sign, rank sprite and last-login text. EditMember opens the shared member edit popup for this
 * player, except when the row is the local player.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionMenberList : MonoBehaviour 
{
	public string PlayerID;
	public UILabel PlayerName;
	public UISprite GenderIcon;
	public UITexture FaceIcon;
	public UILabel PlayerSign;
	public UISprite PlayerRank;
	public UILabel LoginTime;

	public GameUI_Ctrl_UnionMemberEdit MemberEditManager;
	public int index;
	public int baseIndex;
	
	public void Init()
	{
		//以id获取数据
		ServerGuildBodyCtrl info = ServerGuild.Instance.GetGuildBodyByID(PlayerID);
		PlayerName.text = info.playerName;
		// A playerSex of 0 gives "nv", and any other value gives "nan".
		GenderIcon.spriteName = (info.playerSex == 0 ? "nv" : "nan");
		GenderIcon.MakePixelPerfect();
		FaceIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(info.iconType + "_Icon");
		PlayerSign.text = info.sign;
		PlayerRank.spriteName = "bodystate_" + info.bodyType;
		PlayerRank.MakePixelPerfect();
		// A playerState of 0 shows nothing, and 3 shows "online 3 days before".
		if(info.playerState == 0)
		{
			LoginTime.text = string.Empty;
		}
		else
		{
			LoginTime.text = "online " + info.playerState + " days before";
		}
	}

	/// <summary>
	/// Drops the widget references, so Init needs them assigned again after this.
	/// </summary>
	public void Clear()
	{
		PlayerID = null;
		PlayerName = null;
		GenderIcon = null;
		FaceIcon = null;
		PlayerSign = null;
		PlayerRank = null;
		LoginTime = null;
	}

	void EditMember()	//查看联盟成员
	{
		Debug.Log("EditMember");
		// Compares the row's id with the local player's id to block acting on yourself.
		if(PlayerID == GamePlayer.Instance.data.playerId)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "You can't operate to yourself!");			
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		MemberEditManager.gameObject.SetActive(true);
		MemberEditManager.Init(PlayerID, PlayerName.text);
	}
}
