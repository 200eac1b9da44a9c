using System;
using System.Collections.Generic;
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

	/// <summary>Logs a new device in and loads the parts of its player the shops use, as the login handlers do.</summary>
	void Login()
	{
		// the UI manager's Start makes it GameUIManager.Instance, which ServerImage reads
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientMallData.Instance, ClientMysteryShop.Instance,
			ClientCardData.Instance, ClientCardExp.Instance, ClientItemData.Instance, ClientLevelData.Instance, ClientTrpData.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientLuckyCat.Instance }, typeof(GameUIManager));
		game.Login(feed =>
		{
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
	}

	[Fact]
	public void AStorePurchaseThatIsNotPaidGrantsNoGems()
	{
		Login();
		// the start scene's SDK objects on Google Play, its loading overlay and error report
		SDKManager sdk = new GameObject("SDKManager").AddComponent<SDKManager>();
		SDKManager.ins = sdk;
		sdk.platformBaseIns = new GameObject("AfGooglePlayManager").AddComponent<AfGooglePlayManager>();
		new GameObject("GameErrorCheck").AddComponent<GameErrorCheck>();
		NetBase.CheckLogUrl = NetBase.BaseUrl;
		PlayerPrefs.SetInt("ServerIndex", 1);
		GameObject overlay = new GameObject("NetingEx");
		overlay.SetActive(false);
		GameUI_NetingEx loading = overlay.AddComponent<GameUI_NetingEx>();
		loading.root = new GameObject("root");
		overlay.SetActive(true);
		// an entry of the charge screen's list
		GameUI_Ctrl_ChargeItem item = new GameObject("item").AddComponent<GameUI_Ctrl_ChargeItem>();
		item.transform.parent = new GameObject("list").transform;
		item.productKey = "gems.60";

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
}
