/*
 * A row in the ranked guild list. Init looks up UnionID and fills the name, leader and leader
 * level, grade sprite, member count and rank, then picks the join or cancel button from
 * ServerGuild.applyList. The join and cancel buttons send the request and open the overlay. No
 * reply handler is registered here, so the buttons change only when Init runs again.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionList : MonoBehaviour 
{
	public string UnionID;
	public UILabel UnionName;
	public UILabel PlayerName;
	public UILabel PlayerLevel;
	public UISprite GradeIcon;
	public UILabel PlayerCount;
	public UISprite RankBG;
	public UILabel RankNO;
	public GameObject btn_EnterUnion;
	public GameObject btn_CancelApplyUnion;
	public int index;
	public int baseIndex;

	
	public void Init()
	{
		ServerGuildCtrl info = ServerGuild.Instance.GetGuildByID(UnionID);
		//联盟名字
		UnionName.text = info.guildName;

		//盟主名字
		PlayerName.text = info.leaderName;
		//盟主等级
		PlayerLevel.text = "Lv" + info.leaderLevel.ToString();
		//联盟等级图片
		GradeIcon.spriteName = "UnionRank_" + info.guildLevel;
		//联盟人数
		PlayerCount.text = info.guildNumNow + "/" + info.guildNumMax;

		//联盟排名
		RankNO.text = "No." + info.guildRank;
		// guildRank is written by the list manager as list position plus 1. Ranks 1 to 3 show the
		// background, and rank 4 and below hide it.
		if(info.guildRank > 3)
		{
			RankBG.gameObject.SetActive(false);
		}
		else
		{
			RankBG.gameObject.SetActive(true);
		}

		// Unlike the search row, there is no member-count check, so a full guild still shows the
		// join button.
		if(ServerGuild.Instance.applyList.Contains(UnionID))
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
		ServerGuild.Instance.AddGuild(UnionID);
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
	}

	void CancelApplyUnion()
	{
		Debug.Log("CancelApplyUnion btn click");
		ServerGuild.Instance.CancelAddGuild(UnionID);
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
	}

}
