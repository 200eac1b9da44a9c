using System;
using System.Linq;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Catching a pet in a catch field and exploring the city, as their screens call them, for a new player
/// the server stand-in knows (two pet slots open, one master ball, five explores a round).
/// </summary>
public class CatchJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in (naming its player when a name is given) and loads its pets, team, items, catch state and explores as the login handlers do.</summary>
	void Login(string name = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientLevelData.Instance, ClientCardData.Instance,
			ClientCardExp.Instance, ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientItemData.Instance,
			ClientMonsterData.Instance, ClientPetCaptrue.Instance, ClientExploreCritData.Instance, ClientSystemBoardData.Instance }, typeof(GameHeart));
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerPetCaptrue.Instance.InitData(feed.catchLoginBean);
			ServerExplore.Instance.InitData(feed.cdList);
		}, name: name);
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameItemData.Instance);
		// GameAlmanac subscribes to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		GameItemData.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	/// <summary>Enters the border field and wins its fight, as the catch screen and the fight's end do; gives the kept pet.</summary>
	ServerCaptruePetCtrl MeetAndBeat()
	{
		ServerPetCaptrue.Instance.CaptrueEnterField("margin");
		PumpUntil(() => ServerPetCaptrue.Instance.data_Field[0].playCount == 1);
		ServerPetCaptrue.Instance.CaptrueFieldOver(true);
		PumpUntil(() => ServerPetCaptrue.Instance.data_Pet.Count == 1);
		return ServerPetCaptrue.Instance.data_Pet.Values.Single();
	}

	[Fact]
	public void EnteringACatchFieldMeetsItsPetAndWinningKeepsIt()
	{
		Login();
		ServerPetCaptrue.Instance.CaptrueEnterField("margin");
		PumpUntil(() => ServerPetCaptrue.Instance.data_Field[0].playCount == 1);

		// catch_pet: Mo10001 (at position 1) is the border's only pet
		Assert.Equal("Mo10001", HxSingleton<FightData>.Ins.enemyPVEFightDatas[0].fighters[1].id);
		Assert.Equal(299, ServerPetCaptrue.Instance.data_Field[0].residueCount);

		int result = -1;
		ServerPetCaptrue.ServerCaptrueFieldOverCallBack over = (r, id) => result = r;
		ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack += over;
		ServerPetCaptrue.Instance.CaptrueFieldOver(true);
		PumpUntil(() => result != -1);
		ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack -= over;

		ServerCaptruePetCtrl pet = ServerPetCaptrue.Instance.data_Pet.Values.Single();
		Assert.Equal(1, result);
		Assert.Equal("Ca10001", pet.cardId);
		Assert.Equal("Mo10001", pet.clientId);
		Assert.Equal(0, pet.tired);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void BuyingAPlayOfAFieldCostsGemsAndGivesThePlayBackUpToTheVipsCount()
	{
		Login();
		ServerPetCaptrue.Instance.CaptrueEnterField("margin");
		PumpUntil(() => ServerPetCaptrue.Instance.data_Field[0].playCount == 1);

		// the first field's play costs 20 gems; vip 0 may buy one (vip row 29)
		ServerPetCaptrue.Instance.BuyEnterFieldCount("margin");
		PumpUntil(() => ServerPetCaptrue.Instance.data_Field[0].buyCount == 1);
		Assert.Equal(0, ServerPetCaptrue.Instance.data_Field[0].playCount);
		Assert.Equal(30, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);

		ServerPetCaptrue.Instance.BuyEnterFieldCount("margin");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal(30, ServerPlayer.Instance.data.gem);
		Assert.Equal(1, ServerPetCaptrue.Instance.data_Field[0].buyCount);
	}

	[Fact]
	public void BuyingACriticalStepCostsItsGemsUpToTheVipsCount()
	{
		Login();
		int errors = 0;
		ServerExplore.UpgradeExploreCriticalErrorCallBack refused = () => errors++;
		ServerExplore.Instance.upgradeExploreCriticalErrorCallBack += refused;

		// explore_critical: the first step costs 10 gems; vip 0 may buy one (vip row 23)
		ServerExplore.Instance.DoUpgradeExploreCritical();
		PumpUntil(() => ServerExplore.Instance.critCount == 1);
		Assert.Equal(40, ServerPlayer.Instance.data.gem);

		ServerExplore.Instance.DoUpgradeExploreCritical();
		PumpUntil(() => errors == 1);
		ServerExplore.Instance.upgradeExploreCriticalErrorCallBack -= refused;
		Assert.True(box.root.activeSelf);
		Assert.Equal(1, ServerExplore.Instance.critCount);
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void AMasterBallMakesTheKeptPetACardAndAMissingBallShowsTheError()
	{
		Login("Mia");
		ServerCaptruePetCtrl pet = MeetAndBeat();
		int cards = GameCards.Instance.dic.Count;

		// the player has no normal ball
		ServerPetCaptrue.Instance.DoPetCaptrue(pet.InsId, (int)eCaptrueBallType.NORMAL);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough items", box.message.text);
		Assert.True(ServerPetCaptrue.Instance.data_Pet.ContainsKey(pet.InsId));
		box.root.SetActive(false);

		// Mo10001's grand ball always catches
		ServerPetCaptrue.Instance.DoPetCaptrue(pet.InsId, (int)eCaptrueBallType.MASTER);
		PumpUntil(() => ServerPetCaptrue.Instance.data_Pet.Count == 0);
		Assert.Equal(cards + 1, GameCards.Instance.dic.Count);
		Assert.Equal(2, GameCards.Instance.dic.Values.Count(c => c.cardId == "Ca10001"));
		Assert.Equal(0, ServerPetCaptrue.Instance.GetBallCount(eCaptrueBallType.MASTER));
		Assert.False(box.root.activeSelf);

		// the next heartbeat's board has the catch (announce type 1, "#0$ caught #1$!"), in the chat's system lines and once on top
		PumpUntil(QueueEmpty);
		GameHeart heart = GameHeart.ins;
		heart.heartTime = 3600;
		heart.Heart();
		PumpUntil(() => !heart.check && !heart.boardCheck);
		string line = "[00ff00]Mia[-] caught [ff9933]" + ClientCardData.Instance.GetClientCardCtrl("Ca10001").name + "[-]!";
		Assert.Equal(new[] { line }, heart.systemBoards);
		Assert.Equal(line, heart.GetUpSystemBoard());
		Assert.Null(heart.GetUpSystemBoard());

		// the beat after it has nothing new: the line stays once
		heart.Heart();
		PumpUntil(() => !heart.check && !heart.boardCheck);
		heart.CancelInvoke();
		Assert.Equal(new[] { line }, heart.systemBoards);
		Assert.Null(heart.GetUpSystemBoard());
	}

	[Fact]
	public void ExploringGivesGoldAndExpOfTheLevelUntilTheRoundIsUsed()
	{
		Login();
		bool crit = false;
		int drops = 0;
		ServerExplore.ExploreOKCallBack explored = (trigger, begin, wasCrit, drop) => { crit = wasCrit; drops = drop.Count; };
		ServerExplore.Instance.exploreOKCallBack += explored;
		ServerExplore.Instance.DoExplore();
		PumpUntil(() => drops > 0);
		ServerExplore.Instance.exploreOKCallBack -= explored;

		// level 1: 50 gold and 5 exp, twice on a critical
		int rate = crit ? 2 : 1;
		Assert.Equal(4, ServerExplore.Instance.ExploreResidue);
		Assert.Equal(1000 + 50 * rate, ServerPlayer.Instance.data.gold);
		Assert.Equal(5 * rate, ServerPlayer.Instance.data.exp);
		Assert.False(box.root.activeSelf);

		for (int i = 0; i < 4; i++)
		{
			ServerExplore.Instance.DoExplore();
			PumpUntil(QueueEmpty);
		}
		Assert.Equal(0, ServerExplore.Instance.ExploreResidue);
		int gold = ServerPlayer.Instance.data.gold;
		ServerExplore.Instance.DoExplore();
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("No explores left now", box.message.text);
		Assert.Equal(0, ServerExplore.Instance.ExploreResidue);
		Assert.Equal(gold, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void AnExploreComesBackTenMinutesAfterTheFirstWasUsed()
	{
		Login();
		DateTime start = DateTime.Now;
		game.server.Now = () => start;
		ServerExplore.Instance.DoExplore();
		ServerExplore.Instance.DoExplore();
		PumpUntil(QueueEmpty);
		Assert.Equal(3, ServerExplore.Instance.ExploreResidue);

		game.server.Now = () => start.AddMinutes(11);
		bool fresh = false;
		ServerExplore.FreshExploreOKCallBack done = () => fresh = true;
		ServerExplore.Instance.freshExploreOKCallBack += done;
		ServerExplore.Instance.DoFreshExplore();
		PumpUntil(() => fresh);
		ServerExplore.Instance.freshExploreOKCallBack -= done;

		// the second comes back at 20 minutes: 9 left, plus the second the client adds
		Assert.Equal(4, ServerExplore.Instance.ExploreResidue);
		Assert.InRange(ServerExplore.Instance.nowCdTime.TotalSeconds, 530, 541);
	}

	[Fact]
	public void LettingAKeptPetGoEndsItOnTheServerAndASecondTimeShowsTheError()
	{
		Login();
		ServerCaptruePetCtrl pet = MeetAndBeat();
		ServerPetCaptrue.Instance.DoGiveupPet(pet.InsId);
		PumpUntil(QueueEmpty);
		Assert.Empty(ServerPetCaptrue.Instance.data_Pet);
		Assert.False(box.root.activeSelf);

		ServerPetCaptrue.Instance.DoGiveupPet(pet.InsId);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This pet is not here", box.message.text);
	}

	[Fact]
	public void BuyingAPetSlotOpensTheNextBoughtSlotForItsGems()
	{
		Login();
		// the first bought slot costs 100 gems; the player has 50
		ServerPetCaptrue.Instance.BuyPetCaptrueGridIndex(eCaptrueGridType.COST);
		PumpUntil(QueueEmpty);
		Assert.Equal("Not enough gems", box.message.text);
		Assert.Equal(2, ServerPetCaptrue.Instance.CurrentMaxGrid);

		game.Init(GameActivities.Instance);
		GameActivities.Instance.SendCDK("GEMS2026");
		PumpUntil(() => ServerPlayer.Instance.data.gem == 2050);
		int opened = -1;
		ServerPetCaptrue.ServerBuyPetCaptrueGridIndexCallBack bought = index => opened = index;
		ServerPetCaptrue.Instance.serverBuyPetCaptrueGridIndexCallBack += bought;
		ServerPetCaptrue.Instance.BuyPetCaptrueGridIndex(eCaptrueGridType.COST);
		PumpUntil(() => opened != -1);
		ServerPetCaptrue.Instance.serverBuyPetCaptrueGridIndexCallBack -= bought;

		// the slots after the three plain ones
		Assert.Equal(3, opened);
		Assert.Equal(1950, ServerPlayer.Instance.data.gem);
		Assert.Equal(3, ServerPetCaptrue.Instance.CurrentMaxGrid);
	}
}
