/*
 * Login method chooser. It holds the chosen EnLoginType and the typed name and password, and
 * clickSelectLoginBt raises clickLoginBtCallBack so subscribers act on them; GameUI_Title sets
 * enLoginType before each call. OpenUI and Init reload the saved EnLoginName and EnLoginPass and
 * then pick which buttons show from the static enSdkBindStatus.
 */
using UnityEngine;
//登录界面选择登录                                             

public class GameUI_Title_LoginSelect  : GameUI
{
	[SerializeField]
	public GameObject guestLoginBtn;
	
	[SerializeField]
	public GameObject facebookLoginBtn;
	
	[SerializeField]
	public GameObject facebookLogoutBtn;

	[SerializeField]
	public GameObject register;

	[SerializeField]
	public GameObject playBtn;

    [SerializeField]
    public UILabel nameLabel;

    [SerializeField]
    public UILabel passLabel;

    public delegate void ClickLoginBtCallBack();

	public string userNameStr;
	public string userPasswordStr;
	
	public EnLoginType enLoginType;
	
	/// <summary>
	/// Shared by all instances; it starts empty, which LoginSelectOpen treats like "5".
	/// </summary>
	public static string enSdkBindStatus = string.Empty;
	
	public event ClickLoginBtCallBack clickLoginBtCallBack;
	
	void Start () 
	{  
		            
	}
	
	void Update () 
	{  

	}
	
	public override void Init()
	{
        base.Init();
        LoginSelectBindInit();
	}
	/// <summary>
	/// 改变登录界面的登录按钮状态
	/// </summary>
	public void LoginSelectBindInit()//检测登录界面的登录按钮状态
	{
		Debug.Log("GameUI_Title_LoginSelect  Start");
		// The current label text is the fallback, so a missing key leaves the name as it is; the
		// password is loaded only when a name exists.
		nameLabel.text = PlayerPrefs.GetString("EnLoginName", nameLabel.text);
		if(!string.IsNullOrEmpty(nameLabel.text))
		{
			passLabel.text  = PlayerPrefs.GetString("EnLoginPass", passLabel.text);
		}
		LoginSelectOpen();
	}
	
	public override void InitCallBack()
	{
	}
	
	public override void UnitCallBack()   //销毁回调事件
	{
	}
	
	public override void OpenUI(GameUIType type)
	{
		this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        
		LoginSelectBindInit();
	}
	
	public override void RefeashUI()
	{
		
	}
	
	public override void CloseUI(GameUIType type)
	{
		this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
	}
	
	public void LoginSelectOpen()								//登录界面改变登录按钮状态
	{
		Debug.Log("GameUI_Title_LoginSelect  LoginSelectOpen()    LoginSelectOpen:" + enSdkBindStatus);
		
		// "" and "5" show the guest button, and "1" shows play. Any other value hides guest and
		// shows play only if an EnLoginType was saved; otherwise it moves register to play's spot.
		// Example: status "2" on a fresh install gives no guest, no play, and register in play's
		// place.
		switch (enSdkBindStatus)
		{
			case "":
			case "5":
				guestLoginBtn.SetActive(true);
				playBtn.SetActive(false);
				break;
			case "1":
				guestLoginBtn.SetActive(false);
				playBtn.SetActive(true);
				break;
			default: //发布版本不用显示游客按钮
				guestLoginBtn.SetActive(false);
				if(PlayerPrefs.HasKey("EnLoginType"))
				{
					playBtn.SetActive(true);
				}
				else
				{
					playBtn.SetActive(false);
					register.transform.localPosition = playBtn.transform.localPosition;
				}
				break;
		}
		
	}

	public void clickSelectLoginBt()
	{
		Debug.Log("clickSelectLoginBt()  clickLoginBtCallBack:" + clickLoginBtCallBack);

		// With no subscriber the click does nothing.
		if(clickLoginBtCallBack != null)
		{
			clickLoginBtCallBack();
		}
	}
	
	public void ClickLoginRegisterBtn()
	{
		GameUI_Title.Ins.ClickRegisterBt();
		GameUI_Title.Ins.login.CloseUI(GameUIType.NONE);
	}
}
