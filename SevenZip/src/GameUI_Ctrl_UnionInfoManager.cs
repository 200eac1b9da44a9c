/*
 * Shows the player's own guild from ServerGuild.MyGuildInfo and handles its action buttons. Init
 * fills the name, grade sprite, leader, notice and record list from that local data. Only a player
 * with ServerGuild.ishuizhang set can open the notice editor. Leaving the guild goes through a
 * confirm dialog whose handler is added on request and removed when confirm is clicked.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionInfoManager : MonoBehaviour 
{
	public UILabel UnionName;
	public UISprite UnionGradeSprite;
	public UILabel UnionPlayerName;
    public UILabel UnionNotice;
	public UILabel UnionNoticeTitle;
    public GameObject UnionRecord;
	public UILabel EmptyRecordTag;
	public UILabel EmptyBoardTag;
	public int index;
	public int baseIndex;
	public GameUI_Ctrl_UnionNoticeEdit UnionEditNotice;

	public void Init()
	{
		//以本地数据刷新界面
		ServerMainGuildCtrl info = ServerGuild.Instance.MyGuildInfo;

		//联盟名字
		UnionName.text = info.guildName;
		//联盟等级图片
		UnionGradeSprite.spriteName = "UnionRank_" + info.guildLevel;
		//盟主名字
        UnionPlayerName.text = info.leaderName;
		//联盟公告
        UnionNotice.text = info.board;
		// An empty board shows the placeholder tag instead of the notice title.
		if(info.board == string.Empty)
		{
			EmptyBoardTag.enabled = true;
			UnionNoticeTitle.enabled = false;
		}
		else
		{
			EmptyBoardTag.enabled = false;
			UnionNoticeTitle.enabled = true;
		}

		//联盟记录
		for(int i = 0; i < info.infos.Count; i++)
		{
			// Record i goes into child i of UnionRecord, so there must be at least as many
			// children as records. Children past the record count are not changed here.
			UnionRecord.transform.GetChild(i).gameObject.SetActive(true);
			UnionRecord.transform.GetChild(i).GetComponent<UILabel>().text = info.infos[i];
		}
		// The table is laid out again because the record texts and visibility have changed.
		UnionRecord.GetComponent<UITable>().repositionNow = true;
		if(info.infos.Count == 0)
		{
			EmptyRecordTag.enabled = true;
		}
		else
		{
			EmptyRecordTag.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
        
	}

	public void Clear()
	{

	}
	
	void UnionActivity()//工会活动
	{
		Debug.Log("UnionActivity");
		GameUI_Con_MyGuildActivity.Ins.InstanceUIObj();
		GameUI_UnionHuodong.Ins.Open(GameUI_Con_MyGuildActivity.Ins.curType);
		GameUI_Con_MyGuildActivity.Ins.ResetOpenUIType();
	}
	/// <summary>
	/// Players without the leader flag get a popup and nothing else. Otherwise the editor opens
	/// with the notice text currently shown.
	/// </summary>
	void ChangeNotice()//修改公会公告
	{
		if(!ServerGuild.Instance.ishuizhang)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "You have no permission to modify the announcement!");		
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		Debug.Log("ChangeNotice");
		UnionEditNotice.Init(UnionNotice.text);
		UnionEditNotice.gameObject.SetActive(true);

	}
	void LeaveUnion()//离开工会
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, "Are you sure you quit the guild?");		
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

		// The handler stays registered until confirm is clicked, and it unsubscribes itself on
		// that click.
		GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
	}

	void HandleclickConfirmCallBack ()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
		Debug.Log("LeaveUnion");
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
		ServerGuild.Instance.ExitGuild();
	}

	/// <summary>
	/// All UI is closed before the management screen opens.
	/// </summary>
	void UnionManage()//工会管理
	{
		Debug.Log("UnionManage");
		GameUI_MainManager.CloseAllUI();
		GameUI_Con_UnionLevelup.Ins.InstanceUIObj();
	}
}
