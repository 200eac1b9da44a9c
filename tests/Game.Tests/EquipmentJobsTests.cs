using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The equipment and stones of the player's pets, as their screens call them, for a new player the
/// server stand-in knows (pet 1 in the first team slot; equip1 and equip3 of the first position,
/// equip2 of the second, and stone1 to stone3, all in the bag; ten Eq10002 chips, three Je10001 jewels, three It10003
/// (identifying, slotting and blessing stone); 1000 gold, 50 gems, only the first stone draw tier lit).
/// </summary>
public class EquipmentJobsTests : IDisposable
{
	/// <summary>
	/// Set by Login and disposed by Dispose; xUnit makes a new instance of the class for each test,
	/// so each test has its own game.
	/// </summary>
	LoggedInGame game;
	/// <summary>
	/// Refusals are checked through this box: root.activeSelf turns true and message.text holds the
	/// shown error.
	/// </summary>
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in and loads its pets, team, equipment and stones as the login handlers do.</summary>
	void Login()
	{
		// These are the client tables the equipment, stone, item and jewel jobs read, including
		// prices, strength costs and stone data.
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientLevelData.Instance, ClientCardData.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientEquipment.Instance, ClientStrengthData.Instance,
			ClientStoneData.Instance, ClientItemData.Instance, ClientCrystal.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerEquipment.Instance.InitData(feed.packages.equipment);
			ServerEquipment.Instance.InitChipData(feed.equipChipList);
			ServerStone.Instance.InitData(feed.packages.stone);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerCrystal.Instance.InitData(feed.packages.jewel, feed.jewelMountingMap);
		});
		// GameCrystal is left out here; only the compose test passes it to game.Init.
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameEquipment.Instance, GameStone.Instance, GameItemData.Instance);
		// what GamePlayer.InitGameData copies for these jobs (its icon needs the UI manager's)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		// Gold becomes the game's money; the sell, degrade, refine and compose tests check money
		// after the reply.
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		// Each InitGameData builds the game's copies from the server modules, so these calls must
		// follow game.Login.
		GameCards.Instance.InitGameData();
		GameEquipment.Instance.InitGameData();
		GameStone.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		GameItemData.Instance.InitGameData();
		// GameCrystal subscribes at each Init (the compose test inits it); its data needs no subscription
		GameCrystal.Instance.InitGameData();
	}

	/// <summary>
	/// The null check covers a Login that never set game.
	/// </summary>
	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void PuttingEquipmentOnAPetAndReplacingItFillsItsSlot()
	{
		Login();
		// Eq10001 (equip1, equip3) goes in the first slot of a pet
		GameTeam.Instance.GameEquipSomeThing(0, "equip1");
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[0] != null);
		Assert.Equal("equip1", GameTeam.Instance.teams[0].equipments[0].id);
		Assert.Equal(0, GameEquipment.Instance.dic["equip1"].teamIndex);
		// Worked example: equip1 in team slot 0 reads 0 on the game side and 1 on the server side.
		Assert.Equal(1, ServerEquipment.Instance.dic["equip1"].teamIndex);
		// Assert.Same makes sure the team slot holds the very object in the server's equipment
		// dictionary.
		Assert.Same(ServerEquipment.Instance.dic["equip1"], ServerTeam.Instance.teams[0].equipment[0]);

		// equip3 belongs to the same first position, so it takes equip1's slot, and equip1 drops
		// back to -1 on the game side and 0 on the server side.
		GameTeam.Instance.GameEquipSomeThing(0, "equip3");
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[0].id == "equip3");
		Assert.Equal(-1, GameEquipment.Instance.dic["equip1"].teamIndex);
		Assert.Equal(0, ServerEquipment.Instance.dic["equip1"].teamIndex);
		Assert.Equal(1, ServerEquipment.Instance.dic["equip3"].teamIndex);
		Assert.Same(ServerEquipment.Instance.dic["equip3"], ServerTeam.Instance.teams[0].equipment[0]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void ExchangingTwoTeamSlotsMovesTheirEquipmentWithThem()
	{
		Login();
		// Pet 2 goes into slot 1 first, so the exchange moves two pets that each wear equipment.
		GameTeam.Instance.SetTeam(1, "2");
		PumpUntil(() => GameTeam.Instance.teams[1].card != null);
		GameTeam.Instance.GameEquipSomeThing(0, "equip1");
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[0] != null);
		GameTeam.Instance.GameEquipSomeThing(1, "equip2");
		// equip2 goes on team slot 1, which the server records as 2.
		PumpUntil(() => ServerEquipment.Instance.dic["equip2"].teamIndex == 2);

		// After the swap the slot numbers follow the pets: equip1 goes from 1 to 2 and equip2 from
		// 2 to 1.
		GameTeam.Instance.ChangeTeamPosition(0, 1);
		PumpUntil(() => ServerTeam.Instance.teams[0].cardId == "2");
		// team slots are kept 1-based on the equipment, as the server keeps them
		Assert.Equal(2, ServerEquipment.Instance.dic["equip1"].teamIndex);
		Assert.Equal(1, ServerEquipment.Instance.dic["equip2"].teamIndex);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void StrengtheningEquipmentCostsTheTableGoldAndTwiceThePlayerLevelIsRefused()
	{
		Login();
		int gain = 0;
		// The callback's value is the number of strength levels gained.
		GameEquipment.GameUpdateEquipOKCallBack done = val => gain = val;
		GameEquipment.Instance.gameUpdateEquipOKCallBack += done;
		GameEquipment.Instance.UpgradeEquipment("equip1", true);
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].level == 2);
		GameEquipment.Instance.gameUpdateEquipOKCallBack -= done;

		// strength_price: quality 1 at strength level 1 costs 200
		Assert.Equal(1, gain);
		// 1000 gold less the 200 for one level gives 800.
		Assert.Equal(800, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		// a level 1 player's equipment stops at strength level 2
		GameEquipment.Instance.UpgradeEquipment("equip1", true);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Equipment cannot pass twice your level", box.message.text);
		Assert.Equal(2, GameEquipment.Instance.dic["equip1"].level);
		Assert.Equal(800, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void SellingEquipmentGivesItsPriceAndEquipmentOnAPetIsRefused()
	{
		Login();
		int gold = 0;
		// The callback's second value is the total gold paid for all the equipment sold.
		GameEquipment.GameResolveEquipmentOKCallBack done = (ids, val) => gold = val;
		GameEquipment.Instance.gameResolveEquipmentOKCallBack += done;
		GameEquipment.Instance.ResolveEquipment(new List<string> { "equip2", "equip3" });
		PumpUntil(() => !GameEquipment.Instance.dic.ContainsKey("equip2"));
		GameEquipment.Instance.gameResolveEquipmentOKCallBack -= done;

		// each sells for its table price, 50
		Assert.Equal(100, gold);
		Assert.False(GameEquipment.Instance.dic.ContainsKey("equip3"));
		// 1000 + 2 × 50 = 1100.
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		// equip1 is put on pet 1 first so that selling it is refused; the server's gold stays at
		// the 1100 from the first sale.
		GameTeam.Instance.GameEquipSomeThing(0, "equip1");
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[0] != null);
		GameEquipment.Instance.ResolveEquipment(new List<string> { "equip1" });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.True(GameEquipment.Instance.dic.ContainsKey("equip1"));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void PuttingAStoneOnAPetFillsItsStoneSlot()
	{
		Login();
		// The arguments are team slot 0 and stone slot 0. The game stores the stone slot in
		// posIndex, while the server stores the team slot plus one.
		GameTeam.Instance.TeamStone(0, 0, "stone1");
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0] != null);
		Assert.Equal("stone1", GameTeam.Instance.teams[0].stones[0].id);
		Assert.Equal(0, GameStone.Instance.allStonesDic["stone1"].posIndex);
		Assert.Equal(1, ServerStone.Instance.dic["stone1"].teamIndex);
		Assert.Same(ServerStone.Instance.dic["stone1"], ServerTeam.Instance.teams[0].stone[0]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void FeedingStonesToAStoneRaisesItsLevel()
	{
		Login();
		// Stones to feed are given as a dictionary whose keys and values are both the stone ids.
		GameStone.Instance.UpgradeStone("stone1", new Dictionary<string, string> { { "stone2", "stone2" }, { "stone3", "stone3" } });
		// The wait is on stone2 being eaten; stone3 is checked afterwards. Two stones at 10 exp
		// each give 20.
		PumpUntil(() => !GameStone.Instance.allStonesDic.ContainsKey("stone2"));

		// a level 1 stone gives its gravel, 10: 20 exp reaches level 2 of St10001
		Assert.Equal(2, GameStone.Instance.allStonesDic["stone1"].level);
		Assert.Equal(20, GameStone.Instance.allStonesDic["stone1"].allExp);
		Assert.False(GameStone.Instance.allStonesDic.ContainsKey("stone3"));
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void ReplacingAStoneOnAPetPutsTheOldOneBackInTheBag()
	{
		Login();
		GameTeam.Instance.TeamStone(0, 0, "stone1");
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0] != null);
		GameTeam.Instance.ReplaceStone("stone1", "stone2");
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0].id == "stone2");
		// The replaced stone goes back to the bag, so its team index reads -1 on the game side and
		// 0 on the server side.
		Assert.Equal(-1, GameStone.Instance.allStonesDic["stone1"].teamIndex);
		Assert.Equal(0, GameStone.Instance.allStonesDic["stone2"].posIndex);
		Assert.Equal(0, ServerStone.Instance.dic["stone1"].teamIndex);
		Assert.Same(ServerStone.Instance.dic["stone2"], ServerTeam.Instance.teams[0].stone[0]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void DrawingAStoneCostsItsTierGoldAndADarkTierIsRefused()
	{
		Login();
		GameStone.Instance.GameVisitStone(1, false);
		// The bag starts with three stones, so a count of 4 means one stone was drawn.
		PumpUntil(() => ServerStone.Instance.dic.Count == 4);
		// visitGold: tier 1 costs 100
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
		Assert.Equal(4, GameStone.Instance.stoneList[GameProType.NONE].Count);
		// The first tier still reads 1 after a first-tier draw.
		Assert.Equal(1, GameStone.Instance.stv[0]);
		Assert.False(box.root.activeSelf);

		// tier 5 lights only from a tier 4 draw
		GameStone.Instance.GameVisitStone(5, false);
		// A refused draw adds no stone and leaves the 900 gold where it was.
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal(4, ServerStone.Instance.dic.Count);
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void DrawingAStoneForGemsUsesTheFourthTierGemPrice()
	{
		Login();
		GameStone.Instance.GameVisitStone(4, true);
		PumpUntil(() => ServerStone.Instance.dic.Count == 4);
		// A gem draw takes 20 of the 50 gems and leaves gold at 1000.
		Assert.Equal(30, ServerPlayer.Instance.data.gem);
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
		Assert.Equal(0, GameStone.Instance.stv[3]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void DrawingTenStonesCostsTenFirstTierPricesAndIsRefusedWithoutTheGold()
	{
		Login();
		List<GameStoneCtrl> drawn = null;
		GameStone.GameVisitStoneTenTimesOKCallBack done = stones => drawn = stones;
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack += done;
		GameStone.Instance.GameVisitStoneTenTimes();
		PumpUntil(() => drawn != null);
		// Ten stones are drawn, so the bag goes from 3 to 13. Ten first-tier prices of 100 take
		// all 1000 gold.
		Assert.Equal(10, drawn.Count);
		Assert.Equal(13, ServerStone.Instance.dic.Count);
		Assert.Equal(0, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		drawn = null;
		// With 0 gold left the second ten-draw is refused, so drawn stays null and the count stays
		// at 13.
		GameStone.Instance.GameVisitStoneTenTimes();
		PumpUntil(QueueEmpty);
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack -= done;
		Assert.True(box.root.activeSelf);
		Assert.Null(drawn);
		Assert.Equal(13, ServerStone.Instance.dic.Count);
	}

	/// <summary>A ten draw whose reply comes when no draw screen listens (it was closed): the stones go in the bag, and no error is logged.</summary>
	[Fact]
	public void TenStonesDrawnWithNoScreenListeningGoInTheBag()
	{
		Login();
		// Console output is caught so the test can check that nothing logged an exception while
		// the reply found no handler.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try
		{
			GameStone.Instance.GameVisitStoneTenTimes();
			PumpUntil(QueueEmpty);
		}
		finally
		{
			// The console is restored in finally, so a failing pump does not leave it writing to
			// the StringWriter.
			Console.SetOut(console);
		}
		Assert.DoesNotContain("Exception", log.ToString());
		// Both the full stone list and the NONE-type list must count all 13 stones.
		Assert.Equal(13, GameStone.Instance.GetAllStones().Count);
		Assert.Equal(13, GameStone.Instance.stoneList[GameProType.NONE].Count);
	}

	[Fact]
	public void PuttingStonesOnAPetAtOneKeyFillsItsOpenSlots()
	{
		Login();
		// the bag's stones are all of one type: one goes in, into the first slot
		Assert.True(GameTeam.Instance.AutoInstallStone(0));
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0] != null);
		string id = GameTeam.Instance.teams[0].stones[0].id;
		Assert.Equal(1, ServerStone.Instance.dic[id].teamIndex);
		Assert.Same(ServerStone.Instance.dic[id], ServerTeam.Instance.teams[0].stone[0]);
		Assert.Null(GameTeam.Instance.teams[0].stones[1]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void StrengtheningTenTimesStopsAtTwiceThePlayerLevel()
	{
		Login();
		int gain = 0;
		GameEquipment.GameUpdateEquipOKCallBack done = val => gain = val;
		GameEquipment.Instance.gameUpdateEquipOKCallBack += done;
		GameEquipment.Instance.UpgradeEquipmentAuto("equip1");
		// The wait is on gain, since the automatic run reports once with the levels it gained.
		PumpUntil(() => gain != 0);
		GameEquipment.Instance.gameUpdateEquipOKCallBack -= done;
		// a level 1 player's equipment stops at strength level 2: one level, for 200
		Assert.Equal(1, gain);
		Assert.Equal(2, GameEquipment.Instance.dic["equip1"].level);
		// Even a run of several strengthenings stops after one level at a cost of 200.
		Assert.Equal(800, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void DegradingGivesBackTheLevelsGoldAndLevelZeroIsRefused()
	{
		Login();
		GameEquipment.Instance.DemoteEquipment("equip1");
		// equip1 starts at strength level 1, so one degrade takes it to 0 and refunds that level's
		// 100 gold: 1000 + 100 = 1100.
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].level == 0);
		// strength_price: level 0 to 1 costs 100
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		// A degrade at level 0 is refused, and the server's gold stays at 1100.
		GameEquipment.Instance.DemoteEquipment("equip1");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The equipment is at level 0 already", box.message.text);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void ResettingTheStrengthLevelGivesBackAllItsGold()
	{
		Login();
		int back = 0;
		GameEquipment.GameAutoDemoteEquipmentOKCallBack done = val => back = val;
		GameEquipment.Instance.gameAutoDemoteEquipmentOKCallBack += done;
		GameEquipment.Instance.AutoDemoteEquipment("equip1");
		PumpUntil(() => back != 0);
		GameEquipment.Instance.gameAutoDemoteEquipmentOKCallBack -= done;
		// Resetting from level 1 refunds only the cost of level 0 to 1, which is 100.
		Assert.Equal(100, back);
		Assert.Equal(0, ServerEquipment.Instance.dic["equip1"].strengthLevel);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);
	}

	/// <summary>Identifies equipment as the identify screen does (its cost the first row of the equipment's equip_property entry); the reply.</summary>
	ServerEquipmentIdentifyFeedBack Identify(string id)
	{
		// The cost item always comes from Eq10001's entry, whatever the id, so this helper fits
		// only Eq10001 equipment such as equip1 and equip3.
		ServerEquipmentIdentifyFeedBack got = null;
		GameEquipment.GameIdentifyEquipOKCallBack done = res => got = res;
		GameEquipment.Instance.gameIdentifyEquipOKCallBack += done;
		GameEquipment.Instance.IdentifyEquipment(id, ClientEquipment.Instance.dic_IdentifyMessage["Eq10001"].Values.First().itemId);
		PumpUntil(() => got != null);
		// The handler is removed before returning, so a later Identify in the same test does not
		// also set this local.
		GameEquipment.Instance.gameIdentifyEquipOKCallBack -= done;
		return got;
	}

	[Fact]
	public void IdentifyingEquipmentGivesABonusOfItsTypesForAnItemAndGold()
	{
		Login();
		ServerEquipmentIdentifyFeedBack res = Identify("equip1");
		Assert.Equal(1, res.level);
		// Eq10001's rows: attack (4) up to 3, hp (5) up to 30
		Assert.Contains(res.type, new[] { 4, 5 });
		Assert.InRange(res.value, 1, res.type == 4 ? 3 : 30);
		// Identifying costs 100 gold and one It10003, which takes the item count from 3 to 2.
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
		Assert.Equal(2, GameItemData.Instance.GetItemCount("It10003"));
		Assert.Equal(2, ServerItem.Instance.datas["It10003"].count);
		Assert.False(box.root.activeSelf);

		// a degrade reloads the game's copy from the server's: the bonus stays
		GameEquipment.Instance.DemoteEquipment("equip1");
		// The degrade's reply reloads the game-side copy from the server, so the bonus fields
		// compared next must have come from the server.
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].level == 0);
		GameEquipmentCtrl equip = GameEquipment.Instance.dic["equip1"];
		Assert.Equal((res.type, res.level, res.value), (equip.plusType, equip.plusLevel, equip.plusValue));
	}

	[Fact]
	public void RefiningEatsEquipmentAndChipsForExpAndRaisesTheBonusLevel()
	{
		Login();
		// The first identify's bonus value is kept to check the effect of the refine.
		int value = Identify("equip1").value;
		ServerEquipmentIdentifyFeedBack res = null;
		GameEquipment.GameRefineEquipOKCallBack done = r => res = r;
		GameEquipment.Instance.gameRefineEquipOKCallBack += done;
		// The arguments are the main equipment, one equipment to eat and a chip id. All ten
		// Eq10002 chips are eaten, so that id leaves the server's chip dictionary.
		GameEquipment.Instance.RefineEquipment("equip1", "equip3", "Eq10002");
		PumpUntil(() => res != null);
		GameEquipment.Instance.gameRefineEquipOKCallBack -= done;
		// equip_refine_material: a quality 1 equipment 100 exp for 20, ten quality 1 chips 10 exp for 5 each;
		// 200 exp passes level 2 (100)
		Assert.Equal(200, res.exp);
		Assert.Equal(2, res.level);
		Assert.Equal(value * 2, GameEquipment.Instance.dic["equip1"].plusValue);
		// Worked example: 1000 − 100 for the identify − 20 − 10 × 5 = 830.
		Assert.Equal(830, GamePlayer.Instance.data.money);
		Assert.False(GameEquipment.Instance.dic.ContainsKey("equip3"));
		Assert.False(ServerEquipment.Instance.chipDic.ContainsKey("Eq10002"));
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void PuttingEquipmentOnAPetAtOneKeyFillsEachPosition()
	{
		Login();
		// AutoInstallEquipment must return true. Only equip2 fits position 1, but position 0 could
		// take equip1 or equip3, so the test reads whichever id went in.
		Assert.True(GameTeam.Instance.AutoInstallEquipment(0));
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[1] != null);
		Assert.Equal("equip2", GameTeam.Instance.teams[0].equipments[1].id);
		string first = GameTeam.Instance.teams[0].equipments[0].id;
		Assert.Equal(1, ServerEquipment.Instance.dic[first].teamIndex);
		Assert.Same(ServerEquipment.Instance.dic["equip2"], ServerTeam.Instance.teams[0].equipment[1]);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void AJewelSlotOpensForSlottingStonesAndTakesAndGivesBackAJewel()
	{
		Login();
		// The jewel slot argument is 1-based, so slot 1 is crystals[0]; the open uses one It10003,
		// taking the count from 3 to 2.
		GameEquipment.Instance.UnLockCrystal("equip1", 1);
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].crystals != null);
		// jewel_open_idx: slot 1 takes one slotting stone
		Assert.True(GameEquipment.Instance.dic["equip1"].crystals[0].open);
		Assert.Equal(2, GameItemData.Instance.GetItemCount("It10003"));

		// Slotting one Je10001 takes its count from 3 to 2.
		GameEquipment.Instance.InstallCrystal("equip1", 1, "Je10001");
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].crystals[0].crystal != null);
		Assert.Equal(2, GameCrystal.Instance.datas["Je10001"].count);

		GameEquipment.Instance.UnstallCrystal("equip1", 1);
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].crystals[0].crystal == null);
		// removing Je10001 costs its removeGem, 5
		Assert.Equal(45, GamePlayer.Instance.data.gem);
		Assert.Equal(3, GameCrystal.Instance.datas["Je10001"].count);
		Assert.Equal(3, ServerCrystal.Instance.dic["Je10001"].count);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void ComposingJewelsWithAllTheirBlessingsMakesTheNextJewel()
	{
		Login();
		game.Init(GameCrystal.Instance);
		GameCrystal.Instance.InitGameData();
		bool? success = null;
		GameCrystal.GameComposeCrystalOKCallBack done = ok => success = ok;
		GameCrystal.Instance.gameComposeCrystalOKCallBack += done;
		// jewel_synthesis: three Je10001 make a Je10002 for 100 gold at 50%, each of two blessings 25% more
		GameCrystal.Instance.ComposeCrystal("Je10001", 2, 0);
		PumpUntil(() => success != null);
		GameCrystal.Instance.gameComposeCrystalOKCallBack -= done;
		Assert.True(success);
		Assert.Equal(0, GameCrystal.Instance.datas["Je10001"].count);
		Assert.Equal(1, GameCrystal.Instance.datas["Je10002"].count);
		Assert.Equal(1, GameItemData.Instance.GetItemCount("It10003"));
		Assert.Equal(900, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void EquipmentMadeFromChipsSells()
	{
		Login();
		// GameAlmanac (which notes what drops) subscribes to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
		// The wait is for the equipment count to go from three to four.
		GameEquipment.Instance.AssemblyEquipment("Eq10002");
		PumpUntil(() => GameEquipment.Instance.dic.Count == 4);
		// Only the made equipment's id does not start with "equip", so Single picks it out.
		string made = GameEquipment.Instance.dic.Keys.Single(id => !id.StartsWith("equip"));
		GameEquipment.Instance.ResolveEquipment(new List<string> { made });
		PumpUntil(() => !GameEquipment.Instance.dic.ContainsKey(made));
		// Selling the made equipment adds 50 gold to the 1000.
		Assert.Equal(1050, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void DrawnStonesGoOnAPetAndAreFed()
	{
		Login();
		List<GameStoneCtrl> drawn = null;
		GameStone.GameVisitStoneTenTimesOKCallBack done = stones => drawn = stones;
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack += done;
		// This draws ten stones into the bag and, as in the ten-draw test, spends all the gold.
		GameStone.Instance.GameVisitStoneTenTimes();
		PumpUntil(() => drawn != null);
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack -= done;
		GameTeam.Instance.TeamStone(0, 0, "stone1");
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0] != null);

		// A drawn stone replaces stone1 on the pet, which puts stone1 back in the bag, where it is
		// then fed another drawn stone.
		GameTeam.Instance.ReplaceStone("stone1", drawn[0].id);
		PumpUntil(() => GameTeam.Instance.teams[0].stones[0].id == drawn[0].id);
		GameStone.Instance.UpgradeStone("stone1", new Dictionary<string, string> { { drawn[1].id, drawn[1].id } });
		PumpUntil(() => !GameStone.Instance.allStonesDic.ContainsKey(drawn[1].id));
		// Feeding the stone in the bag leaves the stone on the pet in stone slot 0.
		Assert.Equal(0, GameStone.Instance.allStonesDic[drawn[0].id].posIndex);
		Assert.False(ServerStone.Instance.dic.ContainsKey(drawn[1].id));
		Assert.False(box.root.activeSelf);
	}
}
