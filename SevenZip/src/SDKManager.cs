/*
 * Sets up the SDK layer. In Start it forces the platform type to ENGOOGLEPLAY and initialises
 * NetBase; on Android or iPhone it also adds the matching SDKPlatformBase component, registers the
 * pay-notify handler and starts statistics. Native SDK replies arrive as JSON through SDKCallBack,
 * are deserialized into SDKPackage and are dispatched by the platform component. Pay notifications
 * from GameHeart update VIP data, pay cards and charge screens, and each payment is reported to
 * TalkingData and StatisticsManager. SDKPackage fills order fields per platform from the shared
 * SDKManager.ins.userInfo, so Start must have run first.
 */
using UnityEngine;
using System.Collections.Generic;



public class SDKManager: MonoBehaviour
{
	/// <summary>
	/// Raised by ReplyInitCallBack; subscribers run in the order they were added.
	/// </summary>
	public delegate void SDKGameInitCallBack();
	public event SDKGameInitCallBack sdkGameInitCallBack;

	public string talkingDataAppId = "YOUR_TALKINGDATA_APP_ID";
	public string channelID = string.Empty;
	public static PayCardType payCardType;


	/// <summary>
	/// Assigned in Start rather than Awake, so it is still null during other objects' Awake calls.
	/// </summary>
	public static SDKManager ins;
	public UserState userState;
	public SDKPlatformType platformType;
	/// <summary>
	/// Created by InitSDKInsBase only on Android or iPhone. The forwarding methods below
	/// dereference it.
	/// </summary>
	public SDKPlatformBase platformBaseIns;
	public bool isReLogin;
	/// <summary>
	/// Built once by InitSDKInsBase from the platform number and APPID. SDKPackage.InitOrderPackage
	/// copies userId, appId and channelId from it.
	/// </summary>
	public SDKPackage userInfo;
	public string orderNum;
	public string money;

	private TDGAAccount account;
	
	/// <summary>
	/// Order matters here. platformType must be set before NetBase.Init and InitSDKInsBase, and the
	/// platform component must exist before InitCallBack and any later Init call.
	/// </summary>
	void Start ()
	{
		ins = this;
		InitSDKEnumAndNetBase();
		// In the editor or on desktop only NetBase is set up, so platformBaseIns stays null unless
		// it was set on the component beforehand.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (platformType != SDKPlatformType.PURE)
			{
				InitSDKInsBase(platformType);
				InitCallBack();
				StatisticsManager.Ins.Init();
			}
		}
	}
	
	/// <summary>
	/// Passes the forced platform type, so the URL is always looked up for ENGOOGLEPLAY.
	/// </summary>
	public string getversionUpdateURL()
	{
		return InitData.Instance.getversionUpdateURL(platformType);
	}

	/// <summary>
	/// Always sets ENGOOGLEPLAY, replacing any platformType set on the component before Start;
	/// NetBase is then initialised with that value.
	/// </summary>
	private void InitSDKEnumAndNetBase()
	{
		platformType = SDKPlatformType.ENGOOGLEPLAY;
		NetBase.Init(platformType);
	}
	
	private void InitCallBack()
	{
		// GameHeart.ins must already exist when Start runs; from then on its pay notifications
		// reach PayNotifyCallBack.
		GameHeart.ins.payNotifyCallBack += PayNotifyCallBack;
		
	}
	
	void Update ()
	{
		// Android only. The back key arrives as KeyCode.Escape and asks the platform component,
		// cast to AfGooglePlayManager, to quit.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				((AfGooglePlayManager)SDKManager.ins.platformBaseIns).QuiteGame();
			}
		}
	}
	
	public void GetIOSGUID()
	{
		// Only this GameObject's name is passed. GenerateIosGuidCallBack below is the method that
		// takes a GUID string and forwards it to the UI.
		GenerateIOSGUID.GenerateIOSGuid(gameObject.name);
	}
	
	/// <summary>
	/// TalkingData is started first, and TalkingDataStart reads platformBaseIns.CHANNELID, so the
	/// platform component must exist. The platform SDK then receives this object's name as
	/// receiveObjName.
	/// </summary>
	public void Init()
	{
		TalkingDataStart();
		platformBaseIns.Init(gameObject.name);
		Debug.Log("sdkmanager init");
	}
	
	public void TalkingDataStart()
	{
		TalkingDataGA.OnStart(talkingDataAppId, platformBaseIns.CHANNELID);
	}
	
	public void TalkingDataStop()
	{
		TalkingDataGA.OnEnd();
	}
	
	public void TalkingDataTracePlayerLevel()
	{

	}
	
	public void TalkingDataTraceLogin()
	{
		// The account is keyed by InitData.Instance.deviceId, not by any SDK user id.
		account = TDGAAccount.SetAccount(InitData.Instance.deviceId);
	}
	
	public void TalkingDataTraceRequestPay(OrderInfo info)
	{
		TracePayRequest(info);
	}
	
	public void TalkingDataTraceRequestPay(OrderInfo info, int diamond)
	{
		TracePayRequest(info, diamond);
	}

	public void TalkingDataTracePaySuccess(string orderNum)
	{
		TracePaySuccess(orderNum);
	}
	
	public static void TracePayRequest(OrderInfo info)
	{
		// Records a charge request in USD, with info.money as both the cash amount and the virtual
		// currency amount: money 5 is logged as 5 USD and 5 currency.
		TDGAVirtualCurrency.OnChargeRequest(info.orderId, info.orderTitle, info.money, "USD", info.money, "tgdaSDK");
	}
	
	public static void TracePayRequest(OrderInfo info, int diamond)
	{
		// Same request, except the virtual currency amount is the diamond count: money 5 with
		// diamond 500 logs 5 USD and 500 currency.
		TDGAVirtualCurrency.OnChargeRequest(info.orderId, info.orderTitle, info.money, "USD", diamond, "tgdaSDK");
	}
	
	public static void TracePaySuccess(string orderNum)
	{
		// Completes a request by order id. PayNotifyCallBack calls this once per processed
		// notification, through TalkingDataTracePaySuccess.
		TDGAVirtualCurrency.OnChargeSuccess(orderNum);
	}

	public void ShowLoginView()
	{
		platformBaseIns.Login();
	}
	
	public void LogOut()
	{
		// The TalkingData session is stopped before the platform logout; OnDestroy stops it as
		// well.
		TalkingDataStop();
		platformBaseIns.Logout();
	}

	public void ShowUserCenter()
	{
		platformBaseIns.ShowUserCenter();
	}
	
	/// <summary>
	/// Entry point for SDK replies as JSON text. SDKPlatformBase.CallBack dispatches the package on
	/// its msgType, so msgType must hold one of the SDKMsgType numbers.
	/// </summary>
	public void SDKCallBack(string response)
	{
		SDKPackage sdkPackage = JsonUtil.DeserializeObject<SDKPackage>(response);
		platformBaseIns.CallBack(sdkPackage);
	}
	
	private void InitSDKInsBase(SDKPlatformType type)
	{
		// A component is added only when none is assigned yet, so an instance set on the component
		// beforehand is kept.
		if(platformBaseIns == null)
		{
			switch (type)
			{
			case SDKPlatformType.PP:
				platformBaseIns = gameObject.AddComponent<PPManager>();
				break;
			case SDKPlatformType.ITOOLS:
				platformBaseIns = gameObject.AddComponent<IToolsManager>();
				break;
			case SDKPlatformType.TBT:
				platformBaseIns = gameObject.AddComponent<TBTManager>();
				break;
			case SDKPlatformType.MUZHIWAN:
				platformBaseIns = gameObject.AddComponent<MuZhiWanManager>();
				break;
			case SDKPlatformType.BAIDU91:
				platformBaseIns = gameObject.AddComponent<BAIDU91Manager>();
				break;
			case SDKPlatformType.KY:
				platformBaseIns = gameObject.AddComponent<KYManager>();
				break;
			case SDKPlatformType.QIHU360:
				platformBaseIns = gameObject.AddComponent<QIHU360Manager>();
				break;
			case SDKPlatformType.BAIDUDK:
				platformBaseIns = gameObject.AddComponent<DuoKuManager>();
				break;
			case SDKPlatformType.MI:
				platformBaseIns = gameObject.AddComponent<XiaoMiManager>();
				break;
			case SDKPlatformType.UC:
				platformBaseIns = gameObject.AddComponent<UCManager>();
				break;
			case SDKPlatformType.WDJ:
				platformBaseIns = gameObject.AddComponent<WanDouJiaManager>();
				break;
			case SDKPlatformType.OPPO:
				platformBaseIns = gameObject.AddComponent<OPPOManager>();
				break;
			case SDKPlatformType.GAME4399:
				platformBaseIns = gameObject.AddComponent<Game4399Manager>();
				break;
			case SDKPlatformType.LJ:
				platformBaseIns = gameObject.AddComponent<LJSDK>();
				break;
			case SDKPlatformType.AS:
				platformBaseIns = gameObject.AddComponent<ASManager>();
				break;
			case SDKPlatformType.XY:
				platformBaseIns = gameObject.AddComponent<XYManager>();
				break;
			case SDKPlatformType.XX:
				platformBaseIns = gameObject.AddComponent<XXManager>();
				break;
			case SDKPlatformType.PGY:
				platformBaseIns = gameObject.AddComponent<PGYManager>();
				break;
			case SDKPlatformType.SKY:
				platformBaseIns = gameObject.AddComponent<SKYManager>();
				break;
			case SDKPlatformType.FBIOS:
				platformBaseIns = gameObject.AddComponent<FBIOSManager>();
                // The FBIOS and FBANDROID cases also add an AFandTJManager beside the platform
                // component.
                gameObject.AddComponent<AFandTJManager>();
				break;
			// Three enum values share one component type.
			case SDKPlatformType.FBANDROID:
            case SDKPlatformType.FBANDROID2:
            case SDKPlatformType.FBANDROID3:
				platformBaseIns = gameObject.AddComponent<FBANDROIDManager>();
                gameObject.AddComponent<AFandTJManager>();
                break;
            case SDKPlatformType.QianXun:
				platformBaseIns = gameObject.AddComponent<QianxunManager>();
				break;
			case SDKPlatformType.ENGOOGLEPLAY:
				platformBaseIns = gameObject.AddComponent<AfGooglePlayManager>();
				break;
			case SDKPlatformType.ENAPPSTORE:
				platformBaseIns = gameObject.AddComponent<APPStoreManager>();
				break;
			}
		}
		// When the GameObject is active, AddComponent runs the new component's Awake at once, so
		// its APPID is already set here. The platform number is stored as decimal text, so
		// ENGOOGLEPLAY becomes "27".
		if (userInfo == null)
		{
			userInfo = new SDKPackage();
			userInfo.platformType = ((int)platformType).ToString();
			userInfo.appId = platformBaseIns.APPID;
		}
	}
	
	public bool IfLoginSuccess(int status)
	{
		// True when status is 1, or when the bind status is "1" or "5" whatever status is. For
		// example, status 0 with bind status "5" still counts as success.
		if (status == 1 || GameUI_Title_LoginSelect.enSdkBindStatus == "1" || GameUI_Title_LoginSelect.enSdkBindStatus == "5")
			return true;
		else
			return false;
	}
	
	public void GenerateIosGuidCallBack(string res)
	{
		Debug.Log("get the guid------->:" + res);
		GameUI_CallBack.Instance.SendIosGuidCallBack(res);
	}

	public void ReplyInitCallBack()
	{
		// With no subscribers, nothing happens.
		if (this.sdkGameInitCallBack != null)
			this.sdkGameInitCallBack();
	}

	public void PayNotifyCallBack(List<PayNotify> pays)
    {
        // Resets the heart interval to 30 and hides the network wait UI, then applies each
        // notification in list order, then refreshes the charge screens even when the list is null
        // or empty.
        GameHeart.ins.ChangeHeartTime(30.0f);
        GameUI_NetingEx.Ins.HideNetingUI();
		bool needShowCharge = false;
        if(pays != null && pays.Count > 0)
        {
            foreach(PayNotify pay in pays)
			{
                // A notification's vipCharge is treated as a running total, so the new amount is
                // the difference from the stored total: 300 received over 100 stored gives 200.
                // Totals are updated inside the loop, so each later entry is measured against the
                // one before it.
                int chargeVal = pay.vipCharge - GamePlayer.Instance.data.vipCharge;
                // A total lower than the stored one is skipped. An equal total gives 0 and is
                // still processed, including statistics and card time.
                if(chargeVal < 0)
				{ continue;}
				
				// A stored total of 0 before this entry marks a first charge, which later triggers
				// the pay card screen refresh.
				if(GamePlayer.Instance.data.vipCharge == 0)
				{needShowCharge = true;}
                //处理活动专用活动的积分值
                if(ServerActivities.Instance.chargeGift != null)
				{
					// The score is overwritten, not added to, with the value sent in the
					// notification.
					ServerActivities.Instance.chargeGift.score = pay.score;
					GameActivities.Instance.nowPoint = pay.score;
				}
                
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!orderid:" + pay.orderId);
				StatisticsManager.Ins.Pay(chargeVal.ToString(), pay.orderId);
                TalkingDataTracePaySuccess(pay.orderId);
                ServerActivities.Instance.AddChargeVal(chargeVal);
                Debug.Log("____________________Notify Gem:" + pay.gem);
				// The gem count is replaced by the notified value, and gold is passed back
				// unchanged.
				ServerPlayer.Instance.UpdatePlayer(pay.gem, ServerPlayer.Instance.data.gold);
                ServerPlayer.Instance.data.vipLevel = pay.vipLevel;
				ServerPlayer.Instance.data.vipCharge = pay.vipCharge;
                // Both the server and the game player copies are set, so the next entry's
                // difference is taken from this total.
                GamePlayer.Instance.data.vipLevel = pay.vipLevel;
				GamePlayer.Instance.data.vipCharge = pay.vipCharge;
                Debug.Log("____________________Notify Type:" + ((PayCardType)pay.type).ToString());
                //设置付费卡的时间
                if(pay.type == (int)PayCardType.GEM)
                {
                    // The first-pay reward is armed only while the state is still NOPAY and the
                    // product id differs from the one excluded code. That product id comes from
                    // the platform component's current orderInfo, not from the notification.
                    if(ServerVIP.Ins.GetFirstPayState == FirstPayState.NOPAY)
					{
                        bool isRightProductCode = true;
                        if(((AfGooglePlayManager)SDKManager.ins.platformBaseIns).orderInfo.productId == "com.welvoro.pocketarenalegends.7")
						{
                            isRightProductCode = false;
                        }
						if(isRightProductCode)
						{
							Debug.Log("Let me see :GEM");
							GameUI_Ctrl_PlayerInfo.Ins.SetFirstPayState(FirstPayState.NOGETAWARD);
							ServerVIP.Ins.SetFirstPay();
						}
					}
                }
                else if(pay.type == (int)PayCardType.WEEK)
                {
                    //1.首先判断是否已经存在
                    bool isExistDCCard = false;
                    // Only the first WEEK card is extended, by 7, and null entries are skipped.
                    // When no WEEK card exists, a new card starting at 7 is added.
                    foreach(var card in ServerMall.Instance.payCard.payCardList)
                    {
                        if(card != null && card.type == (int)PayCardType.WEEK)
                        {
                            isExistDCCard = true;
                            card.heaptime += 7;
                            break;
                        }
                    }
                    if(!isExistDCCard)
                    {
                        PayCardCtrl ctrl = new PayCardCtrl();
                        ctrl.type = (int)PayCardType.WEEK;
                        ctrl.heaptime = 7;
                        ServerMall.Instance.payCard.payCardList.Add(ctrl);
                    }
                    //设置使用方式
                    if((int)ServerMall.Instance.payCard.usingType == (int)PayCardType.GEM)
                    {
                        // Reached only when the using type is GEM, so a MONTH using type is not
                        // replaced by WEEK.
                        ServerMall.Instance.payCard.usingType = (int)PayCardType.WEEK;
                    }
                }
				else if(pay.type == (int)PayCardType.MONTH)
				{
                    Debug.Log("Let me see :MONTH");
					bool isExistMDCard = false;
					// Works like the week card but with 30: an existing MONTH card gains 30,
					// otherwise a new card starts at 30.
					foreach(var card in ServerMall.Instance.payCard.payCardList)
					{
						if(card != null && card.type == (int)PayCardType.MONTH)
						{
							isExistMDCard = true;
							card.heaptime += 30;
							break;
						}
					}
					if(!isExistMDCard)
					{
                        PayCardCtrl ctrl = new PayCardCtrl();
                        ctrl.type = (int)PayCardType.MONTH;
                        ctrl.heaptime = 30;
						ServerMall.Instance.payCard.payCardList.Add(ctrl);
					}
					if((int)ServerMall.Instance.payCard.usingType == (int)PayCardType.GEM)
					{
						// Likewise replaces only GEM, so a WEEK using type stays in place.
						ServerMall.Instance.payCard.usingType = (int)PayCardType.MONTH;
					}
				}
            }
        }
        //置为可购买
        if(GameUI_GameCharge.Ins != null && GameUI_GameCharge.Ins.chargeCtrl != null)
		{
            // Runs for every batch, including a null or empty list, as long as the charge screen
            // and its controller exist.
            GameUI_GameCharge.Ins.chargeCtrl.Init();
        }
        //设置付费卡的信息（预防首付情况）
		if (needShowCharge)
		{
			// The pay card screen is refreshed only after a first charge, and only if its
			// component is enabled.
			if (GameUI_PayCard.Ins != null && GameUI_PayCard.Ins.enabled == true)
			{
				GameUI_PayCard.Ins.Init();
			}
		}
		//设置首冲界面按钮为可领取
		if(GameUI_FirstPay.Ins != null && GameUI_FirstPay.Ins.enabled == true)
		{
			// Refreshed on every batch while the first-pay screen is enabled, so it picks up the
			// first-pay state set above.
			GameUI_FirstPay.Ins.InitData();
		}
    }

    void OnDestroy()
    {
        TalkingDataStop();
    }
}

/// <summary>
/// Carries both SDK replies deserialized in SDKCallBack and outgoing order data. String fields
/// default to null, and payType defaults to GEM.
/// </summary>
public class SDKPackage
{
	public string msgType = null;
	public string platformType = null;
	public string orderId = null;
	public string appId = null;
	public string amount = null;
	public string uuId = null;
	public string userId = null;
	public string roleId = null;
	public string zone = null;
	public string sessionOrToken = null;
	public string tokenSecret = null;
	public string timestamp = null;
	public string sign = null;
	public string userName = null;
	public string pageOrWebCode = null;
	public string payResultCode = null;
	public string errorMessage = null;
	public PayCardType payType = PayCardType.GEM;
	public ClientChargeCtrl chargeCtrl;
	public string payTitle;
	
	//LJ SDK
	public string channelId = null;
	public string productCode = null;
	public string email = null;

	public EnLoginType enLoginType;
	
	/// <summary>
	/// Debug text. tokenSecret, errorMessage, payType and the LJ fields are left out.
	/// </summary>
	public string toMyString()
	{
		return "SDKPackage [msgType=" + msgType 
			+ ", platformType="+platformType 
				+ ", orderId="+orderId 
				+ ", appId="+appId 
				+ ", amount="+amount 
				+ ", uuId="+uuId 
				+ ", userId="+userId 
				+ ", roleId="+roleId 
				+ ", zone="+zone 
				+ ", sessionOrToken="+sessionOrToken 
				+ ", timestamp="+timestamp 
				+ ", sign="+sign 
				+ ", userName="+userName 
				+ ", pageOrWebCode="+pageOrWebCode 
				+ ", payResultCode="+payResultCode 
				+ "]";
	}
	
	/// <summary>
	/// Needs SDKManager.ins and its userInfo, which are set in Start. The platform number is
	/// written as text and parsed back for the switch: PP gives "1" and takes the PP case. Types
	/// without a case, such as ENGOOGLEPLAY (27), leave every field except platformType unchanged.
	/// </summary>
	public void InitOrderPackage()
	{
		platformType = ((int)SDKManager.ins.platformType).ToString();
		switch (int.Parse(platformType))
		{
		
		case (int)SDKPlatformType.PP:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.ITOOLS:
			appId = SDKManager.ins.userInfo.appId;
			userId = SDKManager.ins.userInfo.userId;
			uuId = InitData.Instance.deviceId;
			break;
		case (int)SDKPlatformType.BAIDU91:
			appId = SDKManager.ins.userInfo.appId;
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.KY:
			// KY sets only userId, so appId keeps its earlier value.
			userId = SDKManager.ins.userInfo.userId;
			Debug.Log("userId:" + SDKManager.ins.userInfo.userId);
			break;
		case (int)SDKPlatformType.TBT:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.MUZHIWAN:
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.QIHU360:
			appId = SDKManager.ins.userInfo.appId;
			userId = SDKManager.ins.userInfo.userId;
			uuId = InitData.Instance.deviceId;
			break;
		case (int)SDKPlatformType.BAIDUDK:
			appId = SDKManager.ins.userInfo.appId;
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.MI:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.WDJ:
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.UC:
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.OPPO:
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.GAME4399:
			userId = SDKManager.ins.userInfo.userId;
			break;
		case (int)SDKPlatformType.LJ:
			userId = SDKManager.ins.userInfo.userId;
			// LJ also copies channelId from the logged-in user info.
			channelId = SDKManager.ins.userInfo.channelId;
			break;
		case (int)SDKPlatformType.AS:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.XY:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.XX:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.PGY:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.SKY:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		case (int)SDKPlatformType.FBIOS:
			appId = SDKManager.ins.userInfo.appId;
			uuId = InitData.Instance.deviceId;
			userId = SDKManager.ins.userInfo.userId;
			zone = "0";
			roleId = GamePlayer.Instance.data.playerId;
			break;
		}
	}


}
