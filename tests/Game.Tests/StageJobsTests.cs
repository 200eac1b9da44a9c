using System;
using System.Collections.Generic;
using Xunit;
using static LoggedInGame;

/// <summary>
/// A story stage's start and result, the main quest's award and the daily tasks, as their screens
/// call them, for a new player the server stand-in knows.
/// </summary>
public class StageJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in and loads its player, stages, quests and items as the login handler does.</summary>
	void Login()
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
		});
		game.Init(GamePlayer.Instance);
		// the level GamePlayer.InitGameData copies (its avatar part needs the UI manager's icon)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		game.Init(GameBattles.Instance, GameQuestData.Instance);
		GameQuestData.Instance.InitGameData();
		game.Init(GameTeam.Instance, GameItemData.Instance);
		GameBattles.Instance.SetFirstEnterFieldID(string.Empty);
	}

	public void Dispose()
	{
		game?.Dispose();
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
