/*
 * Shows the guild screen. On open it subscribes to guild server replies, shows a network wait
 * indicator and requests the guild list; the list reply removes the indicator and switches to the
 * list tab. Three tabs each show one manager and mark its label. Join and cancel replies refresh
 * the buttons of whichever list is visible. Creating a guild closes this screen, deducts the
 * configured gem cost locally and opens the my-guild screen once the player's guild is fetched.
 */
using UnityEngine;

public class GameUI_GameUnion : GameUI
{
    public static GameUI_GameUnion Ins = null;
    /// <summary>
    /// 存放工会list
    /// </summary>
    public GameUI_Ctrl_UnionListManager UnionListManager;

    /// <summary>
    /// 查找工会
    /// </summary>
    public GameUI_Ctrl_UnionFindManager UnionFindManager;

    /// <summary>
    /// 建立工会
    /// </summary>
    public GameUI_Ctrl_UnionBuildManager UnionBuildManager;

    /// <summary>
    ///  存放标签
    /// </summary>
    public GameUI_Ctrl_BiaoQian UnionListBiaoQian;

    /// <summary>
    /// 查找标签
    /// </summary>
    public GameUI_Ctrl_BiaoQian FindUnionBiaoQian;

    /// <summary>
    /// 建立标签
    /// </summary>
    public GameUI_Ctrl_BiaoQian BuildUnionBiaoQian;

	// Use this for initialization
	void Awake () 
    {
        Ins = this;
        Init();
	}

    /// <summary>
    /// Releases every manager and label, removes the server callbacks, then unloads unused assets
    /// and forces a GC.
    /// </summary>
    void Clear()
    {
        UnionListManager.Clear();
        UnionFindManager.Clear();
        UnionBuildManager.Clear();
        UnionListBiaoQian.Clear();
        FindUnionBiaoQian.Clear();
        BuildUnionBiaoQian.Clear();
        UnitCallBack();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void Init()
    {
        InitCallBack();
        PlayerUIAnimation();
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerGuild.Instance.GetGuildList();
    }

    public override void CloseUI(GameUIType type)
    {
        // Unity defers Destroy to the end of the frame, so base.CloseUI still runs on a live
        // object.
        Close();
        base.CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 点击 关闭按钮
    /// </summary>
    public void ClickClose()
    {
        // needChange is cleared on both lists before the screen closes.
        UnionListManager.needChange = false;
        UnionFindManager.needChange = false;
        CloseUI(GameUIType.NONE);
    }

    void Close()
    {
        Clear();
        Destroy(gameObject);
    }

    public override void HideUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// 添加回调事件
    /// </summary>
    public override void InitCallBack()
    {
        // getGuildListOKCallBack is removed by GetUnionListCallBack when the reply arrives, so
        // UnitCallBack removes only the other three.
        ServerGuild.Instance.getGuildListOKCallBack += GetUnionListCallBack;
        ServerGuild.Instance.createGuildOKCallBack += BuildUnionCallBack;
        ServerGuild.Instance.addGuildOKCallBack += ApplyGuildCallBack;
        ServerGuild.Instance.cancelAddGuildCallBack += CancelApplyUnionCallBack;
    }

    /// <summary>
    /// 反收集回调事件
    /// </summary>
    public override void UnitCallBack()
    {
        ServerGuild.Instance.createGuildOKCallBack -= BuildUnionCallBack;
        ServerGuild.Instance.addGuildOKCallBack -= ApplyGuildCallBack;
        ServerGuild.Instance.cancelAddGuildCallBack -= CancelApplyUnionCallBack;
    }

    #region 获得工会列表事件
    void GetUnionListCallBack()
    {
        // One-shot: a later guild list reply will not switch tabs again.
        ServerGuild.Instance.getGuildListOKCallBack -= GetUnionListCallBack;
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        TurnToUnionList();
    }
    #endregion
        
    #region 建立工会事件
    void BuildUnionCallBack()
    {
        // The screen closes first, then gems are deducted: with 500 gems and guildGem 200 the
        // player is updated to 300 gems, with gold unchanged.
        CloseUI(GameUIType.NONE);
        ///成功建立公会则扣钱
       int gem = ServerPlayer.Instance.data.gem - ClientBaseConfig.Instance.data.guildGem;
       ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
       // One-shot handler; it opens the my-guild screen once the player's guild is fetched.
       ServerGuild.Instance.getMyGuildCallBack += GuildBtnCallBack;
       ServerGuild.Instance.GetMyGuild();
    }

    void GuildBtnCallBack(bool isinguild)
    {
        ServerGuild.Instance.getMyGuildCallBack -= GuildBtnCallBack;
        GameUI_Con_MyUnion.Ins.InstanceUIObj();
    }
    #endregion

    #region 申请工会事件
    void ApplyGuildCallBack()
    {
        // Only the visible manager is refreshed; a hidden one is left as it is.
        if (UnionFindManager.gameObject.activeSelf)
        {
            UnionFindManager.UpdateBtnState();
        }
        if (UnionListManager.gameObject.activeSelf)
        {
            UnionListManager.UpdateBtnState();
        }
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }

    //取消申请工会事件
    void CancelApplyUnionCallBack()
    {
        if (UnionFindManager.gameObject.activeSelf)
        {
            UnionFindManager.UpdateBtnState();
        }
        if (UnionListManager.gameObject.activeSelf)
        {
            UnionListManager.UpdateBtnState();
        }
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
    }
    #endregion

    #region 标签点击切换
    /// <summary>
    /// 转向工会列表
    /// </summary>
    public void TurnToUnionList()
    {
        // Each tab activates its manager before calling Init on it.
        UnionListManager.gameObject.SetActive(true);
        UnionFindManager.gameObject.SetActive(false);
        UnionBuildManager.gameObject.SetActive(false);
        UnionListManager.Init();
        UnionListBiaoQian.Choose();
        FindUnionBiaoQian.UnChoose();
        BuildUnionBiaoQian.UnChoose();
    }

    /// <summary>
    /// 转向查找工会
    /// </summary>
    public void TurnToFindUnion()
    {
        UnionListManager.gameObject.SetActive(false);
        UnionFindManager.gameObject.SetActive(true);
        UnionBuildManager.gameObject.SetActive(false);
        UnionFindManager.Init();
        UnionListBiaoQian.UnChoose();
        FindUnionBiaoQian.Choose();
        BuildUnionBiaoQian.UnChoose();
    }

    /// <summary>
    /// 转向建立工会
    /// </summary>
    public void TurnToBuildUnion()
    {
        UnionListManager.gameObject.SetActive(false);
        UnionFindManager.gameObject.SetActive(false);
        UnionBuildManager.gameObject.SetActive(true);
        UnionBuildManager.Init();
        UnionListBiaoQian.UnChoose();
        FindUnionBiaoQian.UnChoose();
        BuildUnionBiaoQian.Choose();
    }
    #endregion

    void OnDestroy()
    {
        // Removing a handler that is not subscribed has no effect in C#, so calling this after
        // Clear changes nothing.
        UnitCallBack();
    }
}
