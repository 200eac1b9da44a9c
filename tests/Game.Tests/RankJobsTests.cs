using System;
using System.Linq;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The arena, as its screen calls it: opening the ladder, collecting the rank's score, taking a rank award and
/// viewing a rival's team, for players the server stand-in knows; the ladder is the server's, shared between them.
/// </summary>
public class RankJobsTests : IDisposable
{
	readonly LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientLanguageData.Instance, ClientItemData.Instance, ClientCardData.Instance }, typeof(GameUIManager));
	GameUI_MessageBox box => game.box;

	public void Dispose()
	{
		game.Dispose();
	}

	/// <summary>Logs the device in as the named player and loads its arena awards, items and the avatar cache as the login does; gives its id.</summary>
	string Login(string device, string name)
	{
		int uid = game.Login(feed =>
		{
			ServerRank.Instance.InitData(feed.arenaAward, feed.catchRankExchangeScoreBeans);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerImage.Instance.Init();
		}, device, name);
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameRank.Instance);
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
		GameItemData.Instance.InitGameData();
		return uid.ToString();
	}

	/// <summary>Makes a request as the screen does and pumps until its handler has run.</summary>
	static void Send(Action request)
	{
		request();
		PumpUntil(QueueEmpty);
	}

	[Fact]
	public void PlayersOpeningTheArenaJoinTheSharedLadderAtItsFoot()
	{
		string leo = Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		Assert.Equal(1, GameRank.Instance.ownerPosotion);

		string mia = Login("device-mia", "Mia");
		Send(GameRank.Instance.ShowRank);
		Assert.Equal(2, ServerRank.Instance.position);
		Assert.Equal(new[] { leo, mia }, GameRank.Instance.roleLists);
		Assert.Equal("Leo", GameRank.Instance.dic[leo].name);
		// the team's cards, which the screen finds in the card table
		Assert.Equal(new[] { "Ca10001" }, GameRank.Instance.dic[leo].petIcons);
		Assert.Equal(0, GameRank.Instance.ownerScores);
	}

	[Fact]
	public void CollectingTheScoreGivesTheRanksRateForEachMinuteAndNeedsAPlace()
	{
		DateTime now = DateTime.Now;
		game.server.Now = () => now;
		Login("device-leo", "Leo");
		// off the ladder there is no score yet: the game keeps what it had, and says nothing
		int before = ServerRank.Instance.score;
		Send(GameRank.Instance.RefreshOwnerScoles);
		Assert.Equal(before, ServerRank.Instance.score);
		Assert.False(box.root.activeSelf);

		Send(GameRank.Instance.ShowRank);
		now = now.AddMinutes(30.5);
		Send(GameRank.Instance.RefreshOwnerScoles);
		// ladder_score: rank 1 earns 1 a minute
		Assert.Equal(30, GameRank.Instance.ownerScores);
		now = now.AddMinutes(0.5);
		Send(GameRank.Instance.RefreshOwnerScoles);
		Assert.Equal(31, ServerRank.Instance.score);
	}

	[Fact]
	public void TheRankAwardReachedIsTakenOnceAndAnotherIsRefused()
	{
		Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		Login("device-leo", "Leo");
		Assert.Equal(new[] { "1", "10" }, ServerRank.Instance.arenaAward.Keys.OrderBy(k => k.Length));
		Assert.True(ServerRank.Instance.arenaAward["1"]);

		Send(() => GameRank.Instance.GetRankAward(1));
		Assert.False(ServerRank.Instance.arenaAward.ContainsKey("1"));
		// the game adds its own count for rank 1 at once
		Assert.Equal(300, GameItemData.Instance.datas["it_ql002"].count);
		Assert.False(box.root.activeSelf);

		Send(() => GameRank.Instance.GetRankAward(1));
		Assert.True(box.root.activeSelf);
		Assert.Equal("You cannot take this rank award", box.message.text);

		// the server gave the game table's point (100) once
		Login("device-leo", "Leo");
		Assert.Equal(100, GameItemData.Instance.datas["it_ql002"].count);
		Assert.Equal(new[] { "10" }, ServerRank.Instance.arenaAward.Keys);
	}

	[Fact]
	public void ViewingARivalLoadsItsTeamForTheTeamView()
	{
		string leo = Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		Login("device-mia", "Mia");
		Send(GameRank.Instance.ShowRank);

		GameRank.Instance.package = null;
		Send(() => GameRank.Instance.RankViewSomeOne(leo));
		ServerCardCtrl card = Assert.Single(GameRank.Instance.package.card);
		Assert.Equal("Ca10001", card.cardId);
		Assert.Same(card, ServerOtherPlayerTeam.Ins.teams[0].card);
		Assert.Null(ServerOtherPlayerTeam.Ins.teams[1]);
	}
}
