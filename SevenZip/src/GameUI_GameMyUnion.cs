/*
 * Runs the union screen, which switches between three panels: member list, union info and
 * applications. Each panel has its own tab, and only one panel is shown at a time. Awake stores
 * the instance in Ins and calls Init, which subscribes the server callbacks and asks ServerGuild
 * for the member list. The reply decides whether the applications tab is shown, and the screen
 * then opens on the info panel. The other server replies close the GameUI_Neting UI and refresh or
 * switch panels. Closing the screen clears the managers and tabs, then destroys the object.
 */
using UnityEngine;

public class GameUI_GameMyUnion : GameUI
{
    public static GameUI_GameMyUnion Ins;

    public GameUI_Ctrl_UnionMenberListManager UnionMenberListManager;//联盟成员

    public GameUI_Ctrl_UnionInfoManager UnionInfoManager;//联盟信息   
    public GameUI_Ctrl_UnionCheckManager UnionCheckManager;   //申请资料
    
    public GameUI_Ctrl_UnionMemberEdit MemberEditManager;//联盟成员信息编辑框

    public GameUI_Ctrl_BiaoQian MyUnionBiaoQian;//我的联盟 的标签
    public GameUI_Ctrl_BiaoQian CheckBiaoQian;//申请资料 的标签
    public GameUI_Ctrl_BiaoQian MenberBiaoQian;//联盟成员 的标签

	public UILabel Count;//联盟的人数


    void Awake()
    {
        Ins = this;

        Init();
    }


    void Clear()
    {
        UnionMenberListManager.Clear();   //联盟成员

        UnionInfoManager.Clear();   //联盟信息   
        UnionCheckManager.Clear();   //申请资料

        MyUnionBiaoQian.Clear();   //我的联盟 的标签
        CheckBiaoQian.Clear();   //申请资料 的标签
        MenberBiaoQian.Clear();   //联盟成员 的标签

        // Runs after the managers drop their content, so that assets they held can be released
        // before a forced garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void Init()
    {
        // Kept hidden until GuildBadyCallBack learns from the member-list reply whether it may be
        // shown.
        CheckBiaoQian.gameObject.SetActive(false);
        InitCallBack();

        PlayerUIAnimation();

        // The request is sent after InitCallBack so the reply reaches GuildBadyCallBack.
        ServerGuild.Instance.GetGuildBodyList();
    }

    public override void CloseUI(GameUIType type)
    {
        // Ignores the requested type: Close first clears and destroys this object, and then the
        // base is always told NONE.
        Close();
        base.CloseUI(GameUIType.NONE);
    }

    public void ClickClose()
    {
        // Cleared on both list managers before closing.
        this.UnionMenberListManager.needChange = false;
        this.UnionCheckManager.needChange = false;
        CloseUI(GameUIType.NONE);
    }

    void Close()
    {
        Clear();
        Destroy(this.gameObject);
    }

    public override void HideUI()
    {
        // Only the first child is toggled, so the root object, its callbacks and Ins stay alive
        // while hidden.
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    #region UI的 事件

    public override void InitCallBack()
    {
        // GuildBadyCallBack is not removed in UnitCallBack, because it unsubscribes itself after
        // its first call.
        ServerGuild.Instance.getGuildBodyListCallBack += GuildBadyCallBack;
        ServerGuild.Instance.exitGuildOKCallBack += ExitGuildOKCallBack;
        ServerGuild.Instance.editBoardCallBack += EditBoardCallBack;
        ServerGuild.Instance.agreeApplyCallBack += AgreeCallBack;
        ServerGuild.Instance.disagreeApplyCallBack += DisagreeCallBack;
        ServerFriend.Instance.serverAddFriendOKCallBack += ServerAddFriendOKCallBack;
        ServerGuild.Instance.turnLeaderCallBack += TurnLeaderCallBack;
        ServerGuild.Instance.fostExitGuildCallBack += fostExitGuild;
        GameGuild.Instance.gameSetGuildBodyStateCallBack += SetBodyStateCallBack;
    }
	
    public override void UnitCallBack()
    {
		ServerGuild.Instance.exitGuildOKCallBack -= ExitGuildOKCallBack;
		ServerGuild.Instance.editBoardCallBack -= EditBoardCallBack;
        ServerGuild.Instance.agreeApplyCallBack -= AgreeCallBack;
        ServerGuild.Instance.disagreeApplyCallBack -= DisagreeCallBack;
		ServerFriend.Instance.serverAddFriendOKCallBack -= ServerAddFriendOKCallBack;
        ServerGuild.Instance.turnLeaderCallBack -= TurnLeaderCallBack;
        ServerGuild.Instance.fostExitGuildCallBack -= fostExitGuild;
		GameGuild.Instance.gameSetGuildBodyStateCallBack -= SetBodyStateCallBack;
    }

	void fostExitGuild ()
	{
		// Goes through the static Ins, so it acts on the most recently awoken screen.
		Ins.TurnToMenberListUnion ();
		MemberEditManager.CloseEditMember ();
		GameUI_Neting.Ins.CloseUI (GameUIType.NONE);
	}

    void TurnLeaderCallBack()
    {
        Ins.TurnToMenberListUnion();
        MemberEditManager.CloseEditMember();
        // Hides the applications tab after the leader change.
        CheckBiaoQian.gameObject.SetActive(false);
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }


    void ServerAddFriendOKCallBack(int roleid)
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }
    
    //成功同意了别人的申请
    void AgreeCallBack()
    {
        // Reloads the application list after an accept, and the same after a reject in
        // DisagreeCallBack.
        UnionCheckManager.Init();
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }

    void DisagreeCallBack()
    {
        UnionCheckManager.Init();
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }


    void EditBoardCallBack()
    {
        Ins.TurnToUnionInfo();
		// Hides the notice editor after the board edit is saved.
		UnionInfoManager.UnionEditNotice.gameObject.SetActive (false);
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }

    void GuildBadyCallBack(bool ishuizhang)
    {
        // One-shot handler: it removes itself first, so a later member-list reply does not re-run
        // this tab setup.
        ServerGuild.Instance.getGuildBodyListCallBack -= GuildBadyCallBack;

        if (ishuizhang)
        {
            // Subscribed before GetApplierList is sent, so the reply reaches GuildApplierCallBack,
            // which then opens the info panel. Both branches end on TurnToUnionInfo.
            ServerGuild.Instance.getApplierListCallBack += GuildApplierCallBack;
            ServerGuild.Instance.GetApplierList();
            CheckBiaoQian.gameObject.SetActive(true);
        }
        else
        {
            CheckBiaoQian.gameObject.SetActive(false);
            TurnToUnionInfo();
        }
    }

    void GuildApplierCallBack()
    {
        // Also one-shot, like GuildBadyCallBack.
        ServerGuild.Instance.getApplierListCallBack -= GuildApplierCallBack;
        TurnToUnionInfo();
    }

    void SetBodyStateCallBack()
    {
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
		MemberEditManager.BodyEditManager.CloseEditBody ();
        TurnToMenberListUnion();
    }

    void ExitGuildOKCallBack()
    {
        // The screen is closed before the confirmation is shown.
        CloseUI(GameUIType.NONE);
		GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Quit Successfully");
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
       
    }
    #endregion

    #region 功能函数
    //跳转到查看联盟信息
    public void TurnToUnionInfo()
    {
        // Each TurnTo method activates exactly one of the three panels and Inits it. It selects
        // the matching tab, deselects the other two, and shows Count only on the member list.
        UnionMenberListManager.gameObject.SetActive(false);
        UnionInfoManager.gameObject.SetActive(true);
        UnionCheckManager.gameObject.SetActive(false);
        UnionInfoManager.Init();
        MyUnionBiaoQian.Choose();
        CheckBiaoQian.UnChoose();
        MenberBiaoQian.UnChoose();

		Count.gameObject.SetActive (false);
    }

    //跳转到申请列表
    public void TurnToUnionCheck()
    {
        UnionMenberListManager.gameObject.SetActive(false);
        UnionInfoManager.gameObject.SetActive(false);
        UnionCheckManager.gameObject.SetActive(true);
        UnionCheckManager.Init();
		MyUnionBiaoQian.UnChoose ();
        CheckBiaoQian.Choose();
		MenberBiaoQian.UnChoose ();

		Count.gameObject.SetActive (false);
    }


    //跳转到联盟成员列表
    public void TurnToMenberListUnion()
    {
        UnionMenberListManager.gameObject.SetActive(true);
        UnionInfoManager.gameObject.SetActive(false);
        UnionCheckManager.gameObject.SetActive(false);
        UnionMenberListManager.Init();
        MyUnionBiaoQian.UnChoose();
        CheckBiaoQian.UnChoose();
        MenberBiaoQian.Choose();

		// Shows the current member count over the maximum. For example, 12 entries in
		// guildBodyList with guildNumMax 30 gives "12/30".
		Count.text = ServerGuild.Instance.guildBodyList.Count+"/"+ServerGuild.Instance.MyGuildInfo.guildNumMax;
		Count.gameObject.SetActive (true);
    }

    #endregion
}
