using System;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The medal screen's combine, protection and wrest list, as its buttons call them, for a new player the
/// server stand-in knows (two of each of Me10001's two chips).
/// </summary>
public class MedalJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	public void Dispose()
	{
		game?.Dispose();
	}

	/// <summary>Logs a device in (a new one by default) and loads its player and medals as the login handler does.</summary>
	void Login(string name = null)
	{
		game = game ?? new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientLevelData.Instance, ClientMedalData.Instance }, typeof(GameHeart));
		game.Login(feed => ServerMedal.Instance.InitData(feed.medalQList, feed.medalChipList, feed.wasSettingCombineMedal, feed.protectedLeftTime), name: name);
		game.Init(GamePlayer.Instance, GameMedal.Instance);
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GameMedal.Instance.InitGameData();
	}

	GameMedalCtrl Medal => GameMedal.Instance.datas["Me10001"];

	[Fact]
	public void TheFirstCombineOfAMedalEndsAtOnceAndSpendsItsChips()
	{
		Login();
		Assert.False(GameMedal.Instance.wasSettingCombineMedal);

		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(() => Medal.level == 1);

		// medal_attr Me10001_0 gives 10 energy
		Assert.Equal(10, Medal.exp);
		Assert.False(Medal.wasCombine);
		Assert.Equal(new[] { 1, 1 }, Array.ConvertAll(Medal.chip, c => c.count));
		Assert.True(GameMedal.Instance.wasSettingCombineMedal);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void LaterCombinesStartTheMedalsCooldownAndOneRunningIsRefused()
	{
		Login();
		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(() => Medal.level == 1);

		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(() => Medal.wasCombine);
		Assert.Equal(3600, Medal.leftTime);
		Assert.Equal(1, Medal.level);
		Assert.False(box.root.activeSelf);

		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This medal is being combined already", box.message.text);
		Assert.Equal(new[] { 1, 1 }, Array.ConvertAll(Medal.chip, c => c.count));
	}

	/// <summary>A new player's medal combined to level 1, then combined again: the timed combine starts now on the server's clock.</summary>
	DateTime CombineTwice()
	{
		DateTime start = DateTime.Now;
		Login();
		game.server.Now = () => start;
		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(() => Medal.level == 1);
		GameMedal.Instance.MedalCombine("Me10001");
		PumpUntil(() => Medal.wasCombine);
		return start;
	}

	[Fact]
	public void ATimedCombineEndsOnlyOnceItsTimeIsUpOnTheServerClock()
	{
		DateTime start = CombineTwice();
		bool finished = false;
		GameMedal.Instance.gameMedalFinishMedalOkCallBack = () => finished = true;

		// the game table's medal_levelup_cooldown is 600 seconds
		game.server.Now = () => start.AddSeconds(599);
		GameMedal.Instance.FinishMedal("Me10001");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This medal is being combined already", box.message.text);
		Assert.False(finished);

		game.server.Now = () => start.AddSeconds(600);
		GameMedal.Instance.FinishMedal("Me10001");
		PumpUntil(() => finished);

		// medal_attr Me10001_1 gives 20 energy more; Me10001_2's value is 15
		Assert.Equal(2, Medal.level);
		Assert.Equal(30, Medal.exp);
		Assert.Equal(15, Medal.val);
		Assert.False(Medal.wasCombine);
		Assert.Equal(new[] { 0, 0 }, Array.ConvertAll(Medal.chip, c => c.count));
	}

	[Fact]
	public void AFinishedCombineRaisesTheMedalWithNoScreenListening()
	{
		DateTime start = CombineTwice();
		GameMedal.Instance.gameMedalFinishMedalOkCallBack = null;

		game.server.Now = () => start.AddSeconds(600);
		GameMedal.Instance.FinishMedal("Me10001");
		PumpUntil(QueueEmpty);

		Assert.Equal(2, Medal.level);
		Assert.Equal(30, Medal.exp);
		Assert.Equal(15, Medal.val);
		Assert.Equal(new[] { 0, 0 }, Array.ConvertAll(Medal.chip, c => c.count));
	}

	[Fact]
	public void AvoidingWarCostsTheLevelsBrandCostAndIsRefusedWhileProtected()
	{
		Login();
		GameMedal.Instance.AvoidWar();
		PumpUntil(() => GameMedal.Instance.protectLeftTime > 0);

		// medal_loot's first row: brandCost 1
		Assert.Equal(3600, GameMedal.Instance.protectLeftTime);
		Assert.Equal(999, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		GameMedal.Instance.AvoidWar();
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("You are protected already", box.message.text);
		Assert.Equal(999, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void TheWrestListOffersOtherPlayersHoldingTheChipButNotProtectedOnes()
	{
		Login("Rival");
		Login("Guarded");
		GameMedal.Instance.AvoidWar();
		PumpUntil(() => GameMedal.Instance.protectLeftTime > 0);
		// a device that has set no role: left out
		Login();
		Login();

		GameMedal.Instance.tempEnemyArray = null;
		GameMedal.Instance.GetMedalEnemyList("Me10001_1");
		PumpUntil(() => GameMedal.Instance.tempEnemyArray != null);

		ServerMedalEnemy enemy = Assert.Single(GameMedal.Instance.tempEnemyArray);
		Assert.Equal("Rival", enemy.name);
		Assert.Equal(1, enemy.level);
		Assert.Equal(new[] { "1" }, enemy.cardIds);
	}

	/// <summary>The board of a side of the fight, as the fight scene has them: one a team place.</summary>
	static void Boards(BattleSide side, int count)
	{
		for (int i = 0; i < count; i++)
		{
			BattleBoard b = new GameObject("Board" + i).AddComponent<BattleBoard>();
			b.transform.parent = side.transform;
			b.PrimaryTargetID = new[] { 1, 2, 3, 4, 5, 6 };
			b.Column = i + 1;
			side.BOARD.Add(b);
		}
	}

	[Fact]
	public void AWonWrestTakesTheChipFromTheRivalWithTheLevelsLoot()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientLevelData.Instance, ClientMedalData.Instance,
			ClientCardData.Instance, ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientCardAdvanceData.Instance,
			ClientDropData.Instance, ClientItemData.Instance, ClientAlmanacData.Instance }, typeof(GameHeart));
		Login("Rival");
		game.Login(feed =>
		{
			ServerMedal.Instance.InitData(feed.medalQList, feed.medalChipList, feed.wasSettingCombineMedal, feed.protectedLeftTime);
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerAlmanac.Instance.Init(feed.illustrationCBean);
		});
		game.Init(GamePlayer.Instance, GameMedal.Instance, GameCards.Instance, GameTeam.Instance, GameItemData.Instance, GameAlmanac.Instance);
		GameAlmanac.Instance.InitGameData();
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GameMedal.Instance.InitGameData();
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		GameMedal.Instance.tempEnemyArray = null;
		GameMedal.Instance.GetMedalEnemyList("Me10001_1");
		PumpUntil(() => GameMedal.Instance.tempEnemyArray != null);

		// the wrest screen's fight: GameMedal sets both teams' fight data, then closes the screen and loads the
		// fight scene, which this test has not (the close throws, after the data is set); the game's battle
		// code fights it out as the fight scene would
		GameMedal.Instance.tempClickMedal = Medal;
		GameMedal.Instance.tempClickChipId = "Me10001_1";
		GameMedal.Instance.GrabMedal("Me10001_1", GameMedal.Instance.tempEnemyArray[0].roleId);
		PumpUntil(QueueEmpty);
		Assert.Equal("Ca10001", HxSingleton<FightData>.Ins.enemyPVPFightDatas.fighters[0].cardid);
		BattleArea area = new GameObject("BattleArea").AddComponent<BattleArea>();
		area.PLAYER = new GameObject("P").AddComponent<PlayerArea>();
		area.ENEMY = new GameObject("E").AddComponent<EnemyArea>();
		Boards(area.PLAYER, 6);
		Boards(area.ENEMY, 6);
		PVPController fight = new GameObject("PVP").AddComponent<PVPController>();
		UnityEngine.Random.seed = 12345;
		BattleMonster monsters = HxSingleton<BattleMonster>.Ins;
		monsters.CreatePlayerMonster(BattleMonster.PlayerType.PVP);
		monsters.SearchEnemy(PetMaker.TYPE.PVP);
		monsters.PLAYER.PVPFormation();
		monsters.ENEMY.PVPFormation();
		area.PLAYER.Seat(monsters.PLAYER, area.ENEMY);
		area.ENEMY.Seat(monsters.ENEMY, area.PLAYER);
		for (int round = 0; round < 50 && area.PLAYER.IsAlive() && area.ENEMY.IsAlive(); round++)
		{
			fight.BattleReady();
			fight.BattleAction();
			fight.WaitForCheckResult();
		}
		Assert.True(area.PLAYER.IsAlive());
		Assert.False(area.ENEMY.IsAlive());

		GameMedal.Instance.SubmitMedalFightResult(true);
		PumpUntil(QueueEmpty);
		// the win takes the chip, with medal_loot's first row: 100 gold, 10 exp and Dr10001 (100 gold)
		Assert.Equal(3, Medal.chip[0].count);
		Assert.Equal(1200, ServerPlayer.Instance.data.gold);
		Assert.Equal(10, ServerPlayer.Instance.data.exp);
		Assert.False(box.root.activeSelf);
	}
}
