using System;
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

	/// <summary>Logs a new device in and loads its player, items, quests, boxes and lucky cat as the login handler does.</summary>
	void Login()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientDropData.Instance, ClientItemData.Instance,
			ClientQuestData.Instance, ClientLevelData.Instance, ClientLevelUpData.Instance, ClientLuckyCat.Instance });
		// the vip table's store rows go to the store plug-in; the game loads it once
		if (ClientVipData.Instance.datas == null)
		{
			SDKManager.ins = new GameObject("SDKManager").AddComponent<SDKManager>();
			SDKManager.ins.platformBaseIns = new GameObject("AfGooglePlayManager").AddComponent<AfGooglePlayManager>();
			EngineHost.RunFrames(1);
			ClientVipData.Instance.Init();
			ClientVipData.Instance.LoadConfig();
		}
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
		}, device);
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
}
