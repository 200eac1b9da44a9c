// Stands in for the game's server: its requests for catching pets (and letting them go) and exploring, and the
// announcements of the catches that the heartbeat's board asks for.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int EXPLORE_MAX_LIMIT_ERROR = 100;
	const int UPGRADE_EXPLORE_CRITICAL_NOT_EXISTS_ERROR = 101;
	const int EVERYDAY_EXPLORE_CRITICAL_COUNT_LIMIT_ERROR = 102;
	const int ENTER_CATCH_FIELD_NOT_ALLOWED_ERROR = 210;
	const int CATCH_FIELD_COUNT_NOT_ENOUGH_ERROR = 211;
	const int CATCH_FIELD_CONFIG_NOT_EXISTS_ERROR = 212;
	const int CATCH_FIELD_RELATIONSHIP_NOT_EXISTS_ERROR = 213;
	const int CATCH_INDEX_BUY_COUNT_NOT_ENOUGH_ERROR = 214;
	const int CATCH_FIELD_BUY_COUNT_NOT_ENOUGH = 216;
	const int CATCH_PET_INDEX_NOT_ENOUGH_ERROR = 217;
	// cdList types: the explore's bought critical steps, and the explores used
	const int CD_EXPLORE_CRITICAL = 11;
	const int CD_EXPLORE = 12;
	// one used explore comes back every ten minutes, as the explore screen counts it down
	const int EXPLORE_RECOVER_SECONDS = 600;
	// the balls by eCaptrueBallType (1-3): their items, as ServerPetCaptrue names them, and their chance in the catch_pet table
	static readonly string[] ballItems = { "it_buzhuo_jinglingqiu", "it_buzhuo_chaojiqiu", "it_buzhuo_dashiqiu" };
	static readonly string[] ballChances = { "geniusBall", "superBall", "grandBall" };
	// the gems of a bought play by the field's place in catch_field, times the plays bought so far plus one (the catch screen shows the same)
	static readonly int[] fieldPlayGems = { 20, 50, 100 };
	// the vip table's row of the plays a field may be bought a day
	const int VIP_CATCH_FIELD_BUY = 29;
	// the vip table's row of the explore's critical steps a player may buy
	const int VIP_EXPLORE_CRITICAL = 23;
	// the vip table's row of the vip pet slots: the slot number each vip level opens
	const int VIP_CATCH_GRID = 30;
	// eCaptrueGridType: bought slots and vip slots
	const int GRID_COST = 2;
	const int GRID_VIP = 3;

	// the wild pet (its catch_pet key, a monster id) each player met on entering a catch field and not yet ended, by uid
	Dictionary<string, string> catchMet = new Dictionary<string, string>();
	// the announce table's type of a catch: "#0$ caught #1$!", the player's name and the card's id
	const int ANNOUNCE_CATCH = 1;
	// the chat's system tab keeps 30 lines (GameHeart.ProcessBoard): as many of the newest announcements are kept
	const int ANNOUNCE_KEPT = 30;
	// the newest announcements, oldest first (type and content, as getannounce gives them), and how many were ever made
	List<JsonObject> announcements = new List<JsonObject>();
	int announced;
	// how many of the announcements made each player has been given
	Dictionary<Account, int> announcedTo = new Dictionary<Account, int>();

	byte[] CatchJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] + "/" + (p.Length > 1 ? p[1] : ""))
		{
			case "catch/enter":
				return EnterCatchField(player, p[2]);
			case "catch/end":
				return EndCatchField(player, p[2] == "1");
			case "catch/docatch":
				return ThrowBall(player, p[2], int.Parse(p[3]));
			case "catch/buycount":
				return BuyFieldPlay(player, p[2]);
			case "catch/buyindex":
				return BuyPetSlot(player, int.Parse(p[2]));
			case "catch/giveup":
				// the kept pet is let go; the reply is its id
				if (((JsonArray)player.player["catchLoginBean"]["pet"]).RemoveAll(x => (string)x["id"] == p[2]) == 0)
				{
					return Error(CATCH_FIELD_RELATIONSHIP_NOT_EXISTS_ERROR);
				}
				return Text("\"" + p[2] + "\"");
			case "explore/doexplore":
				return Explore(player);
			case "explore/upgradecritical":
				return BuyCriticalStep(player);
			case "explore/freshexplore":
				RecoverExplores(player);
				JsonNode cd = Cd(player, CD_EXPLORE);
				return Text(new JsonObject { ["type"] = CD_EXPLORE, ["count"] = (int)cd["count"], ["cd"] = (int)cd["cooldown"] }.ToJsonString());
		}
		return null;
	}

	/// <summary>
	/// Enters a field of the catch_field table (by its flag) once the player has its level, a free pet slot and a play left:
	/// meets a pet of that field (catch_pet's is&lt;Flag&gt;), whose monster the reply names.
	/// </summary>
	byte[] EnterCatchField(Account player, string flag)
	{
		JsonNode field = ((JsonArray)Table("catch_field")).FirstOrDefault(f => (string)f["flag"] == flag);
		if (field == null)
		{
			return Error(CATCH_FIELD_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonNode bean = player.player["catchLoginBean"];
		if ((int)player.player["player"]["level"] < (int)field["level"])
		{
			return Error(ENTER_CATCH_FIELD_NOT_ALLOWED_ERROR);
		}
		if (((JsonArray)bean["index"]).Sum(i => (int)i["open"]) <= ((JsonArray)bean["pet"]).Count)
		{
			return Error(CATCH_PET_INDEX_NOT_ENOUGH_ERROR);
		}
		JsonArray counts = (JsonArray)bean["count"];
		JsonNode count = counts.FirstOrDefault(c => (string)c["fieldId"] == flag);
		if (count == null)
		{
			count = new JsonObject { ["fieldId"] = flag, ["playCount"] = 0, ["buyCount"] = 0 };
			counts.Add(count);
		}
		if ((int)count["playCount"] >= (int)field["time"])
		{
			return Error(CATCH_FIELD_COUNT_NOT_ENOUGH_ERROR);
		}
		string zone = "is" + char.ToUpper(flag[0]) + flag.Substring(1);
		List<string> pets = ((JsonObject)Table("catch_pet")).Where(kv => ((int?)kv.Value[zone] ?? 0) > 0).Select(kv => kv.Key).ToList();
		if (pets.Count == 0)
		{
			return Error(CATCH_FIELD_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		count["playCount"] = (int)count["playCount"] + 1;
		catchMet[player.uid] = pets[dropRandom.Next(pets.Count)];
		return Text("\"" + catchMet[player.uid] + "\"");
	}

	/// <summary>Buys back one play of a field the player has entered, up to the vip's count, for its gems; the reply is the gems left.</summary>
	byte[] BuyFieldPlay(Account player, string flag)
	{
		JsonArray fields = (JsonArray)Table("catch_field");
		JsonNode count = ((JsonArray)player.player["catchLoginBean"]["count"]).FirstOrDefault(c => (string)c["fieldId"] == flag);
		int index = fields.ToList().FindIndex(f => (string)f["flag"] == flag);
		if (index < 0 || count == null)
		{
			return Error(CATCH_FIELD_CONFIG_NOT_EXISTS_ERROR);
		}
		if ((int)count["buyCount"] >= VipLimit(player, VIP_CATCH_FIELD_BUY))
		{
			return Error(CATCH_FIELD_BUY_COUNT_NOT_ENOUGH);
		}
		byte[] refused = PayFor(player, "gem", fieldPlayGems[index] * ((int)count["buyCount"] + 1));
		if (refused != null)
		{
			return refused;
		}
		count["buyCount"] = (int)count["buyCount"] + 1;
		count["playCount"] = (int)count["playCount"] - 1;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>
	/// Opens the next locked pet slot of the type (bought 2, or vip 3 once the vip level is the vip table's for its number),
	/// for 100 gems times its number among the type's slots, as the catch screen shows it; the reply is the gems left.
	/// </summary>
	byte[] BuyPetSlot(Account player, int type)
	{
		JsonNode slots = ((JsonArray)player.player["catchLoginBean"]["index"]).FirstOrDefault(i => (int)i["type"] == type);
		if ((type != GRID_COST && type != GRID_VIP) || slots == null || (int)slots["open"] >= (int)slots["total"])
		{
			return Error(CATCH_INDEX_BUY_COUNT_NOT_ENOUGH_ERROR);
		}
		int number = (int)slots["open"] + 1;
		if (type == GRID_VIP && ((JsonArray)Table("vip")[VIP_CATCH_GRID]["vipList"]).ToList().FindIndex(v => (string)v == number.ToString()) > (int)player.player["player"]["vipLevel"])
		{
			return Error(CATCH_INDEX_BUY_COUNT_NOT_ENOUGH_ERROR);
		}
		byte[] refused = PayFor(player, "gem", number * 100);
		if (refused != null)
		{
			return refused;
		}
		slots["open"] = number;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>The fight with the met pet is over: a win keeps it in the player's pets for its keepSecond (overTime in ms).</summary>
	byte[] EndCatchField(Account player, bool won)
	{
		string met;
		if (!catchMet.Remove(player.uid, out met))
		{
			return Error(CATCH_FIELD_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		if (!won)
		{
			return Text("0");
		}
		JsonNode row = Table("catch_pet")[met];
		JsonObject pet = new JsonObject
		{
			["id"] = NewId(player),
			["cardId"] = (string)row["cardId"],
			["tired"] = 0,
			// the client reads it back 8 hours on and counts it against its clock 8 hours on too
			["overTime"] = JavaTime(Now().AddSeconds((int)row["keepSecond"]))
		};
		((JsonArray)player.player["catchLoginBean"]["pet"]).Add(pet);
		return Text(pet.ToJsonString());
	}

	/// <summary>
	/// Throws one ball of the type at a kept pet: the ball's chance (catch_pet, in hundredths) makes it a card of the player's,
	/// else the pet tires by one, up to 10.
	/// </summary>
	byte[] ThrowBall(Account player, string petId, int type)
	{
		JsonArray pets = (JsonArray)player.player["catchLoginBean"]["pet"];
		JsonNode pet = pets.FirstOrDefault(x => (string)x["id"] == petId);
		if (pet == null || type < 1 || type > ballItems.Length)
		{
			return Error(CATCH_FIELD_RELATIONSHIP_NOT_EXISTS_ERROR);
		}
		byte[] refused = TakeItem(player, ballItems[type - 1], 1);
		if (refused != null)
		{
			return refused;
		}
		string cardId = (string)pet["cardId"];
		JsonNode row = ((JsonObject)Table("catch_pet")).First(kv => (string)kv.Value["cardId"] == cardId).Value;
		JsonObject drop;
		if (dropRandom.Next(100) < (int)row[ballChances[type - 1]])
		{
			pets.Remove(pet);
			drop = NewCard(player, cardId);
			Announce(ANNOUNCE_CATCH, (string)player.player["player"]["name"], cardId);
		}
		else
		{
			drop = new JsonObject { ["type"] = DROP_CARD, ["insId"] = "", ["id"] = cardId, ["count"] = 0, ["level"] = 1 };
			pet["tired"] = Math.Min((int)pet["tired"] + 1, 10);
		}
		return Text(new JsonObject { ["dropBean"] = drop, ["tired"] = (int)pet["tired"] }.ToJsonString());
	}

	/// <summary>Makes an announcement of the announce table's type, whose marks the content fills (#0$ the first).</summary>
	void Announce(int type, params string[] content)
	{
		announcements.Add(new JsonObject { ["type"] = type, ["content"] = new JsonArray(content.Select(c => (JsonNode)c).ToArray()) });
		if (announcements.Count > ANNOUNCE_KEPT)
		{
			announcements.RemoveAt(0);
		}
		announced++;
	}

	/// <summary>
	/// announce/getannounce: the announcements made since the player last asked (at the first ask, the kept ones), in both
	/// lists: GameHeart adds the bottom ones to the chat's system lines and shows the top ones (three at most) once.
	/// </summary>
	byte[] Announcements(Account player)
	{
		int given;
		announcedTo.TryGetValue(player, out given);
		announcedTo[player] = announced;
		int fresh = Math.Min(announced - given, announcements.Count);
		string news = new JsonArray(announcements.Skip(announcements.Count - fresh).Select(a => a.DeepClone()).ToArray()).ToJsonString();
		return Text("{\"top\":" + news + ",\"bottom\":" + news + "}");
	}

	/// <summary>Buys the explore's next critical step for its gems (explore_critical, by the steps bought), up to the table's end and the vip's count.</summary>
	byte[] BuyCriticalStep(Account player)
	{
		JsonArray prices = (JsonArray)Table("explore_critical");
		JsonNode cd = Cd(player, CD_EXPLORE_CRITICAL);
		int steps = (int)cd["count"];
		if (steps >= prices.Count)
		{
			return Error(UPGRADE_EXPLORE_CRITICAL_NOT_EXISTS_ERROR);
		}
		if (steps >= VipLimit(player, VIP_EXPLORE_CRITICAL))
		{
			return Error(EVERYDAY_EXPLORE_CRITICAL_COUNT_LIMIT_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)prices[steps]);
		if (refused != null)
		{
			return refused;
		}
		cd["count"] = steps + 1;
		JsonObject reply = new JsonObject
		{
			["cd"] = new JsonObject { ["type"] = CD_EXPLORE_CRITICAL, ["count"] = steps + 1, ["cd"] = (int)cd["cooldown"] },
			["gem"] = (int)player.player["player"]["gem"],
			["trigger"] = false
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>Gives back the used explores whose ten minutes have passed since the last came back; cooldown is the seconds to the next.</summary>
	void RecoverExplores(Account player)
	{
		JsonNode cd = Cd(player, CD_EXPLORE);
		long now = NowSeconds();
		long since = (long?)cd["since"] ?? now;
		long back = (now - since) / EXPLORE_RECOVER_SECONDS;
		int used = (int)Math.Max(0, (int)cd["count"] - back);
		cd["count"] = used;
		cd["since"] = since + back * EXPLORE_RECOVER_SECONDS;
		cd["cooldown"] = used == 0 ? 0 : (int)(since + (back + 1) * EXPLORE_RECOVER_SECONDS - now);
	}

	/// <summary>
	/// One explore of the city, while fewer than explore_max_count are used: gold and exp of the player's level
	/// (explore_gold_and_exp_revision), times explore_critical_income_rate on a critical (its chance grows with the bought steps).
	/// </summary>
	byte[] Explore(Account player)
	{
		JsonNode game = Table("game");
		RecoverExplores(player);
		JsonNode cd = Cd(player, CD_EXPLORE);
		if ((int)cd["count"] >= (int)game["explore_max_count"])
		{
			return Error(EXPLORE_MAX_LIMIT_ERROR);
		}
		if ((int)cd["count"] == 0)
		{
			cd["since"] = NowSeconds();
			cd["cooldown"] = EXPLORE_RECOVER_SECONDS;
		}
		cd["count"] = (int)cd["count"] + 1;
		int steps = (int)Cd(player, CD_EXPLORE_CRITICAL)["count"];
		bool critical = dropRandom.Next(100) < (int)game["explore_critical_probability"] + (int)game["explore_critical_probability_growth"] * steps;
		int rate = critical ? (int)game["explore_critical_income_rate"] : 1;
		JsonNode data = player.player["player"];
		JsonArray revision = (JsonArray)game["explore_gold_and_exp_revision"];
		int gold = (int)((double)revision[0] * (int)data["level"]) * rate;
		int exp = (int)((double)revision[1] * (int)data["level"]) * rate;
		data["gold"] = (int)data["gold"] + gold;
		AddExp(player, exp);
		JsonObject reply = new JsonObject
		{
			["alreadyCount"] = (int)cd["count"],
			["trigger"] = false,
			["drop"] = new JsonArray(new JsonObject { ["type"] = DROP_GOLD, ["id"] = "", ["insId"] = "", ["count"] = gold },
				new JsonObject { ["type"] = DROP_EXP, ["id"] = "", ["insId"] = "", ["count"] = exp }),
			["wasCritical"] = critical,
			["recommendFriend"] = new JsonObject { ["playerId"] = 0 },
			["infectTrigger"] = new JsonObject { ["quality"] = 0, ["monsterId"] = "", ["messageId"] = "" }
		};
		return Text(reply.ToJsonString());
	}
}
