// Stands in for the game's server: its requests for the shops and draws, and the paid store purchase.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the game's error codes (GameErrorType) the shops answer with
	static class ShopError
	{
		public const int TREASURE_SHOP_CONFIG_NOT_EXISTS_ERROR = 92;
		public const int VIP_ITEM_ALREADY_BUY_ERROR = 158;
		public const int VIP_ITEM_LEVEL_NOT_ALLOWED_BUY_ERROR = 159;
		public const int MYSTERY_SHOP_REFRESH_NOT_ALLOWED_WARN = 193;
		public const int MYSTERY_SHOP_NOT_EXISTS_ERROR = 194;
		public const int MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR = 195;
		public const int FORTUNE_COUNT_NOT_ENOUGH = 190;
	}

	// the vip table's row of the fortune draws a day, and the most draws of a batch
	const int VIP_FORTUNE_ROW = 24;
	const int FORTUNE_BATCH = 10;
	// the mystery shop's slots, its free refresh period (the client's MysteryShopCtrl starts at 7200), its gem refresh price and refresh item
	const int MYSTERY_SLOTS = 8;
	const int MYSTERY_PERIOD = 7200;
	const int MYSTERY_REFRESH_GEMS = 15;
	const string MYSTERY_REFRESH_ITEM = "it_shenmishuaxinshi";
	// the pet draws' names in the game table, by GachaType
	static readonly string[] drawNames = { null, "garcha_10", "garcha_100", "garcha_10000" };
	// the ten pets' draw: its gems as the game asks them (GameGacha.GetGachaPrice; the game table has no row for it)
	const int TEN_DRAW_GEMS = 1988;

	/// <summary>
	/// cardpayserver/engoogle/finishengoogle (the player known by the session): a paid store purchase (the client's
	/// PurchaseCheck, DES-encrypted as PELTERIA_Helper.DESEncryptToJava does), each once: the gems of its en_platform_pay
	/// row, charged to the vip level (the vip table's first row: the charge each level needs), the first pay marked, and
	/// counted to the charge events (Charged).
	/// The reply is the gems, vip level and vip charge.
	/// </summary>
	byte[] FinishGooglePay(string session, string sign)
	{
		Account player;
		if (session == null || !accountsBySession.TryGetValue(session, out player) || sign == null)
		{
			return Error(SESSION_INVALID);
		}
		JsonNode check = JsonNode.Parse(ChatText(sign));
		JsonNode row = Table("en_platform_pay")[(string)check["productId"]];
		JsonArray paid = (JsonArray)(player.player["paidPurchases"] ?? (player.player["paidPurchases"] = new JsonArray()));
		string purchase = (string)check["orginalJson"];
		// status: the purchase's GooglePurchaseState, 0 paid
		if (row == null || (int)check["status"] != 0 || paid.Any(p => (string)p == purchase))
		{
			return Error(ShopError.TREASURE_SHOP_CONFIG_NOT_EXISTS_ERROR);
		}
		paid.Add(purchase);
		JsonNode data = player.player["player"];
		int gems = (int)row["gems"];
		data["gem"] = (int)data["gem"] + gems;
		data["vipCharge"] = (int)data["vipCharge"] + gems;
		Charged(player, gems);
		JsonArray levels = (JsonArray)Table("vip")[0]["vipList"];
		data["vipLevel"] = levels.Count(v => int.Parse((string)v) <= (int)data["vipCharge"]) - 1;
		if ((int)player.player["awardFirstPay"] == 0)
		{
			// FirstPayState.NOGETAWARD: paid, its award not taken
			player.player["awardFirstPay"] = 1;
		}
		JsonObject reply = new JsonObject { ["status"] = 1, ["gems"] = (int)data["gem"], ["vipLevel"] = (int)data["vipLevel"], ["vipCharge"] = (int)data["vipCharge"] };
		return Text(reply.ToJsonString());
	}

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
			case "card/tendrop":
				return TenPetDraw(player);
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
		// it_vip<level>box: from that vip level on
		if (vip && (int)player.player["player"]["vipLevel"] < int.Parse(itemId.Replace("it_vip", "").Replace("box", "")))
		{
			return Error(ShopError.VIP_ITEM_LEVEL_NOT_ALLOWED_BUY_ERROR);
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
		JsonNode cd = Cd(player, type);
		long now = NowSeconds();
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
		JsonObject drop = NewCard(player, pets.ElementAt(dropRandom.Next(pets.Count)).Key);
		JsonNode data = player.player["player"];
		JsonObject reply = new JsonObject
		{
			["gold"] = (int)data["gold"],
			["gems"] = (int)data["gem"],
			["seconds"] = left,
			["count"] = (int)cd["count"],
			["drop"] = new JsonArray(drop)
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>Ten pets of the pet table at once for the ten draw's gems, new in the player's cards; the first is kept as made (firstTenDrop).</summary>
	byte[] TenPetDraw(Account player)
	{
		byte[] refused = PayFor(player, "gem", TEN_DRAW_GEMS);
		if (refused != null)
		{
			return refused;
		}
		JsonObject pets = (JsonObject)Table("pet");
		JsonArray drops = new JsonArray();
		for (int i = 0; i < 10; i++)
		{
			drops.Add(NewCard(player, pets.ElementAt(dropRandom.Next(pets.Count)).Key));
		}
		player.player["firstTenDrop"] = true;
		JsonNode data = player.player["player"];
		return Text(new JsonObject { ["drop"] = drops, ["gold"] = (int)data["gold"], ["gems"] = (int)data["gem"] }.ToJsonString());
	}

	/// <summary>The player's mystery shop (mysteryMap by slot 1-8, leftSecond to its free refresh); filled anew when asked or when it has none.</summary>
	JsonObject MysteryShop(Account player, bool refill)
	{
		long now = NowSeconds();
		JsonObject shop = (JsonObject)player.player["mysteryShop"];
		if (shop == null || refill)
		{
			JsonObject rows = (JsonObject)Table("mystery_shop");
			JsonObject map = new JsonObject();
			for (int slot = 1; slot <= MYSTERY_SLOTS; slot++)
			{
				// time: buys left in the slot
				map[slot.ToString()] = new JsonObject { ["flag"] = rows.ElementAt(dropRandom.Next(rows.Count)).Key, ["time"] = 1 };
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
			byte[] refused = TakeItem(player, MYSTERY_REFRESH_ITEM, 1);
			if (refused != null)
			{
				return refused;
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
		return Text(Give(player, type, (string)row["dropId"], (int)row["number"]).ToJsonString());
	}

	/// <summary>
	/// The fortune draw: each draw costs the fortune_cost entry of the draws made (the first free) and gives
	/// the fortune_level gold of the player's level, up to the vip table's draws a day; a batch makes the draws left, at most ten.
	/// The draws count to the stone gold event (opStoneGoldQBean).
	/// </summary>
	byte[] Fortune(Account player, bool batch)
	{
		JsonNode data = player.player["player"];
		JsonArray cost = (JsonArray)Table("fortune_cost");
		int limit = VipLimit(player, VIP_FORTUNE_ROW);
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
		Count(player.player["opStoneGoldQBean"], "count", draws);
		return Text(new JsonObject { ["gem"] = (int)data["gem"], ["gold"] = (int)data["gold"], ["count"] = made + draws }.ToJsonString());
	}
}
