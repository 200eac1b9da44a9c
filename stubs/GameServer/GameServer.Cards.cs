// Stands in for the game's server: its requests for the cards (pets): team, level, evolution.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the card jobs answer with.
	static class CardError
	{
		public const int OBJECT_ENTITY_NOT_EXISTS_ERROR = 16;
		public const int OBJECT_ALREADY_INSTALL_ERROR = 17;
		public const int OBJECT_TEAM_GRID_ALREADY_USED_ERROR = 18;
		public const int OBJECT_TEAM_GRID_NOT_OPENED_ERROR = 21;
		public const int OBJECT_TEAM_INDEX_ERROR = 22;
		public const int OBJECT_NOT_INSTALL_ERROR = 25;
		public const int MAIN_CARD_NOT_EXISTS_ERROR = 27;
		public const int SWALLOWED_CARD_ENTITY_IDS_EMPTY_ERROR = 28;
		public const int GOLD_NOT_ENOUGH_ERROR = 37;
		public const int CARD_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR = 59;
		public const int TEAM_IDX_NOT_INSTALL_CARD_ERROR = 161;
		public const int TEAM_IDX_NOT_ALLOWED_INSTALL_SAME_TYPE_CARD_ERROR = 183;
	}

	byte[] CardJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p[0] != "card" || p.Length < 3)
		{
			return null;
		}
		switch (p[1])
		{
			case "install":
				return InstallCard(player, p[2], int.Parse(p[3]));
			case "replace":
				return ReplaceCard(player, p[2], p[3]);
			case "exchangeteam":
				return ExchangeTeam(player, int.Parse(p[2]), int.Parse(p[3]));
			case "swallow":
				return SwallowCards(player, p[2], p.Length > 3 ? p[3] : "");
			case "breakdown":
				return BreakDownCards(player, p[2]);
		}
		return null;
	}

	JsonArray PlayerCards(Account player)
	{
		return PlayerPackage(player, "card");
	}

	JsonNode PlayerCard(Account player, string id)
	{
		return PlayerCards(player).FirstOrDefault(c => (string)c["id"] == id);
	}

	/// <summary>The card leaves the player, with its skill slots.</summary>
	void DropCard(Account player, JsonNode card)
	{
		PlayerCards(player).Remove(card);
		JsonArray skills = PlayerPackage(player, "skill");
		foreach (JsonNode skill in skills.Where(s => (string)s["cardEntityId"] == (string)card["id"]).ToList())
		{
			skills.Remove(skill);
		}
	}

	int TeamSlots()
	{
		return ((JsonArray)Table("game")["team_member_open_level"]).Count;
	}

	/// <summary>The team slot (1-based) must be one and hold a card: the game's error reply when not.</summary>
	byte[] TeamSlotError(Account player, int team)
	{
		if (team < 1 || team > TeamSlots())
		{
			return Error(CardError.OBJECT_TEAM_INDEX_ERROR);
		}
		return TeamSlotCard(player, team) == null ? Error(CardError.TEAM_IDX_NOT_INSTALL_CARD_ERROR) : null;
	}

	/// <summary>Adds the package's entries of the ids, each once, to picked; an error reply when one is missing (or is main) or is on the team (field not 0).</summary>
	byte[] PickUnused(JsonArray package, IEnumerable<string> ids, string field, JsonNode main, List<JsonNode> picked)
	{
		foreach (string id in ids.Distinct())
		{
			JsonNode entry = package.FirstOrDefault(e => (string)e["id"] == id);
			if (entry == null || entry == main)
			{
				return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
			}
			if ((int)entry[field] != 0)
			{
				return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
			}
			picked.Add(entry);
		}
		return null;
	}

	/// <summary>A new card of the player's, not in the team, with its pet row's strength, intelligence and artifice; the drop the client reads (str, ini, aft).</summary>
	JsonObject NewCard(Account player, string cardId)
	{
		string insId = NewId(player);
		JsonNode pet = Table("pet")[cardId];
		PlayerCards(player).Add(new JsonObject { ["id"] = insId, ["cardId"] = cardId, ["idx"] = 0, ["level"] = 1, ["exp"] = 0, ["initStar"] = 1,
			["strength"] = (int)pet["strength"], ["intelligence"] = (int)pet["intelligence"], ["artifice"] = (int)pet["artifice"] });
		return new JsonObject { ["type"] = DROP_CARD, ["insId"] = insId, ["id"] = cardId, ["count"] = 1, ["level"] = 1,
			["str"] = (int)pet["strength"], ["ini"] = (int)pet["intelligence"], ["aft"] = (int)pet["artifice"] };
	}

	/// <summary>The card in the team slot (1-based idx), or null for an empty slot.</summary>
	JsonNode TeamSlotCard(Account player, int idx)
	{
		return PlayerCards(player).FirstOrDefault(c => (int)c["idx"] == idx);
	}

	/// <summary>A team may not hold two cards of one kind; the card it replaces does not count.</summary>
	bool SameKindInTeam(Account player, JsonNode card, JsonNode replaced)
	{
		return PlayerCards(player).Any(c => (int)c["idx"] != 0 && c != replaced && (string)c["cardId"] == (string)card["cardId"]);
	}

	/// <summary>card/install/card/slot: a card not in the team goes into an empty slot that the player's level has opened.</summary>
	byte[] InstallCard(Account player, string id, int idx)
	{
		JsonNode card = PlayerCard(player, id);
		JsonArray open = (JsonArray)Table("game")["team_member_open_level"];
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (idx < 1 || idx > open.Count)
		{
			return Error(CardError.OBJECT_TEAM_INDEX_ERROR);
		}
		if ((int)open[idx - 1] > (int)player.player["player"]["level"])
		{
			return Error(CardError.OBJECT_TEAM_GRID_NOT_OPENED_ERROR);
		}
		if ((int)card["idx"] != 0)
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		if (TeamSlotCard(player, idx) != null)
		{
			return Error(CardError.OBJECT_TEAM_GRID_ALREADY_USED_ERROR);
		}
		if (SameKindInTeam(player, card, null))
		{
			return Error(CardError.TEAM_IDX_NOT_ALLOWED_INSTALL_SAME_TYPE_CARD_ERROR);
		}
		card["idx"] = idx;
		return Text(card.ToJsonString());
	}

	/// <summary>card/replace/now/pre: a card not in the team takes the slot of one that is, which leaves the team.</summary>
	byte[] ReplaceCard(Account player, string nowId, string preId)
	{
		JsonNode now = PlayerCard(player, nowId);
		JsonNode pre = PlayerCard(player, preId);
		if (now == null || pre == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)pre["idx"] == 0)
		{
			return Error(CardError.OBJECT_NOT_INSTALL_ERROR);
		}
		if ((int)now["idx"] != 0)
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		if (SameKindInTeam(player, now, pre))
		{
			return Error(CardError.TEAM_IDX_NOT_ALLOWED_INSTALL_SAME_TYPE_CARD_ERROR);
		}
		now["idx"] = (int)pre["idx"];
		pre["idx"] = 0;
		return Text(now.ToJsonString());
	}

	/// <summary>card/exchangeteam/a/b: two slots holding cards swap them, with their equipment and stones.</summary>
	byte[] ExchangeTeam(Account player, int a, int b)
	{
		int slots = TeamSlots();
		if (a < 1 || b < 1 || a > slots || b > slots || a == b)
		{
			return Error(CardError.OBJECT_TEAM_INDEX_ERROR);
		}
		JsonNode first = TeamSlotCard(player, a);
		JsonNode second = TeamSlotCard(player, b);
		if (first == null || second == null)
		{
			return Error(CardError.TEAM_IDX_NOT_INSTALL_CARD_ERROR);
		}
		first["idx"] = b;
		second["idx"] = a;
		foreach (string kind in new[] { "equipment", "stone" })
		{
			foreach (JsonNode item in PlayerPackage(player, kind))
			{
				int team = (int?)item["teamIndex"] ?? 0;
				if (team == a || team == b)
				{
					item["teamIndex"] = team == a ? b : a;
				}
			}
		}
		return Text(new JsonArray(first.DeepClone(), second.DeepClone()).ToJsonString());
	}

	/// <summary>The cumulative exp a card of this quality has at this level (pet_level table: a row a level, a column a quality).</summary>
	static int PetLevelExp(JsonNode petLevel, int quality, int level)
	{
		return (int)petLevel[level.ToString()][quality - 1];
	}

	/// <summary>The card takes the exp and levels up by the pet_level table to at most the player's level (and pet_max_level); at the player's level the exp beyond it is lost, as the game's preview shows.</summary>
	void LevelCard(JsonNode main, int exp, int playerLevel)
	{
		JsonNode petLevel = Table("pet_level");
		int mainQuality = (int)Table("pet")[(string)main["cardId"]]["quality"];
		int top = Math.Min((int)Table("game")["pet_max_level"], playerLevel);
		int level = (int)main["level"];
		while (level < top && petLevel[(level + 1).ToString()] != null && PetLevelExp(petLevel, mainQuality, level + 1) <= exp)
		{
			level++;
		}
		if (level == playerLevel)
		{
			exp = PetLevelExp(petLevel, mainQuality, level);
		}
		main["level"] = level;
		main["exp"] = exp;
	}

	/// <summary>
	/// card/swallow/main/a_b_c: the main card eats the others for their exp (base exp of their quality and
	/// three quarters of their own), at the table's gold a card; it levels up to at most the player's level.
	/// </summary>
	byte[] SwallowCards(Account player, string mainId, string joined)
	{
		JsonNode main = PlayerCard(player, mainId);
		if (main == null)
		{
			return Error(CardError.MAIN_CARD_NOT_EXISTS_ERROR);
		}
		string[] ids = joined.Split('_', StringSplitOptions.RemoveEmptyEntries);
		if (ids.Length == 0)
		{
			return Error(CardError.SWALLOWED_CARD_ENTITY_IDS_EMPTY_ERROR);
		}
		List<JsonNode> eaten = new List<JsonNode>();
		byte[] refused = PickUnused(PlayerCards(player), ids, "idx", main, eaten);
		if (refused != null)
		{
			return refused;
		}
		JsonNode data = player.player["player"];
		int playerLevel = (int)data["level"];
		if ((int)main["level"] >= playerLevel)
		{
			return Error(CardError.CARD_LEVELUP_MUST_BE_LESS_THAN_PLAYER_LEVEL_ERROR);
		}
		JsonNode game = Table("game");
		refused = PayFor(player, "gold", (int)game["pet_levelup_gold_cost"] * eaten.Count);
		if (refused != null)
		{
			return refused;
		}
		JsonNode pets = Table("pet");
		JsonNode petLevel = Table("pet_level");
		JsonArray starExp = (JsonArray)game["pet_star_base_exp"];
		int exp = (int)main["exp"];
		foreach (JsonNode card in eaten)
		{
			int quality = (int)pets[(string)card["cardId"]]["quality"];
			exp += (int)starExp[quality - 1] + (int)(PetLevelExp(petLevel, quality, (int)card["level"]) * 0.75f);
			DropCard(player, card);
		}
		LevelCard(main, exp, playerLevel);
		return Text(main.ToJsonString());
	}

	/// <summary>card/breakdown/a_b: cards not in the team are broken down into the trp of their level (trp table); the reply is the player's trp.</summary>
	byte[] BreakDownCards(Account player, string joined)
	{
		List<JsonNode> cards = new List<JsonNode>();
		byte[] refused = PickUnused(PlayerCards(player), joined.Split('_'), "idx", null, cards);
		if (refused != null)
		{
			return refused;
		}
		JsonArray trp = (JsonArray)Table("trp");
		JsonNode data = player.player["player"];
		foreach (JsonNode card in cards)
		{
			data["trp"] = (int)data["trp"] + (int)trp[(int)card["level"] - 1]["card"];
			DropCard(player, card);
		}
		return Text(data["trp"].ToString());
	}
}
