using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// An infected monster's refresh, calling friends, the attack's start and the fight's end, the beaten monster's award,
/// the energy buy, the prestige award and its reset, the rankings and the merit awards, as the monster's screens and the
/// fight call them, for a new player who met a monster in a fight.
/// </summary>
public class InfectJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;
	string messageId;

	public void Dispose()
	{
		game?.Dispose();
	}

	GameInfectMonsterCtrl Monster => GameInfect.Instance.dic_InfectMonster[messageId];
	GameInfectBean Infect => GameInfect.Instance.infect_Data;

	/// <summary>Logs a new device in (naming its player when a name is given) after the server met it with an infected monster (and made what setUp changes on its player), and loads the player's monsters as the login handler does.</summary>
	void Login(Action<JsonObject> setUp = null, string name = null)
	{
		game = game ?? new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientDropData.Instance,
			ClientMonsterData.Instance, ClientInfectData.Instance, ClientLevelData.Instance }, typeof(GameHeart));
		game.Login(feed =>
		{
			ServerInfect.Instance.InitData(feed.infectAlreadyAwardMessageIdSet, feed.infectDataList, feed.infectBean,
				feed.prestigeRank, feed.meritAwardList, feed.merit, feed.beatRank);
			ServerTeam.Instance.Init();
		}, name: name, loggedIn: uid =>
		{
			// what a won fight's trigger does on the server
			object account = game.Account(uid);
			JsonObject trigger = (JsonObject)typeof(GameServer).GetMethod("InfectTrigger", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game.server, new[] { account });
			messageId = (string)trigger["messageId"];
			setUp?.Invoke(game.PlayerOnServer(uid));
		});
		game.Init(GamePlayer.Instance, GameTeam.Instance, GameInfect.Instance);
		GameInfect.Instance.InitGameData();
		GamePlayer.Instance.data.playerId = ServerPlayer.Instance.data.playerId;
	}

	/// <summary>Makes a request as the screen does and pumps until its handler has run.</summary>
	static void Send(Action request)
	{
		request();
		PumpUntil(QueueEmpty);
	}

	/// <summary>Attacks the monster (1: one energy, 2: a double attack) and ends the fight with the hp the enemy lost.</summary>
	void Fight(int type, int hpLost)
	{
		ServerInfect.Instance.PreHit(messageId, type);
		PumpUntil(QueueEmpty);
		GameInfect.Instance.InfectOverFight(hpLost, true);
		PumpUntil(QueueEmpty);
	}

	[Fact]
	public void TheScreensRefreshReadsTheMonsterAndAnUnknownOneShowsTheError()
	{
		Login();
		string refreshed = null;
		GameInfect.GameInfectRefreshMonsterCallBack done = id => refreshed = id;
		GameInfect.Instance.gameInfectRefreshMonsterCallBack += done;

		ServerInfect.Instance.RefreshMonster(messageId);
		PumpUntil(() => refreshed != null);
		ServerInfect.Instance.RefreshMonster("nobody_1");
		PumpUntil(QueueEmpty);
		GameInfect.Instance.gameInfectRefreshMonsterCallBack -= done;

		// Mo10001: 60 hp in the monster table, the Common quality's 600 seconds to flee
		Assert.Equal(messageId, refreshed);
		Assert.Equal(60, Monster.monsterLeftHp);
		Assert.Equal(60, Monster.monsterMaxHp);
		Assert.False(Monster.monsterFlee);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This monster cannot be fought now", box.message.text);
	}

	[Fact]
	public void AttackingTakesItsEnergyAndSetsUpTheMonsterUntilTheEnergyIsGone()
	{
		Login();

		for (int i = 0; i < 6; i++)
		{
			ServerInfect.Instance.PreHit(messageId, 2);
			PumpUntil(QueueEmpty);
		}

		// ten energy: five double attacks
		Assert.Equal(0, Infect.energy);
		var enemy = HxSingleton<FightData>.Ins.enemyPVEFightDatas[0].fighters[1];
		Assert.Equal("Mo10001", enemy.id);
		Assert.Equal(60, enemy.curHp);
		Assert.Equal(2.5f, HxSingleton<FightData>.Ins.playerFightDatas.doubleAttack);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough energy", box.message.text);
	}

	[Fact]
	public void EndingTheFightTakesTheHpLostAndGivesPrestigeUntilTheMonsterIsBeaten()
	{
		Login();

		Fight(1, 25);

		// 25 of 60 hp of a monster worth 100 prestige
		Assert.Equal(35, Monster.monsterLeftHp);
		Assert.True(Monster.SelfAttack);
		Assert.Equal(41, Infect.prestige);
		Assert.Equal(42, Infect.beatScore);
		Assert.Equal(1, Infect.prestigeRank);
		Assert.Equal(25, GameInfect.Instance.TempHitData.leftHp);

		Fight(1, 50);
		Assert.True(Monster.isDie);
		Assert.Equal(99, Infect.prestige);
		ServerInfect.Instance.PreHit(messageId, 1);
		PumpUntil(QueueEmpty);
		Assert.Equal(8, Infect.energy);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The monster is already beaten", box.message.text);
	}

	[Fact]
	public void BuyingEnergyFillsItForTheDaysPriceOncePerVipAllowance()
	{
		Login();
		ServerInfect.Instance.PreHit(messageId, 1);
		PumpUntil(QueueEmpty);

		ServerInfect.Instance.BuyEnergy();
		PumpUntil(QueueEmpty);
		Assert.False(box.root.activeSelf);
		ServerInfect.Instance.BuyEnergy();
		PumpUntil(QueueEmpty);

		// infect_energy_cost [1, 2, 3]; vip 0 buys once a day
		Assert.Equal(12, Infect.energy);
		Assert.Equal(1, Infect.energyCount);
		Assert.Equal(49, ServerPlayer.Instance.data.gem);
		Assert.True(box.root.activeSelf);
		Assert.Equal("No energy buys left today", box.message.text);
	}

	[Fact]
	public void ThePrestigeAwardIsGivenOnceItsPrestigeIsReached()
	{
		Login();
		ServerInfect.Instance.GetPrestigeBonusAward();
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough prestige for this award", box.message.text);
		Assert.False(GameInfect.Instance.JudgeCanGetPrestigeAward());

		Fight(1, 60);
		Assert.True(GameInfect.Instance.JudgeCanGetPrestigeAward());
		ServerInfect.Instance.GetPrestigeBonusAward();
		PumpUntil(QueueEmpty);

		// the level 39 group's first tier: 100 prestige for Dr10001, 100 gold
		Assert.Equal(1, Infect.prestigeIdx);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(GameInfect.Instance.JudgeCanGetPrestigeAward());
	}

	[Fact]
	public void AWoundedMonsterStartsTheFightAtItsHpLeft()
	{
		Login();
		Fight(1, 25);

		Send(() => ServerInfect.Instance.PreHit(messageId, 1));

		// the fight's ghost (BattleMonster) of the monster with 35 of its 60 hp
		Fighter enemy = HxSingleton<FightData>.Ins.enemyPVEFightDatas[0].fighters[1];
		Ghost ghost = HxSingleton<BattleMonster>.Ins.MakeGhost(enemy);
		Assert.Equal(35, ghost.Copy.hp);
		Assert.Equal(60, ghost.Base.hp);
	}

	[Fact]
	public void TheFinderCallsTheirFriendsOnceAndAFriendCanThenRefreshTheMonster()
	{
		// the finder's friend is the next player to sign up
		Login(player => player["friendList"].AsArray().Add(new JsonObject { ["playerId"] = int.Parse((string)player["player"]["playerId"]) + 1 }));

		Send(() => ServerInfect.Instance.SendFriend(messageId));
		Assert.True(Monster.Invite);
		Assert.False(box.root.activeSelf);
		Send(() => ServerInfect.Instance.SendFriend(messageId));
		Assert.Equal("Your friends are already called to this monster", box.message.text);

		game.Login(feed => { });
		string refreshed = null;
		GameInfect.GameInfectRefreshMonsterCallBack done = id => refreshed = id;
		GameInfect.Instance.gameInfectRefreshMonsterCallBack += done;
		Send(() => ServerInfect.Instance.RefreshMonster(messageId));
		GameInfect.Instance.gameInfectRefreshMonsterCallBack -= done;
		Assert.Equal(messageId, refreshed);
	}

	[Fact]
	public void TheBeatenMonstersAwardGivesPrestigeAndTheFindersGoldOnce()
	{
		Login();
		Fight(1, 60);

		Send(() => ServerInfect.Instance.GetMonsterHitReward(messageId));

		// infect_monster: 5 prestige for a hit, 20 for the last one; the finder gets zhaohuanDropId Dr10001's 100 gold
		Assert.True(Monster.isGetReward);
		Assert.Equal(125, Infect.prestige);
		Assert.Equal(125, Infect.progressRate);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
		Send(() => ServerInfect.Instance.GetMonsterHitReward(messageId));
		Assert.Equal("There is no award for you from this monster", box.message.text);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	[Fact]
	public void ResettingThePrestigeAwardsCostsTheDaysPriceOncePerVipAllowance()
	{
		Login();
		Fight(1, 25);

		Send(ServerInfect.Instance.ResetPrestigeReward);

		// prestige_reset_price [10, 20, 30]; the vip table's row 19 allows one at vip 0
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
		Assert.Equal(0, Infect.progressRate);
		Assert.Equal(41, Infect.prestige);
		Assert.Equal(1, Infect.resetPrestigeCount);
		Send(ServerInfect.Instance.ResetPrestigeReward);
		Assert.Equal("No more prestige resets today", box.message.text);
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void TheRankingsListTheGroupsPlayersByPrestigeAndByBeatScore()
	{
		// a device that has set no role, ahead in both, is left out
		Login();
		Fight(1, 50);
		Login(name: "Finder");
		Fight(1, 25);
		List<GameInfectRankCtrl> prestige = null;
		List<GameInfectRankCtrl> beat = null;
		GameInfect.GameInfectGetPrestigeRankCallBack byPrestige = list => prestige = list;
		GameInfect.GameInfectGetDpsRankCallBack byBeat = list => beat = list;
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack += byPrestige;
		GameInfect.Instance.gameInfectGetDpsRankCallBack += byBeat;

		Send(() => ServerInfect.Instance.GetPrestigeRank(39));
		Send(() => ServerInfect.Instance.GetDpsRank(39));
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack -= byPrestige;
		GameInfect.Instance.gameInfectGetDpsRankCallBack -= byBeat;

		Assert.Equal(41, Assert.Single(prestige).attributeScore);
		Assert.Equal(1, prestige[0].rank);
		Assert.Equal(42, Assert.Single(beat).attributeScore);
		Assert.Equal(1, Infect.beatRank);
	}

	/// <summary>A group tab of the ranking screen clicked before the screen's first reply shows that group's ranking once both are in.</summary>
	[Fact]
	public void ARankingTabClickedBeforeTheFirstReplyShowsItsOwnGroup()
	{
		Login();
		UnityEngine.GameObject main = new UnityEngine.GameObject("GameUI_GameGodMainUI");
		main.SetActive(false);
		GameUI_GameGodMainUI.Ins = main.AddComponent<GameUI_GameGodMainUI>();
		// the prestige ranking's screen as its prefab makes it: seven rows 100 apart
		UnityEngine.GameObject screen = new UnityEngine.GameObject("GameUI_GameGodReputationRank");
		screen.SetActive(false);
		GameUI_GameGodReputationRank ranking = screen.AddComponent<GameUI_GameGodReputationRank>();
		foreach (FieldInfo f in typeof(GameUI_GameGodReputationRank).GetFields())
		{
			if (f.FieldType == typeof(UnityEngine.GameObject)) f.SetValue(ranking, new UnityEngine.GameObject(f.Name));
		}
		ranking.itemPanel = new UnityEngine.GameObject("itemPanel").AddComponent<UIPanel>();
		ranking.list_Rank = new List<GameUI_Ctrl_GodRank>();
		for (int i = 0; i < 7; i++)
		{
			ranking.list_Rank.Add(new UnityEngine.GameObject("row" + i).AddComponent<GameUI_Ctrl_GodRank>());
			ranking.list_Rank[i].transform.localPosition = new UnityEngine.Vector3(0f, -100f * i, 0f);
		}
		List<List<GameInfectRankCtrl>> replies = new List<List<GameInfectRankCtrl>>();
		GameInfect.GameInfectGetPrestigeRankCallBack got = replies.Add;

		// the screen asks for the player's group (39); the tab of 59 is clicked before the reply
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack += got;
		screen.SetActive(true);
		ranking.SendMessage("ClickGroupLevelLabel", new UnityEngine.GameObject("59_Label"));
		PumpUntil(() => replies.Count == 2);
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack -= got;

		Assert.Same(replies[1], ranking.gameRankList);
	}

	[Fact]
	public void AMeritAwardIsExchangedForItsMeritUpToItsPurchases()
	{
		Login();
		Send(() => ServerInfect.Instance.ExchangeMeritAward(1));
		Assert.Equal("Not enough merit", box.message.text);
		box.root.SetActive(false);

		// the fight's end gives as much merit as prestige (the monster's 100 for all its hp); a login again reads it
		Fight(1, 60);
		game.Login(feed => ServerInfect.Instance.InitData(feed.infectAlreadyAwardMessageIdSet, feed.infectDataList, feed.infectBean,
			feed.prestigeRank, feed.meritAwardList, feed.merit, feed.beatRank), game.init.deviceId);
		GameInfect.Instance.InitGameData();
		Assert.Equal(100, Infect.meritCount);
		Send(() => ServerInfect.Instance.ExchangeMeritAward(1));

		// merit_award's first row: 100 merit for Dr10001 (100 gold), once
		Assert.Equal(0, Infect.meritCount);
		Assert.Equal(1, GameInfect.Instance.GetMeritAwardCount(1));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
		Send(() => ServerInfect.Instance.ExchangeMeritAward(1));
		Assert.Equal("This merit award is sold out", box.message.text);
		Assert.Equal(0, Infect.meritCount);
	}

	[Fact]
	public void EnergySpentLateInTheDayComesBackHourlyAfterMidnight()
	{
		Login();
		DateTime now = GameActivities.Instance.nowTime;
		try
		{
			GameActivities.Instance.nowTime = new DateTime(2026, 12, 13, 23, 30, 0);
			Infect.CutEnergy(5);
			GameActivities.Instance.nowTime = new DateTime(2026, 12, 14, 1, 10, 0);
			Infect.RefreshEnergyTime();

			// ten energy less five, and one for each of the hours 0:00 and 1:00 begun since
			Assert.Equal(7, Infect.energy);
		}
		finally
		{
			GameActivities.Instance.nowTime = now;
		}
	}
}
