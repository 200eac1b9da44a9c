/*
 * Name, password and server panel of the title screen. Init fills the fields from the saved
 * LoginName and LoginPassword, then resolves the server: the saved ServerIndex if it is a key of
 * NetBase.serverDic, else the last entry of NetBase.serverList, which is written back as
 * ServerIndex. The chosen server's id, name and state are shown, and its address becomes
 * NetBase.BaseUrl. Login checks that both fields are filled before handing them to LoginCtrl.
 */
using UnityEngine;

public class GameUI_Title_Login : GameUI
{

	[SerializeField]
	public UIInput ip;

	[SerializeField]
	public UIInput name;

	[SerializeField]
	public UIInput pass;

	[SerializeField]
	public UILabel loading;

    /// <summary>
    /// Set to loading in Init; null until Init has run.
    /// </summary>
    public static UILabel staticLoading;

	[SerializeField]
	public GameObject root;

	[SerializeField]
	public GameObject button;

	[SerializeField]
	public GameObject loginBtn;

	[SerializeField]
	public UILabel serverIndex;

	[SerializeField]
	public UILabel serverName;

	[SerializeField]
	public UILabel serverState;

	[SerializeField]
	public UILabel versionLabel;

	void Start()
	{		Init();
	}

    public override void Init()
    {
        staticLoading = loading;
		if(PlayerPrefs.HasKey("LoginName"))
		{
			// The password is read only when a name was saved; GetString returns an empty string
			// for a missing LoginPassword.
			name.text = PlayerPrefs.GetString("LoginName");
			pass.text = PlayerPrefs.GetString("LoginPassword");
		}
		else
		{
			name.text = string.Empty;
			pass.text = string.Empty;
		}

		if(PlayerPrefs.HasKey("ServerIndex"))
		{
			int serverindex = PlayerPrefs.GetInt("ServerIndex");

			if(NetBase.serverDic.ContainsKey(serverindex))
			{
				// Example: saved id 3 found in serverDic makes the label read "3S".
				serverIndex.text = serverindex.ToString() + "S";
				serverName.text = NetBase.serverDic[serverindex].FinalName;
				ServerStateType state = (ServerStateType)NetBase.serverDic[serverindex].status;
				serverState.text = GameTools.GetServerState(state);
				NetBase.BaseUrl = NetBase.serverDic[serverindex].addr;
			}
			else
			{
				// A saved id that is no longer in serverDic is replaced by the last server and
				// saved, so later reads of ServerIndex get a listed id.
				ServerList server = NetBase.serverList[NetBase.serverList.Count-1];
				serverIndex.text = server.serverId.ToString() + "S";
				PlayerPrefs.SetInt("ServerIndex", server.serverId);
				PlayerPrefs.Save();
				serverName.text = server.FinalName;
				ServerStateType state = (ServerStateType)server.status;
				serverState.text = GameTools.GetServerState(state);
				NetBase.BaseUrl = server.addr;
            }

		}
		else
		{
			ServerList server = NetBase.serverList[NetBase.serverList.Count-1];
			serverIndex.text = server.serverId.ToString() + "S";
			PlayerPrefs.SetInt("ServerIndex", server.serverId);
			PlayerPrefs.Save();
			serverName.text = server.FinalName;
			ServerStateType state = (ServerStateType)server.status;
			serverState.text = GameTools.GetServerState(state);
			NetBase.BaseUrl = server.addr;
        }
	}

	void Update()
	{

	}

    public override void InitCallBack()
    {
        base.InitCallBack();
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
    }

    /// <summary>
    /// Open and close only toggle root; Init is not rerun, so the server labels stay as last set
    /// unless a caller runs Init.
    /// </summary>
    public override void OpenUI(GameUIType type)
    {
        root.SetActive(true);
    }

    public override void RefeashUI()
    {
        base.RefeashUI();
    }

    public override void CloseUI(GameUIType type)
    {
        root.SetActive(false);
    }

	public bool Login()
	{
        // An empty field shows a confirm box with a localized text and returns false, and no
        // request is sent.
        if (name.text.Equals(string.Empty) || pass.text.Equals(string.Empty))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_239));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return false;
        }
        else
        {
            LoginCtrl.Login(name.text, pass.text);
        }

        // true only means the request was handed to LoginCtrl.
        return true;
	}

}
