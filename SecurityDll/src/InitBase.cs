using Parse;

/// <summary>
/// The part the game loads before MainDll (SecurityDll) and calls by name through MonoManager: it signs
/// the player in to the game's server for each way of logging in.
/// </summary>
public class InitBase
{
	/// <summary>
	/// Called by InitData every frame once this part is loaded; it has no work of its own each frame.
	/// </summary>
	public void Check()
	{
	}

	public static void GuestLogin()
	{
		Login(EnLoginType.GuestLogin, InitData.Instance.deviceId, null);
	}

	public static void FBLogin(ParseSession session)
	{
		Login(EnLoginType.FacebookLogin, ParseUser.CurrentUser.ObjectId, session.SessionToken);
	}

	public static void EmailLogin(ParseSession session)
	{
		Login(EnLoginType.EmailLogin, ParseUser.CurrentUser.ObjectId, session.SessionToken);
	}

	/// <summary>
	/// Sends the login through SDKServer, whose reply handler finishes it; the user id is kept for paying.
	/// </summary>
	static void Login(EnLoginType type, string userId, string sessionToken)
	{
		SDKPackage package = new SDKPackage();
		package.platformType = SDKManager.ins.userInfo.platformType;
		package.uuId = InitData.Instance.deviceId;
		package.userId = userId;
		package.sessionOrToken = sessionToken;
		package.enLoginType = type;
		SDKServer.Ins.SDKLogin(package);
		SDKManager.ins.userInfo.userId = userId;
	}

	/// <summary>
	/// The platform id goes in args[0]: the reply handler reads it back from there.
	/// </summary>
	public static void SDKGuestLogin(SDKPackage loginData, ResponseHandler handler)
	{
		PostParam param = new PostParam(ServerUrlType.Pay);
		param.AddPair("cardpayserver/login/dologinenguest");
		param.AddPair(loginData.uuId);
		param.AddArg(loginData.platformType);
		NetworkCtrl.Post(param, handler);
	}

	public static void SDKFBLogin(SDKPackage loginData, ResponseHandler handler)
	{
		PostSessionLogin("cardpayserver/login/dologinenfb", loginData, handler);
	}

	public static void SDKEmailLogin(SDKPackage loginData, ResponseHandler handler)
	{
		PostSessionLogin("cardpayserver/login/dologinenemail", loginData, handler);
	}

	static void PostSessionLogin(string route, SDKPackage loginData, ResponseHandler handler)
	{
		PostParam param = new PostParam(ServerUrlType.Pay);
		param.AddPair(route);
		param.AddPair(loginData.uuId);
		param.AddPairNeedCapeURL(loginData.userId);
		param.AddPairNeedCapeURL(loginData.sessionOrToken);
		param.AddArg(loginData.platformType);
		NetworkCtrl.Post(param, handler);
	}
}
