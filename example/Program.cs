// The start: plays the engine's part (the scenes' objects, the frames) and the player's taps, against the game server stand-in.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	const string Email = "player@example.com";
	const string Password = "secret123";
	const int FrameLimit = 30000;
	const string CreatRolePath = "GameUIPrefab/CreatRole";

	static bool wrongPassword;
	static GameUI_Ctrl_Story story;
	static bool logoShown, loginTapped, accountEntered, roleNamed, prologueSkipped, loggedIn, configLoaded, playerRead;
	static BeginAnimationCon prologue;

	public static int Main(string[] args)
	{
		int at = Array.IndexOf(args, "--password");
		wrongPassword = at >= 0 && at + 1 < args.Length && args[at + 1] == "wrong";

		GameServer server = GameServer.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		Step("game server stand-in on " + server.Url);

		// a fresh device: its own data folder, Android as the game is built for
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.SceneLoaded += SceneLoaded;
		AddPrefabs();
		if (wrongPassword)
		{
			// the account the player registered earlier, kept by the sign-in service
			new Parse.ParseUser { Username = Email, Password = Password, Email = Email }.SignUpAsync().Wait();
			Parse.ParseUser.LogOut();
			Step("the sign-in service has the account " + Email + " from an earlier registration");
		}

		CreateStartScene();
		bool reached = Run();
		server.Stop();
		Directory.Delete(EngineHost.DataPath, true);
		// the game's own threads (GameThread) keep running until the process ends
		Environment.Exit(reached ? 0 : 1);
		return 0;
	}

	static void Step(string text)
	{
		Console.WriteLine("[start] " + text);
	}

	static bool Run()
	{
		DateTime end = DateTime.Now.AddSeconds(120);
		for (int frame = 1; frame <= FrameLimit && DateTime.Now < end; frame++)
		{
			EngineHost.RunFrames(1);
			Play();
			if (MainThread.start)
			{
				Step("MainThread.Init has run (frame " + frame + "): player " + GamePlayer.Instance.data.playerName + ", level " + GamePlayer.Instance.data.playerLevel + ", stamina max " + MainThread.maxSt);
				return true;
			}
			GameUI_Confirm dialog = GameUI_Confirm.Ins;
			if (wrongPassword && loginTapped && dialog != null && dialog.info.text == "Login was failed.")
			{
				Step("the game refused the login and shows: " + dialog.info.text + " (" + dialog.name + ")");
				return true;
			}
			Thread.Sleep(1);
		}
		Step("frame limit reached before MainThread.Init");
		return false;
	}

	/// <summary>
	/// What the engine's animations and the player do, each once, when the screen asks for it.
	/// </summary>
	static void Play()
	{
		if (!logoShown && story != null && Time.time >= story.logoAppearTime)
		{
			// the logo animation's event
			logoShown = true;
			Step("logo animation: LogoAppear");
			story.SendMessage("LogoAppear");
		}
		GameUI_Title title = GameUI_Title.Ins;
		if (!loginTapped && title != null && NetBase.BaseUrl.Length > 0)
		{
			loginTapped = true;
			Step("player taps Log in on the title screen");
			title.ClickLoginBt();
		}
		if (!accountEntered && title != null && title.loginSelect.transform.GetChild(0).gameObject.activeSelf)
		{
			accountEntered = true;
			if (wrongPassword)
			{
				Step("player signs in by e-mail " + Email + " with a wrong password");
				title.loginSelect.nameLabel.text = Email;
				title.loginSelect.passLabel.text = "wrong-" + Password;
				// the e-mail login that Play picks for a player who signed in by e-mail before
				title.loginSelect.enLoginType = EnLoginType.EmailLogin;
				title.loginSelect.clickSelectLoginBt();
			}
			else
			{
				Step("player registers " + Email + " on the register screen");
				title.loginSelect.ClickLoginRegisterBtn();
				title.regist.nameLabel.text = Email;
				title.regist.passLabel.text = Password;
				title.regist.passAgainLabel.text = Password;
				title.ParseRegistPlayBtn();
			}
		}
		if (!loggedIn && NetBase.LogicUrl.Length > 0)
		{
			loggedIn = true;
			Step("logged in to the game server; logic server " + NetBase.LogicUrl);
		}
		if (!configLoaded && ClientBaseConfig.Instance.data != null)
		{
			configLoaded = true;
			Step("config tables loaded from the bundle (stamina recovers every " + ClientBaseConfig.Instance.data.statmina_recover_interval + " s)");
		}
		if (!playerRead && ServerPlayer.Instance.data != null)
		{
			playerRead = true;
			Step("player data read: " + ServerPlayer.Instance.data.name + ", " + ServerPlayer.Instance.data.gold + " gold, " + ServerPlayer.Instance.data.gem + " gems");
		}
		if (prologue == null && BeginAnimationCon.Ins != null)
		{
			prologue = BeginAnimationCon.Ins;
			Step("the game opens the role creation screen " + prologue.name);
		}
		if (!roleNamed && prologue != null)
		{
			roleNamed = true;
			Step("player names the role Ash and picks role 1");
			prologue.SaveRoleInfo("Ash", 1, 1);
			prologue.SetNickName();
		}
		if (!prologueSkipped && prologue != null && prologue.bt_Skip.activeSelf)
		{
			prologueSkipped = true;
			Step("player skips the prologue");
			prologue.ClickSkipAnimation();
		}
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// A panel whose first child is the part it shows and hides, as the screens' prefabs are built.
	/// </summary>
	static T Panel<T>(string name, GameObject parent, out GameObject root) where T : Component
	{
		T panel = Make<T>(name, parent);
		root = Make("root", panel.gameObject);
		root.SetActive(false);
		return panel;
	}

	/// <summary>
	/// The start scene: the managers, kept on one object that NetworkGameObject keeps across scenes, and the logo.
	/// </summary>
	static void CreateStartScene()
	{
		Step("scene Start");
		GameObject managers = new GameObject("GameManager");
		managers.SetActive(false);
		managers.AddComponent<NetworkGameObject>();
		managers.AddComponent<MonoManager>();
		InitData initData = managers.AddComponent<InitData>();
		initData.isLocalTest = true;
		managers.AddComponent<F>();
		managers.AddComponent<AssetManager>();
		managers.AddComponent<MainThread>();
		managers.AddComponent<GameHeart>().heartTime = 30f;
		managers.AddComponent<GameErrorCheck>();
		managers.AddComponent<GameCardLocalNotification>();
		managers.AddComponent<AudioSource>();
		managers.AddComponent<GameMusicManager>();
		Make<SDKManager>("SDKManager", managers);
		PELTERIA_SceneManager scenes = Make<PELTERIA_SceneManager>("SceneManager", null);
		scenes.source = scenes.gameObject.AddComponent<AudioSource>();
		GameUI_NetingEx neting = Make<GameUI_NetingEx>("Neting", managers);
		neting.root = Make("root", neting.gameObject);
		LoadingAnimationEx loading = Make<LoadingAnimationEx>("Loading", managers);
		loading.root = Make("root", loading.gameObject);
		CreateMessageBoxes(managers);

		Make<GameUIManager>("GameUIManager", null);
		UpdateGameManager update = Make<UpdateGameManager>("UpdateGame", null);
		Make("panel", update.gameObject).SetActive(false);
		update.centerObj = Make("center", update.gameObject);
		update.confirmObj = Make("confirm", update.gameObject);
		update.cancelObj = Make("cancel", update.gameObject);
		update.tipsLabel = Make<UILabel>("tips", update.gameObject);

		story = Make<GameUI_Ctrl_Story>("Story", null);
		story.logoAppearTime = 0.5f;
		story.logo = Make<TweenScale>("logo", story.gameObject);
		story.logo.gameObject.SetActive(false);
		story.shake = Make<UITexture>("shake", story.gameObject);
		story.shakeEff = story.shake.gameObject.AddComponent<TweenAlpha>();
		story.shakeEff.enabled = false;
		story.shakeEff.duration = 0.5f;
		story.shakeEff.eventReceiver = story.gameObject;
		story.shakeEff.callWhenFinished = "AllEffOver";
		story.shake.gameObject.SetActive(false);

		managers.SetActive(true);
	}

	/// <summary>
	/// The message box and the confirm dialog's launcher, which the game reaches by their static instances.
	/// </summary>
	static void CreateMessageBoxes(GameObject parent)
	{
		GameUI_MessageBox box = Make<GameUI_MessageBox>("MessageBox", parent);
		box.root = Make("root", box.gameObject);
		box.hide = Make("hide", box.gameObject);
		box.title = Make<UILabel>("title", box.root);
		box.message = Make<UILabel>("message", box.root);
		box.okButton = Make<UIButtonMessage>("ok", box.root);
		box.cancelButton = Make<UIButtonMessage>("cancel", box.root);
		box.centerButton = Make<UIButtonMessage>("center", box.root);
		box.messageTipBox = Make("tipBox", box.gameObject);
		box.messageTipHide = Make("tipHide", box.gameObject);
		box.messageTipText = Make<UILabel>("tipText", box.messageTipBox);
		box.messageTipBtnMsg = Make<UIButtonMessage>("tipButton", box.messageTipBox);
		box.root.SetActive(false);
		box.hide.SetActive(false);
		box.messageTipBox.SetActive(false);
		box.messageTipHide.SetActive(false);
		Make<GameUI_Con_Other_Confirm>("ConfirmLauncher", parent).uiObjName = "GameUIPrefab/GameUI_Confirm";
	}

	static void SceneLoaded(string name)
	{
		Step("scene " + name);
		if (name == "Title")
		{
			Step("server list: " + NetBase.serverList.Count + " server(s), last is " + NetBase.GetServerName());
			CreateTitleScene();
		}
	}

	/// <summary>
	/// The Title scene: the login screens with the widgets their fields point at, and the loading bar.
	/// </summary>
	static void CreateTitleScene()
	{
		GameObject ui = Make("TitleUI", null);
		ui.SetActive(false);
		UISlider bar = Make<UISlider>("LoginBar", ui);
		GameUI_Ctrl_LoginBar loginBar = bar.gameObject.AddComponent<GameUI_Ctrl_LoginBar>();
		loginBar.info = Make<UILabel>("info", bar.gameObject);

		TitleFadeCameraCtrl fade = Make<TitleFadeCameraCtrl>("TitleCamera", ui);
		fade.ta_Fade = Make<TweenAlpha>("fade", fade.gameObject);
		fade.ta_Fade.gameObject.SetActive(false);

		GameUI_Title title = Make<GameUI_Title>("Title", ui);
		title.creatRolePath = CreatRolePath;
		title.loginBtObj = Make("loginButton", title.gameObject);
		title.guestBtnObj = Make("guestButton", title.gameObject);
		title.registerBtnOjb = Make("registerButton", title.gameObject);
		title.loadObj = Make("load", title.gameObject);

		GameObject root;
		title.main = Panel<GameUI_Title_Main>("Main", title.gameObject, out root);
		title.main.root = root;
		title.main.guest = Make("guest", root);
		title.main.registBtn = Make("regist", root);
		title.main.serverIndex = Make<UILabel>("serverIndex", root);
		title.main.serverName = Make<UILabel>("serverName", root);
		title.main.serverState = Make<UILabel>("serverState", root);

		title.login = Panel<GameUI_Title_Login>("Login", title.gameObject, out root);
		root.SetActive(true);
		title.login.root = root;
		title.login.ip = Make<UIInput>("ip", root);
		title.login.name = Make<UIInput>("name", root);
		title.login.pass = Make<UIInput>("pass", root);
		title.login.loading = Make<UILabel>("loading", root);
		title.login.button = Make("button", root);
		title.login.loginBtn = Make("loginBtn", root);
		title.login.serverIndex = Make<UILabel>("serverIndex", root);
		title.login.serverName = Make<UILabel>("serverName", root);
		title.login.serverState = Make<UILabel>("serverState", root);
		title.login.versionLabel = Make<UILabel>("version", root);

		title.loginSelect = Panel<GameUI_Title_LoginSelect>("LoginSelect", title.gameObject, out root);
		title.loginSelect.guestLoginBtn = Make("guest", root);
		title.loginSelect.facebookLoginBtn = Make("facebook", root);
		title.loginSelect.facebookLogoutBtn = Make("facebookLogout", root);
		title.loginSelect.register = Make("register", root);
		title.loginSelect.playBtn = Make("play", root);
		title.loginSelect.nameLabel = Make<UILabel>("name", root);
		title.loginSelect.passLabel = Make<UILabel>("pass", root);

		title.story = Panel<GameUI_Title_Story>("Story", title.gameObject, out root);
		title.story.root = root;

		title.regist = Panel<GameUI_Title_Register>("Register", title.gameObject, out root);
		title.regist.nameLabel = Make<UILabel>("name", root);
		title.regist.passLabel = Make<UILabel>("pass", root);
		title.regist.passAgainLabel = Make<UILabel>("passAgain", root);

		title.setPlayer = Panel<GameUI_Title_SetPlayer>("SetPlayer", title.gameObject, out root);
		title.setPlayer.root = root;
		title.setPlayer.chooseObj = Make("choose", root);
		title.setPlayer.name = Make<UIInput>("name", root);
		title.setPlayer.moviePanel = Make("movie", root);
		title.setPlayer.btns = new GameUI_Ctrl_PlayerChoose[0];

		title.serverList = Panel<GameUI_Title_ServerList>("ServerList", title.gameObject, out root);
		title.serverList.table = Make<UITable>("table", root);
		title.serverList.baseCtrl = Make("item", root);
		title.serverList.serverIndex = Make<UILabel>("serverIndex", root);
		title.serverList.serverName = Make<UILabel>("serverName", root);
		title.serverList.serverState = Make<UILabel>("serverState", root);
		ui.SetActive(true);
	}

	/// <summary>
	/// The prefabs the game loads from Resources, built as they hold their screens: the screen's component and
	/// the widgets its fields point at, a screen switched off while built.
	/// </summary>
	static void AddPrefabs()
	{
		// the role creation screen the game opens for a new account: its prologue with the parts it shows
		GameObject go = Make("CreatRole", null);
		go.SetActive(false);
		BeginAnimationCon creatRole = go.AddComponent<BeginAnimationCon>();
		creatRole.chooseRoleRoot = Make("chooseRole", go);
		creatRole.pvpRoot = Make("pvp", go);
		creatRole.fieldMapRoot = Make("fieldMap", go);
		creatRole.APrelubeRoot = Make("prelude", go);
		creatRole.APrelubeRoot.SetActive(false);
		creatRole.beginFont = Make("beginFont", go);
		creatRole.nextSetUI = Make("nextSet", go);
		creatRole.bigTx = Make("bigTx", go);
		creatRole.bt_Skip = Make("skip", go);
		creatRole.bt_Skip.SetActive(false);
		EngineHost.AddPrefab(CreatRolePath, go);

		// the confirm dialog: its first child is the part it shows, under which the blocker goes
		go = Make("GameUI_Confirm", null);
		go.SetActive(false);
		GameUI_Confirm confirm = go.AddComponent<GameUI_Confirm>();
		GameObject root = Make("root", go);
		confirm.bg = Make("bg", root);
		confirm.info = Make<UILabel>("info", root);
		confirm.confirm = Make("confirm", root);
		confirm.cancel = Make("cancel", root);
		confirm.centerConfirm = Make("centerConfirm", root);
		confirm.alpha = root.AddComponent<TweenAlpha>();
		confirm.alpha.enabled = false;
		EngineHost.AddPrefab("GameUIPrefab/GameUI_Confirm", go);

		// the blocker put behind a dialog: it takes the taps meant for the screens below
		go = Make("HidePanel", null);
		go.AddComponent<BoxCollider>();
		EngineHost.AddPrefab("GameUIPrefab/HidePanel", go);
	}
}
