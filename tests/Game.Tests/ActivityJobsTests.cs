using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The events of the hot-update part (MainDll, loaded through MonoManager.InitDll), as their screens
/// call them, for a new player the server stand-in knows (50 gems, 1000 gold; the day's gem spending
/// and the group buy on, as the player's opTimeCList has them).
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
	void Login()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance });
		MonoManager.Ins.InitDll("MainDll");
		MonoManager.Ins.InvokeDllMethod("InitCltData", "begininitgame", true);
		game.Login(feed =>
		{
			GameActivities.Instance.InitNowTime(feed.serverTime);
			GameActivities.Instance.InitOpTime(feed.opTimeCList);
		});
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
}
