/*
 * Runs the elite-battle selection screen: it binds the stage entries from ClientBattleData to a
 * fixed pool of row slots, recycles those slots as the list scrolls, shows the remaining attempt
 * count, and starts or buys elite battles through ServerBattle. Awake sets the static instance,
 * subscribes to the server callbacks and then fills the list, and the server's answers arrive
 * later through those handlers. Buying an extra attempt chains several one-shot dialog
 * subscriptions, each removed by whichever handler runs, so every dialog answer is handled once.
 * CloseUI removes the server subscriptions before the object is destroyed and cached icons are
 * released.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Game U.
/// </summary>
public class GameUI_GameEliteBattle : GameUI
{
    /// <summary>
    /// The Ins.
    /// </summary>
    public static GameUI_GameEliteBattle Ins;
    /// <summary>
    /// The root.
    /// </summary>
    public GameObject root;

    /// <summary>
    /// The hit count.
    /// </summary>
    public UILabel label_HitCount;

    /// <summary>
    /// Set by InitData when there are 7 or more entries, so that Update keeps recycling slots as
    /// the list scrolls.
    /// </summary>
    public bool needChange;

    /// <summary>
    /// Reference point in world space: CheckPos measures the top and bottom slots against this
    /// object's y position.
    /// </summary>
    public GameObject triggerObj;

    /// <summary>
    /// The list_ elite.
    /// </summary>
    public List<GameUI_Ctrl_EliteBattle> list_Elite;
    /// <summary>
    /// Vertical spacing between two neighbouring slots, taken in Init from the local y of the first
    /// two slots; CheckPos moves a slot by seven times this value.
    /// </summary>
    public float offect;
    /// <summary>
    /// Copy of the server's remaining elite attempt count, shown as "count/3" in label_HitCount.
    /// </summary>
    private int eliteCount;
    /// <summary>
    /// Entries from ClientBattleData in dictionary enumeration order; a slot's index is a position
    /// in this list.
    /// </summary>
    private List<ClientEliteBattleCtrl> list_ClientElite;
    public override void AppearUI()
    {
        base.AppearUI();
        root.SetActive(true);
    }
    public override void HideUI()
    {
        base.HideUI();
        root.SetActive(false);
    }
    /// <summary>
    /// Removes the server subscriptions before destroying the object, then clears the shared icon
    /// cache and asks Unity to unload unused assets and collect garbage.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
		UnitCallBack ();

        Destroy(this.gameObject);

        //释放内存
        HxSingleton<HxIO>.Ins.ICON.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}
    public override void OpenUI(GameUIType _type)
	{
		base.OpenUI (_type);
	}

	public override void InitCallBack ()
	{
		base.InitCallBack ();
        ServerBattle.Instance.serverEnterEliteBattleCallBack += HandleserverEnterEliteBattleCallBack;
        ServerBattle.Instance.serverEliteBattleOverCallBack += HandleserverEliteBattleOverCallBack;
	}

	public override void UnitCallBack ()
	{
        base.UnitCallBack ();
        ServerBattle.Instance.serverEnterEliteBattleCallBack -= HandleserverEnterEliteBattleCallBack;
        ServerBattle.Instance.serverEliteBattleOverCallBack -= HandleserverEliteBattleOverCallBack;
	}

	/// <summary>
	/// Requires at least two slots in list_Elite, because the spacing is measured between slots 0
	/// and 1.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
        offect = (list_Elite[0].gameObject.transform.localPosition.y - list_Elite[1].gameObject.transform.localPosition.y);
        list_ClientElite = new List<ClientEliteBattleCtrl>();
		eliteCount = ServerBattle.Instance.eliteBattleCount;

        label_HitCount.text = eliteCount.ToString() + "/3";
		foreach (string key in ClientBattleData.Instance.elite_Datas.Keys)
		{
            ClientEliteBattleCtrl data = ClientBattleData.Instance.elite_Datas[key];
            list_ClientElite.Add(data);
		}
        InitData();
	}


    int GetBattleIndex(string battleID)
    {
        string temp = battleID.Replace("Ba", string.Empty);
        return int.Parse(temp) - 10000;
    }
    /// <summary>
    /// Ins is set first and the callbacks are subscribed before Init, so the screen is reachable
    /// and listening before the list is filled.
    /// </summary>
    void Awake(){
        Ins = this;
        InitCallBack();
        Init();
        PlayerUIAnimation();
    }
    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }
    /// <summary>
    /// 初始化数据.
    /// </summary>
    public void InitData()
    {
        // With 7 or more entries the slot pool cannot show every entry at once, so scrolling has
        // to rebind slots.
        if (list_ClientElite.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;

        }

        int totalCount = list_ClientElite.Count;

        // Slot i shows entry i and slots with no entry are hidden; with 4 entries and 7 slots,
        // slots 4 to 6 are turned off.
        for (int i = 0; i < list_Elite.Count; i++ )
        {
            if (i <= totalCount - 1)
            {
                list_Elite[i].InitData(list_ClientElite[i]);
                list_Elite[i].gameObject.SetActive(true);
            }
            else
            {
                list_Elite[i].gameObject.SetActive(false);
                
            }
        }
    }
    /// <summary>
    /// Adds up the offsets of the top and bottom slots from the trigger; the sum passes -150 when
    /// both sit low and passes 150 when both sit high. The list always has to hold at least 7
    /// slots, since the bottom slot is read as list_Elite[6].
    /// </summary>
    public void CheckPos()
    {
        var top = list_Elite[0].gameObject;
        var bottom = list_Elite[6].gameObject;
        var ditop = top.transform.position.y - triggerObj.transform.position.y;
        var dibottom = bottom.transform.position.y - triggerObj.transform.position.y;
        var di = ditop + dibottom;
        // The list has moved down, so the bottom slot is moved above the top one. With offect 100
        // and a bottom slot showing entry 9, that slot rises 700 units and is rebound to entry 2.
        if (di < -150.0f)
        {
            if (!Topest())
            {
                list_Elite[6].gameObject.transform.localPosition += new Vector3(0, offect * 7, 0);
                GameUI_Ctrl_EliteBattle temp = list_Elite[6];
                list_Elite.RemoveAt(6);
                list_Elite.Insert(0, temp);
                temp.index -= 7;
                temp.InitData(list_ClientElite[temp.index]);
            }

        }
        else if (di > 150.0f)
        {
            // The list has moved up, so the top slot is moved below the bottom one; its index
            // grows by 7 and the slot is rebound to the entry at that index.
            if (!Butest())
            {
                list_Elite[0].gameObject.transform.localPosition -= new Vector3(0, offect * 7, 0);
                GameUI_Ctrl_EliteBattle temp = list_Elite[0];
                list_Elite.RemoveAt(0);
                list_Elite.Add(temp);
                temp.index += 7;
                temp.InitData(list_ClientElite[temp.index]);
            }
        }
    }
    /// <summary>
    /// True when the top slot already shows entry 0, so there is nothing above it to recycle into.
    /// </summary>
    public bool Topest()
    {
        if (list_Elite[0].index == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True when the bottom slot shows the last entry of list_ClientElite.
    /// </summary>
    public bool Butest()
    {
        if (list_Elite[6].index == list_ClientElite.Count - 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	private void Close(){
        CloseUI(GameUIType.NONE);
	}
    /// <summary>
    /// ENTER THE E.
    /// </summary>
    /// <param name="eliteId">Elite identifier.</param>
    public void EnterEliteBattle(string eliteId, int useSt)
    {
        //检查挑战次数是否达到上限
        if (ServerBattle.Instance.eliteBattleCount < 1)
        {
            // No attempts are left: shows a centered notice and sends no request.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_161));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        else if(ServerPlayer.Instance.data.stamina < useSt)
        {
            // Not enough stamina: opens the quick-buy dialog with the Milk item type.
            GameUI_Con_Other_FastBuy.type = ItemUseType.Milk;
            GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
            return;
        }
        //挑战
        ServerBattle.Instance.EnterEliteBattle(eliteId);
    }
    /// <summary>
    /// Runs after the server accepts the entry request and starts loading the elite fight scene.
    /// </summary>
    private void HandleserverEnterEliteBattleCallBack()
    {
        PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Elite, FightType.None);
    }
    /// <summary>
    /// Handles the server elite battle over call back.
    /// </summary>
    /// <param name="drop">Drop.</param>
    /// <param name="addExp">Add exp.</param>
    /// <param name="addGold">Add gold.</param>
    /// <param name="addLevel">Add level.</param>
    /// <param name="subST">Sub st.</param>
    private void HandleserverEliteBattleOverCallBack(List<DropCtrl> drop, int addExp, int addGold, int addLevel, int subST)
    {
        // Of the battle results, only the attempt counter is refreshed here.
        eliteCount = ServerBattle.Instance.eliteBattleCount;
        label_HitCount.text = eliteCount.ToString() + "/3";
    }
    /// <summary>
    /// Gem price worked out by ClickBuyCount and checked by ConfirmBuyCountCallBack; it keeps its
    /// previous value when the cost table is empty.
    /// </summary>
    int buyCountUseGems;
    /// <summary>
    /// Clicks the buy count.
    /// </summary>
    void ClickBuyCount()
    {
        int _vipLevel = GamePlayer.Instance.data.vipLevel;
        int _canBuyCount = ClientVipData.Instance.GetEliteBattleBuyCount(_vipLevel);
        int[] costs = ClientBaseConfig.Instance.data.specFieldCosts;
        // The cost comes from the table at the purchase count; past its end, the table's last
        // price is charged.
        if (ServerBattle.Instance.eliteBattleBuyCount < costs.Length)
        {
            buyCountUseGems = costs[ServerBattle.Instance.eliteBattleBuyCount];
        }
        else if (costs.Length > 0)
        {
            buyCountUseGems = costs[costs.Length - 1];
        }
        // The purchase limit for the current VIP level has been used up.
        if (_canBuyCount <= ServerBattle.Instance.eliteBattleBuyCount)
        {
            int _needVipLevel = 0;
            // Scans from the current VIP level up to 10 for the first level that allows more
            // purchases. If level 2 allows 1 and level 4 is the first to allow 2, the prompt names
            // level 4.
            for (int i = GamePlayer.Instance.data.vipLevel; i <= 10; i++)
            {
                if (ClientVipData.Instance.GetEliteBattleBuyCount(i) > _canBuyCount)
                {
                    _needVipLevel = i;
                    break;
                }
            }
            if (_needVipLevel > 0)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER
                    , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_317)
                    + _needVipLevel.ToString()
                    + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_104)
                    + buyCountUseGems.ToString()
                    + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_270));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW
                    , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_106));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        else
        {
            // Purchases remain: shows a confirm dialog with the price and subscribes to both of
            // its answers for this one dialog.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL
                , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_107)
                + buyCountUseGems.ToString()
                + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_271));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

            GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmBuyCountCallBack;
            GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;
        }
    }
    /// <summary>
    /// Each dialog handler removes both subscriptions, so the next dialog does not call back into
    /// this screen.
    /// </summary>
    private void HandleclickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCountCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }
    public void ConfirmBuyCountCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCountCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;

        // The gem check happens on the client first; the success handler is subscribed before the
        // request so that the reply is not missed.
        if (GamePlayer.Instance.data.gem >= buyCountUseGems)
        {
            ServerBattle.Instance.serverEliteBattleBuyOKCallBack += HandleserverEliteBattleBuyOKCallBack;
            ServerBattle.Instance.BuyEliteBattleCount();
        }
        else
        {
            // Too few gems: opens the charge dialog and waits for either of its answers.
            Game_Con_ChargeDialog.Ins.InstanceUIObj();
            GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
            GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
        }
    }
    private void HandlegameChargeDialogCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
    }
    /// <summary>
    /// When the player goes on to the charge panel, this screen is hidden until that panel reports
    /// that it closed.
    /// </summary>
    private void HandlegameChargeDialogOkCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;

        HideUI();

        GameUI_CallBack.Instance.gameChargePanelCloseCallback += HandlegameChargePanelCloseCallback;

    }
    private void HandlegameChargePanelCloseCallback()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback -= HandlegameChargePanelCloseCallback;
        AppearUI();
    }
    /// <summary>
    /// Unsubscribes at once, so each purchase request is answered once, then shows a notice and
    /// refreshes the counter.
    /// </summary>
    private void HandleserverEliteBattleBuyOKCallBack()
    {
        ServerBattle.Instance.serverEliteBattleBuyOKCallBack -= HandleserverEliteBattleBuyOKCallBack;

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_152));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        eliteCount = ServerBattle.Instance.eliteBattleCount;
        label_HitCount.text = eliteCount.ToString() + "/3";
    }
}
