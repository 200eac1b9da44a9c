/*
 * Runs a pot-smashing activity panel. On Awake it registers itself as the static Instance, fills
 * labels from the server activity config and the shared activity state, and subscribes to activity
 * and mall callbacks. Clicking a pot sends that pot's index to the activity layer; the broken-pot
 * callback spawns a smoke effect, swaps the sprite a second later, shows the drops, and redraws
 * pots, gifts, hammer count and score. A click counter, seeded from the activity layer, decides
 * when a confirm prompt appears and when a free refresh is requested. Update builds the
 * points-exchange rows and the award preview grid one item per frame, and CheckTime reschedules
 * itself each second until CloseUI cancels it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class GameUI_ZaJinGuan:GameUI 
{
	/// <summary>
	/// Set in Awake; exchange rows call back through it to request an exchange.
	/// </summary>
	public static GameUI_ZaJinGuan Instance;
	
	public UISprite[] bottleBg;
	public UISprite[] haveGetBg;
	public GameUI_Ctrl_AwardChargeItem[] items ;
	
	public GameObject zaJinGuanPrefab;
	public GameObject ZaJinGuan;
	public GameObject AcitivityRule;
	public GameObject Jpool_Preview;
	public GameObject JiFenDuiHuan;
	public GameObject gift;
	
	
	public UILabel ruleContentLable;
	public UILabel daoJiShi;
	public UILabel freeTimes;
	public UILabel JiFenNum;
	public UILabel score;
	public UILabel score2;
	public UILabel hammerNum;
	public UILabel hammerPrice;
	
	/// <summary>
	/// Copied from the server bean only when at least one pot config exists; otherwise it keeps its
	/// last value, starting at 0.
	/// </summary>
	private int currentScore;
	
	private List<GameUI_ZajinGuanItem> mItemList = new List<GameUI_ZajinGuanItem>();
	
	public Vector3 startPos;
	public float offY;
	/// <summary>
	/// Number of exchange rows Update has built so far; once it reaches the list count, no more
	/// rows are created.
	/// </summary>
	public int nowInitIndex = 0;
	public GameObject baseItem;
	public Transform table;
	
	private List<GameUI_Ctrl_AwardChargeItem> mChargeItemList = new List<GameUI_Ctrl_AwardChargeItem>();
	public int NowGetIndex;
	
	/// <summary>
	/// Pot clicked last, kept so HandleSaveButton can recompute the same pot index after the
	/// confirm prompt closes.
	/// </summary>
	private GameObject obj;
	
	/// <summary>
	/// Seeded from the activity layer in Init, incremented once per broken-pot callback, and reset
	/// to 0 on both refresh paths.
	/// </summary>
	private int clickTimes;
	
	public GameObject zajinguanHidePanel;
	public bool isbreaking = false;
	
	
	
	public Vector3 chargestartPos;
	public float chargeoffY;
	public float chargeoffX;
	public int chargenowInitIndex = 0;
	public GameObject chargeItem;
	public Transform chargeTable;
	void Awake()
	{
		// Instance is assigned before Init runs, so other objects can reach the panel while its
		// data is loading.
		Instance = this;
		ZaJinGuan.SetActive(true);
		
		Init();
		
		InitCallBack();
			
	}
	
	public override void Init ()
	{
		clickTimes = GameActivities.Instance.clickTimes;
		
		
		
		InitGameData();
	}
	
	
	public override void InitCallBack ()
	{
		base.InitCallBack ();
		
		GameActivities.Instance.gameSaveBrokenPotPoistionCallBack += HitPotCallBack;
		GameActivities.Instance.gameQiangZhiFreshCallBack += RefreshCallback;
		GameActivities.Instance.gameJiFenExchangeCallBack += gameJiFenExchangeCallBack;
		GameMall.Instance.gameMallBuyItemOkCallBack += BuyHammerOk;

	}

	/// <summary>
	/// Removes exactly the four handlers that InitCallBack added.
	/// </summary>
	public override void UnitCallBack ()
	{
		base.UnitCallBack ();
		GameActivities.Instance.gameSaveBrokenPotPoistionCallBack -= HitPotCallBack;
		GameActivities.Instance.gameQiangZhiFreshCallBack -= RefreshCallback;
		GameActivities.Instance.gameJiFenExchangeCallBack -= gameJiFenExchangeCallBack;
		GameMall.Instance.gameMallBuyItemOkCallBack -= BuyHammerOk;
	}
	
	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
	}
	
	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
		// CheckTime keeps rescheduling itself with Invoke, so the pending call is cancelled before
		// the object is destroyed.
		CancelInvoke ("CheckTime");
		Destroy(gameObject);
	}
	
	
	void InitGameData()
	{
		
		InitCurrentScore();
		CheckTime();
		InitSixGifts();
		InitSixPots();
		InitHammerNum();
		InitHammerPrice();
		
	}
	
	/// <summary>
	/// Config info is an underscore-separated string; field 2 feeds the points label, field 3 the
	/// force-refresh price, field 4 the save price and field 5 the rule text.
	/// </summary>
	void InitCurrentScore()
	{
		string freeTimesText = string.Empty;
		string pointsText = string.Empty;
		// With no pot configs, both labels get empty text and the score labels show the previous
		// currentScore.
		if (ServerActivities.Instance.opPotConfigs.Length>0)
		{
			freeTimesText = ServerActivities.Instance.opPotQBean.remainFree;
			pointsText = ServerActivities.Instance.opPotConfigs[0].info.Split(new char[]{'_'})[2];
			currentScore = ServerActivities.Instance.opPotQBean.score;
		}
		
		freeTimes.text = freeTimesText;
		JiFenNum.text = pointsText;
		score.text = currentScore.ToString();
		score2.text = currentScore.ToString();
	}
	

	
	
	void InitSixPots()
	{
		// idx lists the broken positions as digits; each pot whose index appears in it gets the
		// shard sprite, e.g. "02" marks pots 0 and 2 as broken.
		string tempStr = GameActivities.Instance.opPotQBean.idx;
		Debug.Log("idx = "+ tempStr);
		
		for (int i = 0;i<bottleBg.Length;i++)
		{
		  	if (tempStr.Contains(i.ToString()))
        	{
				bottleBg[i].spriteName = "ZaJinGuan_suipian";
			}
			else
			{
				bottleBg[i].spriteName = "ZaJinGuan_pot";
			}
			
			// Resizes the widget to the native size of the sprite just assigned.
			bottleBg[i].MakePixelPerfect();
			
		}
		
	}
	
	public void InitSixGifts()
	{
		//首先判断这个奖品是否领取
		
		List<CurAwardGift> giftInfoOne = GameActivities.Instance.curAwardList;
		
		// Slots are filled in the order of curAwardList, so items and haveGetBg need at least as
		// many entries as that list; each gift's id is the key into awardList.
		for (int i = 0; i < giftInfoOne.Count;i++)
		{
			
			OpDropCtrl m_Award = GameActivities.Instance.awardList[giftInfoOne[i].id];
			
			items[i].type = (DropType)m_Award.dropType;
			items[i].id = m_Award.dropId;
			items[i].count = m_Award.count;
			
			items[i].Init();

			if(giftInfoOne[i].haveGet)
			{
				haveGetBg[i].gameObject.SetActive(true);
			}
			else
			{
				haveGetBg[i].gameObject.SetActive(false);
			}
			
		}
		
	}
	
	
	//购买小锤子的回调
	void BuyHammerOk(string flag)
	{ 
		InitHammerNum();
	}
	
	public void InitHammerNum()
	{
		// Shows "X" followed by the owned count, e.g. 3 hammers gives "X3".
		hammerNum.text = "X" + GameItemData.Instance.GetItemCount("it_chuizi");
	}

	public void InitHammerPrice()
	{
		
		hammerPrice.text = string.Empty + ClientMallData.Instance.GetMallCtrlById("it_chuizi").promote;
		
	}
	
	public void CheckTime()
   	{
        System.TimeSpan tempTime = GameActivities.Instance.ZaJinGuanLeftTime;
        // Joins each component with its localized unit label, e.g. 1 day 2 h 3 m 4 s gives "1" +
        // EnDay + "2" + EnHour + "3" + EnMin + "4" + EnSec.
        string timeStr = tempTime.Days.ToString() + GameLanguage.EnDay + tempTime.Hours.ToString() + GameLanguage.EnHour + tempTime.Minutes.ToString() + GameLanguage.EnMin + tempTime.Seconds.ToString() + GameLanguage.EnSec;
        daoJiShi.text = timeStr;
		// Rescheduling one second ahead keeps the countdown ticking; CloseUI stops the chain.
		Invoke ("CheckTime",1);
   	}

	#region rule
	//点击Rule
	public void ClickRule()
	{
		AcitivityRule.SetActive(true);
		loadRuleContent();
	}
	//点击RuleOk
	public void ClickRuleOk()
	{
		AcitivityRule.SetActive(false);
	}
	
	void loadRuleContent()
	{
		string tempStr = string.Empty;
		
		if (ServerActivities.Instance.opPotConfigs.Length>0)
		{
			tempStr = ServerActivities.Instance.opPotConfigs[0].info.Split(new char[]{'_'})[5];
			// Literal backslash-n sequences in the config text are removed rather than turned into
			// line breaks.
			tempStr = tempStr.Replace("\\n",string.Empty);
		}
		
		ruleContentLable.text = tempStr; 
	}
	#endregion

	#region 瓶子打破
	public void ClickPots(GameObject _obj)
	{	
		obj = _obj;
		
		string hitPosition = GameActivities.Instance.getJinGuanPosition;
		Debug.Log("idx:" + hitPosition);
		
		string needDiamend = ServerActivities.Instance.opPotQBean.remainFree;
		string tempInfo = _obj.name;
		
		
		// Pot objects carry a 1-based number after an underscore; subtracting one gives the
		// 0-based position string, e.g. a name ending "_3" gives "2".
		string indexStr = (int.Parse(tempInfo.Split(new char[]{'_'})[1]) - 1) + string.Empty;
		// On a click into an unbroken pot while the counter is 3, a prompt offers paying to keep
		// the unbroken pots; confirming runs HandleSaveButton and cancelling runs HandleZdFresh.
		if (clickTimes == 3 && hitPosition.IndexOf(indexStr)<0)
		{
			string needDiamendStr = ServerActivities.Instance.opPotConfigs[0].info.Split(new char[]{'_'})[4];
			string str = "Spend " + needDiamendStr + " Diamonds to remain unbroken ones, and only fill the gap?";
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, str);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			
			// These handlers go on this prompt's own dialog, which is destroyed with them when it closes.
			GameUI_Confirm.Ins.clickConfirmCallBack += HandleSaveButton;
			GameUI_Confirm.Ins.clickCancelCallBack += HandleZdFresh;
		}
		else if(hitPosition.IndexOf(indexStr)<0)
		{
			//打碎罐子
			GameActivities.Instance.SaveBrokenPotPoistion(needDiamend,indexStr);
		}
		else
		{
		}
		
	}

	
	public void HitPotCallBack(string dropId,List<GameDropCtrl> gameDrop)
	{
		//当收到数据之后，会回来一个顺序id；
		int index = int.Parse(dropId);

		
		//实现烟雾效果
		zaJinGuan(bottleBg[index].gameObject);
		
		// The sprite swap and the reward popup run one second after the smoke effect is spawned.
		StartCoroutine(changeSprite(index,gameDrop));
		
		haveGetBg[index].gameObject.SetActive(true);
		//领完之后刷新界面
		
		InitHammerNum();
		InitSixPots();
		
		InitSixGifts();
		InitCurrentScore();	
		// The check runs before the increment, so the value compared is the count before this
		// break.
		if (clickTimes == 6)
		{
			StartCoroutine(WaitForFresh());
		}
		
		clickTimes++;
	}
	
	IEnumerator WaitForFresh()
	{
		yield return new WaitForSeconds(1);
		// Requests the free refresh one second after the break, which also resets the counter.
		HandleZdFresh();
		yield return 1;
	}
	
	
	
	void HandleSaveButton()
	{
		// The save request goes out first; then the stored pot is broken only if it is still
		// absent from the broken positions.
		GameActivities.Instance.SaveZjgAward();
		
		string hitPosition = GameActivities.Instance.getJinGuanPosition;
		string needDiamend = ServerActivities.Instance.opPotQBean.remainFree;
		string tempInfo = obj.name;
		string indexStr = (int.Parse(tempInfo.Split(new char[]{'_'})[1]) - 1) + string.Empty;
		if (hitPosition.IndexOf(indexStr)<0)
		{
			//打碎罐子
			GameActivities.Instance.SaveBrokenPotPoistion(needDiamend,indexStr);
		}
		else
		{
		}
	}
	
	IEnumerator changeSprite (int index,List<GameDropCtrl> gameDrop)
	{
		yield return new WaitForSeconds(1);
		
		bottleBg[index].spriteName = "ZaJinGuan_suipian";
		bottleBg[index].MakePixelPerfect();
		
		//领完之后刷新
		GameUI_MainManager.uiManager.OpenGetItem(GameTools.GetShowList(gameDrop),transform);
	}
	
	//粉碎奖励
	void zaJinGuan(GameObject obj)
    {
		// The smoke instance is placed on the pot and removed one second later by DestroyObj.
		GameObject wa = Instantiate(zaJinGuanPrefab) as GameObject;
		wa.SetActive(true);
		wa.transform.position = obj.transform.position;
		StartCoroutine(DestroyObj(wa));
	}
	
	public void ClickPay()
	{
		Game_Con_BuyItem.Ins.SetData(ClientBaseConfig.Instance.data.littleHammer);
		Game_Con_BuyItem.Ins.InstanceUIObj();
	}
	
	#endregion
	
	#region 刷新
	//金瓶宝物强制刷新
	public void clickQzFresh()
	{
		// Field 3 of the config info is the diamond price quoted in this prompt.
		string str = "Spend " + ServerActivities.Instance.opPotConfigs[0].info.Split(new char[]{'_'})[3] + " Diamonds to force refresh?";
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, str);
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		GameUI_Confirm.Ins.clickConfirmCallBack += HandleQzFresh;
	}
	
	void HandleQzFresh()
	{
		// Unsubscribes before sending, so a later confirm prompt does not run this handler again;
		// this path sends "1", HandleZdFresh sends "0" to the same request.
		if (GameUI_Confirm.Ins != null)
		{
			GameUI_Confirm.Ins.clickConfirmCallBack -= HandleQzFresh;
		}
		
		string value = "1";
		GameActivities.Instance.QiangZhiFresh(value);
	}
	
	void HandleZdFresh()
	{
		clickTimes = 0;
		
		if (GameUI_Confirm.Ins != null)
		{
			GameUI_Confirm.Ins.clickCancelCallBack -= HandleZdFresh;
		}
		
		string value = "0";
		GameActivities.Instance.QiangZhiFresh(value);
	}
	
	/// <summary>
	/// Response to either refresh; it resets the counter and redraws the gift slots and pots.
	/// </summary>
	public void RefreshCallback(OpPotQBean gameDrop)
	{
		clickTimes = 0;
		
		InitSixGifts();
		InitSixPots();
		
	}
	#endregion
	
	#region 预览
	public void clickXcPreview()
	{
		
		string cardId = GameActivities.Instance.getPetId();
		Debug.Log("cardId == " + cardId);
		
		// If a card detail panel already exists, nothing new is opened, so repeated clicks do not
		// stack panels.
		if (GameUI_HandbookCardDetail.Ins != null)
		{
			return;
		}
		
		GameUI_Con_HandbookCardDetail.Ins.InstanceUIObj();
		GameUI_HandbookCardDetail.Ins.InitData(cardId);
	}
	#endregion
	
	
	#region 积分兑换
   
    public void clickJfBtn()
    {
		ZaJinGuan.SetActive(false);
    	JiFenDuiHuan.SetActive(true);
    }

    /// <summary>
    /// index is the row's position in mItemList and soccerChargeList, so the callback can find the
    /// same row again.
    /// </summary>
    public void ExchangeGift(int index,string id)
    {
		Debug.Log("index + id =" +index + "-"+ id);
    	GameActivities.Instance.JiFenExchange(index, id);
    }

    public void gameJiFenExchangeCallBack(int index, List<GetItemCtrl> gameDrop)
    {
        GameUI_MainManager.uiManager.OpenGetItem(gameDrop, transform);
        // Only the exchanged row is redrawn, with its fresh entry, before the score labels update.
        mItemList[index].Init(GameActivities.Instance.soccerChargeList[index]);
		InitCurrentScore();
    }

    public void ClickJiFenClose()
    {
        JiFenDuiHuan.SetActive(false);
		ZaJinGuan.SetActive(true);
    }
	
	public void ClickCloseEvent()
	{
		// Closing destroys this panel; the parent activity panel is then closed too if it is
		// present.
		CloseUI(GameUIType.NONE);
		
		if (GameUI_TotalHuoDong.Ins != null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
	}
	
	#endregion

	IEnumerator DestroyObj(GameObject myObj)
	{
		yield return new WaitForSeconds(1f);
		
		// The check covers the effect being destroyed elsewhere during the one-second wait.
		if(myObj!=null)
		{
			Destroy(myObj);
		}
	}

    void Update()
    {
        // Each frame builds at most one exchange row and one preview item, spreading instantiation
        // across frames; exchange rows stack downward by offY per index.
        if (nowInitIndex < GameActivities.Instance.soccerChargeList.Count)
        {

            GameObject tempItem = (GameObject)Instantiate(baseItem);
            tempItem.SetActive(true);
            tempItem.transform.parent = table;
            tempItem.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_ZajinGuanItem ctrl = tempItem.GetComponent<GameUI_ZajinGuanItem>();
            mItemList.Add(ctrl);
            ctrl.mIndex = nowInitIndex;
            ctrl.Init(GameActivities.Instance.soccerChargeList[nowInitIndex]);
            nowInitIndex++;
        }
		
		if (chargenowInitIndex < GameActivities.Instance.awardList.Count)
        {
            GameObject tempItem = (GameObject)Instantiate(chargeItem);
            tempItem.SetActive(true);
            tempItem.transform.parent = chargeTable;
            // Four items per row: index 5 gives column 1, row 1, so it sits at chargestartPos +
            // (chargeoffX, chargeoffY, 0).
            tempItem.transform.localPosition = chargestartPos + new Vector3(chargeoffX * (chargenowInitIndex % 4), chargeoffY * (chargenowInitIndex / 4), 0);
            GameUI_Ctrl_AwardChargeItem ctrl = tempItem.GetComponent<GameUI_Ctrl_AwardChargeItem>();
            mChargeItemList.Add(ctrl);
			
			ctrl.type = (DropType)GameActivities.Instance.awardList[chargenowInitIndex].dropType;
            ctrl.id = GameActivities.Instance.awardList[chargenowInitIndex].dropId;
            ctrl.count = GameActivities.Instance.awardList[chargenowInitIndex].count;
            ctrl.Init();
			
            chargenowInitIndex++;
        }
		
    }
	

    #region 点击游戏中奖励预览事件
    public void ClickJcPreviewCloseEvent()
    {
        Jpool_Preview.SetActive(false);
    }
	
	public void clickJcPreview()
	{
		Jpool_Preview.SetActive(true);
	}
    #endregion
	
	
}
