using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The operating events, the hot-update part's (MainDll, loaded through MonoManager.InitDll) and the game's
/// own, as their screens call them, for a new player the server stand-in knows (50 gems, 1000 gold; every
/// event on, as the player's opTimeCList has them).
/// </summary>
public class ActivityJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;
	// MainDll's GameNewActivity and ServerNewActivity, and the one instance of each
	Type activity;
	object events;
	object serverEvents;

	/// <summary>
	/// Loads MainDll and logs a new device in as InitData and LoginCtrl.GetPlayerDataHandler do: the
	/// events subscribe, the server's times go to both event parts, MainDll reads the events from the
	/// playerdata, then loads them.
	/// </summary>
	void Login(Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance });
		MonoManager.Ins.InitDll("MainDll");
		MonoManager.Ins.InvokeDllMethod("InitCltData", "begininitgame", true);
		game.Login(feed =>
		{
			GameActivities.Instance.InitNowTime(feed.serverTime);
			GameActivities.Instance.InitOpTime(feed.opTimeCList);
		}, loggedIn: uid => setUp?.Invoke(game.PlayerOnServer(uid)));
		MonoManager.Ins.InvokeDllMethod("LoginCtrlEx", "GetPlayerDataHandler", true, new ParamData(typeof(string), game.playerDataText));
		game.Init(GamePlayer.Instance);
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		MonoManager.Ins.InvokeDllMethod("InitCltData", "beginloadgame", true);
		activity = MonoManager.Ins.env.GetType("GameNewActivity").TypeForSystem;
		events = activity.GetProperty("Instance").GetValue(null);
		Type server = MonoManager.Ins.env.GetType("ServerNewActivity").TypeForSystem;
		serverEvents = server.GetProperty("Instance").GetValue(null);
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	object Field(object of, string name)
	{
		return of.GetType().GetField(name).GetValue(of);
	}

	/// <summary>Calls the event's method as its screen does and pumps until MainDll calls the screen back with key.</summary>
	object[] Call(string method, object arg, string key)
	{
		object[] shown = null;
		CommonCallBack screen = objs => shown = objs;
		MonoManager.Ins.RegCallBack(screen, key);
		activity.GetMethod(method).Invoke(events, new[] { arg });
		PumpUntil(() => shown != null);
		MonoManager.Ins.CancelCallBack(screen, key, false);
		return shown;
	}

	/// <summary>Calls the event's method, pumps until its reply is handled and gives the message box's text.</summary>
	string Refused(string method, object arg)
	{
		activity.GetMethod(method).Invoke(events, new[] { arg });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		return box.message.text;
	}

	[Fact]
	public void TheEventsComeFromThePlayerData()
	{
		Login();
		// opDailyCostConfigs: row 0 is the title (100 gems, "2_1": the second tier's first drop), the tiers follow
		Assert.Equal(100, Field(events, "titleCost"));
		List<object> tiers = ((IEnumerable)Field(events, "dailyCostList")).Cast<object>().ToList();
		Assert.Equal(new object[] { "dc1", "dc2" }, tiers.Select(t => Field(t, "id")));
		Assert.Equal(20, Field(Field(events, "titleDailyCostDrop"), "count"));
		// opLimitedGroupbuyConfigs: row 0's info is "old price_price_coin_..."
		Assert.Equal(30, Field(events, "groupBuyNowPrice"));
		Assert.Equal(DropType.GEM, Field(events, "coinType"));
		Assert.Equal(2, ((ICollection)Field(events, "groupBuyList")).Count);
		Assert.Equal(0, Field(events, "selfGroupBuyCount"));
	}

	[Fact]
	public void TheGroupBuyCostsItsPriceAndGivesItsBagAndWithoutGemsIsRefused()
	{
		Login();
		object[] shown = Call("GameOPGroupBuy", 1, "gameGroupBuyOKCallBack_game");
		Assert.Equal(300, Assert.Single((List<GetItemCtrl>)shown[0]).count);
		Assert.Equal(20, GamePlayer.Instance.data.gem);
		Assert.Equal(1300, GamePlayer.Instance.data.money);
		Assert.Equal(1, Field(events, "selfGroupBuyCount"));
		Assert.False(box.root.activeSelf);

		Assert.Equal("Not enough gems", Refused("GameOPGroupBuy", 1));
		Assert.Equal(1, Field(Field(serverEvents, "opLimitedGroupbuyQBean"), "count"));
		Assert.Equal(1300, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void TheDailySpendingAwardIsGivenOnceItsGemsAreSpent()
	{
		Login();
		// the 30 gems of the group buy are the day's spending: the 30 gem tier is reached, the 100 gem one not
		Call("GameOPGroupBuy", 1, "gameGroupBuyOKCallBack_game");
		object[] shown = Call("GameOPDailyCost", "dc1", "GameDailyCostCallBack_Game");
		Assert.Equal(500, Assert.Single((List<GetItemCtrl>)shown[0]).count);
		Assert.Equal(1800, GamePlayer.Instance.data.money);
		IDictionary<string, string> taken = (IDictionary<string, string>)Field(Field(serverEvents, "opDailyCostQBean"), "items");
		Assert.Equal("1", taken["dc1"]);
		Assert.False(box.root.activeSelf);

		Assert.Equal("This award is not open to you", Refused("GameOPDailyCost", "dc2"));
		Assert.False(taken.ContainsKey("dc2"));
		Assert.Equal(20, GamePlayer.Instance.data.gem);
	}

	[Fact]
	public void AGroupBuyTierIsGivenToABuyerWhenEnoughPlayersJoined()
	{
		Login();
		Call("GameOPGroupBuy", 1, "gameGroupBuyOKCallBack_game");
		activity.GetMethod("GameGetGroupBuyCount").Invoke(events, null);
		PumpUntil(() => (int)Field(events, "groupBuyNowCount") == 1);
		// one player joined: the one player tier gives its 200 gold, the ten player tier is refused
		object[] shown = Call("GameOPGroupBuyAward", "gb1", "gameGroupBuyAwardCallBack_game");
		Assert.Equal(200, Assert.Single((List<GameDropCtrl>)shown[0]).count);
		Assert.Equal(1500, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		Assert.Equal("This award is not open to you", Refused("GameOPGroupBuyAward", "gb2"));
		Assert.Equal(1500, GamePlayer.Instance.data.money);
	}

	/// <summary>
	/// Logs a new device in, after <paramref name="setUp"/> changed its player on the server, and loads the game's
	/// own events as LoginCtrl.GetPlayerDataHandler does (all of them on, as the player's opTimeCList has them).
	/// </summary>
	void LoginEvents(Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientDropData.Instance, ClientOpBuy.Instance, ClientItemData.Instance,
			ClientLevelData.Instance });
		game.Login(feed =>
		{
			GameActivities.Instance.InitNowTime(feed.serverTime);
			GameActivities.Instance.InitOpTime(feed.opTimeCList);
			ServerActivities a = ServerActivities.Instance;
			(a.cost, a.charge, a.opBuyList, a.dailyCharge, a.bonus, a.bonusData) = (feed.opCostQBean, feed.opChargeQBean, feed.opBuyQList, feed.dailyChargeBean, feed.opBonusBean, feed.opBonusConfigs);
			(a.chargeData, a.costData, a.dailyChargeData, a.opDropConfigs) = (feed.opChargeConfigs, feed.opCostConfigs, feed.dailyChargeConfigs, feed.opDropConfigs);
			(a.luckyData, a.opLuckyBean, a.opLuckyAwardBeans, a.chargeGift, a.chargeGiftData) = (feed.opLuckyConfigs, feed.opLuckyBean, feed.opLuckyAwardBeans, feed.opStoreQBean, feed.opStoreConfigs);
			(a.skillFreshConfig, a.opSkillQBean, a.OpStoneGoldConfigs, a.opStoneGoldQBean) = (feed.opSkillFreshConfigs, feed.opSkillQBean, feed.opStoneGoldConfigs, feed.opStoneGoldQBean);
			(a.opPetEvolveConfigs, a.opPetEvolveQBean, a.opPetAdvanceConfigs, a.opPetAdvanceQBean) = (feed.opPetEvolveConfigs, feed.opPetEvolveQBean, feed.opPetAdvanceConfigs, feed.opPetAdvanceQBean);
			(a.equipmentConfigs, a.equipmentBean, a.opPotConfigs, a.opPotQBean) = (feed.opEquipmentStrengthConfigs, feed.opEquipmentStrengthQBean, feed.opPotConfigs, feed.opPotQBean);
			ServerItem.Instance.InitData(feed.packages.item);
		}, loggedIn: uid => setUp?.Invoke(game.PlayerOnServer(uid)));
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameActivities.Instance);
		GameActivities.Instance.InitGameData();
	}

	/// <summary>Calls the event as its screen does and pumps until its reply is handled.</summary>
	void Event(Action call)
	{
		call();
		PumpUntil(QueueEmpty);
	}

	[Fact]
	public void TheWelfareAwardIsGivenOnceADay()
	{
		DateTime today = DateTime.Today.AddHours(9);
		LoginEvents();
		game.server.Now = () => today;
		// opBonusConfigs row 0: 50 gold a day, on 7 days
		Event(GameActivities.Instance.OpBonus);
		Assert.Equal(1050, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		Event(GameActivities.Instance.OpBonus);
		Assert.Equal("This award is not open to you", box.message.text);
		Assert.Equal(1050, ServerPlayer.Instance.data.gold);

		game.server.Now = () => today.AddDays(1);
		Event(GameActivities.Instance.OpBonus);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void ALimitedBagCostsItsGemsOnceAndTheSpendingTiersFollowTheGemsSpent()
	{
		LoginEvents();
		// op_limit_time_buy: Dr10001 (100 gold) for 5 gems, once
		Event(() => GameActivities.Instance.OpBuy("Dr10001"));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(45, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);
		Event(() => GameActivities.Instance.OpBuy("Dr10001"));
		Assert.Equal("This item is sold out.", box.message.text);
		box.root.SetActive(false);

		// the 5 gems reach the first spending tier (150 gold), not the second (100 gems)
		Event(GameActivities.Instance.OpAwardCost);
		Assert.Equal(1250, ServerPlayer.Instance.data.gold);
		Assert.Equal(1, GameActivities.Instance.nowCostIndex);
		Assert.False(box.root.activeSelf);
		Event(GameActivities.Instance.OpAwardCost);
		Assert.Equal("This award is not open to you", box.message.text);
		Assert.Equal(1250, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void AnEventTierIsGivenOnceWhatItAsksIsReached()
	{
		LoginEvents();
		// the player's equipment is at strength 1: es1 (100 gold) is reached, es2 (5) is not, and no pet is advanced
		Event(() => GameActivities.Instance.GameOPEquipment("es1"));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
		foreach (Action refused in new Action[] { () => GameActivities.Instance.GameOPEquipment("es1"),
			() => GameActivities.Instance.GameOPEquipment("es2"), () => GameActivities.Instance.GamePetAdv("pa1") })
		{
			box.root.SetActive(false);
			Event(refused);
			Assert.Equal("This award is not open to you", box.message.text);
		}
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void StoreGiftsCostTheirPointsUpToTheirCountAndTheRankShowsThePoints()
	{
		LoginEvents(p => p["opStoreQBean"]["score"] = 25);
		// st1: 100 gold for 10 points, twice
		Event(() => GameActivities.Instance.ChargeGift("st1"));
		Event(() => GameActivities.Instance.ChargeGift("st1"));
		Assert.Equal(1200, ServerPlayer.Instance.data.gold);
		Assert.Equal(5, GameActivities.Instance.nowPoint);
		Assert.False(box.root.activeSelf);
		Event(() => GameActivities.Instance.ChargeGift("st1"));
		Assert.Equal("This award is not open to you", box.message.text);

		Event(GameActivities.Instance.GetChargeGiftRank);
		Assert.Equal(5, Assert.Single(GameActivities.Instance.chargeGiftRankList).score);
	}

	[Fact]
	public void ALuckyBoxIsGivenAtItsScore()
	{
		LoginEvents();
		Event(() => GameActivities.Instance.SendCDK("GEMS2026"));
		// ten turns of the wheel (one free, nine for 20 gems, 10 points each) reach lk1: 10 gems at 50 points
		Event(GameActivities.Instance.GameLuckyTen);
		Assert.Equal(100, GameActivities.Instance.MyPoint);
		Event(() => GameActivities.Instance.GameGetLuckyAwark("oplk1"));
		Assert.Equal(2050 - 180 + 10, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void ThePotsGiveTheirPrizesForAFreeSmashOrHammersAndTheirPointsTradeForGifts()
	{
		LoginEvents();
		GameActivities.Instance.initZajinGuanInfo();
		// pots 1,2,3: 100 gold, 5 gems, an It10001; one free smash, then a hammer (It10003) a smash, 10 points each
		Event(() => GameActivities.Instance.SaveBrokenPotPoistion("1", "0"));
		Event(() => GameActivities.Instance.SaveBrokenPotPoistion("0", "1"));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(55, ServerPlayer.Instance.data.gem);
		Assert.Equal(2, ServerItem.Instance.datas["It10003"].count);
		Assert.Equal(new[] { true, true, false }, GameActivities.Instance.curAwardList.Select(g => g.haveGet));
		Assert.Equal(20, GameActivities.Instance.opPotQBean.score);
		Assert.False(box.root.activeSelf);
		Event(() => GameActivities.Instance.SaveBrokenPotPoistion("0", "0"));
		Assert.Equal("This award is not open to you", box.message.text);
		box.root.SetActive(false);

		// 10 points: 300 gold; a paid refresh (5 gems) fills the pots anew; taking them away costs 20 gems
		Event(() => GameActivities.Instance.JiFenExchange(0, "1"));
		Assert.Equal(1400, ServerPlayer.Instance.data.gold);
		Event(() => GameActivities.Instance.QiangZhiFresh("1"));
		Assert.Equal(0, GameActivities.Instance.clickTimes);
		Assert.All(GameActivities.Instance.curAwardList, g => Assert.False(g.haveGet));
		Event(GameActivities.Instance.SaveZjgAward);
		Assert.Equal(30, ServerPlayer.Instance.data.gem);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void TheStoneCombineAwardIsGivenAtTheStonesLevelAndTheLotteryRankListsThePlayersWheelTurns()
	{
		Login();
		// a free turn of the lucky wheel: a turn of the lottery
		ServerHelper.Instance.DrawOneZhuanPan(res => { });
		PumpUntil(QueueEmpty);
		// the player's stones are at level 1: sc1 (100 gold) is reached, sc2 (level 3) is not
		object[] shown = Call("GameOPStoneCombine", "sc1", "GameStoneCombineCallBack_Game");
		Assert.Equal(100, Assert.Single((List<GetItemCtrl>)shown[0]).count);
		Assert.False(box.root.activeSelf);
		Assert.Equal("This award is not open to you", Refused("GameOPStoneCombine", "sc2"));

		object[] rank = null;
		CommonCallBack page = objs => rank = objs;
		MonoManager.Ins.RegCallBack(page, "GetLotteryRank_Game");
		activity.GetMethod("GetLotteryRank").Invoke(events, null);
		PumpUntil(() => rank != null);
		MonoManager.Ins.CancelCallBack(page, "GetLotteryRank_Game", false);
		Assert.Equal(1, Field(Assert.Single(((IEnumerable)rank[0]).Cast<object>()), "lottery"));
	}

	/// <summary>A pot exchange row whose drop is a skill chip (the row's prefab: its labels, icon and buttons) shows the chip's skill.</summary>
	[Fact]
	public void APotExchangeRowOfASkillChipShowsItsSkill()
	{
		LoginEvents(p => p["opDropConfigs"]["1"] = new JsonArray(new JsonObject { ["dropType"] = (int)DropType.SkillChip, ["dropId"] = "Sk10001", ["count"] = 1 }));
		ClientSkillData.Instance.Init();
		ClientSkillData.Instance.LoadConfig();
		GameActivities.Instance.initZajinGuanInfo();
		GameUI_ZajinGuanItem row = Program.Make<GameUI_ZajinGuanItem>("row", null);
		(row.mCount, row.mSoccer, row.name) = (Program.Make<UILabel>("count", null), Program.Make<UILabel>("soccer", null), Program.Make<UILabel>("name", null));
		(row.icon, row.mGet, row.mHaveGet) = (Program.Make<UITexture>("icon", null), Program.Make("get", null), Program.Make("haveGet", null));
		row.Init(GameActivities.Instance.soccerChargeList[0]);
		Assert.Equal("Leaf Cut[ff0000]( Chip)[-]", row.name.text);
	}

	/// <summary>The stone combine event's milestone row (its prefab: its label, buttons and a drop slot) shows the level it asks.</summary>
	[Fact]
	public void AStoneCombineRowShowsTheLevelItAsks()
	{
		JsonObject player = null;
		LoginEvents(p => player = p);
		ServerActivities.Instance.opStoneCombineConfigs = JsonUtil.DeserializeObject<List<OpActivity>>(player["opStoneCombineConfigs"].ToJsonString());
		ServerActivities.Instance.opStoneCombineQBean = JsonUtil.DeserializeObject<OpStoneCombineQBean>(player["opStoneCombineQBean"].ToJsonString());
		GameActivities.Instance.InitStoneCombine();
		GameUI_Ctrl_Activity_PreciousLvUpItem row = Program.Make<GameUI_Ctrl_Activity_PreciousLvUpItem>("row", null);
		row.mRefCount = Program.Make<UILabel>("count", null);
		(row.mGet, row.mHaveGet, row.mGetBg, row.mGetBg_Grey) = (Program.Make("get", null), Program.Make("haveGet", null), Program.Make("getBg", null), Program.Make("getBgGrey", null));
		GameUI_Ctrl_AwardChargeItem slot = Program.Make<GameUI_Ctrl_AwardChargeItem>("slot", null);
		(slot.bg, slot.icon, slot.name, slot.itemCount) = (Program.Make<UISprite>("bg", null), Program.Make<UITexture>("icon", null), Program.Make<UILabel>("name", null), Program.Make<UILabel>("itemCount", null));
		row.items = new[] { slot };
		// sc2: stones at level 3
		row.Init(GameActivities.Instance.stoneCombineList[1]);
		Assert.Equal("3 Level", row.mRefCount.text);
	}

	/// <summary>A recharge reward row shown first for gold, then for an item, shows the item's icon.</summary>
	[Fact]
	public void ARechargeRewardRowOfAnItemShowsItsIcon()
	{
		LoginEvents();
		UnityEngine.Texture potion = new UnityEngine.Texture2D(2, 2);
		HxSingleton<HxIO>.Ins.ICON = new HxQueue<UnityEngine.Texture>();
		HxSingleton<HxIO>.Ins.ICON.Add("ic_It10001", potion);
		GameUI_Ctrl_RechargeItem row = Program.Make<GameUI_Ctrl_RechargeItem>("row", null);
		(row.icon, row.count, row.name) = (Program.Make<UITexture>("icon", null), Program.Make<UILabel>("count", null), Program.Make<UILabel>("name", null));
		(row.type, row.id, row.itemCount) = (DropType.GOLD, "gold", 100);
		row.Init();
		(row.type, row.id, row.itemCount) = (DropType.ITEM, "It10001", 1);
		row.Init();
		Assert.Equal("Potion", row.name.text);
		Assert.Same(potion, row.icon.mainTexture);
	}
}
