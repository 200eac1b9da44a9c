/*
 * Drives the lucky-cat screen by reading the shared GameLuckyCat and GamePlayer singletons to
 * paint the bless blocks, progress, cost and cooldown, and refreshes the cooldown label every
 * second. A single beckon subscribes to a reply event on GameLuckyCat, spins the lottery once per
 * returned bless, and starts each next spin from the stop callback until three have landed, then
 * shows the result panel. Ten beckons, cooldown reset and lighting the turntable follow the same
 * pattern: a handler is attached before each request and detached inside that handler. The
 * collider is enabled when a spin starts and disabled when the spin sequence finishes.
 */
using UnityEngine;
using System.Collections;

public class GameUI_LuckyCat : GameUI {

    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other UI can reach this screen.
    /// </summary>
    public static GameUI_LuckyCat Ins;
    public GameUI_Ctrl_CatLottery lottery;
	
	public GameUI_Ctrl_LuckyCatBeckon oneBeckonResult;
	public GameUI_Ctrl_LuckyCatBeckonManager tenBeckonResult;
	
    public GameObject lightTableGemObj;
    public GameObject lightTableBlackObj;
    public GameObject batBeckonBtObj;

    public UILabel beckonCostLabel;
    public UILabel cdTimeLabel;
    public UILabel progressValLabel;
	public UILabel leftCountLabel;
	public UILabel baseAwardCoinLabel;
	
    public UILabel[] beckonResLabels;
    public TweenPosition[] beckonResTwePoss;
    public UISprite[] blocks;
    public UISprite progressSprite;
    public UISprite beckonBgSprite;
    public GameObject helpPanelObj;

    public BoxCollider myCollider;

    /// <summary>
    /// Reply of the current single beckon; each lottery stop reads it to pick the next bless, and
    /// ShowBeckonResult passes it to the result panel.
    /// </summary>
    private ServerCatBeckonCtrl nowBeckon;
    /// <summary>
    /// Index of the bless of nowBeckon that is spinning or has just stopped; it also indexes the
    /// result labels and tweens, so those arrays need at least three entries.
    /// </summary>
    public int nowBlessIndex;


	
	#region CallBack
    public delegate void LightUpTurnTabelCallBack();
    /// <summary>
    /// Raised after a light-up spin stops and the blocks have been repainted.
    /// </summary>
    public event LightUpTurnTabelCallBack lightUpTurnTabelCallBack;
	#endregion
	
	void Awake()
	{
		Ins = this;
		
		InitCallBack();
	}
	
	public override void Init()
	{
	}
	
	
	void OnEnable()
	{
		// Result panels from an earlier visit are hidden before the data is reloaded.
		oneBeckonResult.gameObject.SetActive(false);
		tenBeckonResult.gameObject.SetActive(false);
		GameUI_DownMenu.Ins.Low();
		InitData();
		PlayerUIAnimation();
	}
	
	
	
	
	#region InitFunction
	
	void InitData()
	{
		SetTurnTabelState();
		SetProgressVal();
		SetBeckonButtonAndCdButtonState();
		// Each enable starts a new ticking coroutine, and Unity stops coroutines when the object
		// is disabled or destroyed.
		StartCoroutine(RefreshCdTime());
		SetLightTurnTableButtonState();
		SetBeckonResTween();
	}
	
    void SetBeckonResTween()
    {
        for (int i = 0; i < beckonResLabels.Length; i++)
        {
            beckonResLabels[i].gameObject.SetActive(false);
            beckonResTwePoss[i].enabled = false;
        }
    }

    /// <summary>
    /// The block index is the bless id minus one, so id "3" sets blocks[2]; a positive extend gives
    /// full alpha and anything else dims the block to 0.3. The batch-beckon button shows only at or
    /// above the VIP level from ClientVipData.
    /// </summary>
    void SetTurnTabelState()
    {
        myCollider.enabled = false;

        foreach (CatBless value in GameLuckyCat.Instance.blessList)
        {
            int tempIndex = int.Parse(value.id);

            if ( int.Parse(value.extend) > 0)
            {
                blocks[tempIndex-1].alpha = 1;
            }
            else
            {
                 blocks[tempIndex-1].alpha = 0.3f;
            }
        }

        if (GamePlayer.Instance.data.vipLevel >= ClientVipData.Instance.GetBatBeckonOpenLevel())
        {
            batBeckonBtObj.SetActive(true);
        }
        else
        {
            batBeckonBtObj.SetActive(false);
        }

    }

    /// <summary>
    /// Players below level 15 always see 100%, and others see prePercent. The coin label is
    /// baseGold scaled by that percent and truncated, so 75% of 130 base gold gives 97.5, shown as
    /// 97.
    /// </summary>
    public void SetProgressVal()
    {
        int tempVal = 0;

        if (GamePlayer.Instance.data.playerLevel < 15)
        {
            tempVal = 100;
        }
        else
        {
            tempVal = GameLuckyCat.Instance.prePercent;
        }

        progressValLabel.text = tempVal + "%";
        progressSprite.fillAmount = tempVal * 1f / 100f;

        baseAwardCoinLabel.text = ( (int)((tempVal * 1f * ClientLuckyCat.Instance.GetBeckonCtrl( GamePlayer.Instance.data.playerLevel ).baseGold)  / 100f) ) .ToString();
    }

    void SetBeckonButtonAndCdButtonState()
    {
        // The free count is clamped at zero so the label never shows a negative number.
        int tempLeftFree = GameLuckyCat.Instance.maxNowBeckonCount - GameLuckyCat.Instance.nowBeckonCount;

        if (tempLeftFree < 0)
        {
            tempLeftFree = 0;
        }

        leftCountLabel.text = tempLeftFree.ToString() + " Times Free";

        if (IfCanFreeBeckon())
        {
            beckonCostLabel.transform.parent.gameObject.SetActive(false);
            beckonBgSprite.spriteName = "FreeZhaoCai";
            beckonBgSprite.transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        else
        {
            beckonCostLabel.transform.parent.gameObject.SetActive(true);

            // The paid cost grows by two with each paid beckon: a costBeckonCount of 0 shows 2,
            // and a count of 3 shows 8.
            beckonCostLabel.text = ((GameLuckyCat.Instance.costBeckonCount + 1) * 2).ToString();
            beckonBgSprite.spriteName = "ZhaoCai";
            beckonBgSprite.transform.localPosition = new Vector3(0, -17f, 0);
        }

       beckonBgSprite.MakePixelPerfect();

        SetCdTime();
    }

    /// <summary>
    /// A free beckon needs at least one free use left, plus either a zero cooldown, which also
    /// clears wasRouletteCd, or a cooldown strictly between 0 and luckycat_cooldown_max while
    /// wasRouletteCd is false. A cooldown at or above the max, or no free uses left, means a paid
    /// beckon.
    /// </summary>
    bool IfCanFreeBeckon()
    {
        int tempLeftFree = GameLuckyCat.Instance.maxNowBeckonCount - GameLuckyCat.Instance.nowBeckonCount;
        
        if (tempLeftFree > 0)
        {
            int tempCd = GameLuckyCat.Instance.beckonCDTime;
            if (tempCd == 0)
            {
                GameLuckyCat.Instance.wasRouletteCd = false;
                return true;
            }
            else if (tempCd < ClientBaseConfig.Instance.data.luckycat_cooldown_max && tempCd > 0)
            {
                if (GameLuckyCat.Instance.wasRouletteCd)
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
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The colour follows IfCanFreeBeckon, which therefore runs every second through RefreshCdTime
    /// and can clear wasRouletteCd on any tick.
    /// </summary>
    void SetCdTime()
    {
        cdTimeLabel.text = GameTools.FormatTime(GameLuckyCat.Instance.beckonCDTime);

        if (IfCanFreeBeckon())
        {
            cdTimeLabel.color = Color.green;
        }
        else
        {
            cdTimeLabel.color = Color.red;
        }
    }
	
    /// <summary>
    /// The black overlay hides at VIP 7 or above, or when blessCount is zero, and the gem icon then
    /// shows only if blessCount is positive. Below VIP 7 with blesses left, the overlay shows and
    /// the gem hides.
    /// </summary>
    void SetLightTurnTableButtonState()
    {
        if (GamePlayer.Instance.data.vipLevel >= 7 || GameLuckyCat.Instance.blessCount == 0)
        {
            lightTableBlackObj.SetActive(false);

            if (GameLuckyCat.Instance.blessCount > 0)
            {
                lightTableGemObj.SetActive(true);
            }
            else
            {
                lightTableGemObj.SetActive(false);
            }
        }
        else
        {
            lightTableBlackObj.SetActive(true);
            lightTableGemObj.SetActive(false);
        }
    }


    IEnumerator RefreshCdTime()
    {
        while (true)
        {
            SetCdTime();
            yield return new WaitForSeconds(1);
        }
    }
	
	void Update()
	{
	}
	
	#endregion
    
	/// <summary>
	/// Restores the bottom menu, releases the atlas and destroys this screen, then unloads unused
	/// assets and forces a garbage collection.
	/// </summary>
	public void Close()
	{
        GameUI_DownMenu.Ins.High();
		GameTools.ReleaseAtlas(this.gameObject);

        Destroy(this.gameObject);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}

    /// <summary>
    /// 点击招财按钮
    /// </summary>
    public void ClickBeckon()
    {

        Debug.Log(GameLuckyCat.Instance.beckonCDTime);

        int tempLeftFree = GameLuckyCat.Instance.maxNowBeckonCount - GameLuckyCat.Instance.nowBeckonCount;

        // Passes 0 when a free beckon is available and 1 otherwise, as the gemsCount argument of
        // BeckonCat.
        if (IfCanFreeBeckon())
        {
            Beckon(0);
        }
        else
        {
            Beckon(1);
        }
    }

    void Beckon(int gemsCount)
    {
        // The handler is attached before the request so the reply is caught; BeckonOKCallBack
        // detaches it.
        GameLuckyCat.Instance.gameLuckyCatBeckonOKCallBack += BeckonOKCallBack;
        GameLuckyCat.Instance.BeckonCat(gemsCount);
    }


    void BeckonOKCallBack(ServerCatBeckonCtrl ctrl)
    {
        myCollider.enabled = true;

        GameLuckyCat.Instance.gameLuckyCatBeckonOKCallBack -= BeckonOKCallBack;
        // The stop handler is attached once per beckon and detached in ShowBeckonResult after the
        // third stop.
        lottery.rotateStopCallBack += LotteryStopCallBack;
        nowBlessIndex = 0;

        nowBeckon = ctrl;
        // Only the first bless is spun here; later spins start from LotteryStopCallBack.
        lottery.StartBless(nowBeckon.blessList[nowBlessIndex]);
    }

    void LotteryStopCallBack(string blessId)
    {
        // Each result label rises from y -130 to a row 30 units below the previous one: index 0
        // ends at 60, index 1 at 30 and index 2 at 0.
        beckonResTwePoss[nowBlessIndex].from = new Vector3(0, -130, 0);
        beckonResTwePoss[nowBlessIndex].to = new Vector3(0, 60 - nowBlessIndex * 30, 0);

        // Reset before enabling so this row's tween plays again from its start.
        beckonResTwePoss[nowBlessIndex].Reset();
        beckonResTwePoss[nowBlessIndex].enabled = true;

        string tempStr = nowBeckon.blessList[nowBlessIndex];

        // A bless that is not lit shows a fixed language text instead of its description.
        if (GameLuckyCat.Instance.IsLightOn(tempStr))
        {
            beckonResLabels[nowBlessIndex].text = ClientLuckyCat.Instance.GetBlessCtrl(tempStr).desc;
        }
        else
        {
            beckonResLabels[nowBlessIndex].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_208);
        }

        beckonResLabels[nowBlessIndex].gameObject.SetActive(true);

        nowBlessIndex++;

        // After the third stop, the result panel opens one second later; otherwise the next bless
        // spins. The count of three is fixed, so blessList needs at least three entries.
        if (nowBlessIndex == 3)
        {
            Invoke("ShowBeckonResult", 1.0f);
        }
        else
        {
            lottery.StartBless(nowBeckon.blessList[nowBlessIndex]);
        }
    }

    void ShowBeckonResult()
    {
        // Hides the three rolled labels and stops their tweens, detaches the stop handler and
        // repaints the blocks so the next beckon starts clean.
        myCollider.enabled = false;
        SetBeckonButtonAndCdButtonState();

        for (int i = 0; i < 3; i++)
        {
            beckonResLabels[i].gameObject.SetActive(false);
            beckonResTwePoss[i].enabled = false;
        }


        OpenBeckonResult(nowBeckon);
        lottery.rotateStopCallBack -= LotteryStopCallBack;

        SetTurnTabelState();
    }


    /// <summary>
    /// 点击十连招财按钮
    /// </summary>
    public void ClickTenBeckon()
    {
        // The handler is attached before the request and removed by TenBeckonOKCallBack.
        GameLuckyCat.Instance.gameLuckyCatTenBeckonCallBack += TenBeckonOKCallBack;
        GameLuckyCat.Instance.GameTenBeckon();
    }

    void TenBeckonOKCallBack(System.Collections.Generic.List<ServerCatBeckonCtrl> beckons)
    {
        GameLuckyCat.Instance.gameLuckyCatTenBeckonCallBack -= TenBeckonOKCallBack;
        OpenTenBeckonResult(beckons);
    }

    /// <summary>
    /// 点击立即执行
    /// </summary>
    public void ClickResetBeckonCD()
    {
        if (GameLuckyCat.Instance.beckonCDTime == 0)
        {
            return;
        }

        // Reset costs one gem plus one per full ten seconds of cooldown, so 95 seconds costs 10
        // gems and 9 seconds costs 1.
        int tempNeedGems = 1 + GameLuckyCat.Instance.beckonCDTime / 10;

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_189) + tempNeedGems + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10114));//消耗 X gems执行？
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        // Both confirm and cancel handlers are attached, and whichever fires removes both so
        // neither one lingers for later dialogs.
        GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmResetCdCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += CancelResetCdCallBack;
    }

    void ConfirmResetCdCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmResetCdCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelResetCdCallBack;

        // The reset reply handler detaches itself in ResetBeckonCDCallBack, then repaints the
        // buttons and cooldown.
        GameLuckyCat.Instance.gameLuckyCatResetCDCallBack += ResetBeckonCDCallBack;
        GameLuckyCat.Instance.GameResetCD();
    }

    void CancelResetCdCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmResetCdCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelResetCdCallBack;
    }

    void ResetBeckonCDCallBack()
    {
        GameLuckyCat.Instance.gameLuckyCatResetCDCallBack -= ResetBeckonCDCallBack;

        SetBeckonButtonAndCdButtonState();
    }

    void OpenTenBeckonResult(System.Collections.Generic.List<ServerCatBeckonCtrl> beckons)
    {
        tenBeckonResult.gameObject.SetActive(true);


        // One slot is filled per returned beckon, so tenBeckonResult.beckons must have at least as
        // many slots as the list has entries.
        for (int i = 0; i < beckons.Count; i++)
        {
            tenBeckonResult.beckons[i].Init(beckons[i]);
        }
    }

    void OpenBeckonResult(ServerCatBeckonCtrl beckon)
    {
        oneBeckonResult.gameObject.SetActive(true);

        oneBeckonResult.Init(beckon);
    }


    /// <summary>
    /// 点亮聚宝盆
    /// </summary>
    public void LightTurnTable()
    {
        // When settingRoulette is false, the spin to "xzzf08" starts locally with no request, and
        // the bless with id "8" gets extend "2" so the repaint after the stop shows it lit.
        // Otherwise the request goes to GameLuckyCat, and the spin starts from its reply.
        if (ServerLuckyCat.Instance.settingRoulette == false)
        {
            myCollider.enabled = true;
            lottery.rotateStopCallBack += LightLotteryStopCallBack;
            lottery.StartBless("xzzf08");

            SetLightTurnTableButtonState();

            foreach (CatBless value in GameLuckyCat.Instance.blessList)
            {
                if (value.id.Equals("8"))
                {
                    value.extend = "2";
                    break;
                }
            }
            return;
        }

        GameLuckyCat.Instance.gameLuckyCatBlessCallBack += LightTurnTableOkCallBack;
        GameLuckyCat.Instance.LightTurnTable();
    }

    public void LightTurnTableOkCallBack(string id)
    {
        myCollider.enabled = true;
        GameLuckyCat.Instance.gameLuckyCatBlessCallBack -= LightTurnTableOkCallBack;
        lottery.rotateStopCallBack += LightLotteryStopCallBack;
        // The reply id is appended to "xzzf0", so an id of "3" spins to "xzzf03".
        lottery.StartBless("xzzf0" + id);

        SetLightTurnTableButtonState();
    }

    public void LightLotteryStopCallBack(string blessId)
    {
        // Disables the collider and detaches itself before repainting the blocks and then
        // notifying any listeners.
        myCollider.enabled = false;
        lottery.rotateStopCallBack -= LightLotteryStopCallBack;
        SetTurnTabelState();

        if (lightUpTurnTabelCallBack != null)
        {
            lightUpTurnTabelCallBack();
        }
    }
	
		
    /// <summary>
    /// 关闭和打开帮助，简单的按钮
    /// </summary>
    public void CloseHelpPanel()
    {
        helpPanelObj.SetActive(false);
    }

    public void OpenHelpPanel()
    {
        helpPanelObj.SetActive(true);
    }

}
