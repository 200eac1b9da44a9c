using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// A story stage's start and result, its awards, buying its plays and sweeping it, the gold stage, the main
/// quest's award and the daily tasks, as their screens call them, for a new player the server stand-in knows.
/// </summary>
public class StageJobsTests : IDisposable
{
	LoggedInGame game;
	string uid;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in (at the player level given, set on the server first) and loads its player, stages, quests and items as the login handler does.</summary>
	void Login(int playerLevel = 1)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientLanguageData.Instance, ClientBattleData.Instance,
			ClientMonsterData.Instance, ClientQuestData.Instance, ClientLevelData.Instance, ClientItemData.Instance });
		game.Login(feed =>
		{
			ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
			ServerBattle.Instance.InitGameData(feed.lastStage, feed.awardStageBonusList, feed.awardStageClearList,
				feed.elitePlayCount, feed.eliteBuyCount, feed.goldStageCount,
				feed.magnificentMatchBean.playCount, feed.magnificentMatchBean.buyCount);
			ServerBattle.Instance.InitData(feed.normalRecord);
			ServerTeam.Instance.Init();
			ServerItem.Instance.InitData(feed.packages.item);
		}, loggedIn: id =>
		{
			uid = id;
			ServerData()["level"] = playerLevel;
		});
		game.Init(GamePlayer.Instance);
		// the level GamePlayer.InitGameData copies (its avatar part needs the UI manager's icon)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		game.Init(GameBattles.Instance, GameQuestData.Instance);
		GameQuestData.Instance.InitGameData();
		game.Init(GameTeam.Instance, GameItemData.Instance);
		GameBattles.Instance.SetFirstEnterFieldID(string.Empty);
	}

	/// <summary>The player's data as the server stand-in keeps it.</summary>
	JsonNode ServerData()
	{
		return game.PlayerOnServer(uid)["player"];
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	/// <summary>Enters the field as its stage screen does and fights to the given stars.</summary>
	void Play(string fieldId, int stars)
	{
		string battleId = fieldId.Split('_')[0];
		GameBattles.Instance.EnterBattle(battleId, fieldId);
		PumpUntil(QueueEmpty);
		int played = ServerBattle.Instance.GetFieldNowCount(battleId, fieldId);
		GameBattles.Instance.BattleWin(battleId, fieldId, stars);
		PumpUntil(() => stars <= 0 ? QueueEmpty() : ServerBattle.Instance.GetFieldNowCount(battleId, fieldId) > played);
	}

	/// <summary>Makes a request as the screen does and pumps until its handler has run.</summary>
	static void Send(Action request)
	{
		request();
		PumpUntil(QueueEmpty);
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

	[Fact]
	public void TheStageAwardsNeedTheirStarsAndAreGivenOnce()
	{
		Login();
		Play("Ba10000_1", 3);
		Play("Ba10000_2", 3);

		// the full-star award (reward Dr10000: It10001), the clear award (rewardStage Dr10001: 100 gold)
		Send(() => ServerBattle.Instance.GetBattleFullStarAward("Ba10000"));
		Send(() => ServerBattle.Instance.GetBattleClearAward("Ba10000"));
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
		Assert.Equal(1300, ServerPlayer.Instance.data.gold);
		Assert.False(GameBattles.Instance.BattleCanGetFullStarAward("Ba10000"));
		Assert.False(box.root.activeSelf);

		Send(() => ServerBattle.Instance.GetBattleClearAward("Ba10000"));
		Assert.Equal("This award is already taken", box.message.text);
		// Ba10001's clear award needs a star on its last field
		Send(() => ServerBattle.Instance.GetBattleClearAward("Ba10001"));
		Assert.Equal("Not enough stars for this award", box.message.text);
		Assert.Equal(1300, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void BuyingPlaysOfAFieldCostsTheScreensGemsOncePerVipAllowance()
	{
		Login();
		Play("Ba10000_1", 1);

		Send(() => ServerBattle.Instance.BuyBattleFiveCount("Ba10000_1"));
		// price 2: (0 * 5 + 15) * 2 gems for five more plays
		Assert.Equal(20, ServerPlayer.Instance.data.gem);
		Assert.Equal(5, ServerBattle.Instance.GetBattleBuyCount("Ba10000", "Ba10000_1"));
		Assert.False(box.root.activeSelf);

		// the vip table's row 16 allows one buy at vip 0
		Send(() => ServerBattle.Instance.BuyBattleFiveCount("Ba10000_1"));
		Assert.True(box.root.activeSelf);
		Assert.Equal("No more plays of this stage can be bought today", box.message.text);
	}

	[Fact]
	public void SweepingAThreeStarFieldAtLevelTenGivesEachRunsDropAndExp()
	{
		Login(10);
		Play("Ba10000_1", 3);
		List<List<DropCtrl>> runs = null;
		ServerBattle.ServerBattleQuickFightCallBack swept = (field, drops) => runs = drops;
		ServerBattle.Instance.serverBattleQuickFightCallBack += swept;

		Send(() => ServerBattle.Instance.QuickFight("Ba10000_1", 3));
		ServerBattle.Instance.serverBattleQuickFightCallBack -= swept;

		// each run: one stamina, 10 exp, Dr10001's 100 gold
		Assert.Equal(3, runs.Count);
		Assert.All(runs, r => Assert.Equal(100, Assert.Single(r).count));
		Assert.Equal(1400, ServerPlayer.Instance.data.gold);
		Assert.Equal(1400, GamePlayer.Instance.data.money);
		Assert.Equal(26, ServerPlayer.Instance.data.stamina);
		Assert.Equal(40, ServerPlayer.Instance.data.exp);
		Assert.Equal(4, ServerBattle.Instance.GetFieldNowCount("Ba10000", "Ba10000_1"));

		// ten plays a day: six are left
		Send(() => ServerBattle.Instance.QuickFight("Ba10000_1", 7));
		Assert.Equal("No plays of this stage left today", box.message.text);
		Assert.Equal(1400, ServerPlayer.Instance.data.gold);
	}

	/// <summary>The sweep's result list, scrolled once per panel past the third, ends with its last panel's bottom just in view.</summary>
	[Fact]
	public void TheSweepsResultListScrollsItsLastPanelJustIntoView()
	{
		Login(10);
		Play("Ba10000_1", 3);
		List<List<DropCtrl>> runs = null;
		ServerBattle.ServerBattleQuickFightCallBack swept = (field, drops) => runs = drops;
		ServerBattle.Instance.serverBattleQuickFightCallBack += swept;
		Send(() => ServerBattle.Instance.QuickFight("Ba10000_1", 7));
		ServerBattle.Instance.serverBattleQuickFightCallBack -= swept;

		// the screen as its prefab makes it: the panels' root at y 190, its scroll tween idle
		GameUI_BattleQuickFightUI list = new UnityEngine.GameObject("GameUI_BattleQuickFightUI").AddComponent<GameUI_BattleQuickFightUI>();
		list.childRoot = new UnityEngine.GameObject("childRoot").transform;
		list.childRoot.localPosition = new UnityEngine.Vector3(0f, 190f, 0f);
		list.childRoot.gameObject.AddComponent<TweenPosition>().enabled = false;
		list.moveColl = new UnityEngine.GameObject("moveColl");
		list.bt_Ok = new UnityEngine.GameObject("bt_Ok");
		list.prefab_result = new UnityEngine.GameObject("result");
		list.prefab_result.SetActive(false);
		GameUI_Ctrl_BattleQuickResults result = list.prefab_result.AddComponent<GameUI_Ctrl_BattleQuickResults>();
		result.label_Count = new UnityEngine.GameObject("count").AddComponent<UILabel>();
		result.label_ExpCount = new UnityEngine.GameObject("exp").AddComponent<UILabel>();
		result.label_GoldCount = new UnityEngine.GameObject("gold").AddComponent<UILabel>();
		result.bg = new UnityEngine.GameObject("bg").transform;
		list.Init("Ba10000_1", runs);
		PumpUntil(() => list.bt_Ok.activeSelf && !list.childRoot.GetComponent<TweenPosition>().enabled);

		// seven gold-only panels 190 apart: the last one's bottom at -1330 is raised to -570
		Assert.Equal(950f, list.childRoot.localPosition.y);
	}

	[Fact]
	public void TheGoldStageOpensAfterItsFieldAndAWinGivesItsGoldAndCrystal()
	{
		Login();
		Assert.Equal(3, ServerBattle.Instance.goldBattleCount);
		Send(() => ServerBattle.Instance.EnterGoldBattle("Go10001"));
		Assert.Equal("Clear its stage first to open this elite stage", box.message.text);
		box.root.SetActive(false);
		Play("Ba10000_1", 1);
		Play("Ba10000_2", 1);

		Send(() => ServerBattle.Instance.EnterGoldBattle("Go10001"));
		// gold_stage: one wave of Mo10001 and Mo10002 at their positions
		FightDataCtrl wave = Assert.Single(HxSingleton<FightData>.Ins.enemyPVEFightDatas);
		Assert.Equal("Mo10001", wave.fighters[1].id);
		Assert.Equal("Mo10002", wave.fighters[2].id);
		int[] gains = null;
		ServerBattle.EndGoldBattleOKCallBack ended = (gold, crystal) => gains = new[] { gold, crystal };
		ServerBattle.Instance.endGoldBattleOKCallBack += ended;
		Send(() => ServerBattle.Instance.EndGoldBattle(true));
		ServerBattle.Instance.endGoldBattleOKCallBack -= ended;

		// its drop Dr10001 (100 gold) and 5 crystal, for a play and no stamina (the client counts none)
		Assert.Equal(new[] { 100, 5 }, gains);
		Assert.Equal(1300, ServerPlayer.Instance.data.gold);
		Assert.Equal(5, ServerPlayer.Instance.data.crystal);
		Assert.Equal(2, ServerBattle.Instance.goldBattleCount);
		Assert.False(box.root.activeSelf);
		Assert.Equal(28, ServerPlayer.Instance.data.stamina);
		// a login again reads the server's stamina: the same
		game.Login(feed => { }, game.init.deviceId);
		Assert.Equal(28, ServerPlayer.Instance.data.stamina);
	}

	[Fact]
	public void AFieldsFightFindsAnInfectedMonsterByTheFieldsChance()
	{
		Login();
		ServerInfect.Instance.triggerInfect = null;
		Play("Ba10000_1", 1);
		Play("Ba10000_2", 1);
		Assert.Null(ServerInfect.Instance.triggerInfect);

		// dungeon table: Ba10001_1's infectProbability is 100; infect_monster has Mo10001 for level 39 and below
		Play("Ba10001_1", 1);
		Assert.Equal("Mo10001", ServerInfect.Instance.triggerInfect.monsterId);
		Assert.Equal(InfectTriggerType.fight, ServerInfect.Instance.triggerType);
		Assert.False(string.IsNullOrEmpty(ServerInfect.Instance.triggerInfect.messageId));
	}

	/// <summary>
	/// Entering a stage at full stamina starts the stamina's recovery countdown, which the game's own thread counts down
	/// each second (past its checks of the training slots). The game starts itself: a process of its own.
	/// </summary>
	[Fact]
	public void EnteringAStageAtFullStaminaStartsTheCountdownTheGamesThreadCounts()
	{
		if (!InOwnProcess(typeof(StageJobsTests)))
		{
			return;
		}
		game = Started();
		Assert.Equal(30, ServerPlayer.Instance.data.stamina);
		Send(() => GameBattles.Instance.EnterBattle("Ba10000", "Ba10000_1"));
		Assert.Equal(29, ServerPlayer.Instance.data.stamina);
		PumpUntil(() => GamePlayer.Instance.data.staminaRecoverTime < 1799);
	}

	/// <summary>
	/// A win that levels the player up in the city while the infected monster an earlier fight found is pending: the
	/// guidance of the start's Lobby opens the level-up alert, and the result goes on (its stars, the end's callback,
	/// the monster this fight finds). The game loads its tables and the player's data itself: a process of its own.
	/// </summary>
	[Fact]
	public void AWinThatLevelsUpWithAMonsterPendingKeepsItsResult()
	{
		if (!InOwnProcess(typeof(StageJobsTests)))
		{
			return;
		}
		game = Started();
		uid = GamePlayer.Instance.data.playerId;
		Play("Ba10000_1", 1);
		Play("Ba10000_2", 1);
		// Ba10001_1's infectProbability is 100
		Play("Ba10001_1", 1);
		string pending = ServerInfect.Instance.triggerInfect.messageId;
		Program.AddPrefabs();
		Program.CreateCityScene();
		Program.CreateLobbyScene();
		// back in the city, as the scene manager records it
		HxSingleton<SceneManager>.Ins.NowScene = "City";
		// exp past the next level's
		ServerData()["exp"] = 1000000;
		int stars = 0;
		GameBattles.GameBattleEndCallBack ended = (gold, exp, level, field, star, drops) => stars = star;
		GameBattles.Instance.gameBattleEndCallBack += ended;

		Play("Ba10001_1", 3);

		Assert.True(ServerPlayer.Instance.data.level > 1);
		Assert.Same(GameUI_Con_GodTrigger.Ins.transform, GameUI_GameGodTrigger.Ins.transform.parent);
		Assert.Equal(3, stars);
		Assert.Equal(3, GameBattles.Instance.GetStar("Ba10001", "Ba10001_1"));
		Assert.NotEqual(pending, ServerInfect.Instance.triggerInfect.messageId);
	}
}
