// Stands in for the game's server: its requests for the operating events, the game's own and the hot-update part's.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the game's error codes (GameErrorType) the events answer with
	const int OP_BONUS_NOT_EXISTS = 224;
	const int OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR = 225;
	// OpTimeType of the events, as the player's opTimeCList names their times
	const int OP_CHARGE = 0;
	const int OP_COST = 1;
	const int OP_BUY = 2;
	const int OP_DAILY_CHARGE = 3;
	const int OP_BONUS = 4;
	const int OP_LUCKY = 5;
	const int OP_STORE = 6;
	const int OP_STONE_GOLD = 13;
	const int OP_PET_EVOLVE = 14;
	const int OP_PET_ADVANCE = 15;
	const int OP_EQUIPMENT = 16;
	const int OP_SKILL_FRESH = 17;
	const int OP_STONE_COMBINE = 20;
	const int OP_DAILY_COST = 21;
	const int OP_GROUP_BUY = 22;
	// how many players the gift store's rank and the lottery's show
	const int STORE_TOP = 20;
	const int LOTTERY_TOP = 10;

	// the players who joined the group buy: its count is the same for every player
	HashSet<string> groupBuyers = new HashSet<string>();
	// the day each player's gem spending is counted for
	Dictionary<string, DateTime> dailyCostDay = new Dictionary<string, DateTime>();
	// the day each player last took the welfare award
	Dictionary<string, DateTime> bonusDay = new Dictionary<string, DateTime>();
	// the day each player last charged in the daily charge
	Dictionary<string, DateTime> chargeDay = new Dictionary<string, DateTime>();

	byte[] ActivityJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 2 || p.Length > 3 || p[0] != "op")
		{
			return null;
		}
		if (p.Length == 2)
		{
			switch (p[1])
			{
				case "awardbonus":
					return BonusAward(player);
				case "awardcharge":
					return ChainAward(player, OP_CHARGE, "opChargeQBean", "opChargeConfigs", "prevCharge", "heapCharge");
				case "awardcost":
					return ChainAward(player, OP_COST, "opCostQBean", "opCostConfigs", "prevCost", "heapCost");
				case "awarddailycharge":
					return DailyChargeAward(player);
				case "getopstoretop20":
					return StoreTop();
				case "savepot":
					return SavePot(player);
			}
			return null;
		}
		switch (p[1])
		{
			case "freshpot":
				return FreshPot(player, p[2]);
			case "breakpot":
				return BreakPot(player, int.Parse(p[2]));
			case "awardpot":
				return PotExchange(player, p[2]);
			case "awardlucky":
				return LuckyAward(player, p[2]);
			case "awardstore":
				return StoreAward(player, p[2]);
			case "buy":
				return OpBuy(player, p[2]);
			case "awardpetadvance":
				return ReachedAward(player, OP_PET_ADVANCE, "opPetAdvanceConfigs", "opPetAdvanceQBean", p[2],
					PlayerPackage(player, "card").Select(c => (int?)c["advLevel"] ?? 0).DefaultIfEmpty().Max());
			case "awardpetevolve":
				return ReachedAward(player, OP_PET_EVOLVE, "opPetEvolveConfigs", "opPetEvolveQBean", p[2],
					PlayerPackage(player, "card").Select(c => (int?)Table("pet_evolution")[(string)c["cardId"]]?["evoNum"] ?? 0).DefaultIfEmpty().Max());
			case "awardequipmentstrength":
				return ReachedAward(player, OP_EQUIPMENT, "opEquipmentStrengthConfigs", "opEquipmentStrengthQBean", p[2],
					PlayerPackage(player, "equipment").Select(e => (int)e["strengthLevel"]).DefaultIfEmpty().Max());
			case "awardstonecombine":
				return ReachedAward(player, OP_STONE_COMBINE, "opStoneCombineConfigs", "opStoneCombineQBean", p[2],
					PlayerPackage(player, "stone").Select(st => (int)st["level"]).DefaultIfEmpty().Max());
			case "awardskillfresh":
				return ReachedAward(player, OP_SKILL_FRESH, "opSkillFreshConfigs", "opSkillQBean", p[2], (int)player.player["opSkillQBean"]["count"]);
			case "awardstonegold":
				return ReachedAward(player, OP_STONE_GOLD, "opStoneGoldConfigs", "opStoneGoldQBean", p[2], (int)player.player["opStoneGoldQBean"]["count"]);
			case "awarddailycost":
				return DailyCostAward(player, p[2]);
			case "buylimitedgroupbuy":
				return GroupBuy(player, int.Parse(p[2]));
			case "awardlimitedgroupbuy":
				return GroupBuyAward(player, p[2]);
		}
		return null;
	}

	/// <summary>The group buy's count of players, that the chat server gives every player.</summary>
	byte[] GroupBuyCount()
	{
		return Text(groupBuyers.Count.ToString());
	}

	/// <summary>A tier of today's gem spending, once it is reached and once a day.</summary>
	byte[] DailyCostAward(Account player, string id)
	{
		if (!EventOn(player, OP_DAILY_COST))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = DailyCost(player);
		JsonNode tier = Tier(player, "opDailyCostConfigs", id);
		JsonObject items = (JsonObject)bean["items"];
		if (tier == null || items.ContainsKey(id) || (int)bean["count"] < (int)tier["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		items[id] = "1";
		return Text(GiveOpDrop(player, (string)tier["dropId"], 1).ToJsonString());
	}

	/// <summary>
	/// Buys count of the group buy's bag: row 0's info is "old price_price_coin type_...", its dropId
	/// the bag. Gems paid count as the day's spending.
	/// </summary>
	byte[] GroupBuy(Account player, int count)
	{
		if (!EventOn(player, OP_GROUP_BUY) || count < 1)
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode head = player.player["opLimitedGroupbuyConfigs"][0];
		string[] info = ((string)head["info"]).Split('_');
		int price = int.Parse(info[1]) * count;
		string coin = int.Parse(info[2]) == DROP_GOLD ? "gold" : "gem";
		byte[] refused = PayFor(player, coin, price);
		if (refused != null)
		{
			return refused;
		}
		JsonNode bean = player.player["opLimitedGroupbuyQBean"];
		bean["count"] = (int)bean["count"] + count;
		groupBuyers.Add(player.uid);
		return Text(GiveOpDrop(player, (string)head["dropId"], count).ToJsonString());
	}

	/// <summary>A tier of the group buy, once, for a player who bought when enough players have joined.</summary>
	byte[] GroupBuyAward(Account player, string id)
	{
		if (!EventOn(player, OP_GROUP_BUY))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = player.player["opLimitedGroupbuyQBean"];
		JsonNode tier = Tier(player, "opLimitedGroupbuyConfigs", id);
		JsonObject items = (JsonObject)bean["items"];
		if (tier == null || items.ContainsKey(id) || (int)bean["count"] == 0 || groupBuyers.Count < (int)tier["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		items[id] = "1";
		return Text(GiveOpDrop(player, (string)tier["dropId"], 1).ToJsonString());
	}

	/// <summary>Gems paid (PayFor) count as the day's spending and the spending event's.</summary>
	void SpentGems(Account player, int gems)
	{
		JsonNode spent = DailyCost(player);
		spent["count"] = (int)spent["count"] + gems;
		JsonNode cost = player.player["opCostQBean"];
		cost["heapCost"] = (int)cost["heapCost"] + gems;
	}

	/// <summary>
	/// Gems bought with real money (as the client's AddChargeVal counts them): to the charge event's total, while
	/// the store is on to its points, and while the daily charge is on as the day's charge (once a day, a day more
	/// up to its days).
	/// </summary>
	void Charged(Account player, int gems)
	{
		Count(player.player["opChargeQBean"], "heapCharge", gems);
		if (EventOn(player, OP_STORE))
		{
			Count(player.player["opStoreQBean"], "score", gems);
		}
		JsonNode daily = player.player["dailyChargeBean"];
		DateTime day;
		if (chargeDay.TryGetValue(player.uid, out day) && day != Now().Date)
		{
			daily["isRecharge"] = 0;
		}
		if (EventOn(player, OP_DAILY_CHARGE) && (int)daily["isRecharge"] == 0)
		{
			daily["isRecharge"] = 1;
			chargeDay[player.uid] = Now().Date;
			if ((int)daily["heapDay"] < ((JsonArray)player.player["dailyChargeConfigs"]).Count)
			{
				Count(daily, "heapDay", 1);
			}
		}
	}

	/// <summary>
	/// The next tier of the charge or spending event (the tier after the one whose level is the bean's
	/// prev, or the first), once the bean's heap reaches its level; prev becomes its level.
	/// </summary>
	byte[] ChainAward(Account player, int type, string beanKey, string configs, string prev, string heap)
	{
		if (!EventOn(player, type))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = player.player[beanKey];
		List<JsonNode> tiers = ((JsonArray)player.player[configs]).ToList();
		int next = (int)bean[prev] == 0 ? 0 : tiers.FindIndex(t => (int)t["level"] == (int)bean[prev]) + 1;
		if (next == 0 && (int)bean[prev] != 0 || next >= tiers.Count || (int)bean[heap] < (int)tiers[next]["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		bean[prev] = (int)tiers[next]["level"];
		return Text(GiveOpDrop(player, (string)tiers[next]["dropId"], 1).ToJsonString());
	}

	/// <summary>The welfare award (opBonusConfigs row 0): its drop once a day, on as many days as its level.</summary>
	byte[] BonusAward(Account player)
	{
		if (!EventOn(player, OP_BONUS))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = player.player["opBonusBean"];
		JsonNode row = player.player["opBonusConfigs"][0];
		DateTime day;
		if (bonusDay.TryGetValue(player.uid, out day) && day != Now().Date)
		{
			bean["isRecharge"] = 0;
		}
		if ((int)bean["isRecharge"] == 1 || (int)bean["heapDay"] >= (int)row["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		bean["isRecharge"] = 1;
		bean["heapDay"] = (int)bean["heapDay"] + 1;
		bonusDay[player.uid] = Now().Date;
		return Text(GiveOpDrop(player, (string)row["dropId"], 1).ToJsonString());
	}

	/// <summary>The daily charge's next day (dailyChargeBean prevDay taken, heapDay charged): its drop.</summary>
	byte[] DailyChargeAward(Account player)
	{
		if (!EventOn(player, OP_DAILY_CHARGE))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = player.player["dailyChargeBean"];
		JsonArray days = (JsonArray)player.player["dailyChargeConfigs"];
		int taken = (int)bean["prevDay"];
		if (taken >= (int)bean["heapDay"] || taken >= days.Count)
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		bean["prevDay"] = taken + 1;
		return Text(GiveOpDrop(player, (string)days[taken]["dropId"], 1).ToJsonString());
	}

	/// <summary>A lucky box (opLuckyConfigs from row 1, by its dropId) once the player's lucky score reaches its level, once.</summary>
	byte[] LuckyAward(Account player, string dropId)
	{
		if (!EventOn(player, OP_LUCKY))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode box = ((JsonArray)player.player["opLuckyConfigs"]).Skip(1).FirstOrDefault(c => (string)c["dropId"] == dropId);
		JsonArray taken = (JsonArray)player.player["opLuckyAwardBeans"];
		if (box == null || taken.Any(t => (string)t["flag"] == dropId && (int)t["status"] != 0)
			|| (int)player.player["opLuckyBean"]["heapScore"] < (int)box["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		taken.Add(new JsonObject { ["flag"] = dropId, ["status"] = 1 });
		return Text(GiveOpDrop(player, dropId, 1).ToJsonString());
	}

	/// <summary>A gift of the store (opStoreConfigs from row 1; info its count): its level in points, as often as its count.</summary>
	byte[] StoreAward(Account player, string id)
	{
		if (!EventOn(player, OP_STORE))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode bean = player.player["opStoreQBean"];
		JsonNode gift = Tier(player, "opStoreConfigs", id);
		JsonObject items = (JsonObject)bean["items"];
		int taken = items.ContainsKey(id) ? (int)items[id] : 0;
		if (gift == null || taken >= int.Parse((string)gift["info"]) || (int)bean["score"] < (int)gift["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		bean["score"] = (int)bean["score"] - (int)gift["level"];
		items[id] = taken + 1;
		return Text(GiveOpDrop(player, (string)gift["dropId"], 1).ToJsonString());
	}

	/// <summary>The players with the most store points, most first.</summary>
	byte[] StoreTop()
	{
		JsonArray top = new JsonArray();
		foreach (Account a in accountsByUid.Values.Where(a => (int)a.player["opStoreQBean"]["score"] > 0)
			.OrderByDescending(a => (int)a.player["opStoreQBean"]["score"]).Take(STORE_TOP))
		{
			top.Add(new JsonObject { ["name"] = (string)a.player["player"]["name"], ["score"] = (int)a.player["opStoreQBean"]["score"] });
		}
		return Text(top.ToJsonString());
	}

	/// <summary>The chat server's lottery rank: the players with the most lucky wheel turns (their playerdata's lottery), most first.</summary>
	byte[] LotteryRank()
	{
		JsonArray top = new JsonArray();
		foreach (Account a in accountsByUid.Values.Where(a => ((int?)a.player["lottery"] ?? 0) > 0)
			.OrderByDescending(a => (int)a.player["lottery"]).Take(LOTTERY_TOP))
		{
			top.Add(new JsonObject { ["index"] = top.Count + 1, ["serverId"] = "1", ["playerId"] = a.uid, ["name"] = (string)a.player["player"]["name"], ["lottery"] = (int)a.player["lottery"] });
		}
		return Text(top.ToJsonString());
	}

	/// <summary>
	/// A limited-time bag (op_limit_time_buy, by its drop): its promote in gems, up to buyTime times (opBuyQList),
	/// while its time is on; the drop and the count bought.
	/// </summary>
	byte[] OpBuy(Account player, string dropId)
	{
		JsonNode bag = ((JsonArray)Table("op_limit_time_buy")).FirstOrDefault(b => (string)b["dropId"] == dropId);
		if (!EventOn(player, OP_BUY) || bag == null || Now() < DateTime.Parse((string)bag["startTime"]) || Now() > DateTime.Parse((string)bag["endTime"]))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonArray bought = (JsonArray)player.player["opBuyQList"];
		JsonNode entry = bought.FirstOrDefault(b => (string)b["dropId"] == dropId);
		if (entry != null && (int)entry["buyCount"] >= (int)bag["buyTime"])
		{
			return Error(ShopError.MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)bag["promote"]);
		if (refused != null)
		{
			return refused;
		}
		if (entry == null)
		{
			entry = new JsonObject { ["dropId"] = dropId, ["buyCount"] = 0 };
			bought.Add(entry);
		}
		entry["buyCount"] = (int)entry["buyCount"] + 1;
		return Text(new JsonObject { ["drop"] = GiveDrop(player, dropId), ["buyCount"] = (int)entry["buyCount"] }.ToJsonString());
	}

	/// <summary>A row of an event whose rows are all tiers: its drop once, when what the player reached is its level.</summary>
	byte[] ReachedAward(Account player, int type, string configs, string beanKey, string id, int reached)
	{
		if (!EventOn(player, type))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		JsonNode row = ((JsonArray)player.player[configs]).FirstOrDefault(c => (string)c["id"] == id);
		JsonObject items = (JsonObject)player.player[beanKey]["items"];
		if (row == null || items.ContainsKey(id) || reached < (int)row["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		items[id] = "1";
		return Text(GiveOpDrop(player, (string)row["dropId"], 1).ToJsonString());
	}

	/// <summary>The pots' event is on in the time of opPotConfigs row 0.</summary>
	bool PotOn(Account player)
	{
		JsonNode head = player.player["opPotConfigs"][0];
		return Now() >= DateTime.Parse((string)head["startTime"]) && Now() <= DateTime.Parse((string)head["endTime"]);
	}

	/// <summary>A number of opPotConfigs row 0's info: "title_hammers a smash_points a smash_gems a refresh_gems to take away".</summary>
	int PotInfo(Account player, int field)
	{
		return int.Parse(((string)player.player["opPotConfigs"][0]["info"]).Split('_')[field]);
	}

	/// <summary>
	/// op/freshpot/type: new prizes in the pots (opPotQBean ids: n is prize n of opDropConfigs "pot", -n
	/// taken), none smashed; type 1 pays the refresh's gems. The reply is the pots' bean.
	/// </summary>
	byte[] FreshPot(Account player, string type)
	{
		int gems = PotInfo(player, 3);
		if (!PotOn(player))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		if (type == "1")
		{
			byte[] refused = PayFor(player, "gem", gems);
			if (refused != null)
			{
				return refused;
			}
		}
		JsonNode bean = player.player["opPotQBean"];
		int prizes = ((JsonArray)player.player["opDropConfigs"]["pot"]).Count;
		int pots = ((string)bean["ids"]).Split(',').Length;
		bean["ids"] = string.Join(",", Enumerable.Range(0, pots).Select(_ => dropRandom.Next(prizes) + 1));
		bean["idx"] = "";
		return Text(bean.ToJsonString());
	}

	/// <summary>
	/// op/breakpot/idx: smashes the pot at idx with a free smash while there is one, else with the hammers of
	/// the pots' info; its prize, and the smash's points. The reply is the drop and the pots' bean.
	/// </summary>
	byte[] BreakPot(Account player, int idx)
	{
		int hammers = PotInfo(player, 1);
		JsonNode bean = player.player["opPotQBean"];
		string[] ids = ((string)bean["ids"]).Split(',');
		if (!PotOn(player) || idx < 0 || idx >= ids.Length || int.Parse(ids[idx]) <= 0)
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		int free = int.Parse((string)bean["remainFree"]);
		if (free > 0)
		{
			bean["remainFree"] = (free - 1).ToString();
		}
		else
		{
			byte[] refused = TakeItem(player, (string)Table("game")["littleHammer"], hammers);
			if (refused != null)
			{
				return refused;
			}
		}
		int prize = int.Parse(ids[idx]);
		ids[idx] = (-prize).ToString();
		bean["ids"] = string.Join(",", ids);
		bean["idx"] = (string)bean["idx"] == "" ? idx.ToString() : (string)bean["idx"] + "," + idx;
		bean["score"] = (int)bean["score"] + PotInfo(player, 2);
		JsonNode row = player.player["opDropConfigs"]["pot"][prize - 1];
		JsonArray drops = new JsonArray();
		JsonObject drop = Give(player, (int)row["dropType"], (string)row["dropId"], (int)row["count"]);
		if (drop != null)
		{
			drops.Add(drop);
		}
		return Text(new JsonObject { ["drop"] = drops, ["opPotQBean"] = bean.DeepClone() }.ToJsonString());
	}

	/// <summary>op/savepot: pays the gems the pots' info asks to take the prizes away; the reply is the pots' bean.</summary>
	byte[] SavePot(Account player)
	{
		int gems = PotInfo(player, 4);
		if (!PotOn(player))
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		byte[] refused = PayFor(player, "gem", gems);
		if (refused != null)
		{
			return refused;
		}
		return Text(player.player["opPotQBean"].ToJsonString());
	}

	/// <summary>op/awardpot/drop: trades the pots' points for an exchange row (opPotConfigs from row 1, by its drop; info its count).</summary>
	byte[] PotExchange(Account player, string dropId)
	{
		JsonNode row = ((JsonArray)player.player["opPotConfigs"]).Skip(1).FirstOrDefault(c => (string)c["dropId"] == dropId);
		JsonNode bean = player.player["opPotQBean"];
		JsonObject items = (JsonObject)bean["items"];
		if (!PotOn(player) || row == null)
		{
			return Error(OP_LIMIT_TIME_ITEM_NOT_ALLOWED_BUY_ERROR);
		}
		string id = row["id"].ToString();
		int taken = items.ContainsKey(id) ? (int)items[id] : 0;
		if (taken >= int.Parse((string)row["info"]) || (int)bean["score"] < (int)row["level"])
		{
			return Error(OP_BONUS_NOT_EXISTS);
		}
		items[id] = taken + 1;
		bean["score"] = (int)bean["score"] - (int)row["level"];
		return Text(GiveOpDrop(player, dropId, 1).ToJsonString());
	}

	bool EventOn(Account player, int type)
	{
		JsonNode time = ((JsonArray)player.player["opTimeCList"]).FirstOrDefault(t => (int)t["type"] == type);
		return time != null && Now() >= DateTime.Parse((string)time["start"]) && Now() <= DateTime.Parse((string)time["end"]);
	}

	/// <summary>The player's gem spending of today: a new day starts it again with no tier taken.</summary>
	JsonNode DailyCost(Account player)
	{
		JsonNode bean = player.player["opDailyCostQBean"];
		DateTime day;
		if (dailyCostDay.TryGetValue(player.uid, out day) && day != Now().Date)
		{
			bean["count"] = 0;
			bean["items"] = new JsonObject();
		}
		dailyCostDay[player.uid] = Now().Date;
		return bean;
	}

	/// <summary>A tier of the event's configs; row 0 is the event's own row, not a tier.</summary>
	JsonNode Tier(Account player, string configs, string id)
	{
		return ((JsonArray)player.player[configs]).Skip(1).FirstOrDefault(c => (string)c["id"] == id);
	}

	/// <summary>Adds the op drop (opDropConfigs), times over, to the player and gives the drops the client reads.</summary>
	JsonArray GiveOpDrop(Account player, string dropId, int times)
	{
		JsonArray drops = new JsonArray();
		foreach (JsonNode row in (JsonArray)player.player["opDropConfigs"][dropId])
		{
			JsonObject drop = Give(player, (int)row["dropType"], (string)row["dropId"], (int)row["count"] * times);
			if (drop != null)
			{
				drops.Add(drop);
			}
		}
		return drops;
	}
}
