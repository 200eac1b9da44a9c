/*
 * Bridges the game's SDK layer to Google Play in-app billing, Facebook login and Parse accounts.
 * Login starts with a server query of the device's bind status. Its handler hooks EnLogin to the
 * login button, and EnLogin routes to the guest, email, Facebook or registration flow. The email,
 * registration and Facebook flows end in GetSession, which passes the Parse session to InitBase
 * through MonoManager. Payment runs Pay, then the store purchase, then a consume on success, then
 * a server report whose reply becomes a PayNotify for SDKManager. Billing results arrive through
 * static GoogleIABManager events, and the static purchase, payfun and repeatCount fields carry
 * state across server retries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Facebook;
using Facebook.MiniJSON;
using Parse;
using UnityEngine;

/// <summary>
/// Unity component implementing SDKPlatformBase. Instance is assigned in Start, so static access
/// before that sees null.
/// </summary>
public class AfGooglePlayManager : SDKPlatformBase
{
	/// <summary>
	/// Set true when a consumed purchase starts being reported to the server. Cleared when the
	/// report finishes or the retries run out.
	/// </summary>
	public static bool payfun = false;
	/// <summary>
	/// Counts SESSION_INVALID replies for the current report. RequestGooglePayCallBack resets it to
	/// zero on success or after the fourth such reply.
	/// </summary>
	public static int repeatCount = 0;

	/// <summary>
	/// The latest purchase handed to the server, kept static so a retry in RequestGooglePayCallBack
	/// can resend it.
	/// </summary>
	public static GooglePurchase purchase;
	public static AfGooglePlayManager Instance = null;
	private bool isClickLoginBtn;
	/// <summary>
	/// Updated by the billing supported and not-supported events; starts as true.
	/// </summary>
	public static Boolean isBillingSupported = true;
	private string applicationID = "YOUR_PARSE_APPLICATION_ID";
	private string dotnetKey = "YOUR_PARSE_DOTNET_KEY";

	//google keys
	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	/// <summary>
	/// Filled with the signed-in Parse user's object id once the Facebook profile request succeeds.
	/// </summary>
	private string parseObjectid = string.Empty;

	/// <summary>
	/// Holds the last order passed to Pay.
	/// </summary>
	public OrderInfo orderInfo = new OrderInfo();

	private void Awake()
	{
		// Copies the channel id from SDKManager.ins, which must already exist when this component
		// awakes.
		CHANNELID = SDKManager.ins.channelID;
	}

	// Use this for initialization
	private void Start()
	{
		Instance = this;
	}

	/// <summary>
	/// 平台初始化接口函数
	/// </summary>
	/// <param name="receiveObjName">平台接收数据的物体的名字</param>
	public override void Init(string receiveObjName)
	{
		base.Init(receiveObjName);

		InitEN(key);
	}

	private void InitEN(string key)
	{
		GoogleIAB.init(key);
		// SDKManager hears about init completion only from the Facebook callback. Billing setup
		// reports separately through the billing events.
		FB.Init(new InitDelegate(InitENCallBack));
	}


	public void InitENCallBack()
	{
		Debug.Log("Init EN facebook CallBack ");
		SDKManager.ins.ReplyInitCallBack();
	}

	/// <summary>
	/// GoogleIABManager events are static, so handlers are added here and removed in OnDisable.
	/// Without the removal, a disabled or destroyed instance would keep receiving billing results.
	/// </summary>
	private void OnEnable()
	{
		// Listen to all billing events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	private void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// 支付接口函数
	/// </summary>
	/// <param name="info">支付所需要的信息</param>
	public override void Pay(OrderInfo info)
	{
		base.Pay(info);
		
		// Stores the order before purchasing; the orderId travels to the store as the purchase's
		// extra data.
		orderInfo = info;
		PayAF(info.productId, info.orderId);
	}

	/// <summary>
	/// 登陆接口函数
	/// </summary>
	public override void Login()
	{
		base.Login();
		Debug.Log("AfGoogleManager Login()----enLoginType:" +GameUI_Title.Ins.loginSelect.enLoginType);
		// Login goes through the server first. The device's bind status is stored for the
		// selection UI, and EnSdkBindStatusHandler opens it.
		ServerHelper.Instance.SDKRequestDeviceBindStatus(InitData.Instance.deviceId, EnSdkBindStatusHandler);
	}
	private void EnSdkBindStatusHandler(Response res)
	{
		// Only the reply "5" triggers device registration. The registration reply is just logged,
		// and the UI opens without waiting for it.
		if (res.value == "5")
		{
			ServerHelper.Instance.RegistDevice(InitData.Instance.deviceId, this.DeviceRegistCallBack);
		}
		Debug.Log("~~~~~~~~~~~~EnSdkBindStatusHandler~~~~~~~~~~~~" + res.value);
		GameUI_Title_LoginSelect.enSdkBindStatus = res.value;
		// Removing before adding keeps a single EnLogin subscription when Login runs more than
		// once.
		GameUI_Title.Ins.loginSelect.clickLoginBtCallBack -= EnLogin;
		GameUI_Title.Ins.loginSelect.clickLoginBtCallBack += EnLogin;
		GameUI_Title.Ins.loginSelect.OpenUI(GameUIType.NONE);
		GameUI_Title.Ins.login.CloseUI(GameUIType.NONE);
	}

	private void DeviceRegistCallBack(Response res)
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~DeviceRegistCallBack:" + res.value);

	}


	/// <summary>
	///隐藏Logo时调用登陆界面
	/// </summary>
	public void EnLogin()
	{
		isClickLoginBtn = true;
		Debug.Log("EnLogin()"+GameUI_Title.Ins.loginSelect.enLoginType);
		// Guest login is delegated to LoginManager. The email and Facebook branches show the
		// network spinner, which their failure callbacks or GetSession hide again.
		switch (GameUI_Title.Ins.loginSelect.enLoginType)
		{
			//guest
			case EnLoginType.GuestLogin:
				LoginManager.Instance.LoginEnGuest();
				break;
			//email
			case EnLoginType.EmailLogin:
				LoginEnEmail();
				GameUI_NetingEx.Ins.AppearNetingUI();
				break;
			//facebook
			case EnLoginType.FackbookAutoLogin:
				LoginEnFB(true);
				GameUI_NetingEx.Ins.AppearNetingUI();
				break;
			case EnLoginType.FacebookLogin:
				LoginEnFB(false);
				GameUI_NetingEx.Ins.AppearNetingUI();
				break;
			case EnLoginType.FacebookLogout:
				LogoutEnFB();
				GameUI_NetingEx.Ins.AppearNetingUI();
				break;
			//registered user
			case EnLoginType.Regist:
			// Both registration types run the same validation and sign-up path.
			case EnLoginType.RegistPlay:
				ParseRegistPlay();
				break;
		}
	}

	#region 私有函数

	#region 按钮触发的函数

	#region GuestLogin

	public void LoginEnGuest() {

		// The InitBase call is made before the Parse calls start, so it does not depend on their
		// outcome.
		MonoManager.Ins.InvokeDllMethod("InitBase", "GuestLogin", true);

		Debug.Log("login en version guest");  
		// The device id is both username and password, so a given device always maps to the same
		// Parse guest account.
		ParseUser enUserGuest = new ParseUser { Username = InitData.Instance.deviceId, Password = InitData.Instance.deviceId };

		Task taskEnguest = enUserGuest.SignUpAsync().ContinueWith(
			(Task t) => {
				// The first run only sets the IsFirstGuest flag; every later run shows the bind
				// reminder.
				if (UnityEngine.PlayerPrefs.GetInt("IsFirstGuest") == 0) {
					UnityEngine.PlayerPrefs.SetInt("IsFirstGuest", 1);
				} else {
					GameUI_MessageBox.g_messageBox.OpenMessageTipBox("You are a guest,please bind to a registered account.");
				}
				if (t.IsCompleted) {
					Debug.Log("LoginEnGuest SignUpAsync was successful.");
					// After sign-up, logs in with the same device-id credentials; a failed login
					// here produces no message.
					ParseUser.LogInAsync(InitData.Instance.deviceId, InitData.Instance.deviceId).ContinueWith(
								(Task<ParseUser> t2) => {
									if (t2.IsFaulted || t2.IsCanceled) {
									} else {
										Debug.Log("LoginEnGuest Login was successful.");
									}
								});
				} else {
					// Each inner exception is cast to ParseException, so any other exception type
					// throws InvalidCastException here.
					foreach (Exception e in t.Exception.InnerExceptions) {
						ParseException parseException = (ParseException)e;
						Debug.Log("ParseLogin: error message " + parseException.Message);
						Debug.Log("ParseLogin: error code: " + parseException.Code);
					}
				}
			});

	}
	#endregion
	#region EmailLogin
	public void LoginEnEmail()
	{
		Debug.Log("login en version email");
		GameErrorCheck.ins.AddCheck("Google Email Login Start Name = "+GameUI_Title.Ins.loginSelect.nameLabel.text
			,0,"Nothing");
		// RunOnMainThread polls the login task, so this callback runs inside a Unity coroutine,
		// where UI objects may be touched.
		StartCoroutine(RunOnMainThread(ParseUser.LogInAsync(GameUI_Title.Ins.loginSelect.nameLabel.text, GameUI_Title.Ins.loginSelect.passLabel.text),
			(Task<ParseUser> t) =>
			{
				if (t.IsFaulted || t.IsCanceled)
				{
					GameErrorCheck.ins.AddCheck("Google Email Login Fault Name = " + GameUI_Title.Ins.loginSelect.nameLabel.text
					, 0, "Nothing");
					foreach (System.Exception e in t.Exception.InnerExceptions)
					{
						ParseException parseException = (ParseException)e;
						Debug.Log("ParseLogin: error message " + parseException.Message);
						Debug.Log("ParseLogin: error code: " + parseException.Code);
					}
					GameUI_NetingEx.Ins.HideNetingUI();
					GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Login was failed.");
					GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

				}
				else
				{
					GameErrorCheck.ins.AddCheck("Google Email Login Success Name = " + GameUI_Title.Ins.loginSelect.nameLabel.text
					, 0, "Nothing");
					Debug.Log("Login was successful.");
					// Success continues in GetSession, which hides the spinner and passes the
					// session on.
					StartCoroutine(GetSession(EnLoginType.EmailLogin));
				}
			}));
	}
	#endregion

	/// <summary>
	/// Waits one frame at a time until the task reaches any final state, then calls action from the
	/// coroutine, which Unity runs on the main thread. Faulted and canceled tasks reach action too,
	/// so callers test IsFaulted and IsCanceled themselves.
	/// </summary>
	private IEnumerator RunOnMainThread<T>(T task, Action<T> action) where T : Task {
		while (!task.IsCompleted) {
			yield return null;
		}
		action(task);
	}

	public IEnumerator GetSession(EnLoginType type) {
		// Runs only after a successful login, and polls the session task each frame just as
		// RunOnMainThread does.
		Task<ParseSession> parseSessionTask = ParseSession.GetCurrentSessionAsync();
		Debug.Log("IEnumerator GetSession(EnLoginType type) " + type);
		while (!parseSessionTask.IsCompleted) {
			yield return 1;
		}

		GameErrorCheck.ins.AddCheck("Google ParseSession Success"
		, 0, "Nothing");
		// The spinner is hidden before the result is read, so every outcome below leaves it
		// closed.
		GameUI_NetingEx.Ins.HideNetingUI();
		if (parseSessionTask.IsCompleted) {
			UnityEngine.Debug.Log("parseSessionTask.IsCompleted ");
			try {
				// Reading Result on a faulted task throws AggregateException, which the catch
				// below logs.
				ParseSession session = parseSessionTask.Result;
				if (session != null) {
					GameErrorCheck.ins.AddCheck("EnLoginType"
					, 0, "EnLoginType = "+type.ToString());
					// the way Play logs in again (GameUI_Title.ClickLoginPlayBtn): 2 Facebook, 4 email
					UnityEngine.PlayerPrefs.SetInt("EnLoginType", (int)type);
					// Only FacebookLogin and EmailLogin are forwarded to InitBase. Any other type
					// is saved in PlayerPrefs but not forwarded.
					if (type == EnLoginType.FacebookLogin) {
						MonoManager.Ins.InvokeDllMethod("InitBase", "FBLogin", true, new ParamData(typeof(ParseSession), session));
					} else if(type == EnLoginType.EmailLogin){
						MonoManager.Ins.InvokeDllMethod("InitBase", "EmailLogin", true, new ParamData(typeof(ParseSession), session));
					}
				} else {
					UnityEngine.Debug.Log("session is null");
					GameErrorCheck.ins.AddCheck("session is null"
					, 0, "Nothing");
				}
			} catch(AggregateException e) {
				GameErrorCheck.ins.AddCheck("session is null"
				, 0, "e.Message.ToString()"+e.Message.ToString());
				UnityEngine.Debug.Log(e.Message.ToString());
			}
		}
	}

	#region EmailRegistPlay
	/// <summary>
	/// Second step of registration: once sign-up succeeds, logs in with the registration form's
	/// fields and hands off to GetSession as an email login.
	/// </summary>
	public void LoginEnRegistPlay()
	{
		Debug.LogError("注册");
		string userName = GameUI_Title.Ins.regist.nameLabel.text;
		string userPassWord = GameUI_Title.Ins.regist.passLabel.text;
		StartCoroutine(RunOnMainThread(ParseUser.LogInAsync(userName, userPassWord),
			(Task<ParseUser> t) =>
			{
				if (t.IsFaulted || t.IsCanceled)
				{
					Debug.Log("Login was failed.");
					foreach (Exception e in t.Exception.InnerExceptions)
					{
						ParseException parseException = (ParseException)e;
						Debug.Log("ParseLogin: error message " + parseException.Message);
						NetworkGameObject.AddStr("ParseLogin: error message " + parseException.Message);
						NetworkGameObject.AddStr("ParseLogin: error Code " + parseException.Code);
					}
					GameUI_NetingEx.Ins.HideNetingUI();
					GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Login was failed.");
					GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
				}
				else
				{
					Debug.Log("Login was successful.");
					StartCoroutine(GetSession(EnLoginType.EmailLogin));

				}
			}
			));
	}
	#endregion

	#region FacebookLogin
	/// <summary>
	/// Both values of isAutoLogin take the same steps. An existing Facebook login goes straight to
	/// ParseLogin; otherwise Facebook login is requested with the email permission and continues in
	/// LoginENFacebookCallBack.
	/// </summary>
	public void LoginEnFB(bool isAutoLogin)
	{
		Debug.Log("Login En FB");
		if (isAutoLogin)
		{
			if (FB.IsLoggedIn)
			{
				Debug.Log("Login En FB  FB.IsLoggedIn");
				// ParseLogin is started by name, which Unity resolves to the private coroutine
				// method on this component.
				StartCoroutine("ParseLogin");
			}
			else
			{
				Debug.Log("Login En FB  !FB.IsLoggedIn");
				FB.Login("email", LoginENFacebookCallBack);
			}
		}
		else
		{
			if (FB.IsLoggedIn)
			{
				Debug.Log("Login En FB2  FB.IsLoggedIn");
				StartCoroutine("ParseLogin");
			}
			else
			{
				Debug.Log("Login En FB2  !FB.IsLoggedIn");
				FB.Login("email", LoginENFacebookCallBack);
			}
		}
	}
	#endregion
	#region FacebookLogout
	public void LogoutEnFB()
	{
		Debug.LogError("--->> 直接开始'登出'操作(FB.Logout)");
        // Logging out and then requesting login at once lets the player sign in with a different
        // Facebook account through the same callback.
        FB.Logout();
        FB.Login("email", LoginENFacebookCallBack);
	}
	public void LoginEnRegister()
	{
		Debug.Log("Login En Register");
		GameUI_Title.Ins.ClickRegisterBt();
	}
	#endregion

	/// <summary>
	/// 暂时的登陆回调函数
	/// </summary>
	/// <param name="result"></param>
	public void LoginENFacebookCallBack(FBResult result)
	{
		Debug.Log("facebook login call back");
		if (FB.IsLoggedIn)
		{
			// The reply text must deserialize to a JSON object. Here user_id and access_token only
			// feed the log line, because ParseLogin takes its credentials from FB.UserId and
			// FB.AccessToken.
			Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			Dictionary<string, string> profile = new Dictionary<string, string>();
			profile["user_id"] = getDataValueForKey(dict, "user_id");
			profile["access_token"] = getDataValueForKey(dict, "access_token");
			Debug.Log("----FBLoginCallback----user_id:" + profile["user_id"]);
			StartCoroutine("ParseLogin");
		}
		else
		{
			// A canceled or failed Facebook login hides the spinner and ends the flow.
			GameUI_NetingEx.Ins.HideNetingUI();
			Debug.Log("Facebook cancelled login");
		}
	}

	#endregion

	#region 部分辅助函数

	/// <summary>
	/// Links the Facebook identity to a Parse user by waiting for ParseFacebookUtils.LogInAsync. On
	/// success it requests the /me profile, whose callback continues to GetSession. If Facebook is
	/// not logged in, the coroutine ends at once.
	/// </summary>
	private IEnumerator ParseLogin()
	{
		if (FB.IsLoggedIn)
		{
			Debug.Log("-----------ParseFacebookUtils---FB.UserId:"+ FB.UserId+"---------DateTime.Now:"+DateTime.Now);
			Task<ParseUser> loginTask = ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, DateTime.Now);
			while (!loginTask.IsCompleted)
			{
				yield return null;
			}
			if (!loginTask.IsFaulted && !loginTask.IsCanceled)
			{
				Debug.Log("-----------loginTask.Result.ObjectId---" + loginTask.Result.ObjectId + "-...------CurrentUser id----" + ParseUser.CurrentUser.ObjectId);
			}
			// On failure the spinner is hidden and each error is logged.
			if (loginTask.IsFaulted || loginTask.IsCanceled)
			{
				foreach (System.Exception e in loginTask.Exception.InnerExceptions)
				{
					ParseException parseException = (ParseException)e;
					Debug.Log("ParseLogin: error message " + parseException.Message);					
					Debug.Log("ParseLogin: error code: " + parseException.Code);
				}
				GameUI_NetingEx.Ins.HideNetingUI();
				foreach (System.Exception e in loginTask.Exception.InnerExceptions)
				{
					ParseException parseException = (ParseException)e;
					Debug.Log("ParseLogin: error message " + parseException.Message);
					Debug.Log("ParseLogin: error code: " + parseException.Code);
				}
			}
			else
			{
				Debug.Log("parse fb login success");
				FB.API("/me", Facebook.HttpMethod.GET, FBAPICallback);
			}
		}
	}

	private void QueryAF()
	{
	}

	/// <summary>
	/// Returns the value for key cast to string, or an empty string when the key is absent. dict
	/// must not be null, and a non-string value throws InvalidCastException.
	/// </summary>
	private String getDataValueForKey(Dictionary<string, object> dict, string key)
	{
		object objectForKey;
		if (dict.TryGetValue(key, out objectForKey))
		{
			return (String)objectForKey;
		}
		else
		{
			return String.Empty;
		}
	}

	/// <summary>
	/// Signs out of both Facebook and Parse; called when the profile request fails.
	/// </summary>
	private void ParseFBLogout()
	{
		Debug.Log("ParseFBLogout()");
		FB.Logout();
		ParseUser.LogOut();
	}

	private void FBAPICallback(FBResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("FBAPICallback: Error getting user info: + " + result.Error);
			ParseFBLogout();
		}
		else
		{
			Debug.Log("FBAPICallback: success");
			Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			Dictionary<string, string> profile = new Dictionary<string, string>();
			profile["facebookId"] = getDataValueForKey(dict, "id");
			profile["name"] = getDataValueForKey(dict, "name");
			// The Facebook display name is saved as EnLoginName and shown in the login form before
			// the session step.
			PlayerPrefs.SetString("EnLoginName", profile["name"]);
			GameUI_Title.Ins.loginSelect.nameLabel.text = profile["name"];
			Debug.Log("StartCoroutine  GetSession");
			// Reads the object id of the user signed in by ParseLogin just before this callback.
			parseObjectid = ParseUser.CurrentUser.ObjectId;
			StartCoroutine(GetSession(EnLoginType.FacebookLogin));
		}
	}

	#region 邮箱相关

	private bool IsValidEmail(string strIn)
	{
		return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
	}

	/// <summary>
	/// Encoding.Unicode is little-endian UTF-16, so even indexes hold low bytes and always count,
	/// while odd indexes hold high bytes and count only when non-zero. "ab" gives bytes 61 00 62 00
	/// and length 2, while a character at U+0100 or above counts 2. The check below therefore
	/// allows 49 narrow characters or 24 wide ones.
	/// </summary>
	public static int GetByteLenght(String str)      
 {     
    byte[] b = System.Text.Encoding.Unicode.GetBytes(str);   
    int length=0;
    for (int i = 0; i < b.GetLength(0); i++)   
    {     
        if (i % 2 == 0) { length++; } 
        else if (b[i] > 0){length++;}       
    }     
    return length;
}


	/// <summary>
	/// Validates the registration form in order: empty email, email pattern, length under 50 by
	/// GetByteLenght, then matching passwords. It stops at the first failure with a message. Valid
	/// input is copied into the login form and PlayerPrefs, and the email becomes both username and
	/// email of a new Parse user.
	/// </summary>
	public void ParseRegistPlay()
	{
		string emailName = GameUI_Title.Ins.regist.nameLabel.text;
		string password = GameUI_Title.Ins.regist.passLabel.text;
		if (string.IsNullOrEmpty(emailName))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Please input email.");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if (!IsValidEmail(emailName))
		{
			GameUI_MessageBox.g_messageBox.OpenMessageTipBox("Please enter a real email address");
			return;
		}
		if (GetByteLenght(emailName) >= 50)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Please enter the email address within 50 characters.");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if (password != GameUI_Title.Ins.regist.passAgainLabel.text)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Passwords do not match.");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		// The spinner shown here is hidden on sign-up failure, or later by the login chain.
		GameUI_NetingEx.Ins.AppearNetingUI();

		GameUI_Title.Ins.loginSelect.userNameStr = emailName;
		GameUI_Title.Ins.loginSelect.userPasswordStr = password;
		GameUI_Title.Ins.loginSelect.nameLabel.text = emailName;
		GameUI_Title.Ins.loginSelect.passLabel.text = password;

		// Credentials are stored under two key pairs: the EnLoginPrefer names and the EnLoginEmail
		// names.
		PlayerPrefs.SetString(EnLoginPrefer.EnLoginName.ToString(), emailName);
		PlayerPrefs.SetString(EnLoginPrefer.EnLoginPass.ToString(), password);

		//GooglePlay保存Email和Pass========USER EMAIL======
		PlayerPrefs.SetString("EnLoginEmailName", emailName);
		PlayerPrefs.SetString("EnLoginEmailPass", password);

		if (GameUI_Title.Ins.regist.passLabel.text == GameUI_Title.Ins.regist.passAgainLabel.text)
		{
			ParseUser enUserLogin = new ParseUser
			{
				Username = GameUI_Title.Ins.regist.nameLabel.text,
				Password = GameUI_Title.Ins.regist.passLabel.text,
				Email = GameUI_Title.Ins.regist.nameLabel.text//==========USER EMAIL====
			};
			Task task = enUserLogin.SignUpAsync();
			StartCoroutine(RunOnMainThread(task,
				t =>
				{
					if (!t.IsFaulted && !t.IsCanceled)
					{
						Debug.Log("ParseRegistPlayBtn() SignUp complete");
						GameUI_Title.Ins.regist.CloseUI(GameUIType.NONE);
						GameUI_Title.Ins.loginSelect.OpenUI(GameUIType.NONE);
						// Sign-up does not finish the flow: the UI switches back to login
						// selection, and LoginEnRegistPlay logs the new account in.
						LoginEnRegistPlay();
					}
					else
					{
						Debug.Log("ParseRegistPlayBtn() SignUp failed");
						GameUI_NetingEx.Ins.HideNetingUI();
					}
				}));
		}
	}
	#endregion

	#region 内购相关

	/// <summary>
	/// extra_data carries the order id as the purchase payload. A null or empty productId sends
	/// nothing to the store.
	/// </summary>
	private void PayAF(string productId, string extra_data)
	{
		Debug.Log("PayAF()  productId:" + productId + "PayAF()  orderid:" + extra_data);
		NetworkGameObject.AddStr("PayAF()  productId:" + productId + "PayAF()  orderid:" + extra_data);
		if (productId != null && productId != string.Empty)
		{
			GoogleIAB.purchaseProduct(productId, extra_data);
		}
	}

	private void billingSupportedEvent()
	{
		isBillingSupported = true;
		NetworkGameObject.AddStr("-------------billingSupportedEvent-------------------");
		Debug.Log("billingSupportedEvent");
		NetworkGameObject.AddStr("--------billingSupportedEvent----------");
	}

	/// <summary>
	///向第三方查询可购买的商品时调用此方法transfer 
	/// </summary>
	/// <param name="googleStoreList"></param>
	public void AfGooglePlayManagerQueryInventory(List<string> googleStoreList)
	{
		if (googleStoreList != null)
		{
			string[] skus = googleStoreList.ToArray();
			Debug.Log("AfGooglePlayManagerQueryInventory");
			GoogleIAB.queryInventory(skus);
		}
	}



	private void billingNotSupportedEvent(string error)
	{
		isBillingSupported = false;
		NetworkGameObject.AddStr("-------------billing NOT SupportedEvent-------------------");
		Debug.Log("billingNotSupportedEvent: " + error);
		NetworkGameObject.AddStr("-----------billing NOT SupportedEvent---------");
	}
	//transfer reply
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		NetworkGameObject.AddStr(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);
		NetworkGameObject.AddStr("queryInventorySucceededEvent. total purchases: " + purchases.Count + "   , total skus:" + skus.Count);
		// Every owned purchase is consumed; for example, two owned ids go out in one
		// consumeProducts call. Each consume success then passes through
		// consumePurchaseSucceededEvent and is reported to the server.
		if (purchases.Count > 0)
		{
			string[] productIds = new string[purchases.Count];
			for (int i = 0; i < purchases.Count; i++)
			{
				productIds[i] = purchases[i].productId;
			}
			GoogleIAB.consumeProducts(productIds);
		}
	}
	//transfer reply
	private void queryInventoryFailedEvent(string error)
	{
		GameUI_NetingEx.Ins.HideNetingUI();
		Debug.LogError("--->> queryInventoryFailed 时关闭Loading");
		NetworkGameObject.AddStr("queryInventoryFailedEvent: " + error);
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		NetworkGameObject.AddStr("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData);
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	//transfer reply
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		GameUI_NetingEx.Ins.HideNetingUI();
		Debug.LogError("--->> purchaseSucceededEvent 时关闭Loading");
		NetworkGameObject.AddStr("purchaseSucceededEvent: " + purchase);
		Debug.Log("purchaseSucceededEvent: " + purchase);
		GameErrorCheck.ins.AddCheck("Receive purchaseSucceeded and ConsumeProduct"
		, 0, "purchase.productId = "+purchase.productId);
		// Consuming is what leads to the server report, since the reward is requested only from
		// consumePurchaseSucceededEvent.
		GoogleIAB.consumeProduct(purchase.productId);
		GameErrorCheck.ins.AddCheck("Send ConsumeProduct over"
		, 0, "purchase.productId = "+purchase.productId);
	}
	//transfer reply
	private void purchaseFailedEvent(string error, int response)
	{
		GameUI_NetingEx.Ins.HideNetingUI();
		Debug.LogError("--->> purchaseFailedEvent 时关闭Loading");
		GameErrorCheck.ins.AddCheck("Receive purchaseFailedEvent"
		, 0, "purchase error = "+error);
	}
	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		GameUI_NetingEx.Ins.HideNetingUI();
		Debug.LogError("--->> consumePurchaseSuccee 时关闭Loading");
		NetworkGameObject.AddStr("consumePurchaseSucceededEvent: " + purchase);
		GameErrorCheck.ins.AddCheck("Receive ConsumePurchaseSucceededEvent"
		, 0, "purchase.productId = "+purchase.productId);
		payfun = true;
		NetworkGameObject.AddStr("SetPayFun: " + payfun);
		// The parameter shadows the static field, so the class name is needed to store it for
		// retries.
		AfGooglePlayManager.purchase = purchase;
		ServerHelper.Instance.RequestGooglePay(purchase, RequestGooglePayCallBack);
	}

	public void RequestGooglePayCallBack(Response res)
	{
		GameErrorCheck.ins.AddCheck("Receive RequestGooglePayCallBack"
		, (int)res.errorMsg, "Nothing");
		// A SESSION_INVALID reply resends the same purchase. Replies 1 to 3 resend and the fourth
		// gives up, so one purchase is sent at most four times.
		if (res.errorMsg == GameErrorType.SESSION_INVALID) {
			NetworkGameObject.AddStr("RequestGooglePayAgain: ");
			repeatCount ++;
			if (repeatCount > 3) {
				payfun = false;
				repeatCount = 0;
			} else {
				ServerHelper.Instance.RequestGooglePay(purchase, RequestGooglePayCallBack);
			}
		} else {
			NetworkGameObject.AddStr("RequestGooglePayCallBack: " + res);
			// Any other reply, error or not, is read as a MyCtrl JSON body. Gems and VIP values
			// come from it, while score and orderId come from ServerActivities and ServerHelper
			// state.
			MyCtrl mc = JsonUtil.DeserializeObject<MyCtrl>(res.value);
			PayNotify pay = new PayNotify();
			pay.gem = mc.gems;
			pay.vipCharge = mc.vipCharge;
			pay.vipLevel = mc.vipLevel;
			pay.score = ServerActivities.Instance.chargeGift.score;
			pay.orderId = ServerHelper.Instance.googleOrderId;
			List<PayNotify> pns = new List<PayNotify>();
			pns.Add(pay);
			// SDKManager receives a one-element list for this purchase.
			SDKManager.ins.PayNotifyCallBack(pns);
			payfun = false;
			repeatCount = 0;
		}
	}

	private void consumePurchaseFailedEvent(string error)
	{
		GameUI_NetingEx.Ins.HideNetingUI();
		Debug.LogError("--->> consumePurchaseFailed 失败时关闭Loading");
		NetworkGameObject.AddStr("consumePurchaseFailedEvent: " + error);
		GameErrorCheck.ins.AddCheck("Receive ConsumePurchaseFailedEvent"
		, 0, "Failed : "+error);
	}
	#endregion
	#endregion
	#endregion

	/// <summary>
	/// Shows a quit confirmation and hooks ConfirmExitCallBack to its confirm button.
	/// </summary>
	public override void QuiteGame()
	{
		base.QuiteGame();
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, "Quit The Game?");
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		GameUI_Confirm.Ins.clickConfirmCallBack += this.ConfirmExitCallBack;
	}

	public void ConfirmExitCallBack() {
		// Unhooks itself before quitting, so the handler does not stay attached to GameUI_Confirm.
		GameUI_Confirm.Ins.clickConfirmCallBack -= this.ConfirmExitCallBack;
		Application.Quit();
	}
}
