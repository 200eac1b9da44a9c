// Stands in for the game's server: its requests for skills, chips and melting.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int OBJECT_CHIPNUM_NOT_ENOUGH_ERROR = 132;
	const int OBJECT_BREAKDOWN_ENTITY_IDS_EMPTY_ERROR = 85;
	// the items ExpSeedCtrl's expType 1 (the big herb) and 2 (the small one) stand for
	static readonly string[] expSeeds = { "it_petseed001", "it_petseed002" };

	byte[] SkillJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 3)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
			case "chip/comblinecardchip":
				return CombineChips(player, "cardChipList", p[2], (int?)Table("pet")[p[2]]?["chip"], () => NewCard(player, p[2]));
			case "chip/comblineequipmentchip":
				return CombineChips(player, "equipChipList", p[2], (int?)Table("equipment")[p[2]]?["chipNum"], () => NewEquipment(player, p[2]));
			case "melt/drop":
				return MeltCards(player, p[2]);
			case "melt/down":
				return MeltDown(player, p[2]);
		}
		return null;
	}

	/// <summary>
	/// chip/comblinecardchip/id (and equipment): the chips of one pet or equipment, as many as its table row asks,
	/// make one of it; the reply is its drop and the chips left.
	/// </summary>
	byte[] CombineChips(Account player, string list, string id, int? needed, Func<JsonObject> make)
	{
		JsonArray chips = (JsonArray)player.player[list];
		JsonNode chip = chips.FirstOrDefault(c => (string)c["chipId"] == id);
		if (needed == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (chip == null || (int)chip["count"] < needed)
		{
			return Error(OBJECT_CHIPNUM_NOT_ENOUGH_ERROR);
		}
		int left = (int)chip["count"] - (int)needed;
		chip["count"] = left;
		if (left == 0)
		{
			chips.Remove(chip);
		}
		return Text(new JsonObject { ["drop"] = make(), ["leftChipCount"] = left }.ToJsonString());
	}

	JsonObject NewEquipment(Account player, string equipmentId)
	{
		string insId = NewId(player);
		PlayerPackage(player, "equipment").Add(new JsonObject { ["id"] = insId, ["equipmentId"] = equipmentId, ["teamIndex"] = 0, ["idx"] = 0, ["strengthLevel"] = 1 });
		return new JsonObject { ["type"] = DROP_EQUIP, ["insId"] = insId, ["id"] = equipmentId, ["count"] = 1, ["level"] = 1 };
	}

	/// <summary>A card's exp as exp seeds, the big ones first (pet_seed_exp: the exp of each); what is left under a small one is lost.</summary>
	int[] ExpSeeds(int exp)
	{
		JsonArray seedExp = (JsonArray)Table("game")["pet_seed_exp"];
		int[] counts = new int[expSeeds.Length];
		for (int i = 0; i < counts.Length; i++)
		{
			counts[i] = exp / (int)seedExp[i];
			exp -= counts[i] * (int)seedExp[i];
		}
		return counts;
	}

	/// <summary>melt/drop/a_b: cards not in the team melt into the crystal of their pet row and their exp as seeds; the reply is what they gave.</summary>
	byte[] MeltCards(Account player, string joined)
	{
		string[] ids = joined.Split('_', StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
		if (ids.Length == 0)
		{
			return Error(OBJECT_BREAKDOWN_ENTITY_IDS_EMPTY_ERROR);
		}
		List<JsonNode> cards = ids.Select(id => PlayerCard(player, id)).ToList();
		if (cards.Contains(null))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (cards.Any(c => ((int?)c["idx"] ?? 0) != 0))
		{
			return Error(CardError.OBJECT_ALREADY_INSTALL_ERROR);
		}
		JsonNode pets = Table("pet");
		int crystal = 0;
		int[] seeds = new int[expSeeds.Length];
		foreach (JsonNode card in cards)
		{
			crystal += (int?)pets[(string)card["cardId"]]["crystal"] ?? 0;
			int[] some = ExpSeeds((int)card["exp"]);
			for (int i = 0; i < seeds.Length; i++)
			{
				seeds[i] += some[i];
			}
			PlayerCards(player).Remove(card);
		}
		JsonNode data = player.player["player"];
		data["crystal"] = (int)data["crystal"] + crystal;
		JsonArray beans = new JsonArray();
		for (int i = 0; i < seeds.Length; i++)
		{
			if (seeds[i] > 0)
			{
				GiveItem(player, expSeeds[i], seeds[i]);
				beans.Add(new JsonObject { ["expType"] = i + 1, ["count"] = seeds[i] });
			}
		}
		return Text(new JsonObject { ["crystal"] = crystal, ["expSeedBeans"] = beans }.ToJsonString());
	}

	/// <summary>melt/down/id: an advanced card goes back to no advance, level 1 and no exp; its exp comes back as seeds, the reply's drops.</summary>
	byte[] MeltDown(Account player, string id)
	{
		JsonNode card = PlayerCard(player, id);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		int[] seeds = ExpSeeds((int)card["exp"]);
		card["advLevel"] = 0;
		card["level"] = 1;
		card["exp"] = 0;
		JsonArray drops = new JsonArray();
		for (int i = 0; i < seeds.Length; i++)
		{
			if (seeds[i] > 0)
			{
				drops.Add(GiveItem(player, expSeeds[i], seeds[i]));
			}
		}
		return Text(drops.ToJsonString());
	}
}
