/*
 * Connects the game's SDK platform layer to an Android Java class. Init, Login, Logout and Pay
 * forward to static methods on a lazily created AndroidJavaClass. The Java side reports back
 * through the callback overrides, which treat an errorMessage of "1" as success. A failed init
 * calls Init again with the stored receiver name. A successful login is relayed to the game server
 * with the token and device id, while a failed one either retries login or shows the login button,
 * depending on a shared re-login flag that logout sets.
 */
using UnityEngine;

public class MuZhiWanManager : SDKPlatformBase
{
	private static AndroidJavaClass mainManagerJc;
	private static AndroidJavaObject actvityJo;
	private string receiveObjName;
	private string appId = "YOUR_MZW_APP_ID";
	private string appKey = "YOUR_MZW_APP_KEY";
	private string payKey = "YOUR_MZW_PAY_KEY";
	private string chanelId = "000019";

	void Awake ()
	{
		APPID = appId;
		CHANNELID = chanelId;
	}
	
	public static AndroidJavaClass MzwInstance
	{
		get{
			if(mainManagerJc == null)
			{
				// Created on first access and cached in a static field, so every instance shares
				// one class handle.
				mainManagerJc = new AndroidJavaClass("com.velrivex.cardmzw.UnityCoreActivity");
			}
			return mainManagerJc;
		}
	}

	public override void Init(string receiveObjName)
	{
		base.Init(receiveObjName);
		// Kept so InitCallBack can call Init again with the same receiver name.
		this.receiveObjName = receiveObjName;
		bool isLog = false;
		string debugMode = "1";
		MzwInstance.CallStatic("MzwInit", AppContext, isLog, debugMode, receiveObjName);
	}
	
	public override void Login()
	{
		base.Login();
		MzwInstance.CallStatic("MzwLogin");
	}
	
	public override void Logout()
	{
		base.Logout();
		MzwInstance.CallStatic("MzwLogout");
		
	}
	
	public override void Pay(OrderInfo info)
	{
		base.Pay(info);
		// The order id is passed both as the extra info and as the item id.
		MzwPay(info.orderId, info.money, info.orderTitle, info.orderId, "钻石");
	}
	
	public void MzwPay(string exinfo, int money, string desc, string id, string name)
	{
		MzwInstance.CallStatic("MzwPay", exinfo, money, desc, id, name);
	}
	
	public void Destroy()
	{
		MzwInstance.CallStatic("MzwDestroy");
	}


	public override void ShowUserCenter()
	{
		base.ShowUserCenter();

		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10117));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmLogoutCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack += CancelLogoutCallBack;
	}

	public void ConfirmLogoutCallBack()
	{
		Logout();
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmLogoutCallBack;
	}

	public void CancelLogoutCallBack()
	{
		GameUI_Confirm.Ins.clickCancelCallBack -= CancelLogoutCallBack;
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmLogoutCallBack;
	}

	public override void InitCallBack (SDKPackage package)
	{
		base.InitCallBack (package);
		if(package.errorMessage.Equals("1"))
		{
			SDKManager.ins.ReplyInitCallBack();
		}
		else
		{
			Init(receiveObjName);
		}
	}

	public override void LoginCallBack(SDKPackage package)
	{
		base.LoginCallBack(package);
		Debug.Log("unity login callback:" + package.toMyString());
		if (package.errorMessage.Equals("1"))
		{
			SDKPackage pkg = new SDKPackage();
			pkg.platformType = ((int)SDKPlatformType.MUZHIWAN).ToString();
			pkg.sessionOrToken = package.sessionOrToken;
			pkg.uuId = InitData.Instance.deviceId;
			SDKServer.Ins.SDKLogin(pkg);
		}
		else
		{
            if (SDKManager.ins.isReLogin)
            {
                // Invoke finds methods by name, so renaming ShowLoginAgain or ShowLoginBt breaks
                // these delayed calls.
                Invoke("ShowLoginAgain", 0.1f);
            }
            else
            {
                Invoke("ShowLoginBt", 0.1f);
            }
		}
	}

	public void ShowLoginBt()
	{
		GameUI_Title.Ins.loginBtObj.SetActive(true);
	}
	
	public void ShowLoginAgain()
	{
		Login();
	}
	
	public override void LogoutCallBack(SDKPackage package)
	{
		base.LogoutCallBack(package);
        // A later failed login then retries through ShowLoginAgain instead of showing the login
        // button.
        SDKManager.ins.isReLogin = true;
		Login();
	}

	public override void ChargeCallBack(SDKPackage package)
	{
		base.ChargeCallBack(package);
	}

	public override void UserCenterCallBack(SDKPackage package)
	{
		base.UserCenterCallBack(package);
	}
}
