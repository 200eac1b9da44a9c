/*
 * Acts as the hub of the main lobby UI. In Awake one instance stores itself in the static
 * uiManager, and menu buttons route through ClickUIButton, which closes the open menu group and
 * then opens another group or asks a panel singleton to instance its UI. Static members hold
 * shared state: uiList holds open panels that CloseAllUI shuts in one pass, remindDic records
 * which reminders are set, and remindFunc queues reminder visibility that Update applies and then
 * clears. SetRemindState relies on Awake and Init having run, because it raises events on
 * uiManager. Other methods toggle lobby objects, open reward, VIP, charge and map screens, and
 * steer navigation by the current scene name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// UI管理
/// </summary>
public class GameUI_MainManager : MonoBehaviour
{
	/// <summary>
	/// UI界面类型
	/// </summary>
	public GameUIType mainMenuUIType;
	/// <summary>
	/// 功能按钮集合管理
	/// </summary>
	public GameUI_Ctrl_MainMenuIconManager mainMenu_com_bag,
											mainMenu_com_cultivate,
											mainMenu_com_feedBack,
											mainMenu_com_activity,
											mainMenu_com_award,
											mainMenu_com_other,
											mainMenu_com_fuBen,
											mainMenu_com_catch;

	/// <summary>
	/// 部分界面需要隐藏MainUI以及GameChatUI
	/// 控制其显示隐藏
	/// </summary>
	public GameObject cameraObj;
	public Camera uiCamera;

	/// <summary>
	/// 获得道具预置体位置
	/// </summary>
	public string getItemPath,
				eatPath,
				mallPath,
				catPath;

    /// <summary>
    /// Set to the instance that ran Awake. The static SetRemindState raises events through it, so
    /// reminders set before any Awake would fail at that point.
    /// </summary>
    public static GameUI_MainManager uiManager;
    /// <summary>
    /// Open panels that CloseAllUI closes and then empties. Because it is static, it outlives any
    /// one manager instance.
    /// </summary>
    public static List<GameUI> uiList = new List<GameUI>();
	/// <summary>
	/// Only OpenVIP assigns this in the code shown.
	/// </summary>
	public GameUI now;
	public GameUIType nowType;
	public GameObject mainMenu;
	public GameUI_Confirm confirm;
	public GameUI_Medal UiPanelMedal;
	public GameUI_Potential UiPanelPotential;//资质加点
	public GameObject hideObj;
	/// <summary>
	/// The code shown never reads or writes this flag beyond its initial value.
	/// </summary>
	public bool beLock=true;
	/// <summary>
	/// Per instance and true at creation, so Awake takes its first branch for a new component. Only
	/// that branch runs Init and clears remindFunc.
	/// </summary>
	private bool firstInit = true;
	public GameUI_Neting neting;
	//检查全局ui是否可点击
	public bool uiAppear;
	public Transform root;
	/// <summary>
	/// For each reminder type, the set of control types currently flagged. Presence of a key is the
	/// state; every stored value is true. SetRemindState and GetRemindState create the inner
	/// dictionary on first use.
	/// </summary>
	private static Dictionary<RemindType,Dictionary<RemindCtrlType,bool>> remindDic = new Dictionary<RemindType,Dictionary<RemindCtrlType,bool>>();
	/// <summary>
	/// Filled by Init. SetRemindState uses only its count, as a gate that blocks event dispatch
	/// until Init has run.
	/// </summary>
	private static Dictionary<RemindType,Delegate> remindCallBackDic = new Dictionary<RemindType, Delegate>();
	/// <summary>
	/// A queue of pending reminder visibilities keyed by control. Update applies each entry to its
	/// remind object and then clears the queue, so an entry takes effect on the next frame in which
	/// this object is active.
	/// </summary>
	public static Dictionary<GameUI_Ctrl_Remind, bool> remindFunc = new Dictionary<GameUI_Ctrl_Remind, bool>();

	public GameUI_MessageBox box;

	public GameObject Depth11_GameMainUI;
	/// <summary>
	/// Static, so it keeps its value across scenes. When it is false, Awake hides
	/// Depth11_GameMainUI at startup.
	/// </summary>
	public static bool isDisMainUI = true;
	public bool ifCanSlot;
	public Transform ul;
	public Transform dr;
	public GameObject mainMenuHidePanel;

	/// <summary>
	/// Each event receives the reminder type and control type that just changed, so listeners can
	/// refresh only the matching badges.
	/// </summary>
	public delegate void RemindCheckCallBack(RemindType remindType, RemindCtrlType remindCtrlType);
	public event RemindCheckCallBack activityRemindCheckCallBack;
	public event RemindCheckCallBack teamRemindCheckCallBack;
	public event RemindCheckCallBack awardRemindCheckCallBack;
	public event RemindCheckCallBack otherRemindCheckCallBack;
	public event RemindCheckCallBack fuBenRemindCheckCallBack;
	/// <summary>
	/// Mall and PetEducate are raised by SetRemindState but are not entered in remindCallBackDic by
	/// Init.
	/// </summary>
	public event RemindCheckCallBack mallRemindCheckCallBack;
	public event RemindCheckCallBack petEducateRemindCheckCallBack;

    private void Awake()
    {
        // Both branches register the instance and subscribe to the close-box and logout callbacks.
        // The first branch also builds the reminder callback table and drops any queued reminder
        // visibility left over from earlier instances.
        if (firstInit)
        {
            uiManager = this;
            if (!isDisMainUI)
            {
                Depth11_GameMainUI.SetActive(false);
            }
            // Subscribed here and removed by the handler on its first call, so the board notice
            // opens once after each scene close animation.
            GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack += HandlesceneManagerCloseBoxOverCallBack;
			GameUI_CallBack.Instance.gameLogoutOkCallBack += Instance_gameLogoutOkCallBack;
			Init();
			remindFunc.Clear();
            firstInit = false;
        }
        else
        {
            uiManager = this;
            if (!isDisMainUI)
            {
                Depth11_GameMainUI.SetActive(false);
            }
            GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack += HandlesceneManagerCloseBoxOverCallBack;
			GameUI_CallBack.Instance.gameLogoutOkCallBack += Instance_gameLogoutOkCallBack;
		}
    }
    //场景关闭动画播放完毕后触发的回调函数
    void HandlesceneManagerCloseBoxOverCallBack()
    {
		// Unsubscribing before showing keeps repeated close animations from opening the board
		// again.
		GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack -= HandlesceneManagerCloseBoxOverCallBack;
        ShowBoard();
    }
    //宝盒消息通知
    void ShowBoard()
    {
        GameUI_Con_Board.Ins.InstanceUIObj();
    }
    /// <summary>
    /// The board list has to be stored in the static boards field before InstanceUIObj, so that the
    /// instanced UI can read it. res.value is parsed as JSON into a list of BoardCtrl.
    /// </summary>
    void ShowBoardHandler( Response res )
    {
		List<BoardCtrl> bc = JsonUtil.DeserializeObject<List<BoardCtrl>>(res.value);
		GameUI_Con_Board.boards=bc;
        GameUI_Con_Board.Ins.InstanceUIObj();
    }
	// Update is called once per frame
	void Update () {
		// The check !_func uses Unity's object comparison, so it skips controls whose objects have
		// been destroyed since they were queued. The dictionary must not change while this loop
		// runs, because enumerating a Dictionary that is being modified throws.
		foreach (var _func in remindFunc.Keys)
		{
			if (!_func)
			{
				continue;
			}
			else
			{
				_func.remind.SetActive(remindFunc[_func]);
			}
		}
		// Clearing after applying makes remindFunc hold only changes queued since the last frame.
		remindFunc.Clear();
	}
	void Init()
	{
		// Both branches store the same five entries. The else branch clears first because
		// Dictionary.Add throws on a key that already exists. Each entry stores the event's
		// delegate as it is at this moment, and later subscriptions do not update it.
		if (remindCallBackDic.Count == 0)
		{			
			remindCallBackDic.Add(RemindType.Activity,activityRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Team,teamRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.FuBen,fuBenRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Award,awardRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Other,otherRemindCheckCallBack);
		}
		else
		{
			remindCallBackDic.Clear();			
			remindCallBackDic.Add(RemindType.Activity,activityRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Team,teamRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.FuBen,fuBenRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Award,awardRemindCheckCallBack);
			remindCallBackDic.Add(RemindType.Other,otherRemindCheckCallBack);
		}
	}
	void Start(){
		
	}
	void OnEnable(){
		
	}
	void OnDisable(){
		
	}
    /// <summary>
    /// 弹出消息面板处理，主界面元素隐藏
    /// </summary>
    public void MessageBoxAppear()
    {
        // hideObj is active while a message box is shown and inactive after MessageBoxHide.
        hideObj.SetActive(true);
    }
    /// <summary>
    /// msg 隐藏
    /// </summary>
    public void MessageBoxHide()
    {
        hideObj.SetActive(false);
    }
	/// <summary>
	/// The main menu is hidden by activating a covering panel, so "hide" sets it active and
	/// MainMenuAppear sets it inactive.
	/// </summary>
	public void MainMenuHide(){
		mainMenuHidePanel.SetActive(true);
	}
	public void MainMenuAppear(){
		mainMenuHidePanel.SetActive(false);
	}
	public void OpenXueZhan()
	{
	}
	/// <summary>
	/// 开启VIP界面
	/// </summary>
	public void OpenVIP()
	{
        // The VIP panel is opened with NONE as its UI type and recorded as the current UI in now.
        GameUI_VIP.instance.OpenUI(GameUIType.NONE);
        now = GameUI_VIP.instance;
	}
	public void OpenGetItem(List<GetItemCtrl> list, Transform _root)
	{
		// getItemPath must name a prefab under a Resources folder. Resources.Load returns null if
		// it does not, and Instantiate would then fail.
		GameObject obj = Instantiate(Resources.Load(getItemPath) as GameObject) as GameObject;
		// Assigning transform.parent keeps world position, rotation and scale, so the next two
		// lines reset local position and scale relative to _root.
		obj.transform.parent = _root;
		obj.transform.localPosition = new Vector3(0, 0, -500);
		obj.transform.localScale = new Vector3(1, 1, 1);
		GameUI_GameGetItem _item = obj.GetComponent<GameUI_GameGetItem>();
		// The merged list is assigned before Init so the popup builds from the combined entries.
		_item.list = CheckGetList(list);
		_item.Init();
	}
	/// <summary>
	/// 合并同名物品数据，忽略无名称的物品
	/// </summary>
	/// <param name="list"></param>
	/// <returns></returns>
	List<GetItemCtrl> CheckGetList(List<GetItemCtrl> list)
	{
		// dic maps a name to the first entry with that name, and _list keeps first-seen order. For
		// example, A×2, B×1, A×3 and an unnamed ×5 give A×5 then B×1.
		Dictionary<string, GetItemCtrl> dic = new Dictionary<string, GetItemCtrl>();
		List<GetItemCtrl> _list = new List<GetItemCtrl>();
		for (int i = 0; i < list.Count; i++)
		{
			// Equals is called on itemName itself, so every entry needs a non-null name. Entries
			// with an empty name are dropped.
			if (!list[i].itemName.Equals(string.Empty))
			{
				if (!dic.ContainsKey(list[i].itemName))
				{
					_list.Add(list[i]);
					dic.Add(list[i].itemName, list[i]);
				}
				else
				{
					// This adds to the first entry object, which stays in the caller's list. The
					// caller's original item therefore also shows the merged count.
					dic[list[i].itemName].count += list[i].count;
				}
			}
		}
		return _list;
	}
	internal void LobbyOpenMedalClick()
	{
	}
	public void LobbyOpenHandBookClick()
	{
	}

    //谷歌地图
    public void OpenGoogleMapUI()
    {
        // Only the loading starts here. OpenGoogleMapUIOver opens the map UI and hides the main UI
        // once it is called.
        PELTERIA_SceneManager.Ins.BeginLoadGoogleMap();
    }
    //关闭谷歌地图
    public void CloseGoogleMapUI()
    {
        // When no map UI instance exists, nothing happens and the main UI stays as it is.
        if (GoogleMap_SocialUI.instance != null)
        {
            GoogleMap_SocialUI.instance.CloseUI();
            Depth11_GameMainUI.SetActive(true);
        }
    }
    public void OpenGoogleMapUIOver()
    {
        GoogleMap_SocialUI.instance.OpenUI();
        Depth11_GameMainUI.SetActive(false);
    }
    public void LobbyOpenPotensialClick()
    {
    }

    //新手引导UI点击判断
    public void NewPlayerUIChoose(NewPlayerHelpUIChooseType type)
    {
        // Several guide steps have empty cases and do nothing. The pet and equipment cases
        // simulate a click on the first entry, so at least one pet or equipment control must
        // exist.
        switch (type)
        {
            case NewPlayerHelpUIChooseType.BAG_PAT_FIRST:
				// bagType is static and is set before the click, so the choose clip handles the
				// click in team mode. The educate case later sets Educate in the same way.
				GameUI_GamePetChoose.bagType = PetBagType.TEAM;
				GameUI_GamePetChoose.instance.petChooseClip.ClickCtrl(GameUI_GamePetChoose.instance.petChooseClip.pets[0].gameObject);
                break;
		case NewPlayerHelpUIChooseType.BAG_SKILL_SECOND:					
			break;
		case NewPlayerHelpUIChooseType.BAG_EQUIP_FIRST:
			GameUI_GamePetChoose_Equipment.instance.ClickEquip(GameUI_GamePetChoose_Equipment.instance.equipCtrlManager.equips[0].gameObject);
			break;
		case NewPlayerHelpUIChooseType.BAG_SKILL_FIRST:
			break;
		case NewPlayerHelpUIChooseType.BAG_STONE_FIRST:
			break;
		case NewPlayerHelpUIChooseType.BAG_PET_FIRST_EDUCATE:
			GameUI_GamePetChoose.bagType = PetBagType.Educate;
			GameUI_GamePetChoose.instance.petChooseClip.ClickCtrl(GameUI_GamePetChoose.instance.petChooseClip.pets[0].gameObject);
			break;
		}
	}
	/// <summary>
	/// 设置主场景摄像机状态
	/// </summary>
	/// <param name="state"></param>
	public void SetLobbyCameraState( bool state )
	{
		cameraObj.SetActive(state);
	}

	/// <summary>
	/// 第一个宠物碎片选择
	/// </summary>
	public void ChooseFirstPetChip()
	{
		GameUI_GamePet.Ins.ChooseFirstChip();
	}
	/// <summary>
	/// 第一个宠物升级选择
	/// </summary>
	public void ChooseFirstUpgratePet()
	{
		GameUI_GamePet.Ins.ChooseFirstUpgratePet();
	}
	public void ChooseFirstBagPet()
	{
	}
	/// <summary>
	/// 第一个装备碎片选择
	/// </summary>
	public void ChooseFirstEquipmentChip()
	{
		GameUI_GameEquipment.Ins.ChooseFirstEquipmentChip();
	}
	public void ChooseFirstBagEquipment()
	{
	}
	public void ChooseFirstSkillChip()
	{
	}
	public void ChooseFirstUpgrateSkill()
	{
	}
	public void ChooseFirstBagSkill()
	{
	}

	//以下是方法

    /// <summary>
    /// 点击菜单按钮
    /// </summary>
    /// <param name="obj"></param>
	public void ClickUIButton(GameObject obj)
	{
		// Any running navigation stops before a menu button acts, including when the button only
		// closes its menu.
		if (PlayerNav.Instance != null)
		{
			PlayerNav.Instance.StopNowNav ();
		}
        // The clicked object must carry GameUI_Ctrl_ButtonUIType, or _type is null and the next
        // line throws.
        GameUI_Ctrl_ButtonUIType _type = obj.GetComponent<GameUI_Ctrl_ButtonUIType>();
        // Clicking the button of the group that is already open closes it, so the same button
        // toggles that group.
        if (mainMenuUIType == _type.uiType)
        {
            CloseMainMenuUI(mainMenuUIType);
            mainMenuUIType = GameUIType.NONE;
        }
        else
        {
            // The open group is closed before dispatch even when a level gate later returns early,
            // which leaves no group open.
            CloseMainMenuUI(mainMenuUIType);
            mainMenuUIType = GameUIType.NONE;
            // Full-screen entries call CloseAllUI first. Sub-entries inside a group call
            // CloseMainMenuUI, which closes every group and resets mainMenuUIType. Cases that set
            // mainMenuUIType afterwards make a second click on that button go to the close branch
            // above.
            switch (_type.uiType)
            {
                case GameUIType.MainMenu_Bag:
                    CloseAllUI();
                    mainMenu_com_bag.Open();
                    mainMenuUIType = _type.uiType;
                    break;
                case GameUIType.MainMenu_Award:
                    CloseAllUI();
                    mainMenu_com_award.Open();
                    mainMenuUIType = _type.uiType;
                    break;
                case GameUIType.MainMenu_Catch:
                    CloseAllUI();
                    mainMenu_com_catch.Open();
                    mainMenuUIType = _type.uiType;
                    break;
			case GameUIType.MainMenu_NewFuBen:
					CloseAllUI();
					GameUI_Con_New_FuBen.Ins.InstanceUIObj();
				break;
                case GameUIType.MainMenu_FuBen:
                    CloseAllUI();
                    CloseMainMenuUI(GameUIType.NONE);
                    GameUI_Con_ActivityQuest.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_Contrl:
                    CloseAllUI();
                    mainMenu_com_other.Open();
                    mainMenuUIType = _type.uiType;
                    break;
                case GameUIType.MainMenu_Cultivate:
                    // Cultivation is gated by the open level of evolution. If that level were 15
                    // and the player at 12, a notice ending in 15 is shown and the method returns
                    // without opening anything.
                    if (GamePlayer.Instance.data.playerLevel < ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Evolution))
                    {
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "培养功能" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Evolution));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        return;
                    }
                    CloseAllUI();
                    mainMenu_com_cultivate.Open();
                    mainMenuUIType = _type.uiType;
                    break;
                case GameUIType.MainMenu_VipPackage:
                    CloseAllUI();
                    CloseMainMenuUI(GameUIType.NONE);
                    GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.LiBao);
                    GameUI_Con_Mall.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Award_Quest:
                    CloseAllUI();
                    GameUI_Con_Quest.Ins.InstanceUIObj();
                    // Here the group is closed after the panel is instanced. The group type passed
                    // has no effect, because CloseMainMenuUI closes every group.
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.MainMenu_Team:
                    CloseAllUI();
                    GameUI_Con_Team.Ins.InstanceUIObj();
                    // Team records its own type, so another click on the team button closes the
                    // groups instead of reopening the panel.
                    mainMenuUIType = GameUIType.MainMenu_Team;
                    break;
                case GameUIType.MainMenu_Mall:
                    CloseAllUI();
                    GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.Pet);
                    GameUI_Con_Mall.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_Melt:
                    // The same panel serves two entries. The melt flag, set before instancing,
                    // chooses the mode: false here and true for MainMenu_MainMenu_Change.
                    GameUI_Con_Pet_Melt.Ins.melt = false;
                    GameUI_Con_Pet_Melt.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_MainMenu_Change:
                    GameUI_Con_Pet_Melt.Ins.melt = true;
                    GameUI_Con_Pet_Melt.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Mall_Mys:
                    GameUI_Con_Activity_MysteryShop.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_EveryDayQuest:
                    CloseAllUI();
                    GameUI_Con_DailyQuest.Ins.InstanceUIObj();
                    mainMenuUIType = _type.uiType;
                    break;
                case GameUIType.Game_Other_Email:
                    CloseAllUI();
                    CloseMainMenuUI(GameUIType.NONE);
                    GameUI_Con_Email.Ins.InstanceUIObj();
                    // Recording Email after CloseMainMenuUI has reset the value makes the email
                    // button toggle like a group.
                    mainMenuUIType = _type.uiType;

                    break;
                case GameUIType.MainMenu_Activity:
                    // The activity popup is opened through MonoManager by class and method name,
                    // passing the clicked button and the pending curType. ResetOpenUIType then
                    // clears that pending type.
                    MonoManager.Ins.InvokeDllMethod("GameUI_Act_Tot", "PopActUIWithType", true, new ParamData(typeof(GameObject), obj), new ParamData(typeof(GameUIType), GameUI_Con_Avtivity_TotleUI.Ins.curType));
                    GameUI_Con_Avtivity_TotleUI.Ins.ResetOpenUIType();
                    break;

                case GameUIType.MainMenu_Rank:
                    GameUI_Con_Rank.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_FuBen_Tower:
                    GameUI_Con_Tower.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Other_Board:
                    GameUI_Con_Board.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Other_Strategy:
                    GameUI_Con_Strategy.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Bag_Equipment:
                    GameUI_Con_Bag_Equipment.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Bag);
                    break;
                case GameUIType.Game_Bag_Pet:
                    GameUI_Con_Bag_Pet.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Bag);
                    break;
                case GameUIType.Game_Bag_Item:
                    GameUI_Con_Bag_Item.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Bag);
                    break;
                case GameUIType.Game_Bag_Precious:
                    // The static inlay flag and filter array keep their values between openings,
                    // so they are reset here to open the panel in its plain bag mode.
                    GameUI_Con_Bag_Precious.isInlay = false;
                    for (int i = 0; i < GameUI_Con_Bag_Precious.type.Length; i++)
                    {
                        GameUI_Con_Bag_Precious.type[i] = GameProType.NONE;
                    }
                    GameUI_Con_Bag_Precious.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Bag);
                    break;
                case GameUIType.Game_Bag_Stone:
                    GameUI_Con_Bag_Stone.Ins.SetData(StoneFromType.BagUpgradeStone);
                    GameUI_Con_Bag_Stone.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Bag);
                    break;
                case GameUIType.Game_Activity_Cat:
                    GameUI_Con_Activity_Cat.Ins.InstanceUIObj();
                    break;
                // Event panels of this kind are instanced, the groups are closed, and then the
                // total event view is switched to the matching tab.
                case GameUIType.Game_Activity_NewCat:
                    GameUI_Con_MiaoMiao.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_NewCat);

                    break;
                case GameUIType.Game_Activity_Eat:
                    GameUI_Con_Activity_Eat.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_Eat);
                    break;
                case GameUIType.Game_Activity_Eight:
                    GameUI_Con_Eight.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_Eight);
                    break;
                case GameUIType.Game_Activity_TwoDay:
                    Game_Con_TwoDay.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_TwoDay);
                    break;
                case GameUIType.Game_Activity_PayCard:
                    GameUI_Con_Activity_PayCard.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_PayCard);
                    break;
                case GameUIType.Game_Activity_Invite:
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_209));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Award_LevelUp:
                    GameUI_Con_Activity_LevelUp.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Other_Level_2:
                    GameUI_Con_Activity_LevelUp.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Award_CDK:
                    // The redeem-code entry is gated at a fixed player level of 10. Below it, a
                    // language notice is shown and the method returns.
                    if (GamePlayer.Instance.data.playerLevel < 10)
                    {
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_111));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        return;
                    }
                    GameUI_Con_Activity_CDK.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Award_InviteFbFriend:

                    break;
                case GameUIType.Game_Activity_Slot:
                    GameUI_Con_Activity_Slot.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    GameUI_TotalHuoDong.Ins.Open(GameUIType.Game_Activity_Slot);
                    break;
                case GameUIType.Game_Activity_Sign:
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    // curType is set before the call so that the popup opens on the sign-in tab.
                    GameUI_Con_Avtivity_TotleUI.Ins.curType = GameUIType.Game_Activity_Sign;
                    MonoManager.Ins.InvokeDllMethod("GameUI_Act_Tot", "PopActUIWithType", true, new ParamData(typeof(GameObject), obj), new ParamData(typeof(GameUIType), GameUI_Con_Avtivity_TotleUI.Ins.curType));
                    GameUI_Con_Avtivity_TotleUI.Ins.ResetOpenUIType();
                    break;
                case GameUIType.Game_Activity_AwardCost:
                    GameUI_Con_Activity_AwardCost.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    break;
                case GameUIType.Game_Activity_AwardCharge:
                    GameUI_Con_Activity_AwardCharge.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    break;
                case GameUIType.Game_Activity_OpBuy:
                    GameUI_Con_Activity_OpBuy.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    break;
                case GameUIType.Game_Other_Book:
                    GameUI_Con_HandBook.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Activity);
                    break;
                case GameUIType.Game_Activity_FBShare:
                    CloseAllUI();
                    GameUI_Con_FBShare.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Cultivate_PetEducate:
                    GameUI_Con_PetEducate.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_Train:
                    GameUI_Con_Pet_Train.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_Evolution:
                    GameUI_Con_Pet_Evolution.Ins.petId = string.Empty;
                    GameUI_Con_Pet_Evolution.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_Adv:
                    GameUI_Con_SkillDuan.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_GachaStone:
                    GameUI_Con_Stone.Ins.SetData(StoneFromType.GachaStone, null, null);
                    GameUI_Con_Stone.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_CaptruePet:
                    GameUI_Con_PetTame.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.Game_Cultivate_PetTree:
					Ctrl_GoogleAnalytics.LogEvent("installPcl","touchPcl","pclcer",1);
                    GameUI_Con_PetCapTure.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.MainMenu_Cultivate);
                    break;
                case GameUIType.MainMenu_Explore:
                    // In a scene with quest navigation, exploring starts at once. Otherwise, on
                    // the field map, the camera heads to the city and the static beginExploreNav
                    // flag is set. Statics keep their values across scene loads, so the flag can
                    // be read afterwards.
                    if (QuestNavCtrl.instance != null)
                    {
                        QuestNavCtrl.instance.BeginNavExplore();
                    }
                    else if (FieldMapCameraCtrl.instance != null)
                    {
                        FieldMapCameraCtrl.instance.NavGoToCity();
                        QuestNavCtrl.beginExploreNav = true;
                    }
                    break;
                case GameUIType.Game_Other_Friend:
                    GameUI_Con_MainUIFriend.Ins.InstanceUIObj();
                    CloseMainMenuUI(GameUIType.NONE);
                    break;
                case GameUIType.MainMenu_PlayerInfo:
                    CloseAllUI();
                    CloseMainMenuUI(GameUIType.NONE);
                    GameUI_Con_PlayerInfo.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_FuBen_God:
                    CloseMainMenuUI(GameUIType.NONE);
                    CloseAllUI();
                    GameUI_Con_GodMain.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_Recharge:
                    CloseAllUI();
                    OpenChargeUI();
                    break;
                case GameUIType.Game_Cultivate_Medal:
                    CloseMainMenuUI(GameUIType.NONE);
                    CloseAllUI();
                    GameUI_Con_Medal.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Activity_Quest:
                    CloseMainMenuUI(GameUIType.NONE);
                    CloseAllUI();
                    GameUI_Con_ActivityQuest.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_Chat:
                    // The chat gate uses its own open level, and the notice appends that level to
                    // the language text.
                    if (GamePlayer.Instance.data.playerLevel < ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Chat))
                    {
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Chat));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        return;
                    }
                    CloseMainMenuUI(GameUIType.NONE);
                    CloseAllUI();
                    GameUI_Con_Chat.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Other_Setting:
                    SDKManager.ins.ShowUserCenter();
                    break;
                case GameUIType.Game_Other_Doc:
                case GameUIType.Game_Other_DaoGuan:
                case GameUIType.Game_Other_FightRank:
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_129));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_GongHui:
                    // The waiting panel is shown and the callback is subscribed before the request
                    // is sent, so a reply cannot arrive before the handler is in place.
                    GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
                    ServerGuild.Instance.getMyGuildCallBack += GuildBtnCallBack;
                    ServerGuild.Instance.GetMyGuild();
                    break;
                case GameUIType.MainMenu_Mega:
                    CloseAllUI();
                    GameUI_Con_Mega.Ins.InstanceUIObj();
                    break;
                case GameUIType.MainMenu_Stone:
                    CloseAllUI();
                    GameUI_Con_Stone.Ins.InstanceUIObj();
                    break;
                case GameUIType.Game_Pet_Inherit:
                    CloseAllUI();
                    GameUI_Con_Pet_Inherit.Ins.InstanceUIObj();
                    break;
            }
        }
    }
    void GuildBtnCallBack(bool isinguild)
    {
        // The handler removes itself first, so each guild button click handles exactly one reply.
        // Without this, handlers would pile up and later replies would open panels more than once.
        ServerGuild.Instance.getMyGuildCallBack -= GuildBtnCallBack;
        if (isinguild)
        {
            // The waiting panel is closed in both branches.
            GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
            // Members get their own guild panel, and non-members get the guild list panel.
            GameUI_Con_MyUnion.Ins.InstanceUIObj();
            CloseMainMenuUI(GameUIType.NONE);
        }
        else
        {
            GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
            GameUI_Con_Union.Ins.InstanceUIObj();
            CloseMainMenuUI(GameUIType.NONE);
        }
    }
    public void GMHandler()
    {
    }
    /// <summary>
    /// 关闭菜单面板
    /// </summary>
    /// <param name="nowOpenType">当前需要开启的面板</param>
    public void CloseMainMenuUI(GameUIType nowOpenType)
    {
        // All eight groups are closed on every call, whatever nowOpenType is, and the open type is
        // reset to NONE.
        mainMenu_com_bag.Close();
        mainMenu_com_cultivate.Close();
        mainMenu_com_feedBack.Close();
        mainMenu_com_activity.Close();
        mainMenu_com_award.Close();
        mainMenu_com_fuBen.Close();
        mainMenu_com_other.Close();
        mainMenu_com_catch.Close();
        mainMenuUIType = GameUIType.NONE;
    }
    public static void CloseAllUI()
    {
        // A null list is replaced with an empty one, and there is nothing to close.
        if (uiList == null)
        {
            uiList = new List<GameUI>();
            return;
        }
        // The count is read once, so the loop requires CloseUI to leave uiList's length unchanged.
        // A removal during the loop would shift indices past the end.
        int _count = uiList.Count;
        for(int i =0;i<_count;i++)
        {
            if (uiList[i] != null)
            {
                uiList[i].CloseUI(GameUIType.NONE);
            }    
        }
        // The list is emptied once every panel has been closed. Panels are expected to add
        // themselves again when reopened.
        uiList.Clear();
        
    }
	/// <summary>
	/// 设置提示状态
	/// </summary>
	/// <param name="remindType"></param>
	/// <param name="remindCtrlType"></param>
	/// <param name="have"></param>
	public static void SetRemindState(RemindType remindType,RemindCtrlType remindCtrlType,bool have)
	{
		// The inner set is created on demand, so any reminder type may be set without prior
		// registration.
		if (!remindDic.ContainsKey(remindType))
		{
			remindDic.Add(remindType, new Dictionary<RemindCtrlType, bool>());
		}
		// Setting an entry that is already present, or clearing one that is absent, changes
		// nothing, though listeners are still notified below.
		if( have)
		{
			if (!remindDic[remindType].ContainsKey(remindCtrlType))
			{
				remindDic[remindType].Add(remindCtrlType, true);
			}
		}
		else
		{
			if( remindDic[remindType].ContainsKey(remindCtrlType))
			{
				remindDic[remindType].Remove(remindCtrlType);
			}
		}
		// Until Init has filled the table, state is recorded but no listener is told.
		if( remindCallBackDic.Keys.Count == 0) return;
		switch (remindType)
		{
		case RemindType.Activity:
			// Events are raised through the static uiManager, so an instance must have run Awake
			// before this point.
			if(uiManager.activityRemindCheckCallBack != null)
			{
				uiManager.activityRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.FuBen:
			if(uiManager.fuBenRemindCheckCallBack != null)
			{
				uiManager.fuBenRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.Award:
			if (uiManager.awardRemindCheckCallBack != null)
			{
				uiManager.awardRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.Other:
			if (uiManager.otherRemindCheckCallBack != null)
			{
				uiManager.otherRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.Team:
			if( uiManager.teamRemindCheckCallBack != null)
			{
				uiManager.teamRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.Mall:
			if( uiManager.mallRemindCheckCallBack != null)
			{
				uiManager.mallRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		case RemindType.PetEducate:
			if (uiManager.petEducateRemindCheckCallBack != null)
			{
				uiManager.petEducateRemindCheckCallBack(remindType, remindCtrlType);
			}
			break;
		}
	}
	/// <summary>
	/// 获取提示状态
	/// </summary> 
	/// <param name="remindType"></param>
	/// <param name="remindCtrlType"></param>
	public static bool GetRemindState(RemindType remindType,RemindCtrlType remindCtrlType)
	{
		if( !remindDic.ContainsKey(remindType))
		{
			remindDic.Add(remindType, new Dictionary<RemindCtrlType, bool>());
		}
		// None asks whether any control of the type is flagged. For example, if Activity holds
		// only X, then (Activity, None) is true, (Activity, X) is true and (Activity, Y) is false.
		if( remindCtrlType == RemindCtrlType.None)
		{
			if( remindDic[remindType].Keys.Count == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return remindDic[remindType].ContainsKey(remindCtrlType);
		}
	}
	/// <summary>
	/// 隐藏主界面MainUI
	/// </summary>
	public void HideMainMenu()
	{
		mainMenu.SetActive(false);
	}
	/// <summary>
	/// 显示主界面MainUI
	/// </summary>
	public void ShowMainMenu()
	{
		mainMenu.SetActive(true);
	}
	/// <summary>
	/// 点击交战功能按钮
	/// </summary>
	public void GoToBattle()
	{
		// The action depends on the scene name. In City the player navigates out; in FieldMap the
		// battle list is shown; in any other scene nothing happens.
		if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City"))
		{
			QuestNavCtrl.instance.BeginNavExit ();
		}
		else if (HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
		{
			GameUI_GameBattleList.Ins.DisplayRoot ();
		}
	}
	public void GoToDropBattle(string fieldId)
	{
		if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City"))
		{
			// Only the part before the first underscore is kept for the city. For an id "12_3",
			// "12" is stored. The flags are static and are set before navigation leaves the scene.
			QuestNavCtrl.findClearFieldId = fieldId.Split('_')[0];
			QuestNavCtrl.FindClearBattle = true;
			QuestNavCtrl.instance.BeginNavExit();
		}
		else if (HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
		{
			// On the field map, the full id is used to move the camera directly.
			FieldMapCameraCtrl.instance.NavGoToGuanQia(fieldId);
		}
	}
	public void GoToEliteBattle()
	{
		GameUI_Con_EliteBattle.Ins.InstanceUIObj();
	}
	void Instance_gameLogoutOkCallBack()
	{
	}


	void Ins_clickConfirmCallBack()
	{
    }

	public void HideAllLobby()
	{
		// Deactivating this object also stops Update, so queued reminder visibility waits until
		// AppearLobby reactivates it.
		this.gameObject.SetActive(false);
    }
	public void AppearLobby()
	{
		this.gameObject.SetActive(true);
    }
    public void OpenChargeUI()
    {
        // After the first-pay reward has been claimed, the regular charge panel opens. Before
        // paying, or after paying without claiming, the first-charge panel opens. Any other state
        // does nothing.
        switch (ServerVIP.Ins.GetFirstPayState)
        {
            case FirstPayState.HAVEGETAWARD:
                Game_Con_Charge.Ins.InstanceUIObj();
                break;
            case FirstPayState.NOPAY:
            case FirstPayState.NOGETAWARD:
                GameUI_Con_Avtivity_FirstCharge.Ins.InstanceUIObj();
                break;
        }
    }
    /// <summary>
    /// 开启打开充值界面 ， 暂时只有祥瑞梦境首次充值需要使用此功能 GameUIType是回调界面
    /// </summary>
    public void OpenChargeUIWithCallBack(GameUIType uiType ,  int flag)
    {
        switch (ServerVIP.Ins.GetFirstPayState)
        {
            case FirstPayState.HAVEGETAWARD:
                // uiType and flag are passed on so that the charge flow can return to the calling
                // screen. The first-charge branch below does not use them.
                GameChargeManager.Ins.TurnToCharge(ChargeType.MainPanel, uiType , flag );
                break;
            case FirstPayState.NOPAY:
            case FirstPayState.NOGETAWARD:
                GameUI_Con_Avtivity_FirstCharge.Ins.InstanceUIObj();
                break;
        }
    }

}
