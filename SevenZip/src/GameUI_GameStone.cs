/*
 * Runs the card screen for one team slot. It shows that team's pet and equipped cards, and uses
 * fromType to switch between a gacha tab, a card bag for choosing or upgrading, and a card detail
 * view. Most actions hide this screen, open another UI and subscribe a handler that shows it again
 * and re-runs both managers' Init when that UI closes. One-shot handlers unsubscribe themselves.
 * Closing shows the player info bar again, reports team 4's card, empties the shared icon and
 * prefab lists and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

/************************
 * 冒险卡牌界面
 * 
 * *************************/
public class GameUI_GameStone : GameUI
{
    /// <summary>
    /// Assigned in Awake to the newest screen; its own detail handler and other screens reach it
    /// through this field.
    /// </summary>
    public static GameUI_GameStone instance;

    /// <summary>
    /// listIndex and teamIndex are copied into petManager before each Init; teamIndex indexes
    /// GameTeam.Instance.teams.
    /// </summary>
    public int listIndex = 0;
    public int stoneIndex;
    public int teamIndex = 1;

    public GameUI_Ctrl_TeamPetManager petManager;
    public GameUI_Ctrl_StoneSingleManager singStoneManager;

    public List<GameObject> petModels;
    public TeamPetMaker[] petMakers;

    public GameObject upObj;


    public GameObject playerInfo;

    //当前的卡牌卡牌界面状态
    public StoneFromType fromType;

    //如果是合成界面的话，保存一下属性类型；
    public List<GameProType> proTypes;

    //存储卡牌详细界面需要的布符记录
    public GameStoneCtrl detailStoneCtrl;

    //修改卡牌的布符
    public GameStoneCtrl changeStoneCtrl;

    //获得和卡牌包裹界面
    public GameObject gachaPanel;
    public GameObject bagPanel;
    public GameObject gachaTitle;
    public GameObject bagTitle;
    public GameObject upgradeTitle;
    public UISprite tab0BgSprite;
    public UISprite tab1BgSprite;
    public UISprite tab0LabelSprite;
    public UISprite tab1LabelSprite;

    /// <summary>
    /// Drops the Inspector references to tab sprites, panels and titles; CloseUI calls it last, so
    /// no tab or panel method may run after CloseUI.
    /// </summary>
    public void Release()
    {
        tab0BgSprite = null;
        tab1BgSprite = null;
        tab0LabelSprite = null;
        tab1LabelSprite = null;
        gachaPanel = null;
        bagPanel = null;
        gachaTitle = null;
        bagTitle = null ;
        upgradeTitle = null;
    }

	// Use this for initialization
	void Awake ()
    {
        // instance is set before Init and InitCallBack so that code reached from them can find the
        // screen; the player info bar is hidden while this screen is open.
        instance = this;
        Init();
        InitCallBack();
        playerInfo = GameUI_Ctrl_PlayerInfo.Ins.gameObject;
        playerInfo.SetActive(false);
        // Keeps upObj's x, takes the y of the player info's player object, and sets z to -500.
        upObj.transform.position = new Vector3(upObj.transform.position.x, GameUI_Ctrl_PlayerInfo.Ins.playerObj.gameObject.transform.position.y, -500);
        GameUI_DownMenu.Ins.Low();
	}

    void Start()
    {
        PlayerUIAnimation();
    }

    public override void Init()
    {
        // Each Init starts on team slot 4 and list index 0, whatever was selected before.
        teamIndex = 4;
        listIndex = 0;
        petManager.listIndex = listIndex;
        petManager.teamIndex = 4;
        petManager.Init();
        singStoneManager.Init();
    }

    public void ClickPetListCtrl(GameObject obj)
    {
        GameUI_Ctrl_TeamPet ctrl = obj.GetComponent<GameUI_Ctrl_TeamPet>();
        // A team that is still locked at the player's level ignores the click, so the selection
        // and both managers stay as they were.
        if (!ClientBaseConfig.Instance.data.BeTeamOpen(ctrl.teamIndex, GamePlayer.Instance.data.playerLevel))
        {
           return; ;
        }
        teamIndex = ctrl.teamIndex;
        listIndex = ctrl.index;
        petManager.listIndex = listIndex;
        petManager.teamIndex = ctrl.teamIndex;
        petManager.Init();
        singStoneManager.Init();
    }

    public void ClickChange()
    {
        if (ClientBaseConfig.Instance.data.BeTeamOpen(teamIndex, GamePlayer.Instance.data.playerLevel))
        {
            OpenChoosePet();
        }
        else
        {
            // A locked team shows a notice instead of opening the pet chooser.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_220));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void OpenChoosePet()
    {
        GameUI_Con_Choose_Pet.bagType = PetBagType.STONE;
        GameUI_Con_Choose_Pet.removeList.Clear();
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        // Both handlers are added together and each removes both, so whichever reply comes first
        // leaves none behind for the next open.
        GameUI_GamePetChoose.instance.choosePetOverCallBack += ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChoosePetCancelCallBack;
        HideUI();
    }

    void ChoosePetOverCallBack(string id)
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChoosePetCancelCallBack;
        AppearUI();
        // The screen reappears before SetTeam; SetTeam's OK callback then refreshes petManager
        // with the chosen pet id.
        GameTeam.Instance.SetTeam(teamIndex, id);
    }

    void ChoosePetCancelCallBack()
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChoosePetCancelCallBack;
        AppearUI();
    }

    /// <summary>
    /// 选择一个卡牌
    /// </summary>
    /// <param name="obj"></param>
    public void ClickEquipment(GameObject obj)
    {
        // The clicked object's name must have a digit at index 5, counted from 1: '3' gives
        // stoneIndex 2. int.Parse throws on a non-digit, and Substring throws on a name shorter
        // than six characters.
        int index = int.Parse(obj.name.Substring(5, 1));
        stoneIndex = index - 1;
        // A team with no card ignores card slot clicks.
        if (GameTeam.Instance.teams[teamIndex].card == null)
        {
            return;
        }
        GameStoneCtrl ctrl = GameTeam.Instance.teams[teamIndex].stones[stoneIndex];
        // An empty slot opens the bag in choose mode; a filled slot stores that card as both the
        // detail and change target and opens its detail view.
        if (ctrl == null)
        {
            HideUI();
            GameUI_Con_Bag_Stone.Ins.SetData(StoneFromType.BagChooseStone);
            GameUI_Con_Bag_Stone.Ins.InstanceUIObj();
        }
        else
        {
            changeStoneCtrl = ctrl;
            detailStoneCtrl = ctrl;
            HideUI();
            GameUI_Con_Detail.Ins.SetData(ctrl, StoneFromType.UIStone);
            GameUI_Con_Detail.Ins.InstanceUIObj();
        }
    }

    public void OpenGameStonePanel(StoneFromType type, List<GameProType> proTypes, GameStoneCtrl stone)
    {
        // The mode and data are stored before OpenUI because OpenUI's switch reads fromType.
        this.fromType = type;
        this.proTypes = proTypes;
        changeStoneCtrl = stone;
        OpenUI(GameUIType.NONE);
    }

    /// <summary>
    ///  显示详细界面
    /// </summary>
    /// <param name="type"></param>
    /// <param name="stone"></param>
    public void OpenStoneDetailPanel(StoneFromType type, GameStoneCtrl stone)
    {
        this.fromType = type;
        detailStoneCtrl = stone;
        OpenUI(GameUIType.NONE);
    }

    #region 重写父类方法
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        Open();
        // Modes not listed leave every panel as it is. UIStone skips the open animation, hides the
        // gacha panel and shows detail for detailStoneCtrl.
        switch (fromType)
        {
            case StoneFromType.BagUpgradeStone:
                PlayerUIAnimation();
                OpenBagPanelForUpgrade();
                break;
            case StoneFromType.BagChooseStone:
                PlayerUIAnimation();
                OpenBagPanelForChoose();
                break;
            case StoneFromType.GachaStone:
                PlayerUIAnimation();
                OpenGachaPanel();
                break;
            case StoneFromType.UIStone:
                gachaPanel.SetActive(false);
                OpenDetailPanel();
                break;
        }
    }

    public override void CloseUI(GameUIType type)
    {
        // Close restores the main menu and empties the caches. The atlas is released and the down
        // menu raised, references are dropped and the object destroyed, then unused assets are
        // unloaded and a GC is forced.
        base.CloseUI(type);
        Close();
        GameTools.ReleaseAtlas(gameObject);
        GameUI_DownMenu.Ins.High();
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void Open()
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameUI_MainManager.uiManager.MainMenuHide();
    }

    public void Close()
    {
        // Slot 4 is where Init starts; if it holds a card, its id is passed on when the screen
        // closes.
        if (GameTeam.Instance.teams[4].card != null)
        {
            GameUI_CallBack.Instance.ZhengRongSelectPet( GameTeam.Instance.teams[4].card.id);
        }
        playerInfo.SetActive(true);
        playerInfo.GetComponent<GameUI_Ctrl_PlayerInfo>().CheckFight();
        uiCtrl.SetActive(false);
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        GameUI_MainManager.uiManager.MainMenuAppear();
        // Each cache entry is set to null before the list is cleared, so none of the three lists
        // keeps a reference to an icon or prefab.
        HxSingleton<HxIO>.Ins.UnLoadAllICON(string.Empty);
        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }
        HxSingleton<HxIO>.Ins.ICON.Clear();
        for (int i = 0; i < HxSingleton<HxIO>.Ins.PrefabGo.Count; i++)
        {
            HxSingleton<HxIO>.Ins.PrefabGo[i] = null;
        }
        HxSingleton<HxIO>.Ins.PrefabGo.Clear();
        for (int i = 0; i < HxSingleton<HxIO>.Ins.PrefabPet.Count; i++)
        {
            HxSingleton<HxIO>.Ins.PrefabPet[i] = null;
        }
        HxSingleton<HxIO>.Ins.PrefabPet.Clear();
        Destroy(gameObject);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        // These stay subscribed while the screen exists; UnitCallBack removes the same five
        // handlers.
        GameTeam.Instance.gameSetTeamOKCallBack += SetTeamCardCallBack;
        GameUI_CallBack.Instance.chooseGameBagStoneCallBack += HandlechooseGameBagStoneCallBack;
        GameUI_CallBack.Instance.closeGameBagStoneCallBack += HandlecloseGameBagStoneCallBack;
        GameUI_CallBack.Instance.upgradePanelCloseCallBack += HandleupgradePanelCloseCallBack;
        GameUI_CallBack.Instance.detailStonePanelCloseCallBack += HandledetailStonePanelCloseCallBack;
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameTeam.Instance.gameSetTeamOKCallBack -= SetTeamCardCallBack;
        GameUI_CallBack.Instance.chooseGameBagStoneCallBack -= HandlechooseGameBagStoneCallBack;
        GameUI_CallBack.Instance.closeGameBagStoneCallBack -= HandlecloseGameBagStoneCallBack;
        GameUI_CallBack.Instance.upgradePanelCloseCallBack -= HandleupgradePanelCloseCallBack;
        GameUI_CallBack.Instance.detailStonePanelCloseCallBack -= HandledetailStonePanelCloseCallBack;
    }

    void HandledetailStonePanelCloseCallBack()
    {
        AppearUI();
    }

    /// <summary>
    /// An upgrade that started on this screen brings this screen back, and one that started in the
    /// bag brings the bag screen back; other modes do nothing here.
    /// </summary>
    void HandleupgradePanelCloseCallBack(StoneFromType type)
    {
        switch(type)
        {
            case StoneFromType.UIStone:
                AppearUI();
                break;
            case StoneFromType.BagUpgradeStone:
                GameUI_GameBagStone.Ins.AppearUI();
                break;
        }
    }

    void HandlecloseGameBagStoneCallBack()
    {
        AppearUI();
    }

    void HandlechooseGameBagStoneCallBack(GameStoneCtrl stone)
    {
        AppearUI();
    }

    void SetTeamCardCallBack(int teamIndex, string petId)
    {
        petManager.Init(petId);
    }


    /// <summary>
    /// Hides the whole object; AppearUI shows it again and re-runs both managers' Init so changes
    /// made in other screens appear.
    /// </summary>
    public override void HideUI()
    {
        gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        gameObject.SetActive(true);
        singStoneManager.Init();
        petManager.Init();
    }
    #endregion

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// Runs together with the permanent HandleupgradePanelCloseCallBack, which was added earlier in
    /// Awake and so is called first.
    /// </summary>
    public void InitUpgradeStoneCallBack()
    {
        GameUI_CallBack.Instance.upgradePanelCloseCallBack += CloseCallBack;
    }

    public void CloseCallBack(StoneFromType type)
    {
        GameUI_CallBack.Instance.upgradePanelCloseCallBack -= CloseCallBack;
        // Reopens in the mode the upgrade screen reports, with proTypes and changeStoneCtrl set to
        // null.
        OpenGameStonePanel(type, null, null);
    }

    #region 获得和布符仓库
    /// <summary>
    /// 打开抽卡片界面
    /// </summary>
    void OpenGachaPanel()
    {
        // Tab 0 is the gacha tab; it shows only the gacha panel and title, then initialises the
        // gacha control.
        SetTitle(0);
        gachaPanel.SetActive(true);
        bagPanel.SetActive(false);
        gachaTitle.SetActive(true);
        bagTitle.SetActive(false);
        upgradeTitle.SetActive(false);
        GameUI_Ctrl_GachaStone.instance.Init();
    }

    /// <summary>
    /// 点击tab 2;
    /// </summary>
    public void ClickTab2()
    {
        // Choose mode keeps the choose title on the bag tab; any other mode, gacha included, shows
        // the bag as upgrade.
        switch (fromType)
        {
            case StoneFromType.BagChooseStone:
                OpenBagPanelForChoose();
                break;
            default:
                OpenBagPanelForUpgrade();
                break;
        }
    }

    /// <summary>
    /// 打开卡牌仓库
    /// </summary>
    void OpenBagPanelForUpgrade()
    {
        SetTitle(1);
        gachaPanel.SetActive(false);
        bagPanel.SetActive(true);
        gachaTitle.SetActive(false);
        bagTitle.SetActive(false);
        upgradeTitle.SetActive(true);
    }

    void OpenBagPanelForChoose()
    {
        SetTitle(1);
        gachaPanel.SetActive(false);
        bagPanel.SetActive(true);
        gachaTitle.SetActive(false);
        bagTitle.SetActive(true);
        upgradeTitle.SetActive(false);
    }

    /// <summary>
    /// 打开布符卡下的详细属性界面
    /// </summary>
    void OpenDetailPanel()
    {
        GameUI_Ctrl_GachaStone_Detail.instance.InitData(detailStoneCtrl, StoneFromType.UIStone);
    }

    void SetTitle(int index)
    {
        // The selected tab gets depth 1 so it draws above the other at -1; indexes other than 0
        // and 1 change nothing.
        if (index == 0)
        {
            tab0BgSprite.spriteName = "Ctrl_All_BiaoQian_Choose";
            tab0BgSprite.depth = 1;
            tab1BgSprite.spriteName = "Ctrl_All_BiaoQian_Nor";
            tab1BgSprite.depth = -1;
            tab0LabelSprite.spriteName = "qidaoClick";
            tab1LabelSprite.spriteName = "fuwenNot";
        }
        else if (index == 1)
        {
            tab0BgSprite.spriteName = "Ctrl_All_BiaoQian_Nor";
            tab0BgSprite.depth = -1;
            tab1BgSprite.spriteName = "Ctrl_All_BiaoQian_Choose";
            tab1BgSprite.depth = 1;
            tab0LabelSprite.spriteName = "qidaoNot";
            tab1LabelSprite.spriteName = "fuwenClick";
        }
    }

    #region 卡牌仓库处理
    /// <summary>
    /// 仓库界面点击确定按钮的选择事件
    /// </summary>
    public void BagPanelConfirmChoose()
    {
    }

    /// <summary>
    /// 仓库界面点击 卡牌item 的升級事件
    /// </summary>
    /// <param name="stone"></param>
    public void BagPanelStoneItemUpgrade(GameStoneCtrl stone)
    {
        // This stone id gets a notice and is never sent to the upgrade screen.
        if (stone.stoneId.Equals("bs107"))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_201));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // Hides this screen, opens the upgrade screen in bag mode, then arms the one-shot handler
        // that reopens this panel when the upgrade screen closes.
        HideUI();
        GameUI_Con_UpgradeStone.Ins.SetData(stone, StoneFromType.BagUpgradeStone);
        GameUI_Con_UpgradeStone.Ins.InstanceUIObj();
        InitUpgradeStoneCallBack();
    }
    #endregion

    public void ShowDetailPanel(GameStoneCtrl stone)
    {
        GameUI_Con_Detail.Ins.SetData(stone, StoneFromType.GachaStone);
        GameUI_Con_Detail.Ins.InstanceUIObj();
        // A handler is added on every call; it removes itself when upgrade is picked from the
        // detail view.
        GameUI_Detail_Stone.Ins.detailPanelUpgradeStoneCallBack += Ins_detailPanelUpgradeStoneCallBack;
    }

    void Ins_detailPanelUpgradeStoneCallBack()
    {
        GameUI_Detail_Stone.Ins.detailPanelUpgradeStoneCallBack -= Ins_detailPanelUpgradeStoneCallBack;
        // Hides through the static instance, then arms the handler that reopens this panel after
        // the upgrade.
        instance.HideUI();
        InitUpgradeStoneCallBack();
    }

    #endregion

    /// <summary>
    /// 调整站位
    /// </summary>
    public void ClickChangePetPositiom()
    {
        HideUI();
        GameUI_Con_TeamChange.Ins.InstanceUIObj();
        GameUI_TeamChange.Ins.clickCloseCallBack += ChangePetPositionCloseCallBack;
    }

    void ChangePetPositionCloseCallBack()
    {
        AppearUI();
        // Init after AppearUI moves the selection back to team slot 4.
        Init();
        GameUI_TeamChange.Ins.clickCloseCallBack -= ChangePetPositionCloseCallBack;
    }
}
