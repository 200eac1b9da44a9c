/*
 * Runs the tower-climb screen: one root holding several sub-panels, of which CloseAllPanels
 * followed by one Show method leaves a single panel visible. OpenUI picks the panel from the last
 * fight result and the tower state. Replies from GameCopter events switch panels later: start
 * success, rank data and added properties. Callbacks are registered in Awake and removed in
 * CloseUI, which also restores the bottom menu, releases the sub-controllers and destroys the
 * screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameUI_GameCopter : GameUI
{
    public static GameUI_GameCopter instance;
    public GameUI_Ctrl_CopterStart startCtrl;
    public GameUI_Ctrl_CopterTiQianAward aheardAwardCtrl;
    public GameUI_Ctrl_CopterItemManager itemManagerCtrl;
    public GameUI_Ctrl_CopterSuccessManager successAwardManagerCtrl;
    public GameUI_Ctrl_CopterPropertyExchange propertyExchangeCtrl;
    public GameUI_Ctrl_CopterSuccessNotGetAward successNotAwardManagerCtrl;
    public GameUI_Ctrl_CopterFailure failureManagerCtrl;
    public GameUI_Ctrl_CopterRankManager rankManagerCtrl;
    public GameObject towerZhenRongObj;
    public UIButtonMessage closeBtMsg;
    public TowerPanelType panelType;
    public GameObject normalTitle;

    public delegate void StartCopterOkCallBack();
    public event StartCopterOkCallBack startCopterOkCallBack;

    #region 生命周期
    // Use this for initialization
    public void Awake()
    {
        instance = this;
        InitCallBack();
        PlayerUIAnimation();
    }

    /// <summary>
    /// 释放各种资源
    /// </summary>
    private void Release()
    {
        startCtrl.Release();
        itemManagerCtrl.Release();
        successAwardManagerCtrl.Release();
        propertyExchangeCtrl.Release();
        rankManagerCtrl.Release();
    }


    void Start()
    {
        // Opening runs from Start, after Awake has registered the GameCopter callbacks.
        OpenUI(GameUIType.NONE);        
    }
    #endregion

    #region 回调
    /// <summary>
    /// 初始化回调
    /// </summary>
    public override void InitCallBack()
    {
        base.InitCallBack();
        GameCopter.Instance.gameStartCopterOkCallBack += Instance_gameStartCopterOkCallBack;
        GameCopter.Instance.gameCopterRankOkCallBack += Instance_gameCopterRankOkCallBack;
        GameCopter.Instance.gameCopterViewFormationOkCallBack += Instance_gameCopterViewFormationOkCallBack;
        GameCopter.Instance.gameAddPropertyOkCallBack += Instance_gameAddPropertyOkCallBack;
    }

    /// <summary>
    /// 卸载回调
    /// </summary>
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameCopter.Instance.gameStartCopterOkCallBack -= Instance_gameStartCopterOkCallBack;
        GameCopter.Instance.gameCopterRankOkCallBack -= Instance_gameCopterRankOkCallBack;
        GameCopter.Instance.gameCopterViewFormationOkCallBack -= Instance_gameCopterViewFormationOkCallBack;
        GameCopter.Instance.gameAddPropertyOkCallBack -= Instance_gameAddPropertyOkCallBack;
    }
    #endregion

	#region 公用
	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI (_type);
        // The bottom menu is lowered while this screen is open; CloseUI raises it again.
        GameUI_DownMenu.Ins.Low();

        // The drop display runs first, and the branch below may then replace the list panel, since
        // each Show method first closes all panels.
        if (GameCopter.Instance.IfHasRandomDropAward())
        {
            ShowRandomDropAwardPanel();
        }
        //没有兑换层、被杀死了、胜利了，在5层
        if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult && HxSingleton<FightResultManager>.Ins.types == FightType.WuShenTa && HxSingleton<FightResultManager>.Ins.isSuccess &&
            GameCopter.Instance.tower.floor > 0 && GameCopter.Instance.tower.floor % 5 == 0)
        {
            // This is reached only after a tower win on a positive floor divisible by 5; floor 10
            // qualifies, floor 7 does not. Either award check selects the award panel.
            if (GameCopter.Instance.IfHasTopPointsAward() || GameCopter.Instance.IfHas5LayerAward())
            {
                ShowSuccessAwardPanel();
            }
            else
            {
                ShowSuccessNotAwardPanel();
            }
        }
        else if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult && HxSingleton<FightResultManager>.Ins.types == FightType.WuShenTa && !HxSingleton<FightResultManager>.Ins.isSuccess)
        {
            // A lost tower fight shows the failure panel.
            ShowFailurePanel();
        }
        //刚进战斗层
        else if (GameCopter.Instance.IfShowStartPanel())
        {
            // The start panel takes priority over the ahead-award and property-exchange panels,
            // which also require a pending fight result.
            ShowStartCopterPanel();
        }
        //兑换界面，提交界面
        else if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult && GameCopter.Instance.IfShowAheadAwardPanel())
        {
            ShowAheardAwardPanel();
        }
        else if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult && GameCopter.Instance.IfShowPropertyExchangePanel())
        {
            ShowPropertyExchangePanel();
        }
        else
        {
            // The list panel is the fallback when no other condition holds.
            ShowListPanel();
        }
    }

    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public void ClickClose()
    {
        // Clearing the fight type means the win and loss branches of OpenUI will not match on a
        // later open; the ahead-award and exchange branches check ifNeedShowFightResult but not
        // the fight type.
        ResumeUIState();
        CloseUI(GameUIType.NONE);
    }

    public void ResumeUIState()
    {
        HxSingleton<FightResultManager>.Ins.types = FightType.None;
    }

    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public override void CloseUI(GameUIType _type)
    {
        /// 调用父函数
        base.CloseUI(_type);
        GameUI_DownMenu.Ins.High();
        // Callbacks are removed here before the object is destroyed.
        UnitCallBack();
        GameCopter.Instance.isCopterWin = false;
        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
	#endregion

    #region 事件处理
    /// <summary>
    /// 显示排名信息
    /// </summary>
    public void ShowTowerRank(GameObject obj)
    {
        panelType = TowerPanelType.StartPanel;
        // The button name is parsed as a tab number: 0 to 3 map to ONE to FOUR, any other number
        // leaves ONE, and a non-numeric name makes int.Parse throw.
        int index = int.Parse(obj.name);
        TowerRankType type = TowerRankType.ONE;

        //0:实力榜，1：最高层榜，2：战力榜
        switch (index)
        {
            case 0:
                type = TowerRankType.ONE;
                break;
            case 1:
                type = TowerRankType.TWO;
                break;
            case 2:
                type = TowerRankType.THREE;
                break;
            case 3:
                type = TowerRankType.FOUR;
                break;
        }

        GetTowerRankInfo(type);
    }
    #endregion

    #region 功能函数
    public void GetTowerRankInfo(TowerRankType type)
    {
        // Rank data is cached per type; on a miss a request is sent and the reply reaches
        // ShowTowerRankPanel through gameCopterRankOkCallBack.
        if (!GameCopter.Instance.towerRankDic.ContainsKey(type))
        {
            GameCopter.Instance.GetTowerRankInfo(type);
        }
        else
        {
            ShowTowerRankPanel(type);
        }
    }


    private void Instance_gameCopterRankOkCallBack(TowerRankType type)
    {
        ShowTowerRankPanel(type);
    }

    public void ShowTowerRankPanel(TowerRankType type)
    {
        CloseAllPanels();
        normalTitle.SetActive(false);
        closeBtMsg.gameObject.SetActive(true);
        // On the rank panel the close button messages the rank controller instead of this screen.
        closeBtMsg.target = rankManagerCtrl.gameObject;
        // CloseAllPanels deactivates the rank controller's parent, so the parent is reactivated
        // here along with the controller.
        if (!rankManagerCtrl.gameObject.activeInHierarchy)
        {
            rankManagerCtrl.transform.parent.gameObject.SetActive(true);
            rankManagerCtrl.transform.gameObject.SetActive(true);
        }


        rankManagerCtrl.SetTab(type);
    }

    public void ShowStartCopterPanel()
    {
        CloseAllPanels();
        normalTitle.SetActive(true);
        closeBtMsg.gameObject.SetActive(true);
        closeBtMsg.target = gameObject;
        startCtrl.gameObject.SetActive(true);
        startCtrl.Init();
        closeBtMsg.target = gameObject;
        // functionName is assigned only here, so the other panels that retarget the button keep
        // whatever function name is current.
        closeBtMsg.functionName = "ClickClose";
    }

    public void ShowAheardAwardPanel()
    {
        CloseAllPanels();
        // The close button is hidden on the ahead-award, property-exchange and success panels.
        closeBtMsg.gameObject.SetActive(false);
        aheardAwardCtrl.gameObject.SetActive(true);
        aheardAwardCtrl.Init();
    }

    public void ShowListPanel()
    {
        CloseAllPanels();
        closeBtMsg.gameObject.SetActive(true);
        closeBtMsg.target = gameObject;
        itemManagerCtrl.gameObject.SetActive(true);
        itemManagerCtrl.Init();
    }

    public void ShowPropertyExchangePanel()
    {
        CloseAllPanels();
        closeBtMsg.gameObject.SetActive(false);
        propertyExchangeCtrl.gameObject.SetActive(true);
        propertyExchangeCtrl.Init();
    }

    public void ShowSuccessAwardPanel()
    {
        CloseAllPanels();
        closeBtMsg.gameObject.SetActive(false);
        successAwardManagerCtrl.gameObject.SetActive(true);
        successAwardManagerCtrl.Init();
    }

    public void ShowSuccessNotAwardPanel()
    {
        CloseAllPanels();
        closeBtMsg.gameObject.SetActive(false);
        successNotAwardManagerCtrl.gameObject.SetActive(true);
        successNotAwardManagerCtrl.Init();
    }

    public void ShowFailurePanel()
    {
        // The failure panel leaves the close button in whatever state the previous panel set.
        CloseAllPanels();
        failureManagerCtrl.gameObject.SetActive(true);
        failureManagerCtrl.Init();
    }

    public void ShowRandomDropAwardPanel()
    {
        ShowListPanel();
        List<DropCtrl> dropCtrlArr = new List<DropCtrl>();
        // The tower's random drops are copied, converted by ServerDrops and GameDrop, and then
        // displayed under this screen's transform.
        if (GameCopter.Instance.tower.randomDrop.Count > 0)
        {
            dropCtrlArr.AddRange(GameCopter.Instance.tower.randomDrop);
        }
        List<GameDropCtrl> gameDropCtrlArr = ServerDrops.Instance.CheckDrop(dropCtrlArr);
        GameDrop.Instance.CheckDrop(gameDropCtrlArr);
        GameTools.ShowDrops(gameDropCtrlArr, this.transform);
        // One-shot subscription: the handler only removes itself.
        GameUI_GameGetItem.ins.getItemOverCallBack += GetDropItemOverCallBack;
    }

    private void GetDropItemOverCallBack()
    {
        GameUI_GameGetItem.ins.getItemOverCallBack -= GetDropItemOverCallBack;
    }

    public void StartCopter()
    {
        GameCopter.Instance.StartCopter();
    }
    #endregion

    #region 回调处理
    /// <summary>
    /// 开始爬塔成功回调
    /// </summary>
    private void Instance_gameStartCopterOkCallBack()
    {
        CloseAllPanels();
        if(GameCopter.Instance.IfShowAheadAwardPanel())
        {
            ShowAheardAwardPanel();
        }
        else
        {
            ShowListPanel();
        }

        // Subscribers are notified after the new panel is shown.
        if (startCopterOkCallBack != null)
        {
            startCopterOkCallBack();
        }
    }

    private void CloseAllPanels()
    {
        startCtrl.gameObject.SetActive(false);
        // Parts inside the start panel are hidden too: the achievement manager's parent, the group
        // manager and the rank info object.
        startCtrl.chengJiuManaer.transform.parent.gameObject.SetActive(false);
        startCtrl.gropManager.gameObject.SetActive(false);
        startCtrl.rankInfoObj.SetActive(false);
        aheardAwardCtrl.gameObject.SetActive(false);
        itemManagerCtrl.gameObject.SetActive(false);
        successAwardManagerCtrl.gameObject.SetActive(false);
        successNotAwardManagerCtrl.gameObject.SetActive(false);
        propertyExchangeCtrl.gameObject.SetActive(false);
        failureManagerCtrl.gameObject.SetActive(false);
        // The rank controller's parent is hidden rather than the controller itself, which is why
        // ShowTowerRankPanel checks activeInHierarchy.
        rankManagerCtrl.transform.parent.gameObject.SetActive(false);
    }

    private void Instance_gameCopterViewFormationOkCallBack()
    {

    }

    private void Instance_gameAddPropertyOkCallBack()
    {
        CloseAllPanels();
        // After a property exchange succeeds the player is returned to the list panel.
        ShowListPanel();
    }
    #endregion
}
