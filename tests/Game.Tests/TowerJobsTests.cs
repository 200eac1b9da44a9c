using System;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The elite stage's and the magnificent match's start, result and extra play, and the tower's start, floors won, climb lost,
/// properties bought and ranking, as their screens call them, for a new player the server stand-in knows.
/// </summary>
public class TowerJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	public void Dispose()
	{
		game?.Dispose();
	}

	/// <summary>Logs a new device in (naming its player when a name is given) and loads its player, stages, items and tower as the login handler does.</summary>
	void Login(string name = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientLanguageData.Instance, ClientBattleData.Instance,
			ClientMonsterData.Instance, ClientQuestData.Instance, ClientLevelData.Instance, ClientItemData.Instance }, typeof(PELTERIA_SceneManager));
		game.Login(feed =>
		{
			ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
			ServerBattle.Instance.InitGameData(feed.lastStage, feed.awardStageBonusList, feed.awardStageClearList,
				feed.elitePlayCount, feed.eliteBuyCount, feed.goldStageCount,
				feed.magnificentMatchBean.playCount, feed.magnificentMatchBean.buyCount);
			ServerBattle.Instance.InitData(feed.normalRecord);
			ServerTeam.Instance.Init();
			ServerItem.Instance.InitData(feed.packages.item);
			ServerCopter.Instance.InitData(feed.towerLoginMessageBean);
		}, name: name);
		game.Init(GamePlayer.Instance);
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		game.Init(GameBattles.Instance, GameQuestData.Instance);
		GameQuestData.Instance.InitGameData();
		game.Init(GameTeam.Instance, GameItemData.Instance, GameCopter.Instance);
		GameCopter.Instance.InitGameData();
		GameBattles.Instance.SetFirstEnterFieldID(string.Empty);
	}

	/// <summary>Wins a story field with one star, as its stage screen and fight do.</summary>
	void Clear(string fieldId)
	{
		GameBattles.Instance.EnterBattle("Ba10000", fieldId);
		PumpUntil(QueueEmpty);
		GameBattles.Instance.BattleWin("Ba10000", fieldId, 1);
		PumpUntil(() => GameBattles.Instance.GetStar("Ba10000", fieldId) > 0);
	}

	/// <summary>Enters the elite stage of Ba10000 as its screen's fight button does.</summary>
	void EnterElite()
	{
		ServerBattle.Instance.EnterEliteBattle("El10001");
		ServerBattle.Instance.EnterEliteId = "Ba10000";
		PumpUntil(QueueEmpty);
	}

	[Fact]
	public void TheEliteStageOpensOnceItsFieldIsClearedAndSetsUpItsWaves()
	{
		Login();

		EnterElite();
		Assert.True(box.root.activeSelf);
		Assert.Equal("Clear its stage first to open this elite stage", box.message.text);
		box.root.SetActive(false);

		Clear("Ba10000_1");
		Clear("Ba10000_2");
		Assert.Contains("Ba10000", GameBattles.Instance.GetTotialEliteBattle());
		EnterElite();

		// elite table: Mo10001 and Mo10002 at their positions, then Mo10002
		var waves = HxSingleton<FightData>.Ins.enemyPVEFightDatas;
		Assert.Equal(2, waves.Count);
		Assert.Equal("Mo10001", waves[0].fighters[1].id);
		Assert.Equal("Mo10002", waves[0].fighters[2].id);
		Assert.Equal("Mo10002", waves[1].fighters[2].id);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void WinningTheEliteStageTakesItsStaminaAndAPlayAndGivesExpAndItsDrop()
	{
		Login();
		Clear("Ba10000_1");
		Clear("Ba10000_2");
		EnterElite();
		int subSt = 0;
		ServerBattle.ServerEliteBattleOverCallBack ended = (drops, addExp, addGold, addLevel, st) => subSt = st;
		ServerBattle.Instance.serverEliteBattleOverCallBack += ended;

		ServerBattle.Instance.EliteBattleOver(1);
		PumpUntil(() => subSt != 0);
		ServerBattle.Instance.serverEliteBattleOverCallBack -= ended;

		// two fields of one stamina, the elite stage's ten; 10 + 12 + 30 exp; Dr10000 is one It10001
		Assert.Equal(-10, subSt);
		Assert.Equal(18, ServerPlayer.Instance.data.stamina);
		Assert.Equal(2, ServerBattle.Instance.eliteBattleCount);
		Assert.Equal(52, ServerPlayer.Instance.data.exp);
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
	}

	[Fact]
	public void BuyingAnElitePlayCostsTheGemsOfTheFirstPrice()
	{
		Login();

		ServerBattle.Instance.BuyEliteBattleCount();
		PumpUntil(QueueEmpty);

		// specFieldCosts [10, 20, 30]
		Assert.Equal(4, ServerBattle.Instance.eliteBattleCount);
		Assert.Equal(1, ServerBattle.Instance.eliteBattleBuyCount);
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void StartingTheTowerBeginsAClimbUntilTheDaysChallengesAreUsed()
	{
		Login();
		Assert.True(GameCopter.Instance.IfShowStartPanel());
		int started = 0;
		GameCopter.GameStartCopterOkCallBack ok = () => started++;
		GameCopter.Instance.gameStartCopterOkCallBack += ok;

		for (int i = 0; i < 4; i++)
		{
			GameCopter.Instance.StartCopter();
			PumpUntil(QueueEmpty);
		}
		GameCopter.Instance.gameStartCopterOkCallBack -= ok;

		// tower_times is 3
		Assert.Equal(3, started);
		Assert.False(GameCopter.Instance.IfShowStartPanel());
		Assert.Equal(1, GameCopter.Instance.tower.floor);
		Assert.True(box.root.activeSelf);
		Assert.Equal("No tower challenges left today", box.message.text);
	}

	[Fact]
	public void WinningTowerFloorsGivesPointsEnergyAndTheFifthFloorsRecordDrop()
	{
		Login();
		GameCopter.Instance.StartCopter();
		PumpUntil(QueueEmpty);

		for (int i = 0; i < 5; i++)
		{
			GameCopter.Instance.CopterWin(ChallengeDifficulty.Difficult, 3);
			PumpUntil(QueueEmpty);
		}

		// tower_markup gives the hard difficulty 20 a star; tower_award "5" gives it Dr10000
		Assert.True(GameCopter.Instance.isCopterWin);
		Assert.Equal(6, GameCopter.Instance.tower.floor);
		Assert.Equal(6, GameCopter.Instance.tower.maxFloor);
		Assert.Equal(300, GameCopter.Instance.tower.point);
		Assert.Equal(15, GameCopter.Instance.tower.energy);
		Assert.Equal("It10001", Assert.Single(GameCopter.Instance.tower.recordDrop).id);
	}

	[Fact]
	public void LosingATowerFloorEndsTheClimbAndKeepsTheTopFloor()
	{
		Login();
		GameCopter.Instance.StartCopter();
		PumpUntil(QueueEmpty);
		GameCopter.Instance.CopterWin(ChallengeDifficulty.Normal, 2);
		PumpUntil(QueueEmpty);

		GameCopter.Instance.CopterFailure();
		PumpUntil(QueueEmpty);

		Assert.False(GameCopter.Instance.isCopterWin);
		Assert.True(GameCopter.Instance.IfShowStartPanel());
		Assert.Equal(2, GameCopter.Instance.tower.challengeNum);
		Assert.Equal(2, GameCopter.Instance.tower.maxFloor);
		Assert.Equal(10, GameCopter.Instance.tower.maxPoint);
	}

	/// <summary>Enters the magnificent match as its screen's fight button does.</summary>
	void EnterMatch()
	{
		ServerBattle.Instance.EnterFlashyMatch("Ma10001");
		ServerBattle.Instance.EnterEliteId = "Ma10001";
		PumpUntil(QueueEmpty);
	}

	/// <summary>Ends the entered match as its fight does, until the result handler has run.</summary>
	int EndMatch(int state)
	{
		int subSt = 0;
		ServerBattle.ServerFlashyMatchOverCallBack ended = (drops, addExp, addGold, addLevel, st) => subSt = st;
		ServerBattle.Instance.serverFlashyMatchOverCallBack += ended;
		ServerBattle.Instance.FlashyMatchOver(state);
		PumpUntil(() => subSt != 0);
		ServerBattle.Instance.serverFlashyMatchOverCallBack -= ended;
		return subSt;
	}

	[Fact]
	public void WinningTheMagnificentMatchSetsUpItsWavesThenTakesStaminaAndAPlayForExpAndItsDrop()
	{
		Login();
		EnterMatch();

		// magnificent_match: Mo10001, then Mo10002, at their positions
		var waves = HxSingleton<FightData>.Ins.enemyPVEFightDatas;
		Assert.Equal(2, waves.Count);
		Assert.Equal("Mo10001", waves[0].fighters[1].id);
		Assert.Equal("Mo10002", waves[1].fighters[2].id);

		Assert.Equal(-10, EndMatch(1));
		Assert.Equal(20, ServerPlayer.Instance.data.stamina);
		Assert.Equal(2, ServerBattle.Instance.matchCount);
		Assert.Equal(50, ServerPlayer.Instance.data.exp);
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
	}

	[Fact]
	public void LosingTheMagnificentMatchTakesItsStaminaAndKeepsThePlay()
	{
		Login();
		EnterMatch();

		Assert.Equal(-10, EndMatch(0));

		Assert.Equal(20, ServerPlayer.Instance.data.stamina);
		Assert.Equal(3, ServerBattle.Instance.matchCount);
		Assert.Equal(0, ServerPlayer.Instance.data.exp);
	}

	[Fact]
	public void BuyingAMatchPlayCostsTheFirstPriceOnceADayAtVipZero()
	{
		Login();

		ServerBattle.Instance.BuyFlashyMatchCount();
		PumpUntil(QueueEmpty);

		// magnificent_match_price [10, 20, 40]
		Assert.Equal(4, ServerBattle.Instance.matchCount);
		Assert.Equal(1, ServerBattle.Instance.matchBuyCount);
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);

		// the vip table's row 33 allows one buy at vip 0 (the screen checks that before it asks)
		ServerBattle.Instance.BuyFlashyMatchCount();
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("No more plays can be bought today", box.message.text);
	}

	[Fact]
	public void APropertyOfferIsBoughtWithTheClimbsEnergy()
	{
		Login();
		GameCopter.Instance.StartCopter();
		PumpUntil(QueueEmpty);
		// eleven floors of three stars: 33 energy, and the twelfth floor's three offers
		for (int i = 0; i < 11; i++)
		{
			GameCopter.Instance.CopterWin(ChallengeDifficulty.Normal, 3);
			PumpUntil(QueueEmpty);
		}
		int offer = GameCopter.Instance.tower.additionalProperties[1];
		Assert.Contains(offer, new[] { 2, 10, 20 });

		GameCopter.Instance.AddProperty(EnhanceType.Wisdom, true);
		PumpUntil(QueueEmpty);

		Assert.Equal(offer, GameCopter.Instance.tower.intelligence);
		Assert.Equal(33 - ClientCopter.Instance.GetCostEnergyToExchangeProperty(offer), GameCopter.Instance.tower.energy);
		Assert.Null(GameCopter.Instance.tower.additionalProperties);
		Assert.False(box.root.activeSelf);

		// the offers are gone once one is taken
		GameCopter.Instance.AddProperty(EnhanceType.Strength, true);
		PumpUntil(QueueEmpty);
		Assert.Equal("Not enough energy", box.message.text);
		Assert.Equal(0, GameCopter.Instance.tower.strength);
	}

	[Fact]
	public void TheTowerRankingListsTheLevelGroupsPlayersByTopFloor()
	{
		Login("First");
		string first = ServerPlayer.Instance.data.playerId;
		GameCopter.Instance.StartCopter();
		PumpUntil(QueueEmpty);
		GameCopter.Instance.CopterWin(ChallengeDifficulty.Normal, 1);
		PumpUntil(QueueEmpty);
		// a device that has set no role is left out
		game.Login(feed => { });
		game.Login(feed => ServerCopter.Instance.InitData(feed.towerLoginMessageBean), name: "Second");
		GameCopter.Instance.towerRankDic.Clear();

		GameCopter.Instance.GetTowerRankInfo(TowerRankType.ONE);
		GameCopter.Instance.GetTowerRankInfo(TowerRankType.TWO);
		PumpUntil(QueueEmpty);

		// both named players are level 1 (group 30): the first reached floor 2
		TowerRankFeedBack ranking = GameCopter.Instance.towerRankDic[TowerRankType.ONE];
		Assert.Equal(2, ranking.towerRankList.Count);
		Assert.Equal(first, ranking.towerRankList[0].playerId);
		Assert.Equal(2, ranking.towerRankList[0].maxFloor);
		Assert.Equal(2, ranking.rank);
		Assert.Empty(GameCopter.Instance.towerRankDic[TowerRankType.TWO].towerRankList);
		Assert.Equal(0, GameCopter.Instance.selfRankPos);
	}
}
