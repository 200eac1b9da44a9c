// Stands in for the game's server: its requests for the treasure house (slots, codes, looks).
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the treasure-house jobs answer with.
	static class TreasureError
	{
		public const int OPEN_PACKAGE_SLOT_TYPE_NOT_EXISTS_ERROR = 186;
		public const int OPEN_PACKAGE_SLOT_BEYOND_ERROR = 187;
		public const int CDKEY_ERROR = 188;
		public const int ITEM_OPEN_BOX_OF_KEY_NOT_ENOUGH_ERROR = 136;
		public const int PAY_CARD_TODAY_ALREADY_USED_ERROR = 218;
		public const int PAY_CARD_NOT_EXISTS_ERROR = 219;
		public const int FIRST_PAY_AWARD_NOT_ALLOWED_ERROR = 220;
		public const int FIRST_PAY_AWARD_DENY_ERROR = 221;
		public const int CHANGE_ROLE_TYPE_VIP_LEVEL_ERROR = 222;
	}

	// FirstPayState: not paid, paid and its award not taken, taken
	const int FIRST_PAY_NONE = 0;
	const int FIRST_PAY_PAID = 1;
	const int FIRST_PAY_TAKEN = 2;
	// the boxes a ten-open opens
	const int TEN_BOXES = 10;
	// the role types from 5 on are the looks (5 a woman's, 6 a man's), changed to from the vip level the player screen asks
	const int LOOK_ROLE_TYPE = 5;
	const int LOOK_VIP_LEVEL = 5;

	byte[] TreasureJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 2 || p[0] != "treasure")
		{
			return null;
		}
		switch (p[1])
		{
			case "openslot":
				return OpenSlot(player, int.Parse(p[2]));
			case "exchangecdkey":
				return ExchangeCdKey(player, p[2]);
			case "cost":
				return UseItem(player, p[2]);
			case "buygems":
				// gems come from a paid purchase only (cardpayserver/engoogle): this asks for none, the gems stay
				return Text(player.player["player"]["gem"].ToString());
			case "awardfirstpay":
				return FirstPayAward(player);
			case "usingpaycard":
				return UsePayCard(player);
			case "tencost":
				return OpenTenBoxes(player, p[2]);
			case "costspecialgiftpackage":
				return OpenChoiceBox(player, p[2], p[3]);
			case "changeroletype":
				return ChangeLook(player);
		}
		return null;
	}

	/// <summary>The treasure house's own data: the gems a bag opening costs and the gift codes with their drops.</summary>
	JsonNode TreasureData()
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "treasure.json")));
	}

	/// <summary>The first pay's award once the player has paid: the drop first_pay, once; the drops the client reads.</summary>
	byte[] FirstPayAward(Account player)
	{
		int state = (int)player.player["awardFirstPay"];
		if (state != FIRST_PAY_PAID)
		{
			return Error(state == FIRST_PAY_NONE ? TreasureError.FIRST_PAY_AWARD_NOT_ALLOWED_ERROR : TreasureError.FIRST_PAY_AWARD_DENY_ERROR);
		}
		player.player["awardFirstPay"] = FIRST_PAY_TAKEN;
		return Text(GiveDrop(player, "first_pay").ToJsonString());
	}

	/// <summary>
	/// The day's use of the pay card in use (payCardQBean's usingType, a week 1 or month 2 card with days left): one day
	/// of it for the drop pay_card_type; the drops the client reads.
	/// </summary>
	byte[] UsePayCard(Account player)
	{
		JsonNode bean = player.player["payCardQBean"];
		if ((bool)bean["todayWasUsing"])
		{
			return Error(TreasureError.PAY_CARD_TODAY_ALREADY_USED_ERROR);
		}
		int type = (int)bean["usingType"];
		JsonNode card = ((JsonArray)bean["payCardList"]).FirstOrDefault(c => (int)c["type"] == type && (int)c["heaptime"] > 0);
		if (card == null)
		{
			return Error(TreasureError.PAY_CARD_NOT_EXISTS_ERROR);
		}
		card["heaptime"] = (int)card["heaptime"] - 1;
		bean["todayWasUsing"] = true;
		return Text(GiveDrop(player, "pay_card_" + type).ToJsonString());
	}

	/// <summary>Opens ten of the treasure box at once with ten of its key (its item row's fun 1: the drop at 1, the key at 2); the drops the client reads.</summary>
	byte[] OpenTenBoxes(Account player, string boxId)
	{
		JsonNode row = Table("item")[boxId];
		JsonArray args = (JsonArray)row?["fun"]?["1"];
		if (args == null)
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		string key = args.Count > 2 ? (string)args[2] : null;
		JsonNode boxes = PlayerPackage(player, "item").FirstOrDefault(i => (string)i["itemId"] == boxId);
		if (boxes == null || (int)boxes["count"] < TEN_BOXES)
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		if (key != null && TakeItem(player, key, TEN_BOXES) != null)
		{
			return Error(TreasureError.ITEM_OPEN_BOX_OF_KEY_NOT_ENOUGH_ERROR);
		}
		TakeItem(player, boxId, TEN_BOXES);
		JsonArray drops = new JsonArray();
		for (int i = 0; i < TEN_BOXES; i++)
		{
			foreach (JsonNode drop in GiveDrop(player, (string)args[1]).ToList())
			{
				drops.Add(drop.DeepClone());
			}
		}
		return Text(drops.ToJsonString());
	}

	/// <summary>
	/// Opens a choice box (an item of the player's opJplbConfigs): the picks ("2_0") among its opDropConfigs, as many as
	/// its count at most, each given; the drops the client reads.
	/// </summary>
	byte[] OpenChoiceBox(Account player, string itemId, string picks)
	{
		JsonNode box = ((JsonArray)player.player["opJplbConfigs"]).FirstOrDefault(b => (string)b["dropId"] == itemId);
		JsonArray choices = (JsonArray)player.player["opDropConfigs"][itemId];
		int[] picked = picks.Split('_').Select(int.Parse).Distinct().ToArray();
		if (box == null || choices == null || picked.Length > (int)box["count"] || picked.Any(i => i < 0 || i >= choices.Count))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		byte[] refused = TakeItem(player, itemId, 1);
		if (refused != null)
		{
			return refused;
		}
		JsonArray drops = new JsonArray();
		foreach (int i in picked)
		{
			JsonNode choice = choices[i];
			drops.Add(Give(player, (int)choice["dropType"], (string)choice["dropId"], (int)choice["count"]));
		}
		return Text(drops.ToJsonString());
	}

	/// <summary>
	/// The player's look (the client names it only to itself): from a role type below 5, the look of the player's sex
	/// for change_role_type_gems, at the vip level the player screen asks; from a look, back to the role type before
	/// it, free. The reply is the new role type.
	/// </summary>
	byte[] ChangeLook(Account player)
	{
		JsonNode data = player.player["player"];
		int roleType = (int)data["roleType"];
		if (roleType >= LOOK_ROLE_TYPE)
		{
			data["roleType"] = (int)data["prevRoleType"];
			return Text(data["roleType"].ToString());
		}
		if ((int)data["vipLevel"] < LOOK_VIP_LEVEL)
		{
			return Error(TreasureError.CHANGE_ROLE_TYPE_VIP_LEVEL_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)Table("game")["change_role_type_gems"]);
		if (refused != null)
		{
			return refused;
		}
		data["prevRoleType"] = roleType;
		// SexType: 0 a woman
		data["roleType"] = (int)data["gender"] == 0 ? LOOK_ROLE_TYPE : LOOK_ROLE_TYPE + 1;
		return Text(data["roleType"].ToString());
	}

	/// <summary>Opens slotopennum more slots of the bag (BagType card 1, equip 3, item 4) for gems, up to maxslotnum more; the new gem total.</summary>
	byte[] OpenSlot(Account player, int bag)
	{
		string slot = bag == 1 ? "cardSlot" : bag == 3 ? "equipSlot" : bag == 4 ? "itemSlot" : null;
		if (slot == null)
		{
			return Error(TreasureError.OPEN_PACKAGE_SLOT_TYPE_NOT_EXISTS_ERROR);
		}
		JsonNode game = Table("game");
		JsonNode slots = player.player["packageSlot"];
		int opened = (int)slots[slot] + (int)game["slotopennum"];
		if (opened > (int)game["maxslotnum"])
		{
			return Error(TreasureError.OPEN_PACKAGE_SLOT_BEYOND_ERROR);
		}
		byte[] unpaid = PayFor(player, "gem", (int)TreasureData()["openSlotGems"]);
		if (unpaid != null)
		{
			return unpaid;
		}
		slots[slot] = opened;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>Gives the gift code's drops, each code once a player (the codes used kept as usedCdkeys); the drops the client reads.</summary>
	byte[] ExchangeCdKey(Account player, string code)
	{
		JsonArray drops = (JsonArray)TreasureData()["cdkeys"][code];
		JsonArray used = (JsonArray)(player.player["usedCdkeys"] ?? (player.player["usedCdkeys"] = new JsonArray()));
		if (drops == null || used.Any(c => (string)c == code))
		{
			return Error(TreasureError.CDKEY_ERROR);
		}
		used.Add(code);
		JsonArray given = new JsonArray();
		foreach (JsonNode drop in drops)
		{
			given.Add(Give(player, (int)drop["type"], (string)drop["id"], (int)drop["count"]));
		}
		return Text(given.ToJsonString());
	}

	/// <summary>
	/// Uses one of the item as its row's fun says (the key is the item type): a stamina (3) or sp (4)
	/// potion adds fun[1]; a treasure (1) gives the drop fun[1], using up the item fun[2] names with it.
	/// The drops the client reads.
	/// </summary>
	byte[] UseItem(Account player, string itemId)
	{
		JsonNode row = Table("item")[itemId];
		JsonObject fun = row == null ? null : (JsonObject)row["fun"];
		if (fun == null || !Owns(player, itemId))
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		if (fun.Count == 0)
		{
			// an item of no use (ITEM_ID_EMPTY_ERROR)
			return Error(133);
		}
		string type = fun.Last().Key;
		JsonArray args = (JsonArray)fun[type];
		string with = type == "1" && args.Count > 2 ? (string)args[2] : null;
		if (with != null && !Owns(player, with))
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		TakeItem(player, itemId, 1);
		JsonNode data = player.player["player"];
		JsonArray drops = new JsonArray();
		switch (type)
		{
			case "1":
				if (with != null)
				{
					TakeItem(player, with, 1);
				}
				drops = GiveDrop(player, (string)args[1]);
				break;
			case "3":
				data["stamina"] = (int)data["stamina"] + int.Parse((string)args[1]);
				break;
			case "4":
				data["sp"] = (int)data["sp"] + int.Parse((string)args[1]);
				break;
		}
		return Text(drops.ToJsonString());
	}

	bool Owns(Account player, string itemId)
	{
		return PlayerPackage(player, "item").Any(i => (string)i["itemId"] == itemId && (int)i["count"] > 0);
	}
}
