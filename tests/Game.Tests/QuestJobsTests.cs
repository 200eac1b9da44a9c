using System;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Talk quests and the almanac's awards, as their screens call them, for a new player the server stand-in knows
/// (1000 gold; its pets Ca10001-Ca10003 and equipment Eq10001, Eq10002 in the almanac). The achievements are in
/// GiftJobsTests, with the beckons that count to them.
/// </summary>
public class QuestJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in, after <paramref name="setUp"/> changed its player on the server, and loads its quests and almanac as the login handler does.</summary>
	void Login(Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientLanguageData.Instance,
			ClientQuestData.Instance, ClientAlmanacData.Instance }, typeof(GameHeart));
		game.Login(feed =>
		{
			ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
			ServerAlmanac.Instance.Init(feed.illustrationCBean);
		}, loggedIn: uid =>
		{
			setUp?.Invoke(game.PlayerOnServer(uid));
		});
		game.Init(GamePlayer.Instance, GameQuestData.Instance, GameAlmanac.Instance);
		GameQuestData.Instance.InitGameData();
		GameAlmanac.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void ATalkQuestToldEndsAndItsAwardIsTaken()
	{
		// the player holds Rw10002, the talk to the Professor
		Login(p => p["questCurrent"] = new JsonObject { ["Rw10002"] = new JsonObject { ["count"] = 0, ["createTime"] = 0 } });
		Assert.Equal("Rw10002", GameQuestData.Instance.current_MainQuest.id);

		ServerQuest.Instance.QuestFinish("Rw10002");
		PumpUntil(() => ServerPlayer.Instance.data.gold == 1100);

		// its drop Dr10001 (100 gold) was asked for at once; the chain ends with it
		PumpUntil(QueueEmpty);
		Assert.Empty(ServerQuest.Instance.mainQuest_Award);
		Assert.Null(GameQuestData.Instance.current_MainQuest);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void AnAlmanacCombinationGivesItsDropOrItsAttribute()
	{
		Login();

		GameAlmanac.Instance.Award("Al10001");
		PumpUntil(() => GameAlmanac.Instance.JudgeGetAlmanacTotal("Al10001"));
		// Al10001's drop Dr10001: 100 gold
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);

		GameAlmanac.Instance.Award("Al10002");
		PumpUntil(() => GameAlmanac.Instance.JudgeGetAlmanacTotal("Al10002"));
		// Al10002 has no drop: strength +5
		Assert.Equal(5, GameAlmanac.Instance.GetAddAttributev(AttributeAddType.STRENGHTH));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
	}
}
