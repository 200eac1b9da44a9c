using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// What the job tests share: the server stand-in, the start scene's objects, the config tables from
/// the server's bundle, a device logged in as the login screen does, and frames pumped until a handler ran.
/// </summary>
public class LoggedInGame : IDisposable
{
	public readonly GameServer server;
	public readonly InitData init;
	public readonly GameUI_MessageBox box;
	/// <summary>The last playerdata reply as it came, for what reads it as text (MainDll's LoginCtrlEx).</summary>
	public string playerDataText;
	// The game subscribes its Game* singletons to the Server* events on its first login only:
	// in this process each is subscribed by the first test that inits it.
	static readonly HashSet<GameBase> subscribed = new HashSet<GameBase>();

	/// <summary>Starts the server and the start scene (plus an object for each component type given) and loads the tables given from the server's bundle.</summary>
	public LoggedInGame(ClientDataBase[] tables, params Type[] sceneObjects)
	{
		EngineHost.Reset();
		// the key MainThread picks at its start for the numbers it keeps hidden
		MainThread.keyVal = 7;
		server = GameServer.Start(0);
		NetBase.hash.Clear();
		NetBase.BaseUrl = server.Url.TrimEnd('/');
		NetBase.ChatUrl = server.Url;
		GameUI_MainManager.uiManager = null;
		new GameObject("Network").AddComponent<NetworkGameObject>();
		new GameObject("MonoManager").AddComponent<MonoManager>();
		init = new GameObject("InitData").AddComponent<InitData>();
		foreach (Type t in sceneObjects)
		{
			new GameObject(t.Name).AddComponent(t);
		}
		box = MessageBox();
		EngineHost.RunFrames(1);
		init.clientDataList = new List<ClientDataBase>();
		init.gameList = new List<GameBase>();
		init.bundle = AssetBundle.CreateFromMemoryImmediate(new HttpClient().GetByteArrayAsync(server.Url + "cdn/GameDatas_AND.assetbundle").Result);
		foreach (ClientDataBase table in tables)
		{
			table.Init();
		}
		init.clientDataList.ForEach(c => c.LoadConfig());
	}

	/// <summary>The message box as its prefab would make it, closed.</summary>
	public static GameUI_MessageBox MessageBox()
	{
		GameUI_MessageBox box = new GameObject("MessageBox").AddComponent<GameUI_MessageBox>();
		box.root = new GameObject("root");
		box.hide = new GameObject("hide");
		box.root.SetActive(false);
		box.title = new GameObject("title").AddComponent<UILabel>();
		box.message = new GameObject("message").AddComponent<UILabel>();
		box.okButton = new GameObject("ok").AddComponent<UIButtonMessage>();
		box.cancelButton = new GameObject("cancel").AddComponent<UIButtonMessage>();
		box.centerButton = new GameObject("center").AddComponent<UIButtonMessage>();
		return box;
	}

	/// <summary>The vip table, whose store rows go to the start scene's store plug-in; the game loads it once.</summary>
	public static void LoadVipTable()
	{
		if (ClientVipData.Instance.datas == null)
		{
			SDKManager.ins = new GameObject("SDKManager").AddComponent<SDKManager>();
			SDKManager.ins.platformBaseIns = new GameObject("AfGooglePlayManager").AddComponent<AfGooglePlayManager>();
			EngineHost.RunFrames(1);
			ClientVipData.Instance.Init();
			ClientVipData.Instance.LoadConfig();
		}
	}

	/// <summary>The server stand-in's account of the player with this id.</summary>
	public object Account(string uid)
	{
		return ((IDictionary)typeof(GameServer).GetField("accountsByUid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server))[uid];
	}

	/// <summary>The player as the server stand-in keeps it, for what a test sets up as other jobs would have left it.</summary>
	public JsonObject PlayerOnServer(string uid)
	{
		object account = Account(uid);
		return (JsonObject)account.GetType().GetField("player").GetValue(account);
	}

	public static void PumpUntil(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.Elapsed < TimeSpan.FromSeconds(15), "no reply in time");
			EngineHost.RunFrames(1);
			Thread.Sleep(2);
		}
	}

	public static bool QueueEmpty()
	{
		return NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0;
	}

	/// <summary>
	/// Logs the device (a new one by default) in, names its player first when a name is given, and
	/// loads its playerdata as GetPlayerDataHandler does: the player, then the parts <paramref name="load"/>
	/// takes. Without <paramref name="load"/> the game goes on as after its bundle's download: InitData loads
	/// every table (InitClient), LoginCtrl.GetPlayerDataHandler reads the playerdata, and the game starts (its
	/// threads, every Game* subscribed: a test of a process of its own, see <see cref="InOwnProcess"/>).
	/// <paramref name="loggedIn"/> gets the player's id before the playerdata is read. Gives that id.
	/// </summary>
	public int Login(Action<ServerPlayerDataFeedBack> load, string device = null, string name = null, Action<string> loggedIn = null)
	{
		device = device ?? "device-" + Guid.NewGuid().ToString("N");
		int uid = 0;
		bool loaded = false;
		Action playerData = () => ServerHelper.Instance.GetPlayerData(res =>
		{
			playerDataText = res.value;
			ServerPlayerDataFeedBack feed = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value);
			ServerPlayer.Instance.data = feed.player;
			load(feed);
			loaded = true;
		});
		if (load == null)
		{
			init.gameStartCallBack += () => loaded = true;
			playerData = init.AssetBundleDownLoadFinishCallBack;
		}
		ServerHelper.Instance.LoginWithDevice(device, login =>
		{
			ServerLoginFeedBack feed = JsonUtil.DeserializeObject<ServerLoginFeedBack>(login.value);
			NetBase.LogicUrl = feed.logicServer;
			uid = int.Parse(feed.uid);
			init.deviceId = device;
			loggedIn?.Invoke(feed.uid);
			if (name == null)
			{
				playerData();
			}
			else
			{
				ServerHelper.Instance.SetNameAndModel(name, 1, named => playerData());
			}
		});
		PumpUntil(() => loaded);
		return uid;
	}

	/// <summary>
	/// A new device's player logged in on Android by the game's own flow (<see cref="Login"/> without a load), with the
	/// start scene's objects that flow reaches; the game then starts (a test of a process of its own).
	/// </summary>
	public static LoggedInGame Started()
	{
		EngineHost.Platform = RuntimePlatform.Android;
		LoggedInGame game = new LoggedInGame(new ClientDataBase[0], typeof(GameHeart), typeof(GameCardLocalNotification), typeof(GameUIManager), typeof(SDKManager));
		new GameObject("Loading").AddComponent<LoadingAnimationEx>().root = new GameObject("root");
		new GameObject("LoginBar").AddComponent<UISlider>().gameObject.AddComponent<GameUI_Ctrl_LoginBar>().info = new GameObject("info").AddComponent<UILabel>();
		// the server chosen on the title's list
		PlayerPrefs.SetInt("ServerIndex", 1);
		game.Login(null);
		return game;
	}

	/// <summary>
	/// Runs the calling test again in a process of its own (what the game's start keeps in its singletons
	/// and threads stays there) and checks it passed; true in that process, where the test goes on.
	/// </summary>
	public static bool InOwnProcess(Type test, [CallerMemberName] string name = "")
	{
		if (Environment.GetEnvironmentVariable("OWN_PROCESS") != null)
		{
			return true;
		}
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "test \"" + test.Assembly.Location + "\" --filter FullyQualifiedName=" + test.FullName + "." + name);
		info.Environment["OWN_PROCESS"] = "1";
		info.RedirectStandardOutput = true;
		using (Process run = Process.Start(info))
		{
			string output = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			Assert.True(run.ExitCode == 0 && output.Contains("Passed!"), output);
		}
		return false;
	}

	/// <summary>Inits the Game* singletons given as the login does; each subscribes to its Server* events the first time only.</summary>
	public void Init(params GameBase[] games)
	{
		foreach (GameBase game in games)
		{
			init.firstLogin = subscribed.Add(game);
			game.Init();
		}
	}

	public void Dispose()
	{
		server.Stop();
		ClientLanguageData.Instance.dic = null;
		EngineHost.Reset();
	}
}
