// Stands in for the game's server: its requests for the arena ranks.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	const int ARENA_ATTACKED_PLAYER_RELATIONSHIP_NOT_EXISTS_ERROR = 53;
	const int ARENA_SCORE_NOT_GENERATED_WARN = 55;
	const int RANK_AWARD_NOT_ALLOWED_PULLDOWN_ERROR = 56;

	/// <summary>A player's place on the arena ladder: the score it has collected and when it last did.</summary>
	class ArenaPlace
	{
		public Account player;
		public int score;
		public DateTime collected;
	}

	/// <summary>The arena ladder the server's players share, best first: a place's rank is its index + 1.</summary>
	List<ArenaPlace> ladder = new List<ArenaPlace>();

	byte[] RankJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] == "rank" && p.Length > 1 ? p[1] : null)
		{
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
		return Text(new JsonObject { ["ladder"] = rows, ["score"] = place.score, ["rank"] = rank, ["position"] = rank }.ToJsonString());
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
}
