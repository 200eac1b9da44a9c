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
		public const int MAIN_STONE_NOT_EXISTS_ERROR = 41;
		public const int EQUIPMENT_STRENGTH_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR = 57;
		public const int EQUIP_SALE_ENTITY_IDS_EMPTY_ERROR = 87;
		public const int EQUIP_SALE_ENTITY_LIST_NOT_EXISTS_ERROR = 88;
	}

	byte[] EquipmentJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 3)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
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
}
