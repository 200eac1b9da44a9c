// Stands in for the game's server: its requests for the shops and draws.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the game's error codes (GameErrorType) the shops answer with
	static class ShopError
	{
		public const int GEMS_NOT_ENOUGH_ERROR = 36;
		public const int GOLD_NOT_ENOUGH_ERROR = 37;
		public const int TREASURE_SHOP_CONFIG_NOT_EXISTS_ERROR = 92;
		public const int ITEM_NOT_ENOUGH_ERROR = 134;
		public const int VIP_ITEM_ALREADY_BUY_ERROR = 158;
		public const int MYSTERY_SHOP_REFRESH_NOT_ALLOWED_WARN = 193;
		public const int MYSTERY_SHOP_NOT_EXISTS_ERROR = 194;
		public const int MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR = 195;
		public const int CRYSTAL_NOT_ENOUGH_ERROR = 196;
		public const int FORTUNE_COUNT_NOT_ENOUGH = 190;
	}

	// the vip table's row of the fortune draws a day, and the most draws of a batch
	const int VIP_FORTUNE_ROW = 24;
	const int FORTUNE_BATCH = 10;
	const int DROP_CARD = 1;
	// the mystery shop's slots, its free refresh period (the client's MysteryShopCtrl starts at 7200), its gem refresh price and refresh item
	const int MYSTERY_SLOTS = 8;
	const int MYSTERY_PERIOD = 7200;
	const int MYSTERY_REFRESH_GEMS = 15;
	const string MYSTERY_REFRESH_ITEM = "it_shenmishuaxinshi";
	// the pet draws' names in the game table, by GachaType
	static readonly string[] drawNames = { null, "garcha_10", "garcha_100", "garcha_10000" };
	static readonly Random dice = new Random();

	byte[] ShopJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] + "/" + p[1])
		{
			case "treasure/buy":
				return MallBuy(player, p[2], int.Parse(p[3]));
			case "card/drop":
			case "card/firstdrop":
				return PetDraw(player, int.Parse(p[2]), p[1] == "firstdrop");
			case "mystery/enter":
				return Text(MysteryShop(player, false).ToJsonString());
			case "mystery/refresh":
				return MysteryRefresh(player, int.Parse(p[2]));
			case "mystery/buy":
				return MysteryBuy(player, p[2], p[3]);
			case "fortune/singledrop":
				return Fortune(player, false);
			case "fortune/batchdrop":
				return Fortune(player, true);
		}
		return null;
	}

	/// <summary>The mall: count of the row with this flag, paid at its promote price in gems (resType 0) or gold (resType 1).</summary>
	byte[] MallBuy(Account player, string flag, int count)
	{
		JsonNode row = ((JsonArray)Table("mall_price")).FirstOrDefault(r => (string)r["flag"] == flag);
		if (row == null || count <= 0)
		{
			return Error(ShopError.TREASURE_SHOP_CONFIG_NOT_EXISTS_ERROR);
		}
		string itemId = (string)row["itemId"];
		// a VIP bag (type 1) is bought once
		JsonArray vipBought = (JsonArray)player.player["alreadyBuyVipBoxList"];
		bool vip = (int)row["type"] == 1;
		if (vip && vipBought.Any(v => (string)v == itemId))
		{
			return Error(ShopError.VIP_ITEM_ALREADY_BUY_ERROR);
		}
		byte[] refused = PayFor(player, (int)row["resType"] == 1 ? "gold" : "gem", (int)row["promote"] * count);
		if (refused != null)
		{
			return refused;
		}
		if (vip)
		{
			vipBought.Add(itemId);
		}
		JsonNode data = player.player["player"];
		JsonObject reply = new JsonObject
		{
			["drop"] = new JsonArray(GiveItem(player, itemId, count)),
			["gem"] = (int)data["gem"],
			["gold"] = (int)data["gold"]
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>
	/// A pet draw of type 1-3: free while the draw's cooldown is over and fewer than its times were drawn
	/// (then the cooldown starts again), else paid at its price; a pet of the pet table, new in the player's cards.
	/// </summary>
	byte[] PetDraw(Account player, int type, bool first)
	{
		if (type < 1 || type >= drawNames.Length)
		{
			return null;
		}
		JsonNode game = Table("game");
		string name = drawNames[type];
		JsonNode cd = ((JsonArray)player.player["cdList"]).First(c => (int)c["type"] == type);
		long now = Now().Ticks / TimeSpan.TicksPerSecond;
		long since = (long?)cd["since"] ?? now;
		long left = Math.Max(0, (long)cd["cooldown"] - (now - since));
		bool free = left == 0 && (int)cd["count"] < (int)game[name + "_times"];
		if (free)
		{
			cd["count"] = (int)cd["count"] + 1;
			left = (int)game[name + "_cooldown"];
		}
		else
		{
			JsonNode price = game[name + "_price"];
			byte[] refused = (int)price["gem"] > 0 ? PayFor(player, "gem", (int)price["gem"]) : PayFor(player, "gold", (int)price["gold"]);
			if (refused != null)
			{
				return refused;
			}
		}
		cd["cooldown"] = left;
		cd["since"] = now;
		if (first)
		{
			string flag = type == 1 ? "wasSetting10Li" : type == 3 ? "wasSettingWanLi" : free ? "wasSettingFree100Li" : "wasSetting100Li";
			player.player[flag] = true;
		}
		JsonObject pets = (JsonObject)Table("pet");
		string cardId = pets.ElementAt(dice.Next(pets.Count)).Key;
		string insId = player.uid + "_" + Guid.NewGuid().ToString("N").Substring(0, 12);
		((JsonArray)player.player["packages"]["card"]).Add(new JsonObject { ["id"] = insId, ["cardId"] = cardId, ["level"] = 1, ["exp"] = 0, ["initStar"] = 1, ["idx"] = 0 });
		JsonNode data = player.player["player"];
		JsonObject reply = new JsonObject
		{
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["seconds"] = left,
			["count"] = (int)cd["count"],
			["drop"] = new JsonArray(new JsonObject { ["type"] = DROP_CARD, ["insId"] = insId, ["id"] = cardId, ["count"] = 1, ["level"] = 1 })
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>The player's mystery shop (mysteryMap by slot 1-8, leftSecond to its free refresh); filled anew when asked or when it has none.</summary>
	JsonObject MysteryShop(Account player, bool refill)
	{
		long now = Now().Ticks / TimeSpan.TicksPerSecond;
		JsonObject shop = (JsonObject)player.player["mysteryShop"];
		if (shop == null || refill)
		{
			JsonObject rows = (JsonObject)Table("mystery_shop");
			JsonObject map = new JsonObject();
			for (int slot = 1; slot <= MYSTERY_SLOTS; slot++)
			{
				// time: buys left in the slot
				map[slot.ToString()] = new JsonObject { ["flag"] = rows.ElementAt(dice.Next(rows.Count)).Key, ["time"] = 1 };
			}
			long refreshAt = shop == null || now >= (long)shop["refreshAt"] ? now + MYSTERY_PERIOD : (long)shop["refreshAt"];
			shop = new JsonObject { ["mysteryMap"] = map, ["refreshAt"] = refreshAt };
			player.player["mysteryShop"] = shop;
		}
		return new JsonObject { ["mysteryMap"] = shop["mysteryMap"].DeepClone(), ["leftSecond"] = Math.Max(0, (long)shop["refreshAt"] - now) };
	}

	/// <summary>Refresh: 0 free once the period is over, 1 for gems, 2 for a refresh item.</summary>
	byte[] MysteryRefresh(Account player, int type)
	{
		if (type == 0 && (long)MysteryShop(player, false)["leftSecond"] > 0)
		{
			return Error(ShopError.MYSTERY_SHOP_REFRESH_NOT_ALLOWED_WARN);
		}
		if (type == 1)
		{
			byte[] refused = PayFor(player, "gem", MYSTERY_REFRESH_GEMS);
			if (refused != null)
			{
				return refused;
			}
		}
		if (type == 2)
		{
			JsonArray items = (JsonArray)player.player["packages"]["item"];
			JsonNode item = items.FirstOrDefault(i => (string)i["itemId"] == MYSTERY_REFRESH_ITEM);
			if (item == null)
			{
				return Error(ShopError.ITEM_NOT_ENOUGH_ERROR);
			}
			item["count"] = (int)item["count"] - 1;
			if ((int)item["count"] == 0)
			{
				items.Remove(item);
			}
		}
		return Text(MysteryShop(player, true).ToJsonString());
	}

	/// <summary>Buys slot index (its flag given) at the row's price: payType 1 crystal, 2 gems, 3 gold.</summary>
	byte[] MysteryBuy(Account player, string index, string flag)
	{
		JsonNode shop = player.player["mysteryShop"];
		JsonNode slot = shop?["mysteryMap"][index];
		JsonNode row = Table("mystery_shop")[flag];
		if (slot == null || (string)slot["flag"] != flag || row == null)
		{
			return Error(ShopError.MYSTERY_SHOP_NOT_EXISTS_ERROR);
		}
		if ((int)slot["time"] == 0)
		{
			return Error(ShopError.MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR);
		}
		// the goods this server gives: items, gems and gold
		int type = (int)row["dropType"];
		if (type != DROP_ITEM && type != DROP_GEM && type != DROP_GOLD)
		{
			return Error(ShopError.MYSTERY_SHOP_NOT_EXISTS_ERROR);
		}
		int payType = (int)row["payType"];
		byte[] refused = PayFor(player, payType == 1 ? "crystal" : payType == 2 ? "gem" : "gold", (int)row["price"]);
		if (refused != null)
		{
			return refused;
		}
		slot["time"] = (int)slot["time"] - 1;
		string id = (string)row["dropId"];
		int count = (int)row["number"];
		if (type == DROP_ITEM)
		{
			return Text(GiveItem(player, id, count).ToJsonString());
		}
		JsonNode data = player.player["player"];
		string field = type == DROP_GEM ? "gem" : "gold";
		data[field] = (int)data[field] + count;
		return Text(new JsonObject { ["type"] = type, ["id"] = id, ["count"] = count }.ToJsonString());
	}

	/// <summary>
	/// The fortune draw: each draw costs the fortune_cost entry of the draws made (the first free) and gives
	/// the fortune_level gold of the player's level, up to the vip table's draws a day; a batch makes the draws left, at most ten.
	/// </summary>
	byte[] Fortune(Account player, bool batch)
	{
		JsonNode data = player.player["player"];
		JsonArray cost = (JsonArray)Table("fortune_cost");
		int limit = int.Parse((string)Table("vip")[VIP_FORTUNE_ROW]["vipList"][(int)data["vipLevel"]]);
		int made = (int)player.player["fortuneCount"];
		int draws = batch ? Math.Min(limit - made, FORTUNE_BATCH) : 1;
		if (draws <= 0 || made + draws > limit || made + draws > cost.Count)
		{
			return Error(ShopError.FORTUNE_COUNT_NOT_ENOUGH);
		}
		byte[] refused = PayFor(player, "gem", Enumerable.Range(made, draws).Sum(i => (int)cost[i]));
		if (refused != null)
		{
			return refused;
		}
		data["gold"] = (int)data["gold"] + draws * (int)Table("fortune_level")[(int)data["level"] - 1];
		player.player["fortuneCount"] = made + draws;
		return Text(new JsonObject { ["gem"] = (int)data["gem"], ["gold"] = (int)data["gold"], ["count"] = made + draws }.ToJsonString());
	}

	/// <summary>Takes the price from the player's gem, gold or crystal; the game's error reply when short.</summary>
	byte[] PayFor(Account player, string field, int price)
	{
		JsonNode data = player.player["player"];
		if ((int)data[field] < price)
		{
			return Error(field == "gold" ? ShopError.GOLD_NOT_ENOUGH_ERROR : field == "crystal" ? ShopError.CRYSTAL_NOT_ENOUGH_ERROR : ShopError.GEMS_NOT_ENOUGH_ERROR);
		}
		data[field] = (int)data[field] - price;
		return null;
	}

	/// <summary>Adds count of the item to the player's items (one entry an item id) and gives the drop the client reads.</summary>
	JsonObject GiveItem(Account player, string itemId, int count)
	{
		JsonArray items = (JsonArray)player.player["packages"]["item"];
		JsonNode item = items.FirstOrDefault(i => (string)i["itemId"] == itemId);
		if (item == null)
		{
			item = new JsonObject { ["id"] = player.uid + "_" + Guid.NewGuid().ToString("N").Substring(0, 12), ["itemId"] = itemId, ["count"] = 0 };
			items.Add(item);
		}
		item["count"] = (int)item["count"] + count;
		return new JsonObject { ["type"] = DROP_ITEM, ["insId"] = (string)item["id"], ["id"] = itemId, ["count"] = count };
	}
}
