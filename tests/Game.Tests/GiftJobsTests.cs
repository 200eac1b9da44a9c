using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The newcomer boxes and the lucky cat's beckon and cooldown, as their screens call them, for a new
/// player the server stand-in knows (1000 gold, 50 gems, level 1).
/// </summary>
public class GiftJobsTests : IDisposable
{
	LoggedInGame game;
	string device = "device-" + Guid.NewGuid().ToString("N");
	GameUI_MessageBox box => game.box;

	public void Dispose()
	{
		game?.Dispose();
	}

	/// <summary>
	/// Logs a new device in, after <paramref name="setUp"/> changed its player on the server, and loads its player, items,
	/// quests, boxes and lucky cat as the login handler does.
	/// </summary>
	void Login(Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientDropData.Instance, ClientItemData.Instance,
			ClientQuestData.Instance, ClientLevelData.Instance, ClientLevelUpData.Instance, ClientLuckyCat.Instance });
		LoadVipTable();
		// the session the game gets before it logs in: the server knows the player by it
		bool session = false;
		ServerHelper.Instance.GetSessionId(res => session = true);
		PumpUntil(() => session);
		game.Login(feed =>
		{
			ServerItem.Instance.InitData(feed.packages.item);
			ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
			ServerEight.Instance.InitData(feed);
			ServerLuckyCat.Instance.InitServerData(feed.luckycatBean, feed.wasRouletteCd);
			ServerActivities.Instance.slotmachineUsedTime = feed.slotmachineUsedTime;
			ServerActivities.Instance.luckyData = feed.opLuckyConfigs;
			ServerActivities.Instance.opLuckyBean = feed.opLuckyBean;
			ServerActivities.Instance.opLuckyAwardBeans = feed.opLuckyAwardBeans;
			ServerActivities.Instance.opDropConfigs = feed.opDropConfigs;
			GameActivities.Instance.InitNowTime(feed.serverTime);
			// of the events, the scene loads the lucky wheel's lists only
			GameActivities.Instance.InitOpTime(feed.opTimeCList.FindAll(t => t.type == (int)OpTimeType.Lucky));
		}, device, loggedIn: uid =>
		{
			setUp?.Invoke(game.PlayerOnServer(uid));
		});
		// the login reply sets the roulette (LoginCtrl)
		ServerLuckyCat.Instance.settingRoulette = LoginSaysRouletteSet();
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameEight.Instance, GameLuckyCat.Instance);
		GameItemData.Instance.InitGameData();
	}

	/// <summary>Logs the device in again and gives its login reply's settingRoulette.</summary>
	bool LoginSaysRouletteSet()
	{
		bool? set = null;
		ServerHelper.Instance.LoginWithDevice(device, res => set = JsonUtil.DeserializeObject<ServerLoginFeedBack>(res.value).settingRoulette);
		PumpUntil(() => set != null);
		return set.Value;
	}

	/// <summary>The player's first beckon: it sets the roulette up.</summary>
	void SetUpRoulette()
	{
		GameLuckyCat.Instance.BeckonCat(0);
		PumpUntil(() => ServerLuckyCat.Instance.settingRoulette);
	}

	[Fact]
	public void ANewcomerBoxGivesOneOfTheOpenAwardsOnceADay()
	{
		Login();
		GameEight.Instance.EightAward(3);
		PumpUntil(() => ServerEight.Instance.freshmanBonusList.Count == 1);

		EightDayCtrl bonus = ServerEight.Instance.freshmanBonusList[0];
		Assert.Equal(3, bonus.position);
		Assert.True(ServerEight.Instance.ifTodayHasAward);
		// the game table's open8Award: Dr10000 gives It10001, Dr10001 100 gold
		Assert.Contains(bonus.flag, new[] { "Dr10000", "Dr10001" });
		if (bonus.flag == "Dr10001")
		{
			Assert.Equal(1100, GamePlayer.Instance.data.money);
		}
		else
		{
			Assert.Equal(1, GameItemData.Instance.GetItemCount("It10001"));
		}

		GameEight.Instance.EightAward(4);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("You opened a box today already", box.message.text);
		Assert.Single(ServerEight.Instance.freshmanBonusList);
	}

	[Fact]
	public void TheFirstBeckonSetsTheRouletteUpAFreeOneGivesTheLevelsGoldAndRestsTheCatAndTheNextOneIsPaid()
	{
		Login();
		Assert.False(ServerLuckyCat.Instance.settingRoulette);
		SetUpRoulette();
		// luckycat_income's level 1 row: baseGold 100; no beckon counted, the cat not resting
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.Equal(0, GameLuckyCat.Instance.nowBeckonCount);
		Assert.False(GameLuckyCat.Instance.wasRouletteCd);
		// the server keeps it: the next login reply says it is set
		Assert.True(LoginSaysRouletteSet());

		GameLuckyCat.Instance.BeckonCat(0);
		PumpUntil(() => GameLuckyCat.Instance.nowBeckonCount == 1);

		// the game table: 3 free beckons, 600 seconds' rest
		Assert.Equal(1200, GamePlayer.Instance.data.money);
		Assert.Equal(3, GameLuckyCat.Instance.maxNowBeckonCount);
		Assert.Equal(600, GameLuckyCat.Instance.beckonCDTime);
		Assert.True(GameLuckyCat.Instance.wasRouletteCd);
		Assert.False(box.root.activeSelf);

		GameLuckyCat.Instance.BeckonCat(0);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The lucky cat is resting", box.message.text);
		Assert.Equal(1, GameLuckyCat.Instance.nowBeckonCount);

		GameLuckyCat.Instance.BeckonCat(1);
		PumpUntil(() => GameLuckyCat.Instance.costBeckonCount == 1);
		// the first paid one costs 2 gems
		Assert.Equal(48, GamePlayer.Instance.data.gem);
		Assert.Equal(1300, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void ABeckonWithAllEightBlessingsLitIsStillTold()
	{
		Login(p => { foreach (JsonNode bless in p["luckycatBean"]["blessList"].AsArray()) bless["extend"] = "1"; });
		SetUpRoulette();

		GameLuckyCat.Instance.BeckonCat(0);
		PumpUntil(() => GameLuckyCat.Instance.nowBeckonCount == 1);
		Assert.Equal(1200, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void BeckonsCountToTheLuckyCatAchievementAndEachStepDoneGivesItsDrop()
	{
		// the player holds the lucky-cat chain a level up opens: Cj10001 (a beckon, Dr10001: 100 gold), then Cj10002 (3, Dr10000: It10001)
		Login(p => p["achieveAwardList"] = new JsonArray(new JsonObject { ["currentAchieve"] = "Cj10001", ["repeatCount"] = 0 }));
		SetUpRoulette();
		Assert.True(ServerQuest.Instance.isHaveFinish);
		ServerQuest.Instance.AwardAchieveQuest("Cj10001");
		PumpUntil(() => ServerQuest.Instance.dic_Achieve[AchieveType.LuckCat].currentAchieve == "Cj10002");
		// the roulette's 100 gold and the step's
		Assert.Equal(1200, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		ServerQuest.Instance.AwardAchieveQuest("Cj10002");
		PumpUntil(QueueEmpty);
		Assert.Equal("The achievement is not done yet", box.message.text);

		// a free beckon and a paid one make the three
		GameLuckyCat.Instance.BeckonCat(0);
		GameLuckyCat.Instance.BeckonCat(1);
		PumpUntil(() => ServerQuest.Instance.isHaveFinish);
		ServerQuest.Instance.AwardAchieveQuest("Cj10002");
		PumpUntil(() => !ServerQuest.Instance.dic_Achieve.ContainsKey(AchieveType.LuckCat));
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
	}

	[Fact]
	public void EndingTheCatsRestCostsAGemForEachTenSecondsLeft()
	{
		Login();
		SetUpRoulette();
		GameLuckyCat.Instance.BeckonCat(0);
		PumpUntil(() => GameLuckyCat.Instance.beckonCDTime > 0);

		// five seconds of the rest left
		DateTime start = DateTime.Now;
		game.server.Now = () => start.AddSeconds(595);
		bool reset = false;
		GameLuckyCat.GameLuckyCatResetCDCallBack done = () => reset = true;
		GameLuckyCat.Instance.gameLuckyCatResetCDCallBack += done;
		GameLuckyCat.Instance.GameResetCD();
		PumpUntil(() => reset);
		GameLuckyCat.Instance.gameLuckyCatResetCDCallBack -= done;

		// 1 + 5 / 10 gems
		Assert.Equal(49, GamePlayer.Instance.data.gem);
		Assert.Equal(0, GameLuckyCat.Instance.beckonCDTime);
	}

	[Fact]
	public void TheBatchBeckonMakesTenPaidBeckonsEachDearerThanTheLast()
	{
		Login();
		game.Init(GameActivities.Instance);
		GameActivities.Instance.SendCDK("GEMS2026");
		PumpUntil(() => ServerPlayer.Instance.data.gem == 2050);
		List<ServerCatBeckonCtrl> beckons = null;
		GameLuckyCat.GameLuckyCatTenBeckonCallBack shown = list => beckons = list;
		GameLuckyCat.Instance.gameLuckyCatTenBeckonCallBack += shown;
		GameLuckyCat.Instance.GameTenBeckon();
		PumpUntil(() => beckons != null);
		GameLuckyCat.Instance.gameLuckyCatTenBeckonCallBack -= shown;

		// 2, 4, ... 20 gems; each gives level 1's 100 gold
		Assert.Equal(10, beckons.Count);
		Assert.Equal(-20, beckons[9].gem);
		Assert.Equal(2050 - 110, GamePlayer.Instance.data.gem);
		Assert.Equal(2000, GamePlayer.Instance.data.money);
		Assert.Equal(10, GameLuckyCat.Instance.costBeckonCount);
	}

	[Fact]
	public void LightingTheTableLightsABlessingFreeThenForGems()
	{
		Login();
		List<string> lit = new List<string>();
		GameLuckyCat.GameLuckyCatBlessCallBack shown = id => lit.Add(id);
		GameLuckyCat.Instance.gameLuckyCatBlessCallBack += shown;
		GameLuckyCat.Instance.LightTurnTable();
		PumpUntil(() => lit.Count == 1);
		Assert.Equal(50, GamePlayer.Instance.data.gem);
		Assert.True(GameLuckyCat.Instance.IsLightOn("xzzf0" + lit[0]));

		GameLuckyCat.Instance.LightTurnTable();
		PumpUntil(() => lit.Count == 2);
		GameLuckyCat.Instance.gameLuckyCatBlessCallBack -= shown;
		Assert.NotEqual(lit[0], lit[1]);
		Assert.Equal(40, GamePlayer.Instance.data.gem);
		Assert.Equal(2, GameLuckyCat.Instance.blessList.Count(b => b.extend == "1"));
	}

	/// <summary>A new player logged in with the activities' state read at the player's level.</summary>
	void LoginWithActivities()
	{
		Login();
		game.Init(GameActivities.Instance);
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GameActivities.Instance.InitGameData();
	}

	[Fact]
	public void TheSlotMachineTakesEachSpinsPriceAndGivesItsWinUntilTheDaysSpinsAreUsed()
	{
		LoginWithActivities();
		List<int> won = new List<int>();
		GameActivities.GameSlotCallBack spun = gem => won.Add(gem);
		GameActivities.Instance.gameSlotCallBack += spun;
		// the game table's slot: three spins a day at 1, 3 and 5 gems, each winning up to five times its price
		int[] prices = { 1, 3, 5 };
		for (int i = 0; i < 3; i++)
		{
			GameActivities.Instance.Slot();
			PumpUntil(() => won.Count == i + 1);
			Assert.InRange(won[i], prices[i], prices[i] * 5);
		}
		Assert.Equal(50 - 9 + won.Sum(), GamePlayer.Instance.data.gem);
		Assert.False(GameActivities.Instance.CanSlot);

		GameActivities.Instance.Slot();
		PumpUntil(QueueEmpty);
		GameActivities.Instance.gameSlotCallBack -= spun;
		Assert.Equal("No spins left today", box.message.text);
		Assert.Equal(3, won.Count);
	}

	[Fact]
	public void TheLuckyWheelTurnsFreeFirstThenForItsGemsAndGivesAPrizeATurn()
	{
		LoginWithActivities();
		Assert.True(GameActivities.Instance.CanLucky);
		List<GameDropCtrl> prizes = null;
		GameActivities.GameOneCallBack one = drops => prizes = drops;
		GameActivities.Instance.gameOneCallBack += one;
		GameActivities.Instance.GameLuckyOne();
		PumpUntil(() => prizes != null);
		GameActivities.Instance.gameOneCallBack -= one;
		// opLuckyConfigs' "1,20,10": one free turn, then 20 gems a turn, 10 points each
		Assert.Single(prizes);
		Assert.Equal(0, GameActivities.Instance.remainFreeTime);
		Assert.Equal(50, ServerPlayer.Instance.data.gem);

		prizes = null;
		GameActivities.GameTenCallBack ten = drops => prizes = drops;
		GameActivities.Instance.gameTenCallBack += ten;
		GameActivities.Instance.GameLuckyTen();
		PumpUntil(QueueEmpty);
		Assert.Null(prizes);
		Assert.Equal("Not enough gems", box.message.text);

		GameActivities.Instance.SendCDK("GEMS2026");
		PumpUntil(() => ServerPlayer.Instance.data.gem == 2050);
		GameActivities.Instance.GameLuckyTen();
		PumpUntil(() => prizes != null);
		GameActivities.Instance.gameTenCallBack -= ten;
		Assert.Equal(10, prizes.Count);
		Assert.Equal(1850, ServerPlayer.Instance.data.gem);
		Assert.Equal(110, GameActivities.Instance.MyPoint);
	}

	/// <summary>
	/// The wheel screen's single turn tapped once the free turn is spent, its diamond confirm dismissed: nothing is
	/// asked of the server and the wait overlay is not left up over the screen.
	/// </summary>
	[Fact]
	public void DismissingTheWheelsPaidTurnLeavesNoWaitOverlay()
	{
		LoginWithActivities();
		GameActivities.Instance.GameLuckyOne();
		PumpUntil(QueueEmpty);
		Assert.Equal(0, GameActivities.Instance.remainFreeTime);
		// the start's wait overlay, the confirm's launcher and prefab, and the wheel screen (not woken: its draw
		// button's handler needs none of its widgets)
		GameUI_Neting wait = Program.Make<GameUI_Neting>("NetWait", null);
		Program.Make("root", wait.gameObject).SetActive(false);
		Program.Make<GameUI_Con_Other_Confirm>("ConfirmLauncher", null).uiObjName = "GameUIPrefab/GameUI_Confirm";
		Program.AddPrefabs();
		GameObject screen = new GameObject("GameUI_ZhuanPan");
		screen.SetActive(false);

		screen.AddComponent<GameUI_ZhuanPan>().ClickOne();
		GameUI_Confirm.Ins.ClickCancel();

		Assert.True(QueueEmpty());
		Assert.False(wait.open);
	}
}
