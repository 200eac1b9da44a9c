using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Opening bag slots, exchanging a gift code, opening a treasure box and using a potion, as their screens call them, for a new player the
/// server stand-in knows (50 gems, 1000 gold; a bag opening costs 20 gems, the code WELCOME2026
/// gives 500 gold and two It10001, BOXES2026 two treasure boxes and one key).
/// </summary>
public class TreasureJobsTests : IDisposable
{
	/// <summary>
	/// Set only by Login and null until then, which is why Dispose uses ?.
	/// </summary>
	LoggedInGame game;
	/// <summary>
	/// The game's message box, where refusals appear; a test closes it by hand before it looks for
	/// the next refusal.
	/// </summary>
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in and loads its items and bag sizes as the login handlers do.</summary>
	void Login()
	{
		// The language table supplies the refusal texts the tests compare against.
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientItemData.Instance, ClientMallData.Instance, ClientLevelData.Instance });
		game.Login(feed =>
		{
			// Copies the login feed into the server singletons, the same way the login handlers
			// do.
			ServerMall.Instance.InitData(feed.alreadyBuyVipBoxList, feed.buyItemLimitedList);
			ServerMall.Instance.payCard = feed.payCardQBean;
			ServerActivities.Instance.jplbData = feed.opJplbConfigs;
			ServerActivities.Instance.opDropConfigs = feed.opDropConfigs;
			// Registers the choice boxes' item rows, which is how the bag can show it_jplb001 by
			// its opJplbConfigs name.
			ClientItemData.Instance.AddJplbItem(feed.opJplbConfigs);
			ServerItem.Instance.InitData(feed.packages.item);
			// The open card slots are the base maximum plus the slots the feed says were bought;
			// the card bag test starts from this count.
			ServerCard.Instance.nowOpenCount = ClientBaseConfig.Instance.data.card_bag_max_count + feed.packageSlot.cardSlot;
		});
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameActivities.Instance);
		// The client's gems and gold start from the server's 50 and 1000, so later client sums can
		// be checked against the summary's numbers.
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameItemData.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void OpeningTheCardBagAddsSlotsForGemsUntilTheMostIsOpen()
	{
		Login();
		// Each opening costs 20 gems and adds 3 slots: 50 becomes 30, then 10.
		int open = ServerCard.Instance.nowOpenCount;
		GamePlayer.Instance.ExtendBag(BagType.card);
		PumpUntil(() => GamePlayer.Instance.data.gem == 30);
		Assert.Equal(open + 3, GameCards.Instance.nowOpenCount);

		GamePlayer.Instance.ExtendBag(BagType.card);
		PumpUntil(() => GamePlayer.Instance.data.gem == 10);
		Assert.Equal(open + 6, GameCards.Instance.nowOpenCount);
		Assert.False(box.root.activeSelf);

		// maxslotnum: six more slots at most
		GamePlayer.Instance.ExtendBag(BagType.card);
		// The third opening is past maxslotnum, so it ends only with the refusal; the server's
		// slot count and gems stay unchanged.
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The bag cannot open more slots", box.message.text);
		Assert.Equal(open + 6, ServerCard.Instance.nowOpenCount);
		Assert.Equal(10, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void AGiftCodeGivesItsDropsOnceAPlayer()
	{
		Login();
		List<GetItemCtrl> shown = null;
		// Subscribe before sending, or the drop list could arrive with nobody listening.
		GameActivities.GameGetCDKPricesOKCallBack got = list => shown = list;
		GameActivities.Instance.gameGetCDKPricesOKCallBack += got;
		GameActivities.Instance.SendCDK("WELCOME2026");
		PumpUntil(() => shown != null);

		Assert.Equal(2, shown.Count);
		// 1000 gold plus the code's 500.
		Assert.Equal(1500, GamePlayer.Instance.data.money);
		Assert.Equal(2, GameItemData.Instance.datas["It10001"].count);
		Assert.False(box.root.activeSelf);

		// Reset so a second callback would show up as a non-null list.
		shown = null;
		GameActivities.Instance.SendCDK("WELCOME2026");
		PumpUntil(QueueEmpty);
		// Remove the handler so the singleton's event no longer holds this test's closure.
		GameActivities.Instance.gameGetCDKPricesOKCallBack -= got;
		Assert.Null(shown);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This code is not valid", box.message.text);
		Assert.Equal(1500, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void ATreasureBoxOpensWithItsKeyIntoItsDrop()
	{
		Login();
		GameActivities.Instance.SendCDK("BOXES2026");
		PumpUntil(() => GameItemData.Instance.datas.ContainsKey("it_yaoshi001"));
		List<GetItemCtrl> shown = null;
		GameItemData.GameUseItemOKCallBack used = (drops, st, sp) => shown = drops;
		GameItemData.Instance.gameUseItemOKCallBack += used;
		// the bag screen's key branch uses the item the key's fun 6 names
		GameItemData.Instance.UseItem(ClientItemData.Instance.datas["it_yaoshi001"].fun["6"][1]);
		PumpUntil(() => shown != null);

		// the box's drop Dr10001: 100 gold
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		// Two boxes and one key came from the code, so one box is left and the key is gone.
		Assert.Equal(1, GameItemData.Instance.datas["it_box005"].count);
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_yaoshi001"));
		Assert.False(box.root.activeSelf);

		shown = null;
		// Without a key the box is refused, and its count and the gold stay as they were.
		GameItemData.Instance.UseItem("it_box005");
		PumpUntil(QueueEmpty);
		GameItemData.Instance.gameUseItemOKCallBack -= used;
		Assert.Null(shown);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough items", box.message.text);
		Assert.Equal(1, GameItemData.Instance.datas["it_box005"].count);
		Assert.Equal(1100, GamePlayer.Instance.data.money);

		// the bag screen opens the box's fast-buy instead: the key (mall row sc004, 20 gems) bought there opens the box
		game.Init(GameMall.Instance);
		GameMall.Instance.InitGameData();
		Program.CreateBuyDialogs(new UnityEngine.GameObject("Lobby"));
		new UnityEngine.GameObject("ConfirmLauncher").AddComponent<GameUI_Con_Other_Confirm>().uiObjName = "GameUIPrefab/GameUI_Confirm";
		Program.AddPrefabs();
		// The static type is set before the panel is built, so the panel shows the key.
		GameUI_Con_Other_FastBuy.type = ItemUseType.CuprumKey;
		GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
		GameUI_FastBuy fastBuy = GameUI_Con_Other_FastBuy.Ins.GetComponentInChildren<GameUI_FastBuy>();
		// Count owned over count needed.
		Assert.Equal("0/1", fastBuy.nowCount.text);
		Assert.Equal("20", fastBuy.nowCost.text);
		fastBuy.ClickBuy();
		PumpUntil(() => fastBuy.nowCount.text == "1/1");
		// 50 gems minus the key's 20; using it opens the box, so 1100 + 100 = 1200.
		Assert.Equal(30, GamePlayer.Instance.data.gem);
		Assert.Equal("Bought!", GameUI_Confirm.Ins.info.text);
		fastBuy.ClickUse();
		PumpUntil(() => GamePlayer.Instance.data.money == 1200);
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_box005"));
	}

	[Fact]
	public void AStaminaPotionBoughtInTheMallGivesItsStamina()
	{
		Login();
		game.Init(GameMall.Instance);
		GameMall.Instance.InitGameData();
		// Client stamina starts from the server's value, so stamina + 20 compares like with like.
		GamePlayer.Instance.data.st = ServerPlayer.Instance.data.stamina;
		// Ml10004: it_tili001 at 20 gems (mall_price table)
		GameMall.Instance.MallBuyItem("Ml10004", 1);
		PumpUntil(() => GameItemData.Instance.datas.ContainsKey("it_tili001"));
		int stamina = GamePlayer.Instance.data.st;
		int shown = -1;
		GameItemData.GameUseItemOKCallBack used = (drops, st, sp) => shown = st;
		GameItemData.Instance.gameUseItemOKCallBack += used;
		GameItemData.Instance.UseItem("it_tili001");
		PumpUntil(() => shown >= 0);
		GameItemData.Instance.gameUseItemOKCallBack -= used;

		// its fun 3: 20 stamina
		Assert.Equal(20, shown);
		Assert.Equal(stamina + 20, GamePlayer.Instance.data.st);
		// 50 gems minus the potion's 20.
		Assert.Equal(30, ServerPlayer.Instance.data.gem);
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_tili001"));
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void AnItemOfNoUseIsRefused()
	{
		Login();
		GameItemData.Instance.UseItem("it_buzhuo_dashiqiu");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This item cannot be used", box.message.text);
		// The refused item keeps its count of one.
		Assert.Equal(1, GameItemData.Instance.datas["it_buzhuo_dashiqiu"].count);
	}

	[Fact]
	public void TenBoxesOpenAtOnceWithTenKeys()
	{
		Login();
		game.Init(GameMall.Instance);
		GameMall.Instance.InitGameData();
		// the code HUNT2026: ten boxes and ten of their key
		GameActivities.Instance.SendCDK("HUNT2026");
		PumpUntil(() => GameItemData.Instance.datas.ContainsKey("it_box005"));
		// The key's id is read from the box's fun entry "1" rather than written out here.
		string key = ClientItemData.Instance.datas["it_box005"].fun["1"][2];
		List<GameDropCtrl> shown = null;
		GameMall.GameMallHuntTreasureTenCallBack opened = drops => shown = drops;
		GameMall.Instance.gameMallHuntTreasureTenCallBack += opened;
		GameMall.Instance.GameHuntTreasureTen("it_box005", key, 0, 0);
		PumpUntil(() => shown != null);
		GameMall.Instance.gameMallHuntTreasureTenCallBack -= opened;

		// the box's drop Dr10001 ten times: 100 gold each
		Assert.Equal(10, shown.Count);
		// 1000 + 10 × 100 = 2000; the server keeps both entries at count zero instead of removing
		// them.
		Assert.Equal(2000, ServerPlayer.Instance.data.gold);
		Assert.Equal(0, ServerItem.Instance.datas["it_box005"].count);
		Assert.Equal(0, ServerItem.Instance.datas[key].count);
		Assert.False(box.root.activeSelf);

		// With no boxes or keys left, the same call is refused.
		GameMall.Instance.GameHuntTreasureTen("it_box005", key, 0, 0);
		PumpUntil(QueueEmpty);
		Assert.Equal("Not enough items", box.message.text);
	}

	[Fact]
	public void AChoiceBoxGivesThePicksUpToItsCountOnce()
	{
		Login();
		game.Init(GameBestGift.Instance);
		GameActivities.Instance.SendCDK("CHOICE2026");
		PumpUntil(() => GameItemData.Instance.datas.ContainsKey("it_jplb001"));
		// the bag shows it by its opJplbConfigs row
		Assert.Equal("A box of two picks", GameItemData.Instance.datas["it_jplb001"].name);
		List<GameDropCtrl> shown = null;
		GameBestGift.GameUseBestGiftCallBack opened = drops => shown = drops;
		GameBestGift.Instance.gameUseBestGiftCallBack += opened;
		// three picks of a box of two are refused
		GameBestGift.Instance.UseBestGift("it_jplb001", "0_1_2");
		PumpUntil(QueueEmpty);
		Assert.Null(shown);
		Assert.True(box.root.activeSelf);
		box.root.SetActive(false);

		// opDropConfigs' it_jplb001: 300 gold, It10001, 10 gems; picks 2 and 0
		GameBestGift.Instance.UseBestGift("it_jplb001", "2_0");
		PumpUntil(() => shown != null);
		GameBestGift.Instance.gameUseBestGiftCallBack -= opened;
		Assert.Equal(2, shown.Count);
		Assert.Equal(60, ServerPlayer.Instance.data.gem);
		Assert.Equal(1300, ServerPlayer.Instance.data.gold);
		Assert.False(ServerItem.Instance.datas.ContainsKey("it_jplb001"));
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void APayCardIsRefusedToAPlayerWithoutOne()
	{
		Login();
		// The pay card comes from the feed's payCardQBean set in Login, and this new player has
		// none.
		ServerMall.Instance.UsePayCard();
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("You have no pay card in use", box.message.text);
	}
}
