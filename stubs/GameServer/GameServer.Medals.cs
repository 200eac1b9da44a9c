// Stands in for the game's server: its requests for medals (combining, protection, wresting).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the medal jobs answer with.
	static class MedalError
	{
		public const int PROTECTING_OPENING_WARN = 169;
		public const int COMBINE_MEDAL_CHIP_NOT_ENOUGH_ERROR = 170;
		public const int COMBINE_MEDAL_CHIP_ALREADY_DOING_ERROR = 171;
		public const int COMBINE_MEDAL_CHIP_NO_CD_ALREADY_USED_ERROR = 173;
		public const int MEDAL_CHIP_NOT_ENOUGH_ERROR = 175;
	}

	// how long a bought protection keeps others from wresting the player's chips (the client counts the same)
	const int PROTECT_SECONDS = 3600;
	// how many players the wrest screen offers for a chip
	const int MEDAL_ENEMIES = 3;

	// the end of each player's protection, by uid
	readonly Dictionary<string, DateTime> protectedUntil = new Dictionary<string, DateTime>();
	// the end of each running timed combine, by uid + "/" + medal id
	readonly Dictionary<string, DateTime> combineEnds = new Dictionary<string, DateTime>();
	// the rival and chip of each player's wrest being fought, by uid
	readonly Dictionary<string, (string rival, string chip)> wrests = new Dictionary<string, (string, string)>();

	byte[] MedalJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 2)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
			case "medal/freshmancombine":
				return p.Length > 2 ? CombineMedal(player, p[2], false) : null;
			case "medal/combine":
				return p.Length > 2 ? CombineMedal(player, p[2], true) : null;
			case "medal/refreshcombine":
				return p.Length > 2 ? FinishMedal(player, p[2]) : null;
			case "medal/protectedself":
				return Protect(player);
			case "medal/recommend":
				return p.Length > 2 ? MedalEnemies(player, p[2]) : null;
			case "medal/wrest":
				return p.Length > 3 ? Wrest(player, p[2], p[3]) : null;
			case "medal/endwrest":
				return p.Length > 2 ? EndWrest(player, p[2] == "1") : null;
		}
		return null;
	}

	JsonNode PlayerMedalChip(Account player, string chipId)
	{
		return ((JsonArray)player.player["medalChipList"]).FirstOrDefault(c => (string)c["flag"] == chipId);
	}

	/// <summary>
	/// medal/combine/medal and medal/freshmancombine/medal: a medal needs one of each of its chips (chip ids
	/// "medal_1".."medal_n"). The normal combine starts the medal's cooldown (medal_levelup_cooldown of the game
	/// table) and answers the gold; the freshman's one combine without a cooldown spends the chips, adds the
	/// energy of the medal's level as exp, raises the level and answers the gold and the freshman flag.
	/// </summary>
	byte[] CombineMedal(Account player, string medalId, bool timed)
	{
		JsonNode medal = Table("medal")[medalId];
		if (medal == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonArray medals = (JsonArray)player.player["medalQList"];
		JsonNode owned = medals.FirstOrDefault(m => (string)m["flag"] == medalId);
		if (owned != null && (bool)owned["wasCombine"])
		{
			return Error(MedalError.COMBINE_MEDAL_CHIP_ALREADY_DOING_ERROR);
		}
		if (!timed && (bool)player.player["wasSettingCombineMedal"])
		{
			return Error(MedalError.COMBINE_MEDAL_CHIP_NO_CD_ALREADY_USED_ERROR);
		}
		List<JsonNode> chips = Enumerable.Range(1, (int)medal["chip"]).Select(i => PlayerMedalChip(player, medalId + "_" + i)).ToList();
		if (chips.Any(c => c == null || (int)c["count"] < 1))
		{
			return Error(MedalError.COMBINE_MEDAL_CHIP_NOT_ENOUGH_ERROR);
		}
		if (owned == null)
		{
			owned = new JsonObject { ["level"] = 0, ["exp"] = 0, ["flag"] = medalId, ["leftSeconds"] = 0, ["wasCombine"] = false };
			medals.Add(owned);
		}
		int gold = (int)player.player["player"]["gold"];
		if (timed)
		{
			owned["wasCombine"] = true;
			owned["leftSeconds"] = (int)Table("game")["medal_levelup_cooldown"];
			combineEnds[player.uid + "/" + medalId] = Now().AddSeconds((int)owned["leftSeconds"]);
			return Text(gold.ToString());
		}
		LevelUpMedal(player, medal, owned);
		player.player["wasSettingCombineMedal"] = true;
		return Text(new JsonObject { ["leftGold"] = gold, ["wasFinishedFreshman"] = true }.ToJsonString());
	}

	/// <summary>Spends one of each of the medal's chips, adds the energy of its level as exp and raises the level.</summary>
	void LevelUpMedal(Account player, JsonNode medal, JsonNode owned)
	{
		string medalId = (string)owned["flag"];
		for (int i = 1; i <= (int)medal["chip"]; i++)
		{
			JsonNode chip = PlayerMedalChip(player, medalId + "_" + i);
			chip["count"] = (int)chip["count"] - 1;
		}
		int level = (int)owned["level"];
		owned["exp"] = (int)owned["exp"] + (int)Table("medal_attr")[medalId + "_" + level]["energy"];
		owned["level"] = level + 1;
	}

	/// <summary>
	/// medal/refreshcombine/medal: ends the medal's timed combine once its cooldown is up on the server clock,
	/// levelling it up as the freshman combine does; the reply is the medal's flag, level and exp.
	/// </summary>
	byte[] FinishMedal(Account player, string medalId)
	{
		JsonNode owned = ((JsonArray)player.player["medalQList"]).FirstOrDefault(m => (string)m["flag"] == medalId);
		DateTime end;
		if (owned == null || !(bool)owned["wasCombine"] || !combineEnds.TryGetValue(player.uid + "/" + medalId, out end))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		int left = (int)Math.Ceiling((end - Now()).TotalSeconds);
		if (left > 0)
		{
			owned["leftSeconds"] = left;
			return Error(MedalError.COMBINE_MEDAL_CHIP_ALREADY_DOING_ERROR);
		}
		combineEnds.Remove(player.uid + "/" + medalId);
		LevelUpMedal(player, Table("medal")[medalId], owned);
		owned["wasCombine"] = false;
		owned["leftSeconds"] = 0;
		return Text(new JsonObject { ["flag"] = medalId, ["level"] = (int)owned["level"], ["exp"] = (int)owned["exp"] }.ToJsonString());
	}

	/// <summary>The seconds left of the player's protection, kept in its playerdata too.</summary>
	int ProtectedLeft(Account player)
	{
		DateTime until;
		int left = protectedUntil.TryGetValue(player.uid, out until) ? Math.Max(0, (int)(until - Now()).TotalSeconds) : 0;
		player.player["protectedLeftTime"] = left;
		return left;
	}

	/// <summary>medal/protectedself: an hour's protection for the brandCost gold of the player level's row of medal_loot; the reply is the gold.</summary>
	byte[] Protect(Account player)
	{
		if (ProtectedLeft(player) > 0)
		{
			return Error(MedalError.PROTECTING_OPENING_WARN);
		}
		JsonNode data = player.player["player"];
		byte[] refused = PayFor(player, "gold", (int)Table("medal_loot")[(int)data["level"] - 1]["brandCost"]);
		if (refused != null)
		{
			return refused;
		}
		protectedUntil[player.uid] = Now().AddSeconds(PROTECT_SECONDS);
		ProtectedLeft(player);
		return Text(data["gold"].ToString());
	}

	/// <summary>medal/recommend/chip: other players with a role, holding the chip and not protected, nearest in level first, with their team's pets.</summary>
	byte[] MedalEnemies(Account player, string chipId)
	{
		int level = (int)player.player["player"]["level"];
		JsonArray enemies = new JsonArray();
		foreach (Account other in accountsByUid.Values.Where(a => a != player && HasRole(a) && ProtectedLeft(a) == 0)
			.Where(a => PlayerMedalChip(a, chipId) != null && (int)PlayerMedalChip(a, chipId)["count"] > 0)
			.OrderBy(a => Math.Abs((int)a.player["player"]["level"] - level)).Take(MEDAL_ENEMIES))
		{
			JsonNode data = other.player["player"];
			JsonArray cards = new JsonArray();
			foreach (JsonNode card in PlayerPackage(other, "card").Where(c => (int)c["idx"] != 0).OrderBy(c => (int)c["idx"]))
			{
				cards.Add((string)card["id"]);
			}
			enemies.Add(new JsonObject { ["roleId"] = other.uid, ["name"] = (string)data["name"], ["level"] = (int)data["level"], ["cardIds"] = cards });
		}
		return Text(enemies.ToJsonString());
	}

	/// <summary>An account whose player has set their role (regist/dosettingrole names it); the others' lists and rankings leave out one with none.</summary>
	static bool HasRole(Account a)
	{
		return !string.IsNullOrEmpty((string)a.player["player"]["name"]);
	}

	/// <summary>
	/// medal/wrest/role/chip: a fight for the chip with a player not protected who holds it; the reply is the
	/// rival's team as fighters (its pets' stats at their level from the pet table).
	/// </summary>
	byte[] Wrest(Account player, string roleId, string chipId)
	{
		Account rival;
		if (!accountsByUid.TryGetValue(roleId, out rival) || rival == player)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (ProtectedLeft(rival) > 0)
		{
			return Error(MedalError.PROTECTING_OPENING_WARN);
		}
		JsonNode chip = PlayerMedalChip(rival, chipId);
		if (chip == null || (int)chip["count"] < 1)
		{
			return Error(MedalError.MEDAL_CHIP_NOT_ENOUGH_ERROR);
		}
		wrests[player.uid] = (roleId, chipId);
		JsonArray defence = new JsonArray();
		int pAttack = (int)Table("game")["formula_pAttack"];
		foreach (JsonNode card in PlayerPackage(rival, "card").Where(c => (int)c["idx"] != 0))
		{
			JsonNode pet = Table("pet")[(string)card["cardId"]];
			int level = (int)card["level"];
			int star = 1 + (int)Math.Floor(level * 0.4);
			defence.Add(new JsonObject
			{
				["id"] = (string)card["id"], ["cardid"] = (string)card["cardId"], ["level"] = level, ["initStar"] = (int)card["initStar"],
				["teamIdx"] = (int)card["idx"], ["advLevel"] = (int?)card["advLevel"] ?? 0,
				["hp"] = (int)((int)pet["hp"] + (double)pet["hpGrowth"] * (level + star * 5) / 2),
				["attack"] = (int)((int)pet["attack"] + (double)pet["attackGrowth"] * ((level + star * pAttack) / 2)),
				["pa"] = (int)pet["pa"] + (int)pet["paGrowth"] * level, ["pr"] = (int)pet["pr"] + (int)pet["prGrowth"] * star,
				["mr"] = (int)pet["mr"] + (int)pet["prGrowth"] * star, ["hit"] = (int)pet["hit"], ["critical"] = (int)pet["critical"],
				["dodge"] = (int)pet["dodge"], ["block"] = (int)pet["block"], ["wreck"] = (int)pet["wreck"], ["tenacity"] = (int)pet["tenacity"],
				["strength"] = CardStat(card, "strength"), ["intelligence"] = CardStat(card, "intelligence"), ["artifice"] = CardStat(card, "artifice"),
				["skSlot"] = new JsonArray(), ["equipSlot"] = new JsonArray(), ["skills"] = new JsonArray()
			});
		}
		JsonNode data = player.player["player"];
		return Text(new JsonObject
		{
			["defence"] = defence, ["award"] = new JsonArray(), ["sp"] = (int)data["sp"], ["exp"] = (int)data["exp"],
			["gold"] = (int)data["gold"], ["level"] = (int)data["level"]
		}.ToJsonString());
	}

	/// <summary>
	/// medal/endwrest/1|0: the fight's end. A win takes the chip from the rival, while the rival still holds it
	/// and is not protected, and gives the gold, exp and drop of the player level's row of medal_loot; the reply
	/// is the player's totals, the drop and whether the chip was taken.
	/// </summary>
	byte[] EndWrest(Account player, bool won)
	{
		(string rival, string chip) wrest;
		if (!wrests.TryGetValue(player.uid, out wrest))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		wrests.Remove(player.uid);
		JsonNode data = player.player["player"];
		JsonArray award = new JsonArray();
		bool wrested = false;
		if (won)
		{
			JsonNode loot = Table("medal_loot")[(int)data["level"] - 1];
			data["gold"] = (int)data["gold"] + (int)loot["gold"];
			AddExp(player, (int)loot["exp"]);
			award = GiveDrop(player, (string)loot["dropId"]);
			Account other = accountsByUid[wrest.rival];
			JsonNode taken = PlayerMedalChip(other, wrest.chip);
			if (ProtectedLeft(other) == 0 && taken != null && (int)taken["count"] > 0)
			{
				taken["count"] = (int)taken["count"] - 1;
				JsonNode mine = PlayerMedalChip(player, wrest.chip);
				if (mine == null)
				{
					mine = new JsonObject { ["chipId"] = wrest.chip, ["count"] = 0, ["flag"] = wrest.chip };
					((JsonArray)player.player["medalChipList"]).Add(mine);
				}
				mine["count"] = (int)mine["count"] + 1;
				wrested = true;
			}
		}
		JsonObject pvp = new JsonObject
		{
			["defence"] = new JsonArray(), ["award"] = award, ["sp"] = (int)data["sp"], ["exp"] = (int)data["exp"],
			["gold"] = (int)data["gold"], ["level"] = (int)data["level"]
		};
		return Text(new JsonObject { ["pvpData"] = pvp, ["wasWrested"] = wrested }.ToJsonString());
	}
}
