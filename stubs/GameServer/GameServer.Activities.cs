// Stands in for the game's server: its requests for the events of the hot-update part.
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
	const int OP_DAILY_COST = 21;
	const int OP_GROUP_BUY = 22;

	// the players who joined the group buy: its count is the same for every player
	HashSet<string> groupBuyers = new HashSet<string>();
	// the day each player's gem spending is counted for
	Dictionary<string, DateTime> dailyCostDay = new Dictionary<string, DateTime>();

	byte[] ActivityJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length != 3 || p[0] != "op")
		{
			return null;
		}
		switch (p[1])
		{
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
		if (coin == "gem")
		{
			JsonNode spent = DailyCost(player);
			spent["count"] = (int)spent["count"] + price;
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
