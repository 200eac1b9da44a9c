/*
 * Runs the game's startup sequence from device ID to playable state. AllStartInitNew calls Init to
 * create the data lists and subscribe callbacks, then either warns about a missing device ID or
 * downloads a version file that can lead to a forced or optional app update, SDK init and the
 * server list. CheckConfigInfo later picks the CDN and a per-platform MD5, then downloads the
 * config asset bundle, after which client configs and game modules load one per frame in
 * coroutines or through the initState machine in Update. The shared state is initState,
 * clientDataList and gameList, so Init must run before anything reads those lists.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class InitData : MonoBehaviour
{
    #region mono

    public delegate void ConfigOKCallBack();
    /// <summary>
    /// Declared but never raised in this class; subscribers rely on other code to invoke it.
    /// </summary>
    public event ConfigOKCallBack configOKCallBack;//config下载完毕回调

    public delegate void GameStartCallBack();
    /// <summary>
    /// Raised at the end of InitGameDataOver, after statistics, threads, the tutorial or city load
    /// and the heartbeat have all started.
    /// </summary>
    public event GameStartCallBack gameStartCallBack;

    #endregion

    /// <summary>
    /// Mirrors Application.isPlaying every frame in Update and is reset in OnDestroy.
    /// </summary>
    public bool isPlaying;
    public bool isLocalTest;

    //----login
    public bool firstLogin = true;
    public bool DEBUG = true;

    //-----------md5
    public string nowMD5;//md5
    public bool newConfig;
    private Dictionary<string, string> md5s;
    public Dictionary<string, string> configData;

    //--------configVersion
    public string configMd5Key = "configMd5KeyV111";
    /// <summary>
    /// PlayerPrefs key holding the config version counter that the bundle download coroutines set
    /// or bump.
    /// </summary>
    public string configVetKey = "configVetKeyV111";
    public AccountState accountState = AccountState.DEVICE_ALREADY_BIND;

    public string deviceId = string.Empty;

    private Dictionary<string, VersionUpdateConfigCtrl> versionUpdateConfigDic;

    private string product_prefix = "com.rensadex.pocketsaga";
    public string Product_prefix { get { return product_prefix; } }

    private string localGameVersion = "2.3.4";
    public string LocalGameVersion { get { return localGameVersion; } }

    //-------------------更新
    private string serverGameVersionLow = string.Empty;
    private string serverGameVersionHigh = string.Empty;

    //--------------------------lock
    public int locked;
    public int fiveStarLocked;
    private int modelLocked = 1;
    private int iconLocked = 1;
    private int thirdPayLocked = 1;

    /// <summary>
    /// Looks up the download URL for a platform in the version config. Returns null when the config
    /// has not been downloaded yet or when the platform has no entry, unlike the indexers used
    /// during update checking, which throw.
    /// </summary>
    public string getversionUpdateURL(SDKPlatformType pl)
    {
        if (null == versionUpdateConfigDic)
        {
            return null;
        }
        VersionUpdateConfigCtrl url = null;
        // Keys are the enum names as text, so an entry for the Android value must be keyed by the
        // exact ToString() result.
        if (versionUpdateConfigDic.TryGetValue(pl.ToString(), out url))
        {
            return url.downUrl;
        }
        else
        {
            return null;
        }
    }
    #region 锁(gameLock)
    //lock
    public bool KeyLock
    {
        // KeyLock and VipLock both read the same locked field, so one server value drives both.
        get
        {
            if (locked == 0)
                return false;
            else
                return true;
        }
    }

    public bool VipLock
    {
        get
        {
            if (locked == 0)
                return false;
            else
                return true;
        }
    }

    public bool FiveStarKeyLock
    {
        get
        {
            if (fiveStarLocked == 0)
                return false;
            else
                return true;
        }
    }

    public bool ModelKeyLock
    {
        get
        {
            if (modelLocked == 0)
                return false;
            else
                return true;
        }
    }

    public bool IconKeyLock
    {
        get
        {
            if (iconLocked == 0)
                return false;
            else
                return true;
        }
    }

    public bool ThirdPayKeyLock
    {
        get
        {
            if (thirdPayLocked == 0)
                return false;
            else
                return true;
        }
    }
    #endregion 锁(gameLock)

    public AssetBundle bundle;

    /// <summary>
    /// Number of client configs processed per frame by the InitClient state in Update.
    /// </summary>
    private int InitClientDataCount = 1;

    public int configVersion;

    /// <summary>
    /// Counts configs loaded by either the Update path or IEInitClientData; it is static and never
    /// reset here.
    /// </summary>
    public static int loadBarIndex = 0;

    public bool mbLanunchMainDll = false;
    #region assetbundleOPration

    public UILabel stat;
    #endregion assetbundleOPration

    public List<ClientDataBase> clientDataList;
    public List<GameBase> gameList;

    public int loadIndex;

    /// <summary>
    /// Assigned in Awake, so Instance is null for any script that reads it before this component
    /// wakes; the last InitData to wake replaces earlier ones.
    /// </summary>
    private static InitData instance;
    public static InitData Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Drives the per-frame switch in Update; None means nothing runs there.
    /// </summary>
    public GameInitState initState;

    /// <summary>
    /// While true, Update calls the InitBase.Check DLL method every frame.
    /// </summary>
    public bool CanLaunchMainDllUpdate { get; set; }

    void Awake()
    {
        // Screen.sleepTimeout of -1 is Unity's SleepTimeout.NeverSleep, keeping the screen on for
        // the whole session.
        instance = this;
        Screen.sleepTimeout = -1;//设备亮着
    }

    /// <summary>
    /// Creates the three collections and subscribes to the login, update prompt and asset-bundle
    /// callbacks. Subscriptions use +=, so each extra call adds another subscription and the
    /// handlers would then run more than once.
    /// </summary>
    public void Init()
    {

        configData = new Dictionary<string, string>();
        clientDataList = new List<ClientDataBase>();
        gameList = new List<GameBase>();

        LoginCtrl.loginOKCallback += LoginOverCallback;

        Application.targetFrameRate = 50;

        UpdateGameManager.Ins.updateGameOkCallBack += HandleupdateGameOkCallBack;
        UpdateGameManager.Ins.confirmUpdateOkCallBack += HandleconfirmUpdateOkCallBack;
        UpdateGameManager.Ins.cancelUpdateOkCallBack += HandlecancelUpdateOkCallBack;

        AssetManager.Ins.assetBundleDownLoadFinishCallBack += AssetBundleDownLoadFinishCallBack;
    }

    /// <summary>
    /// Moves the state machine to InitGame, so the next Update runs InitGame and then starts
    /// draining gameList.
    /// </summary>
    private void LoginOverCallback()
    {
        initState = GameInitState.InitGame;
    }

    //--------添加 初始化config
    private void InitClient()
    {
        ClientBattleData.Instance.Init();
        ClientCardData.Instance.Init();
        ClientMonsterData.Instance.Init();
        ClientSkillData.Instance.Init();
        ClientCardExp.Instance.Init();
        ClientPromptData.Instance.Init();
        ClientEquipment.Instance.Init();
        ClientLuckData.Instance.Init();
        ClientBaseConfig.Instance.Init();
        ClientDialogData.Instance.Init();
        ClientDramaData.Instance.Init();
        ClientQuestData.Instance.Init();
        ClientDropData.Instance.Init();
        ClientStoneData.Instance.Init();
        ClientItemData.Instance.Init();
        ClientSign.Instance.Init();
        ClientLevelUpData.Instance.Init();
        ClientRankScore.Instance.Init();
        ClientLanguageData.Instance.Init();
        ClientCopter.Instance.Init();
        ClientAlmanacData.Instance.Init();
        ClientLevelData.Instance.Init();
        ClientMallData.Instance.Init();
        ClientStrengthData.Instance.Init();
        ClientVipData.Instance.Init();
        ClientSkillEffectData.Instance.Init();
        ClientTrpData.Instance.Init();
        ClientEducate.Instance.Init();
        ClientExploreCritData.Instance.Init();
        ClientLuckyCat.Instance.Init();
        ClientRoleNameData.Instance.Init();
        ClientInfectData.Instance.Init();
        ClientPotentialData.Instance.Init();
        ClientEmailData.Instance.Init();
        ClientRestraint.Instance.Init();
        ClientMedalData.Instance.Init();
        ClientEvolution.Instance.Init();
        ClientCardAdvanceData.Instance.Init();
        ClientMysteryShop.Instance.Init();
        ClientSkillReset.Instance.Init();
        ClientSkillSectionData.Ins.Init();
        ClientPetCaptrue.Instance.Init();
        ClientDailySign.Instance.Init();
        ClientOpBuy.Instance.Init();
        ClientTimeRefData.Instance.Init();
        ClientSystemBoardData.Instance.Init();
        ClientSkillLimit.Instance.Init();
        ClientGuildData.Instance.Init();

        ClientUnionBlessData.Instance.Init();
        ClientUnionDonateData.Instance.Init();
        ClientUnionShopData.Instance.Init();

        ClientUnionBossData.Instance.Init();
        ClientMegaData.Instance.Init();
        ClientCrystal.Instance.Init();
        ClientPetInherit.Instance.Init();
        ClientPracticeData.Instance.Init();
    }

    /// <summary>
    /// Processes the front entry of clientDataList and removes it, so each call consumes one
    /// config. An empty list ends the InitClient phase by setting initState to None.
    /// </summary>
    private void InitClientData()
    {
        if (clientDataList.Count == 0)
        {
            initState = GameInitState.None;
            return;
        }

        ClientDataBase client = clientDataList[0];
        client.LoadConfig();
        clientDataList.RemoveAt(0);
    }

    /// <summary>
    /// Hides the player info panel's parent while game data loads (IEInitGameData shows it again),
    /// clears gameList, then initializes each game module singleton before telling the DLL that
    /// game init has begun.
    /// </summary>
    private void InitGame()
    {
        if (GameUI_Ctrl_PlayerInfo.Ins != null)
        {
            GameUI_Ctrl_PlayerInfo.Ins.gameObject.transform.parent.gameObject.SetActive(false);
        }


        Instance.gameList.Clear();

        GamePlayer.Instance.Init();
        GameCards.Instance.Init();
        GameStone.Instance.Init();
        GameEquipment.Instance.Init();
        GameSkill.Instance.Init();
        GameItemData.Instance.Init();
        GameTeam.Instance.Init();
        GameRank.Instance.Init();
        GameBattles.Instance.Init();
        GameQuestData.Instance.Init();
        GameLevelUp.Instance.Init();
        GameGacha.Instance.Init();
        GameSign.Instance.Init();
        GameMall.Instance.Init();
        GameEducate.Instance.Init();
        GameEat.Instance.Init();
        GameFriends.Instance.Init();
        GameEight.Instance.Init();
        GameLuckyCat.Instance.Init();
        GameInfect.Instance.Init();
        GameActivities.Instance.Init();
        GameEmail.Instance.Init();
        GameCopter.Instance.Init();
        GameAlmanac.Instance.Init();
        GameVIP.Ins.Init();
        GameMedal.Instance.Init();
        GameGuild.Instance.Init();
        GameBestGift.Instance.Init();
        GameRefTime.Ins.Init();
        GameCrystal.Instance.Init();
        MonoManager.Ins.InvokeDllMethod("InitCltData", "begininitgame", true);
    }

    //-------游戏数据
    private void InitGameData()
    {
        Debug.Log(gameList.Count);
        if (gameList.Count == 0)
        {
            firstLogin = false;

            if (!GameHeart.ins.beginHeart)
                GameHeart.ins.Heart();

            GameCardLocalNotification.Ins.isLogIn = true;

            // Guard for the second call in the same frame: once the first call has finished and
            // set None, the second call returns here, so the thread and scene start only once.
            if (initState == GameInitState.None)
                return;

            initState = GameInitState.None;

            GameThread.Instance.CreateAConstantThread();

            MainThread.Init();


            if (GameUI_Ctrl_PlayerInfo.Ins != null)
            {
                // New players go into the scripted battle when their guidance ID is T1001 or quest
                // Rw10000 is still active; everyone else goes to the city. The same rule appears
                // in TaskStartAndInit.
                if (PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName).Equals("T1001")
                    || ServerQuest.Instance.current_quest.ContainsKey("Rw10000"))
                {
                    GameBattles.Instance.gameEnterBattleCallBack += HandlegameEnterBattleCallBack;
                    GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1");
                }
                else
                {
                    PELTERIA_SceneManager.Ins.BeginLoadResetCity();
                }
            }

            return;
        }

        GameBase game = gameList[0];
        game.InitGameData();
        gameList.RemoveAt(0);
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself first, so later battle entries do not reload the
    /// guide scene, then loads the Guide fight scene.
    /// </summary>
    private void HandlegameEnterBattleCallBack(string fieldId, int battleType)
    {
        GameBattles.Instance.gameEnterBattleCallBack -= HandlegameEnterBattleCallBack;
        PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Guide, FightType.None);
    }

    #region 获取guid
    /// <summary>
    /// Requests a device ID on iOS and Android only; other platforms leave deviceId unchanged. The
    /// result arrives asynchronously in one of the callbacks below.
    /// </summary>
    public void GetGUIDNew()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                GameUI_CallBack.Instance.getIosGuidCallBack += GetIOSGUIDCallBack;
                SDKManager.ins.GetIOSGUID();
                break;
            case RuntimePlatform.Android:
                GUIDGenerator.Ins.GenerateGUID();
                GUIDGenerator.Ins.getGUIDOKCallBack += GetGUIDCallBack;
                break;
        }
    }

    /// <summary>
    /// Stores the iOS ID and unsubscribes, so only the first reply is kept.
    /// </summary>
    private void GetIOSGUIDCallBack(string guid)
    {
        deviceId = guid;

        GameUI_CallBack.Instance.getIosGuidCallBack -= GetIOSGUIDCallBack;
    }

    /// <summary>
    /// Also called directly by CheckDeviceState on desktop with the current deviceId. Removing a
    /// handler that was never added is a no-op, so that path is harmless.
    /// </summary>
    private void GetGUIDCallBack(string id)
    {
        GUIDGenerator.Ins.getGUIDOKCallBack -= GetGUIDCallBack;
        deviceId = id;
        Debug.Log("GetGUIDCallBack  " + deviceId);
    }
    #endregion
    /// <summary>
    /// get --CheckUpdate--初始化验证
    /// </summary>
    public void AllStartInitNew()
    {
        //初始化
        Init();
        //如果还是获取不到GUID  有问题了 提示下
        if (Instance.deviceId.Equals(string.Empty))
        {
            // With no device ID, startup stops here at a confirm dialog and CheckUpdate is never
            // reached.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10115));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        }
        else
        {
            //检查更新
            CheckUpdate();
        }
    }

    private void CheckUpdate()
    {
        GetVersionUpdateConfig();
    }

    //----打开游戏以后协议分发工程开始
    private void GetVersionUpdateConfig()
    {
        // Started by method name, so renaming DownLoadVersionUpdateConfig breaks this call without
        // a compile error.
        StartCoroutine("DownLoadVersionUpdateConfig");
    }

    IEnumerator DownLoadVersionUpdateConfig()
    {
        string BundleURL = null;
        BundleURL = NetBase.FirstUrl.EndsWith("/") ?
            NetBase.FirstUrl + "webservice/gameVersionConfig.txt" : NetBase.FirstUrl + "/webservice/gameVersionConfig.txt";

        using (WWW test = new WWW(BundleURL))
        {
            yield return test;
            if (test.error != null)
            {
                Debug.Log(test.error);
                // A failed download skips the update check and continues startup as if no update
                // were needed.
                StartInitGame();
            }
            else
            {
                UTF8Encoding utf8 = new UTF8Encoding();
                string config = utf8.GetString(test.bytes);
                Debug.Log(config);
                // Expects a JSON object keyed by platform name whose values hold version strings,
                // a message and a download URL.
                versionUpdateConfigDic = JsonUtil.DeserializeObject<Dictionary<string, VersionUpdateConfigCtrl>>(config);
                DownloadVersionUpdateConfigOver();
            }
            // These trailing waits only delay the end of the coroutine; the real work has already
            // been handed off.
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
    }

    private void DownloadVersionUpdateConfigOver()
    {
        // Works out the update state, then routes: a forced or optional update goes through
        // UpdateGameManager with the platform's message; otherwise startup continues.
        GameUpdateState updateState = CheckUpdateStateNew();
        Debug.Log(updateState);
        // Throws KeyNotFoundException if the current platform has no entry in the downloaded
        // config.
        VersionUpdateConfigCtrl tempV = versionUpdateConfigDic[SDKManager.ins.platformType.ToString()];
        if (updateState == GameUpdateState.REQUIREUPDATE)//强制更新
        {
            UpdateGameManager.Ins.RequireUpdate(tempV.showMsg);
        }
        else if (updateState == GameUpdateState.CANORNOTUPDATE)//提示更新
        {
            UpdateGameManager.Ins.CanOrNotUpdate(tempV.showMsg);
        }
        else//直接登录
        {
            StartInitGame();
        }
    }

    /// <summary>
    /// Splits the local, minimum and newest versions on dots and pads each to six integer parts.
    /// int.Parse throws on a non-numeric part, and parts beyond the sixth are ignored.
    /// </summary>
    private GameUpdateState CheckUpdateStateNew()
    {
        VersionUpdateConfigCtrl tempV = versionUpdateConfigDic[SDKManager.ins.platformType.ToString()];
        Debug.Log(tempV.lowVersion);
        Debug.Log(tempV.newVersion);
        string[] localArgs = localGameVersion.Split('.');
        string[] lowArgs = tempV.lowVersion.Split('.');
        string[] newArgs = tempV.newVersion.Split('.');
        List<int> localNums = new List<int>();
        List<int> lowNums = new List<int>();
        List<int> newNums = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            if (i < localArgs.Length)
                localNums.Add(int.Parse(localArgs[i]));
            else
                localNums.Add(0);

            if (i < lowArgs.Length)
                lowNums.Add(int.Parse(lowArgs[i]));
            else
                lowNums.Add(0);

            if (i < newArgs.Length)
                newNums.Add(int.Parse(newArgs[i]));
            else
                newNums.Add(0);
        }

        int localValue = 0;
        int lowValue = 0;
        int newValue = 0;
        for (int i = 0; i < 6; i++)
        {
            localValue += (int)(Mathf.Pow(10f, 5 - i) * localNums[i]);
            lowValue += (int)(Mathf.Pow(10f, 5 - i) * lowNums[i]);
            newValue += (int)(Mathf.Pow(10f, 5 - i) * newNums[i]);
        }

        // Example with local 2.3.4 and newest 2.4.0: the parts differ first at index 1 (4 > 3), so
        // an update exists. Minimum 2.3.0 compares 0 < 4 at index 2, giving CANORNOTUPDATE;
        // minimum 2.3.5 gives REQUIREUPDATE. Newest 2.3.4 gives NOUPDATE.
        if (CompareVersion(newNums, localNums) > 0)
        {
            if (CompareVersion(lowNums, localNums) > 0)
                return GameUpdateState.REQUIREUPDATE;
            return GameUpdateState.CANORNOTUPDATE;
        }
        return GameUpdateState.NOUPDATE;
    }

    /// <summary>
    /// Returns the sign of the first differing part, or 0 when every shared position matches.
    /// Because both lists are padded to six parts, 2.3 and 2.3.0 compare equal.
    /// </summary>
    private int CompareVersion(List<int> a, List<int> b)
    {
        for (int i = 0; i < a.Count && i < b.Count; i++)
        {
            if (a[i] != b[i])
                return a[i].CompareTo(b[i]);
        }
        return 0;
    }

    /// <summary>
    /// All three update handlers drop all three subscriptions, so only the first answer from the
    /// update UI takes effect; update and confirm open the download URL, while cancel continues
    /// startup.
    /// </summary>
    private void HandleupdateGameOkCallBack()
    {
        UpdateGameManager.Ins.gameObject.SetActive(false);
        UpdateGameManager.Ins.updateGameOkCallBack -= HandleupdateGameOkCallBack;
        UpdateGameManager.Ins.confirmUpdateOkCallBack -= HandleconfirmUpdateOkCallBack;
        UpdateGameManager.Ins.cancelUpdateOkCallBack -= HandlecancelUpdateOkCallBack;
        LoadAPK();
    }

    private void HandlecancelUpdateOkCallBack()
    {
        UpdateGameManager.Ins.gameObject.SetActive(false);
        UpdateGameManager.Ins.updateGameOkCallBack -= HandleupdateGameOkCallBack;
        UpdateGameManager.Ins.confirmUpdateOkCallBack -= HandleconfirmUpdateOkCallBack;
        UpdateGameManager.Ins.cancelUpdateOkCallBack -= HandlecancelUpdateOkCallBack;
        StartInitGame();
    }

    private void HandleconfirmUpdateOkCallBack()
    {
        UpdateGameManager.Ins.gameObject.SetActive(false);
        UpdateGameManager.Ins.updateGameOkCallBack -= HandleupdateGameOkCallBack;
        UpdateGameManager.Ins.confirmUpdateOkCallBack -= HandleconfirmUpdateOkCallBack;
        UpdateGameManager.Ins.cancelUpdateOkCallBack -= HandlecancelUpdateOkCallBack;
        LoadAPK();
    }

    /// <summary>
    /// Opens the platform's download URL with Application.OpenURL, which hands it to the system;
    /// startup does not continue from here.
    /// </summary>
    private void LoadAPK()
    {
        VersionUpdateConfigCtrl tempV = versionUpdateConfigDic[SDKManager.ins.platformType.ToString()];
        LoadNewAPK(tempV.downUrl);
    }

    private void LoadNewAPK(string downloadAppAddress)
    {
        Application.OpenURL(downloadAppAddress);
    }

    #region GetServerList
    /// <summary>
    /// get --GetServerList--获取服务器版本判断更新
    /// </summary>
    public void GetServerList()
    {
        // The server list reply comes back through GetServerListHandler.
        ServerHelper.Instance.GetServerList(new ResponseHandler(GetServerListHandler));
    }

    /// <summary>
    /// 获取更新
    /// </summary>
    /// <param name="res">Res.</param>
    void GetServerListHandler(Response res)
    {
        // Both downloads run as coroutines alongside the rest of this handler, so the lock values
        // and IDs may not be set yet when the Title scene loads.
        StartCoroutine("DownLoadServerLock");//锁的控制-of服务器ios/Android
        StartCoroutine("DownLoadServerTalkingData");//talkDataID
        // NetBase.serverList must be set before InitServerData, which works from it.
        NetBase.serverList = JsonUtil.DeserializeObject<List<ServerList>>(res.value);


        NetBase.InitServerData();//选服
        Application.LoadLevel("Title");
    }
    #endregion

    private void StartInitGame()
    {
        // Mobile platforms initialize the SDK first and reach GetServerList from its callback;
        // every other platform goes straight to the server list.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                InitSDK();
                break;
            case RuntimePlatform.IPhonePlayer:
                InitSDK();
                break;
            default:
                GetServerList();
                break;
        }
    }

    #region 初始化SDK
    private void InitSDK()
    {
        SDKManager.ins.sdkGameInitCallBack += SDKGameInitCallBack;
        SDKManager.ins.Init();
    }

    /// <summary>
    /// Unsubscribes after requesting the server list, so a repeated SDK init signal does not fetch
    /// it again.
    /// </summary>
    public void SDKGameInitCallBack()
    {
        Debug.Log("SDKGameInitCallBack");
        GetServerList();
        SDKManager.ins.sdkGameInitCallBack -= SDKGameInitCallBack;
    }
    #endregion

    #region InitGameData
    /// <summary>
    /// Coroutine-based alternative to the Update state machine: InitGame fills the modules,
    /// IEInitGameData initializes them one per frame, and the login bar shows progress.
    /// </summary>
    public void StartInitGameData()
    {
        InitGame();

        StartCoroutine(IEInitGameData());
        GameUI_Ctrl_LoginBar.ins.gameObject.SetActive(true);
        GameUI_Ctrl_LoginBar.ins.SetBarState(BarType.InitGameData);
    }

    /// <summary>
    /// Walks gameList by index without removing entries, one module per frame. With 28 modules the
    /// bar goes 1/28 … 28/28.
    /// </summary>
    IEnumerator IEInitGameData()
    {
        for (int i = 0; i < gameList.Count; i++)
        {
            GameBase game = gameList[i];
            game.InitGameData();
            GameUI_Ctrl_LoginBar.ins.SetBarValue(BarType.InitGameData, i + 1, gameList.Count);
            yield return 0;
        }
        MonoManager.Ins.InvokeDllMethod("InitCltData", "beginloadgame", true);
        InitGameDataOver();
        GameUI_Ctrl_LoginBar.ins.gameObject.SetActive(false);
        if (GameUI_Ctrl_PlayerInfo.Ins != null)
        {
            // Re-shows the player info panel that InitGame hid.
            GameUI_Ctrl_PlayerInfo.Ins.gameObject.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs the post-load steps in a fixed order (statistics, threads, tutorial or city, heartbeat)
    /// before notifying gameStartCallBack listeners.
    /// </summary>
    private void InitGameDataOver()
    {
        

        firstLogin = false;
        SubMitData();

        ThreadStartAndInit();

        TaskStartAndInit();

        HeartAndNotificationStartAndInit();

        if (gameStartCallBack != null)
        {
            gameStartCallBack();
        }
    }

    private void SubMitData()
    {
        // A registering user reports register, role creation and login; a returning user reports
        // login only; other states report neither. The Upgarde report is sent in every case.
        switch (SDKManager.ins.userState)
        {
            case UserState.Register://新建账户，游戏角色
                StatisticsManager.Ins.Register();
                StatisticsManager.Ins.CreateRole();
                StatisticsManager.Ins.Login();
                break;
            case UserState.Login://新账户、老角色
                StatisticsManager.Ins.Login();
                break;

        }
        StatisticsManager.Ins.Upgarde();
    }

    /// <summary>
    /// 开启游戏线程，资源线程
    /// </summary>
    private void ThreadStartAndInit()
    {
        GameThread.Instance.CreateAConstantThread();

        MainThread.Init();
    }

    /// <summary>
    /// 开启任务引导
    /// </summary>
    private void TaskStartAndInit()
    {
        // Runs nothing when the player info UI does not exist.
        if (GameUI_Ctrl_PlayerInfo.Ins != null)
        {
            if (PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName).Equals("T1001")
                || ServerQuest.Instance.current_quest.ContainsKey("Rw10000"))
            {
                GameBattles.Instance.gameEnterBattleCallBack += HandlegameEnterBattleCallBack;
                GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1");
            }
            else
            {
                PELTERIA_SceneManager.Ins.BeginLoadResetCity();
            }
        }
    }

    /// <summary>
    /// 开启心跳，本地推送
    /// </summary>
    private void HeartAndNotificationStartAndInit()
    {
        // Starts the heartbeat only if it is not already running, so repeated logins do not start
        // a second one.
        if (!GameHeart.ins.beginHeart)
            GameHeart.ins.Heart();

        GameCardLocalNotification.Ins.isLogIn = true;
    }

    #endregion

    void Update()
    {
        // Each phase is spread over frames: InitClient consumes InitClientDataCount configs per
        // frame, InitGame runs once and moves on, and InitGameData consumes two modules per frame
        // until the list is empty.
        switch (initState)//单线程中间过程只是由主线程来操作
        {
            case GameInitState.InitClient://加载config

                for (int i = 0; i < InitClientDataCount; i++)
                {
                    InitClientData();
                    loadBarIndex++;
                }

                break;
            case GameInitState.InitGame:
                InitGame();
                initState = GameInitState.InitGameData;
                break;
            case GameInitState.InitGameData:
                for (int i = 0; i < 2; i++)
                    InitGameData();

                break;
        }

        if (Application.isPlaying)
            isPlaying = true;
        else
            isPlaying = false;

        if (CanLaunchMainDllUpdate)
        {
            MonoManager.Ins.InvokeDllMethod("InitBase", "Check", false);
        }


        // While the flag is set, both DLL calls run every frame; the current activity time is
        // passed as a string parameter.
        if (mbLanunchMainDll)
        {
            MonoManager.Ins.InvokeDllMethod("InitCltData", "checkUpdate", true);
            MonoManager.Ins.InvokeDllMethod("GameNewActivity", "InitNewNowTime", true, new ParamData(typeof(string), GameActivities.Instance.nowTime.ToString()));
        }
    }

    #region set GetSessionId
    /// <summary>
    /// The reply content is ignored; any response triggers the title screen's login.
    /// </summary>
    public void GetSessionId()
    {
        ServerHelper.Instance.GetSessionId(new ResponseHandler(GetSessionIdHandler));
    }

    /// <summary>
    /// 登录游戏
    /// </summary>
    /// <param name="res">Res.</param>
    void GetSessionIdHandler(Response res)
    {
        GameUI_Title.Ins.GameLogin();
    }
    #endregion

    #region set 锁的控制-of服务器ios/Android
    /// <summary>
    /// The reply supplies the CDN address and per-platform MD5s; the handler then chooses which
    /// config bundle coroutine to run.
    /// </summary>
    public void CheckConfigInfo()
    {
        ServerHelper.Instance.CheckConfigInfo(new ResponseHandler(CheckConfigInfoHandler));
    }

    void CheckConfigInfoHandler(Response res)
    {
        // Removes every ".assetbundle" occurrence from the raw reply before JSON parsing, so names
        // in the values arrive without that suffix.
        string resVal = res.value.Replace(".assetbundle", string.Empty);
        Dictionary<string, string> serverMessage = JsonUtil.DeserializeObject<Dictionary<string, string>>(resVal);

        // The CDN address must be set before any bundle coroutine starts, because those coroutines
        // build their URLs from NetBase.CDNUrl.
        SetCDNServer(serverMessage["cdnServer"]);

        // The Windows editor reads the Android entry and the macOS editor the generic one; on
        // platforms not listed here nowMD5 keeps its previous value. A missing key throws
        // KeyNotFoundException.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                nowMD5 = serverMessage["GameDatas_AND"];
                break;
            case RuntimePlatform.WindowsPlayer:
                nowMD5 = serverMessage["GameDatas"];
                break;
            case RuntimePlatform.IPhonePlayer:
                nowMD5 = serverMessage["GameDatas_IOS"];
                break;
            case RuntimePlatform.WindowsEditor:
                nowMD5 = serverMessage["GameDatas_AND"];
                break;
            case RuntimePlatform.OSXEditor:
                nowMD5 = serverMessage["GameDatas"];
                break;
        }
        if (GameUI_Title.Ins != null)
            GameUI_Title.Ins.gameObject.SetActive(false);
        GameUI_NetingEx.Ins.AppearNetingUI();

        // No stored MD5 means a first run (FirstNewGameConfig); a matching MD5 keeps the version
        // counter; a different MD5 bumps it. All three download the bundle and set newConfig.
        if (PlayerPrefs.HasKey(configMd5Key))
        {
            if (nowMD5.Equals(PlayerPrefs.GetString(configMd5Key)))
            {
                newConfig = true;
                StartCoroutine("DownloadGameConfigData");
            }
            else
            {
                newConfig = true;
                StartCoroutine("DownLoadNewGameConfigData");
            }
        }
        else
        {
            newConfig = true;
            StartCoroutine("FirstNewGameConfig");
        }
    }
    #endregion

    //--------服务器锁的问题
    IEnumerator DownLoadServerLock()
    {
        string BundleURL = NetBase.FirstUrl + "/webservice/gameLockAndroid.txt";
        Debug.Log(BundleURL);
        using (WWW test = new WWW(BundleURL))
        {

            yield return test;
            if (test.error != null)
            {
                Debug.Log(test.error);
            }
            else
            {
                UTF8Encoding utf8 = new UTF8Encoding();
                string lockVal = utf8.GetString(test.bytes);
                string[] args = lockVal.Split('_');

                for (int i = 0; i < args.Length; ++i)
                {
                    switch (i)
                    {
                        case 0://充值
                            locked = int.Parse(args[i]);
                            break;
                        case 1://SD模型
                            modelLocked = int.Parse(args[i]);
                            break;
                        case 2://SD头像
                            iconLocked = int.Parse(args[i]);
                            break;
                        case 3://五星卡
                            fiveStarLocked = int.Parse(args[i]);
                            break;
                        case 4://第三方
                            thirdPayLocked = int.Parse(args[i]);
                            break;
                        default:
                            break;
                    }
                }

                // The two IO flags are the inverse of the model and icon locks, so they are set
                // only when the matching lock value is 0.
                HxSingleton<HxIO>.Ins.IsEmergency = !ModelKeyLock;
                HxSingleton<HxIO>.Ins.IsSBDragon = !IconKeyLock;
            }
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
    }

    IEnumerator DownLoadServerTalkingData()
    {
        string BundleURL = NetBase.FirstUrl + "/webservice/talkingDataAndroid.txt";
        using (WWW test = new WWW(BundleURL))
        {
            yield return test;
            if (test.error != null)
            {
                Debug.Log(test.error);
            }
            else
            {
                UTF8Encoding utf8 = new UTF8Encoding();
                string talkingDataVal = utf8.GetString(test.bytes);

                // Position 0 sets the SDK's analytics app ID and position 1 the channel ID; any
                // further parts are ignored.
                string[] args = talkingDataVal.Split('_');
                for (int i = 0; i < args.Length; i++)
                {
                    switch (i)
                    {
                        case 0: SDKManager.ins.talkingDataAppId = args[i]; break;
                        case 1: SDKManager.ins.channelID = args[i]; break;
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
    }

    /*
     * first
     */
    IEnumerator DownloadGameConfigData()
    {
        string BundleURL = string.Empty;
        // Platform-to-bundle mapping shared by the three download coroutines. On OSXPlayer and
        // unlisted platforms the URL stays empty.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.WindowsPlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas.assetbundle";
                break;
            case RuntimePlatform.IPhonePlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.WindowsEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.OSXEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.OSXPlayer:
                break;
        }

        //新版本对第一次进行的判断
        if (PlayerPrefs.HasKey(configVetKey))
        {
            //超大版本的更新
            configVersion = PlayerPrefs.GetInt(configVetKey);
        }
        else
        {
            PlayerPrefs.SetInt(configVetKey, 1);
            configVersion = 1;
        }

        using (WWW test = new WWW(BundleURL))
        {
            yield return test;
            if (test.error != null)
            {
                // On failure the coroutine stops after restoring the title screen; CheckMD5Over is
                // not called.
                ConfigDownloadFailed(test.error);
                yield break;
            }
            {
                AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(test.bytes);
                // Polls the async bundle creation once per frame until it finishes, then keeps the
                // bundle in the bundle field.
                while (!req.isDone)
                {
                    yield return 0;
                }
                bundle = req.assetBundle;
              
                CheckMD5Over();
            }
        }

    }

    /// <summary>
    /// Used when the MD5 has changed. It increments the stored version, so a stored 3 becomes 4 and
    /// is written back before the download starts.
    /// </summary>
    IEnumerator DownLoadNewGameConfigData()
    {
        string BundleURL = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.WindowsPlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas.assetbundle";
                break;
            case RuntimePlatform.IPhonePlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.WindowsEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.OSXEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.OSXPlayer:
                break;
        }

        //新版本对第一次进行的判断
        if (PlayerPrefs.HasKey(configVetKey))
        {
            //超大版本的更新
            configVersion = PlayerPrefs.GetInt(configVetKey);
            configVersion++;
            PlayerPrefs.SetInt(configVetKey, configVersion);
        }
        else
        {
            PlayerPrefs.SetInt(configVetKey, 1);
            configVersion = 1;
        }

        using (WWW test = new WWW(BundleURL))
        {
            yield return test;
            if (test.error != null)
            {
                ConfigDownloadFailed(test.error);
                yield break;
            }
            {
                AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(test.bytes);
                while (!req.isDone)
                {
                    yield return 0;
                }
                bundle = req.assetBundle;

                CheckMD5Over();
            }
        }
    }

    /// <summary>
    /// Used on the first run with no stored MD5: it writes version 1 to PlayerPrefs, then downloads
    /// the bundle like the other two.
    /// </summary>
    IEnumerator FirstNewGameConfig()
    {
        string BundleURL = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.WindowsPlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas.assetbundle";
                break;
            case RuntimePlatform.IPhonePlayer:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.WindowsEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_AND.assetbundle";
                break;
            case RuntimePlatform.OSXEditor:
                BundleURL = NetBase.CDNUrl + "/GameDatas_IOS.assetbundle";
                break;
            case RuntimePlatform.OSXPlayer:
                break;
        }


        PlayerPrefs.SetInt(configVetKey, 1);

        using (WWW test = new WWW(BundleURL))
        {
            yield return test;
            if (test.error != null)
            {
                ConfigDownloadFailed(test.error);
                yield break;
            }
            {
                AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(test.bytes);
                while (!req.isDone)
                {
                    yield return 0;
                }
                bundle = req.assetBundle;

                CheckMD5Over();
            }
        }
    }

    IEnumerator LoadBundle(byte[] decryptedData)
    {
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);
        yield return acr;
        AssetBundle bundle = acr.assetBundle;
    }

    /// <summary>
    /// Sets the base address used by all bundle URLs; CheckConfigInfoHandler calls it before
    /// choosing a download.
    /// </summary>
    private void SetCDNServer(string address)
    {
        NetBase.CDNUrl = address;
    }

    private void SetChatServer(string address)
    {
        NetBase.ChatUrl = address;
    }

    #region lock
    /// <summary>
    /// 是否显示充值
    /// </summary>
    public void CheckLock()
    {
    }
    #endregion lock

    /// <summary>
    /// Called after a successful bundle load; it hides the network indicator and continues straight
    /// into client config initialization.
    /// </summary>
    void CheckMD5Over()
    {
        GameUI_NetingEx.Ins.HideNetingUI();
        AssetBundleDownLoadFinishCallBack();
    }

    /// <summary>
    /// Brings back the title screen so the user can try again.
    /// </summary>
    private void ConfigDownloadFailed(string error)
    {
        Debug.Log(error);
        GameUI_NetingEx.Ins.HideNetingUI();
        if (GameUI_Title.Ins != null)
            GameUI_Title.Ins.gameObject.SetActive(true);
    }

    #region AssetBundle下载
    /// <summary>
    /// 下载配置资源（也就是assetbundle）完毕的回调
    /// </summary>
    public void AssetBundleDownLoadFinishCallBack()
    {
        LoadingAnimationEx.Ins.HideUI();
        StartInitClientData();
    }

    /// <summary>
    /// Runs InitClient, tells the DLL that client init has begun, shows the login bar in
    /// client-data mode and hides the title's login and main panels before the config loading
    /// coroutine starts.
    /// </summary>
    void StartInitClientData()
    {
        InitClient();

        MonoManager.Ins.InvokeDllMethod("InitCltData", "begininitclt", true);

        if (GameUI_Ctrl_LoginBar.ins == null)
        {
            Debug.Log("it is null");
        }
        GameUI_Ctrl_LoginBar.ins.gameObject.SetActive(true);

        GameUI_Ctrl_LoginBar.ins.SetBarState(BarType.InitClientData);
        if (GameUI_Title.Ins != null)
        {
            GameUI_Title.Ins.login.gameObject.SetActive(false);
            GameUI_Title.Ins.main.gameObject.SetActive(false);
        }
        StartCoroutine(IEInitClientData());
    }

    /// <summary>
    /// Loads every client config one per frame without removing entries, then saves PlayerPrefs so
    /// the config version written earlier is persisted, and hands over to LoginCtrl to fetch player
    /// data or ask for a nickname.
    /// </summary>
    IEnumerator IEInitClientData()
    {
        for (int i = 0; i < clientDataList.Count; i++)
        {
            ClientDataBase client = clientDataList[i];
            client.LoadConfig();
            loadBarIndex++;
            GameUI_Ctrl_LoginBar.ins.SetBarValue(BarType.InitClientData, i + 1, clientDataList.Count);
            yield return 0;
        }

        PlayerPrefs.Save();

        LoginCtrl.GetPlayerDataOrSetNickName();

        GameUI_Ctrl_LoginBar.ins.gameObject.SetActive(false);
        MonoManager.Ins.InvokeDllMethod("InitCltData", "beginloadclt", true);
    }

    /// <summary>
    /// 获取设备独立ID
    /// </summary>
    private void CheckDeviceState()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                GUIDGenerator.Ins.GenerateGUID();
                GUIDGenerator.Ins.getGUIDOKCallBack += GetGUIDCallBack;
                break;
            case RuntimePlatform.WindowsPlayer:
                GetGUIDCallBack(deviceId);
                break;
            case RuntimePlatform.OSXEditor:
                GetGUIDCallBack(deviceId);
                break;
            case RuntimePlatform.WindowsEditor:
                GetGUIDCallBack(deviceId);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Clears isPlaying so readers see false once this component is gone.
    /// </summary>
    private void OnDestroy()
    {
        isPlaying = false;
    }
}
