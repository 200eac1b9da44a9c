using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The mall, the pet draw, the mystery shop and the fortune draw, as their screens call them, for a player the server stand-in knows.
/// </summary>
public class ShopJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;
	GameUI_NetingEx loading;

	/// <summary>Logs a new device in and loads the parts of its player the shops use, as the login handlers do.</summary>
	void Login()
	{
		// the UI manager's Start makes it GameUIManager.Instance, which ServerImage reads
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientMallData.Instance, ClientMysteryShop.Instance, ClientDropData.Instance,
			ClientCardData.Instance, ClientCardExp.Instance, ClientItemData.Instance, ClientLevelData.Instance, ClientTrpData.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientLuckyCat.Instance }, typeof(GameUIManager));
		// the session the game gets before it logs in: the pay server knows the player by it
		bool session = false;
		ServerHelper.Instance.GetSessionId(res => session = true);
		PumpUntil(() => session);
		game.Login(feed =>
		{
			ServerVIP.Ins.firstPayState = feed.awardFirstPay;
			ServerActivities.Instance.chargeGift = feed.opStoreQBean;
			ServerActivities.Instance.charge = feed.opChargeQBean;
			ServerActivities.Instance.dailyCharge = feed.dailyChargeBean;
			ServerActivities.Instance.dailyChargeData = feed.dailyChargeConfigs;
			ServerGacha.Instance.InitData(feed);
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerImage.Instance.Init();
			ServerMall.Instance.InitData(feed.alreadyBuyVipBoxList, feed.buyItemLimitedList);
			ServerLuckyCat.Instance.InitMiaoMiaoData(feed.fortuneCount);
			ServerActivities.Instance.shop = null;
		});
		game.Init(GamePlayer.Instance, GameCards.Instance, GameItemData.Instance);
		// GameAlmanac subscribes to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
		game.Init(GameGacha.Instance, GameMall.Instance, GameLuckyCat.Instance);
		GamePlayer.Instance.InitGameData();
		GameCards.Instance.InitGameData();
		GameItemData.Instance.InitGameData();
		GameGacha.Instance.InitGameData();
		GameMall.Instance.InitGameData();
	}

	public void Dispose()
	{
		// the server the login screen picked, set for the purchase case
		PlayerPrefs.DeleteKey("ServerIndex");
		game?.Dispose();
	}

	[Fact]
	public void BuyingInTheMallTakesTheGemsAndAddsTheItemsAndTooManyShowTheError()
	{
		Login();

		// Ml10003: It10002 at 15 gems (mall_price table); the player has 50
		GameMall.Instance.MallBuyItem("Ml10003", 2);
		PumpUntil(() => GameMall.Instance.alreadyBuyItemCountDic.ContainsKey("It1"));

		Assert.Equal(2, GameMall.Instance.alreadyBuyItemCountDic["It1"]);
		Assert.Equal(20, ServerPlayer.Instance.data.gem);
		Assert.Equal(2, ServerItem.Instance.datas["It10002"].count);
		Assert.Equal(2, GameItemData.Instance.datas["It10002"].count);
		Assert.False(box.root.activeSelf);

		GameMall.Instance.MallBuyItem("Ml10003", 2);
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough gems", box.message.text);
		Assert.Equal(20, ServerPlayer.Instance.data.gem);
		Assert.Equal(2, GameItemData.Instance.datas["It10002"].count);
		Assert.Equal(2, GameMall.Instance.alreadyBuyItemCountDic["It1"]);
	}

	[Fact]
	public void TheDailyResetClearsTheDaysBoughtCounts()
	{
		Login();
		GameMall.Instance.MallBuyItem("Ml10003", 1);
		PumpUntil(() => GameMall.Instance.alreadyBuyItemCountDic.ContainsKey("It1"));

		new GameObject("GameReset").AddComponent<GameReset>().ItemReset();

		Assert.Equal(0, GameMall.Instance.alreadyBuyItemCountDic["It1"]);
		Assert.Equal(0, GameMall.Instance.alreadyBuyItemCountDic["it_mb"]);
	}

	/// <summary>
	/// The player info's bread and milk buttons ask IfCanBuy: each bought count against the daily limit of the mall flag
	/// that buys it (especItemDic, as the fast-buy panel buys), here a vip table whose milk row (sc002) allows 3 at VIP 0.
	/// </summary>
	[Fact]
	public void BreadAndMilkAreEachLimitedByTheirOwnFlagsDailyLimit()
	{
		Login();
		LoadVipTable();
		ClientVipCtrl milkRow = ClientVipData.Instance.datas[5];
		string[] limits = milkRow.vipList;
		milkRow.vipList = new[] { "3", "3", "3", "3", "3", "3" };
		try
		{
			GameMall.Instance.alreadyBuyItemCountDic["it_mb"] = 1;
			GameMall.Instance.alreadyBuyItemCountDic["it_nn"] = 1;
			Assert.Equal(1, ClientVipData.Instance.GetCanBuyCount(GameMall.Instance.especItemDic.First(e => e.Value == ItemUseType.Bread).Key));
			Assert.False(GameMall.Instance.IfCanBuy(ItemUseType.Bread));
			Assert.True(GameMall.Instance.IfCanBuy(ItemUseType.Milk));
		}
		finally
		{
			milkRow.vipList = limits;
		}
	}

	[Fact]
	public void ThePetDrawIsFreeFirstThenPaidInGemsDuringTheCooldown()
	{
		Login();
		int cards = GameCards.Instance.dic.Count;
		List<string> drawn = new List<string>();
		GameGacha.GameGachaOKCallBack shown = (type, id) => drawn.Add(id);
		GameGacha.Instance.gameGachaOKCallBack += shown;
		try
		{
			GameGacha.Instance.Gacha(GachaType.NORMAL);
			PumpUntil(() => drawn.Count == 1);

			// free: the gems stay, the draw's count and cooldown (game table) start
			Assert.True(ServerGacha.Instance.wasSetting10Li);
			Assert.Equal(50, ServerPlayer.Instance.data.gem);
			Assert.Equal(1, GameGacha.Instance.datas[GachaType.NORMAL].count);
			Assert.Equal(60, GameGacha.Instance.datas[GachaType.NORMAL].leftTime);
			Assert.True(GameCards.Instance.dic.ContainsKey(drawn[0]));
			Assert.True(ServerCard.Instance.dic.ContainsKey(drawn[0]));

			GameGacha.Instance.Gacha(GachaType.NORMAL);
			PumpUntil(() => drawn.Count == 2);

			// in the cooldown the draw costs garcha_10_price: 10 gems
			Assert.Equal(40, ServerPlayer.Instance.data.gem);
			Assert.Equal(1, GameGacha.Instance.datas[GachaType.NORMAL].count);
			Assert.NotEqual(drawn[0], drawn[1]);
			Assert.Equal(cards + 2, GameCards.Instance.dic.Count);
			Assert.False(box.root.activeSelf);
		}
		finally
		{
			GameGacha.Instance.gameGachaOKCallBack -= shown;
		}
	}

	/// <summary>Exchanges the code that gives 2000 gems, as the gift-code screen does.</summary>
	void GetGems()
	{
		game.Init(GameActivities.Instance);
		GameActivities.Instance.SendCDK("GEMS2026");
		PumpUntil(() => ServerPlayer.Instance.data.gem == 2050);
	}

	[Fact]
	public void TheGoodDrawIsFreeWhenItsCooldownIsOverThenCostsTheGamesPrice()
	{
		Login();
		List<string> drawn = new List<string>();
		GameGacha.GameGachaOKCallBack shown = (type, id) => drawn.Add(id);
		GameGacha.Instance.gameGachaOKCallBack += shown;
		// a new player's 50 gems: the free draw asks none
		Assert.False(GameGacha.Instance.IfNeedGemsToGacha(GachaType.GOOD));
		GameGacha.Instance.Gacha(GachaType.GOOD);
		PumpUntil(() => drawn.Count == 1);
		Assert.Equal(50, ServerPlayer.Instance.data.gem);

		GetGems();
		Assert.True(GameGacha.Instance.IfNeedGemsToGacha(GachaType.GOOD));
		GameGacha.Instance.Gacha(GachaType.GOOD);
		PumpUntil(() => drawn.Count == 2);
		GameGacha.Instance.gameGachaOKCallBack -= shown;
		Assert.Equal(2050 - GameGacha.Instance.GetGachaPrice(GachaType.GOOD), ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void TheTenDrawGivesTenNewPetsForItsGems()
	{
		Login();
		GetGems();
		List<string> drawn = null;
		GameGacha.GameGachaTenOkCallBack shown = ids => drawn = ids;
		GameGacha.Instance.gameGachaTenOkCallBack += shown;
		GameGacha.Instance.Gacha(GachaType.TEN);
		PumpUntil(() => drawn != null);
		GameGacha.Instance.gameGachaTenOkCallBack -= shown;

		Assert.Equal(10, drawn.Distinct().Count());
		Assert.All(drawn, id => Assert.True(GameCards.Instance.dic.ContainsKey(id)));
		Assert.Equal(2050 - 1988, ServerPlayer.Instance.data.gem);
		Assert.True(ServerGacha.Instance.wasSettingFirstPetTen);
	}

	/// <summary>
	/// A ten draw tapped in the mall without its gems (the start's charge manager, launcher and prefab, the mall screen
	/// it is tapped in): the charge dialog the game opens.
	/// </summary>
	GameUI_ChargeDialog DrawWithoutTheGems()
	{
		Program.CreateBuyDialogs(new GameObject("Lobby"));
		Program.AddPrefabs();
		GameObject mall = new GameObject("GameUI_Mall");
		mall.SetActive(false);
		mall.AddComponent<GameUI_Mall>().vip_Root = new GameObject("vip");
		mall.SetActive(true);

		GameGacha.Instance.Gacha(GachaType.TEN);
		EngineHost.RunFrames(2);
		return GameUI_ChargeDialog.Ins;
	}

	/// <summary>The charge dialog's bag: the count and name of each slot shown.</summary>
	static (string, string)[] BagShown(GameUI_ChargeDialog dialog)
	{
		return dialog.viewManager.items.Where(i => i.gameObject.activeSelf).Select(i => (i.countLabel.text, i.nameLabel.text)).ToArray();
	}

	/// <summary>
	/// A ten draw tapped in the mall with a new player's 50 gems: the game asks its server nothing and opens the charge
	/// dialog through the start's charge manager, launcher and prefab, showing what the next VIP level needs and its bag.
	/// </summary>
	[Fact]
	public void ADrawWithoutTheGemsOpensTheChargeDialog()
	{
		Login();
		LoadVipTable();
		GameUI_ChargeDialog dialog = DrawWithoutTheGems();

		Assert.True(QueueEmpty());
		Assert.Equal(50, ServerPlayer.Instance.data.gem);
		Assert.Same(Game_Con_ChargeDialog.Ins.transform, dialog.transform.parent);
		// the vip table's first row: 10 charged makes vip 1
		Assert.Equal("1", dialog.nextVipLevel.text);
		Assert.Equal("Top up 10 more to reach the next VIP level", dialog.needGemsCountLabel.text);
		Assert.Equal(GameUIType.MainMenu_Mall, GameChargeManager.Ins.uiType);
		// VIP 1's bag (it_vip1box, its drop Dr20001): 500 gold and two Potions
		Assert.Equal(new[] { ("X500", " gold"), ("X2", "Potion") }, BagShown(dialog));
	}

	/// <summary>At VIP 2 (a paid charge of 60) the charge dialog shows what VIP 3 needs and VIP 3's bag.</summary>
	[Fact]
	public void AtVipTwoTheChargeDialogShowsTheNextLevelsBag()
	{
		Login();
		LoadVipTable();
		Pay("gems.60");
		Assert.Equal(2, GamePlayer.Instance.data.vipLevel);
		GameUI_ChargeDialog dialog = DrawWithoutTheGems();

		Assert.Equal(110, ServerPlayer.Instance.data.gem);
		// the vip table: 100 charged makes vip 3
		Assert.Equal("3", dialog.nextVipLevel.text);
		Assert.Equal("Top up 40 more to reach the next VIP level", dialog.needGemsCountLabel.text);
		// VIP 3's bag (it_vip3box, its drop Dr20003): 50 gems, three Pet Balls and two Hammers
		Assert.Equal(new[] { ("X50", "Gems"), ("X3", "Pet Ball"), ("X2", "Hammer") }, BagShown(dialog));
	}

	/// <summary>
	/// The inlay screen's buy button for its slotting stone (the game table's dakongshi) opens the buy panel through the
	/// start's launcher and prefab, at the item's mall row's price; its buy takes the gems and gives the stone.
	/// </summary>
	[Fact]
	public void TheInlayScreensSlottingStoneIsBoughtInTheBuyPanel()
	{
		Login();
		Program.CreateBuyDialogs(new GameObject("Lobby"));
		new GameObject("ConfirmLauncher").AddComponent<GameUI_Con_Other_Confirm>().uiObjName = "GameUIPrefab/GameUI_Confirm";
		Program.AddPrefabs();
		GameObject screen = new GameObject("GameUI_Ctrl_PreciousStone_Inlay");
		screen.SetActive(false);
		screen.AddComponent<GameUI_Ctrl_PreciousStone_Inlay>().BuyPunchStone();

		GameUI_BuyItem panel = Game_Con_BuyItem.Ins.GetComponentInChildren<GameUI_BuyItem>();
		// It10003 (the Hammer; a new player holds three): its mall row Ml10006 at 10 gems
		Assert.Equal("Hammer", panel.buyItemNameLabel.text);
		Assert.Equal("Curruent\u00A0No.\u00A0is\u00A03", panel.curHasCountLabel.text);
		Assert.Equal("10", panel.costPriceLabel.text);
		panel.Buy();
		PumpUntil(() => GameItemData.Instance.GetItemCount("It10003") == 4);

		Assert.Equal(40, ServerPlayer.Instance.data.gem);
		Assert.Equal(4, ServerItem.Instance.datas["It10003"].count);
		Assert.Equal("Bought!", GameUI_Confirm.Ins.info.text);
		Assert.Equal("Curruent\u00A0No.\u00A0is\u00A04", panel.curHasCountLabel.text);
	}

	[Fact]
	public void TheMysteryShopSellsASlotOnceAndRefreshesForGems()
	{
		Login();

		ServerActivities.Instance.EnterMystery();
		PumpUntil(() => ServerActivities.Instance.shop != null);

		Assert.Equal(8, ServerActivities.Instance.shop.mysteryMap.Count);
		Assert.Equal(7200, ServerActivities.Instance.shopCD);
		// slot 1, bought as GameUI_MysteryShop.ClickBuy does at the mystery_shop row's price
		MysteryShopCtrl slot = ServerActivities.Instance.shop.mysteryMap["1"];
		ClientMysteryShopCtrl row = ClientMysteryShop.Instance.dic[slot.flag];
		int gem = ServerPlayer.Instance.data.gem;
		int gold = ServerPlayer.Instance.data.gold;
		ServerActivities.Instance.BuyInMystery(row.payType, row.price, 1, slot.flag);
		PumpUntil(() => slot.time == 0);

		Assert.Equal(row.number, GameItemData.Instance.datas[row.dropId].count);
		Assert.Equal(row.payType == 2 ? gem - row.price : gem, GamePlayer.Instance.data.gem);
		Assert.Equal(row.payType == 3 ? gold - row.price : gold, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		// before the free refresh the screen's refresh costs 15 gems, and fills the slots anew
		gem = GamePlayer.Instance.data.gem;
		bool refreshed = false;
		ServerActivities.RefMysteryCallBack done = () => refreshed = true;
		ServerActivities.Instance.refMysteryCallBack += done;
		ServerActivities.Instance.RefMystery(1);
		PumpUntil(() => refreshed);
		ServerActivities.Instance.refMysteryCallBack -= done;

		Assert.Equal(gem - 15, GamePlayer.Instance.data.gem);
		Assert.Equal(gem - 15, ServerPlayer.Instance.data.gem);
		Assert.Equal(1, ServerActivities.Instance.shop.mysteryMap["1"].time);
	}

	[Fact]
	public void TheFortuneDrawOfTheDayIsFreeAndGivesTheGoldOfThePlayersLevel()
	{
		Login();
		bool drawn = false;
		GameLuckyCat.GameMiaoMiaoZhaoCaiOnceOkCallBack shown = () => drawn = true;
		GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack += shown;
		// as GameUI_MiaoMiao.ZhaoCai, with the price of the draw (fortune_cost) checked first
		Assert.True(ClientLuckyCat.Instance.GetMiaoMiaoIfCanFreeZhaoCai());
		GameLuckyCat.Instance.MiaoMiaoZhaoCaiOnce();
		PumpUntil(() => drawn);
		GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack -= shown;

		// level 1 gets fortune_level's first entry: 100 gold
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(50, ServerPlayer.Instance.data.gem);
		Assert.Equal(1, GameLuckyCat.Instance.hasMiaoMiaoCount);
		Assert.Equal(10, ClientLuckyCat.Instance.GetMiaoMiaoZhaoCaiPrice());
		Assert.False(box.root.activeSelf);
		// the draw counts to the stone gold event
		Assert.Equal(1, Reloaded().opStoneGoldQBean.count);
	}

	/// <summary>The start scene's SDK objects on Google Play, its loading overlay and error report, and an entry of the charge screen's list for the product.</summary>
	GameUI_Ctrl_ChargeItem ChargeItem(string product)
	{
		// the start scene's SDK objects on Google Play, its loading overlay and error report
		SDKManager sdk = new GameObject("SDKManager").AddComponent<SDKManager>();
		SDKManager.ins = sdk;
		sdk.platformBaseIns = new GameObject("AfGooglePlayManager").AddComponent<AfGooglePlayManager>();
		new GameObject("GameErrorCheck").AddComponent<GameErrorCheck>();
		NetBase.CheckLogUrl = NetBase.BaseUrl;
		PlayerPrefs.SetInt("ServerIndex", 1);
		GameObject overlay = new GameObject("NetingEx");
		overlay.SetActive(false);
		loading = overlay.AddComponent<GameUI_NetingEx>();
		loading.root = new GameObject("root");
		overlay.SetActive(true);
		// an entry of the charge screen's list
		GameUI_Ctrl_ChargeItem item = new GameObject("item").AddComponent<GameUI_Ctrl_ChargeItem>();
		item.transform.parent = new GameObject("list").transform;
		item.productKey = product;
		return item;
	}

	[Fact]
	public void AStorePurchaseThatIsNotPaidGrantsNoGems()
	{
		Login();
		GameUI_Ctrl_ChargeItem item = ChargeItem("gems.60");

		// the billing stand-in answers unpaid: the game hides its overlay and asks its server for nothing
		item.Buy();
		PumpUntil(QueueEmpty);

		Assert.False(loading.root.activeSelf);
		Assert.False(AfGooglePlayManager.payfun);
		Assert.Equal(50, ServerPlayer.Instance.data.gem);
		Assert.Equal(50, GamePlayer.Instance.data.gem);
		bool reloaded = false;
		ServerHelper.Instance.GetPlayerData(res =>
		{
			Assert.Equal(50, JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value).player.gem);
			reloaded = true;
		});
		PumpUntil(() => reloaded);
	}

	/// <summary>
	/// Buys the product from the charge screen with a purchase the billing stand-in is set to pay, the scene's heart and
	/// player board in place (no event of the game's on: their lists are not loaded here); gives the purchase.
	/// </summary>
	GooglePurchase Pay(string product)
	{
		GameUI_Ctrl_ChargeItem item = ChargeItem(product);
		new GameObject("GameHeart").AddComponent<GameHeart>();
		GameActivities.Instance.InitOpTime(null);
		GameObject board = new GameObject("PlayerInfo");
		board.SetActive(false);
		GameUI_Ctrl_PlayerInfo.Ins = board.AddComponent<GameUI_Ctrl_PlayerInfo>();
		GameUI_Ctrl_PlayerInfo.Ins.firstCharge = board.AddComponent<UITexture>();
		GameUI_Ctrl_PlayerInfo.Ins.normalCharge = new GameObject("normal").AddComponent<UITexture>();
		string order = Guid.NewGuid().ToString("N");
		GooglePurchase purchase = new GooglePurchase { orderId = order, productId = product, originalJson = "{\"orderId\":\"" + order + "\"}", signature = "signed" };
		GoogleIAB.SetPurchaseForTest(purchase);
		item.Buy();
		PumpUntil(() => !AfGooglePlayManager.payfun);
		return purchase;
	}

	ServerPlayerDataFeedBack Reloaded()
	{
		ServerPlayerDataFeedBack reloaded = null;
		ServerHelper.Instance.GetPlayerData(res => reloaded = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value));
		PumpUntil(() => reloaded != null);
		return reloaded;
	}

	[Fact]
	public void APaidPurchaseGivesItsGemsTheVipLevelAndTheFirstPayAndCountsToTheChargeEvents()
	{
		Login();
		GooglePurchase purchase = Pay("gems.60");

		// en_platform_pay: 60 gems; the vip table's first row: 50 charged makes vip 2
		Assert.Equal(110, ServerPlayer.Instance.data.gem);
		Assert.Equal(2, GamePlayer.Instance.data.vipLevel);
		Assert.Equal(60, GamePlayer.Instance.data.vipCharge);
		Assert.Equal(FirstPayState.NOGETAWARD, ServerVIP.Ins.GetFirstPayState);
		Assert.True(GameUI_Ctrl_PlayerInfo.Ins.firstCharge.enabled);

		// the same purchase sent again is refused, and the server keeps the paid state
		ServerHelper.Instance.RequestGooglePay(purchase, res => Assert.NotEqual(GameErrorType.NO_ERROR, res.errorMsg));
		PumpUntil(QueueEmpty);
		ServerPlayerDataFeedBack reloaded = Reloaded();
		Assert.Equal(110, reloaded.player.gem);
		Assert.Equal(2, reloaded.player.vipLevel);
		Assert.Equal((int)FirstPayState.NOGETAWARD, reloaded.awardFirstPay);
		// the 60 gems count to the charge event's total (as the game counts it), a day of the daily charge and the store's points
		Assert.Equal(60, ServerActivities.Instance.charge.heapCharge);
		Assert.Equal(60, reloaded.opChargeQBean.heapCharge);
		Assert.Equal(1, reloaded.dailyChargeBean.heapDay);
		Assert.Equal(60, reloaded.opStoreQBean.score);
	}

	[Fact]
	public void TheFirstPayAwardIsGivenOnceAfterAPaidPurchase()
	{
		Login();
		ServerVIP.Ins.GetFirstPayAward();
		PumpUntil(QueueEmpty);
		Assert.Equal("Make a first purchase for this award", box.message.text);
		box.root.SetActive(false);

		Pay("gems.60");
		ServerVIP.Ins.GetFirstPayAward();
		PumpUntil(QueueEmpty);
		// the drop first_pay: 100 gems and two It10001 (the award's window is not in this scene)
		Assert.Equal(210, ServerPlayer.Instance.data.gem);
		Assert.Equal(2, ServerItem.Instance.datas["It10001"].count);
		Assert.False(box.root.activeSelf);
		Assert.Equal((int)FirstPayState.HAVEGETAWARD, Reloaded().awardFirstPay);

		ServerVIP.Ins.GetFirstPayAward();
		PumpUntil(QueueEmpty);
		Assert.Equal("The first purchase award is taken", box.message.text);
		Assert.Equal(210, Reloaded().player.gem);
	}

	[Fact]
	public void AGemChargeWithoutAPurchaseAddsNoGems()
	{
		Login();
		bool answered = false;
		ServerVIP.ServerChargeOkCallBack charged = () => answered = true;
		ServerVIP.Ins.serverChargeOkCallBack += charged;
		ServerVIP.Ins.Charge(100);
		PumpUntil(() => answered);
		ServerVIP.Ins.serverChargeOkCallBack -= charged;
		Assert.Equal(50, ServerPlayer.Instance.data.gem);
		Assert.Equal(50, Reloaded().player.gem);
	}

	[Fact]
	public void TheLookCostsItsGemsFromVipFiveAndGoingBackIsFree()
	{
		Login();
		// 1000 gems charged: vip 5 (the vip table's first row)
		Pay("gems.1000");
		ServerPlayer.Instance.ChangePlayerRoleType(6);
		PumpUntil(QueueEmpty);
		// a man's look (role.json: role 1 is a man's) for the game table's 100 gems
		ServerPlayerDataFeedBack reloaded = Reloaded();
		Assert.Equal(6, reloaded.player.roleType);
		Assert.Equal(1, reloaded.player.prevRoleType);
		Assert.Equal(950, reloaded.player.gem);
		Assert.Equal(950, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);

		ServerPlayer.Instance.ChangePlayerRoleType(1);
		PumpUntil(QueueEmpty);
		Assert.Equal(1, Reloaded().player.roleType);
		Assert.Equal(1, ServerPlayer.Instance.data.roleType);
	}

	[Fact]
	public void AVipBagIsSoldOnceFromItsVipLevel()
	{
		Login();
		// the mall table's VIP bags, one for each VIP level (0 to the vip table's top, 5) in level order: it_vip0box
		// (Ml20000) at 10 gems, it_vip1box (Ml20001) at 30, ...
		Assert.Equal(Enumerable.Range(0, 6).Select(level => "it_vip" + level + "box"), GameMall.Instance.GetVipItemCtrls().Select(b => b.itemId));
		GameMall.Instance.MallBuyItem("Ml20001", 1);
		PumpUntil(QueueEmpty);
		Assert.Equal("Your VIP level is too low for this bag", box.message.text);
		box.root.SetActive(false);

		// vip 2: VIP 1's bag is sold
		Pay("gems.60");
		GameMall.Instance.MallBuyItem("Ml20001", 1);
		PumpUntil(() => ServerItem.Instance.datas.ContainsKey("it_vip1box"));
		Assert.Equal(80, ServerPlayer.Instance.data.gem);
		Assert.Equal(new[] { "it_vip0box", "it_vip2box", "it_vip3box", "it_vip4box", "it_vip5box" }, GameMall.Instance.GetVipItemCtrls().Select(b => b.itemId));
		Assert.False(box.root.activeSelf);

		GameMall.Instance.MallBuyItem("Ml20001", 1);
		PumpUntil(QueueEmpty);
		Assert.Equal("You already bought this VIP pack.", box.message.text);
		Assert.Equal(80, Reloaded().player.gem);
	}
}
