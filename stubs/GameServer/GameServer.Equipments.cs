// Stands in for the game's server: its requests for equipment, stones and jewels.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the equipment jobs answer with, beside the card jobs' ones.
	static class EquipError
	{
		public const int GRID_INDEX_NOT_EXISTS_ERROR = 23;
		public const int EQUIPMENT_POSITION_NOT_CORRECT_ERROR = 26;
		public const int EQUIPMENT_STRENGTH_LEVELUP_CONFIG_NOT_EXISTS_ERROR = 35;
		public const int EQUIPMENT_STRENGTH_LEVELDOWN_MUST_GREAT_THAN_ZERO_WARN = 38;
		public const int STONE_DROP_EMPTY_ERROR = 39;
		public const int STONE_TREE_NOT_LIGHT_ERROR = 40;
		public const int MAIN_STONE_NOT_EXISTS_ERROR = 41;
		public const int EQUIPMENT_STRENGTH_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR = 57;
		public const int EQUIP_SALE_ENTITY_IDS_EMPTY_ERROR = 87;
		public const int EQUIP_SALE_ENTITY_LIST_NOT_EXISTS_ERROR = 88;
		public const int EQUIP_IDX_NOT_MATCH_ERROR = 182;
	}

	byte[] EquipmentJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (route)
		{
			case "stone/costgemsdrop":
				return DrawStone(player, 4, true);
			case "stone/tendrop":
				return DrawTenStones(player);
		}
		if (p.Length < 3)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
			case "stone/drop":
				return DrawStone(player, int.Parse(p[2]), false);
			case "stone/onekey":
				return p.Length > 3 ? AutoInstallStones(player, int.Parse(p[2]), p[3]) : null;
			case "stone/replace":
				return p.Length > 3 ? ReplaceStone(player, p[2], p[3]) : null;
			case "equipment/install":
				return InstallEquipment(player, p[2], int.Parse(p[3]));
			case "equipment/replace":
				return ReplaceEquipment(player, p[2], p[3]);
			case "equipment/intensify":
				return p[2] == "upgrade" ? UpgradeEquipment(player, p[3], 1) : p[2] == "upgradeten" ? UpgradeEquipment(player, p[3], 10)
					: p[2] == "degrade" ? DegradeEquipment(player, p[3]) : null;
			case "equipment/levelreset":
				return ResetEquipmentLevel(player, p[2]);
			case "equipment/identify":
				return IdentifyEquipment(player, p[2]);
			case "equipment/refine":
				return p.Length > 4 ? RefineEquipment(player, p[2], p[3], p[4]) : null;
			case "equipment/onekey":
				return p.Length > 3 ? AutoInstallEquipment(player, int.Parse(p[2]), p[3]) : null;
			case "jewel/inlay":
				return p.Length > 4 ? InlayJewel(player, p[2], p[3], p[4]) : null;
			case "jewel/remove":
				return p.Length > 3 ? RemoveJewel(player, p[2], p[3]) : null;
			case "jewel/synthesis":
				return p.Length > 4 ? ComposeJewel(player, p[2], int.Parse(p[3]), p[4] != "0") : null;
			case "jewel/":
				// the client posts the slot opening as jewel//trepanning/equipment/slot, the empty part kept
				return p[2] == "trepanning" && p.Length > 4 ? OpenJewelSlot(player, p[3], p[4]) : null;
			case "equipment/sale":
				return SellEquipment(player, p[2]);
			case "stone/install":
				return InstallStone(player, p[2], int.Parse(p[3]), int.Parse(p[4]));
			case "stone/swallow":
				return SwallowStones(player, p[2], p.Length > 3 ? p[3] : "");
		}
		return null;
	}

	JsonNode PlayerEquipment(Account player, string id)
	{
		return PlayerPackage(player, "equipment").FirstOrDefault(e => (string)e["id"] == id);
	}

	JsonNode PlayerStone(Account player, string id)
	{
		return PlayerPackage(player, "stone").FirstOrDefault(s => (string)s["id"] == id);
	}

	/// <summary>The slot of the pet an equipment goes into: its position in the equipment table.</summary>
	int EquipmentPosition(JsonNode equipment)
	{
		return (int)Table("equipment")[(string)equipment["equipmentId"]]["position"];
	}

	/// <summary>equipment/install/equipment/team: an equipment goes into the empty slot of its position on the pet of a team slot (1-based).</summary>
	byte[] InstallEquipment(Account player, string id, int team)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		if (equipment == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		byte[] refused = TeamSlotError(player, team);
		if (refused != null)
		{
			return refused;
		}
		if ((int)equipment["teamIndex"] == team)
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		return InstallInGrid(player, "equipment", equipment, team, EquipmentPosition(equipment));
	}

	/// <summary>Puts the equipment or stone into the grid idx of the team slot's pet, when that grid is empty.</summary>
	byte[] InstallInGrid(Account player, string kind, JsonNode entry, int team, int idx)
	{
		if (PlayerPackage(player, kind).Any(e => (int)e["teamIndex"] == team && (int)e["idx"] == idx))
		{
			return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
		}
		entry["teamIndex"] = team;
		entry["idx"] = idx;
		return Text(entry.ToJsonString());
	}

	/// <summary>equipment/replace/now/pre: an equipment takes the slot of an installed one of the same position, which goes back to the bag.</summary>
	byte[] ReplaceEquipment(Account player, string nowId, string preId)
	{
		JsonNode now = PlayerEquipment(player, nowId);
		JsonNode pre = PlayerEquipment(player, preId);
		if (now == null || pre == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)pre["teamIndex"] == 0)
		{
			return Error(CardError.OBJECT_NOT_INSTALL_ERROR);
		}
		if (EquipmentPosition(now) != EquipmentPosition(pre))
		{
			return Error(EquipError.EQUIPMENT_POSITION_NOT_CORRECT_ERROR);
		}
		if ((int)now["teamIndex"] == (int)pre["teamIndex"])
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		now["teamIndex"] = (int)pre["teamIndex"];
		now["idx"] = (int)pre["idx"];
		pre["teamIndex"] = 0;
		pre["idx"] = 0;
		return Text(now.ToJsonString());
	}

	/// <summary>
	/// equipment/intensify/upgrade/equipment/1 (one level) and equipment/intensify/upgradeten/equipment (up to ten):
	/// a strength level more each, up to twice the player's level, for the gold of the strength_price table (a row a
	/// quality, a column a level); the first level's refusal is the reply, the later ones stop the run. The levels count to the
	/// strengthening achievement, its count in the reply.
	/// </summary>
	byte[] UpgradeEquipment(Account player, string id, int times)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		if (equipment == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		JsonArray prices = StrengthPrices(equipment);
		int level = (int)equipment["strengthLevel"];
		int done = 0;
		for (; done < times; done++, level++)
		{
			byte[] refused = level >= (int)data["level"] * 2 ? Error(EquipError.EQUIPMENT_STRENGTH_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR)
				: prices == null || level >= prices.Count ? Error(EquipError.EQUIPMENT_STRENGTH_LEVELUP_CONFIG_NOT_EXISTS_ERROR)
				: PayFor(player, "gold", (int)prices[level]);
			if (refused != null)
			{
				if (done == 0)
				{
					return refused;
				}
				break;
			}
		}
		equipment["strengthLevel"] = level;
		JsonObject reply = new JsonObject
		{
			["id"] = id,
			["strengthLevel"] = level,
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["cooldown"] = (int)player.player["cooldown"],
			["tired"] = (int)player.player["tired"],
			["repeatCount"] = Achieve(player, ACHIEVE_UPDATE_EQUIP, done)
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>The strength_price row of the equipment's quality: the gold from each level to the next.</summary>
	JsonArray StrengthPrices(JsonNode equipment)
	{
		return (JsonArray)Table("strength_price")[Table("equipment")[(string)equipment["equipmentId"]]["quality"].ToString()];
	}

	/// <summary>equipment/intensify/degrade/equipment: one strength level less (not below 0), the gold paid for that level given back.</summary>
	byte[] DegradeEquipment(Account player, string id)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		if (equipment == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		int level = (int)equipment["strengthLevel"];
		if (level <= 0)
		{
			return Error(EquipError.EQUIPMENT_STRENGTH_LEVELDOWN_MUST_GREAT_THAN_ZERO_WARN);
		}
		JsonNode data = player.player["player"];
		data["gold"] = (int)data["gold"] + StrengthRefund(equipment, level - 1, level);
		equipment["strengthLevel"] = level - 1;
		JsonObject reply = new JsonObject
		{
			["id"] = id,
			["strengthLevel"] = level - 1,
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["cooldown"] = (int)player.player["cooldown"],
			["tired"] = (int)player.player["tired"]
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>equipment/levelreset/equipment: strength level 0, the gold paid for the levels given back; the new gold total.</summary>
	byte[] ResetEquipmentLevel(Account player, string id)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		if (equipment == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		data["gold"] = (int)data["gold"] + StrengthRefund(equipment, 0, (int)equipment["strengthLevel"]);
		equipment["strengthLevel"] = 0;
		return Text(data["gold"].ToString());
	}

	/// <summary>The strength_price gold of the levels from one level up to another.</summary>
	int StrengthRefund(JsonNode equipment, int from, int to)
	{
		JsonArray prices = StrengthPrices(equipment);
		return Enumerable.Range(from, Math.Max(0, to - from)).Sum(l => prices != null && l < prices.Count ? (int)prices[l] : 0);
	}

	/// <summary>equipment/sale/a_b: equipment not on a pet is sold for its table price; the reply is the player's gold.</summary>
	byte[] SellEquipment(Account player, string joined)
	{
		string[] ids = joined.Split('_', StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
		if (ids.Length == 0)
		{
			return Error(EquipError.EQUIP_SALE_ENTITY_IDS_EMPTY_ERROR);
		}
		List<JsonNode> sold = ids.Select(id => PlayerEquipment(player, id)).ToList();
		if (sold.Contains(null))
		{
			return Error(EquipError.EQUIP_SALE_ENTITY_LIST_NOT_EXISTS_ERROR);
		}
		if (sold.Any(e => (int)e["teamIndex"] != 0))
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		JsonNode table = Table("equipment");
		JsonNode data = player.player["player"];
		foreach (JsonNode equipment in sold)
		{
			data["gold"] = (int)data["gold"] + (int)table[(string)equipment["equipmentId"]]["price"];
			PlayerPackage(player, "equipment").Remove(equipment);
		}
		return Text(data["gold"].ToString());
	}

	/// <summary>stone/install/stone/slot/team: a stone goes into an empty stone slot (1-based, opened at the player level of stone_slot_level) of a team slot's pet.</summary>
	byte[] InstallStone(Account player, string id, int idx, int team)
	{
		JsonNode stone = PlayerStone(player, id);
		JsonArray open = (JsonArray)Table("game")["stone_slot_level"];
		if (stone == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (idx < 1 || idx > open.Count)
		{
			return Error(CardError.OBJECT_TEAM_INDEX_ERROR);
		}
		byte[] refused = TeamSlotError(player, team);
		if (refused != null)
		{
			return refused;
		}
		if ((int)open[idx - 1] > (int)player.player["player"]["level"])
		{
			return Error(CardError.OBJECT_TEAM_GRID_NOT_OPENED_ERROR);
		}
		return InstallInGrid(player, "stone", stone, team, idx);
	}

	/// <summary>
	/// stone/swallow/main/a_b: the main stone eats stones in the bag for their exp and the gravel of their level;
	/// its level is the last row of the stone table (cumulative exp a level) its exp reaches.
	/// </summary>
	byte[] SwallowStones(Account player, string mainId, string joined)
	{
		JsonNode main = PlayerStone(player, mainId);
		if (main == null)
		{
			return Error(EquipError.MAIN_STONE_NOT_EXISTS_ERROR);
		}
		List<JsonNode> eaten = new List<JsonNode>();
		byte[] refused = PickUnused(PlayerPackage(player, "stone"), joined.Split('_'), "teamIndex", main, eaten);
		if (refused != null)
		{
			return refused;
		}
		JsonNode table = Table("stone");
		int exp = (int)main["exp"];
		foreach (JsonNode stone in eaten)
		{
			exp += (int)table[(string)stone["stoneId"]][(int)stone["level"] - 1]["gravel"] + (int)stone["exp"];
			PlayerPackage(player, "stone").Remove(stone);
		}
		main["exp"] = exp;
		main["level"] = ((JsonArray)table[(string)main["stoneId"]]).Count(row => (int)row["exp"] <= exp);
		JsonNode data = player.player["player"];
		JsonObject reply = new JsonObject
		{
			["stone"] = main.DeepClone(),
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["stv"] = data["stv"].DeepClone()
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>stone/replace/now/pre: a stone takes the slot of an installed one, which goes back to the bag.</summary>
	byte[] ReplaceStone(Account player, string nowId, string preId)
	{
		JsonNode now = PlayerStone(player, nowId);
		JsonNode pre = PlayerStone(player, preId);
		if (now == null || pre == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)pre["teamIndex"] == 0)
		{
			return Error(CardError.OBJECT_NOT_INSTALL_ERROR);
		}
		now["teamIndex"] = (int)pre["teamIndex"];
		now["idx"] = (int)pre["idx"];
		pre["teamIndex"] = 0;
		pre["idx"] = 0;
		return Text(now.ToJsonString());
	}

	/// <summary>
	/// stone/drop/tier (1-5) and stone/costgemsdrop (tier 4 for gems): a draw at a lit tier of the player's stv
	/// (tier 1 always lit) for the stone_probability price; see DrawAt.
	/// </summary>
	byte[] DrawStone(Account player, int tier, bool gem)
	{
		JsonNode data = player.player["player"];
		JsonNode prices = Table("stone_probability");
		if (tier < 1 || tier > ((JsonArray)data["stv"]).Count)
		{
			return Error(EquipError.STONE_DROP_EMPTY_ERROR);
		}
		if (!gem && (int)data["stv"][tier - 1] == 0)
		{
			return Error(EquipError.STONE_TREE_NOT_LIGHT_ERROR);
		}
		byte[] refused = PayFor(player, gem ? "gem" : "gold", (int)prices[gem ? "visitGem" : "visitGold"][tier - 1]);
		if (refused != null)
		{
			return refused;
		}
		JsonObject reply = new JsonObject
		{
			["stone"] = DrawAt(player, tier),
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["stv"] = data["stv"].DeepClone()
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>stone/tendrop: ten draws for ten tier 1 prices, each at the highest tier lit then.</summary>
	byte[] DrawTenStones(Account player)
	{
		JsonNode data = player.player["player"];
		byte[] refused = PayFor(player, "gold", 10 * (int)Table("stone_probability")["visitGold"][0]);
		if (refused != null)
		{
			return refused;
		}
		JsonArray stones = new JsonArray();
		JsonArray result = new JsonArray();
		for (int i = 0; i < 10; i++)
		{
			JsonArray stv = (JsonArray)data["stv"];
			JsonNode stone = DrawAt(player, stv.Select((v, t) => (int)v > 0 ? t + 1 : 1).Max());
			stones.Add(stone);
			result.Add(new JsonObject { ["stv"] = stv.DeepClone(), ["add_stone"] = stone.DeepClone() });
		}
		JsonObject reply = new JsonObject
		{
			["stone"] = stones,
			["result"] = result,
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["stv"] = data["stv"].DeepClone()
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>
	/// Adds a level 1 stone to the bag, its quality weighted by the tier's stone_probability row, and then darkens the
	/// tier (but tier 1) and lights the next with the visitLight chance (percent) of the tier.
	/// </summary>
	JsonNode DrawAt(Account player, int tier)
	{
		JsonNode table = Table("stone_probability");
		JsonArray weights = (JsonArray)table[tier.ToString()];
		int roll = dropRandom.Next(weights.Sum(w => (int)w));
		int quality = 1;
		while (roll >= (int)weights[quality - 1])
		{
			roll -= (int)weights[quality - 1];
			quality++;
		}
		string[] ids = ((JsonObject)Table("stone")).Where(s => (string)s.Value[0]["stoneid"] == s.Key && (int)s.Value[0]["quality"] == quality)
			.Select(s => s.Key).ToArray();
		JsonObject stone = new JsonObject
		{
			["id"] = NewId(player), ["stoneId"] = ids[dropRandom.Next(ids.Length)], ["teamIndex"] = 0, ["idx"] = 0, ["level"] = 1, ["exp"] = 0
		};
		PlayerPackage(player, "stone").Add(stone);
		JsonArray stv = (JsonArray)player.player["player"]["stv"];
		if (tier > 1)
		{
			stv[tier - 1] = 0;
		}
		if (tier < stv.Count && dropRandom.Next(100) < (int)table["visitLight"][tier - 1])
		{
			stv[tier] = 1;
		}
		return stone.DeepClone();
	}

	/// <summary>stone/onekey/team/id_slot-id_slot: stones of the bag go into empty open slots (1-based) of a team slot's pet, all or none.</summary>
	byte[] AutoInstallStones(Account player, int team, string joined)
	{
		byte[] refused = TeamSlotError(player, team);
		if (refused != null)
		{
			return refused;
		}
		JsonArray open = (JsonArray)Table("game")["stone_slot_level"];
		List<(JsonNode stone, int idx)> picks = new List<(JsonNode, int)>();
		foreach (string[] pair in joined.Split('-').Select(s => s.Split('_')))
		{
			JsonNode stone = PlayerStone(player, pair[0]);
			int idx = pair.Length > 1 && int.TryParse(pair[1], out int i) ? i : 0;
			if (stone == null)
			{
				return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
			}
			if ((int)stone["teamIndex"] != 0 || picks.Any(k => k.stone == stone))
			{
				return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
			}
			if (idx < 1 || idx > open.Count)
			{
				return Error(CardError.OBJECT_TEAM_INDEX_ERROR);
			}
			if ((int)open[idx - 1] > (int)player.player["player"]["level"])
			{
				return Error(CardError.OBJECT_TEAM_GRID_NOT_OPENED_ERROR);
			}
			if (picks.Any(k => k.idx == idx) || PlayerPackage(player, "stone").Any(e => (int)e["teamIndex"] == team && (int)e["idx"] == idx))
			{
				return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
			}
			picks.Add((stone, idx));
		}
		foreach ((JsonNode stone, int idx) in picks)
		{
			stone["teamIndex"] = team;
			stone["idx"] = idx;
		}
		return Text(new JsonArray(picks.Select(k => k.stone.DeepClone()).ToArray()).ToJsonString());
	}

	/// <summary>
	/// equipment/identify/equipment: for the item and gold of the first row of the equipment's equip_property entry
	/// (its rows keyed by bonus type), a bonus of a type of those rows at level 1, its value 1 to the row's maximum.
	/// </summary>
	byte[] IdentifyEquipment(Account player, string id)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		JsonObject rows = equipment == null ? null : (JsonObject)Table("equip_property")[(string)equipment["equipmentId"]];
		if (rows == null || rows.Count == 0)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode cost = rows.First().Value;
		string itemId = (string)cost["itemId"];
		if (PlayerPackage(player, "item").All(i => (string)i["itemId"] != itemId || (int)i["count"] < (int)cost["itemCount"]))
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		byte[] refused = PayFor(player, "gold", (int)cost["gold"]);
		if (refused != null)
		{
			return refused;
		}
		TakeItem(player, itemId, (int)cost["itemCount"]);
		KeyValuePair<string, JsonNode> row = rows.ElementAt(dropRandom.Next(rows.Count));
		equipment["plusType"] = int.Parse(row.Key);
		equipment["plusValue"] = dropRandom.Next((int)row.Value["maximum"]) + 1;
		equipment["plusLevel"] = 1;
		equipment["plusExp"] = 0;
		return Text(PlusReply(player, equipment));
	}

	/// <summary>The bonus of the equipment as ServerEquipmentIdentifyFeedBack reads it, with the player's gold.</summary>
	static string PlusReply(Account player, JsonNode equipment)
	{
		JsonObject reply = new JsonObject
		{
			["type"] = (int)equipment["plusType"],
			["value"] = (int)equipment["plusValue"],
			["level"] = (int)equipment["plusLevel"],
			["exp"] = (int)equipment["plusExp"],
			["gold"] = (int)player.player["player"]["gold"]
		};
		return reply.ToJsonString();
	}

	/// <summary>
	/// equipment/refine/equipment/a_b or 0/chip_chip or 0: an identified equipment eats equipment of the bag and whole
	/// chip stacks for the exp and gold of equip_refine_material (row "3" equipment, "12" chips, by quality); its bonus
	/// level is the highest of equip_property_level (cumulative exp a level) its exp reaches, the value growing with it.
	/// </summary>
	byte[] RefineEquipment(Account player, string id, string equipIds, string chipIds)
	{
		JsonNode main = PlayerEquipment(player, id);
		if (main == null || (int?)main["plusLevel"] is null or 0)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		List<JsonNode> eaten = new List<JsonNode>();
		byte[] refused = PickUnused(PlayerPackage(player, "equipment"), equipIds == "0" ? new string[0] : equipIds.Split('_'), "teamIndex", main, eaten);
		if (refused != null)
		{
			return refused;
		}
		JsonArray chipList = (JsonArray)player.player["equipChipList"];
		List<JsonNode> chips = (chipIds == "0" ? new string[0] : chipIds.Split('_')).Distinct()
			.Select(c => chipList.FirstOrDefault(k => (string)k["chipId"] == c)).ToList();
		if (chips.Contains(null))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode table = Table("equip_refine_material");
		JsonNode equipTable = Table("equipment");
		List<(JsonNode row, int count)> gains = eaten.Select(e => (table["3"][equipTable[(string)e["equipmentId"]]["quality"].ToString()], 1))
			.Concat(chips.Select(c => (table["12"][equipTable[(string)c["chipId"]]["quality"].ToString()], (int)c["count"]))).ToList();
		if (gains.Count == 0 || gains.Any(g => g.row == null))
		{
			return Error(EquipError.EQUIPMENT_STRENGTH_LEVELUP_CONFIG_NOT_EXISTS_ERROR);
		}
		refused = PayFor(player, "gold", gains.Sum(g => (int)g.row["gold"] * g.count));
		if (refused != null)
		{
			return refused;
		}
		eaten.ForEach(e => PlayerPackage(player, "equipment").Remove(e));
		chips.ForEach(c => chipList.Remove(c));
		int exp = (int)main["plusExp"] + gains.Sum(g => (int)g.row["exp"] * g.count);
		int level = (int)main["plusLevel"];
		int newLevel = ((JsonObject)Table("equip_property_level")).Where(l => (int)l.Value <= exp).Select(l => int.Parse(l.Key)).Append(level).Max();
		main["plusValue"] = (int)main["plusValue"] / level * newLevel;
		main["plusLevel"] = newLevel;
		main["plusExp"] = exp;
		return Text(PlusReply(player, main));
	}

	/// <summary>equipment/onekey/team/id_slot-id_slot: equipment of the bag goes into the empty slots of its position (1-based) of a team slot's pet, all or none.</summary>
	byte[] AutoInstallEquipment(Account player, int team, string joined)
	{
		byte[] refused = TeamSlotError(player, team);
		if (refused != null)
		{
			return refused;
		}
		List<(JsonNode equipment, int idx)> picks = new List<(JsonNode, int)>();
		foreach (string[] pair in joined.Split('-').Select(s => s.Split('_')))
		{
			JsonNode equipment = PlayerEquipment(player, pair[0]);
			int idx = pair.Length > 1 && int.TryParse(pair[1], out int i) ? i : 0;
			if (equipment == null)
			{
				return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
			}
			if ((int)equipment["teamIndex"] != 0 || picks.Any(k => k.equipment == equipment))
			{
				return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
			}
			if (EquipmentPosition(equipment) != idx)
			{
				return Error(EquipError.EQUIP_IDX_NOT_MATCH_ERROR);
			}
			if (picks.Any(k => k.idx == idx) || PlayerPackage(player, "equipment").Any(e => (int)e["teamIndex"] == team && (int)e["idx"] == idx))
			{
				return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
			}
			picks.Add((equipment, idx));
		}
		foreach ((JsonNode equipment, int idx) in picks)
		{
			equipment["teamIndex"] = team;
			equipment["idx"] = idx;
		}
		return Text(new JsonArray(picks.Select(k => k.equipment.DeepClone()).ToArray()).ToJsonString());
	}

	/// <summary>The player's jewel slots of the equipment (jewelMountingMap: slot, 1-based, to the jewel in it or ""); null when none is open.</summary>
	JsonObject JewelSlots(Account player, string equipId, bool create)
	{
		JsonObject map = (JsonObject)player.player["jewelMountingMap"];
		if (map[equipId] == null && create)
		{
			map[equipId] = new JsonObject();
		}
		return (JsonObject)map[equipId];
	}

	/// <summary>The player's jewel entry (packages.jewel, one a jewel id) with count left, or null.</summary>
	JsonNode PlayerJewel(Account player, string jewelId, int count)
	{
		return PlayerPackage(player, "jewel").FirstOrDefault(j => (string)j["jewelId"] == jewelId && (int)j["count"] >= count);
	}

	/// <summary>Adds count (less than 0 takes) of the jewel to the player's jewels.</summary>
	void GiveJewel(Account player, string jewelId, int count)
	{
		JsonNode jewel = PlayerPackage(player, "jewel").FirstOrDefault(j => (string)j["jewelId"] == jewelId);
		if (jewel == null)
		{
			jewel = new JsonObject { ["id"] = NewId(player), ["jewelId"] = jewelId, ["count"] = 0 };
			PlayerPackage(player, "jewel").Add(jewel);
		}
		jewel["count"] = (int)jewel["count"] + count;
	}

	/// <summary>jewel//trepanning/equipment/slot: opens a jewel slot (1-4) of the equipment for the slotting stones (game dakongshi) jewel_open_idx asks for the slot.</summary>
	byte[] OpenJewelSlot(Account player, string equipId, string slot)
	{
		if (PlayerEquipment(player, equipId) == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode count = Table("jewel_open_idx")[slot];
		if (count == null)
		{
			return Error(EquipError.GRID_INDEX_NOT_EXISTS_ERROR);
		}
		if (JewelSlots(player, equipId, false)?[slot] != null)
		{
			return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
		}
		byte[] refused = TakeItem(player, (string)Table("game")["dakongshi"], (int)count);
		if (refused != null)
		{
			return refused;
		}
		JsonObject slots = JewelSlots(player, equipId, true);
		slots[slot] = "";
		return Text(slots.ToJsonString());
	}

	/// <summary>jewel/inlay/equipment/slot/jewel: one of the player's jewels goes into an open empty slot of the equipment.</summary>
	byte[] InlayJewel(Account player, string equipId, string slot, string jewelId)
	{
		if (PlayerEquipment(player, equipId) == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonObject slots = JewelSlots(player, equipId, false);
		if (slots?[slot] == null)
		{
			return Error(CardError.OBJECT_TEAM_GRID_NOT_OPENED_ERROR);
		}
		if ((string)slots[slot] != "")
		{
			return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
		}
		if (PlayerJewel(player, jewelId, 1) == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		GiveJewel(player, jewelId, -1);
		slots[slot] = jewelId;
		return Text(slots.ToJsonString());
	}

	/// <summary>jewel/remove/equipment/slot: the jewel of the slot goes back to the player's jewels for its removeGem gems; the new gem total.</summary>
	byte[] RemoveJewel(Account player, string equipId, string slot)
	{
		JsonObject slots = PlayerEquipment(player, equipId) == null ? null : JewelSlots(player, equipId, false);
		string jewelId = (string)slots?[slot];
		if (string.IsNullOrEmpty(jewelId))
		{
			return Error(CardError.OBJECT_NOT_INSTALL_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)Table("jewel")[jewelId]["removeGem"]);
		if (refused != null)
		{
			return refused;
		}
		GiveJewel(player, jewelId, 1);
		slots[slot] = "";
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>
	/// jewel/synthesis/jewel/bless/retain: the jewel_synthesis row's count of jewels make its target for its gold, at its
	/// rate (percent) plus the jewel_bless blessRate of the jewel's level for each blessing stone (game zhufushi, up to
	/// maxCount) used; kept (retain 1) for reserveGem gems, a failure leaves the jewels, else takes them.
	/// </summary>
	byte[] ComposeJewel(Account player, string jewelId, int bless, bool retain)
	{
		JsonNode row = Table("jewel_synthesis")[jewelId];
		if (row == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode blessRow = Table("jewel_bless")[Table("jewel")[jewelId]["level"].ToString()];
		string stone = (string)Table("game")["zhufushi"];
		if (PlayerJewel(player, jewelId, (int)row["count"]) == null || bless < 0 || bless > (int)(blessRow?["maxCount"] ?? 0)
			|| bless > 0 && PlayerPackage(player, "item").All(i => (string)i["itemId"] != stone || (int)i["count"] < bless))
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		JsonNode data = player.player["player"];
		if ((int)data["gold"] < (int)row["gold"] || retain && (int)data["gem"] < (int)row["reserveGem"])
		{
			return Error((int)data["gold"] < (int)row["gold"] ? CardError.GOLD_NOT_ENOUGH_ERROR : GEMS_NOT_ENOUGH_ERROR);
		}
		PayFor(player, "gold", (int)row["gold"]);
		PayFor(player, "gem", retain ? (int)row["reserveGem"] : 0);
		if (bless > 0)
		{
			TakeItem(player, stone, bless);
		}
		bool success = dropRandom.Next(100) < (int)row["rate"] + bless * (int)(blessRow?["blessRate"] ?? 0);
		if (success || !retain)
		{
			GiveJewel(player, jewelId, -(int)row["count"]);
		}
		if (success)
		{
			GiveJewel(player, (string)row["targetId"], 1);
		}
		JsonObject reply = new JsonObject { ["gold"] = (int)data["gold"], ["success"] = success, ["gem"] = (int)data["gem"] };
		return Text(reply.ToJsonString());
	}
}
