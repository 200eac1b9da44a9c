/*
 * Drives the medal screen, switching among a main panel, a fragment manager, a detail view, a grab
 * target list and a post-fight grab result by toggling child controller objects. When the screen
 * opens, the fight result manager decides: after a medal-grab fight it shows the grab result,
 * otherwise the main panel. Server responses arrive through GameMedal events, subscribed in
 * InitCallBack and removed in UnitCallBack, and these reopen or refresh panels. Closing releases
 * every controller, destroys the screen and then unloads unused assets and runs garbage
 * collection.
 */
using UnityEngine;

public class GameUI_Medal : GameUI
{
    /// <summary>
    /// Set in Awake to the latest instance, giving other code static access to the screen.
    /// </summary>
    public static GameUI_Medal Ins;
    //主界面
    public GameUI_Ctrl_MedalMain mainCtrl;
    //详细界面
    public GameUI_Ctrl_MedalDetail detailCtrl;
    //碎片管理界面
    public GameUI_Ctrl_MedalFragmentManager fragmentManagerCtrl;
    //抢夺界面
    public GameUI_Ctrl_GrabManager grabManager;
    //战斗后抢夺界面
    public GameUI_Ctrl_GrabResult grabResultCtrl;

    public UIButtonMessage btMsg;
    public GameObject smallBgAndTitle;
    public GameObject bigBgAndTitle;

    void Awake()
    {
        Ins = this;
    }

    /// <summary>
    /// Opens the screen as soon as it starts, so instantiating the object is enough to show it.
    /// </summary>
    void Start()
    {
        OpenUI(GameUIType.NONE);
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type); 
        
        // Only a pending result from a GrabMedal fight diverts to the grab result; any other
        // pending result falls through to the main panel.
        if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult && HxSingleton<FightResultManager>.Ins.types == FightType.GrabMedal)//显示抢夺界面
        {
            ShowGrabResultPanel();
        }
        else
        {
            ShowMainPanel();
        }
        PlayerUIAnimation();
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        // Controllers are released before the screen object is destroyed, and assets are unloaded
        // only afterwards.
        GameTools.ReleaseAtlas(gameObject);

        mainCtrl.Release();
        detailCtrl.Release();
        fragmentManagerCtrl.Release();
        grabManager.Release();
        grabResultCtrl.Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        GameMedal.Instance.gameMedalCombineOkCallBack += Instance_gameMedalCombineOkCallBack;
        GameMedal.Instance.gameMedalGetEnemyOkCallBack += Instance_gameMedalGetEnemyOkCallBack;
        GameMedal.Instance.gameGrabMedalOkCallBack += Instance_gameGrabMedalOkCallBack;
        GameMedal.Instance.gameAvoidWardOkCallBack += Instance_gameAvoidWardOkCallBack;
        GameMedal.Instance.gameMedalFinishMedalOkCallBack += Instance_gameFinishOkCallBack;
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameMedal.Instance.gameMedalCombineOkCallBack -= Instance_gameMedalCombineOkCallBack;
        GameMedal.Instance.gameMedalGetEnemyOkCallBack -= Instance_gameMedalGetEnemyOkCallBack;
        GameMedal.Instance.gameGrabMedalOkCallBack -= Instance_gameGrabMedalOkCallBack;
        GameMedal.Instance.gameAvoidWardOkCallBack -= Instance_gameAvoidWardOkCallBack;
        GameMedal.Instance.gameMedalFinishMedalOkCallBack -= Instance_gameFinishOkCallBack;
    }

    /// <summary>
    /// Hides all five panels; the Show methods that call it leave only the panels they enable
    /// visible, while ShowFragmentPanel and ShowDetailPanel layer on top of what is already shown.
    /// </summary>
    private void CloseAllPanel()
    {
        mainCtrl.gameObject.SetActive(false);
        detailCtrl.gameObject.SetActive(false);
        grabManager.gameObject.SetActive(false);
        fragmentManagerCtrl.gameObject.SetActive(false);
        grabResultCtrl.gameObject.SetActive(false);
    }


    public void ShowMainPanel()
    {
        CloseAllPanel();
        // The shared button is retargeted at this screen and moved to y 260 under the small
        // header, against 345 under the big header in the grab list.
        btMsg.target = gameObject;
        smallBgAndTitle.SetActive(true);
        bigBgAndTitle.SetActive(false);
        btMsg.transform.localPosition = new Vector3(btMsg.transform.localPosition.x, 260, btMsg.transform.localPosition.z);

        mainCtrl.gameObject.SetActive(true);
        mainCtrl.Init();
        // Reopens the fragments of the last clicked medal when one was recorded, otherwise a fixed
        // default medal id.
        if (GameMedal.Instance.tempClickMedal != null && GameMedal.Instance.tempClickMedal.id != null)
        {
            ShowFragmentPanel(GameMedal.Instance.tempClickMedal.id);
        }
        else
        {
            ShowFragmentPanel("xz101");
        }
        
    }

    /// <summary>
    /// Also reactivates the main panel so the fragment view always sits over it.
    /// </summary>
    public void ShowFragmentPanel(string medalId)
    {
        mainCtrl.gameObject.SetActive(true);
        fragmentManagerCtrl.gameObject.SetActive(true);//碎片管理界面
        fragmentManagerCtrl.InitData(medalId); 
    }

    /// <summary>
    /// Opened without CloseAllPanel, so the detail view appears over the panels already showing.
    /// </summary>
    public void ShowDetailPanel(string medalId)
    {
        detailCtrl.gameObject.SetActive(true);
        detailCtrl.Init(medalId); 
    }

    public void ShowGrabListPanel()
    {
        CloseAllPanel();
        smallBgAndTitle.SetActive(false);
        bigBgAndTitle.SetActive(true);
        btMsg.transform.localPosition = new Vector3(btMsg.transform.localPosition.x, 345, btMsg.transform.localPosition.z);
        grabManager.gameObject.SetActive(true);//抢夺界面        
        grabManager.Init(); 
    }

    public void ShowGrabResultPanel()
    {
        CloseAllPanel();
        // A successful fight that took a chip returns to the main panel, while a lost fight or one
        // without a chip returns to the grab list; either way the result panel is then activated
        // over that base panel.
        if (HxSingleton<FightResultManager>.Ins.isSuccess && GameMedal.Instance.hasGrabbedChip)
        {
            ShowMainPanel();
        }
        else
        {
            ShowGrabListPanel();        
        }
        grabResultCtrl.gameObject.SetActive(true);//战斗后抢夺界面
        grabResultCtrl.Init(); 
    }

    /// <summary>
    /// Requests the enemies holding the chip; the response arrives as gameMedalGetEnemyOkCallBack,
    /// which opens the grab list.
    /// </summary>
    public void GetMedalList(string chipId)
    {
        GameMedal.Instance.GetMedalEnemyList(chipId);        
    }

    void Instance_gameMedalGetEnemyOkCallBack()
    {
        ShowGrabListPanel();
    }

    public void GrabMedal(string medalChipId,string roleId)
    {
        GameMedal.Instance.GrabMedal(medalChipId, roleId);        
    }

    void Instance_gameGrabMedalOkCallBack(Fighter[] sepd)//抢夺回调
    {


    }

    /// <summary>
    /// After a combine, the fragment panel is reloaded for the combined medal.
    /// </summary>
    void Instance_gameMedalCombineOkCallBack(string medalId) //合成奖章回调
    {
        ShowFragmentPanel(medalId);
    }

    void Instance_gameAvoidWardOkCallBack()
    {

    }

    public void Instance_gameFinishOkCallBack()
    {
        fragmentManagerCtrl.RefreshUI();  
    }

    /// <summary>
    /// Shows a confirm dialog and subscribes to its buttons; each handler removes both
    /// subscriptions so a later dialog does not trigger them again.
    /// </summary>
    public void ShowWarningDialog()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_119));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Confirm.Ins.clickConfirmCallBack += Ins_clickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += Ins_clickCancelCallBack;
    }

    void Ins_clickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= Ins_clickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= Ins_clickCancelCallBack;
        // Cancelling resets hasCancelProtect and requests nothing.
        GameMedal.Instance.hasCancelProtect = false;
    }

    void Ins_clickConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= Ins_clickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= Ins_clickCancelCallBack;
        // Confirming records the choice in hasCancelProtect, then requests the enemy list for the
        // chip last clicked.
        GameMedal.Instance.hasCancelProtect = true;
        GetMedalList(GameMedal.Instance.tempClickChipId);
    }
}
