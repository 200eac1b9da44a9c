using System;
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
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientSign.Instance, ClientLanguageData.Instance });
		game.server.Now = () => serverNow;
		game.Login(feed =>
		{
			ServerEat.Instance.InitData(feed.cdList);
			ServerSign.Instance.Init(feed.daily);
			GameActivities.Instance.InitNowTime(feed.serverTime);
		});
		game.Init(GamePlayer.Instance, GameEat.Instance, GameSign.Instance);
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
	public void SigningInTakesTheDayDropOnceAndASecondTakeShowsTheError()
	{
		Login(DateTime.Now);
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
	}
}
