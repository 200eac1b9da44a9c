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
	const int INFECT_ENEGY_NOT_ENOUGH_ERROR = 139;
	const int INFECT_ENEGY_TODAY_BUY_COUNT_BEYOND_LIMIT_ERROR = 140;
	const int INFECT_MONSTER_ALREADY_DEAD_ERROR = 141;
	const int INFECTION_PRESTIGE_AWARD_PROGRESS_RATE_NOT_ENOUGH_ERROR = 145;
	// the vip table's row of the energy buys a day
	const int VIP_INFECT_ENERGY_BUYS_ROW = 7;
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

	JsonNode InfectMonster(Account player, string messageId)
	{
		return ((JsonArray)player.player["infectDataList"]).FirstOrDefault(m => (string)m["messageId"] == messageId);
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
	/// total prestige and keeps their best beat score (as GameInfect.GameFightHit counts it), and is ranked among the players.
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

	/// <summary>One more than the players of the same level group ahead of this one in the infect bean's field.</summary>
	int InfectRank(Account player, string field)
	{
		int group = InfectLevelGroup(player);
		int mine = (int)player.player["infectBean"][field];
		return 1 + accountsByUid.Values.Count(a => a != player && InfectLevelGroup(a) == group && (int)a.player["infectBean"][field] > mine);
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
}
