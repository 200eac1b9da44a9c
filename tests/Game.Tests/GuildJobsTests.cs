using System;
using System.Collections.Generic;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Guilds, as their screens call them: creating one, applying to join, the leader accepting or turning down, leaving
/// and donating, the leader kicking out, handing over and setting positions,
/// for players the server stand-in knows; the guilds are the server's, shared between its players.
/// </summary>
public class GuildJobsTests : IDisposable
{
	readonly LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientLanguageData.Instance, ClientUnionDonateData.Instance });
	GameUI_MessageBox box => game.box;

	public GuildJobsTests()
	{
		ServerGuild.Instance.InitData();
		// the server list, as InitData.GetServerListHandler keeps it: a new guild names its server
		NetBase.FirstUrl = game.server.Url.TrimEnd('/');
		NetBase.serverList = null;
		ServerHelper.Instance.GetServerList(res => NetBase.serverList = JsonUtil.DeserializeObject<List<ServerList>>(res.value));
		PumpUntil(() => NetBase.serverList != null);
	}

	public void Dispose()
	{
		game.Dispose();
	}

	/// <summary>Logs the device in as the named player, who is GamePlayer's player too; gives its id.</summary>
	int Login(string device, string name)
	{
		int uid = game.Login(feed => { }, device, name);
		game.Init(GamePlayer.Instance);
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
		return uid;
	}

	/// <summary>Makes a request as a screen does and pumps until its handler has run.</summary>
	static void Send(Action request)
	{
		request();
		PumpUntil(QueueEmpty);
	}

	/// <summary>Loads the player's guild and, when in one, its members, as the guild button and screen do.</summary>
	static void OpenMyGuild()
	{
		Send(ServerGuild.Instance.GetMyGuild);
		if (ServerGuild.Instance.isInGuild)
		{
			Send(ServerGuild.Instance.GetGuildBodyList);
		}
	}

	/// <summary>Leo founds Tamers and Mia applies to it; gives Mia's id.</summary>
	string MiaAppliesToLeosGuild()
	{
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
		string mia = Login("device-mia", "Mia").ToString();
		Send(ServerGuild.Instance.GetGuildList);
		Send(() => ServerGuild.Instance.AddGuild(ServerGuild.Instance.guildList[0].guildId));
		return mia;
	}

	/// <summary>Mia joins Leo's guild and Leo opens it; gives Mia's id.</summary>
	string MiaJoinsLeosGuild()
	{
		string mia = MiaAppliesToLeosGuild();
		Login("device-leo", "Leo");
		OpenMyGuild();
		Send(() => ServerGuild.Instance.AgreeApply(mia));
		return mia;
	}

	[Fact]
	public void CreatingAGuildMakesThePlayerItsLeaderForItsGemsAndASecondOneShowsTheError()
	{
		Login("device-leo", "Leo");
		int created = 0, refused = 0;
		ServerGuild.CreateGuildOKCallBack ok = () => created++;
		ServerGuild.CreateGuildErrorCallBack error = () => refused++;
		ServerGuild.Instance.createGuildOKCallBack += ok;
		ServerGuild.Instance.createGuildErrorCallBack += error;
		try
		{
			Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
			Assert.Equal(1, created);
			OpenMyGuild();
			Assert.True(ServerGuild.Instance.isInGuild);
			Assert.Equal("Tamers", ServerGuild.Instance.MyGuildInfo.guildName);
			Assert.Equal("Leo", ServerGuild.Instance.MyGuildInfo.leaderName);
			Assert.Equal(new[] { "Leo founded the guild" }, ServerGuild.Instance.MyGuildInfo.infos);
			Assert.True(ServerGuild.Instance.ishuizhang);
			Assert.Single(ServerGuild.Instance.guildBodyList);

			Send(() => ServerGuild.Instance.CreateGuild("Trainers"));
			Assert.Equal(1, refused);
			Assert.True(box.root.activeSelf);
			Assert.Equal("You are in a guild already", box.message.text);
		}
		finally
		{
			ServerGuild.Instance.createGuildOKCallBack -= ok;
			ServerGuild.Instance.createGuildErrorCallBack -= error;
		}
		// the guild cost the game table's guildGem (30) of the 50 gems, once
		Login("device-leo", "Leo");
		Assert.Equal(20, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void AnotherPlayerSeesTheGuildListedAndAppliesOnce()
	{
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
		Login("device-mia", "Mia");
		Send(ServerGuild.Instance.GetGuildList);
		ServerGuildCtrl guild = Assert.Single(ServerGuild.Instance.guildList);
		Assert.Equal("Tamers", guild.guildName);
		Assert.Equal("Leo", guild.leaderName);
		Assert.Equal(1, guild.guildNumNow);
		Assert.Empty(ServerGuild.Instance.applyList);

		Send(() => ServerGuild.Instance.AddGuild(guild.guildId));
		Assert.Equal(new[] { guild.guildId }, ServerGuild.Instance.applyList);
		Assert.False(box.root.activeSelf);

		Send(() => ServerGuild.Instance.AddGuild(guild.guildId));
		Assert.True(box.root.activeSelf);
		Assert.Equal("You applied to this guild already", box.message.text);
		Send(ServerGuild.Instance.GetGuildList);
		Assert.Equal(new[] { guild.guildId }, ServerGuild.Instance.applyList);
	}

	[Fact]
	public void TheLeaderAcceptsAnApplierWhoThenIsAMember()
	{
		string mia = MiaAppliesToLeosGuild();
		Login("device-leo", "Leo");
		OpenMyGuild();
		Send(ServerGuild.Instance.GetApplierList);
		Assert.Equal("Mia", Assert.Single(ServerGuild.Instance.guildApplierList).applierName);

		Send(() => ServerGuild.Instance.AgreeApply(mia));
		Assert.Empty(ServerGuild.Instance.guildApplierList);
		Assert.Equal(2, ServerGuild.Instance.guildBodyList.Count);
		Assert.Equal(0, ServerGuild.Instance.GetGuildBodyByID(mia).bodyType);
		Assert.Equal("Mia joined the guild", ServerGuild.Instance.MyGuildInfo.infos[1]);

		Login("device-mia", "Mia");
		OpenMyGuild();
		Assert.True(ServerGuild.Instance.isInGuild);
		Assert.Equal("Tamers", ServerGuild.Instance.MyGuildInfo.guildName);
		Assert.False(ServerGuild.Instance.ishuizhang);
		Assert.Equal(2, ServerGuild.Instance.guildBodyList.Count);
	}

	[Fact]
	public void AMemberLeavesTheGuildButItsLeaderCannot()
	{
		string mia = MiaAppliesToLeosGuild();
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.AgreeApply(mia));
		int left = 0, refused = 0;
		ServerGuild.ExitGuildOKCallBack ok = () => left++;
		ServerGuild.ExitGuildErrorCallBack error = () => refused++;
		ServerGuild.Instance.exitGuildOKCallBack += ok;
		ServerGuild.Instance.exitGuildErrorCallBack += error;
		try
		{
			Send(ServerGuild.Instance.ExitGuild);
			Assert.Equal(1, refused);
			Assert.Equal("The leader cannot leave the guild", box.message.text);

			Login("device-mia", "Mia");
			Send(ServerGuild.Instance.ExitGuild);
			Assert.Equal(1, left);
			Assert.Null(ServerGuild.Instance.MyGuildInfo);
			OpenMyGuild();
			Assert.False(ServerGuild.Instance.isInGuild);
		}
		finally
		{
			ServerGuild.Instance.exitGuildOKCallBack -= ok;
			ServerGuild.Instance.exitGuildErrorCallBack -= error;
		}
		Login("device-leo", "Leo");
		OpenMyGuild();
		Assert.Single(ServerGuild.Instance.guildBodyList);
		Assert.Equal("Mia left the guild", ServerGuild.Instance.MyGuildInfo.infos[2]);
	}

	[Fact]
	public void DonatingPaysTheTierCostForGuildExpAndTooDearATierShowsTheError()
	{
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
		OpenMyGuild();
		game.Init(GameGuild.Instance);
		int point = GameGuild.Instance.guildPoint;

		// tier 1: 1000 gold for 10 guild exp and 10 contribution (guild_donate table)
		Send(() => GameGuild.Instance.GameGuildContribute(1));
		Assert.Equal(0, ServerPlayer.Instance.data.gold);
		Assert.Equal(10, ServerGuild.Instance.MyGuildInfo.guildExp);
		Assert.Equal(point + 10, GameGuild.Instance.guildPoint);
		Assert.Equal("Leo donated 1000 gold, the guild gained 10 exp", ServerGuild.Instance.MyGuildInfo.infos[1]);

		// tier 3 costs 100 gems; Leo has 20 left: refused, and the server keeps what he has
		Send(() => GameGuild.Instance.GameGuildContribute(3));
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough gems", box.message.text);

		Login("device-leo", "Leo");
		OpenMyGuild();
		Assert.Equal(0, ServerPlayer.Instance.data.gold);
		Assert.Equal(20, ServerPlayer.Instance.data.gem);
		Assert.Equal(10, ServerGuild.Instance.MyGuildInfo.guildExp);
	}

	[Fact]
	public void TheLeaderTurnsAnApplierDownOnceAndTheApplicationEnds()
	{
		string mia = MiaAppliesToLeosGuild();
		Login("device-leo", "Leo");
		OpenMyGuild();
		Send(ServerGuild.Instance.GetApplierList);
		Send(() => ServerGuild.Instance.DisagreeApply(mia));
		Assert.Empty(ServerGuild.Instance.guildApplierList);
		Assert.False(box.root.activeSelf);

		Send(() => ServerGuild.Instance.DisagreeApply(mia));
		Assert.True(box.root.activeSelf);
		Assert.Equal("There is no such application", box.message.text);

		Login("device-mia", "Mia");
		Send(ServerGuild.Instance.GetGuildList);
		Assert.Empty(ServerGuild.Instance.applyList);
	}

	[Fact]
	public void TheLeaderKicksAMemberOutButAMemberCannot()
	{
		string mia = MiaJoinsLeosGuild();
		int leo = Login("device-leo", "Leo");
		Login("device-mia", "Mia");
		OpenMyGuild();
		Send(() => ServerGuild.Instance.FostExitGuild(leo.ToString()));
		Assert.True(box.root.activeSelf);
		Assert.Equal("Only the guild leader can do that", box.message.text);

		Login("device-leo", "Leo");
		OpenMyGuild();
		Assert.Equal(2, ServerGuild.Instance.guildBodyList.Count);
		Send(() => ServerGuild.Instance.FostExitGuild(mia));
		Assert.Null(ServerGuild.Instance.GetGuildBodyByID(mia));
		Assert.Single(ServerGuild.Instance.guildBodyList);
		Assert.Equal("Mia was kicked out of the guild", ServerGuild.Instance.MyGuildInfo.infos[2]);

		Login("device-mia", "Mia");
		OpenMyGuild();
		Assert.False(ServerGuild.Instance.isInGuild);
	}

	[Fact]
	public void TheLeaderHandsTheLeadToAMember()
	{
		string mia = MiaJoinsLeosGuild();
		Send(() => ServerGuild.Instance.TurnLeader(mia));
		Assert.False(ServerGuild.Instance.ishuizhang);
		Assert.Equal(10, ServerGuild.Instance.GetGuildBodyByID(mia).bodyType);
		Assert.Equal(0, ServerGuild.Instance.GetGuildBodyByID(GamePlayer.Instance.data.playerId).bodyType);
		Assert.Equal("Mia", ServerGuild.Instance.MyGuildInfo.leaderName);
		Assert.Equal("Leo handed the lead to Mia", ServerGuild.Instance.MyGuildInfo.infos[2]);

		Login("device-mia", "Mia");
		OpenMyGuild();
		Assert.True(ServerGuild.Instance.ishuizhang);
		Assert.Equal("Mia", ServerGuild.Instance.MyGuildInfo.leaderName);
	}

	[Fact]
	public void TheLeaderSetsAMembersPositionButNotHisOwn()
	{
		string mia = MiaJoinsLeosGuild();
		Send(() => ServerGuild.Instance.ServerSetGuildBodyState(mia, 9));
		Assert.Equal(9, ServerGuild.Instance.GetGuildBodyByID(mia).bodyType);
		Assert.Equal("Mia is now the vice leader", ServerGuild.Instance.MyGuildInfo.infos[2]);
		Assert.False(box.root.activeSelf);

		Send(() => ServerGuild.Instance.ServerSetGuildBodyState(GamePlayer.Instance.data.playerId, 0));
		Assert.True(box.root.activeSelf);
		Assert.Equal("You cannot do that to yourself", box.message.text);

		// the server kept Leo the leader and Mia its vice leader
		Login("device-leo", "Leo");
		OpenMyGuild();
		Assert.True(ServerGuild.Instance.ishuizhang);
		Assert.Equal(9, ServerGuild.Instance.GetGuildBodyByID(mia).bodyType);
	}

	[Fact]
	public void AnApplierCancelsTheApplicationOnceAndTheLeaderNoLongerSeesIt()
	{
		MiaAppliesToLeosGuild();
		string guild = ServerGuild.Instance.applyList[0];
		Send(() => ServerGuild.Instance.CancelAddGuild(guild));
		Assert.Empty(ServerGuild.Instance.applyList);
		Assert.False(box.root.activeSelf);

		Send(() => ServerGuild.Instance.CancelAddGuild(guild));
		Assert.True(box.root.activeSelf);
		Assert.Equal("There is no such application", box.message.text);

		Login("device-leo", "Leo");
		OpenMyGuild();
		Send(ServerGuild.Instance.GetApplierList);
		Assert.Empty(ServerGuild.Instance.guildApplierList);
	}

	[Fact]
	public void TheLeaderEditsTheBoardButAMemberCannot()
	{
		MiaJoinsLeosGuild();
		Send(() => ServerGuild.Instance.EditBoard("Meet-at-noon!"));
		Assert.False(box.root.activeSelf);

		Login("device-mia", "Mia");
		OpenMyGuild();
		Assert.Equal("Meet-at-noon!", ServerGuild.Instance.MyGuildInfo.board);
		Send(() => ServerGuild.Instance.EditBoard("Mia rules"));
		Assert.True(box.root.activeSelf);
		Assert.Equal("Only the guild leader can do that", box.message.text);

		OpenMyGuild();
		Assert.Equal("Meet-at-noon!", ServerGuild.Instance.MyGuildInfo.board);
	}
}
