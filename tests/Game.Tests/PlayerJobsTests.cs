using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The meal and the daily sign-in, as their screens call them, for a player the server stand-in knows.
/// </summary>
public class PlayerJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in at the server's time given and loads its player as the login handlers do.</summary>
	void Login(DateTime serverNow)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientSign.Instance, ClientLanguageData.Instance,
			ClientDailySign.Instance, ClientItemData.Instance, ClientCardData.Instance, ClientEvolution.Instance });
		game.server.Now = () => serverNow;
		game.Login(feed =>
		{
			ServerEat.Instance.InitData(feed.cdList);
			ServerSign.Instance.Init(feed.daily);
			GameActivities.Instance.InitNowTime(feed.serverTime);
			ServerDailySign.Instance.InitData(feed.signInBean);
			ServerFacebookShare.Instance.InitData(feed.wasShare, feed.wasComment);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerEight.Instance.InitData(feed);
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitChipData(feed.cardChipList);
		});
		game.Init(GamePlayer.Instance, GameEat.Instance, GameSign.Instance, GameItemData.Instance, GameEight.Instance, GameCards.Instance);
		GameEat.Instance.InitGameData();
		GameSign.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void EatingAtMealTimeAddsTheMealStamina()
	{
		Login(DateTime.Today.AddHours(12.5));

		GameEat.Instance.Eat(0);
		PumpUntil(() => GameEat.Instance.morning.HaveEat);

		Assert.Equal(60, ServerPlayer.Instance.data.stamina);
		Assert.Equal(60, GamePlayer.Instance.data.st);
		Assert.True(ServerEat.Instance.result[0]);
		Assert.False(GameEat.Instance.night.HaveEat);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void EatingOutsideMealTimeShowsTheErrorAndLeavesStamina()
	{
		Login(DateTime.Today.AddHours(10));

		GameEat.Instance.Eat(0);
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("It is not meal time now", box.message.text);
		Assert.Equal(30, ServerPlayer.Instance.data.stamina);
		Assert.False(ServerEat.Instance.result[0]);
		Assert.False(GameEat.Instance.morning.HaveEat);
	}

	[Fact]
	public void ASecondMealInTheSameMealTimeIsRefusedWithoutAnException()
	{
		Login(DateTime.Today.AddHours(12.5));
		GameEat.Instance.Eat(0);
		PumpUntil(() => GameEat.Instance.morning.HaveEat);

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			GameEat.Instance.Eat(0);
			PumpUntil(QueueEmpty);
		}
		finally { Console.SetOut(console); }

		Assert.Equal("It is not meal time now", box.message.text);
		Assert.Equal(60, ServerPlayer.Instance.data.stamina);
		Assert.DoesNotContain("Exception:", log.ToString());
	}

	[Fact]
	public void ADayNotYetSignedShowsTheSignInReminder()
	{
		Login(DateTime.Now);

		Assert.True(GameUI_MainManager.GetRemindState(RemindType.Activity, RemindCtrlType.Sign));
	}

	[Fact]
	public void SigningInTakesTheDayDropOnceAndASecondTakeShowsTheErrorTillTheNextDay()
	{
		DateTime today = DateTime.Now;
		Login(today);
		Assert.True(GameSign.Instance.items[0].canGet);

		GameSign.Instance.SignIn();
		PumpUntil(() => GameSign.Instance.items[0].haveGot);

		// day 1 drops 100 gold (signin and drop tables)
		Assert.True(GameSign.Instance.sign);
		Assert.True(ServerSign.Instance.have_signin);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		GameSign.Instance.SignIn();
		PumpUntil(QueueEmpty);

		Assert.True(box.root.activeSelf);
		Assert.Equal("Today's award is already taken", box.message.text);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);

		// the next day's login opens day 2: its drop Dr10000 is an It10001
		game.server.Now = () => today.AddDays(1);
		game.Login(feed => { ServerSign.Instance.Init(feed.daily); ServerItem.Instance.InitData(feed.packages.item); }, game.init.deviceId);
		GameSign.Instance.InitGameData();
		Assert.True(GameSign.Instance.items[0].haveGot);
		Assert.True(GameSign.Instance.items[1].canGet);
		GameSign.Instance.SignIn();
		PumpUntil(() => GameSign.Instance.items[1].haveGot);
		Assert.Equal(1, ServerItem.Instance.datas["It10001"].count);
	}

	[Fact]
	public void ARefusedSignInRaisesTheSignErrorAndNoAward()
	{
		Login(DateTime.Now);
		GameSign.Instance.SignIn();
		PumpUntil(() => GameSign.Instance.items[0].haveGot);
		GameErrorType refused = GameErrorType.NO_ERROR;
		int awards = 0;
		ServerSign.ServerSignErrorCallBack onError = error => refused = error;
		GameSign.GameSignOverOKCallBack onAward = list => awards++;
		ServerSign.Instance.serverSignErrorCallBack += onError;
		GameSign.Instance.gameSignOverOKCallBack += onAward;
		try
		{
			GameSign.Instance.SignIn();
			PumpUntil(QueueEmpty);
		}
		finally
		{
			ServerSign.Instance.serverSignErrorCallBack -= onError;
			GameSign.Instance.gameSignOverOKCallBack -= onAward;
		}

		Assert.Equal(GameErrorType.LOGIN_SIGN_AWARD_ALREADY_USED_ERROR, refused);
		Assert.Equal(0, awards);
	}

	[Fact]
	public void TheMonthsSignInGivesTheDaysRowAndTheNextDayTheNextRow()
	{
		DateTime today = DateTime.Today.AddHours(9);
		Login(today);
		List<GetItemCtrl> shown = null;
		ServerDailySign.DailySigninCallBack screen = items => shown = items;
		ServerDailySign.Instance.dailySigninCallBack += screen;
		try
		{
			// month 1's first row (any vip level): Dr10001 (100 gold) once, and the day is done
			ServerDailySign.Instance.DailySignin();
			PumpUntil(() => shown != null);
			Assert.Equal(2, ServerDailySign.Instance.currentSignCount);
			Assert.Equal(1100, ServerPlayer.Instance.data.gold);

			// the second row (for vip 1, the player's is 0): Dr10000 (an It10001) twice
			game.server.Now = () => today.AddDays(1);
			shown = null;
			ServerDailySign.Instance.DailySignin();
			PumpUntil(() => shown != null);
			Assert.Equal(2, ServerItem.Instance.datas["It10001"].count);
			Assert.False(box.root.activeSelf);

			// the client's day turns before the server's: that sign-in is refused and the new day stays unsigned
			new GameObject("GameReset").AddComponent<GameReset>().SignReset();
			shown = null;
			ServerDailySign.Instance.DailySignin();
			PumpUntil(QueueEmpty);
			Assert.Null(shown);
			Assert.Equal("Today's award is already taken", box.message.text);
			Assert.Equal(0, ServerDailySign.Instance.currentSignCount);
		}
		finally { ServerDailySign.Instance.dailySigninCallBack -= screen; }
	}

	[Fact]
	public void SharingAndCommentingGiveTheirScreensDropsOnce()
	{
		Login(DateTime.Now);
		ServerFacebookShare.Instance.GetShareAward();
		PumpUntil(() => ServerFacebookShare.Instance.ShareState);
		ServerFacebookShare.Instance.GetFiveStarAward();
		PumpUntil(() => ServerFacebookShare.Instance.FiveStarState);

		// FenXiangDaLiBao: 10 gems; WuXingPingJia: 200 gold
		Assert.Equal(60, ServerPlayer.Instance.data.gem);
		Assert.Equal(1200, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void TheSecondDaysGiftIsTheChosenStartersDropOnce()
	{
		// the player logs in on a day and again the next
		Login(DateTime.Now.AddDays(-1));
		Assert.Equal(1, ServerEight.Instance.twoDayBonus.twoDayCount);
		game.server.Now = () => DateTime.Now;
		game.Login(ServerEight.Instance.InitData, game.init.deviceId);
		Assert.Equal(2, ServerEight.Instance.twoDayBonus.twoDayCount);
		GameObject screen = new GameObject("TwoDay");
		screen.SetActive(false);
		GameUI_TwoDay.Ins = screen.AddComponent<GameUI_TwoDay>();

		// no starter among the player's pets: pet10001_2's line, its gift two_day_login1 (500 gold); the gift
		// is set taken before the popup of its drops, which needs the main screen this test has not
		GameUI_TwoDay.Ins.GetTwoDayAward();
		PumpUntil(() => ServerEight.Instance.twoDayBonus.awardTwoDayBonus);
		PumpUntil(QueueEmpty);
		Assert.Equal(1500, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);

		GameUI_TwoDay.Ins.GetTwoDayAward();
		PumpUntil(QueueEmpty);
		Assert.Equal("The gift is already taken", box.message.text);
		Assert.Equal(1500, ServerPlayer.Instance.data.gold);
	}
}
