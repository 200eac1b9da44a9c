// Stands in for the game's server: its requests for growing pets: training, exp herbs, evolution, advance, inheritance, potential, fostering, partners, skill slots, cultivating.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the pet jobs answer with.
	static class PetError
	{
		public const int GRID_INDEX_NOT_EXISTS_ERROR = 23;
		public const int TRAIN_CARD_GRID_COST_GEMS_OPEN_NEED_PLAYER_LEVEL_NOT_ENOUGH_ERROR = 95;
		public const int TRP_NOT_ENOUGH_ERROR = 96;
		public const int CARD_FOSTER_REPLACE_ERROR = 97;
		public const int CARD_POTENTIAL_REPLACE_ERROR = 153;
		public const int CARD_EVOLUTION_CONFIG_NOT_EXISTS_ERROR = 192;
		public const int CARD_ADVANCED_CONFIG_NOT_EXISTS_ERROR = 197;
		public const int CARD_ADVANCED_MATERIAL_NOT_ENOUGH_ERROR = 198;
		public const int CARD_EVOLUTION_LEVEL_NOT_ENOUGH_ERROR = 206;
		public const int CARD_ADVANCED_LEVEL_NOT_ENOUGH_ERROR = 207;
		public const int SETTING_TRAIN_PET_TIME_ERROR = 208;
	}
	// the items the evolution (besides its table item) and the advance take (GameItemData.bullet)
	const string EVOLUTION_ITEM = "it_jinhuajiaonang";
	const string ADVANCE_ITEM = "it_jinjiejiaonang";
	const string POTENTIAL_ITEM = "it_ql002";

	byte[] PetJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p[0] != "card" || p.Length < 2)
		{
			return null;
		}
		switch (p[1])
		{
			case "pendingtrainer":
				return CallTrainer(player);
			case "train":
				return StartTraining(player, p[2], int.Parse(p[3]), int.Parse(p[4]));
			case "halttrain":
				return EndTraining(player, int.Parse(p[2]), true);
			case "stoptrain":
				return EndTraining(player, int.Parse(p[2]), false);
			case "opentraingridcostgems":
				return OpenTrainingSlot(player, int.Parse(p[2]));
			case "addexp":
				return AddSeedExp(player, p[2], p[3]);
			case "evolution":
				return Evolve(player, p[2]);
			case "megaevolution":
				return MegaEvolve(player, p[2], int.Parse(p[3]));
			case "advanced":
				return Advance(player, p[2], p[3]);
			case "cardinheritance":
				return Inherit(player, p[2], p[3]);
			case "potential":
				return RollPotential(player, p[2], int.Parse(p[3]));
			case "replacepotential":
				return KeepRolled(player, p[2], "potential", PetError.CARD_POTENTIAL_REPLACE_ERROR);
			case "foster":
				return Foster(player, p[2], int.Parse(p[3]));
			case "replacefoster":
				return KeepRolled(player, p[2], "foster", PetError.CARD_FOSTER_REPLACE_ERROR);
			case "matchpartner":
				return MatchPartner(player, p[2], p[3]);
			case "unlockskill":
				return UnlockSkill(player, p[2], int.Parse(p[3]));
			case "cultivate":
				return Cultivate(player, int.Parse(p[2]), int.Parse(p[3]), p.Length > 4 ? p[4] : "");
		}
		return null;
	}

	/// <summary>card/addexp/id/a_b: the card eats exp herbs (counts by herb, pet_seed_exp their exp) at the table's gold a herb; it levels up to at most the player's level.</summary>
	byte[] AddSeedExp(Account player, string id, string joined)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.MAIN_CARD_NOT_EXISTS_ERROR);
		}
		int[] counts = joined.Split('_').Select(int.Parse).ToArray();
		JsonNode game = Table("game");
		JsonArray seedExp = (JsonArray)game["pet_seed_exp"];
		JsonArray items = PlayerPackage(player, "item");
		for (int i = 0; i < counts.Length; i++)
		{
			JsonNode item = i < expSeeds.Length ? items.FirstOrDefault(e => (string)e["itemId"] == expSeeds[i]) : null;
			if (counts[i] < 0 || counts[i] > 0 && (item == null || (int)item["count"] < counts[i]))
			{
				return Error(ITEM_NOT_ENOUGH_ERROR);
			}
		}
		if (counts.Sum() == 0)
		{
			return Error(CardError.SWALLOWED_CARD_ENTITY_IDS_EMPTY_ERROR);
		}
		int playerLevel = (int)player.player["player"]["level"];
		if ((int)card["level"] >= playerLevel)
		{
			return Error(CardError.CARD_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR);
		}
		byte[] refused = PayFor(player, "gold", (int)game["pet_levelup_gold_cost"] * counts.Sum());
		if (refused != null)
		{
			return refused;
		}
		int exp = (int)card["exp"];
		for (int i = 0; i < counts.Length; i++)
		{
			if (counts[i] > 0)
			{
				TakeItem(player, expSeeds[i], counts[i]);
				exp += counts[i] * (int)seedExp[i];
			}
		}
		LevelCard(card, exp, playerLevel);
		return Text(new JsonObject { ["id"] = id, ["exp"] = (int)card["exp"], ["level"] = (int)card["level"] }.ToJsonString());
	}

	/// <summary>Takes count of each item given, or none of them and the game's error reply when one is short.</summary>
	byte[] TakeItems(Account player, params (string id, int count)[] wanted)
	{
		JsonArray items = PlayerPackage(player, "item");
		foreach ((string id, int count) in wanted)
		{
			JsonNode item = items.FirstOrDefault(i => (string)i["itemId"] == id);
			if (count > 0 && (item == null || (int)item["count"] < count))
			{
				return Error(ITEM_NOT_ENOUGH_ERROR);
			}
		}
		foreach ((string id, int count) in wanted)
		{
			if (count > 0)
			{
				TakeItem(player, id, count);
			}
		}
		return null;
	}

	/// <summary>
	/// card/evolution/id: a card at its pet_evolution row's level becomes one of the row's next pets (lastId, split by ','),
	/// for the row's item and evolution capsules; the new card keeps the old one's level, exp, stats and team slot.
	/// </summary>
	byte[] Evolve(Account player, string id)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode row = Table("pet_evolution")[(string)card["cardId"]];
		if (row == null || string.IsNullOrEmpty((string)row["lastId"]))
		{
			return Error(PetError.CARD_EVOLUTION_CONFIG_NOT_EXISTS_ERROR);
		}
		if ((int)card["level"] < (int)row["cardLevel"])
		{
			return Error(PetError.CARD_EVOLUTION_LEVEL_NOT_ENOUGH_ERROR);
		}
		byte[] refused = TakeItems(player, ((string)row["itemId"], (int)row["itemNum"]), (EVOLUTION_ITEM, (int)row["evoNum"]));
		if (refused != null)
		{
			return refused;
		}
		string[] next = ((string)row["lastId"]).Split(',');
		JsonObject evolved = (JsonObject)card.DeepClone();
		evolved["id"] = NewId(player);
		evolved["cardId"] = next[dropRandom.Next(next.Length)];
		evolved["advLevel"] = 0;
		DropCard(player, card);
		PlayerCards(player).Add(evolved);
		return Text(evolved.ToJsonString());
	}

	/// <summary>
	/// card/megaevolution/id/gold: a pet of the mega_evolution table is given up for the gold guaranteed; it becomes the row's
	/// pet with a chance of gold to maxGold, else the guarantee comes back half again (the screen's compensation).
	/// </summary>
	byte[] MegaEvolve(Account player, string id, int gold)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode row = Table("mega_evolution")[(string)card["cardId"]];
		if (row == null)
		{
			return Error(PetError.CARD_EVOLUTION_CONFIG_NOT_EXISTS_ERROR);
		}
		if (gold < 0 || gold > (int)row["maxGold"])
		{
			return Error(CardError.GOLD_NOT_ENOUGH_ERROR);
		}
		if ((int)card["idx"] != 0)
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		byte[] refused = PayFor(player, "gold", gold);
		if (refused != null)
		{
			return refused;
		}
		DropCard(player, card);
		bool evolved = dropRandom.Next((int)row["maxGold"]) < gold;
		JsonArray drops = new JsonArray();
		if (evolved)
		{
			drops.Add(NewCard(player, (string)row["blackCardId"]));
		}
		else
		{
			drops.Add(Give(player, DROP_GOLD, "gold", (int)Math.Round(gold * 1.5, MidpointRounding.ToEven)));
		}
		return Text(new JsonObject { ["evolutionFlag"] = evolved, ["dropBeans"] = drops, ["gold"] = (int)player.player["player"]["gold"] }.ToJsonString());
	}

	/// <summary>
	/// card/advanced/main/a_b (or 0): the card goes up one advance (pet_advanced row of the next one: the card level it needs,
	/// cardNum free cards of its kind eaten, bulletNum the capsules counted from the first advance).
	/// </summary>
	byte[] Advance(Account player, string mainId, string joined)
	{
		JsonNode main = PlayerCard(player, mainId);
		if (main == null)
		{
			return Error(CardError.MAIN_CARD_NOT_EXISTS_ERROR);
		}
		JsonArray rows = (JsonArray)Table("pet_advanced");
		int stage = ((int?)main["advLevel"] ?? 0) + 1;
		if (stage > rows.Count)
		{
			return Error(PetError.CARD_ADVANCED_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonNode row = rows[stage - 1];
		if ((int)main["level"] < (int)row["level"])
		{
			return Error(PetError.CARD_ADVANCED_LEVEL_NOT_ENOUGH_ERROR);
		}
		List<JsonNode> eaten = new List<JsonNode>();
		byte[] refused = PickUnused(PlayerCards(player), joined == "0" ? new string[0] : joined.Split('_'), "idx", main, eaten);
		if (refused != null)
		{
			return refused;
		}
		if (eaten.Count < (int)row["cardNum"] || eaten.Any(c => (string)c["cardId"] != (string)main["cardId"]))
		{
			return Error(PetError.CARD_ADVANCED_MATERIAL_NOT_ENOUGH_ERROR);
		}
		int bullets = (int)row["bulletNum"] - (stage > 1 ? (int)rows[stage - 2]["bulletNum"] : 0);
		refused = TakeItems(player, (ADVANCE_ITEM, bullets));
		if (refused != null)
		{
			return refused;
		}
		foreach (JsonNode card in eaten)
		{
			DropCard(player, card);
		}
		main["advLevel"] = stage;
		return Text(main.ToJsonString());
	}

	/// <summary>A card's strength, intelligence or artifice: its own, or its pet row's before it had one.</summary>
	int CardStat(JsonNode card, string field)
	{
		return (int?)card[field] ?? (int)Table("pet")[(string)card["cardId"]][field];
	}

	/// <summary>
	/// card/cardinheritance/deputy/main: the main card takes the deputy's star and what the deputy's stats have grown over its
	/// pet row, for card_inheritance's item and gold; the deputy is gone. The reply is the player's gold.
	/// </summary>
	byte[] Inherit(Account player, string deputyId, string mainId)
	{
		JsonNode deputy = PlayerCard(player, deputyId);
		JsonNode main = PlayerCard(player, mainId);
		if (deputy == null || main == null || deputy == main)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)deputy["idx"] != 0)
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		JsonNode cost = Table("card_inheritance");
		JsonNode data = player.player["player"];
		if ((int)data["gold"] < (int)cost["cost"])
		{
			return Error(CardError.GOLD_NOT_ENOUGH_ERROR);
		}
		byte[] refused = TakeItems(player, ((string)cost["itemId"], (int)cost["amount"]));
		if (refused != null)
		{
			return refused;
		}
		PayFor(player, "gold", (int)cost["cost"]);
		JsonNode pets = Table("pet");
		foreach (string field in new[] { "strength", "intelligence", "artifice" })
		{
			main[field] = (int)pets[(string)main["cardId"]][field] + CardStat(deputy, field) - (int)pets[(string)deputy["cardId"]][field];
		}
		main["initStar"] = (int)deputy["initStar"];
		DropCard(player, deputy);
		return Text(data["gold"].ToString());
	}

	/// <summary>
	/// card/potential/id/type: a potential elixir and the price (type 4: potential table's gold at the player's level,
	/// 3: potential_gem_price gems) roll changes of the card's pt, pd and md, kept until replaced.
	/// </summary>
	byte[] RollPotential(Account player, string id, int type)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		string field = type == 3 ? "gem" : "gold";
		int price = type == 3 ? (int)Table("game")["potential_gem_price"] : (int)Table("potential")[(int)data["level"] - 1];
		if ((int)data[field] < price)
		{
			return Error(type == 3 ? GEMS_NOT_ENOUGH_ERROR : CardError.GOLD_NOT_ENOUGH_ERROR);
		}
		byte[] refused = TakeItems(player, (POTENTIAL_ITEM, 1));
		if (refused != null)
		{
			return refused;
		}
		PayFor(player, field, price);
		JsonObject rolled = new JsonObject { ["pt"] = dropRandom.Next(-2, 6), ["pRes"] = dropRandom.Next(-2, 6), ["mRes"] = dropRandom.Next(-2, 6) };
		card["potential"] = rolled;
		JsonNode elixir = PlayerPackage(player, "item").FirstOrDefault(i => (string)i["itemId"] == POTENTIAL_ITEM);
		return Text(new JsonObject
		{
			["potentialItemCount"] = elixir == null ? 0 : (int)elixir["count"],
			["gems"] = (int)data["gem"],
			["gold"] = (int)data["gold"],
			["tempPt"] = (int)rolled["pt"],
			["tempPd"] = (int)rolled["pRes"],
			["tempMd"] = (int)rolled["mRes"]
		}.ToJsonString());
	}

	/// <summary>card/replacepotential/id and card/replacefoster/id: the card keeps the changes rolled last (kept under key), added to its values; the reply is the card.</summary>
	byte[] KeepRolled(Account player, string id, string key, int none)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonObject rolled = card[key] as JsonObject;
		if (rolled == null)
		{
			return Error(none);
		}
		foreach (KeyValuePair<string, JsonNode> change in rolled)
		{
			int now = key == "foster" ? CardStat(card, change.Key) : (int?)card[change.Key] ?? 0;
			card[change.Key] = now + (int)change.Value;
		}
		((JsonObject)card).Remove(key);
		return Text(card.ToJsonString());
	}

	/// <summary>
	/// card/foster/id/type: fostering at the trp and gems of training_price{type} (the reply's totals; the client keeps
	/// its gold: ServerCard.TrainCardHandler) rolls changes of the card's strength, intelligence and artifice, kept until
	/// replaced; types 1 and 2 are counted on the cdList (8 and 7).
	/// </summary>
	byte[] Foster(Account player, string id, int type)
	{
		JsonNode card = PlayerCard(player, id);
		JsonNode price = Table("game")["training_price" + type];
		if (card == null || price == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		if ((int)data["trp"] < (int)price["trp"])
		{
			return Error(PetError.TRP_NOT_ENOUGH_ERROR);
		}
		if ((int)data["gem"] < (int)price["gem"])
		{
			return Error(GEMS_NOT_ENOUGH_ERROR);
		}
		foreach (string field in new[] { "trp", "gem" })
		{
			data[field] = (int)data[field] - (int)price[field];
		}
		if (type == 1 || type == 2)
		{
			JsonNode cd = Cd(player, type == 1 ? 8 : 7);
			cd["count"] = (int)cd["count"] + 1;
		}
		// the dearer the fostering, the higher the rolls
		JsonObject rolled = new JsonObject();
		foreach (string field in new[] { "strength", "intelligence", "artifice" })
		{
			rolled[field] = dropRandom.Next(-type, 2 * type + 1);
		}
		card["foster"] = rolled;
		return Text(new JsonObject
		{
			["fostCount"] = (int)Cd(player, 8)["count"] + (int)Cd(player, 7)["count"],
			["gem"] = (int)data["gem"],
			["gold"] = (int)data["gold"],
			["trp"] = (int)data["trp"],
			["strength"] = (int)rolled["strength"],
			["intelligence"] = (int)rolled["intelligence"],
			["artifice"] = (int)rolled["artifice"]
		}.ToJsonString());
	}

	/// <summary>card/matchpartner/id/partner (or 0): a card takes a free card of a kind its card_partner row names as its partner, or (0) lets its partner go.</summary>
	byte[] MatchPartner(Account player, string id, string partnerId)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		// the pairs the player data gives back (cardPartners, as CardPartnerCtrl: the ids as numbers)
		JsonArray pairs = (JsonArray)player.player["cardPartners"];
		JsonNode pair = pairs.FirstOrDefault(c => (int)c["cardId"] == int.Parse(id));
		if (partnerId == "0")
		{
			pairs.Remove(pair);
			return Text(card.ToJsonString());
		}
		JsonNode partner = PlayerCard(player, partnerId);
		string kinds = (string)Table("card_partner")[(string)card["cardId"]] ?? "";
		if (partner == null || partner == card || !kinds.Split(',').Contains((string)partner["cardId"]))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)partner["idx"] != 0 || pairs.Any(c => (int)c["partnerCardId"] == int.Parse(partnerId)))
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		pairs.Remove(pair);
		pairs.Add(new JsonObject { ["cardId"] = int.Parse(id), ["partnerCardId"] = int.Parse(partnerId) });
		return Text(card.ToJsonString());
	}

	/// <summary>card/unlockskill/id/n: the card's skill slot n (2 to 4, skillLocked{n}) opens at level 8, level 13, or the eighth advance.</summary>
	byte[] UnlockSkill(Account player, string id, int slot)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null || slot < 2 || slot > 4)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		bool reached = slot == 2 ? (int)card["level"] >= 8 : slot == 3 ? (int)card["level"] >= 13 : ((int?)card["advLevel"] ?? 0) >= 8;
		if (!reached)
		{
			return Error(PetError.CARD_ADVANCED_LEVEL_NOT_ENOUGH_ERROR);
		}
		card["skillLocked" + slot] = 1;
		return Text(card.ToJsonString());
	}

	// the training slots (ServerEducate keeps four); the trainer grades' speed over the plain one, as ClientEducate.GetEducateSpeed shows it
	const int TRAINING_SLOTS = 4;
	static readonly int[][] gradeSpeed = { new[] { 1, 1 }, new[] { 6, 5 }, new[] { 3, 2 }, new[] { 2, 1 }, new[] { 5, 2 } };

	/// <summary>The player's training slot (1-based) as the client reads it, or null when it is not open; the first is always open.</summary>
	JsonNode TrainingSlot(Account player, int slot)
	{
		JsonArray slots = (JsonArray)player.player["trainList"];
		JsonNode entry = slots.FirstOrDefault(t => (int)t["idx"] == slot);
		if (entry == null && slot == 1)
		{
			entry = new JsonObject { ["cardEntityId"] = 0, ["idx"] = 1, ["leftSeconds"] = 0, ["speed"] = 0, ["trainerIdx"] = 0, ["hours"] = 0 };
			slots.Add(entry);
		}
		return entry;
	}

	/// <summary>card/pendingtrainer: calls the next better trainer (educate_grade, up to the player's vip) for its price in gems; the reply is its grade and the player's gems.</summary>
	byte[] CallTrainer(Account player)
	{
		JsonNode grades = Table("educate_grade");
		JsonNode data = player.player["player"];
		int grade = Math.Max(1, (int)data["trainerIdx"]) + 1;
		JsonNode row = grades[grade.ToString()];
		if (row == null || (int)row["vipLevel"] > (int)data["vipLevel"])
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)row["price"]);
		if (refused != null)
		{
			return refused;
		}
		data["trainerIdx"] = grade;
		return Text(new JsonObject { ["pendingTrainerIdx"] = grade, ["gems"] = (int)data["gem"] }.ToJsonString());
	}

	/// <summary>
	/// card/train/card/slot/hours: a free card trains in an open, empty slot for 1 to 24 hours with the trainer called
	/// (the plain one when none), for educate's gold at the player's level; it gains the row's expptm (times the trainer's speed) a minute.
	/// </summary>
	byte[] StartTraining(Account player, string id, int slot, int hours)
	{
		JsonNode card = PlayerCard(player, id);
		int entityId;
		if (card == null || !int.TryParse(id, out entityId))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode entry = TrainingSlot(player, slot);
		if (entry == null)
		{
			return Error(PetError.GRID_INDEX_NOT_EXISTS_ERROR);
		}
		if ((int)entry["cardEntityId"] != 0 || ((JsonArray)player.player["trainList"]).Any(t => (int)t["cardEntityId"] == entityId))
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		if (hours < 1 || hours > 24)
		{
			return Error(PetError.SETTING_TRAIN_PET_TIME_ERROR);
		}
		JsonNode data = player.player["player"];
		JsonNode row = Table("educate")[(int)data["level"] - 1];
		byte[] refused = PayFor(player, "gold", (int)row["gold"]);
		if (refused != null)
		{
			return refused;
		}
		int grade = Math.Max(1, (int)data["trainerIdx"]);
		data["trainerIdx"] = 1;
		entry["cardEntityId"] = entityId;
		entry["trainerIdx"] = grade;
		entry["hours"] = hours;
		entry["speed"] = (int)row["expptm"] * gradeSpeed[grade - 1][0] / gradeSpeed[grade - 1][1];
		entry["leftSeconds"] = hours * 3600;
		entry["start"] = NowSeconds();
		return Text(new JsonObject { ["train"] = entry.DeepClone(), ["gold"] = (int)data["gold"], ["gem"] = (int)data["gem"] }.ToJsonString());
	}

	/// <summary>
	/// card/stoptrain/slot (the exp of the minutes trained) and card/halttrain/slot (all its hours at once, for train_fast's gems
	/// times the halts made before): the card gains the exp up to the player's level and leaves the slot; the reply is the slot's end and the card.
	/// </summary>
	byte[] EndTraining(Account player, int slot, bool atOnce)
	{
		JsonNode entry = ((JsonArray)player.player["trainList"]).FirstOrDefault(t => (int)t["idx"] == slot);
		if (entry == null || (int)entry["cardEntityId"] == 0)
		{
			return Error(PetError.GRID_INDEX_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		int hours = (int)entry["hours"];
		long minutes = Math.Min(hours * 60, (NowSeconds() - (long)entry["start"]) / 60);
		if (atOnce)
		{
			byte[] refused = PayFor(player, "gem", (int)Table("game")["train_fast"]["8"] * (int)data["trainHaltCount"]);
			if (refused != null)
			{
				return refused;
			}
			data["trainHaltCount"] = (int)data["trainHaltCount"] + 1;
			minutes = hours * 60;
		}
		string id = entry["cardEntityId"].ToString();
		JsonNode card = PlayerCard(player, id);
		LevelCard(card, (int)card["exp"] + (int)(minutes * (int)entry["speed"]), (int)data["level"]);
		JsonObject end = new JsonObject { ["id"] = slot, ["cardEntityId"] = (int)entry["cardEntityId"], ["idx"] = slot, ["serverTime"] = (int)(NowSeconds() % int.MaxValue),
			["count"] = (int)data["trainHaltCount"], ["speed"] = (int)entry["speed"], ["trainerIdx"] = (int)entry["trainerIdx"], ["hours"] = hours };
		JsonObject reply = new JsonObject { ["id"] = int.Parse(id), ["cardId"] = (string)card["cardId"], ["idx"] = (int)card["idx"], ["level"] = (int)card["level"], ["exp"] = (int)card["exp"],
			["star"] = (int)card["initStar"], ["pt"] = (int?)card["pt"] ?? 0, ["pRes"] = (int?)card["pRes"] ?? 0, ["mRes"] = (int?)card["mRes"] ?? 0 };
		foreach (string field in new[] { "strength", "intelligence", "artifice" })
		{
			reply[field] = CardStat(card, field);
		}
		foreach (string field in new[] { "cardEntityId", "leftSeconds", "speed", "trainerIdx", "hours" })
		{
			entry[field] = 0;
		}
		((JsonObject)entry).Remove("start");
		return Text(new JsonObject { ["train"] = end, ["card"] = reply }.ToJsonString());
	}

	/// <summary>card/opentraingridcostgems/slot: a training slot (2 on) opens at its educate_open_level for its educate_open_gem gems; the reply is the player's gems and the slot.</summary>
	byte[] OpenTrainingSlot(Account player, int slot)
	{
		JsonNode game = Table("game");
		JsonArray levels = (JsonArray)game["educate_open_level"];
		if (slot < 2 || slot > Math.Min(TRAINING_SLOTS, levels.Count) || TrainingSlot(player, slot) != null)
		{
			return Error(PetError.GRID_INDEX_NOT_EXISTS_ERROR);
		}
		if ((int)player.player["player"]["level"] < (int)levels[slot - 1])
		{
			return Error(PetError.TRAIN_CARD_GRID_COST_GEMS_OPEN_NEED_PLAYER_LEVEL_NOT_ENOUGH_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)game["educate_open_gem"][slot - 1]);
		if (refused != null)
		{
			return refused;
		}
		JsonObject entry = new JsonObject { ["cardEntityId"] = 0, ["idx"] = slot, ["leftSeconds"] = 0, ["speed"] = 0, ["trainerIdx"] = 0, ["hours"] = 0 };
		((JsonArray)player.player["trainList"]).Add(entry);
		return Text(new JsonObject { ["gems"] = (int)player.player["player"]["gem"], ["train"] = new JsonArray(entry.DeepClone()) }.ToJsonString());
	}

	// PracticeType by number (the practice's fields in the player's practice), and the consume types the server takes (ConsumeType: pets, pet chips)
	static readonly string[] practices = { "wreck", "tenacity", "block", "critical" };
	const int CONSUME_PET = 0;
	const int CONSUME_PET_CHIP = 1;

	/// <summary>
	/// card/cultivate/type/consume/id-count_...: free pets (or pet chips, by count) give the practice of the type their
	/// practice_level points (card_point by quality, a chip its share); its level is the thresholds its total has reached, its exp the rest past its level's.
	/// The reply is every practice's level and exp and what was used up.
	/// </summary>
	byte[] Cultivate(Account player, int type, int consume, string joined)
	{
		string[][] used = joined.Split('_', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split('-')).ToArray();
		if (type < 0 || type >= practices.Length || used.Length == 0 || (consume != CONSUME_PET && consume != CONSUME_PET_CHIP))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode table = Table("practice_level");
		JsonArray points = (JsonArray)table["card_point"];
		JsonNode pets = Table("pet");
		JsonObject deleted = new JsonObject();
		int exp = 0;
		if (consume == CONSUME_PET)
		{
			List<JsonNode> cards = new List<JsonNode>();
			byte[] refused = PickUnused(PlayerCards(player), used.Select(e => e[0]), "idx", null, cards);
			if (refused != null)
			{
				return refused;
			}
			foreach (JsonNode card in cards)
			{
				exp += (int)points[(int)pets[(string)card["cardId"]]["quality"] - 1];
				DropCard(player, card);
				deleted[(string)card["id"]] = 1;
			}
		}
		else
		{
			JsonArray chips = (JsonArray)player.player["cardChipList"];
			foreach (string[] entry in used)
			{
				JsonNode chip = chips.FirstOrDefault(c => (string)c["chipId"] == entry[0]);
				if (chip == null || (int)chip["count"] < int.Parse(entry[1]) || int.Parse(entry[1]) < 1)
				{
					return Error(OBJECT_CHIPNUM_NOT_ENOUGH_ERROR);
				}
			}
			foreach (string[] entry in used)
			{
				JsonNode chip = chips.First(c => (string)c["chipId"] == entry[0]);
				JsonNode pet = pets[entry[0]];
				int count = int.Parse(entry[1]);
				exp += (int)points[(int)pet["quality"] - 1] * count / (int)pet["chip"];
				chip["count"] = (int)chip["count"] - count;
				if ((int)chip["count"] == 0)
				{
					chips.Remove(chip);
				}
				deleted[entry[0]] = count;
			}
		}
		JsonNode practice = player.player["practice"];
		string name = practices[type];
		JsonArray thresholds = (JsonArray)table[name + "_level"];
		// the client keeps the exp past its level's threshold
		int total = (int)thresholds[(int)practice[name + "_level"]] + (int)practice[name + "_exp"] + exp;
		int level = thresholds.Skip(1).Count(t => (int)t <= total);
		practice[name + "_level"] = level;
		practice[name + "_exp"] = total - (int)thresholds[level];
		JsonObject reply = (JsonObject)practice.DeepClone();
		reply["delete_dic"] = deleted;
		return Text(reply.ToJsonString());
	}
}
