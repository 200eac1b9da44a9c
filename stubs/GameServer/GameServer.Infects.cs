// Stands in for the game's server: its requests for the infected monsters.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int INFECT_MESSAGE_ID_FORBIDDEN = 137;
	const int INFECT_INVITE_MESSAGE_ID_ALREADY_CREATED_ERROR = 138;
	const int INFECT_ENEGY_NOT_ENOUGH_ERROR = 139;
	const int INFECT_ENEGY_TODAY_BUY_COUNT_BEYOND_LIMIT_ERROR = 140;
	const int INFECT_MONSTER_ALREADY_DEAD_ERROR = 141;
	const int INFECT_BONUS_NOT_EXISTS_ERROR = 143;
	const int INFECTION_PRESTIGE_SCORE_RESET_MAX_ERROR = 144;
	const int INFECTION_PRESTIGE_AWARD_PROGRESS_RATE_NOT_ENOUGH_ERROR = 145;
	const int INFECT_RANK_GET_SELF_DATA_ERRORR = 146;
	const int MERIT_INDEX_NOT_EXISTS_ERROR = 147;
	const int MERIT_INDEX_FINISH_ERROR = 148;
	const int MERIT_VALUE_NOT_ENOUGH_ERROR = 149;
	const int MERIT_GROUP_LEVEL_NOT_ALLOWED_ERROR = 150;
	// the vip table's row of the energy buys a day
	const int VIP_INFECT_ENERGY_BUYS_ROW = 7;
	// the vip table's row of the prestige award resets a day (ClientVipData.GetBuyRestInfectPrestigeCount)
	const int VIP_PRESTIGE_RESETS_ROW = 19;
	// the top rows of an infect ranking; the player's neighbours follow them (GameInfect reads the last three rows so)
	const int INFECT_RANK_TOP = 20;
	// GameInfect.EnergyMaxCount: a buy fills the energy up to it
	const int INFECT_ENERGY_MAX = 12;
	// GameInfect.levelGroup: a player's group is the first bound not below their level
	static readonly int[] infectLevelGroups = { 39, 59, 79, 100 };

	// the monster each player has pre-hit and not yet ended the fight of, by uid
	Dictionary<string, string> infectHitting = new Dictionary<string, string>();

	byte[] InfectJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p[0] != "infect" || p.Length < 2)
		{
			return null;
		}
		switch (p[1])
		{
			case "refresh":
				JsonNode found = InfectMonster(player, p[2]);
				return found == null ? Error(INFECT_MESSAGE_ID_FORBIDDEN) : Text(found.ToJsonString());
			case "prehit":
				return InfectPreHit(player, p[2], int.Parse(p[3]));
			case "hit":
				return InfectHit(player, p[2], int.Parse(p[3]));
			case "buy":
				return InfectBuyEnergy(player);
			case "awardprestigebonus":
				return InfectPrestigeBonus(player);
			case "notifyfriends":
				return InfectNotifyFriends(player, p[2]);
			case "billing":
				return InfectBilling(player, p[2]);
			case "resetprestigeaward":
				return InfectResetPrestige(player);
			case "getinfectrankbyprestigescore":
				return InfectRanking(player, int.Parse(p[2]), "prestige");
			case "getinfectrankbybeatscore":
				return InfectRanking(player, int.Parse(p[2]), "beatScore");
			case "exchangemerit":
				return InfectExchangeMerit(player, int.Parse(p[2]));
		}
		return null;
	}

	/// <summary>
	/// A monster met in a fight of the player's: one of the infect table's monsters of the player's level group
	/// (any when none is), at full hp, fleeing its quality's escapeSeconds from now. Gives the trigger the fight's reply carries.
	/// </summary>
	JsonObject InfectTrigger(Account player)
	{
		JsonArray monsters = (JsonArray)Table("infect_monster");
		int group = InfectLevelGroup(player);
		List<JsonNode> rows = monsters.Where(m => (int)m["level"] == group).ToList();
		if (rows.Count == 0)
		{
			rows = monsters.ToList();
		}
		JsonNode row = rows[dropRandom.Next(rows.Count)];
		string monsterId = (string)row["monsterId"];
		int quality = (int)row["quality"];
		int hp = (int)Table("monster")[monsterId]["hp"];
		int escape = (int)((JsonArray)Table("infect_attr")).First(a => (int)a["quality"] == quality)["escapeSeconds"];
		string messageId = NewId(player);
		((JsonArray)player.player["infectDataList"]).Add(new JsonObject
		{
			["messageId"] = messageId,
			["monsterId"] = monsterId,
			["quality"] = quality,
			["monsterTotalHp"] = hp,
			["monsterLeftHp"] = hp,
			["totalPrestige"] = (int)row["totalPrestige"],
			// the client reads this as the time the monster flees
			["createTimestamp"] = InfectJavaTime(Now().AddSeconds(escape)),
			["triggerPlayerName"] = (string)player.player["player"]["name"],
			["lastBeatPlayerList"] = new JsonArray(),
			["notifies"] = new JsonArray(int.Parse(player.uid)),
			["visiter"] = new JsonArray()
		});
		return new JsonObject { ["quality"] = quality, ["monsterId"] = monsterId, ["messageId"] = messageId };
	}

	/// <summary>The server's time as the client's PELTERIA_Helper.JavaTimeConvertDateTime reads it back (it adds 8 hours).</summary>
	static long InfectJavaTime(DateTime time)
	{
		return JavaTime(time.AddHours(-8));
	}

	int InfectLevelGroup(Account player)
	{
		int level = (int)player.player["player"]["level"];
		foreach (int bound in infectLevelGroups)
		{
			if (level <= bound)
			{
				return bound;
			}
		}
		return 100;
	}

	/// <summary>A monster the player met or was called to by its finder (its notifies hold the player).</summary>
	JsonNode InfectMonster(Account player, string messageId)
	{
		return accountsByUid.Values.SelectMany(a => (JsonArray)a.player["infectDataList"])
			.FirstOrDefault(m => (string)m["messageId"] == messageId && ((JsonArray)m["notifies"]).Any(n => (int)n == int.Parse(player.uid)));
	}

	/// <summary>Takes the energy of an attack (one a hit, two a double one) on a living monster not fled; gives its hp left.</summary>
	byte[] InfectPreHit(Account player, string messageId, int type)
	{
		JsonNode monster = InfectMonster(player, messageId);
		if (monster == null || InfectJavaTime(Now()) >= (long)monster["createTimestamp"])
		{
			return Error(INFECT_MESSAGE_ID_FORBIDDEN);
		}
		if ((int)monster["monsterLeftHp"] <= 0)
		{
			return Error(INFECT_MONSTER_ALREADY_DEAD_ERROR);
		}
		JsonNode bean = player.player["infectBean"];
		int cost = type * (int)Table("game")["infection_point_cost"];
		if ((int)bean["energy"] < cost)
		{
			return Error(INFECT_ENEGY_NOT_ENOUGH_ERROR);
		}
		bean["energy"] = (int)bean["energy"] - cost;
		infectHitting[player.uid] = messageId;
		return Text(monster["monsterLeftHp"].ToString());
	}

	/// <summary>
	/// The fight's end: the hp the enemy lost comes off the monster, the player gains its share of the monster's
	/// total prestige and as much merit (no table gives merit a rule; the client reads it from the player data), keeps
	/// their best beat score (as GameInfect.GameFightHit counts it), and is ranked among the players.
	/// </summary>
	byte[] InfectHit(Account player, string messageId, int hitHp)
	{
		string hitting;
		JsonNode monster = InfectMonster(player, messageId);
		if (monster == null || !infectHitting.TryGetValue(player.uid, out hitting) || hitting != messageId)
		{
			return Error(INFECT_MESSAGE_ID_FORBIDDEN);
		}
		infectHitting.Remove(player.uid);
		int left = (int)monster["monsterLeftHp"];
		if (left <= 0)
		{
			return Error(INFECT_MONSTER_ALREADY_DEAD_ERROR);
		}
		int total = (int)monster["monsterTotalHp"];
		int damage = Math.Clamp(hitHp, 0, left);
		monster["monsterLeftHp"] = left - damage;
		JsonArray visiter = (JsonArray)monster["visiter"];
		if (!visiter.Any(v => (int)v == int.Parse(player.uid)))
		{
			visiter.Add(int.Parse(player.uid));
		}
		if (left - damage == 0)
		{
			((JsonArray)monster["lastBeatPlayerList"]).Add((string)player.player["player"]["name"]);
		}
		int gain = damage * (int)monster["totalPrestige"] / total;
		JsonNode bean = player.player["infectBean"];
		bean["prestige"] = (int)bean["prestige"] + gain;
		bean["progressRate"] = (int)bean["progressRate"] + gain;
		player.player["merit"] = (int)player.player["merit"] + gain;
		bean["beatScore"] = Math.Max((int)bean["beatScore"], (int)((float)damage / total * (int)monster["totalPrestige"] + 1f));
		JsonObject reply = new JsonObject
		{
			["leftHp"] = left - damage,
			["gainPrestige"] = gain,
			["rankPrestige"] = InfectRank(player, "prestige"),
			["rankBeat"] = InfectRank(player, "beatScore")
		};
		player.player["prestigeRank"] = (int)reply["rankPrestige"];
		player.player["beatRank"] = (int)reply["rankBeat"];
		return Text(reply.ToJsonString());
	}

	/// <summary>One more than the players with a role of the same level group ahead of this one in the infect bean's field.</summary>
	int InfectRank(Account player, string field)
	{
		int group = InfectLevelGroup(player);
		int mine = (int)player.player["infectBean"][field];
		return 1 + accountsByUid.Values.Count(a => a != player && HasRole(a) && InfectLevelGroup(a) == group && (int)a.player["infectBean"][field] > mine);
	}

	/// <summary>Fills the energy for the gems of the day's next buy (infect_energy_cost), up to the vip level's buys a day.</summary>
	byte[] InfectBuyEnergy(Account player)
	{
		JsonNode data = player.player["player"];
		JsonNode bean = player.player["infectBean"];
		int bought = (int)bean["energyCount"];
		JsonArray prices = (JsonArray)Table("infect_energy_cost");
		int limit = VipLimit(player, VIP_INFECT_ENERGY_BUYS_ROW);
		if (bought >= limit || bought >= prices.Count)
		{
			return Error(INFECT_ENEGY_TODAY_BUY_COUNT_BEYOND_LIMIT_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)prices[bought]);
		if (refused != null)
		{
			return refused;
		}
		bean["energy"] = INFECT_ENERGY_MAX;
		bean["energyCount"] = bought + 1;
		return Text(new JsonObject { ["gems"] = (int)data["gem"], ["energy"] = INFECT_ENERGY_MAX, ["energyCount"] = bought + 1 }.ToJsonString());
	}

	/// <summary>The drop of the player's next prestige tier of their level group (prestige_exchange), once its prestige is reached.</summary>
	byte[] InfectPrestigeBonus(Account player)
	{
		JsonNode bean = player.player["infectBean"];
		int group = InfectLevelGroup(player);
		List<JsonNode> tiers = ((JsonArray)Table("prestige_exchange")).Where(t => (int)t["level"] == group).ToList();
		int idx = (int)bean["prestigeIdx"];
		if (idx >= tiers.Count || (int)bean["progressRate"] < (int)tiers[idx]["prestigeValue"])
		{
			return Error(INFECTION_PRESTIGE_AWARD_PROGRESS_RATE_NOT_ENOUGH_ERROR);
		}
		bean["prestigeIdx"] = idx + 1;
		return Text(GiveDrop(player, (string)tiers[idx]["dropId"]).ToJsonString());
	}

	/// <summary>The finder calls their friends to the monster, once: they join its notifies, which the reply gives.</summary>
	byte[] InfectNotifyFriends(Account player, string messageId)
	{
		JsonNode monster = InfectMonster(player, messageId);
		if (monster == null)
		{
			return Error(INFECT_MESSAGE_ID_FORBIDDEN);
		}
		JsonArray notifies = (JsonArray)monster["notifies"];
		if (notifies.Count > 1)
		{
			return Error(INFECT_INVITE_MESSAGE_ID_ALREADY_CREATED_ERROR);
		}
		foreach (JsonNode friend in (JsonArray)player.player["friendList"])
		{
			notifies.Add((int)friend["playerId"]);
		}
		return Text(notifies.ToJsonString());
	}

	/// <summary>
	/// The award of a beaten monster the player hit, once: its normalBeatPrestige, its lastBeatPrestige
	/// for the last hit, and to its finder the gold of its zhaohuanDropId; the prestige is ranked.
	/// </summary>
	byte[] InfectBilling(Account player, string messageId)
	{
		JsonNode monster = InfectMonster(player, messageId);
		if (monster == null)
		{
			return Error(INFECT_MESSAGE_ID_FORBIDDEN);
		}
		JsonArray awarded = (JsonArray)player.player["infectAlreadyAwardMessageIdSet"];
		if ((int)monster["monsterLeftHp"] > 0 || !((JsonArray)monster["visiter"]).Any(v => (int)v == int.Parse(player.uid))
			|| awarded.Any(a => (string)a == messageId))
		{
			return Error(INFECT_BONUS_NOT_EXISTS_ERROR);
		}
		awarded.Add(messageId);
		JsonNode row = ((JsonArray)Table("infect_monster")).First(m => (string)m["monsterId"] == (string)monster["monsterId"]);
		int normal = (int)row["normalBeatPrestige"];
		int last = ((JsonArray)monster["lastBeatPlayerList"]).Any(n => (string)n == (string)player.player["player"]["name"]) ? (int)row["lastBeatPrestige"] : 0;
		int gold = 0;
		if ((int)monster["notifies"][0] == int.Parse(player.uid))
		{
			gold = GiveDrop(player, (string)row["zhaohuanDropId"]).Where(d => (int)d["type"] == DROP_GOLD).Sum(d => (int)d["count"]);
		}
		JsonNode bean = player.player["infectBean"];
		bean["prestige"] = (int)bean["prestige"] + normal + last;
		bean["progressRate"] = (int)bean["progressRate"] + normal + last;
		player.player["prestigeRank"] = InfectRank(player, "prestige");
		return Text(new JsonObject { ["normalBeatPrestige"] = normal, ["foundMonsterGold"] = gold, ["lastBeatPrestige"] = last, ["rankPrestige"] = (int)player.player["prestigeRank"] }.ToJsonString());
	}

	/// <summary>Starts the prestige awards over (progress and tier to 0) for the gems of the day's next reset, up to the vip level's resets; gives the gem total.</summary>
	byte[] InfectResetPrestige(Account player)
	{
		JsonNode bean = player.player["infectBean"];
		int resets = (int)bean["resetPrestigeCount"];
		JsonArray prices = (JsonArray)Table("prestige_reset_price");
		if (resets >= VipLimit(player, VIP_PRESTIGE_RESETS_ROW) || resets >= prices.Count)
		{
			return Error(INFECTION_PRESTIGE_SCORE_RESET_MAX_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)prices[resets]);
		if (refused != null)
		{
			return refused;
		}
		bean["resetPrestigeCount"] = resets + 1;
		bean["progressRate"] = 0;
		bean["prestigeIdx"] = 0;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>
	/// A level group's ranking by the infect bean's field: its top players (those with a role), then the rows before,
	/// at and after the player's place (empty rows where there are none), and the player's rank (0 outside the group).
	/// </summary>
	byte[] InfectRanking(Account player, int group, string field)
	{
		if (!infectLevelGroups.Contains(group))
		{
			return Error(INFECT_RANK_GET_SELF_DATA_ERRORR);
		}
		List<Account> ranked = accountsByUid.Values.Where(a => HasRole(a) && InfectLevelGroup(a) == group)
			.OrderByDescending(a => (int)a.player["infectBean"][field]).ToList();
		int rank = ranked.IndexOf(player) + 1;
		JsonArray rows = new JsonArray(ranked.Take(INFECT_RANK_TOP).Select(InfectRankRow).ToArray());
		for (int place = rank - 1; place <= rank + 1; place++)
		{
			rows.Add(rank > 0 && place >= 1 && place <= ranked.Count ? InfectRankRow(ranked[place - 1]) : new JsonObject { ["playerId"] = 0, ["name"] = "", ["cardIds"] = new JsonArray() });
		}
		return Text(new JsonObject { ["rank"] = rank, ["infectRankList"] = rows }.ToJsonString());
	}

	JsonNode InfectRankRow(Account a)
	{
		JsonNode data = a.player["player"];
		return new JsonObject
		{
			["beatScore"] = (int)a.player["infectBean"]["beatScore"],
			["prestigeScore"] = (int)a.player["infectBean"]["prestige"],
			["playerId"] = int.Parse(a.uid),
			["roleType"] = (int)data["roleType"],
			["name"] = (string)data["name"],
			["cardIds"] = new JsonArray(TeamCards(a).Select(c => (JsonNode)(string)c["cardId"]).ToArray())
		};
	}

	/// <summary>A merit award (1-based row of merit_award, of the player's level group or below) for its merit, up to its maxPurchase; gives the merit left and the drop.</summary>
	byte[] InfectExchangeMerit(Account player, int index)
	{
		JsonArray awards = (JsonArray)Table("merit_award");
		if (index < 1 || index > awards.Count)
		{
			return Error(MERIT_INDEX_NOT_EXISTS_ERROR);
		}
		JsonNode award = awards[index - 1];
		JsonArray taken = (JsonArray)player.player["meritAwardList"];
		JsonNode entry = taken.FirstOrDefault(t => (int)t["idx"] == index);
		if (entry != null && (int)entry["count"] >= (int)award["maxPurchase"])
		{
			return Error(MERIT_INDEX_FINISH_ERROR);
		}
		if ((int)award["level"] > InfectLevelGroup(player))
		{
			return Error(MERIT_GROUP_LEVEL_NOT_ALLOWED_ERROR);
		}
		if ((int)player.player["merit"] < (int)award["merit"])
		{
			return Error(MERIT_VALUE_NOT_ENOUGH_ERROR);
		}
		player.player["merit"] = (int)player.player["merit"] - (int)award["merit"];
		if (entry == null)
		{
			entry = new JsonObject { ["idx"] = index, ["count"] = 0 };
			taken.Add(entry);
		}
		entry["count"] = (int)entry["count"] + 1;
		return Text(new JsonObject { ["merit"] = (int)player.player["merit"], ["drop"] = GiveDrop(player, (string)award["dropId"]) }.ToJsonString());
	}
}
