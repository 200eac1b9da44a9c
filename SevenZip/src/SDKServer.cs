/*
 * Sends SDK login, payment order and logout requests through ServerHelper and handles their
 * replies. The login reply goes to LoginCtrl, as a login again when the isReLogin flag is set, and
 * that flag is then cleared. A payment order reply fills an OrderInfo for the current SDK platform
 * and passes it to the platform's Pay and to TalkingData tracing. The logout reply sets isReLogin,
 * so the order of calls decides which login path runs next.
 */
using UnityEngine;
using System;

public class SDKServer : MonoBehaviour
{
	private static SDKServer instance;
	
	private SDKServer ()
	{
	}

	public static SDKServer Ins
	{
		get
		{
			// Created on first access and then reused for every later call.
			if(instance == null)
			{
				instance = new SDKServer();
			}
			return instance;
		}
	}
	void Start ()
	{
	}

	void Update ()
	{
	}
	public void SDKLogin(SDKPackage package)
	{
		
		// The reply arrives in SDKLoginCallBack.
		ServerHelper.Instance.SDKLogin(package,SDKLoginCallBack);
		
	}
	public void SDKLoginCallBack(Response res)
	{
		GameMusicManager.ins.StopAllMusic();
		// int.Parse throws if args is empty or its first item is not a number, before any login
		// routing happens.
		SDKPlatformType platform = (SDKPlatformType)(int.Parse(res.args[0].ToString()));
		// The flag is cleared before the handler runs, so only the first reply after a logout
		// takes the login-again path.
		if(SDKManager.ins.isReLogin)
		{
			Debug.Log ("是重新登录");
			SDKManager.ins.isReLogin = false;
			LoginCtrl.LoginAgainHandler(res);
		}
		else
		{
			Debug.Log ("不是重新登录");
			LoginCtrl.LoginResponse (res);
		}
	}
	public void SDKRequestOrderId(SDKPackage package)
	{
		ServerHelper.Instance.SDKRequestPayOrder (package, SDKRequestOrderIdCallBack);
	}
	public void SDKRequestOrderIdCallBack(Response res)
	{
		Debug.Log ("获取订单号的返回值:" + res.value);
		// A "fail" reply shows a confirm message and sends nothing to the platform; a null value
		// throws here.
		if (res.value.Equals ("fail")) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10116));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		GameHeart.ins.ChangeHeartTime(3f);
		// Money comes from args[0] and the order title from args[1]; the order number is the reply
		// value.
		int money = int.Parse(res.args[0].ToString());
		string title = res.args[1].ToString();
		// SDKManager keeps the money as a string and the order number for later use.
		SDKManager.ins.money = money.ToString();
		SDKManager.ins.orderNum = res.value;
		OrderInfo orderInfo = new OrderInfo();
		// A platform with no case still gets Pay with an OrderInfo holding default fields.
		switch(SDKManager.ins.platformType)
		{
		case SDKPlatformType.PP:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.ITOOLS:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.BAIDU91:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.KY:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			// KY alone also sends the app id.
			orderInfo.appId = SDKManager.ins.userInfo.appId;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.TBT:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			// TBT, QIHU360, QianXun, ENAPPSTORE and ENGOOGLEPLAY also send the user id as text.
			orderInfo.userId = SDKManager.ins.userInfo.userId.ToString ();
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.MUZHIWAN:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.QIHU360:
			orderInfo.userId = SDKManager.ins.userInfo.userId.ToString ();
                // QIHU360, OPPO and LJ send money times 100: an amount of 6 is sent as 600.
                orderInfo.money = money * 100;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.BAIDUDK:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.MI:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.WDJ:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.UC:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.OPPO:
			orderInfo.money = money*100;
			orderInfo.orderTitle = title;
			orderInfo.orderId = res.value;
			break;
		case SDKPlatformType.GAME4399:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.LJ:
			orderInfo.money = money*100;
			// LJ prefixes the order number with the user id and a comma: user 42 and order A1 give
			// "42,A1".
			orderInfo.orderId = SDKManager.ins.userInfo.userId +","+res.value;
			orderInfo.orderTitle = title;
            break;
		case SDKPlatformType.AS:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.XY:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
        		case SDKPlatformType.XX:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.PGY:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.SKY:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.FBIOS:
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.QianXun:
			orderInfo.userId = SDKManager.ins.userInfo.userId.ToString();
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.ENAPPSTORE:
			orderInfo.userId = SDKManager.ins.userInfo.userId.ToString ();
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		case SDKPlatformType.ENGOOGLEPLAY:
			orderInfo.userId = SDKManager.ins.userInfo.userId.ToString ();
			orderInfo.money = money;
			orderInfo.orderId = res.value;
			orderInfo.orderTitle = title;
			break;
		}
		if (orderInfo != null)
		{
			Debug.Log("sdkserver :it is not null");
			Debug.Log("userId:"+orderInfo.userId);
			Debug.Log ("orderTitle:"+orderInfo.orderTitle);
			Debug.Log ("money:"+orderInfo.money);
		}else{
			Debug.Log("sdkserver: it is null");
		}
		// Pay runs before the TalkingData trace, both with the same OrderInfo.
		SDKManager.ins.platformBaseIns.Pay(orderInfo);
		SDKManager.ins.TalkingDataTraceRequestPay(orderInfo);
	}
	public void GameLogOut()
	{
		// The reply arrives in GameLogOutHandler.
		ServerHelper.Instance.GameLogout (GameLogOutHandler);
	}
	/// <summary>
	/// As the platforms' logout callbacks do, the next login is a login again (SDKLoginCallBack):
	/// the tables stay loaded and the new player's data is read.
	/// </summary>
	public void GameLogOutHandler(Response res)
	{
		Debug.Log ("已成功厂商服务器:" + res.value);
		// SDKLoginCallBack reads this flag on the next login reply.
		SDKManager.ins.isReLogin = true;
	}
}
