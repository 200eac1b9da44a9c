/*
 * Pet inheritance window, with a main and a deputy GameUI_Ctrl_InheritPet slot. Awake publishes
 * the static Ins and runs Init, which shows the required item, owned count and gold cost,
 * subscribes to the inherit result and loads both slots. OnClickInherit checks both slots, gold
 * and items before asking for confirmation; the confirm callback sends both instance ids to
 * GameCards.InheritPet. The success handler clears the deputy and refreshes both slots and the
 * item count. Close removes subscriptions and destroys the window.
 */
using UnityEngine;

public class GameUI_Inherit : GameUI {

    /// <summary>
    /// Set in Awake; the pet slots use it to hide and reshow this window around the pet chooser.
    /// </summary>
    public static GameUI_Inherit Ins;

    public GameUI_Ctrl_InheritPet deputyPet;
    public GameUI_Ctrl_InheritPet mainPet;

    public UITexture itemIcon;
    public UILabel itemCount;
    public UILabel costGoldCount;


    public GameObject TipsPanel;
	private string itemId;
    public void OnClickOpenTip()
    {
        TipsPanel.gameObject.SetActive(true);
    }

    public void OnClickCloseTip()
    {
        TipsPanel.gameObject.SetActive(false);
    }
	private void Awake()
	{
		Ins = this;
		Init ();
	}

    private void Init()
    {
		itemId = ClientPetInherit.Instance.inheritData.itemId;
        itemIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.datas[itemId].icon);
		// Shows owned over required item count, e.g. 3 owned of 5 needed gives "3/5".
		itemCount.text = GameItemData.Instance.GetItemCount(itemId) + "/" + ClientPetInherit.Instance.inheritData.amount;
        costGoldCount.text = ClientPetInherit.Instance.inheritData.cost.ToString();
        InitCallBack();
        deputyPet.Init();
        mainPet.Init();
    }

    public void OnClickClose()
    {
        CloseUI(GameUIType.Game_Pet_Inherit);
    }

    /// <summary> 点击立即前往 </summary>
    public void OnClickBuy()
    {
        // Opens the buy dialog for the inheritance item and refreshes the count after a mall
        // purchase; that subscription is removed in UnitCallBack.
        Game_Con_BuyItem.Ins.SetData(itemId);
        Game_Con_BuyItem.Ins.InstanceUIObj();
        GameMall.Instance.gameMallBuyItemOkCallBack += RefreshItem;
    }

    /// <summary> 点击传承 </summary>
    public void OnClickInherit()
    {
		// Checks run in order: deputy slot, main slot, gold, item count. Only the first failure is
		// reported. LANG_10188 has its "#" replaced by the missing slot's name.
		if(deputyPet.IsEmpty())
		{
            string msg = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10188).Replace("#", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10187));
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, msg);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            Debug.Log(msg);
			return;
		}
		if(mainPet.IsEmpty())
		{
            string msg = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10188).Replace("#", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10186));
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, msg);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            Debug.Log(msg);
			return;
		}
        // Compares the player's money with the configured inheritance cost.
        if (GamePlayer.Instance.data.money < ClientPetInherit.Instance.inheritData.cost)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_244));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
        }

        if (GameItemData.Instance.GetItemCount(itemId) < ClientPetInherit.Instance.inheritData.amount)
        {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientItemData.Instance.datas[itemId].name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_233));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
        }
        
        // Only when every check passes is the two-button confirm shown; its confirm click calls
        // OnClickConfirm.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10190));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Confirm.Ins.clickConfirmCallBack += OnClickConfirm;
    }

    public void OnClickConfirm()
    {
        GameCards.Instance.InheritPet(mainPet.insId, deputyPet.insId);
    }

	/// <summary>
	/// Clears the deputy in GameCards and in its slot, then reinitialises both slots, so the deputy
	/// shows the add icon and the main pet shows fresh stats.
	/// </summary>
	public void OnInheritSuccessHandler()
	{
        Debug.Log("UIRes");
        GameCards.Instance.inheritDeputyPetInsID = string.Empty;
		deputyPet.insId = string.Empty;
		deputyPet.cardId = string.Empty;

        mainPet.Init();
		deputyPet.Init();
		// RefreshItem ignores its argument; any string satisfies the mall callback signature.
		RefreshItem("flag");
	}

    /// <summary> 刷新道具数量 </summary>
    public void RefreshItem(string flag)
    {
		itemCount.text = GameItemData.Instance.GetItemCount(itemId) + "/" + ClientPetInherit.Instance.inheritData.amount;
		
    }

    #region UI系统函数重写

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }
    public override void CloseUI(GameUIType type)
    {
		Close();
    }
	
	void Close()
	{
		UnitCallBack();
		Destroy(gameObject);
	}
    /// <summary>
    /// Shows or hides only the first child, leaving this object and its subscriptions alive while
    /// the pet chooser is open.
    /// </summary>
    public override void AppearUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    public override void HideUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void InitCallBack()
    {
        GameCards.Instance.gameInheritPetOKCallBack += OnInheritSuccessHandler;
    }

    /// <summary>
    /// Removes both the inherit-result and mall-purchase handlers, so the destroyed window is not
    /// called back.
    /// </summary>
    public override void UnitCallBack()
    {
        GameCards.Instance.gameInheritPetOKCallBack -= OnInheritSuccessHandler;
        GameMall.Instance.gameMallBuyItemOkCallBack -= RefreshItem;
    }

    #endregion
}
