using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The arena, as its screen calls it: opening the ladder, collecting the rank's score, taking a rank award, viewing a
/// rival's team, challenging a rival and fighting it, exchanging score, and the players the map shows, for players the
/// server stand-in knows; the ladder is the server's, shared between them.
/// </summary>
public class RankJobsTests : IDisposable
{
	readonly LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientItemData.Instance, ClientCardData.Instance,
		ClientDropData.Instance, ClientRankScore.Instance, ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance,
		ClientEvolution.Instance, ClientCardAdvanceData.Instance, ClientLevelData.Instance, ClientAlmanacData.Instance, ClientMedalData.Instance }, typeof(GameUIManager), typeof(PELTERIA_SceneManager), typeof(GameHeart));
	GameUI_MessageBox box => game.box;

	public RankJobsTests()
	{
		LoadVipTable();
	}

	public void Dispose()
	{
		game.Dispose();
	}

	/// <summary>
	/// Logs the device in as the named player (with what setUp changes on the server's player first) and loads its
	/// arena awards, items, the avatar cache, its pets, team and almanac as the login does; gives its id.
	/// </summary>
	string Login(string device, string name, Action<JsonObject> setUp = null)
	{
		int uid = game.Login(feed =>
		{
			ServerRank.Instance.InitData(feed.arenaAward, feed.catchRankExchangeScoreBeans);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerImage.Instance.Init();
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerAlmanac.Instance.Init(feed.illustrationCBean);
			ServerMedal.Instance.InitData(feed.medalQList, feed.medalChipList, feed.wasSettingCombineMedal, feed.protectedLeftTime);
		}, device, name, uid =>
		{
			setUp?.Invoke(game.PlayerOnServer(uid));
		});
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameRank.Instance, GameCards.Instance, GameTeam.Instance, GameAlmanac.Instance, GameMedal.Instance);
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GameItemData.Instance.InitGameData();
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
		GameAlmanac.Instance.InitGameData();
		GameMedal.Instance.InitGameData();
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

		// the server gave the game table's point, the count the game added and the exchange screen shows, once
		Login("device-leo", "Leo");
		Assert.Equal(300, GameItemData.Instance.datas["it_ql002"].count);
		Assert.Equal(300, ClientBaseConfig.Instance.data.arena_rank_award.First(a => a.rank == 1).point);
		Assert.Equal(new[] { "10" }, ServerRank.Instance.arenaAward.Keys);
	}

	[Fact]
	public void TheArenaScreenListsTheRankAwardsReachedAndATapTakesOne()
	{
		Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		Login("device-leo", "Leo");
		// the arena screen's two rank award rows (no exchange rows), as its prefab makes them
		GameUI_Ctrl_ExchangeManager screen = Program.Make<GameUI_Ctrl_ExchangeManager>("Exchange", null);
		screen.getObjs = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameUI_Ctrl_ExchangeItem row = Program.Make<GameUI_Ctrl_ExchangeItem>("Get" + i, screen.gameObject);
			row.nameLabel = Program.Make<UILabel>("name", row.gameObject);
			row.descLabel = Program.Make<UILabel>("desc", row.gameObject);
			row.iconTex = Program.Make<UITexture>("icon", row.gameObject);
			row.bgBlackSpriteObj = Program.Make("black", row.gameObject);
			row.iconCtrl = Program.Make<GameUI_Ctrl_Icon>("iconCtrl", row.gameObject);
			row.iconCtrl.gameObject.AddComponent<BoxCollider>();
			screen.getObjs.Add(row.gameObject);
		}
		screen.exchangeObjs = new List<GameUI_Ctrl_ExchangeItem>();
		screen.ownerScoreLabel = Program.Make<UILabel>("score", screen.gameObject);

		screen.InitExchangeItems();
		GameUI_Ctrl_ExchangeItem first = screen.getObjs[0].GetComponent<GameUI_Ctrl_ExchangeItem>();
		Assert.True(first.gameObject.activeSelf);
		Assert.True(first.ifCanAward);
		Send(first.GetReward);
		screen.CancelCallBack();
		// arena_rank_award: rank 1 gives 300 potential elixirs
		Assert.Equal(300, GameItemData.Instance.datas["it_ql002"].count);
		Assert.False(ServerRank.Instance.arenaAward.ContainsKey("1"));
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

	[Fact]
	public void ThePvpSummaryTakesEachTeamPetsHp()
	{
		Login("device-leo", "Leo");

		GamePVPData pvp = new GamePVPData();
		pvp.Init();

		// the life the pet's card shows (GameFormula.GetHP), not its artifice 10
		Assert.Equal(GameTeam.Instance.teams[0].card.hpValue, pvp.self[0].Hp);
	}

	/// <summary>Fights the PVP fight the challenge set up, through the game's battle code, to its end; gives whether the enemy fell.</summary>
	static bool FightPvp()
	{
		BattleArea area = new GameObject("BattleArea").AddComponent<BattleArea>();
		PlayerArea mine = area.PLAYER = new GameObject("P").AddComponent<PlayerArea>();
		EnemyArea theirs = area.ENEMY = new GameObject("E").AddComponent<EnemyArea>();
		foreach (BattleSide side in new BattleSide[] { mine, theirs })
		{
			for (int i = 0; i < 6; i++)
			{
				BattleBoard b = new GameObject("Board" + i).AddComponent<BattleBoard>();
				b.transform.parent = side.transform;
				b.PrimaryTargetID = new[] { 1, 2, 3, 4, 5, 6 };
				b.Column = i % 3 + 1;
				side.BOARD.Add(b);
			}
		}
		PVPController ctrl = new GameObject("PVP").AddComponent<PVPController>();
		BattleMonster bm = HxSingleton<BattleMonster>.Ins;
		bm.CreatePlayerMonster(BattleMonster.PlayerType.PVP);
		bm.SearchEnemy(PetMaker.TYPE.PVP);
		bm.PLAYER.PVPFormation();
		bm.ENEMY.PVPFormation();
		mine.Seat(bm.PLAYER, theirs);
		theirs.Seat(bm.ENEMY, mine);
		for (int round = 0; round < 50 && mine.IsAlive() && theirs.IsAlive(); round++)
		{
			ctrl.BattleReady();
			ctrl.BattleAction();
			ctrl.WaitForCheckResult();
		}
		Assert.False(mine.IsAlive() && theirs.IsAlive());
		return !theirs.IsAlive();
	}

	[Fact]
	public void ChallengingARivalAboveSetsUpItsTeamAndAWonFightTakesItsPlace()
	{
		string leo = Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		// Mia's pet is level 10
		string mia = Login("device-mia", "Mia", player => player["packages"]["card"][0]["level"] = 10);
		Send(GameRank.Instance.ShowRank);
		HxSingleton<FightData>.SINGLE = null;
		HxSingleton<BattleMonster>.SINGLE = null;

		Send(() => GameRank.Instance.ChallengeRank(leo));

		// Leo's team: Ca10001 at level 1 (pet table: 120 hp + 12 * (1 + 5) / 2, 20 attack + 2 * (1 + 1 * formula_pAttack 2) / 2)
		Fighter rival = HxSingleton<FightData>.Ins.enemyPVPFightDatas.fighters[0];
		Assert.Equal("Ca10001", rival.cardid);
		Assert.Equal(156, rival.hp);
		Assert.Equal(22, rival.attack);

		// (the handler then closes the arena screen, which is not open here)
		Assert.Equal("1", HxSingleton<FightData>.Ins.playerFightDatas.fighters[0].id);

		Assert.True(FightPvp());
		Send(() => GameRank.Instance.RankWin(1));

		// a challenge made of the vip table's five, and arena_sp_cost's one point
		Assert.Equal(1, ServerRank.Instance.position);
		Assert.Equal(new[] { mia, leo }, GameRank.Instance.roleLists);
		Assert.Equal(1, GameRank.Instance.hasChallengeCount);
		Assert.Equal(9, ServerPlayer.Instance.data.sp);
	}

	[Fact]
	public void ArenaScoreIsExchangedForItsDropUpToItsPurchases()
	{
		DateTime now = DateTime.Now;
		game.server.Now = () => now;
		Login("device-leo", "Leo");
		Send(GameRank.Instance.ShowRank);
		now = now.AddMinutes(150);
		Send(GameRank.Instance.RefreshOwnerScoles);

		// (the handler shows the drops on the arena screen, which is not open here, after it adds them)
		Send(() => GameRank.Instance.ExchangeNew(1, "Dr10001"));

		// rank_exchange_score: Dr10001 (100 gold) for 100 score, once
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
		Send(() => GameRank.Instance.ExchangeNew(1, "Dr10001"));
		Assert.Equal("Not that many of this exchange are left", box.message.text);
		Send(GameRank.Instance.RefreshOwnerScoles);
		Assert.Equal(50, ServerRank.Instance.score);
	}

	[Fact]
	public void TheMapShowsTheOtherNamedPlayersPassingBy()
	{
		string leo = Login("device-leo", "Leo");
		Login("device-mia", "Mia");
		List<ServerRobotCtrl> passers = null;
		ServerFriend.ServerSceneRobotsCallBack shown = list => passers = list;
		ServerFriend.Instance.serverSceneRobotsCallBack += shown;

		Send(ServerFriend.Instance.GetSceneRobots);
		ServerFriend.Instance.serverSceneRobotsCallBack -= shown;

		ServerRobotCtrl passer = Assert.Single(passers);
		Assert.Equal(leo, passer.roleId);
		Assert.Equal("Leo", passer.name);
		Assert.Equal("Ca10001", passer.cardId);
	}
}
