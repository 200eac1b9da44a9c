/*
 * Declares the platform numbers and the base component that platform managers derive from.
 * SDKManager picks a subclass by SDKPlatformType, reads its APPID and CHANNELID, and forwards
 * login, logout, user centre and JSON replies to it. CallBack routes each reply by message code to
 * an overridable handler. Every virtual method here does nothing or only logs, so a subclass
 * without overrides acts as a no-op platform.
 */
using UnityEngine;

public enum SDKPlatformType
{
	PP = 1,
	ITOOLS = 2,
	TBT = 3,
	MUZHIWAN = 4,
	BAIDU91 = 5,
	KY = 6,
	QIHU360 = 7,
	BAIDUDK = 8,
	MI = 9,
	ZS = 10,
	UC = 11,
	WDJ = 12,
	OPPO = 13,
	GAME4399 = 14,
	XM = 15,
	LJ = 16,
	AS = 17,
	XY = 18,
	XX = 19,
	PGY = 20,
	SKY = 21,
	FBIOS = 22,
	FBANDROID = 23,
	FBANDROID2 = 24,
	FBANDROID3 = 25,
	QianXun = 26,
	ENGOOGLEPLAY = 27,
	ENAPPSTORE = 28,
	/// <summary>
	/// Having no explicit value, PURE is 29; SDKManager.Start skips platform setup for it.
	/// </summary>
	PURE,
}

public class SDKPlatformBase : MonoBehaviour
{
    public string APPID;
    public string CHANNELID;
	private static AndroidJavaObject actvityJo;

	/// <summary>
	/// Fetches the current Unity Android activity on first use and caches it in a static field
	/// shared by all subclasses. It can be used only on Android.
	/// </summary>
	public static AndroidJavaObject AppContext
	{
		get
		{
			if(actvityJo == null)
			{
				AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				actvityJo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return actvityJo;
		}
	}

	public virtual void CallBack(SDKPackage package)
	{
		Debug.Log("callback:" + package.msgType);
		// msgType must be numeric text, because int.Parse throws on null or non-digits. An unknown
		// number such as "9010" falls to default and is ignored.
		switch ((SDKMsgType)int.Parse(package.msgType))
		{
		case SDKMsgType.INIT:
			InitCallBack(package);
			break;
		case SDKMsgType.LOGIN:
			LoginCallBack(package);
			break;
		case SDKMsgType.LOGOUT:
			LogoutCallBack(package);
			break;
		case SDKMsgType.PAY:
			ChargeCallBack(package);
			break;
		case SDKMsgType.USERCENTER:
			UserCenterCallBack(package);
			break;
		case SDKMsgType.CLOSEWEBVIEW:
			CloseWebViewCallBack(package);
			break;
		case SDKMsgType.CLOSEPAGEVIEW:
			ClosePageViewCallBack(package);
			break;
		default:
			break;
		}
	}
	
	public virtual void Init(string receiveObjName)
	{
		
	}
	
	public virtual void Login()
	{
		Debug.Log("sdk paltform base Login()");
	}
	
	public virtual void ShowUserCenter()
	{

	}
	
	public virtual void Logout()
	{
		
	}
	
	public virtual void Pay(OrderInfo info)
	{
	
	}
	
	public virtual void InitCallBack(SDKPackage package)
	{
		
	}
	
	public virtual void LoginCallBack(SDKPackage package)
	{
		
	}
	
	public virtual void ChargeCallBack(SDKPackage package)
	{
		
	}

	public virtual void ClosePageViewCallBack(SDKPackage package)
	{
		
	}
	
	public virtual void CloseWebViewCallBack(SDKPackage package)
	{
		
	}

	public virtual void LogoutCallBack(SDKPackage package)
	{
		
	}
	
	public virtual void UserCenterCallBack(SDKPackage package)
	{
		
	}

    public virtual void Share(string Title, string Content, byte[] images)
    {
        
    }

	public virtual void QuiteGame()
	{
		
	}
}
