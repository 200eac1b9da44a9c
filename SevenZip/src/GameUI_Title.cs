/*
 * Drives the title screen by switching its child panels (main, login, login select, register,
 * server list, story, player setup) through their OpenUI and CloseUI, and by reacting to login
 * events. Start runs Init, which subscribes to LoginCtrl, InitData and server list events;
 * UnitCallBack removes the same handlers. The chosen server id is kept in PlayerPrefs under
 * ServerIndex and turned into NetBase.BaseUrl before a login. When InitData raises
 * gameStartCallBack, GameStart picks the tutorial battle or the city from the saved guidance id
 * and the current quests. When a nickname is needed, a role creation prefab replaces the title UI.
 */
using UnityEngine;
using System;

public class GameUI_Title : GameUI
{

  [SerializeField]
  public GameUI_Title_Main main;

  [SerializeField]
  public GameUI_Title_Login login;

  [SerializeField]
  public GameUI_Title_LoginSelect loginSelect;

  [SerializeField]
  public GameUI_Title_Story story;

  [SerializeField]
  public GameUI_Title_Register regist;

  [SerializeField]
  public GameUI_Title_SetPlayer setPlayer;

  [SerializeField]
  public GameUI_Title_ServerList serverList;

  [SerializeField]
  public GameObject loginBtObj;

  [SerializeField]
  public GameObject guestBtnObj;

  [SerializeField]
  public GameObject registerBtnOjb;

  [SerializeField]
  public GameObject loadObj;

  /// <summary>
  /// Set in Awake; the title panels reach this screen through it.
  /// </summary>
  public static GameUI_Title Ins;

  /// <summary>
  /// Resources path of the prefab that BeginCreatRole loads.
  /// </summary>
  public string creatRolePath;

  /// <summary>
  /// Set by Login from the account state and flipped by ClickNameAndPassword.
  /// </summary>
  private bool saveName;

  /// <summary>
  /// Server id used by the previous ClickLoginBt; it is -1 until the first click, so the first
  /// click always requests a session id.
  /// </summary>
  private int ServerIndex = -1;

  void Awake()
  {
    Ins = this;
  }

  // Use this for initialization
  void Start()
  {
    Init();
  }

  public void ClickLoginBt()
  {

    // The id of the last entry in NetBase.serverList is the default; a saved ServerIndex replaces
    // it.
    int serverindex = NetBase.serverList[NetBase.serverList.Count - 1].serverId;

    if (PlayerPrefs.HasKey("ServerIndex"))
    {
      serverindex = PlayerPrefs.GetInt("ServerIndex");
    }

    // The chosen server's address becomes the base URL for later NetBase requests; the id must be
    // a key of serverDic.
    NetBase.BaseUrl = NetBase.serverDic[serverindex].addr;
    Debug.Log(serverindex + "-----NetBase.BaseUrl:" + NetBase.BaseUrl);

    // A new session id is fetched on the first click or when the server changed since the last
    // click; otherwise GameLogin runs at once. Example: a click with server 3 fetches a session, a
    // second click with 3 goes to GameLogin, and a switch to 5 fetches again.
    if (ServerIndex == -1 || ServerIndex != serverindex)
    {
      InitData.Instance.GetSessionId();
    }
    else
    {
      GameUI_Title.Ins.GameLogin();
    }
    ServerIndex = serverindex;
    Debug.Log("ShowLoginSelect in click login bt");
  }

  public void ClickRegisterBt()
  {
    RegistOpen();

    loginSelectClose();
    Ins.login.CloseUI(GameUIType.NONE);
  }

  //主要用于开发环境登录 之后再注册 之后再次登录想返回注册界面的逻辑
  public void ParseRegistBackBtn()
  {
    RegistClose();
    loginSelect.OpenUI(GameUIType.NONE);
    login.CloseUI(GameUIType.NONE);
  }

  public void ClickGuestBt()
  {
  }

  public void GameLogin()
  {
    // On Android and iPhone the platform SDK handles login and the login button is hidden; every
    // other platform, the editor included, logs in with the typed name and password.
    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
    {
      SDKManager.ins.platformBaseIns.Login();
      loginBtObj.SetActive(false);
    }
    else
    {
      EditorLogin();
    }
  }

  public void Login()
  {
    // A device already bound to an account shows the login panel's first child and starts saveName
    // as true; the two unbound states show the main panel's first child instead. Any other state
    // changes nothing.
    switch (InitData.Instance.accountState)
    {
      case AccountState.DEVICE_ALREADY_BIND:
        this.login.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        saveName = true;
        break;
      case AccountState.DEVICE_NOT_BIND:
        this.main.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        saveName = false;
        break;
      case AccountState.DEVICE_NOT_EXISTS:
        this.main.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        saveName = false;
        break;
    }
  }

  /// <summary>
  /// Raised by the server list on confirm: the base URL moves to the picked server, the list is
  /// hidden, and Login opens the panel that fits the account state.
  /// </summary>
  void ChooseServerListCallBack(ServerList server)
  {
    NetBase.BaseUrl = server.addr;
    this.serverList.transform.GetChild(0).gameObject.SetActive(false);
    Login();
  }

  public void ShowChooseServerList()
  {
    this.login.transform.GetChild(0).gameObject.SetActive(false);
    this.serverList.transform.GetChild(0).gameObject.SetActive(true);
    serverList.Init();
  }

  public override void Init()
  {
    InitCallBack();
  }

  public override void InitCallBack()
  {
    // Each += here has a matching -= in UnitCallBack; a second Init without UnitCallBack would
    // subscribe twice and run each handler twice.
    LoginCtrl.needNickNameCallback += GameLoginNeedSetNickNameCallBack;
    InitData.Instance.gameStartCallBack += GameStart;
    LoginCtrl.setNameErrorCallback += SetNickNameErrorCallBack;
    if (serverList != null)
    {
      serverList.serverConfirmCallBack += ChooseServerListCallBack;
    }
  }

  public override void UnitCallBack()
  {
    LoginCtrl.needNickNameCallback -= GameLoginNeedSetNickNameCallBack;
    InitData.Instance.gameStartCallBack -= GameStart;
    LoginCtrl.setNameErrorCallback -= SetNickNameErrorCallBack;

    // Compared as UnityEngine.Object so Unity's overloaded equality, which treats a destroyed
    // object as null, is used.
    if ((UnityEngine.Object)serverList != (UnityEngine.Object)null)
    {
      serverList.serverConfirmCallBack -= ChooseServerListCallBack;
    }
  }

  public override void RefeashUI()
  {

  }

  public override void CloseUI(GameUIType type)
  {
    // Destroying this object removes the whole title screen with all its panels; the type argument
    // is ignored.
    GameObject.Destroy(this.gameObject);
  }

  void MainOpen()
  {

  }

  void MainClose()
  {
    main.CloseUI(GameUIType.NONE);
  }

  void LoginOpen()
  {
    main.CloseUI(GameUIType.NONE);
    login.OpenUI(GameUIType.NONE);
  }

  void LoginClose()
  {
    login.CloseUI(GameUIType.NONE);
  }

  /// <summary>
  /// Also hides login.button, which GameRigistOK shows after a registration.
  /// </summary>
  public void LoginBack()
  {
    main.OpenUI(GameUIType.NONE);
    login.CloseUI(GameUIType.NONE);

    login.button.SetActive(false);
  }

  void RegistOpen()
  {
    main.CloseUI(GameUIType.NONE);
    LoginClose();
    regist.OpenUI(GameUIType.NONE);
  }

  void RegistClose()
  {
    // LoginOpen closes main again right after it is opened, so the net result is main closed,
    // login open and register closed.
    main.OpenUI(GameUIType.NONE);
    LoginOpen();
    regist.CloseUI(GameUIType.NONE);
  }

  public void RegistBack()
  {
    // Ends in the same state as RegistClose: main is closed by LoginOpen after being opened.
    main.OpenUI(GameUIType.NONE);
    regist.CloseUI(GameUIType.NONE);
    LoginOpen();
  }

  void StoryOpen()
  {
    login.CloseUI(GameUIType.NONE);
    story.OpenUI(GameUIType.NONE);
  }

  void StoryClose()
  {
    story.CloseUI(GameUIType.NONE);
  }

  void SetPlayerOpen()
  {
    story.CloseUI(GameUIType.NONE);
    setPlayer.OpenUI(GameUIType.NONE);
  }

  void SetPlayerClose()
  {
    setPlayer.CloseUI(GameUIType.NONE);
  }

  public void ClickLogin()
  {
    LoginOpen();
  }

  public void ClickOverLogin()
  {
    EditorLogin();
  }

  public void ClickRegist()
  {
    RegistOpen();
  }

  public void ClickCloseRegist()
  {

  }

  public void ClickChooseServerList()
  {
    login.CloseUI(GameUIType.NONE);
    serverList.OpenUI(GameUIType.NONE);
  }

  /// <summary>
  /// Saves the picked row's server id, then reopens login and runs its Init, which reads
  /// ServerIndex back to refresh the server labels and NetBase.BaseUrl; SetInt must come before
  /// that Init.
  /// </summary>
  public void ChooseServerListOver(GameObject obj)
  {
    GameUI_Title_ServerListCtrl ctrl = obj.GetComponent<GameUI_Title_ServerListCtrl>();
    PlayerPrefs.SetInt("ServerIndex", ctrl.server.serverId);
    PlayerPrefs.Save();
    serverList.CloseUI(GameUIType.NONE);
    login.OpenUI(GameUIType.NONE);
    login.Init();
  }

  public void EditorLogin()
  {
    // login.Login shows a prompt and returns false when a field is empty; otherwise it has already
    // sent the request, so nothing more happens here.
    if (login.Login())
    {

    }
  }

  public void DeviceLogin()
  {
    LoginCtrl.DeviceLogin(InitData.Instance.deviceId);
  }

  public void GameLoginNeedSetNickNameCallBack()
  {
    BeginCreatRole();
  }

  public void BeginCreatRole()
  {
    // The prefab is placed at x = 2500 with unit scale.
    GameObject creatRoleObj = (GameObject)Instantiate(Resources.Load(creatRolePath));
    creatRoleObj.transform.localPosition = new Vector3(2500, 0, 0);
    creatRoleObj.transform.localScale = Vector3.one;
    creatRoleObj.SetActive(true);
    // GetComponentsInChildren returns only active transforms and includes this object's own, so
    // the title root is switched off along with every active child.
    Transform[] objs = this.gameObject.GetComponentsInChildren<Transform>();
    foreach (Transform t in objs)
    {
      t.gameObject.SetActive(false);
    }
    loadObj.SetActive(false);
  }

  //转换到下一步   战斗/城市
  public void GameStart()
  {
    // With the opening animation active: if the guidance id is T1001 or quest Rw10000 is current,
    // the tutorial battle is entered unless Rw10001 is current, in which case T1003 is saved and
    // the city loads. Otherwise the city loads, after saving T1003 when Rw10001 is current.
    // Example: guidance T1002 with Rw10001 current saves T1003 and loads the city.
    if ((UnityEngine.Object)BeginAnimationCon.Ins != (UnityEngine.Object)null && BeginAnimationCon.Ins.gameObject.activeSelf)
    {
      //新手引导 根据noobGuidanceId判断跳战斗/城市
      string noobGuidanceId = PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName);
      if (noobGuidanceId.Equals("T1001") || ServerQuest.Instance.current_quest.ContainsKey("Rw10000"))
      {
        //还没进战斗              跳至战斗
        if (!(ServerQuest.Instance.current_quest.ContainsKey("Rw10001")))
        {
          // The handler removes itself when it runs, so each EnterBattle call here is matched by
          // one subscription.
          GameBattles.Instance.gameEnterBattleCallBack += HandlegameEnterBattleCallBack;
          GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1");
        }
        else
        {
          //已经进了战斗               跳至城市
          PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1003");
          PELTERIA_SceneManager.Ins.LoadLobby = true;
          PELTERIA_SceneManager.Ins.BeginLoadCity();
        }
      }
      else
      {
        if (ServerQuest.Instance.current_quest.ContainsKey("Rw10001"))
        {
          PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1003");
        }
        PELTERIA_SceneManager.Ins.LoadLobby = true;
        PELTERIA_SceneManager.Ins.BeginLoadCity();
      }
    }
    else
    {
      //进游戏时 id为1001  进入新手战斗
      if (PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName).Equals("T1001") || ServerQuest.Instance.current_quest.ContainsKey("Rw10000"))
      {
        // Unlike the branch above, Rw10001 is not checked here and no guidance id is saved.
        GameBattles.Instance.gameEnterBattleCallBack += HandlegameEnterBattleCallBack;
        GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1");
      }
      else
      {
        PELTERIA_SceneManager.Ins.LoadLobby = true;
        PELTERIA_SceneManager.Ins.BeginLoadCity();
      }
    }
  }

  void HandlegameEnterBattleCallBack(string fieldId, int battleType)
  {
    GameBattles.Instance.gameEnterBattleCallBack -= HandlegameEnterBattleCallBack;
    // The field id and battle type are not used; this handler loads the guide fight scene.
    PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Guide, FightType.None);
  }

  public void SetNickNameErrorCallBack(GameErrorType error)
  {
    Debug.Log("SetNickNameError　：" + error);
  }

  public void ClickNameAndPassword()
  {
    if (saveName == true)
    {
      saveName = false;
    }
    else
    {
      saveName = true;
    }

  }

  public void GameRegist()
  {
    string nameStr = regist.nameLabel.text;
    string passStr = regist.passLabel.text;
    string passAgainStr = regist.passAgainLabel.text;

    // Checks run before any request: an empty name or password, or a repeat that differs, shows an
    // error box and stops. An empty repeat with a non-empty password counts as a mismatch.
    if (nameStr.Length == 0 || passStr.Length == 0)
    {

      GameUI_MessageBox.g_messageBox.OpenAndInitCai(GameErrorType.CLIENT_NAME_AND_PASSWORD_EMPTY);
      return;
    }
    else if (!passStr.Equals(passAgainStr))
    {
      GameUI_MessageBox.g_messageBox.OpenAndInitCai(GameErrorType.CLIENT_PASSWORD_NOT_SAME);
      return;
    }
    // A bound device registers through Regist; the unbound and unknown states use
    // RegistNewAccountWithDevice. Both reply to GameRigistOK.
    switch (InitData.Instance.accountState)
    {
      case AccountState.DEVICE_ALREADY_BIND:
        ServerHelper.Instance.Regist(InitData.Instance.deviceId, nameStr, passStr, GameRigistOK);
        break;
      case AccountState.DEVICE_NOT_BIND:
        ServerHelper.Instance.RegistNewAccountWithDevice(InitData.Instance.deviceId, nameStr, passStr, GameRigistOK);
        break;
      case AccountState.DEVICE_NOT_EXISTS:
        ServerHelper.Instance.RegistNewAccountWithDevice(InitData.Instance.deviceId, nameStr, passStr, GameRigistOK);
        break;
    }
  }

  public void GameRigistOK(Response res)
  {
    // Only the saved login of the account used before is dropped; the chosen server and other
    // preferences stay.
    PlayerPrefs.DeleteKey("LoginName");
    PlayerPrefs.DeleteKey("LoginPassword");
    regist.CloseUI(GameUIType.NONE);
    login.OpenUI(GameUIType.NONE);
    login.button.SetActive(true);
    // The reply carries the new name in args[0] and the password in args[1]; they are placed in
    // the login fields so the player can log in with them.
    login.name.text = res.args[0].ToString();
    login.pass.text = res.args[1].ToString();
  }

  public void loginSelectClose()
  {
    loginSelect.CloseUI(GameUIType.NONE);
    login.OpenUI(GameUIType.NONE);
  }



  public string getLoginName()
  {
    return "";
  }

  #region 新登录界面按钮事件
  public void ClickLoginFacebookBtn()
  {
    // Each button in this region sets loginSelect.enLoginType and then fires
    // loginSelect.clickSelectLoginBt, whose subscribers act on the chosen type.
    loginSelect.enLoginType = EnLoginType.FacebookLogin;
    loginSelect.clickSelectLoginBt();
  }

  public void ClickLogoutFacebookBtn()
  {
    loginSelect.enLoginType = EnLoginType.FacebookLogout;
    loginSelect.clickSelectLoginBt();
  }

  public void ClickLoginPlayBtn()
  {
    loginSelect.userNameStr = loginSelect.nameLabel.text;
    loginSelect.userPasswordStr = loginSelect.passLabel.text;
    bool isLogin = false;
    Debug.Log("ClickLoginPlayBtn()");
    // Saved EnLoginType 2 means Facebook and 0 means guest (as ClickLoginGuestBtn stores); any other
    // value, such as the 4 of an email login, leads to email login. GetInt gives 0 when the key is
    // missing, so a fresh install takes the guest path.
    if (PlayerPrefs.GetInt("EnLoginType") == 2)   //登录时设置为2 为facebook登录
    {
      isLogin = true;
      loginSelect.enLoginType = EnLoginType.FackbookAutoLogin;
    }
    else if (PlayerPrefs.GetInt("EnLoginType") == 0)
    {
      isLogin = true;
      loginSelect.enLoginType = EnLoginType.GuestLogin;
    }
    else
    {
      isLogin = true;
      loginSelect.enLoginType = EnLoginType.EmailLogin;
    }
    if (isLogin)
    {
      loginSelect.clickSelectLoginBt();
    }
  }

  public void ClickLoginGuestBtn()
  {
    loginSelect.enLoginType = EnLoginType.GuestLogin;
    // Any saved EnLoginType also makes LoginSelectOpen show the play button in its default case,
    // since it only checks that the key exists.
    PlayerPrefs.SetInt("EnLoginType", 0);
    loginSelect.clickSelectLoginBt();
  }

  // loginSelect界面的注册
  public void ParseRegistBtn()
  {
    // When the name typed on the register panel equals the saved EnLoginEmailName, all three
    // fields are cleared and no event is fired.
    string sameName = PlayerPrefs.GetString("EnLoginEmailName");
    if (sameName == regist.nameLabel.text)
    {
      regist.nameLabel.text = "";
      regist.passLabel.text = "";
      regist.passAgainLabel.text = "";
      return;
    }
    loginSelect.enLoginType = EnLoginType.Regist;
    loginSelect.clickSelectLoginBt();
  }

  // 注册界面的注册
  public void ParseRegistPlayBtn()
  {
    loginSelect.enLoginType = EnLoginType.RegistPlay;
    loginSelect.clickSelectLoginBt();
  }
  #endregion
  #region enLogin

  //支持中英文使用的情况

  public void ShowEnLogin()
  {
    // OpenUI of loginSelect also reloads the saved name and password and resets its buttons; the
    // login panel's first child is hidden while it shows.
    loginSelect.OpenUI(GameUIType.NONE);
    this.login.gameObject.transform.GetChild(0).gameObject.SetActive(false);
  }

  public void CloseEnLogin()
  {

    loginSelect.CloseUI(GameUIType.NONE);
    this.login.gameObject.transform.GetChild(0).gameObject.SetActive(true);
  }
  #endregion
}
