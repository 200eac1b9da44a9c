using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The team, levelling and breakdown of the player's pets, as their screens call them, for a new
/// player the server stand-in knows (three pets: card1 in the first slot, card2 and card3 free).
/// </summary>
public class CardJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in at the player level given (set on the server first) and loads its pets and team as the login handlers do.</summary>
	void Login(int playerLevel)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientCardData.Instance, ClientCardExp.Instance,
			ClientTrpData.Instance, ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
		}, loggedIn: uid =>
		{
			object account = ((IDictionary)typeof(GameServer).GetField("accountsByUid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.server))[uid];
			((JsonObject)account.GetType().GetField("player").GetValue(account))["player"]["level"] = playerLevel;
		});
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance);
		// what GamePlayer.InitGameData copies for these jobs (its icon needs the UI manager's)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GamePlayer.Instance.data.trainPoint = ServerPlayer.Instance.data.trp;
		GameCards.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void InstallingAndReplacingPutsThePetsInTheTeamAndAClosedSlotShowsTheError()
	{
		Login(1);
		Assert.Equal("card1", GameTeam.Instance.teams[0].card.id);

		GameTeam.Instance.SetTeam(1, "card2");
		PumpUntil(() => GameTeam.Instance.teams[1].card != null);
		Assert.Equal("card2", ServerTeam.Instance.teams[1].cardId);
		Assert.Equal(1, GameCards.Instance.dic["card2"].teamIndex);

		GameTeam.Instance.SetTeam(0, "card3");
		PumpUntil(() => GameTeam.Instance.teams[0].card.id == "card3");
		Assert.Equal(-1, GameCards.Instance.dic["card1"].teamIndex);
		Assert.Equal(0, ServerCard.Instance.dic["card1"].idx);
		Assert.False(box.root.activeSelf);

		// team_member_open_level: the third slot opens at level 3
		GameTeam.Instance.SetTeam(2, "card1");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This team slot is not open yet", box.message.text);
	}

	[Fact]
	public void ExchangingTwoSlotsSwapsTheirPets()
	{
		Login(1);
		GameTeam.Instance.SetTeam(1, "card2");
		PumpUntil(() => GameTeam.Instance.teams[1].card != null);

		GameTeam.Instance.ChangeTeamPosition(0, 1);
		PumpUntil(() => GameTeam.Instance.teams[0].card.id == "card2");

		Assert.Equal("card1", GameTeam.Instance.teams[1].card.id);
		Assert.Equal(1, GameCards.Instance.dic["card1"].teamIndex);
		Assert.Equal(0, GameCards.Instance.dic["card2"].teamIndex);
		Assert.Equal("card2", ServerTeam.Instance.teams[0].cardId);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void SwallowingAPetGivesItsExpForGoldAndAPetAtThePlayerLevelIsRefused()
	{
		Login(1);
		GameCards.Instance.UpdateCard("card1", new Dictionary<string, string> { { "card3", null } });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("A pet cannot pass your level", box.message.text);
		Assert.True(GameCards.Instance.dic.ContainsKey("card3"));
		Assert.Equal(1000, ServerPlayer.Instance.data.gold);
		Dispose();

		Login(3);
		int gain = 0;
		GameCards.GameUpdateCardOKCallBack done = val => gain = val;
		GameCards.Instance.gameUpdateCardOKCallBack += done;
		GameCards.Instance.UpdateCard("card1", new Dictionary<string, string> { { "card3", null } });
		PumpUntil(() => !GameCards.Instance.dic.ContainsKey("card3"));
		GameCards.Instance.gameUpdateCardOKCallBack -= done;

		// card3 (quality 2, level 1) gives 20 + 10 * 0.75 exp: level 2 of quality 1 needs 0, level 3 needs 40
		Assert.Equal(1, gain);
		Assert.Equal(2, GameCards.Instance.dic["card1"].level);
		Assert.Equal(27, GameCards.Instance.dic["card1"].allExp);
		Assert.Equal(940, ServerPlayer.Instance.data.gold);
		Assert.Equal(940, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void BreakingDownPetsGivesTheirTrpAndATeamPetIsRefused()
	{
		Login(1);
		GameCards.Instance.ResolveCards(new List<string> { "card2", "card3" });
		PumpUntil(() => !GameCards.Instance.dic.ContainsKey("card2"));

		// trp table: a level 1 pet gives 1
		Assert.Equal(2, ServerPlayer.Instance.data.trp);
		Assert.Equal(2, GamePlayer.Instance.data.trainPoint);
		Assert.False(GameCards.Instance.dic.ContainsKey("card3"));
		Assert.False(box.root.activeSelf);

		GameCards.Instance.ResolveCards(new List<string> { "card1" });
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The pet is already in the team", box.message.text);
		Assert.True(GameCards.Instance.dic.ContainsKey("card1"));
		Assert.Equal(2, ServerPlayer.Instance.data.trp);
	}
}
