using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// A story stage's start and result, the main quest's award and the daily tasks, as their screens
/// call them, for a new player the server stand-in knows.
/// </summary>
public class StageJobsTests : IDisposable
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

	static bool QueueEmpty()
	{
		return NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0;
	}

	/// <summary>Logs a new device in and loads its player, stages, quests and items as the login handler does.</summary>
	void Login()
	{
		EngineHost.Reset();
		// the key MainThread picks for the counts it keeps hidden
		MainThread.keyVal = 7;
		server = GameServer.Start(0);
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

		init.bundle = AssetBundle.CreateFromMemoryImmediate(new HttpClient().GetByteArrayAsync(server.Url + "cdn/GameDatas_AND.assetbundle").Result);
		ClientBaseConfig.Instance.Init();
		ClientDropData.Instance.Init();
		ClientLanguageData.Instance.Init();
		ClientBattleData.Instance.Init();
		ClientMonsterData.Instance.Init();
		ClientQuestData.Instance.Init();
		ClientLevelData.Instance.Init();
		ClientItemData.Instance.Init();
		init.clientDataList.ForEach(c => c.LoadConfig());

		bool loaded = false;
		ServerHelper.Instance.LoginWithDevice("device-" + Guid.NewGuid().ToString("N"), login =>
		{
			NetBase.LogicUrl = JsonUtil.DeserializeObject<ServerLoginFeedBack>(login.value).logicServer;
			ServerHelper.Instance.GetPlayerData(res =>
			{
				ServerPlayerDataFeedBack feed = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value);
				ServerPlayer.Instance.data = feed.player;
				ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
				ServerBattle.Instance.InitGameData(feed.lastStage, feed.awardStageBonusList, feed.awardStageClearList,
					feed.elitePlayCount, feed.eliteBuyCount, feed.goldStageCount,
					feed.magnificentMatchBean.playCount, feed.magnificentMatchBean.buyCount);
				ServerBattle.Instance.InitData(feed.normalRecord);
				ServerTeam.Instance.Init();
				ServerItem.Instance.InitData(feed.packages.item);
				loaded = true;
			});
		});
		PumpUntil(() => loaded);
		GamePlayer.Instance.Init();
		// the level GamePlayer.InitGameData copies (its avatar part needs the UI manager's icon)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GameBattles.Instance.Init();
		GameQuestData.Instance.Init();
		GameQuestData.Instance.InitGameData();
		GameTeam.Instance.Init();
		GameItemData.Instance.Init();
		GameBattles.Instance.SetFirstEnterFieldID(string.Empty);
	}

	public void Dispose()
	{
		server?.Stop();
		ClientLanguageData.Instance.dic = null;
		EngineHost.Reset();
	}

	/// <summary>Enters the field as its stage screen does and fights to the given stars.</summary>
	void Play(string fieldId, int stars)
	{
		GameBattles.Instance.EnterBattle("Ba10000", fieldId);
		PumpUntil(QueueEmpty);
		int played = ServerBattle.Instance.GetFieldNowCount("Ba10000", fieldId);
		GameBattles.Instance.BattleWin("Ba10000", fieldId, stars);
		PumpUntil(() => stars <= 0 ? QueueEmpty() : ServerBattle.Instance.GetFieldNowCount("Ba10000", fieldId) > played);
	}

	[Fact]
	public void EnteringAStageCostsStaminaAndSetsUpItsWavesAndALossGivesItBack()
	{
		Login();

		GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1");
		PumpUntil(QueueEmpty);

		// dungeon table: one stamina, two waves (Mo10001; Mo10001 and Mo10002 at their positions)
		Assert.Equal(29, ServerPlayer.Instance.data.stamina);
		List<FightDataCtrl> waves = HxSingleton<FightData>.Ins.enemyPVEFightDatas;
		Assert.Equal(2, waves.Count);
		Assert.Equal("Mo10001", waves[1].fighters[1].id);
		Assert.Equal("Mo10002", waves[1].fighters[2].id);
		Assert.Equal("Ba10000", HxSingleton<Stage>.Ins.BattleID);

		GameBattles.Instance.BattleWin("Ba10000", "Ba10000_1", 0);
		PumpUntil(QueueEmpty);
		Assert.Equal(30, ServerPlayer.Instance.data.stamina);
		Assert.Equal(0, GameBattles.Instance.GetStar("Ba10000", "Ba10000_1"));

		// the field after the newest opened is refused
		GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_2");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This stage is not open yet", box.message.text);
		Assert.Equal(30, ServerPlayer.Instance.data.stamina);
	}

	[Fact]
	public void WinningAStageGivesItsDropAndExpRecordsStarsFinishesTheQuestAndOpensTheNext()
	{
		Login();
		int stars = 0;
		GameBattles.GameBattleEndCallBack ended = (gold, exp, level, field, star, drops) => stars = star;
		GameBattles.Instance.gameBattleEndCallBack += ended;

		Play("Ba10000_1", 3);
		GameBattles.Instance.gameBattleEndCallBack -= ended;

		// Dr10001 drops 100 gold, the field gives 10 exp
		Assert.Equal(3, stars);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.Equal(10, ServerPlayer.Instance.data.exp);
		Assert.Equal(29, ServerPlayer.Instance.data.stamina);
		Assert.Equal(3, GameBattles.Instance.GetStar("Ba10000", "Ba10000_1"));
		Assert.Equal("Ba10000_2", GameBattles.Instance.nowLastFieldId);
		// Rw10000 (win Ba10000_1) is done and waits for its award; Rw10001 follows
		Assert.Contains("Rw10000", ServerQuest.Instance.mainQuest_Award);
		Assert.Equal("Rw10001", GameQuestData.Instance.current_MainQuest.id);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void TheFinishedMainQuestGivesItsAwardAndAnUnfinishedOneShowsTheError()
	{
		Login();
		Play("Ba10000_1", 2);

		ServerQuest.Instance.AwardMainQuest("Rw10000");
		PumpUntil(() => ServerQuest.Instance.mainQuest_Award.Count == 0);

		// Dr10000 is one It10001
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
		Assert.Equal(1, GameItemData.Instance.datas["It10001"].count);
		Assert.False(box.root.activeSelf);

		ServerQuest.Instance.AwardMainQuest("Rw10001");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The quest is not finished yet", box.message.text);
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
	}

	[Fact]
	public void DailyTaskPointsComeFromWinsAndTheChestOpensOnlyOnceTheyAreReached()
	{
		Login();
		ServerDailyQuestDataCtrl daily = null;
		ServerQuest.DailyQuestRefreshDataCallBack refreshed = d => daily = d;
		ServerQuest.Instance.dailyQuestRefreshDataCallBack += refreshed;

		// chest "1" needs 10 points: three wins (daily_task_config type 1)
		ServerQuest.Instance.GetAwardDailyQuest("1");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The quest is not finished yet", box.message.text);
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
		box.root.SetActive(false);

		for (int i = 0; i < 3; i++)
		{
			Play("Ba10000_1", 1);
		}
		ServerQuest.Instance.DailyQuestRefreshData();
		PumpUntil(() => daily != null);
		ServerQuest.Instance.dailyQuestRefreshDataCallBack -= refreshed;
		Assert.Equal(10, daily.point);
		Assert.Equal(3, daily.dailyTaskBeans[0].count);
		Assert.Empty(daily.isAwards);

		ServerQuest.Instance.GetAwardDailyQuest("1");
		PumpUntil(QueueEmpty);
		// three wins of 100 gold, then the chest's 100
		Assert.Equal(1400, ServerPlayer.Instance.data.gold);
		Assert.Equal(1400, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);
	}
}
