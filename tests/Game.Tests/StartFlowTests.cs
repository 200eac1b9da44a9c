using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Parse;
using UnityEngine;
using Xunit;
using static LoggedInGame;
using static Program;

/// <summary>
/// Runs the start (example/) as the README does, against the game server stand-in it hosts; and the log-in's
/// other ways (a login again, the server list) through the game's own calls.
/// </summary>
public class StartFlowTests
{
	static string RunStart(string args, out int exitCode, [CallerFilePath] string thisFile = "")
	{
		// the checkout this file is in: tests/Game.Tests/ under it
		string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "run --project example -- " + args);
		info.WorkingDirectory = root;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		using (Process start = Process.Start(info))
		{
			System.Threading.Tasks.Task<string> errors = start.StandardError.ReadToEndAsync();
			string output = start.StandardOutput.ReadToEnd();
			start.WaitForExit();
			exitCode = start.ExitCode;
			return output + errors.Result;
		}
	}

	[Fact]
	public void NewAccountReachesMainThreadInit()
	{
		int exitCode;
		string output = RunStart("", out exitCode);

		Assert.Contains("[server] webservice/gameVersionConfig.txt", output);
		Assert.Contains("[server] getlobby", output);
		Assert.Contains("[server] cdn/GameDatas_AND.assetbundle", output);
		Assert.Contains("[server] cardpayserver/login/dologinenemail/", output);
		Assert.Contains("[server] cardpayserver/regist/dosettingrole/", output);
		Assert.Contains("/playerdata", output);
		// the role screen came from its prefab, so the game's data loading ran on into MainDll's beginloadclt
		Assert.Contains("the game opens the role creation screen CreatRole(Clone)", output);
		Assert.Contains("Client cnt:", output);
		Assert.Contains("MainThread.Init has run", output);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(0, exitCode);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		int exitCode;
		string output = RunStart("--password wrong", out exitCode);

		Assert.Contains("ParseLogin: error code: ObjectNotFound", output);
		Assert.Contains("the game refused the login and shows: Login was failed.", output);
		Assert.DoesNotContain("dologinenemail", output);
		Assert.DoesNotContain("MainThread.Init has run", output);
		Assert.Equal(0, exitCode);
	}

	/// <summary>The update check compares a version part by part: a newest version 2.2.15 is older than the game's 2.3.4.</summary>
	[Fact]
	public void AnOlderVersionWithATwoDigitPartAsksForNoUpdate()
	{
		EngineHost.Reset();
		SDKManager.ins = new GameObject("SDKManager").AddComponent<SDKManager>();
		SDKManager.ins.platformType = SDKPlatformType.ENGOOGLEPLAY;
		InitData init = new GameObject("InitData").AddComponent<InitData>();
		System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		typeof(InitData).GetField("versionUpdateConfigDic", own).SetValue(init, new Dictionary<string, VersionUpdateConfigCtrl>
			{ { "ENGOOGLEPLAY", new VersionUpdateConfigCtrl { lowVersion = "2.0.0", newVersion = "2.2.15" } } });

		Assert.Equal(GameUpdateState.NOUPDATE, typeof(InitData).GetMethod("CheckUpdateStateNew", own).Invoke(init, null));
	}

	/// <summary>
	/// A guest plays to MainThread.Init, logs out (SDKServer.GameLogOut) and a new player logs in by e-mail in the same
	/// run: the login again reads the new player's data (the tables stay loaded), names the role the player picks on the
	/// choose-role screen (its sex from the role) and reaches MainThread.Init again. The game keeps a run's logins in its
	/// singletons (tables, event handlers, its thread), so the test runs in a process of its own, as a run would.
	/// </summary>
	[Fact]
	public void LoggingOutAndInAgainReachesTheNewPlayersData()
	{
		if (!LoggedInGame.InOwnProcess(typeof(StartFlowTests)))
		{
			return;
		}
		EngineHost.Platform = RuntimePlatform.Android;
		using (LoggedInGame game = new LoggedInGame(new ClientDataBase[0], typeof(MainThread), typeof(GameHeart), typeof(GameCardLocalNotification), typeof(GameUIManager)))
		{
			GameObject scene = new GameObject("Managers");
			scene.SetActive(false);
			Make<AudioSource>("Music", scene).gameObject.AddComponent<GameMusicManager>();
			Make<SDKManager>("SDKManager", scene);
			Make<GameUI_NetingEx>("Neting", scene).root = new GameObject("root");
			Make<LoadingAnimationEx>("Loading", scene).root = new GameObject("root");
			GameUI_Ctrl_LoginBar bar = Make<UISlider>("LoginBar", scene).gameObject.AddComponent<GameUI_Ctrl_LoginBar>();
			bar.info = Make<UILabel>("info", bar.gameObject);
			// the choose-role screen's launcher and prefab, as the start has them
			Program.CreateChooseRole(scene);
			Program.AddPrefabs();
			game.init.isLocalTest = true;
			game.init.deviceId = "device-" + Guid.NewGuid().ToString("N");
			game.init.gameObject.AddComponent<F>();
			scene.SetActive(true);
			EngineHost.RunFrames(1);
			NetBase.ChatUrl = game.server.Url;
			GameHeart.ins.heartTime = 30f;
			int started = 0;
			game.init.gameStartCallBack += () => started++;

			NetBase.FirstUrl = game.server.Url;
			ServerHelper.Instance.GetServerList(res => NetBase.serverList = JsonUtil.DeserializeObject<List<ServerList>>(res.value));
			PumpUntil(() => NetBase.serverList != null);
			// the guest's player was named earlier
			bool named = false;
			ServerHelper.Instance.LoginWithDevice(game.init.deviceId, res => ServerHelper.Instance.SetNameAndModel("Ash", 1, set => named = true));
			PumpUntil(() => named);
			MonoManager.Ins.InvokeDllMethod("InitBase", "GuestLogin", true);
			PumpUntil(() => started == 1);
			Assert.Equal("Ash", GamePlayer.Instance.data.playerName);
			string guest = GamePlayer.Instance.data.playerId;

			SDKServer.Ins.GameLogOut();
			PumpUntil(QueueEmpty);
			new ParseUser { Username = "new@example.com", Password = "secret123", Email = "new@example.com" }.SignUpAsync().Wait();
			MonoManager.Ins.InvokeDllMethod("InitBase", "EmailLogin", true, new ParamData(typeof(ParseSession), ParseSession.GetCurrentSessionAsync().Result));
			PumpUntil(() => GameUI_GameChooseRole.Ins != null);
			EngineHost.RunFrames(1);
			// the player taps role 2, names it and taps OK
			CreatRoleStep4 step = GameUI_GameChooseRole.Ins.step;
			step.btns[1].SendMessage("OnClick");
			Assert.Equal("girl", step.btns[1].sexSprite.spriteName);
			step.input_Name.text = "Misty";
			step.transform.parent.Find("ok").SendMessage("OnClick");
			PumpUntil(() => started == 2);

			Assert.Equal("Misty", GamePlayer.Instance.data.playerName);
			Assert.NotEqual(guest, GamePlayer.Instance.data.playerId);
			Assert.Equal(2, GamePlayer.Instance.data.avatar);
			// role 2 is a girl's (data/role.json)
			Assert.Equal(SexType.F, GamePlayer.Instance.data.sex);
		}
	}

	/// <summary>The tip the e-mail sign-up shows for an address that is not one, closed by its button: its blocker goes with it.</summary>
	[Fact]
	public void ClosingTheSignUpsTipTakesItsBlockerAway()
	{
		// the start's message box with its tip box
		GameUI_MessageBox box = LoggedInGame.MessageBox();
		box.messageTipBox = Make("tipBox", box.gameObject);
		box.messageTipHide = Make("tipHide", box.gameObject);
		box.messageTipText = Make<UILabel>("tipText", box.messageTipBox);
		box.messageTipBtnMsg = Make<UIButtonMessage>("tipButton", box.messageTipBox);
		box.OpenMessageTipBox("Please enter a real email address");
		Assert.True(box.messageTipHide.activeSelf);

		box.messageTipBtnMsg.SendMessage("OnClick");

		Assert.False(box.messageTipBox.activeSelf);
		Assert.False(box.messageTipHide.activeSelf);
	}

	/// <summary>The title's server list: its rows are the servers getlobby gives; the one tapped is kept and the login goes to its address.</summary>
	[Fact]
	public void ChoosingAServerPointsTheLoginAtIt()
	{
		LoggedInGame game = new LoggedInGame(new ClientDataBase[0]);
		GameUI_Title title = null;
		try
		{
			NetBase.FirstUrl = game.server.Url;
			NetBase.serverList = null;
			ServerHelper.Instance.GetServerList(res => NetBase.serverList = JsonUtil.DeserializeObject<List<ServerList>>(res.value));
			PumpUntil(() => NetBase.serverList != null);
			NetBase.InitServerData();
			// the Title scene as the start builds it, on a device that has picked no server yet
			Program.CreateTitleScene();
			EngineHost.RunFrames(1);
			title = GameUI_Title.Ins;
			PlayerPrefs.DeleteKey("ServerIndex");
			NetBase.BaseUrl = "";

			title.ShowChooseServerList();
			GameObject shown = title.serverList.table.transform.GetChild(0).gameObject;
			Assert.Equal("1S", shown.GetComponent<GameUI_Title_ServerListCtrl>().index.text);
			shown.SendMessage("OnClick");

			Assert.Equal(1, PlayerPrefs.GetInt("ServerIndex"));
			Assert.Equal(game.server.Url.TrimEnd('/'), NetBase.BaseUrl);
			Assert.False(title.serverList.transform.GetChild(0).gameObject.activeSelf);
			Assert.True(title.login.transform.GetChild(0).gameObject.activeSelf);
		}
		finally
		{
			title?.UnitCallBack();
			PlayerPrefs.DeleteKey("ServerIndex");
			game.Dispose();
		}
	}

	/// <summary>A new name registered on the title's register panel: the login shows it and the server the player picked stays chosen.</summary>
	[Fact]
	public void RegisteringANameKeepsTheChosenServer()
	{
		using (LoggedInGame game = new LoggedInGame(new ClientDataBase[0]))
		{
			Program.CreateTitleScene();
			EngineHost.RunFrames(1);
			GameUI_Title title = GameUI_Title.Ins;
			PlayerPrefs.SetInt("ServerIndex", 1);
			game.init.deviceId = "device-" + Guid.NewGuid().ToString("N");
			game.init.accountState = AccountState.DEVICE_NOT_BIND;
			(title.regist.nameLabel.text, title.regist.passLabel.text, title.regist.passAgainLabel.text) = ("Brock", "pewter1", "pewter1");

			title.GameRegist();
			PumpUntil(QueueEmpty);

			Assert.Equal("Brock", title.login.name.text);
			Assert.Equal(1, PlayerPrefs.GetInt("ServerIndex", -1));
			PlayerPrefs.DeleteKey("ServerIndex");
		}
	}

	/// <summary>A login the MuZhiWan platform's SDK reports goes to the game's server tagged with that platform's type.</summary>
	[Fact]
	public void AMuZhiWanLoginIsTaggedWithItsOwnPlatform()
	{
		using (LoggedInGame game = new LoggedInGame(new ClientDataBase[0]))
		{
			MonoManager.Ins.InitDll("SecurityDll");
			MuZhiWanManager platform = new GameObject("MuZhiWanManager").AddComponent<MuZhiWanManager>();

			platform.LoginCallBack(new SDKPackage { errorMessage = "1", sessionOrToken = "token" });

			Assert.Equal(((int)SDKPlatformType.MUZHIWAN).ToString(), NetworkCtrl.m_EventList[0].param.GetArgs()[0]);
		}
	}

	/// <summary>
	/// Stamina recovers on the server as the client counts it (a point each statmina_recover_interval, 300 s in the
	/// game table, below the level's stamina): a meal after two fights and 450 s gives 28 + 1 + the meal's 30.
	/// </summary>
	[Fact]
	public void AMealAfterFightsAndTimeGivesTheRecoveredStamina()
	{
		DateTime now = DateTime.Today.AddHours(12);
		using (LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance }))
		{
			game.server.Now = () => now;
			game.Login(feed => ServerEat.Instance.InitData(feed.cdList));
			game.Init(GamePlayer.Instance);
			ServerBattle.Instance.EnterBattle("Ba10000", "Ba10000_1", 0);
			ServerBattle.Instance.EnterBattle("Ba10000", "Ba10000_1", 0);
			PumpUntil(QueueEmpty);
			Assert.Equal(28, ServerPlayer.Instance.data.stamina);

			now = now.AddSeconds(450);
			ServerEat.Instance.Eat(0);
			PumpUntil(() => ServerEat.Instance.result[0]);

			Assert.Equal(59, ServerPlayer.Instance.data.stamina);
		}
	}
}
