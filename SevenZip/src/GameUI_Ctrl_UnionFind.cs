/*
 * A single row in the guild search results. Init looks up the guild record for UnionID in
 * ServerGuild and fills the name, leader, grade sprite, member count and the join or cancel
 * button. Join and cancel each register a handler on ServerGuild, send the request and open the
 * networking overlay. The handlers remove themselves, close the overlay and keep
 * ServerGuild.applyList in step with the buttons, so a later Init shows the same state.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionFind : MonoBehaviour
{
	public UILabel UnionName;
	public UILabel PlayerName;
	public UISprite GradeIcon;
	public UILabel PlayerCount;
	public int index;
	public int baseIndex;
	public string UnionID;

	public GameObject btn_EnterUnion;
	public GameObject btn_CancelApplyUnion;

	public UISprite RankBG;
	public UILabel RankNO;

	/// <summary>
	/// UnionID must be set before this runs. The rank widgets are always hidden in this row. A full
	/// guild hides both buttons, so a guild at 30/30 offers neither join nor cancel.
	/// </summary>
	public void Init()
	{
		RankNO.gameObject.SetActive(false);
		RankBG.gameObject.SetActive(false);

		ServerGuildCtrl info = ServerGuild.Instance.GetGuildByID(UnionID);
		UnionName.text = info.guildName;
		PlayerName.text = info.leaderName;
		GradeIcon.spriteName = "UnionRank_" + info.guildLevel;
		PlayerCount.text = info.guildNumNow + "/" + info.guildNumMax;
		if(info.guildNumNow >= info.guildNumMax)
		{
			btn_EnterUnion.SetActive(false);
			btn_CancelApplyUnion.SetActive(false);
		}
		else if(ServerGuild.Instance.applyList.Contains(UnionID))
		{
			btn_EnterUnion.SetActive(false);
			btn_CancelApplyUnion.SetActive(true);
		}
		else
		{
			btn_EnterUnion.SetActive(true);
			btn_CancelApplyUnion.SetActive(false);
		}
	}

	public void Clear()
	{
		
	}

	void EnterUnion()	//申请加入公会
	{
		Debug.Log("EnterUnion btn click");
		// Both handlers are registered, and each one removes both, so neither stays subscribed
		// whichever reply arrives.
		ServerGuild.Instance.addGuildOKCallBack += EnterUnionOKCallBack;
		ServerGuild.Instance.addGuildErrorCallBack += EnterUnionErrorCallBack;
		ServerGuild.Instance.AddGuild(UnionID);
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
	}

	/// <summary>
	/// Leaves the buttons and applyList unchanged.
	/// </summary>
	void EnterUnionErrorCallBack()
	{
		ServerGuild.Instance.addGuildOKCallBack -= EnterUnionOKCallBack;
		ServerGuild.Instance.addGuildErrorCallBack -= EnterUnionErrorCallBack;
	}

	void EnterUnionOKCallBack()
	{
		ServerGuild.Instance.addGuildOKCallBack -= EnterUnionOKCallBack;
		ServerGuild.Instance.addGuildErrorCallBack -= EnterUnionErrorCallBack;
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
		btn_EnterUnion.SetActive(false);
		btn_CancelApplyUnion.SetActive(true);
		// Recording the id makes later Init and UpdateBtnState calls show the cancel button for
		// this guild.
		ServerGuild.Instance.applyList.Add(UnionID);
	}

	void CancelApplyUnion()
	{
		Debug.Log("CancelApplyUnion btn click");
		ServerGuild.Instance.cancelAddGuildCallBack += CancelApplyUnionCallBack;
		ServerGuild.Instance.CancelAddGuild(UnionID);
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
	}

	void CancelApplyUnionCallBack()
	{
		// This handler removes itself and takes the id out of applyList, so a later Init
		// shows the join button again.
		ServerGuild.Instance.cancelAddGuildCallBack -= CancelApplyUnionCallBack;
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
		btn_EnterUnion.SetActive(true);
		btn_CancelApplyUnion.SetActive(false);
		ServerGuild.Instance.applyList.Remove(UnionID);
	}
}
