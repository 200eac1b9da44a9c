using System;
using System.Collections;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// An infected monster's refresh, the attack's start and the fight's end, the energy buy and the prestige award,
/// as the monster's screen and the fight call them, for a new player who met a monster in a fight.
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

	/// <summary>Logs a new device in after the server met it with an infected monster, and loads the player's monsters as the login handler does.</summary>
	void Login()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientDropData.Instance,
			ClientMonsterData.Instance, ClientInfectData.Instance }, typeof(GameHeart));
		game.Login(feed =>
		{
			ServerInfect.Instance.InitData(feed.infectAlreadyAwardMessageIdSet, feed.infectDataList, feed.infectBean,
				feed.prestigeRank, feed.meritAwardList, feed.merit, feed.beatRank);
			ServerTeam.Instance.Init();
		}, loggedIn: uid =>
		{
			// what a won fight's trigger does on the server
			object account = ((IDictionary)typeof(GameServer).GetField("accountsByUid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.server))[uid];
			JsonObject trigger = (JsonObject)typeof(GameServer).GetMethod("InfectTrigger", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game.server, new[] { account });
			messageId = (string)trigger["messageId"];
		});
		game.Init(GamePlayer.Instance, GameTeam.Instance, GameInfect.Instance);
		GameInfect.Instance.InitGameData();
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
}
