// Stands in for the game's server: its requests for equipment and stones.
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
		public const int EQUIPMENT_POSITION_NOT_CORRECT_ERROR = 26;
		public const int EQUIPMENT_STRENGTH_LEVELUP_CONFIG_NOT_EXISTS_ERROR = 35;
		public const int STONE_DROP_EMPTY_ERROR = 39;
		public const int STONE_TREE_NOT_LIGHT_ERROR = 40;
		public const int MAIN_STONE_NOT_EXISTS_ERROR = 41;
		public const int EQUIPMENT_STRENGTH_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR = 57;
		public const int EQUIP_SALE_ENTITY_IDS_EMPTY_ERROR = 87;
		public const int EQUIP_SALE_ENTITY_LIST_NOT_EXISTS_ERROR = 88;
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
				return p[2] == "upgrade" ? UpgradeEquipment(player, p[3]) : null;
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
	/// equipment/intensify/upgrade/equipment/1: one strength level more, up to twice the player's level, for the
	/// gold of the strength_price table (a row a quality, a column a level).
	/// </summary>
	byte[] UpgradeEquipment(Account player, string id)
	{
		JsonNode equipment = PlayerEquipment(player, id);
		if (equipment == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		int level = (int)equipment["strengthLevel"];
		if (level >= (int)data["level"] * 2)
		{
			return Error(EquipError.EQUIPMENT_STRENGTH_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR);
		}
		JsonArray prices = (JsonArray)Table("strength_price")[Table("equipment")[(string)equipment["equipmentId"]]["quality"].ToString()];
		if (prices == null || level >= prices.Count)
		{
			return Error(EquipError.EQUIPMENT_STRENGTH_LEVELUP_CONFIG_NOT_EXISTS_ERROR);
		}
		byte[] refused = PayFor(player, "gold", (int)prices[level]);
		if (refused != null)
		{
			return refused;
		}
		equipment["strengthLevel"] = level + 1;
		JsonObject reply = new JsonObject
		{
			["id"] = id,
			["strengthLevel"] = level + 1,
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["cooldown"] = (int)player.player["cooldown"],
			["tired"] = (int)player.player["tired"],
			["repeatCount"] = 1
		};
		return Text(reply.ToJsonString());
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
}
