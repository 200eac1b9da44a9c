// The start: plays the engine's part (the scenes' objects, the frames) and the player's taps, against the game server stand-in.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	const string Email = "player@example.com";
	const string Password = "secret123";
	const int FrameLimit = 30000;
	const string CreatRolePath = "GameUIPrefab/CreatRole";
	const string BoardPath = "GameUIPrefab/GameUI_GameBoard";
	const string ChooseRolePath = "GameUIPrefab/ChooseRole";
	const string SelectPetPath = "GameUIPrefab/GameUI_GameSelectPet";
	const string GetItemPath = "GameUIPrefab/GameUI_GetItem";
	const string GodTriggerPath = "GameUIPrefab/GameUI_GameGodTrigger";
	const string ChargeDialogPath = "GameUIPrefab/GameUI_ChargeDialog";
	const string FastBuyPath = "GameUIPrefab/GameUI_FastBuy";
	const string BestGiftPath = "GameUIPrefab/GameUI_BestGift";
	const string BuyItemPath = "GameUIPrefab/GameUI_BuyItem";

	static bool wrongPassword;
	static GameUI_Ctrl_Story story;
	static bool logoShown, loginTapped, accountEntered, roleNamed, prologueSkipped, loggedIn, configLoaded, playerRead;
	static BeginAnimationCon prologue;
	static bool initRun, fighting, winShown, boxTapped, boardClosed;
	static float boardSeen = -1f;
	static int wave, round;
	static Ghost waveFirst;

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
			if (MainThread.start && !initRun)
			{
				initRun = true;
				Step("MainThread.Init has run (frame " + frame + "): player " + GamePlayer.Instance.data.playerName + ", level " + GamePlayer.Instance.data.playerLevel + ", stamina max " + MainThread.maxSt);
			}
			if (initRun && Fight())
			{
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
		Step(initRun ? "frame limit reached before the guidance after the first fight" : "frame limit reached before MainThread.Init");
		return false;
	}

	/// <summary>
	/// The first fight as the player sees it, each step once: the waves and rounds the game's scene script fights,
	/// the result panel and the reply it shows, the tap on its reward box, and the guidance the city opens after.
	/// True once the guidance shows its dialogue.
	/// </summary>
	static bool Fight()
	{
		BattleArea area = BattleArea.Ins;
		if (area != null && area.ENEMY.MEMBER != null && area.PLAYER.MEMBER != null)
		{
			Ghost first = area.ENEMY.MEMBER.Find(g => g != null);
			if (first != null && first != waveFirst)
			{
				waveFirst = first;
				wave++;
				round = 1;
				fighting = true;
				Step("wave " + wave + ": " + Side(area.ENEMY) + " against the player's " + Side(area.PLAYER));
			}
			int now = RoundManager.Ins.NowRound;
			bool over = !area.ENEMY.IsAlive() || !area.PLAYER.IsAlive();
			if (fighting && (now != round || over))
			{
				string outcome = !area.PLAYER.IsAlive() ? "the player's side is down" : !area.ENEMY.IsAlive() ? "the wave is down" : "both sides stand";
				Step("wave " + wave + " round " + round + ": " + outcome + "; player " + Side(area.PLAYER) + ", enemy " + Side(area.ENEMY));
				round = now;
				fighting = !over;
			}
		}
		RewardManager reward = RewardManager.Ins;
		if (!winShown && reward != null && (reward.WinRoot.activeSelf || reward.LoseRoot.activeSelf))
		{
			winShown = true;
			Step("the fight is over: " + (HxSingleton<Stage>.Ins.Result ? "the player wins" : "the enemy wins") + " " + HxSingleton<Stage>.Ins.FieldID);
			if (reward.WinRoot.activeSelf)
			{
				// the win panel's opening animation event
				Step("win panel animation: ReadyShow");
				GameWin.Ins.ReadyShow();
			}
		}
		if (winShown && !boxTapped && reward != null && reward.Box.enabled)
		{
			boxTapped = true;
			GameWin win = GameWin.Ins;
			int stars = Array.FindAll(win.starScales, t => t.gameObject.activeSelf).Length;
			string drops = "";
			foreach (Transform anchor in win.ItemAnchor)
			{
				foreach (DropItem item in anchor.GetComponentsInChildren<DropItem>(true))
				{
					drops += " " + item.nameLabel.text + " " + item.countLabel.text;
				}
			}
			Step("the win panel shows the reply: " + stars + " star(s), gold +" + win.Coin.text + ", exp +" + win.Exp.text + ", drops:" + (drops.Length > 0 ? drops : " none"));
			Step("player taps the reward box");
			reward.Box.gameObject.SendMessage("OnClick");
		}
		GameUI_GameBoard board = GameUI_GameBoard.ins;
		if (!boardClosed && board != null)
		{
			if (boardSeen < 0f)
			{
				boardSeen = Time.time;
				Step("the game opens the news board " + board.name);
			}
			else if (Time.time >= boardSeen + 1f)
			{
				// the web view tells the board it was dismissed
				boardClosed = true;
				Step("player closes the news board");
				board.SendMessage("OnWebViewDismiss", "");
			}
		}
		NoobGuidanceCtrl guide = NoobGuidanceCtrl.Instance;
		if (guide != null && guide.IsBegin && guide.Dialogue.DialogueRoot.activeSelf)
		{
			NoobGuidanceChildStepCtrl step = guide.GuidanceRoot.GetComponentInChildren<NoobGuidanceChildStepCtrl>();
			Step("main quest now " + GameQuestData.Instance.mainQuestID + "; the game opens guidance " + step.transform.parent.name + " " + step.name + " with dialogue " + step.DialogueId + " in scene " + HxSingleton<SceneManager>.Ins.NowScene + ": \"" + guide.Dialogue.NpcName.text + ": " + guide.Dialogue.DialogueContent.text + "\"");
			return true;
		}
		return false;
	}

	/// <summary>
	/// A side's fighters with the hp they have left.
	/// </summary>
	static string Side(BattleSide side)
	{
		string text = "";
		foreach (Ghost g in side.MEMBER)
		{
			if (g != null)
			{
				text += (text.Length > 0 ? ", " : "") + g.Base.name + " " + g.Copy.hp + "/" + g.Base.hp;
			}
		}
		return text;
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

	public static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// A screen's prefab, switched off: the screen on it, its "root" child, the widgets its fields point at, and its
	/// opening tween (mainBG) switched off so that it shows at once.
	/// </summary>
	static T ScreenPrefab<T>(string name, out GameObject root) where T : GameUI
	{
		GameObject go = Make(name, null);
		go.SetActive(false);
		root = Make("root", go);
		T screen = Wire(go.AddComponent<T>());
		screen.mainBG.enabled = false;
		return screen;
	}

	/// <summary>
	/// What a scene sets in a component's fields: each empty field of an object or of an engine or UI kit type gets
	/// a child of that name; the game's own component types the flow needs are set by hand.
	/// </summary>
	static T Wire<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if ((object)(f.GetValue(c) as UnityEngine.Object) != null)
			{
				continue;
			}
			if (t == typeof(GameObject))
			{
				f.SetValue(c, Make(f.Name, c.gameObject));
			}
			else if (t == typeof(Transform))
			{
				f.SetValue(c, Make(f.Name, c.gameObject).transform);
			}
			else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(GameUI).Assembly)
			{
				f.SetValue(c, Make(f.Name, c.gameObject).AddComponent(t));
			}
		}
		return c;
	}

	/// <summary>
	/// A scene's root, switched off while it is built so nothing of it wakes before its fields are set.
	/// </summary>
	static GameObject Scene(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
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
		// the chat rooms' poll (ServerChat.LoadChatInfo)
		managers.AddComponent<GameChatHeart>();
		managers.AddComponent<GameErrorCheck>();
		managers.AddComponent<GameCardLocalNotification>();
		managers.AddComponent<AudioSource>();
		managers.AddComponent<GameMusicManager>();
		Make<SDKManager>("SDKManager", managers);
		// the guest login goes through it (AfGooglePlayManager.EnLogin)
		Make<LoginManager>("LoginManager", managers);
		CreateChooseRole(managers);
		PELTERIA_SceneManager scenes = Make<PELTERIA_SceneManager>("SceneManager", null);
		scenes.source = scenes.gameObject.AddComponent<AudioSource>();
		scenes.box_Coll = Make("BoxColl", scenes.gameObject);
		scenes.box_Coll.SetActive(false);
		GameUI_NetingEx neting = Make<GameUI_NetingEx>("Neting", managers);
		neting.root = Make("root", neting.gameObject);
		// the wait overlay of the guild's screens: the pet and its backing show a moment after it opens
		GameUI_Neting wait = Panel<GameUI_Neting>("NetWait", managers, out GameObject waitRoot);
		wait.pet = Make("pet", waitRoot);
		wait.pet.SetActive(false);
		wait.info = Make<UILabel>("info", waitRoot);
		wait.bg = Make<UISprite>("bg", waitRoot);
		wait.bg.enabled = false;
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

	/// <summary>
	/// The choose-role screen's launcher, which a login again of a new account opens (LoginCtrl).
	/// </summary>
	public static void CreateChooseRole(GameObject parent)
	{
		Make<GameUI_Con_ChooseRole>("ChooseRoleLauncher", parent).uiObjName = ChooseRolePath;
	}

	static void SceneLoaded(string name)
	{
		Step("scene " + name);
		if (name == "Title")
		{
			Step("server list: " + NetBase.serverList.Count + " server(s), last is " + NetBase.GetServerName());
			CreateTitleScene();
		}
		else if (name == "LoadScene")
		{
			GameObject scene = Scene("LoadScene");
			Wire(scene.AddComponent<LoadSceneCtrl>());
			scene.SetActive(true);
		}
		else if (name == "Guide")
		{
			Step("stage " + HxSingleton<Stage>.Ins.FieldID + " entered: " + HxSingleton<FightData>.Ins.enemyPVEFightDatas.Count + " wave(s)");
			foreach (FightDataCtrl wave in HxSingleton<FightData>.Ins.enemyPVEFightDatas)
			{
				AddFighters(wave);
			}
			AddFighters(HxSingleton<FightData>.Ins.playerFightDatas);
			CreateGuideScene();
		}
		else if (name == "City")
		{
			CreateCityScene();
		}
		else if (name == "Lobby")
		{
			// loaded over City
			CreateLobbyScene();
		}
	}

	/// <summary>
	/// The Title scene: the login screens with the widgets their fields point at, and the loading bar.
	/// </summary>
	public static void CreateTitleScene()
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
		// the row the list copies for each server: the labels it sets, and the tap that picks its server
		GameUI_Title_ServerListCtrl row = Make<GameUI_Title_ServerListCtrl>("item", root);
		row.index = Make<UILabel>("index", row.gameObject);
		row.name = Make<UILabel>("name", row.gameObject);
		row.state = Make<UILabel>("state", row.gameObject);
		UIButtonMessage pick = row.gameObject.AddComponent<UIButtonMessage>();
		pick.target = title.serverList.gameObject;
		pick.functionName = "ClickConfirm";
		row.gameObject.SetActive(false);
		title.serverList.baseCtrl = row.gameObject;
		title.serverList.serverIndex = Make<UILabel>("serverIndex", root);
		title.serverList.serverName = Make<UILabel>("serverName", root);
		title.serverList.serverState = Make<UILabel>("serverState", root);
		ui.SetActive(true);
	}

	/// <summary>
	/// The Guide scene, the tutorial stage's battle: its scene script PVEGame and what it drives, the two sides'
	/// boards, the layers the fighters' bars and numbers go to, and the result panels with the reward box.
	/// </summary>
	static void CreateGuideScene()
	{
		GameObject scene = Scene("Guide");
		Make<PVEGame>("PVEGame", scene).PetType = PetMaker.TYPE.PVE;
		Make<LandController>("Lands", scene);
		Wire(Make<Camera3D>("Camera3D", scene));
		Wire(Make<MasterShow>("MasterShow", scene));
		Wire(Make<UICurtain>("Curtain", scene));
		Make<TimerScaler>("TimerScaler", scene);
		Make<BGM>("BGM", scene).gameObject.AddComponent<AudioSource>();
		Make<Sounder>("Sounder", scene);
		BattleArea area = Make<BattleArea>("BattleArea", scene);
		area.PLAYER = Boards(Make<PlayerArea>("Player", area.gameObject));
		area.ENEMY = Boards(Make<EnemyArea>("Enemy", area.gameObject));
		PVEController pve = Wire(Make<PVEController>("PVEController", scene));
		pve.pusher = Wire(Make<ENPusher>("Pusher", pve.gameObject));
		pve.User = Wire(Make<ENUseing>("Using", pve.gameObject));
		Make<PVEScore>("PVEScore", scene);
		Make<RoundManager>("RoundManager", scene);
		Wire(Make<RoundStart>("RoundStart", scene));
		PetInfoLayer bars = Make<PetInfoLayer>("PetInfoLayer", scene);
		bars.pMonInfo = Wire(Make<MonInfo>("MonInfo", null)).gameObject;
		bars.pMonInfo.transform.parent = bars.transform;
		bars.pMonInfo.SetActive(false);
		WordLayer words = Make<WordLayer>("WordLayer", scene);
		words.pWord = Make<UILabel>("Word", words.gameObject).gameObject;
		words.pWord.SetActive(false);

		RewardManager reward = Wire(Make<RewardManager>("Reward", scene));
		UIButtonMessage box = reward.Box.gameObject.AddComponent<UIButtonMessage>();
		// the box sends its tap to the scene manager, which takes the player back from the fight
		box.target = PELTERIA_SceneManager.Ins.gameObject;
		box.functionName = "LoadFightGomeBackScene";
		reward.WinRoot.SetActive(false);
		reward.LoseRoot.SetActive(false);
		GameWin win = Wire(reward.WinRoot.AddComponent<GameWin>());
		win.slider.foreground = Make("foreground", win.slider.gameObject).transform;
		win.ItemAnchor = new Transform[4];
		for (int i = 0; i < win.ItemAnchor.Length; i++)
		{
			win.ItemAnchor[i] = Make("ItemAnchor" + i, win.gameObject).transform;
		}
		win.starScales = new TweenScale[3];
		for (int i = 0; i < win.starScales.Length; i++)
		{
			win.starScales[i] = Make<TweenScale>("Star" + i, win.gameObject);
		}
		DropItem item = Wire(win.ItemPrefab.AddComponent<DropItem>());
		item.iconCtrl = Make<GameUI_Ctrl_Icon>("icon", item.gameObject);
		item.iconCtrl.col = item.iconCtrl.gameObject.AddComponent<BoxCollider>();
		win.ItemPrefab.SetActive(false);
		scene.SetActive(true);
	}

	/// <summary>
	/// The City scene's parts the main quest's walk reaches: the quest navigation, the city's named points, each with
	/// the trigger the player's walk stops in, and the player.
	/// </summary>
	public static void CreateCityScene()
	{
		GameObject city = Scene("City");
		Make<QuestNavCtrl>("QuestNav", city);
		MainCityNavPos nav = Make<MainCityNavPos>("NavPos", city);
		nav.listTargetPos = new System.Collections.Generic.List<NpcTypeID>();
		foreach (npcID id in Enum.GetValues(typeof(npcID)))
		{
			if (id != npcID.NULLType)
			{
				// a spot only: the NPCs' models and talk bubbles are art, none here
				NpcTypeID point = Make<NpcTypeID>(id.ToString(), nav.gameObject);
				point.id = id;
				point.isNpc = false;
				point.transform.position = new Vector3(10f * (int)id, 0f, 0f);
				BoxCollider spot = point.gameObject.AddComponent<BoxCollider>();
				spot.size = new Vector3(4f, 4f, 4f);
				spot.isTrigger = true;
				nav.listTargetPos.Add(point);
			}
		}
		CreateCityPlayer(city);
		city.SetActive(true);
	}

	/// <summary>
	/// The Lobby scene, loaded over the city: the main UI manager with its camera, the main menu's groups and the
	/// get-item popup's path, the status bar and the bottom menu, the launchers of the news board and of the first
	/// pet's choice, the story dialogue box, the main quest bar, and the guidance with its lesson T1003, whose first step
	/// shows dialogue Dl10001.
	/// </summary>
	public static void CreateLobbyScene()
	{
		GameObject lobby = Scene("Lobby");
		GameUI_MainManager main = Wire(lobby.AddComponent<GameUI_MainManager>());
		main.getItemPath = GetItemPath;
		foreach (FieldInfo f in typeof(GameUI_MainManager).GetFields())
		{
			if (f.FieldType == typeof(GameUI_Ctrl_MainMenuIconManager))
			{
				// a group of the main menu: its icons are art, none here
				GameUI_Ctrl_MainMenuIconManager group = Make<GameUI_Ctrl_MainMenuIconManager>(f.Name, main.mainMenu);
				group.ctrls = new GameUI_Ctrl_MainMenuIconAppear[0];
				f.SetValue(main, group);
			}
		}
		Wire(Make<GameUI_Ctrl_PlayerInfo>("PlayerInfo", main.Depth11_GameMainUI));
		Make<GameUI_DownMenu>("DownMenu", main.Depth11_GameMainUI);
		Make<GameUI_Con_Board>("BoardLauncher", lobby).uiObjName = BoardPath;
		Make<GameUI_Con_SelectPet>("SelectPetLauncher", lobby).uiObjName = SelectPetPath;
		CreateDialogue(lobby);
		CreateBuyDialogs(lobby);
		Make<GameUI_Con_GodTrigger>("GodTriggerLauncher", lobby).uiObjName = GodTriggerPath;
		MainQuestUICtrl quest = Wire(Make<MainQuestUICtrl>("MainQuest", lobby));
		GameObject questButton = Make("QuestButton", quest.gameObject);
		questButton.AddComponent<BoxCollider>();
		quest.mMainQuestName.transform.parent = questButton.transform;

		NoobGuidanceCtrl guide = Wire(Make<NoobGuidanceCtrl>("NoobGuidance", lobby));
		guide.CurrentCopyBt = null;
		guide.TotalUIRoot.SetActive(false);
		guide.BG_hui.SetActive(false);
		guide.T2000Obj.SetActive(false);
		guide.T3000Obj.SetActive(false);
		guide.Dialogue = Wire(Make<NoobGuidanceDialogueCtrl>("Dialogue", guide.gameObject));
		guide.Dialogue.DialogueRoot.SetActive(false);
		NoobGuidanceChildCtrl lesson = Make<NoobGuidanceChildCtrl>("T1003", guide.GuidanceRoot.gameObject);
		NoobGuidanceChildStepCtrl step = Make<NoobGuidanceChildStepCtrl>("Step0", lesson.gameObject);
		step.isDialogueShow = true;
		step.DialogueId = "Dl10001";
		step.DialoguePos = Make("DialoguePos", step.gameObject);
		step.gameObject.SetActive(false);
		lesson.List_Steps = new System.Collections.Generic.List<NoobGuidanceChildStepCtrl> { step };
		lobby.SetActive(true);
	}

	/// <summary>
	/// What the game opens by itself when something is short: the manager that sends the player to the charge dialog
	/// (GameChargeManager, not enough gems for a draw or a purchase) and the launchers of the charge dialog, of the
	/// fast-buy (a box opened without its key), of the choice box (it_jplb001 used from the bag) and of the buy panel
	/// (the item a screen uses: a slotting or blessing stone, the inheritance's item, the hammer game's hammer).
	/// </summary>
	public static void CreateBuyDialogs(GameObject parent)
	{
		Make<GameChargeManager>("ChargeManager", parent);
		Make<Game_Con_ChargeDialog>("ChargeDialogLauncher", parent).uiObjName = ChargeDialogPath;
		Make<GameUI_Con_Other_FastBuy>("FastBuyLauncher", parent).uiObjName = FastBuyPath;
		Make<GameUI_Con_BestGift>("BestGiftLauncher", parent).uiObjName = BestGiftPath;
		Make<Game_Con_BuyItem>("BuyItemLauncher", parent).uiObjName = BuyItemPath;
	}

	/// <summary>
	/// The level-up alert the game opens itself when the player levels up in the city with an infected monster pending:
	/// the screen under its first child, with the collider that takes the tap to go on and the "tap" hint, both shown a
	/// second after it opens.
	/// </summary>
	static void AddGodTriggerPrefab()
	{
		GameObject go = Make("GameUI_GameGodTrigger", null);
		go.SetActive(false);
		GameObject root = Make("root", go);
		GameUI_GameGodTrigger alert = go.AddComponent<GameUI_GameGodTrigger>();
		alert.Next_Collider = root.AddComponent<BoxCollider>();
		alert.ob_ClickFont = Make("clickFont", root);
		EngineHost.AddPrefab(GodTriggerPath, go);
	}

	/// <summary>
	/// The City's player: the body with the collider it touches the city's spots with, its mover PlayerMoveCtrl and
	/// PlayerNav, which walks it to a point and shows the walk's label over it; beside it the look-at root, which carries
	/// the walking agent (PlayerMoveCtrl adds it at its start) and whose child the body faces; the spots it starts at;
	/// the model loader with the pets' root. The roles' models are art: a blank one for each role of the server's role
	/// table, with the two moves the player plays. PlayerNav's own agent is read only by a tap-to-walk script no scene
	/// here holds, and is left empty.
	/// </summary>
	static void CreateCityPlayer(GameObject city)
	{
		GameObject assets = Make("Assets", city);
		assets.SetActive(false);
		LoadPlayerModeCtrl models = Make<LoadPlayerModeCtrl>("LoadPlayerMode", city);
		models.prefab_PetRoot = Make("PetRoot", assets);
		models.prefab_PetRoot.AddComponent<PetNav>();
		Moves(models.prefab_PetRoot, "Idle", "Run");
		foreach (int role in new[] { 1, 2, 5, 6 })
		{
			GameObject model = Make("RoleType_" + role, null);
			model.SetActive(false);
			Moves(model, "Idle_1", "Run");
			EngineHost.AddPrefab("Belvano/Monster/NPC/" + model.name, model);
		}

		GameObject root = Make("PlayerRoot", city);
		Transform lookAt = Make("LookAt", root).transform;
		Make("Dir", lookAt.gameObject).transform.localPosition = Vector3.forward;
		GameObject body = Make("Player", root);
		body.AddComponent<CharacterController>();
		PlayerMoveCtrl mover = body.AddComponent<PlayerMoveCtrl>();
		mover.lookAt = lookAt;
		mover.BeginGame_Pos = Make("BeginGame_Pos", city).transform;
		mover.BeginGame_Pos.position = new Vector3(0f, 0f, -30f);
		mover.comeBackPos = Make("ComeBack_Pos", city).transform;
		mover.comeBackPos.position = new Vector3(0f, 0f, -40f);
		mover.NearExplorePos = Make("NearExplore_Pos", city).transform;
		mover.NearExplorePos.position = new Vector3(10f * (int)npcID.Pos_Explore, 0f, -10f);
		PlayerNav nav = body.AddComponent<PlayerNav>();
		nav.lookatRoot = lookAt;
		nav.Label_Nav = Make("Label_Nav", body);
		nav.Label_Nav.SetActive(false);
	}

	/// <summary>
	/// A model's moves, by the names the game plays them.
	/// </summary>
	static void Moves(GameObject model, params string[] clips)
	{
		Animation anim = model.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			anim.AddClip(new AnimationClip(), clip);
		}
	}

	/// <summary>
	/// The story dialogue box the game opens itself (a stage's drama, the leave drama, a quest's talk): the box under
	/// its first child, switched off, with the line, the speaker's name and photo, and the tap on it that shows the
	/// next page.
	/// </summary>
	public static DialogueControl CreateDialogue(GameObject parent)
	{
		DialogueControl box = Make<DialogueControl>("Dialogue", parent);
		box.Root = Make("Root", box.gameObject);
		box.label_Content = Make<UILabel>("Content", box.Root);
		box.label_NpcName = Make<UILabel>("NpcName", box.Root);
		box.tx_Photo = Make<UITexture>("Photo", box.Root);
		UIButtonMessage next = Make<UIButtonMessage>("Next", box.Root);
		next.gameObject.AddComponent<BoxCollider>();
		next.target = box.gameObject;
		next.functionName = "ClickNext";
		box.Root.SetActive(false);
		return box;
	}

	/// <summary>
	/// A side's six boards, each with the slots it aims at first (the one facing it, then the others) and its column.
	/// </summary>
	static T Boards<T>(T side) where T : BattleSide
	{
		for (int i = 0; i < 6; i++)
		{
			BattleBoard board = Make<BattleBoard>("Board" + (i + 1), side.gameObject);
			board.ID = i + 1;
			board.Column = i / 2 + 1;
			board.Dir = board.transform;
			board.PrimaryTargetID = new int[6];
			for (int k = 0; k < 6; k++)
			{
				board.PrimaryTargetID[k] = (i + k) % 6 + 1;
			}
			side.BOARD.Add(board);
		}
		return side;
	}

	static readonly System.Collections.Generic.HashSet<string> shells = new System.Collections.Generic.HashSet<string>();

	/// <summary>
	/// Each fighter's battle frame (its Monster shell with the body, the anchors and the three hit curves) and
	/// a blank placeholder for its model, under the paths the game loads them from.
	/// </summary>
	static void AddFighters(FightDataCtrl data)
	{
		foreach (Fighter fighter in data.fighters)
		{
			if (fighter == null || !shells.Add(fighter.monsterName))
			{
				continue;
			}
			GameObject go = Make(fighter.monsterName, null);
			go.SetActive(false);
			go.AddComponent<AudioSource>();
			Monster shell = go.AddComponent<Monster>();
			shell.CHARFRAME = Wire(Make<CharFrame>("CharFrame", go));
			GameObject body = Make("Body", go);
			body.AddComponent<Animation>();
			shell.BODY = body.AddComponent<PetBody>();
			shell.BODY.ANIME = body.AddComponent<MOTION>();
			shell.BODY.DieFly = body.AddComponent<RotateAngle>();
			shell.BODY.DieFly.enabled = false;
			shell.BODY.Mover = body.AddComponent<TweenPosition>();
			shell.BODY.Mover.enabled = false;
			shell.BODY.Curves = new xCurve[3];
			for (int i = 0; i < 3; i++)
			{
				shell.BODY.Curves[i] = Make<xCurve>("Curve" + i, body);
				shell.BODY.Curves[i].CURVE = new AnimationCurve();
			}
			EngineHost.AddPrefab("Belvano/Monster/Frame/" + fighter.monsterName, go);
			Art("Belvano/Monster/Model/" + fighter.monsterName);
		}
	}

	/// <summary>
	/// A blank placeholder for a piece of art the game loads by its path.
	/// </summary>
	static void Art(string path)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		go.SetActive(false);
		EngineHost.AddPrefab(path, go);
	}

	/// <summary>
	/// The prefabs the game loads from Resources, built as they hold their screens: the screen's component and
	/// the widgets its fields point at, a screen switched off while built.
	/// </summary>
	public static void AddPrefabs()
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

		// the news board the lobby opens: the page is shown by the web view over the rectangle LU to RD
		go = Make("GameUI_GameBoard", null);
		go.SetActive(false);
		Make("root", go);
		Wire(go.AddComponent<GameUI_GameBoard>());
		go.AddComponent<WebViewManager>();
		EngineHost.AddPrefab(BoardPath, go);

		// the choose-role screen of a login again: the name field, its OK button and a button for each role a player
		// starts as, role 1 a boy's and role 2 a girl's (the server's role table; its roles from 5 on are looks)
		go = Make("ChooseRole", null);
		go.SetActive(false);
		root = Make("root", go);
		CreatRoleStep4 step = Make<CreatRoleStep4>("step", root);
		step.input_Name = Make<UIInput>("name", root);
		UIButtonMessage ok = Make<UIButtonMessage>("ok", root);
		ok.target = step.gameObject;
		ok.functionName = "ClickOK";
		step.btns = new GameUI_Ctrl_PlayerChoose[2];
		for (int i = 0; i < step.btns.Length; i++)
		{
			GameUI_Ctrl_PlayerChoose role = Make<GameUI_Ctrl_PlayerChoose>("role" + (i + 1), root);
			role.sex = i == 0 ? SexType.M : SexType.F;
			role.chooseTag = Make<UISprite>("tag", role.gameObject);
			role.model = Make("model", role.gameObject);
			role.sexSprite = Make<UISprite>("sex", role.gameObject);
			UIButtonMessage tap = role.gameObject.AddComponent<UIButtonMessage>();
			tap.target = step.gameObject;
			tap.functionName = "ClickMod";
			step.btns[i] = role;
		}
		go.AddComponent<GameUI_GameChooseRole>().step = step;
		EngineHost.AddPrefab(ChooseRolePath, go);
		AddGodTriggerPrefab();

		// the first pet's choice: the three starters (pet_born_candidate in the game table), the first one chosen, and
		// the part shown once the screen's opening is over
		GameUI_GameSelectPet selectPet = ScreenPrefab<GameUI_GameSelectPet>("GameUI_GameSelectPet", out root);
		selectPet.uiCtrl.SetActive(false);
		foreach (string pet in new[] { "Ca10001", "Ca10002", "Ca10003" })
		{
			SelectPet_Bt_UI button = Make<SelectPet_Bt_UI>(pet, root);
			button.PetId = pet;
			button.petModel = Make("model", button.gameObject).transform;
			button.selectedObj = Make("selected", button.gameObject);
			button.OnUnSelect();
			if (selectPet.CurPet == null)
			{
				selectPet.CurPet = button;
			}
		}
		selectPet.CurPet.OnSelected();
		EngineHost.AddPrefab(SelectPetPath, selectPet.gameObject);

		// the get-item popup the main UI opens over a screen: OpenGetItem shows its copy as it comes, so the popup is
		// switched on, under a holder switched off (and kept across scenes) so that the asset itself never wakes
		GameObject assets = Make("Assets", null);
		assets.SetActive(false);
		GameObject.DontDestroyOnLoad(assets);
		go = Make("GameUI_GetItem", assets);
		Wire(go.AddComponent<GameUI_GameGetItem>()).scaleEff.enabled = false;
		EngineHost.AddPrefab(GetItemPath, go);

		// the charge dialog the game opens when gems are short: the labels of the VIP part it fills and the next VIP
		// level's bag with four slots
		GameUI_ChargeDialog charge = ScreenPrefab<GameUI_ChargeDialog>("GameUI_ChargeDialog", out root);
		charge.uiCtrl.SetActive(false);
		charge.viewManager = Make<GameUI_Ctrl_MallLiBaoViewManager>("view", charge.vip_Root);
		charge.viewManager.items = new System.Collections.Generic.List<GameUI_Ctrl_MallLiBaoViewItem>();
		for (int i = 0; i < 4; i++)
		{
			charge.viewManager.items.Add(Wire(Make<GameUI_Ctrl_MallLiBaoViewItem>("item" + i, charge.viewManager.gameObject)));
		}
		EngineHost.AddPrefab(ChargeDialogPath, charge.gameObject);

		// the fast-buy of a key, bread or milk: the labels and the icon it fills
		EngineHost.AddPrefab(FastBuyPath, ScreenPrefab<GameUI_FastBuy>("GameUI_FastBuy", out root).gameObject);

		// the choice box: six slots for the drops it offers and three for the picks
		GameUI_BestGift bestGift = ScreenPrefab<GameUI_BestGift>("GameUI_BestGift", out root);
		bestGift.haveItems = new System.Collections.Generic.List<GameUI_Ctrl_BestGiftItem>();
		bestGift.selectItems = new System.Collections.Generic.List<GameUI_Ctrl_BestGiftItem>();
		bestGift.selectIndexs = new System.Collections.Generic.List<int>();
		for (int i = 0; i < 6; i++)
		{
			GameUI_Ctrl_BestGiftItem slot = Wire(Make<GameUI_Ctrl_BestGiftItem>("have" + i, root));
			slot.index = i;
			bestGift.haveItems.Add(slot);
		}
		for (int i = 0; i < 3; i++)
		{
			bestGift.selectItems.Add(Wire(Make<GameUI_Ctrl_BestGiftItem>("pick" + i, root)));
		}
		EngineHost.AddPrefab(BestGiftPath, bestGift.gameObject);

		// the buy panel of an item: the labels it fills and the price's background
		EngineHost.AddPrefab(BuyItemPath, ScreenPrefab<GameUI_BuyItem>("GameUI_BuyItem", out root).gameObject);

		// the piece of battle ground the stages fall back to, with the point the fight stands at
		go = Make("Frame_CJ1001", null);
		go.SetActive(false);
		go.AddComponent<LandFrame>().PathAnchor = Make("PathAnchor", go).transform;
		EngineHost.AddPrefab("Belvano/Map/Frame/Frame_CJ1001", go);

		// art the fight shows: the fighters' shadow
		Art("Belvano/FootGo/Shadow");
	}
}
