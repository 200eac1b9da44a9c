using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The meal and the daily sign-in, as their screens call them, for a player the server stand-in knows.
/// </summary>
public class PlayerJobsTests : IDisposable
{
	GameServer server;
	GameUI_MessageBox box;
	// The game subscribes its Game* singletons to the Server* events on the first login only.
	static bool loggedInBefore;

	static void PumpUntil(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.Elapsed < TimeSpan.FromSeconds(15), "no reply in time");
			EngineHost.RunFrames(1);
			Thread.Sleep(2);
		}
	}

	/// <summary>Pumps until the queue is empty and gives what the game logged meanwhile.</summary>
	static bool QueueEmpty()
	{
		return NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0;
	}

	/// <summary>Logs a new device in at the server's time given and loads its player as the login handlers do.</summary>
	void Login(DateTime serverNow)
	{
		EngineHost.Reset();
		server = GameServer.Start(0);
		server.Now = () => serverNow;
		NetBase.hash.Clear();
		NetBase.BaseUrl = server.Url.TrimEnd('/');
		GameUI_MainManager.uiManager = null;
		new GameObject("Network").AddComponent<NetworkGameObject>();
		new GameObject("MonoManager").AddComponent<MonoManager>();
		InitData init = new GameObject("InitData").AddComponent<InitData>();
		box = new GameObject("MessageBox").AddComponent<GameUI_MessageBox>();
		box.root = new GameObject("root");
		box.hide = new GameObject("hide");
		box.root.SetActive(false);
		box.title = new GameObject("title").AddComponent<UILabel>();
		box.message = new GameObject("message").AddComponent<UILabel>();
		box.okButton = new GameObject("ok").AddComponent<UIButtonMessage>();
		box.cancelButton = new GameObject("cancel").AddComponent<UIButtonMessage>();
		box.centerButton = new GameObject("center").AddComponent<UIButtonMessage>();
		EngineHost.RunFrames(1);
		init.firstLogin = !loggedInBefore;
		loggedInBefore = true;
		init.clientDataList = new List<ClientDataBase>();
		init.gameList = new List<GameBase>();

		// the config tables, from the bundle the server serves
		init.bundle = AssetBundle.CreateFromMemoryImmediate(new HttpClient().GetByteArrayAsync(server.Url + "cdn/GameDatas_AND.assetbundle").Result);
		ClientBaseConfig.Instance.Init();
		ClientDropData.Instance.Init();
		ClientSign.Instance.Init();
		ClientLanguageData.Instance.Init();
		init.clientDataList.ForEach(c => c.LoadConfig());

		bool loaded = false;
		ServerHelper.Instance.LoginWithDevice("device-" + Guid.NewGuid().ToString("N"), login =>
		{
			NetBase.LogicUrl = JsonUtil.DeserializeObject<ServerLoginFeedBack>(login.value).logicServer;
			ServerHelper.Instance.GetPlayerData(res =>
			{
				ServerPlayerDataFeedBack feed = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value);
				ServerPlayer.Instance.data = feed.player;
				ServerEat.Instance.InitData(feed.cdList);
				ServerSign.Instance.Init(feed.daily);
				GameActivities.Instance.InitNowTime(feed.serverTime);
				loaded = true;
			});
		});
		PumpUntil(() => loaded);
		GamePlayer.Instance.Init();
		GameEat.Instance.Init();
		GameSign.Instance.Init();
		GameEat.Instance.InitGameData();
		GameSign.Instance.InitGameData();
	}

	public void Dispose()
	{
		server?.Stop();
		ClientLanguageData.Instance.dic = null;
		EngineHost.Reset();
	}

	[Fact]
	public void EatingAtMealTimeAddsTheMealStamina()
	{
		Login(DateTime.Today.AddHours(12.5));

		GameEat.Instance.Eat(0);
		PumpUntil(() => GameEat.Instance.morning.HaveEat);

		Assert.Equal(60, ServerPlayer.Instance.data.stamina);
		Assert.Equal(60, GamePlayer.Instance.data.st);
		Assert.True(ServerEat.Instance.result[0]);
		Assert.False(GameEat.Instance.night.HaveEat);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void EatingOutsideMealTimeShowsTheErrorAndLeavesStamina()
	{
		Login(DateTime.Today.AddHours(10));

		GameEat.Instance.Eat(0);
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("It is not meal time now", box.message.text);
		Assert.Equal(30, ServerPlayer.Instance.data.stamina);
		Assert.False(ServerEat.Instance.result[0]);
		Assert.False(GameEat.Instance.morning.HaveEat);
	}

	[Fact]
	public void SigningInTakesTheDayDropOnceAndASecondTakeShowsTheError()
	{
		Login(DateTime.Now);
		Assert.True(GameSign.Instance.items[0].canGet);

		GameSign.Instance.SignIn();
		PumpUntil(() => GameSign.Instance.items[0].haveGot);

		// day 1 drops 100 gold (signin and drop tables)
		Assert.True(GameSign.Instance.sign);
		Assert.True(ServerSign.Instance.have_signin);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		GameSign.Instance.SignIn();
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("Today's award is already taken", box.message.text);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
	}
}
