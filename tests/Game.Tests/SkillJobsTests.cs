using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Combining chips into a pet or an equipment, and melting pets, as their screens call them, for a new
/// player the server stand-in knows (pet 1 in the team, 2 and 3 free; 12 chips of Ca10002, 10 of Eq10002).
/// </summary>
public class SkillJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in (pet 2 given the fields set on the server first, with what setUp changes there) and loads its pets, skills, items and equipment as the login handlers do.</summary>
	void Login(JsonObject card2Fields = null, Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientCardData.Instance, ClientCardExp.Instance,
			ClientSkillData.Instance, ClientSkillEffectData.Instance, ClientLuckData.Instance, ClientItemData.Instance, ClientEquipment.Instance, ClientSkillReset.Instance, ClientSkillLimit.Instance, ClientSkillSectionData.Ins, ClientLevelData.Instance });
		game.Login(feed =>
		{
			ServerTeam.Instance.Init();
			ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
			ServerCard.Instance.InitCardPartner(feed.cardPartners);
			ServerCard.Instance.InitChipData(feed.cardChipList);
			ServerSkill.Instance.InitData(feed.packages.skill);
			ServerGacha.Instance.InitData(feed);
			ServerItem.Instance.InitData(feed.packages.item);
			ServerEquipment.Instance.InitData(feed.packages.equipment);
			ServerEquipment.Instance.InitChipData(feed.equipChipList);
		}, loggedIn: uid =>
		{
			JsonObject player = game.PlayerOnServer(uid);
			setUp?.Invoke(player);
			JsonNode card = player["packages"]["card"][1];
			foreach (KeyValuePair<string, JsonNode> field in card2Fields ?? new JsonObject())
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
		GameItemData.Instance.InitGameData();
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

		GameCards.Instance.Melt(new Dictionary<string, string> { { "1", null } });
		PumpUntil(QueueEmpty);
		Assert.Null(melted);
		Assert.Equal("The pet is already in the team", box.message.text);

		GameCards.Instance.Melt(new Dictionary<string, string> { { "2", null }, { "3", null } });
		PumpUntil(() => melted != null);
		GameCards.Instance.gameMeltOKCallBack -= ok;

		// crystal 5 and 10; 250 exp is two herbs of 100 and five of 10
		Assert.Equal(15, melted.crystal);
		Assert.Equal(15, GamePlayer.Instance.data.crystal);
		Assert.Equal(new[] { "1" }, GameCards.Instance.dic.Keys);
		Assert.Equal(2, GameItemData.Instance.datas["it_petseed001"].count);
		Assert.Equal(5, GameItemData.Instance.datas["it_petseed002"].count);
	}

	[Fact]
	public void MeltingDownAnAdvancedPetResetsItAndGivesItsExpBackAsSeeds()
	{
		Login(new JsonObject { ["advLevel"] = 1, ["level"] = 3, ["exp"] = 120 });
		Assert.Equal(1, GameCards.Instance.dic["2"].stage);
		List<GameDropCtrl> drops = null;
		GameCards.GameMeltDownOKCallBack ok = d => drops = d;
		GameCards.Instance.gameMeltDownOKCallBack += ok;

		GameCards.Instance.MeltDown("2");
		PumpUntil(() => drops != null);
		GameCards.Instance.gameMeltDownOKCallBack -= ok;

		Assert.Equal(2, drops.Count);
		Assert.Equal(0, GameCards.Instance.dic["2"].stage);
		Assert.Equal(1, GameCards.Instance.dic["2"].level);
		Assert.Equal(0, GameCards.Instance.dic["2"].allExp);
		Assert.Equal(1, ServerItem.Instance.datas["it_petseed001"].count);
		Assert.Equal(2, GameItemData.Instance.datas["it_petseed002"].count);
	}

	[Fact]
	public void TheFirstSkillDrawIsFreeAndTheNextOnesTakeTheirGems()
	{
		Login(setUp: player => player["player"]["gem"] = 1900);
		List<string> drawn = new List<string>();
		ServerGacha.ServerGachaSkillOkCallBack once = id => drawn.Add(id);
		ServerGacha.ServerGachaSkillTenOkCallBack ten = ids => drawn.AddRange(ids);
		ServerGacha.Instance.serverGachaSkillOkCallBack += once;
		ServerGacha.Instance.serverGachaSkillTenOkCallBack += ten;

		ServerGacha.Instance.GachaSkill(0);
		PumpUntil(() => drawn.Count == 1);
		Assert.True(ServerGacha.Instance.wasSettingNormalSkill);
		Assert.Equal(1900, ServerPlayer.Instance.data.gem);

		// garcha_skill_price: 180 gems a draw, 1710 for ten, as the draw screen shows them
		ServerGacha.Instance.GachaSkill(7);
		PumpUntil(() => drawn.Count == 2);
		ServerGacha.Instance.GachaSkillTenTimes();
		PumpUntil(() => drawn.Count == 12);
		ServerGacha.Instance.serverGachaSkillOkCallBack -= once;
		ServerGacha.Instance.serverGachaSkillTenOkCallBack -= ten;

		Assert.Equal(10, ServerPlayer.Instance.data.gem);
		// the skill_draw drop: a skill reset stone or a section pill each draw
		Assert.Equal(12, GameItemData.Instance.GetItemCount("it_jineng_chongzhi") + GameItemData.Instance.GetItemCount("it_shengduandan"));
	}

	[Fact]
	public void ASkillSlotSpinsOnItsSixSkillsAndKeepsOrLetsGoWhereItLands()
	{
		Login(setUp: player => player["packages"]["item"].AsArray().Add(new JsonObject { ["id"] = "stones", ["itemId"] = "it_jineng_chongzhi", ["count"] = 1 }));
		List<string> six = null;
		GameCards.GameGetSkillListOKCallBack list = ids => six = ids;
		GameCards.GameRefSkillOKCallBack refreshed = ids => six = ids;
		GameCards.Instance.gameGetSkillListOKCallBack += list;
		GameCards.Instance.gameRefSkillOKCallBack += refreshed;
		GameCards.Instance.GetSkillList("1", 0);
		PumpUntil(() => six != null);
		// art_lib_choise: a grass pet's slots spin on the grass list
		Assert.Equal(6, six.Count);
		Assert.All(six, id => Assert.Contains(id, new[] { "Sk10001", "Sk10002" }));

		six = null;
		GameCards.Instance.RefSkill("1", 0, 100);
		PumpUntil(() => six != null);
		GameCards.Instance.gameGetSkillListOKCallBack -= list;
		GameCards.Instance.gameRefSkillOKCallBack -= refreshed;
		Assert.Equal(1, GameCards.Instance.dic["1"].skills[0].refCount);
		Assert.Equal(900, ServerPlayer.Instance.data.gold);

		// a spin takes the reset stone, the next one 10 gems
		string landed = null;
		GameCards.GameRotateSkillOKCallBack spun = id => landed = id;
		GameCards.Instance.gameRotateSkillOKCallBack += spun;
		GameCards.Instance.RotateSkill("1", 0);
		PumpUntil(() => landed != null);
		Assert.Contains(landed, six);
		Assert.Equal(0, GameItemData.Instance.GetItemCount("it_jineng_chongzhi"));
		bool kept = false;
		GameCards.GameResetSkillOKCallBack keep = () => kept = true;
		GameCards.Instance.gameResetSkillOKCallBack += keep;
		GameCards.Instance.ResetSkill("1", 0, landed);
		PumpUntil(() => kept);
		GameCards.Instance.gameResetSkillOKCallBack -= keep;
		Assert.Equal(landed, GameCards.Instance.dic["1"].skills[0].skillid);

		landed = null;
		GameCards.Instance.RotateSkill("1", 0);
		PumpUntil(() => landed != null);
		GameCards.Instance.gameRotateSkillOKCallBack -= spun;
		Assert.Equal(40, ServerPlayer.Instance.data.gem);
		GameCards.Instance.CancelResetSkill("1", 0);
		PumpUntil(QueueEmpty);
		Assert.False(box.root.activeSelf);
		GameCards.Instance.CancelResetSkill("1", 0);
		PumpUntil(QueueEmpty);
		Assert.Equal("The skill spin has landed on nothing", box.message.text);
	}

	[Fact]
	public void RaisingASkillSectionTakesItsPillsItsNaturesItemAndGold()
	{
		Login(setUp: player => player["packages"]["item"].AsArray().Add(new JsonObject { ["id"] = "pills", ["itemId"] = "it_shengduandan", ["count"] = 1 }));
		// the pet's fight values are worked out anew with the medals' bonus (no medals here; firstLogin is off since Login)
		GameMedal.Instance.Init();
		string raised = null;
		GameCards.GameSkillRiseCallBack done = id => raised = id;
		GameCards.Instance.gameSkillRiseCallBack += done;
		GameCards.Instance.SkillRiseSegment("1", "It10001");
		PumpUntil(QueueEmpty);
		// art_section_nature: a grass pet's section takes It10001, which the player has not
		Assert.Equal("Not enough items", box.message.text);

		// a water pet's takes It10003, which the new player has
		GameCards.Instance.SkillRiseSegment("3", "It10003");
		PumpUntil(() => raised != null);
		GameCards.Instance.gameSkillRiseCallBack -= done;
		Assert.Equal(2, GameCards.Instance.dic["3"].baseStar);
		Assert.Equal(900, ServerPlayer.Instance.data.gold);
		Assert.Equal(0, GameItemData.Instance.GetItemCount("it_shengduandan"));
	}
}
