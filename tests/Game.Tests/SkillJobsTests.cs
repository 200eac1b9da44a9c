using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Combining chips into a pet or an equipment, and melting pets, as their screens call them, for a new
/// player the server stand-in knows (card1 in the team, card2 and card3 free; 12 chips of Ca10002, 10 of Eq10002).
/// </summary>
public class SkillJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in (card2 given the fields set on the server first) and loads its pets, items and equipment as the login handlers do.</summary>
	void Login(JsonObject card2 = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientCardData.Instance, ClientCardExp.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientItemData.Instance, ClientEquipment.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerEquipment.Instance.InitData(feed.packages.equipment);
			ServerEquipment.Instance.InitChipData(feed.equipChipList);
		}, loggedIn: uid =>
		{
			object account = ((IDictionary)typeof(GameServer).GetField("accountsByUid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.server))[uid];
			JsonNode card = ((JsonObject)account.GetType().GetField("player").GetValue(account))["packages"]["card"][1];
			foreach (KeyValuePair<string, JsonNode> field in card2 ?? new JsonObject())
			{
				card[field.Key] = field.Value.DeepClone();
			}
		});
		game.Init(GamePlayer.Instance, GameCards.Instance, GameTeam.Instance, GameItemData.Instance, GameEquipment.Instance);
		// a new pet or equipment goes into the almanac; GameAlmanac subscribes to GameHeart too, which this scene has not
		game.init.firstLogin = false;
		GameAlmanac.Instance.Init();
		// what GamePlayer.InitGameData copies for these jobs (its icon needs the UI manager's)
		GamePlayer.Instance.data.playerLevel = ServerPlayer.Instance.data.level;
		GamePlayer.Instance.data.crystal = ServerPlayer.Instance.data.crystal;
		GameCards.Instance.InitGameData();
		GameEquipment.Instance.InitGameData();
		GameTeam.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void CombiningPetChipsMakesThePetAndTooFewChipsShowTheError()
	{
		Login();
		string combined = null;
		GameCards.GameAssemblyCardOKCallBack ok = chip => combined = chip;
		GameCards.Instance.gameAssemblyCardOKCallBack += ok;

		GameCards.Instance.AssemblyCard("Ca10002");
		PumpUntil(() => combined != null);

		// Ca10002 takes 10 chips
		Assert.Equal(4, GameCards.Instance.dic.Count);
		Assert.Equal(2, GameCards.Instance.dic.Values.Count(c => c.cardId == "Ca10002"));
		Assert.Equal(2, GameCards.Instance.chipDic["Ca10002"].count);
		Assert.Equal(2, ServerCard.Instance.chipDic["Ca10002"].count);

		combined = null;
		GameCards.Instance.AssemblyCard("Ca10002");
		PumpUntil(QueueEmpty);
		GameCards.Instance.gameAssemblyCardOKCallBack -= ok;
		Assert.Null(combined);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough chips to combine", box.message.text);
		Assert.Equal(4, GameCards.Instance.dic.Count);
	}

	[Fact]
	public void CombiningEquipmentChipsMakesTheEquipmentAndUsesUpTheChips()
	{
		Login();
		string combined = null;
		GameEquipment.GameAssemblyEquipmentOKCallBack ok = chip => combined = chip;
		GameEquipment.Instance.gameAssemblyEquipmentOKCallBack += ok;

		GameEquipment.Instance.AssemblyEquipment("Eq10002");
		PumpUntil(() => combined != null);
		GameEquipment.Instance.gameAssemblyEquipmentOKCallBack -= ok;

		Assert.Equal(4, ServerEquipment.Instance.dic.Count);
		Assert.Equal(2, ServerEquipment.Instance.dic.Values.Count(e => e.equipmentId == "Eq10002"));
		Assert.False(ServerEquipment.Instance.chipDic.ContainsKey("Eq10002"));
	}

	[Fact]
	public void MeltingPetsGivesTheirCrystalAndTheirExpAsSeedsAndATeamPetIsRefused()
	{
		Login(new JsonObject { ["exp"] = 250 });
		MeltFeedBack melted = null;
		GameCards.GameMeltOKCallBack ok = feed => melted = feed;
		GameCards.Instance.gameMeltOKCallBack += ok;

		GameCards.Instance.Melt(new Dictionary<string, string> { { "card1", null } });
		PumpUntil(QueueEmpty);
		Assert.Null(melted);
		Assert.Equal("The pet is already in the team", box.message.text);

		GameCards.Instance.Melt(new Dictionary<string, string> { { "card2", null }, { "card3", null } });
		PumpUntil(() => melted != null);
		GameCards.Instance.gameMeltOKCallBack -= ok;

		// crystal 5 and 10; 250 exp is two herbs of 100 and five of 10
		Assert.Equal(15, melted.crystal);
		Assert.Equal(15, GamePlayer.Instance.data.crystal);
		Assert.Equal(new[] { "card1" }, GameCards.Instance.dic.Keys);
		Assert.Equal(2, GameItemData.Instance.datas["it_petseed001"].count);
		Assert.Equal(5, GameItemData.Instance.datas["it_petseed002"].count);
	}

	[Fact]
	public void MeltingDownAnAdvancedPetResetsItAndGivesItsExpBackAsSeeds()
	{
		Login(new JsonObject { ["advLevel"] = 1, ["level"] = 3, ["exp"] = 120 });
		Assert.Equal(1, GameCards.Instance.dic["card2"].stage);
		List<GameDropCtrl> drops = null;
		GameCards.GameMeltDownOKCallBack ok = d => drops = d;
		GameCards.Instance.gameMeltDownOKCallBack += ok;

		GameCards.Instance.MeltDown("card2");
		PumpUntil(() => drops != null);
		GameCards.Instance.gameMeltDownOKCallBack -= ok;

		Assert.Equal(2, drops.Count);
		Assert.Equal(0, GameCards.Instance.dic["card2"].stage);
		Assert.Equal(1, GameCards.Instance.dic["card2"].level);
		Assert.Equal(0, GameCards.Instance.dic["card2"].allExp);
		Assert.Equal(1, ServerItem.Instance.datas["it_petseed001"].count);
		Assert.Equal(2, GameItemData.Instance.datas["it_petseed002"].count);
	}
}
