using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The team, levelling and breakdown of the player's pets, as their screens call them, for a new
/// player the server stand-in knows (three pets: 1 in the first slot, 2 and 3 free).
/// </summary>
public class CardJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in at the player level given (set on the server first, with what setUp changes there) and loads its pets, items and team as the login handlers do.</summary>
	void Login(int playerLevel, Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientCardData.Instance, ClientCardExp.Instance,
			ClientTrpData.Instance, ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientItemData.Instance, ClientEvolution.Instance,
			ClientCardAdvanceData.Instance, ClientPetInherit.Instance, ClientPotentialData.Instance, ClientLevelData.Instance, ClientEducate.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerEducate.Instance.InitData(feed.trainList.ToArray(), feed.player.trainerIdx);
		}, loggedIn: uid =>
		{
			JsonObject player = game.PlayerOnServer(uid);
			player["player"]["level"] = playerLevel;
			setUp?.Invoke(player);
		});
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameItemData.Instance, GameEducate.Instance);
		// what GamePlayer.InitGameData copies for these jobs (its icon needs the UI manager's)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GamePlayer.Instance.data.trainPoint = ServerPlayer.Instance.data.trp;
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		GameItemData.Instance.InitGameData();
		GameEducate.Instance.InitGameData();
		// a new pet goes into the almanac; GameAlmanac subscribes to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
	}

	/// <summary>A set-up that gives the server's player the items (id, count, ...) and sets fields of its cards (index, field, value, ...).</summary>
	static Action<JsonObject> Give(object[] items, params object[] cardFields)
	{
		return player =>
		{
			for (int i = 0; i < items.Length; i += 2)
			{
				JsonArray package = player["packages"]["item"].AsArray();
				package.Remove(package.FirstOrDefault(e => (string)e["itemId"] == (string)items[i]));
				package.Add(new JsonObject { ["id"] = "i" + i, ["itemId"] = (string)items[i], ["count"] = (int)items[i + 1] });
			}
			for (int i = 0; i < cardFields.Length; i += 3)
			{
				player["packages"]["card"][(int)cardFields[i]][(string)cardFields[i + 1]] = JsonValue.Create(cardFields[i + 2]);
			}
		};
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void InstallingAndReplacingPutsThePetsInTheTeamAndAClosedSlotShowsTheError()
	{
		Login(1);
		Assert.Equal("1", GameTeam.Instance.teams[0].card.id);

		GameTeam.Instance.SetTeam(1, "2");
		PumpUntil(() => GameTeam.Instance.teams[1].card != null);
		Assert.Equal("2", ServerTeam.Instance.teams[1].cardId);
		Assert.Equal(1, GameCards.Instance.dic["2"].teamIndex);
		// the card's idx is its 1-based slot, as the login reads it
		Assert.Equal(2, ServerCard.Instance.dic["2"].idx);

		GameTeam.Instance.SetTeam(0, "3");
		PumpUntil(() => GameTeam.Instance.teams[0].card.id == "3");
		Assert.Equal(-1, GameCards.Instance.dic["1"].teamIndex);
		Assert.Equal(0, ServerCard.Instance.dic["1"].idx);
		Assert.False(box.root.activeSelf);

		// team_member_open_level: the third slot opens at level 3
		GameTeam.Instance.SetTeam(2, "1");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This team slot is not open yet", box.message.text);
	}

	[Fact]
	public void TheTeamChooserListsEachFreePetOnceAndTheNatureTabsListThePetsOfTheirNature()
	{
		Login(1);
		GameTeam.Instance.SetTeam(0, "3");
		PumpUntil(() => GameTeam.Instance.teams[0].card.id == "3");

		// the chooser as its screen's prefab makes it, listing (no frame builds its entries here)
		GameUI_Ctrl_GamePetChoose chooser = new GameObject("PetChoose").AddComponent<GameUI_Ctrl_GamePetChoose>();
		chooser.emptyTag = new GameObject("empty").AddComponent<UILabel>();
		chooser.nowChooseCount = new GameObject("count").AddComponent<UILabel>();
		chooser.nowChooseCountName = new GameObject("countName").AddComponent<UILabel>();
		chooser.bagType = PetBagType.TEAM;
		chooser.Init();
		Assert.Equal(new[] { "1", "2" }, chooser.gamePetList.Select(c => c.id).OrderBy(id => id));

		// pet table: Ca10001 grass, Ca10002 fire, Ca10003 water; the tabs give the chooser eCardNature's numbers
		chooser.bagType = PetBagType.UPDATEMAIN;
		string[] Tab(eCardNature nature)
		{
			chooser.ids.Clear();
			chooser.ChangeNature(nature);
			return chooser.gamePetList.Select(c => c.id).OrderBy(id => id).ToArray();
		}
		Assert.Equal(new[] { "1", "2", "3" }, Tab(eCardNature.None));
		Assert.Equal(new[] { "1" }, Tab(eCardNature.eNatureCao));
		Assert.Equal(new[] { "2" }, Tab(eCardNature.eNatureHuo));
		Assert.Equal(new[] { "3" }, Tab(eCardNature.eNatureShui));
		Assert.Empty(Tab(eCardNature.eNatureDu));
	}

	[Fact]
	public void ExchangingTwoSlotsSwapsTheirPets()
	{
		Login(1);
		GameTeam.Instance.SetTeam(1, "2");
		PumpUntil(() => GameTeam.Instance.teams[1].card != null);

		GameTeam.Instance.ChangeTeamPosition(0, 1);
		PumpUntil(() => GameTeam.Instance.teams[0].card.id == "2");

		Assert.Equal("1", GameTeam.Instance.teams[1].card.id);
		Assert.Equal(1, GameCards.Instance.dic["1"].teamIndex);
		Assert.Equal(0, GameCards.Instance.dic["2"].teamIndex);
		Assert.Equal("2", ServerTeam.Instance.teams[0].cardId);
		Assert.Equal(1, ServerCard.Instance.dic["2"].idx);
		Assert.Equal(2, ServerCard.Instance.dic["1"].idx);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void SwallowingAPetGivesItsExpForGoldAndAPetAtThePlayerLevelIsRefused()
	{
		Login(1);
		GameCards.Instance.UpdateCard("1", new Dictionary<string, string> { { "3", null } });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("A pet cannot pass your level", box.message.text);
		Assert.True(GameCards.Instance.dic.ContainsKey("3"));
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
		Dispose();

		Login(3);
		int gain = 0;
		GameCards.GameUpdateCardOKCallBack done = val => gain = val;
		GameCards.Instance.gameUpdateCardOKCallBack += done;
		GameCards.Instance.UpdateCard("1", new Dictionary<string, string> { { "3", null } });
		PumpUntil(() => !GameCards.Instance.dic.ContainsKey("3"));
		GameCards.Instance.gameUpdateCardOKCallBack -= done;

		// pet 3 (quality 2, level 1) gives 20 + 10 * 0.75 exp: level 2 of quality 1 needs 0, level 3 needs 40
		Assert.Equal(1, gain);
		Assert.Equal(2, GameCards.Instance.dic["1"].level);
		Assert.Equal(27, GameCards.Instance.dic["1"].allExp);
		Assert.Equal(940, ServerPlayer.Instance.data.gold);
		Assert.Equal(940, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void BreakingDownPetsGivesTheirTrpAndATeamPetIsRefused()
	{
		Login(1);
		GameCards.Instance.ResolveCards(new List<string> { "2", "3" });
		PumpUntil(() => !GameCards.Instance.dic.ContainsKey("2"));

		// trp table: a level 1 pet gives 1
		Assert.Equal(2, ServerPlayer.Instance.data.trp);
		Assert.Equal(2, GamePlayer.Instance.data.trainPoint);
		Assert.False(GameCards.Instance.dic.ContainsKey("3"));
		Assert.False(box.root.activeSelf);

		GameCards.Instance.ResolveCards(new List<string> { "1" });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The pet is already in the team", box.message.text);
		Assert.True(GameCards.Instance.dic.ContainsKey("1"));
		Assert.Equal(2, ServerPlayer.Instance.data.trp);
	}

	[Fact]
	public void FeedingExpHerbsLevelsThePetForGold()
	{
		Login(5, Give(new object[] { "it_petseed001", 1, "it_petseed002", 2 }));
		GameCards.Instance.UpdateWithSeed("1", new[] { 1, 1 });
		PumpUntil(() => GameCards.Instance.dic["1"].level > 1);

		// 110 exp: quality 1 reaches level 4 at 80 and level 5 at 160; 60 gold a herb
		Assert.Equal(4, GameCards.Instance.dic["1"].level);
		Assert.Equal(110, GameCards.Instance.dic["1"].allExp);
		Assert.Equal(880, GamePlayer.Instance.data.money);
		Assert.Equal(0, GameItemData.Instance.GetItemCount("it_petseed001"));
		Assert.Equal(1, ServerItem.Instance.datas["it_petseed002"].count);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void EvolvingAPetAtItsLevelMakesTheNextPetInItsTeamSlotAndALowerOneIsRefused()
	{
		Login(10, Give(new object[] { "It10001", 1, "it_jinhuajiaonang", 1 }, 0, "level", 9));
		GameCards.Instance.Evolution("1");
		PumpUntil(QueueEmpty);
		Assert.Equal("The pet's level is too low", box.message.text);
		Dispose();

		Login(10, Give(new object[] { "It10001", 1, "it_jinhuajiaonang", 1 }, 0, "level", 10));
		GameCardCtrl evolved = null;
		GameCards.GameEvolutionCallBack done = card => evolved = card;
		GameCards.Instance.gameEvolveCardOKCallBack += done;
		GameCards.Instance.Evolution("1");
		PumpUntil(() => evolved != null);
		GameCards.Instance.gameEvolveCardOKCallBack -= done;

		// pet_evolution: Ca10001 becomes Ca10003
		Assert.Equal("Ca10003", evolved.cardId);
		Assert.Equal(10, evolved.level);
		Assert.Same(evolved, GameTeam.Instance.teams[0].card);
		Assert.Equal(1, ServerCard.Instance.dic[evolved.id].idx);
		Assert.False(GameCards.Instance.dic.ContainsKey("1"));
		Assert.DoesNotContain('_', evolved.id);
		Assert.Equal(0, GameItemData.Instance.GetItemCount("it_jinhuajiaonang"));
	}

	[Fact]
	public void MegaEvolutionWithTheFullGuaranteeMakesTheNewPetAndWithNoneFailsAndPaysBack()
	{
		Login(1, Give(new object[0], 1, "cardId", "Ca10003"));
		bool? success = null;
		string petId = null;
		GameCards.CardMegaCallBack done = (ok, id, list) => { success = ok; petId = id; };
		GameCards.Instance.cardMegaCallBack += done;

		// mega_evolution: Ca10003 becomes Ca10001, sure at maxGold 1000
		GameCards.Instance.CardMega("2", 1000);
		PumpUntil(() => success != null);
		Assert.True(success);
		Assert.Equal("Ca10001", GameCards.Instance.dic[petId].cardId);
		Assert.False(GameCards.Instance.dic.ContainsKey("2"));
		Assert.Equal(0, GamePlayer.Instance.data.money);

		success = null;
		GameCards.Instance.CardMega("3", 0);
		PumpUntil(() => success != null);
		GameCards.Instance.cardMegaCallBack -= done;
		Assert.False(success);
		Assert.False(GameCards.Instance.dic.ContainsKey("3"));
		Assert.Equal(2, GameCards.Instance.dic.Count);
	}

	[Fact]
	public void AdvancingAPetEatsOneOfItsKindAndACapsule()
	{
		Login(1, Give(new object[] { "it_jinjiejiaonang", 1 }, 1, "cardId", "Ca10001"));
		int stage = 0;
		GameCards.GameAdvancedCardOKCallBack done = s => stage = s;
		GameCards.Instance.gameAdvancedCardOKCallBack += done;
		GameCards.Instance.AdvancedCard("1", new List<string> { "2" }, 1);
		PumpUntil(() => stage != 0);
		GameCards.Instance.gameAdvancedCardOKCallBack -= done;

		Assert.Equal(1, ServerCard.Instance.dic["1"].advLevel);
		Assert.False(GameCards.Instance.dic.ContainsKey("2"));
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_jinjiejiaonang"));
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void InheritingGivesTheMainPetTheDeputysGrowthForGoldAndAnItem()
	{
		Login(1, Give(new object[] { "It10003", 1 }, 1, "strength", 25, 1, "initStar", 3));
		bool done = false;
		GameCards.GameInheritPetOKCallBack ok = () => done = true;
		GameCards.Instance.gameInheritPetOKCallBack += ok;
		GameCards.Instance.InheritPet("3", "2");
		PumpUntil(() => done);
		GameCards.Instance.gameInheritPetOKCallBack -= ok;

		// pet 2 (10 each in the pet table) grew 15 in strength: pet 3's is its own 10 and 15, the others its own 10
		Assert.Equal(new[] { 25, 10, 10 }, new[] { GameCards.Instance.dic["3"].strength, GameCards.Instance.dic["3"].intelligence, GameCards.Instance.dic["3"].artifice });
		Assert.Equal(3, GameCards.Instance.dic["3"].baseStar);
		Assert.False(GameCards.Instance.dic.ContainsKey("2"));
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
		Assert.Equal(900, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void RollingPotentialTakesAnElixirAndKeepingItAddsTheRollAndNoElixirIsRefused()
	{
		Login(2, Give(new object[] { "it_ql002", 1 }));
		int[] rolled = null;
		GameCards.GameCardCheckPotentialCallBack check = (pt, pd, md) => rolled = new[] { pt, pd, md };
		GameCards.Instance.gameCardCheckPotentialCallBack += check;
		GameCards.Instance.CardCheckPotential("1", 4);
		PumpUntil(() => rolled != null);
		GameCards.Instance.gameCardCheckPotentialCallBack -= check;
		// potential table: 20 gold at level 2
		Assert.Equal(980, GamePlayer.Instance.data.money);
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_ql002"));

		bool kept = false;
		GameCards.GameCardConfirmPotentialCallBack confirm = () => kept = true;
		GameCards.Instance.gameCardConfirmPotentialCallBack += confirm;
		GameCards.Instance.CardConfirmPotential("1");
		PumpUntil(() => kept);
		GameCards.Instance.gameCardConfirmPotentialCallBack -= confirm;
		Assert.Equal(rolled, new[] { GameCards.Instance.dic["1"].pt, GameCards.Instance.dic["1"].pd, GameCards.Instance.dic["1"].md });

		GameCards.Instance.CardCheckPotential("1", 4);
		PumpUntil(QueueEmpty);
		Assert.Equal("Not enough items", box.message.text);
	}

	[Fact]
	public void FosteringRollsTheStatsForItsPriceAndKeepingItAddsThem()
	{
		Login(1);
		int[] rolled = null;
		GameCards.GameCheckTrainOKCallBack check = (id, s, i, a) => rolled = new[] { s, i, a };
		GameCards.Instance.gameCheckTrainOKCallBack += check;
		GameCards.Instance.CheckTrainCard(0, "1");
		PumpUntil(() => rolled != null);
		GameCards.Instance.gameCheckTrainOKCallBack -= check;
		Assert.Equal(1, GameCards.Instance.train1Count);

		GameCardCtrl kept = null;
		GameCards.GameConfirmTrainOKCallBack confirm = card => kept = card;
		GameCards.Instance.gameConfirmTrainOKCallBack += confirm;
		GameCards.Instance.ConfirmTrain("1");
		PumpUntil(() => kept != null);
		GameCards.Instance.gameConfirmTrainOKCallBack -= confirm;

		// Ca10001's stats are 10 each in the pet table
		Assert.Equal(new[] { 10 + rolled[0], 10 + rolled[1], 10 + rolled[2] }, new[] { kept.strength, kept.intelligence, kept.artifice });

		GameCards.Instance.ConfirmTrain("1");
		PumpUntil(QueueEmpty);
		Assert.Equal("There is no fostering to keep", box.message.text);
		// the reply carries trp and gems and the client keeps its gold: a login again reads the same gold from the server
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
		game.Login(feed => { }, game.init.deviceId);
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void APetTakesAPartnerOfItsTableKindAndLetsItGo()
	{
		Login(1);
		GameCards.Instance.MatchPartner("1", "2");
		PumpUntil(() => GameCards.Instance.dic_Partner.ContainsKey("1"));
		Assert.Equal("2", GameCards.Instance.dic_Partner["1"]);

		GameCards.Instance.MatchPartner("1", "");
		PumpUntil(() => !GameCards.Instance.dic_Partner.ContainsKey("1"));
	}

	[Fact]
	public void ASkillSlotUnlocksAtItsLevel()
	{
		Login(8, Give(new object[0], 0, "level", 7));
		GameCards.Instance.UnLockSkill("1", 0);
		PumpUntil(QueueEmpty);
		Assert.Equal("The pet's level is too low", box.message.text);
		Dispose();

		Login(8, Give(new object[0], 0, "level", 8));
		GameCards.Instance.UnLockSkill("1", 0);
		PumpUntil(() => ServerCard.Instance.dic["1"].skillLocked2 == 1);
		Assert.True(ServerCard.Instance.dic["1"].beSkillLocked(2));
	}

	[Fact]
	public void ATrainerCalledTrainsAPetInItsSlotAndEndingAtOnceOrNowGivesTheExpOfItsTime()
	{
		Login(3, player =>
		{
			player["player"]["vipLevel"] = 1;
			player["player"]["gem"] = 100;
		});
		// the training screen's slots the end of a training goes back to (closed: its labels are not made here)
		UnityEngine.GameObject screen = new UnityEngine.GameObject("educate");
		screen.SetActive(false);
		GameUI_Ctrl_PetEducate.instance = screen.AddComponent<GameUI_Ctrl_PetEducate>();
		GameUI_Ctrl_PetEducate.instance.tempEducateCtrls = new List<GameEducateCtrl>(new GameEducateCtrl[6]);
		int called = 0, started = 0, ended = 0;
		GameEducate.GameCallEducateOKCallBack call = grade => called = grade;
		GameEducate.GameStartEducateOKCallBack start = slot => started = slot;
		GameEducate.GameEndEducateOKCallBack end = slot => ended = slot;
		GameEducate.Instance.gameCallEducateOKCallBack += call;
		GameEducate.Instance.gameStartEducateOKCallBack += start;
		GameEducate.Instance.gameEndEducateOKCallBack += end;

		// educate_grade: the second trainer costs 50 gems at vip 1
		GameEducate.Instance.CallEdt();
		PumpUntil(() => called != 0);
		Assert.Equal(2, called);
		Assert.Equal(50, ServerPlayer.Instance.data.gem);

		GameEducate.Instance.StartEducate(1, "2", 8);
		PumpUntil(() => started != 0);
		Assert.Equal(EducateQueueState.INEDUCATE, GameEducate.Instance.ctrls[0].state);
		Assert.Contains("2", GameEducate.Instance.trainingPetsList);
		// educate at level 3: 300 gold, 30 exp a minute, 36 with the second trainer
		Assert.Equal(700, ServerPlayer.Instance.data.gold);
		Assert.Equal(36, GameEducate.Instance.ctrls[0].expptm);

		// the first halt is free (train_fast's gems times the halts before); 8 hours of exp stop at the player's level
		GameEducate.Instance.FinishTrain(1);
		PumpUntil(() => ended != 0);
		Assert.Null(GameEducate.Instance.ctrls[0]);
		Assert.Equal(3, GameCards.Instance.dic["2"].level);
		Assert.Equal(1, ServerPlayer.Instance.data.trainHaltCount);

		started = ended = 0;
		GameEducate.Instance.StartEducate(1, "2", 8);
		PumpUntil(() => started != 0);
		// a slot in use takes no other pet
		started = 0;
		GameEducate.Instance.StartEducate(1, "3", 8);
		PumpUntil(QueueEmpty);
		Assert.Equal(0, started);
		GameEducate.Instance.EndEducate(1);
		PumpUntil(() => ended != 0);
		Assert.Equal(3, GameCards.Instance.dic["2"].level);
		Assert.Empty(GameEducate.Instance.trainingPetsList);
		GameEducate.Instance.gameCallEducateOKCallBack -= call;
		GameEducate.Instance.gameStartEducateOKCallBack -= start;
		GameEducate.Instance.gameEndEducateOKCallBack -= end;
	}

	[Fact]
	public void EndingASlotWithNoPetInTrainingGivesTheServersError()
	{
		Login(3);
		GameErrorType refused = GameErrorType.NO_ERROR;
		ServerEducate.ServerEndEducateErrorCallBack error = type => refused = type;
		ServerEducate.Instance.serverEndEducateErrorCallBack += error;
		// the first slot is open but trains no pet
		GameEducate.Instance.EndEducate(1);
		PumpUntil(() => refused != GameErrorType.NO_ERROR);
		ServerEducate.Instance.serverEndEducateErrorCallBack -= error;
		Assert.Equal(GameErrorType.GRID_INDEX_NOT_EXISTS_ERROR, refused);
		Assert.True(box.root.activeSelf);
	}

	[Fact]
	public void ExpPastTheLastLevelsTotalGivesTheLastLevel()
	{
		Login(1);
		// pet_level has 30 levels; quality 1 needs 4160 in all for level 30
		Assert.Equal(30, ClientCardExp.Instance.GetLevel(QuType.BAI, 29, 5000));
		Assert.Equal(29, ClientCardExp.Instance.GetLevel(QuType.BAI, 29, 4160));
	}

	[Fact]
	public void ATrainingSlotOpensForGemsAtItsLevel()
	{
		Login(5, player => player["player"]["gem"] = 60);
		int opened = -1;
		GameEducate.GameOpenEducateTrenchOkCallBack open = slot => opened = slot;
		GameEducate.Instance.gameOpenEducateTrenchOkCallBack += open;
		GameEducate.Instance.CostGemToOpenTrench(3);
		PumpUntil(QueueEmpty);
		Assert.Equal("Your level is too low to open this slot", box.message.text);

		// educate_open_gem: the second slot costs 50
		GameEducate.Instance.CostGemToOpenTrench(2);
		PumpUntil(() => opened != -1);
		GameEducate.Instance.gameOpenEducateTrenchOkCallBack -= open;
		Assert.Equal(1, opened);
		Assert.Equal(2, ServerEducate.Instance.trainers[1].idx);
		Assert.Equal(10, ServerPlayer.Instance.data.gem);
	}

	/// <summary>
	/// A new player's device logs in and the game loads its tables (InitClient) and the player's data (LoginCtrl, the
	/// practice at nothing) itself and starts, in a process of its own; cultivating gives the practice its points.
	/// </summary>
	[Fact]
	public void CultivatingGivesThePracticeThePointsOfThePetsOrChipsUsedUp()
	{
		if (!InOwnProcess(typeof(CardJobsTests)))
		{
			return;
		}
		game = Started();
		ServerCultivate.Instance.Cultivate(PracticeType.Critical, ConsumeType.Pet, new List<CultivateCtrl> { new CultivateCtrl { id = "2" }, new CultivateCtrl { id = "3" } });
		PumpUntil(() => ServerPractice.Instance.data.critical_exp != 0);

		// practice_level: 50 points a quality 1 pet, 100 a quality 2 one; level 1 from 100, 50 past it
		Assert.Equal(50, ServerPractice.Instance.data.critical_exp);
		GameCultivate.Instance.practiceType = PracticeType.Critical;
		Assert.Equal(1, ClientPracticeData.Instance.GetLevel());
		Assert.Equal(100, ClientPracticeData.Instance.GetPracticeLevelInfo(1, PracticeType.Critical));
		Assert.False(GameCards.Instance.dic.ContainsKey("2"));

		// ten of Ca10002's chips (10 make the pet) are worth the pet
		ServerCultivate.Instance.Cultivate(PracticeType.Block, ConsumeType.PetBlock, new List<CultivateCtrl> { new CultivateCtrl { id = "Ca10002", count = 10 } });
		PumpUntil(() => ServerPractice.Instance.data.block_exp != 0);
		Assert.Equal(50, ServerPractice.Instance.data.block_exp);
		Assert.Equal(0, ServerPractice.Instance.data.block_level);
		Assert.Equal(2, GameCards.Instance.chipDic["Ca10002"].count);
	}

	[Fact]
	public void ConfirmingAChipConsumeTypeShowsItOnTheChooseButton()
	{
		Login(1);
		// the cultivate screen's stat tabs and consume choice as its prefab makes them
		UISprite[] Sprites(string name) => Enumerable.Range(0, 4).Select(i => new GameObject(name + i).AddComponent<UISprite>()).ToArray();
		GameObject[] Objects(string name) => Enumerable.Range(0, 4).Select(i => new GameObject(name + i)).ToArray();
		GameUI_Ctrl_CultivateManager manager = new GameObject("CultivateManager").AddComponent<GameUI_Ctrl_CultivateManager>();
		manager.tabClickBgSprites = Sprites("tabClick");
		manager.tabNotClickBgSprites = Sprites("tabNotClick");
		manager.tabClickFontObjs = Objects("fontClick");
		manager.tabNotClickFontObjs = Objects("fontNotClick");
		manager.panelBgSprites = new GameObject("panelBg").AddComponent<UISprite>();
		GameUI_Ctrl_Cultivate cultivate = new GameObject("Cultivate").AddComponent<GameUI_Ctrl_Cultivate>();
		cultivate.choosePanel = new GameObject("choosePanel");
		cultivate.consumeButtonBgSprites = Sprites("consume");
		cultivate.chooseButtonBg = new GameObject("chooseBg").AddComponent<UISprite>();
		cultivate.chooseButtonBg.spriteName = "jingling";

		// the buttons are named Choose0 (pet) to Choose3 (skill chip); the sprites go pet, pet chip, skill, skill chip
		cultivate.ShowChoosePanel();
		cultivate.ChooseCultivate(new GameObject("Choose1"));
		cultivate.Confirm();
		Assert.Equal(ConsumeType.PetBlock, GameCultivate.Instance.consumeType);
		Assert.Equal("yingzi", cultivate.chooseButtonBg.spriteName);
		cultivate.ShowChoosePanel();
		cultivate.ChooseCultivate(new GameObject("Choose3"));
		cultivate.Confirm();
		Assert.Equal("suipian", cultivate.chooseButtonBg.spriteName);
	}
}
