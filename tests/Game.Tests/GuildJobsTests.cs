using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Guilds, as their screens call them: creating one, applying to join, the leader accepting or turning down, leaving
/// and donating, the leader kicking out, handing over and setting positions, the member's guild day, levelling up,
/// blessing, the guild shop and the guild boss,
/// for players the server stand-in knows; the guilds are the server's, shared between its players.
/// </summary>
public class GuildJobsTests : IDisposable
{
	readonly LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientUnionDonateData.Instance,
		ClientGuildData.Instance, ClientUnionShopData.Instance, ClientItemData.Instance, ClientMonsterData.Instance, ClientCardData.Instance,
		ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientCardAdvanceData.Instance, ClientLevelData.Instance });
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

	/// <summary>Logs the device in as the named player, who is GamePlayer's player too, with its items; gives its id.</summary>
	int Login(string device, string name)
	{
		int uid = game.Login(feed => ServerItem.Instance.InitData(feed.packages.item), device, name);
		game.Init(GamePlayer.Instance, GameGuild.Instance, GameItemData.Instance);
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameItemData.Instance.InitGameData();
		return uid;
	}

	/// <summary>Logs the named player in with its pets and team loaded as the login handlers do.</summary>
	void LoginWithTeam(string device, string name)
	{
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
		}, device, name);
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameGuild.Instance);
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		// the fighters read the almanac's and medals' bonuses; both subscribe to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
		GameMedal.Instance.Init();
		OpenMyGuild();
		Send(GameGuild.Instance.GameGetGuildActivity);
	}

	/// <summary>
	/// Attacks the boss as its screen does, fights it as the boss scene does (the team against the boss at the hp
	/// the server gave, the game's PVE rounds, PvBossScore) until a side falls or the rounds given pass, and ends
	/// the fight as BossGame does; gives the score.
	/// </summary>
	static int FightBoss(int rounds)
	{
		bool ready = false;
		GameGuild.GameGuildBossPreHitCallBack preHit = () => ready = true;
		GameGuild.Instance.gameGuildBossPreHitCallBack += preHit;
		GameGuild.Instance.GameGuildBossPreHit();
		PumpUntil(() => ready);
		GameGuild.Instance.gameGuildBossPreHitCallBack -= preHit;

		HxSingleton<BattleMonster>.SINGLE = null;
		BattleArea area = new GameObject("BattleArea").AddComponent<BattleArea>();
		PlayerArea player = area.PLAYER = new GameObject("P").AddComponent<PlayerArea>();
		EnemyArea enemy = area.ENEMY = new GameObject("E").AddComponent<EnemyArea>();
		PVEController pve = new GameObject("PVE").AddComponent<PVEController>();
		pve.User = new GameObject("Using").AddComponent<ENUseing>();
		new GameObject("Score").AddComponent<PvBossScore>();
		BattleMonster bm = HxSingleton<BattleMonster>.Ins;
		bm.CreatePlayerMonster(BattleMonster.PlayerType.PVE);
		bm.SearchEnemy(PetMaker.TYPE.PVE);
		BattleTests.Boards(player, bm.PLAYER.MEMBER.Count, bm.ENEMY.MEMBER.Count);
		BattleTests.Boards(enemy, bm.ENEMY.MEMBER.Count, bm.PLAYER.MEMBER.Count);
		bm.PLAYER.PVEFormation();
		bm.ENEMY.PVBFormation();
		player.Seat(bm.PLAYER, enemy);
		enemy.Seat(bm.ENEMY, player);
		HxSingleMono<PvBossScore>.Ins.EnemyMaxHp();
		for (int round = 0; round < rounds && player.IsAlive() && enemy.IsAlive(); round++)
		{
			pve.BattleReady();
			pve.BattleAction();
			pve.WaitForCheckResult();
		}
		int score = HxSingleMono<PvBossScore>.Ins.EnemyLostHp();
		HxSingleton<Stage>.Ins.BossBattleOver(!enemy.IsAlive(), score);
		PumpUntil(QueueEmpty);
		return score;
	}

	/// <summary>Leo founds Tamers, opens it and loads his guild day as the guild screens do.</summary>
	void LeoOpensHisGuildDay()
	{
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
		OpenMyGuild();
		Send(GameGuild.Instance.GameGetGuildActivity);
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
	public void AGuildSearchRowAppliedToAndCancelledOffersToApplyAgain()
	{
		Login("device-leo", "Leo");
		Send(() => ServerGuild.Instance.CreateGuild("Tamers"));
		Login("device-mia", "Mia");
		Send(ServerGuild.Instance.GetGuildList);
		// the wait overlay and the search screen's row, as their prefabs make them
		GameUI_Neting wait = Program.Make<GameUI_Neting>("NetWait", null);
		Program.Make("root", wait.gameObject).SetActive(false);
		wait.pet = Program.Make("pet", wait.gameObject);
		wait.bg = Program.Make<UISprite>("bg", wait.gameObject);
		GameUI_Ctrl_UnionFind row = Program.Make<GameUI_Ctrl_UnionFind>("UnionFind", null);
		row.UnionName = Program.Make<UILabel>("name", row.gameObject);
		row.PlayerName = Program.Make<UILabel>("leader", row.gameObject);
		row.GradeIcon = Program.Make<UISprite>("grade", row.gameObject);
		row.PlayerCount = Program.Make<UILabel>("count", row.gameObject);
		row.RankBG = Program.Make<UISprite>("rankBg", row.gameObject);
		row.RankNO = Program.Make<UILabel>("rankNo", row.gameObject);
		row.btn_EnterUnion = Program.Make("enter", row.gameObject);
		row.btn_CancelApplyUnion = Program.Make("cancel", row.gameObject);
		row.UnionID = ServerGuild.Instance.guildList[0].guildId;
		row.Init();

		Send(() => row.SendMessage("EnterUnion"));
		Assert.True(row.btn_CancelApplyUnion.activeSelf);
		Send(() => row.SendMessage("CancelApplyUnion"));
		// the search screen fills its rows again: the guild cancelled is one to apply to again
		row.Init();
		Assert.True(row.btn_EnterUnion.activeSelf);
		Assert.False(row.btn_CancelApplyUnion.activeSelf);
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
	public void DonatingPaysTheTierCostForGuildExpAndTooDearATierOrOnePastTheDaysCountShowsTheError()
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

		// two tier 2 donations (10 gems, 50 exp each) are the day's last two of three; a fourth is refused
		Send(() => GameGuild.Instance.GameGuildContribute(2));
		Send(() => GameGuild.Instance.GameGuildContribute(2));
		Send(() => GameGuild.Instance.GameGuildContribute(1));
		Assert.Equal("Today's count is used up. Come back tomorrow.", box.message.text);

		Login("device-leo", "Leo");
		OpenMyGuild();
		Send(GameGuild.Instance.GameGetGuildActivity);
		Assert.Equal(0, ServerGuild.Instance.MyGuildActibity.contributeNum);
		Assert.Equal(0, ServerPlayer.Instance.data.gem);
		Assert.Equal(110, ServerGuild.Instance.MyGuildInfo.guildExp);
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

	[Fact]
	public void MyGuildDataGivesTheMembersDayItsShopAndTheGuildsBoss()
	{
		LeoOpensHisGuildDay();
		ServerGuildActivity day = ServerGuild.Instance.MyGuildActibity;
		Assert.Equal(0, day.guildContribute);
		Assert.Equal(1, day.freeBlessNum);
		Assert.Equal(3, day.contributeNum);
		Assert.Equal(2, GameGuild.Instance.mGuildBossData.hitnum);
		// eight slots of guild_shop rows, each to be bought once
		Assert.Equal(8, GameGuild.Instance.mGuildShopData.Count);
		Assert.All(GameGuild.Instance.mGuildShopData.Values, g => Assert.Equal(1, g.times));
		// the guild_boss row's monster at its monster table hp
		GuildBoss boss = GameGuild.Instance.mGuildBossData.boss;
		Assert.Equal("Mo20001", boss.monsterId);
		Assert.Equal(600, boss.totalHp);
		Assert.Equal(600, boss.leftHp);
	}

	[Fact]
	public void TheLeaderRaisesTheGuildALevelOnlyOnceItHasTheExp()
	{
		LeoOpensHisGuildDay();
		string guild = ServerGuild.Instance.MyGuildInfo.guildId;
		// 0 of the 50 exp guild_level asks for level 2: refused, the guild stays at level 1
		Send(() => GameGuild.Instance.GameGuildLevelUp(guild));
		Assert.True(box.root.activeSelf);
		OpenMyGuild();
		Assert.Equal(1, ServerGuild.Instance.MyGuildInfo.guildLevel);

		// tier 2 gives 50 exp for 10 gems; level 2 costs 500 of Leo's 1000 gold
		Send(() => GameGuild.Instance.GameGuildContribute(2));
		Send(() => GameGuild.Instance.GameGuildLevelUp(guild));
		Assert.Equal(2, ServerGuild.Instance.MyGuildInfo.guildLevel);
		// the level-up screen's next level asks for guild_level's 100 exp of level 3
		Assert.Equal(100, ServerGuild.Instance.MyGuildInfo.guildMaxExp);
		Login("device-leo", "Leo");
		OpenMyGuild();
		Assert.Equal(2, ServerGuild.Instance.MyGuildInfo.guildLevel);
		Assert.Equal("The guild rose to level 2", ServerGuild.Instance.MyGuildInfo.infos[2]);
		Assert.Equal(500, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void ABlessIsFreeOnceADayAndThenCostsContribution()
	{
		LeoOpensHisGuildDay();
		List<GameDropCtrl> got = null;
		GameGuild.GameGuildBlessCallBack blessed = d => got = d;
		GameGuild.Instance.gameGuildBlessCallBack += blessed;
		try
		{
			// the guild_bless row's drop: 100 gold
			Send(() => GameGuild.Instance.GameGuildBless(1));
			Assert.Equal(100, Assert.Single(got).count);
			Assert.Equal(1100, ServerPlayer.Instance.data.gold);

			// tier 2 gives 50 contribution; the next bless takes guildBlessGem (10) of it
			Send(() => GameGuild.Instance.GameGuildContribute(2));
			got = null;
			Send(() => GameGuild.Instance.GameGuildBless(1));
			Assert.NotNull(got);
			Assert.Equal(40, GameGuild.Instance.guildPoint);
		}
		finally
		{
			GameGuild.Instance.gameGuildBlessCallBack -= blessed;
		}
		Send(GameGuild.Instance.GameGetGuildActivity);
		Assert.Equal(0, ServerGuild.Instance.MyGuildActibity.freeBlessNum);
		Assert.Equal(40, ServerGuild.Instance.MyGuildActibity.guildContribute);
		Assert.Equal(1200, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void TheShopIsRestockedForGemsAndASlotIsBoughtOnceForContribution()
	{
		LeoOpensHisGuildDay();
		Send(() => GameGuild.Instance.GameGuildContribute(2));
		Send(GameGuild.Instance.GameRefreshGuildShop);
		Assert.Equal(8, GameGuild.Instance.mGuildShopData.Count);

		string good = GameGuild.Instance.mGuildShopData["1"].goodId;
		Send(() => GameGuild.Instance.GameGuildShopBuy(1, good));
		Assert.Equal(0, GameGuild.Instance.mGuildShopData["1"].times);
		Assert.Equal(0, GameGuild.Instance.guildPoint);

		// the server kept the slot bought, the 50 contribution spent and the guildShopGem (10) of Leo's last 10 gems
		Login("device-leo", "Leo");
		Send(GameGuild.Instance.GameGetGuildActivity);
		Assert.Equal(0, GameGuild.Instance.mGuildShopData["1"].times);
		Assert.Equal(good, GameGuild.Instance.mGuildShopData["1"].goodId);
		Assert.Equal(0, ServerGuild.Instance.MyGuildActibity.guildContribute);
		Assert.Equal(0, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void TheGuildBossIsFoughtByTheTeamAndItsHittersRankedTopScorerFirst()
	{
		UnityEngine.Random.seed = 12345;
		MiaJoinsLeosGuild();
		LoginWithTeam("device-leo", "Leo");
		Assert.Equal(600, GameGuild.Instance.mGuildBossData.boss.leftHp);
		int leo = FightBoss(3);
		Assert.True(leo > 0);
		// the hp the fight took is off the boss; a hit of the day used; the guild_boss row's 1000 gold and 100 contribution
		Assert.Equal(600 - leo, GameGuild.Instance.mGuildBossData.boss.leftHp);
		Assert.Equal(1, GameGuild.Instance.mGuildBossData.hitnum);
		Assert.Equal(1000, GameGuild.Instance.mGuilBossHitReward.reward.gold);
		Assert.Equal(100, GameGuild.Instance.guildPoint);

		LoginWithTeam("device-mia", "Mia");
		Assert.Equal(600 - leo, GameGuild.Instance.mGuildBossData.boss.leftHp);
		int mia = FightBoss(1);
		LoginWithTeam("device-leo", "Leo");
		leo += FightBoss(3);
		Send(GameGuild.Instance.GameGuildHitRank);
		List<GuildBossHitBean> ranked = ServerGuild.Instance.GuildBossHitList;
		Assert.Equal(new[] { "Leo", "Mia" }, ranked.ConvertAll(b => b.playerName));
		Assert.Equal(new[] { leo, mia }, ranked.ConvertAll(b => b.beatScore));
		Assert.Equal(600 - leo - mia, GameGuild.Instance.mGuildBossData.boss.leftHp);
	}
}
