using System;
using System.Collections.Generic;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The equipment and stones of the player's pets, as their screens call them, for a new player the
/// server stand-in knows (card1 in the first team slot; equip1 and equip3 of the first position,
/// equip2 of the second, and stone1 to stone3, all in the bag; 1000 gold, 50 gems, only the first stone draw tier lit).
/// </summary>
public class EquipmentJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in and loads its pets, team, equipment and stones as the login handlers do.</summary>
	void Login()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientLevelData.Instance, ClientCardData.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientEquipment.Instance, ClientStrengthData.Instance,
			ClientStoneData.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerEquipment.Instance.InitData(feed.packages.equipment);
			ServerEquipment.Instance.InitChipData(feed.equipChipList);
			ServerStone.Instance.InitData(feed.packages.stone);
		});
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameEquipment.Instance, GameStone.Instance);
		// what GamePlayer.InitGameData copies for these jobs (its icon needs the UI manager's)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameCards.Instance.InitGameData();
		GameEquipment.Instance.InitGameData();
		GameStone.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
	}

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
		Assert.Equal(1, ServerEquipment.Instance.dic["equip1"].teamIndex);

		GameTeam.Instance.GameEquipSomeThing(0, "equip3");
		PumpUntil(() => GameTeam.Instance.teams[0].equipments[0].id == "equip3");
		Assert.Equal(-1, GameEquipment.Instance.dic["equip1"].teamIndex);
		Assert.Equal(0, ServerEquipment.Instance.dic["equip1"].teamIndex);
		Assert.Equal(1, ServerEquipment.Instance.dic["equip3"].teamIndex);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void StrengtheningEquipmentCostsTheTableGoldAndTwiceThePlayerLevelIsRefused()
	{
		Login();
		int gain = 0;
		GameEquipment.GameUpdateEquipOKCallBack done = val => gain = val;
		GameEquipment.Instance.gameUpdateEquipOKCallBack += done;
		GameEquipment.Instance.UpgradeEquipment("equip1", true);
		PumpUntil(() => GameEquipment.Instance.dic["equip1"].level == 2);
		GameEquipment.Instance.gameUpdateEquipOKCallBack -= done;

		// strength_price: quality 1 at strength level 1 costs 200
		Assert.Equal(1, gain);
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
		GameEquipment.GameResolveEquipmentOKCallBack done = (ids, val) => gold = val;
		GameEquipment.Instance.gameResolveEquipmentOKCallBack += done;
		GameEquipment.Instance.ResolveEquipment(new List<string> { "equip2", "equip3" });
		PumpUntil(() => !GameEquipment.Instance.dic.ContainsKey("equip2"));
		GameEquipment.Instance.gameResolveEquipmentOKCallBack -= done;

		// each sells for its table price, 50
		Assert.Equal(100, gold);
		Assert.False(GameEquipment.Instance.dic.ContainsKey("equip3"));
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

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
		GameStone.Instance.UpgradeStone("stone1", new Dictionary<string, string> { { "stone2", "stone2" }, { "stone3", "stone3" } });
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
		PumpUntil(() => ServerStone.Instance.dic.Count == 4);
		// visitGold: tier 1 costs 100
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
		Assert.Equal(4, GameStone.Instance.stoneList[GameProType.NONE].Count);
		Assert.Equal(1, GameStone.Instance.stv[0]);
		Assert.False(box.root.activeSelf);

		// tier 5 lights only from a tier 4 draw
		GameStone.Instance.GameVisitStone(5, false);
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
		Assert.Equal(10, drawn.Count);
		Assert.Equal(13, ServerStone.Instance.dic.Count);
		Assert.Equal(0, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		drawn = null;
		GameStone.Instance.GameVisitStoneTenTimes();
		PumpUntil(QueueEmpty);
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack -= done;
		Assert.True(box.root.activeSelf);
		Assert.Null(drawn);
		Assert.Equal(13, ServerStone.Instance.dic.Count);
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
}
