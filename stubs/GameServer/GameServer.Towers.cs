// Stands in for the game's server: its requests for the tower, the elite stages and the magnificent match.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int TOWER_CHALLENGE_NUMBERS_NOT_ENOUGH = 163;
	const int TOWER_MAX_FLOOR_NOT_ALLOWED = 164;
	const int TOWER_RANK_GET_GROUP_DATA_ERRORR = 165;
	const int ELITE_BATTLE_ID_EMPTY_ERROR = 176;
	const int ELITE_BATTLE_CONFIG_NOT_EXISTS_ERROR = 177;
	const int ELITE_BATTLE_PLAYCOUNT_NOT_ENOUGH_ERROR = 178;
	const int ELITE_BATTLE_NOT_ALLOWED_ERROR = 179;
	const int ELITE_BATTLE_BUY_COUNT_NOT_ENOUGH_ERROR = 223;
	// the vip table's row of elite buys a day, by vip level
	const int VIP_ELITE_BUY_COUNT = 33;

	// the values a property offer (additionalProperties) is made of, as ClientCopter prices them
	static readonly int[] towerOffers = { 2, 10, 20 };
	// the energy each offer costs (ClientCopter.GetCostEnergyToExchangeProperty)
	static readonly Dictionary<int, int> towerOfferCosts = new Dictionary<int, int> { [2] = 3, [10] = 15, [20] = 30 };
	// TowerRankType: a player's rank group is the first bound not below their level
	static readonly int[] towerRankGroups = { 30, 50, 70, 100 };
	// the tower bean's fields an EnhanceType (0 strength, 1 wisdom, 2 skill) adds to
	static readonly string[] towerProperties = { "strength", "intelligence", "artifice" };

	// the elite stage (its key in the elite table) each player has entered and not yet ended, by uid
	Dictionary<string, string> enteredElite = new Dictionary<string, string>();
	// the magnificent match (its key in the match table) each player has entered and not yet ended, by uid
	Dictionary<string, string> enteredMatch = new Dictionary<string, string>();

	byte[] TowerJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] + "/" + (p.Length > 1 ? p[1] : ""))
		{
			case "elite/enter":
				return EnterElite(player, p[2]);
			case "elite/end":
				return EndElite(player, int.Parse(p[2]));
			case "elite/buy":
				return BuyElite(player);
			case "tower/start":
				return StartTower(player);
			case "tower/win":
				return TowerWin(player, int.Parse(p[2]), int.Parse(p[3]));
			case "tower/failure":
				return TowerFailure(player);
			case "tower/addproperty":
				return TowerAddProperty(player, int.Parse(p[2]), p[3] == "true");
			case "tower/gettowerrankbymaxpoint":
				return TowerRank(player, int.Parse(p[2]));
			case "magnificent/enter":
				return EnterMatch(player, p[2]);
			case "magnificent/end":
				return EndMatch(player, int.Parse(p[2]));
			case "magnificent/buy":
				return BuyMatch(player);
		}
		return null;
	}

	/// <summary>
	/// An elite stage opens once its opencon field has a star; entering needs a play left (elitePlayCount
	/// counts down) and its stamina. The reply is its waves, each the monster ids joined by commas.
	/// </summary>
	byte[] EnterElite(Account player, string eliteId)
	{
		KeyValuePair<string, JsonNode> elite = ((JsonObject)Table("elite_battle")).FirstOrDefault(e => (string)e.Value["eliteBattleId"] == eliteId);
		if (elite.Value == null)
		{
			return Error(ELITE_BATTLE_CONFIG_NOT_EXISTS_ERROR);
		}
		string opencon = (string)elite.Value["opencon"];
		JsonNode record = ((JsonArray)player.player["normalRecord"][opencon.Split('_')[0]])?.FirstOrDefault(r => (string)r["fieldId"] == opencon);
		if (record == null || (int)record["star"] <= 0)
		{
			return Error(ELITE_BATTLE_NOT_ALLOWED_ERROR);
		}
		if ((int)player.player["elitePlayCount"] <= 0)
		{
			return Error(ELITE_BATTLE_PLAYCOUNT_NOT_ENOUGH_ERROR);
		}
		return Enter(player, elite.Value, (int)elite.Value["stamina"], enteredElite, elite.Key);
	}

	/// <summary>Entering needs the stamina given; the fight entered is kept for its end, and the reply is its waves.</summary>
	byte[] Enter(Account player, JsonNode row, int stamina, Dictionary<string, string> entered, string key)
	{
		if ((int)player.player["player"]["stamina"] < stamina)
		{
			return Error(STAMINA_NOT_ENOUGH_COST_ERROR);
		}
		entered[player.uid] = key;
		JsonArray waves = new JsonArray(((JsonArray)row["waves"]).Select(w => (JsonNode)string.Join(",", w.AsArray().Select(m => (string)m))).ToArray());
		return Text(waves.ToJsonString());
	}

	/// <summary>A win (state 1) takes the stamina and a play, gives the exp and the drop; a loss changes nothing.</summary>
	byte[] EndElite(Account player, int state)
	{
		string key;
		if (!enteredElite.Remove(player.uid, out key))
		{
			return Error(ELITE_BATTLE_ID_EMPTY_ERROR);
		}
		JsonNode data = player.player["player"];
		if (state == 0)
		{
			return Text(new JsonObject { ["stamina"] = (int)data["stamina"] }.ToJsonString());
		}
		JsonNode elite = Table("elite_battle")[key];
		data["stamina"] = (int)data["stamina"] - (int)elite["stamina"];
		player.player["elitePlayCount"] = (int)player.player["elitePlayCount"] - 1;
		AddExp(player, (int)elite["exp"]);
		int gold = (int)data["gold"];
		JsonArray drops = GiveDrop(player, (string)elite["dropid"]);
		return Text(new JsonObject { ["gold"] = gold, ["level"] = (int)data["level"], ["exp"] = (int)data["exp"], ["drop"] = drops }.ToJsonString());
	}

	/// <summary>One more elite play for the gems of specFieldCosts (the last price past its end), as many times a day as the vip level allows.</summary>
	byte[] BuyElite(Account player)
	{
		JsonNode data = player.player["player"];
		int bought = (int)player.player["eliteBuyCount"];
		if (bought >= VipLimit(player, VIP_ELITE_BUY_COUNT))
		{
			return Error(ELITE_BATTLE_BUY_COUNT_NOT_ENOUGH_ERROR);
		}
		JsonArray costs = (JsonArray)Table("game")["specFieldCosts"];
		byte[] refused = PayFor(player, "gem", (int)costs[Math.Min(bought, costs.Count - 1)]);
		if (refused != null)
		{
			return refused;
		}
		player.player["eliteBuyCount"] = bought + 1;
		player.player["elitePlayCount"] = (int)player.player["elitePlayCount"] + 1;
		return Text(data["gem"].ToString());
	}

	/// <summary>A new climb from the first floor, with no points, properties or energy yet; it takes one of the day's challenges.</summary>
	byte[] StartTower(Account player)
	{
		JsonNode tower = player.player["towerLoginMessageBean"];
		if ((int)tower["challengeNum"] <= 0)
		{
			return Error(TOWER_CHALLENGE_NUMBERS_NOT_ENOUGH);
		}
		tower["challengeNum"] = (int)tower["challengeNum"] - 1;
		tower["floorStatus"] = 0;
		tower["floor"] = 1;
		tower["point"] = 0;
		tower["energy"] = 0;
		tower["strength"] = 0;
		tower["intelligence"] = 0;
		tower["artifice"] = 0;
		tower["randomDrop"] = new JsonArray();
		return Text(tower.ToJsonString());
	}

	/// <summary>
	/// A floor won at a difficulty (1 to 3) with stars: its points (tower_markup by difficulty, a star each),
	/// a star of energy each, the next floor. A new top floor with a row in tower_award gives that row's
	/// drop for the difficulty; every third floor offers three properties to buy with the energy.
	/// </summary>
	byte[] TowerWin(Account player, int difficulty, int star)
	{
		JsonNode tower = player.player["towerLoginMessageBean"];
		if ((int)tower["floorStatus"] < 0)
		{
			return Error(TOWER_MAX_FLOOR_NOT_ALLOWED);
		}
		int cleared = (int)tower["floor"];
		tower["point"] = (int)tower["point"] + (int)Table("tower_markup")[difficulty] * star;
		tower["maxPoint"] = Math.Max((int)tower["maxPoint"], (int)tower["point"]);
		tower["energy"] = (int)tower["energy"] + star;
		tower["floor"] = cleared + 1;
		JsonArray record = new JsonArray();
		if (cleared + 1 > (int)tower["maxFloor"])
		{
			tower["maxFloor"] = cleared + 1;
			JsonNode award = Table("tower_award")[cleared.ToString()];
			if (award != null)
			{
				record = GiveDrop(player, (string)award[difficulty - 1]);
			}
		}
		tower["recordDrop"] = record;
		tower["additionalProperties"] = (cleared + 1) % 3 == 0
			? new JsonArray(Enumerable.Range(0, 3).Select(i => (JsonNode)towerOffers[dropRandom.Next(towerOffers.Length)]).ToArray())
			: new JsonArray(0, 0, 0);
		return Text(tower.ToJsonString());
	}

	/// <summary>A lost floor ends the climb: the next one starts from the start panel.</summary>
	byte[] TowerFailure(Account player)
	{
		JsonNode tower = player.player["towerLoginMessageBean"];
		tower["floorStatus"] = -1;
		return Text(tower.ToJsonString());
	}

	/// <summary>A magnificent match needs a play left and its stamina; the reply is its waves, each the monster ids joined by commas.</summary>
	byte[] EnterMatch(Account player, string matchId)
	{
		JsonNode match = Table("magnificent_match")[matchId];
		if (match == null)
		{
			return Error(ELITE_BATTLE_CONFIG_NOT_EXISTS_ERROR);
		}
		if ((int)player.player["magnificentMatchBean"]["playCount"] <= 0)
		{
			return Error(ELITE_BATTLE_PLAYCOUNT_NOT_ENOUGH_ERROR);
		}
		return Enter(player, match, (int)match["stamina"], enteredMatch, matchId);
	}

	/// <summary>The match's stamina is taken whatever the result; a win (state 1) also takes a play and gives the exp and the drop.</summary>
	byte[] EndMatch(Account player, int state)
	{
		string key;
		if (!enteredMatch.Remove(player.uid, out key))
		{
			return Error(ELITE_BATTLE_ID_EMPTY_ERROR);
		}
		JsonNode data = player.player["player"];
		JsonNode match = Table("magnificent_match")[key];
		data["stamina"] = (int)data["stamina"] - (int)match["stamina"];
		JsonArray drops = new JsonArray();
		if (state > 0)
		{
			JsonNode bean = player.player["magnificentMatchBean"];
			bean["playCount"] = (int)bean["playCount"] - 1;
			AddExp(player, (int)match["exp"]);
			drops = GiveDrop(player, (string)match["dropid"]);
		}
		return Text(new JsonObject { ["gold"] = (int)data["gold"], ["level"] = (int)data["level"], ["exp"] = (int)data["exp"], ["drop"] = drops }.ToJsonString());
	}

	/// <summary>One more match play for the gems of the match price table (the last price past its end), as many times a day as the vip level allows.</summary>
	byte[] BuyMatch(Account player)
	{
		JsonNode bean = player.player["magnificentMatchBean"];
		int bought = (int)bean["buyCount"];
		if (bought >= VipLimit(player, VIP_ELITE_BUY_COUNT))
		{
			return Error(ELITE_BATTLE_BUY_COUNT_NOT_ENOUGH_ERROR);
		}
		JsonArray costs = (JsonArray)Table("magnificent_match_price");
		byte[] refused = PayFor(player, "gem", (int)costs[Math.Min(bought, costs.Count - 1)]);
		if (refused != null)
		{
			return refused;
		}
		bean["buyCount"] = bought + 1;
		bean["playCount"] = (int)bean["playCount"] + 1;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>
	/// A property for the climb: with energy, the offer of that property (additionalProperties) for its
	/// energy cost, the offers then gone; without, the head start (forwardProperty) added to it, once.
	/// </summary>
	byte[] TowerAddProperty(Account player, int type, bool costEnergy)
	{
		JsonNode tower = player.player["towerLoginMessageBean"];
		int value = costEnergy ? (int)tower["additionalProperties"][type] : (int?)tower["forwardProperty"] ?? 0;
		int cost = costEnergy ? towerOfferCosts.GetValueOrDefault(value) : 0;
		if (value <= 0 || (int)tower["energy"] < cost)
		{
			return Error(INFECT_ENEGY_NOT_ENOUGH_ERROR);
		}
		tower["energy"] = (int)tower["energy"] - cost;
		tower[towerProperties[type]] = (int)tower[towerProperties[type]] + value;
		if (costEnergy)
		{
			tower["additionalProperties"] = new JsonArray(0, 0, 0);
		}
		else
		{
			tower["forwardProperty"] = 0;
		}
		return Text(new JsonObject { ["artifice"] = (int)tower["artifice"], ["strength"] = (int)tower["strength"], ["intelligence"] = (int)tower["intelligence"], ["energy"] = (int)tower["energy"] }.ToJsonString());
	}

	/// <summary>
	/// The tower ranking of a level group (30, 50, 70, 100): the group's players with a role by top floor, then
	/// best points, as the rank screen orders them, and the player's place (0 outside the group).
	/// </summary>
	byte[] TowerRank(Account player, int group)
	{
		if (!towerRankGroups.Contains(group))
		{
			return Error(TOWER_RANK_GET_GROUP_DATA_ERRORR);
		}
		List<Account> ranked = accountsByUid.Values.Where(a => HasRole(a) && TowerRankGroup(a) == group)
			.OrderByDescending(a => (int)a.player["towerLoginMessageBean"]["maxFloor"] * 1000 + (int)a.player["towerLoginMessageBean"]["maxPoint"]).ToList();
		JsonArray rows = new JsonArray(ranked.Select(a => (JsonNode)new JsonObject
		{
			["playerId"] = a.uid,
			["name"] = (string)a.player["player"]["name"],
			["level"] = (int)a.player["player"]["level"],
			["maxFloorPoint"] = (int)a.player["towerLoginMessageBean"]["maxPoint"],
			["maxFloor"] = (int)a.player["towerLoginMessageBean"]["maxFloor"],
			["day"] = 0
		}).ToArray());
		return Text(new JsonObject { ["rank"] = ranked.IndexOf(player) + 1, ["towerRankList"] = rows }.ToJsonString());
	}

	int TowerRankGroup(Account player)
	{
		int level = (int)player.player["player"]["level"];
		return towerRankGroups.FirstOrDefault(g => level <= g, 100);
	}
}
