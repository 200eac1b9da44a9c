/*
 * Drives the ranking panel. On opening it shows the rank tab and either draws cached rank data or
 * asks GameRank for fresh data, which is drawn once the OK callback fires. SetTitle switches tabs
 * by toggling parallel arrays of tab sprites and panels, and GameUI_Ctrl_Rank fills the list
 * itself. Challenge and ViewFormation find a row from its parent object's numeric name and then
 * call into GameRank.
 */
using UnityEngine;
public class GameUI_Rank : GameUI
{
    public static GameUI_Rank instance;
    
    public GameObject[] panelObjs;
	
    public UISprite[] titleBgSprites;

    public UISprite[] titleFontSprites;
    
    private GameRankCtrl gameRank;

    void Awake()
    {
        // instance is overwritten by every new panel, so it always points at the most recently
        // awakened one.
        instance = this;
		Init();
    }

    /// <summary>
    /// CloseUI calls this just before destroying the object. The exchange and rank child
    /// controllers are released only when they exist.
    /// </summary>
    public void Release()
    {

        GameTools.ReleaseUI(titleBgSprites);
        GameTools.ReleaseUI(titleFontSprites);
        GameTools.ReleaseUI(panelObjs);
        if (GameUI_Ctrl_ExchangeManager.Ins != null)
        {
            GameUI_Ctrl_ExchangeManager.Ins.Release();
        }
        if (GameUI_Ctrl_Rank.instance != null)
        {
            GameUI_Ctrl_Rank.instance.Release();
        }
    }
    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        // Opens itself as soon as it starts, so instantiating the prefab is enough to show the
        // rank tab.
        OpenUI(GameUIType.NONE);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
		// Each += here has a matching -= in UnitCallBack. Keep the two lists in step, or a
		// destroyed panel stays subscribed to GameRank.
		GameRank.Instance.gameRankOkCallBack += GameRankOkCallback;
		GameRank.Instance.gameRankErrorCallBack += GameRankErrorCallback;
		GameRank.Instance.gameRefreshScoreOkCallBack += HandleGameRankInstancegameRefreshScoreOkCallBack;
        GameRank.Instance.gameRankViewSomeOneOkCallBack += HandleGameRankViewSomeOneOkCallBack;
		
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
		GameRank.Instance.gameRankOkCallBack -= GameRankOkCallback;
		GameRank.Instance.gameRankErrorCallBack -= GameRankErrorCallback;
		GameRank.Instance.gameRefreshScoreOkCallBack -= HandleGameRankInstancegameRefreshScoreOkCallBack;
        GameRank.Instance.gameRankViewSomeOneOkCallBack -= HandleGameRankViewSomeOneOkCallBack;
    }
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayerUIAnimation();
        transform.GetChild(0).gameObject.SetActive(true);
        InitRank();
    }

	public void InitRank ()
	{
		SetTitle(0);
        // Fresh data is requested when nothing is cached, or when GameThread.count has moved more
        // than 300 past preRequestRankDataTimerCount. For example, data stamped at 1000 is reused
        // until the count passes 1300. After a request nothing is drawn here; GameRankOkCallback
        // draws the list when it fires.
        if (GameRank.Instance.dic == null || (GameRank.Instance.dic != null && GameRank.Instance.dic.Count == 0) ||
            (GameRank.Instance.dic != null && GameRank.Instance.dic.Count > 0 && GameThread.count - GameRank.Instance.preRequestRankDataTimerCount > 300))
        {
		    // request rank data
		    GameRank.Instance.ShowRank();
		    return;
		}
		// show
		SetRankInfo();
	}

    public void ClickClose()
    {
		
        CloseUI(GameUIType.NONE);
    }

    public override void CloseUI(GameUIType type)
    {
        // Clears the main manager's open state and cancels pending exchange callbacks. It then
        // releases atlas and UI references, destroys the object, unloads unused assets and forces
        // a garbage collection.
        base.CloseUI(type);
        GameUI_MainManager.uiManager.uiAppear = false;
		GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
        if (GameUI_Ctrl_ExchangeManager.Ins != null)
        {
            GameUI_Ctrl_ExchangeManager.Ins.CancelCallBack();
        }
        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void CloseOver()
    {
    }

    public void SetTitle( int index )
    {
        // Index 0 is the rank tab and 1 the exchange tab. The loop is bounded by titleBgSprites,
        // so titleFontSprites and panelObjs need at least as many entries. The chosen tab gets
        // depth 3 and its 'Click' sprite; every other tab gets depth -1 and its 'Not' sprite, and
        // only the chosen panel stays active.
        for (int i = 0; i < titleBgSprites.Length; i++) {
			if (i == index) {
				titleBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Choose";
				titleBgSprites [i].depth = 3;

                titleFontSprites[i].spriteName = "rankTab" + i + "Click";
                panelObjs[i].SetActive(true);
			} else {
				titleBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Nor";
				titleBgSprites[i].depth = -1;
                titleFontSprites[i].spriteName = "rankTab" + i + "Not";
                panelObjs[i].SetActive(false);
            }
        }
    }

	public void GameRankOkCallback(){
		SetRankInfo ();
		RefreshScros ();
	}

	public void GameRankErrorCallback(){
		GameUI_MainManager.uiManager.box.messageBoxType = MessageBoxType.MESSAGEBOX_RANK_LEVEL;
        GameUI_MainManager.uiManager.box.OpenUI(GameUIType.NONE);
	}

    public void SetExchangeInfo()
    {
        SetTitle(1);
		GameUI_Ctrl_Rank.instance.SetExchangeInfo ();
    }

    public void SetRankInfo()
    {
        SetTitle(0);
		GameUI_Ctrl_Rank.instance.SetRankInfo ();
    }

    public void Challenge(GameObject obj)
    {
        // Remaining challenges are GetTotalCount minus hasChallengeCount. With 5 total and 5 used,
        // nothing is sent and LANG_123 is shown. The button's parent must be named with a number
        // that indexes datas, otherwise the parse or the index throws.
        int chanllengeCount = GameRank.Instance.GetTotalCount();
		if (chanllengeCount - GameRank.Instance.hasChallengeCount > 0) {
            int index = int.Parse(obj.transform.parent.name);
            // Kept in a field because the confirm path finishes later, in
            // HandleclickConfirmCallBack.
            gameRank = GameUI_Ctrl_Rank.instance.datas[index];

            if (GameMedal.Instance.protectLeftTime > 0)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10128));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
                GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;
            }
            else
            {
                string id = gameRank.roleId;
                GameRank.Instance.ChallengeRank(id);
                GameRank.Instance.challengePlayerName = gameRank.name;
                GameRank.Instance.challengePlayerLevel = gameRank.level;
            }
		} else {
			GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_123));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
    }

    /// <summary>
    /// Both handlers remove both subscriptions, so whichever button is pressed, handlers never pile
    /// up across repeated challenges.
    /// </summary>
    void HandleclickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }

    void HandleclickConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
        string id = gameRank.roleId;
        GameRank.Instance.ChallengeRank(id);
        GameRank.Instance.challengePlayerName = gameRank.name;
        GameRank.Instance.challengePlayerLevel = gameRank.level;
    }

    public void RefreshScros(){
		GameRank.Instance.RefreshOwnerScoles ();
	}

	void HandleGameRankInstancegameRefreshScoreOkCallBack (int score)
	{
		// Only the player's own row is rewritten, and only when it is among the shown items. In
		// that case the player's id must be a key in GameRank.Instance.dic or the lookup throws.
		// The local gameRank hides the field, so the chosen opponent is kept.
		string roleID = GamePlayer.Instance.data.playerId;
		if (GameUI_Ctrl_Rank.instance.IsSelfInItems()) {
			GameRankCtrl gameRank = GameRank.Instance.dic [roleID];
			GameUI_Ctrl_Rank.instance.SetOwnerInfo ();
			GameUI_Ctrl_Rank.instance.SetOneItem (GameUI_Ctrl_Rank.instance.GetSelfItem(), gameRank, GameUI_Ctrl_Rank.instance.selfIndex);
		}
        if (GameUI_Ctrl_ExchangeManager.Ins != null)
        {
            GameUI_Ctrl_ExchangeManager.Ins.RefreshScoreUI();
        }
	}

    public void ViewFormation(GameObject obj)
    {
        // Uses the same numeric parent-name lookup as Challenge; the result arrives in
        // HandleGameRankViewSomeOneOkCallBack.
        int index = int.Parse(obj.transform.parent.name);
        
        GameRankCtrl gameRank = GameUI_Ctrl_Rank.instance.datas[index];

        GameRank.Instance.RankViewSomeOne(gameRank.roleId);
    }

    void HandleGameRankViewSomeOneOkCallBack()
    {
        // Unity destroys the object at the end of the frame, so the lines after ClickClose still
        // run.
        ClickClose();
        GameUI_Con_TeamOtherPlayer.Ins.InstanceUIObj();
        GameUI_Con_Rank.Ins.RegisterCloseOtherPlayerZhenRongCallBack();
    }
}
