// Stands in for the game's server: its requests for medals and arts.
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
	}

	// how long a bought protection keeps others from wresting the player's chips (the client counts the same)
	const int PROTECT_SECONDS = 3600;
	// how many players the wrest screen offers for a chip
	const int MEDAL_ENEMIES = 3;

	// the end of each player's protection, by uid
	readonly Dictionary<string, DateTime> protectedUntil = new Dictionary<string, DateTime>();
	// the end of each running timed combine, by uid + "/" + medal id
	readonly Dictionary<string, DateTime> combineEnds = new Dictionary<string, DateTime>();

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

	/// <summary>medal/recommend/chip: other players holding the chip and not protected, nearest in level first, with their team's pets.</summary>
	byte[] MedalEnemies(Account player, string chipId)
	{
		int level = (int)player.player["player"]["level"];
		JsonArray enemies = new JsonArray();
		foreach (Account other in accountsByUid.Values.Where(a => a != player && ProtectedLeft(a) == 0)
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
}
