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
	}

	byte[] TreasureJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 3 || p[0] != "treasure")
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
		}
		return null;
	}

	/// <summary>The treasure house's own data: the gems a bag opening costs and the gift codes with their drops.</summary>
	JsonNode TreasureData()
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "treasure.json")));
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
	/// potion adds fun[1]; a treasure (1) gives the drop fun[0], using up the item fun[2] names with it.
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
				drops = GiveDrop(player, (string)args[0]);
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
