// Stands in for the game's server: its requests for the arena ranks.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	const int ARENA_MAX_LIMIT_ERROR = 51;
	const int ARENA_ATTACKED_PLAYER_RELATIONSHIP_NOT_EXISTS_ERROR = 53;
	const int ARENA_SCORE_EXCHANGE_POTENTIAL_MEDICINE_NOT_ENOUGH_WARN = 54;
	const int ARENA_SCORE_NOT_GENERATED_WARN = 55;
	const int RANK_AWARD_NOT_ALLOWED_PULLDOWN_ERROR = 56;
	const int SP_NOT_ENOUGH_COST_ERROR = 67;
	const int ARENA_SCORE_EXCHANGE_CARD_ID_TYPE_ERROR = 185;
	const int RANK_PLAYER_LEVEL_NO_ENOUGH_EXCHANGE_SCORE_ERROR = 199;
	const int RANK_PLAYER_PURCHASE_LESS_THAN_COUNT_ERROR = 200;
	// the vip table's row (by its desc) of the arena challenges a day, as GameRank.GetTotalCount reads it
	const string VIP_ARENA_TIMES = "arena_times_extra";

	/// <summary>A player's place on the arena ladder: the score it has collected and when it last did.</summary>
	class ArenaPlace
	{
		public Account player;
		public int score;
		public DateTime collected;
	}

	/// <summary>The arena ladder the server's players share, best first: a place's rank is its index + 1.</summary>
	List<ArenaPlace> ladder = new List<ArenaPlace>();
	// the rival each player has challenged and not yet ended the fight with, by uid
	Dictionary<string, ArenaPlace> challenging = new Dictionary<string, ArenaPlace>();

	byte[] RankJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (route == "map/getpasser")
		{
			return Passers(player);
		}
		switch (p[0] == "rank" && p.Length > 1 ? p[1] : null)
		{
			case "challenge":
				return ChallengeRank(player, p[2]);
			case "endchallenge":
				return EndChallenge(player, int.Parse(p[2]));
			case "exchangescore":
				return ExchangeScore(player, int.Parse(p[2]), p[3]);
			case "getrank":
				return ShowRank(player);
			case "collectionarenascore":
				return CollectArenaScore(player);
			case "award":
				return RankAward(player, int.Parse(p[2]));
			case "detail":
				return RankDetail(p[2]);
		}
		return null;
	}

	ArenaPlace PlaceOf(Account player)
	{
		return ladder.FirstOrDefault(a => a.player == player);
	}

	/// <summary>The ladder's top ten and the five right above the player, who joins at its foot on a first visit.</summary>
	byte[] ShowRank(Account player)
	{
		ArenaPlace place = PlaceOf(player);
		if (place == null)
		{
			place = new ArenaPlace { player = player, collected = Now() };
			ladder.Add(place);
			// each rank award of the game table, not yet reached
			foreach (JsonNode award in (JsonArray)Table("game")["arena_rank_award"])
			{
				player.player["arenaAward"][((int)award["rank"]).ToString()] = false;
			}
			ReachRankAwards(place);
		}
		int rank = ladder.IndexOf(place) + 1;
		return Text(new JsonObject { ["ladder"] = LadderRows(place), ["score"] = place.score, ["rank"] = rank, ["position"] = rank }.ToJsonString());
	}

	/// <summary>The ladder's rows the arena screen shows the place: the top ten and the five right above it.</summary>
	JsonArray LadderRows(ArenaPlace place)
	{
		int rank = ladder.IndexOf(place) + 1;
		JsonArray rows = new JsonArray();
		for (int i = 0; i < ladder.Count; i++)
		{
			if (i < 10 || (i + 1 >= rank - 5 && i + 1 <= rank))
			{
				JsonNode data = ladder[i].player.player["player"];
				JsonArray cards = new JsonArray(TeamCards(ladder[i].player).Select(c => (JsonNode)(string)c["cardId"]).ToArray());
				rows.Add(new JsonObject { ["level"] = (int)data["level"], ["name"] = (string)data["name"], ["rank"] = i + 1, ["playerId"] = ladder[i].player.uid, ["avatarId"] = (string)data["avatarId"], ["cardIds"] = cards });
			}
		}
		return rows;
	}

	/// <summary>The player's team: its cards in a team slot, by slot.</summary>
	IEnumerable<JsonNode> TeamCards(Account player)
	{
		return PlayerPackage(player, "card").Where(c => (int)c["idx"] != 0).OrderBy(c => (int)c["idx"]);
	}

	/// <summary>Marks the rank awards the place's rank has reached as claimable; a claimed one is gone from arenaAward.</summary>
	void ReachRankAwards(ArenaPlace place)
	{
		int rank = ladder.IndexOf(place) + 1;
		foreach (KeyValuePair<string, JsonNode> award in ((JsonObject)place.player.player["arenaAward"]).ToList())
		{
			if (rank <= int.Parse(award.Key))
			{
				place.player.player["arenaAward"][award.Key] = true;
			}
		}
	}

	/// <summary>
	/// Adds the score the place earned since the last collection: each whole minute gives the rank's
	/// efficiency in the ladder_score table, from the nearest rank at or above it, less its score
	/// hundredths for each rank below that one (as GameUI_Ctrl_Rank shows it).
	/// </summary>
	byte[] CollectArenaScore(Account player)
	{
		ArenaPlace place = PlaceOf(player);
		if (place == null)
		{
			return Error(ARENA_SCORE_NOT_GENERATED_WARN);
		}
		int rank = ladder.IndexOf(place) + 1;
		JsonObject table = (JsonObject)Table("ladder_score");
		int key = table.Select(r => int.Parse(r.Key)).Where(r => r <= rank).DefaultIfEmpty(table.Min(r => int.Parse(r.Key))).Max();
		JsonNode row = table[key.ToString()];
		int perMinute = Math.Max(0, (int)((double)row["efficiency"] - (rank - key) * (double)row["score"] / 100));
		int minutes = (int)(Now() - place.collected).TotalMinutes;
		place.score += minutes * perMinute;
		place.collected = place.collected.AddMinutes(minutes);
		return Text(place.score.ToString());
	}

	/// <summary>A reached rank award of the game table, once: its point of potential elixir.</summary>
	byte[] RankAward(Account player, int rank)
	{
		JsonObject awards = (JsonObject)player.player["arenaAward"];
		JsonNode award = ((JsonArray)Table("game")["arena_rank_award"]).FirstOrDefault(a => (int)a["rank"] == rank);
		if (award == null || !awards.ContainsKey(rank.ToString()) || !(bool)awards[rank.ToString()])
		{
			return Error(RANK_AWARD_NOT_ALLOWED_PULLDOWN_ERROR);
		}
		awards.Remove(rank.ToString());
		return Text(new JsonArray(GiveItem(player, "it_ql002", (int)award["point"])).ToJsonString());
	}

	/// <summary>A ladder player's team as the team view reads it: the team's cards, and the equipment and skills they wear.</summary>
	byte[] RankDetail(string roleId)
	{
		ArenaPlace place = ladder.FirstOrDefault(a => a.player.uid == roleId);
		if (place == null)
		{
			return Error(ARENA_ATTACKED_PLAYER_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		Account other = place.player;
		List<JsonNode> cards = TeamCards(other).ToList();
		HashSet<string> cardIds = new HashSet<string>(cards.Select(c => (string)c["id"]));
		JsonObject package = new JsonObject
		{
			["card"] = new JsonArray(cards.Select(c => c.DeepClone()).ToArray()),
			["equipment"] = new JsonArray(PlayerPackage(other, "equipment").Where(e => (int)e["teamIndex"] != 0).Select(e => e.DeepClone()).ToArray()),
			["skill"] = new JsonArray(PlayerPackage(other, "skill").Where(s => cardIds.Contains((string)s["cardEntityId"])).Select(s => s.DeepClone()).ToArray()),
			["stone"] = new JsonArray(),
			["item"] = new JsonArray(),
			["jewel"] = new JsonArray()
		};
		return Text(package.ToJsonString());
	}

	/// <summary>
	/// A challenge of a player above on the ladder: it takes one of the day's challenges (arenaTime counts
	/// those made, up to the vip level's arena_times_extra) and the game table's arena_sp_cost; the reply
	/// is the rival's team as fighters.
	/// </summary>
	byte[] ChallengeRank(Account player, string roleId)
	{
		ArenaPlace place = PlaceOf(player);
		ArenaPlace rival = ladder.FirstOrDefault(a => a.player.uid == roleId);
		if (place == null || rival == null || ladder.IndexOf(rival) >= ladder.IndexOf(place))
		{
			return Error(ARENA_ATTACKED_PLAYER_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		JsonNode times = ((JsonArray)Table("vip")).FirstOrDefault(v => (string)v["desc"] == VIP_ARENA_TIMES);
		if (times == null || (int)data["arenaTime"] >= int.Parse((string)times["vipList"][(int)data["vipLevel"]]))
		{
			return Error(ARENA_MAX_LIMIT_ERROR);
		}
		int sp = (int)Table("game")["arena_sp_cost"];
		if ((int)data["sp"] < sp)
		{
			return Error(SP_NOT_ENOUGH_COST_ERROR);
		}
		data["sp"] = (int)data["sp"] - sp;
		data["arenaTime"] = (int)data["arenaTime"] + 1;
		challenging[player.uid] = rival;
		JsonArray defence = new JsonArray(TeamCards(rival.player).Select(c => ArenaFighter(rival.player, c)).ToArray());
		return Text(new JsonObject { ["defence"] = defence, ["arenaTimes"] = (int)data["arenaTime"], ["sp"] = (int)data["sp"], ["position"] = ladder.IndexOf(place) + 1 }.ToJsonString());
	}

	/// <summary>
	/// A team card as the fight reads it: its values at its level from the pet table (as Fighter.InitData
	/// counts them for another player's card, star 1 + level * 0.4), its own strength, intelligence and artifice, its
	/// slot, and the equipment and skills it wears.
	/// </summary>
	JsonNode ArenaFighter(Account owner, JsonNode card)
	{
		JsonNode pet = Table("pet")[(string)card["cardId"]];
		int level = (int)card["level"];
		int star = 1 + (int)Math.Floor(level * 0.4);
		int avg = (level + star * (int)Table("game")["formula_pAttack"]) / 2;
		int team = (int)card["idx"];
		return new JsonObject
		{
			["id"] = (string)card["id"],
			["cardid"] = (string)card["cardId"],
			["level"] = level,
			["advLevel"] = (int?)card["stage"] ?? 0,
			["initStar"] = (int)card["initStar"],
			["teamIdx"] = team,
			["hp"] = (int)pet["hp"] + (int)pet["hpGrowth"] * (level + star * 5) / 2,
			["attack"] = (int)((int)pet["attack"] + (double)pet["attackGrowth"] * avg),
			["pd"] = (int?)card["pRes"] ?? 0,
			["md"] = (int?)card["mRes"] ?? 0,
			["pr"] = (int)pet["pr"] + (int)pet["prGrowth"] * star,
			["mr"] = (int)pet["mr"] + (int)pet["prGrowth"] * star,
			["pa"] = (int)pet["pa"] + (int)pet["paGrowth"] * level,
			["critical"] = (int)pet["critical"],
			["tenacity"] = (int)pet["tenacity"],
			["block"] = (int)pet["block"],
			["hit"] = (int)pet["hit"],
			["wreck"] = (int)pet["wreck"],
			["dodge"] = (int)pet["dodge"],
			["strength"] = CardStat(card, "strength"),
			["intelligence"] = CardStat(card, "intelligence"),
			["artifice"] = CardStat(card, "artifice"),
			["equipSlot"] = new JsonArray(PlayerPackage(owner, "equipment").Where(e => (int)e["teamIndex"] == team).Select(e => (JsonNode)(string)e["equipmentId"]).ToArray()),
			["skSlot"] = new JsonArray(PlayerPackage(owner, "skill").Where(s => (string)s["cardEntityId"] == (string)card["id"]).Select(s => s.DeepClone()).ToArray())
		};
	}

	/// <summary>
	/// The end of the challenge: a win (1) swaps the player's place with the rival's when the rival is still
	/// above; the reply is the ladder, the place and the player's values after it.
	/// </summary>
	byte[] EndChallenge(Account player, int win)
	{
		ArenaPlace rival;
		if (!challenging.Remove(player.uid, out rival))
		{
			return Error(ARENA_ATTACKED_PLAYER_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		ArenaPlace place = PlaceOf(player);
		int mine = ladder.IndexOf(place);
		int theirs = ladder.IndexOf(rival);
		if (win > 0 && theirs >= 0 && theirs < mine)
		{
			ladder[mine] = rival;
			ladder[theirs] = place;
			ReachRankAwards(place);
		}
		JsonNode data = player.player["player"];
		return Text(new JsonObject
		{
			["defence"] = new JsonArray(),
			["award"] = new JsonArray(),
			["sp"] = (int)data["sp"],
			["exp"] = (int)data["exp"],
			["gold"] = (int)data["gold"],
			["level"] = (int)data["level"],
			["ladder"] = LadderRows(place),
			["score"] = place.score,
			["position"] = ladder.IndexOf(place) + 1,
			["arenaTimes"] = (int)data["arenaTime"]
		}.ToJsonString());
	}

	/// <summary>
	/// Arena score for count of a rank_exchange_score row's drop: its score each, from its level, up to its
	/// purchase count (catchRankExchangeScoreBeans keeps those made); gives the drops.
	/// </summary>
	byte[] ExchangeScore(Account player, int count, string dropId)
	{
		JsonNode row = ((JsonArray)Table("rank_exchange_score")).FirstOrDefault(r => (string)r["dropId"] == dropId);
		ArenaPlace place = PlaceOf(player);
		if (row == null || count <= 0)
		{
			return Error(ARENA_SCORE_EXCHANGE_CARD_ID_TYPE_ERROR);
		}
		if ((int)player.player["player"]["level"] < (int)row["level"])
		{
			return Error(RANK_PLAYER_LEVEL_NO_ENOUGH_EXCHANGE_SCORE_ERROR);
		}
		JsonArray beans = (JsonArray)player.player["catchRankExchangeScoreBeans"];
		JsonNode bean = beans.FirstOrDefault(b => (string)b["dropId"] == dropId);
		if ((bean == null ? 0 : (int)bean["purchase"]) + count > (int)row["purchase"])
		{
			return Error(RANK_PLAYER_PURCHASE_LESS_THAN_COUNT_ERROR);
		}
		if (place == null || place.score < (int)row["score"] * count)
		{
			return Error(ARENA_SCORE_EXCHANGE_POTENTIAL_MEDICINE_NOT_ENOUGH_WARN);
		}
		place.score -= (int)row["score"] * count;
		if (bean == null)
		{
			bean = new JsonObject { ["dropId"] = dropId, ["purchase"] = 0 };
			beans.Add(bean);
		}
		bean["purchase"] = (int)bean["purchase"] + count;
		JsonArray drops = new JsonArray();
		for (int i = 0; i < count; i++)
		{
			foreach (JsonNode drop in GiveDrop(player, dropId).ToList())
			{
				drops.Add(drop.DeepClone());
			}
		}
		return Text(drops.ToJsonString());
	}

	/// <summary>Other named players for the map to show passing by, up to the game table's scene_player_count, each with their team's lead pet.</summary>
	byte[] Passers(Account player)
	{
		JsonArray passers = new JsonArray();
		foreach (Account other in accountsByUid.Values.Where(a => a != player && !string.IsNullOrEmpty((string)a.player["player"]["name"]))
			.Take((int)Table("game")["scene_player_count"]))
		{
			JsonNode data = other.player["player"];
			passers.Add(new JsonObject
			{
				["gender"] = (int)data["gender"],
				["level"] = (int)data["level"],
				["roleType"] = (int)data["roleType"],
				["vipLevel"] = (int)data["vipLevel"],
				["name"] = (string)data["name"],
				["roleId"] = other.uid,
				["cardId"] = (string)TeamCards(other).FirstOrDefault()?["cardId"] ?? ""
			});
		}
		return Text(passers.ToJsonString());
	}
}
