// Stands in for the game's server: its requests for skills (draws, the skill slots' spins and sections), chips and melting.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int FIRST_NORMAL_SKILL_ALREADY_USED_ERROR = 131;
	const int ART_CONIFG_NOT_EXISTS_ERROR = 203;
	const int TEMP_PERSISTENCEART_ART_ID_NOT_EXISTS_ERROR = 205;
	const int OBJECT_CHIPNUM_NOT_ENOUGH_ERROR = 132;
	// the skill draws' drop row (one of its rows falls a draw, by probability)
	const string SKILL_DRAW_DROP = "skill_draw";
	// the items the art screens spend: the skill reset stone and the section pill
	const string ART_RESET_ITEM = "it_jineng_chongzhi";
	const string SECTION_ITEM = "it_shengduandan";
	const int OBJECT_BREAKDOWN_ENTITY_IDS_EMPTY_ERROR = 85;
	// the items ExpSeedCtrl's expType 1 (the big herb) and 2 (the small one) stand for
	static readonly string[] expSeeds = { "it_petseed001", "it_petseed002" };

	byte[] SkillJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 2)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
			case "skill/firstnormaldrop":
				return DrawSkill(player, true);
			case "skill/drop":
				return DrawSkill(player, false);
			case "skill/tendrop":
				return DrawSkills(player);
			case "art/getartids":
				return ArtCandidates(player, p[2], int.Parse(p[3]), false);
			case "art/refresh":
				return ArtCandidates(player, p[2], int.Parse(p[3]), true);
			case "art/forward":
				return SpinArt(player, p[2], int.Parse(p[3]));
			case "art/reset":
				return KeepArt(player, p[2], int.Parse(p[3]), true);
			case "art/cancelreset":
				return KeepArt(player, p[2], int.Parse(p[3]), false);
			case "art/sectionup":
				return RaiseSection(player, p[2]);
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
			DropCard(player, card);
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

	/// <summary>One row of the drop, picked by the rows' probability as weights, given to the player; the drop the client reads.</summary>
	JsonObject GiveOneOf(Account player, string dropId)
	{
		JsonArray rows = (JsonArray)Table("drop")[dropId];
		int roll = dropRandom.Next(rows.Sum(r => (int)r["probability"]));
		JsonNode row = rows.First(r => (roll -= (int)r["probability"]) < 0);
		return Give(player, int.Parse((string)row["type"]), (string)row["id"], (int)row["count"]);
	}

	/// <summary>
	/// skill/firstnormaldrop (once, free) and skill/drop/type: one skill draw from the skill_draw drop for
	/// garcha_skill_price's second price, counted to the skill draw achievement; the reply is the drop, the player's gold and
	/// gems and that achievement's count.
	/// </summary>
	byte[] DrawSkill(Account player, bool first)
	{
		JsonNode data = player.player["player"];
		if (first)
		{
			if ((bool?)player.player["wasSettingNormalSkill"] ?? false)
			{
				return Error(FIRST_NORMAL_SKILL_ALREADY_USED_ERROR);
			}
			player.player["wasSettingNormalSkill"] = true;
		}
		else
		{
			JsonNode price = Table("game")["garcha_skill_price"][1];
			if ((int)data["gold"] < (int)price["gold"])
			{
				return Error(CardError.GOLD_NOT_ENOUGH_ERROR);
			}
			byte[] refused = PayFor(player, "gem", (int)price["gem"]);
			if (refused != null)
			{
				return refused;
			}
			PayFor(player, "gold", (int)price["gold"]);
		}
		return Text(new JsonObject { ["drop"] = GiveOneOf(player, SKILL_DRAW_DROP), ["gold"] = (int)data["gold"], ["gems"] = (int)data["gem"],
			["repeatCount"] = Achieve(player, ACHIEVE_GACHA_SKILL, 1), ["skillLeftCounter"] = (int?)player.player["skillLeftCounter"] ?? 0 }.ToJsonString());
	}

	/// <summary>skill/tendrop: ten skill draws for garcha_skill_10_price; the reply is the drops, the player's gold and gems and the skill draw achievement's count.</summary>
	byte[] DrawSkills(Account player)
	{
		JsonNode price = Table("game")["garcha_skill_10_price"];
		JsonNode data = player.player["player"];
		if ((int)data["gold"] < (int)price["gold"])
		{
			return Error(CardError.GOLD_NOT_ENOUGH_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)price["gem"]);
		if (refused != null)
		{
			return refused;
		}
		PayFor(player, "gold", (int)price["gold"]);
		JsonArray drops = new JsonArray();
		for (int i = 0; i < 10; i++)
		{
			drops.Add(GiveOneOf(player, SKILL_DRAW_DROP));
		}
		return Text(new JsonObject { ["drop"] = drops, ["gold"] = (int)data["gold"], ["gems"] = (int)data["gem"], ["repeatCount"] = Achieve(player, ACHIEVE_GACHA_SKILL, 10) }.ToJsonString());
	}

	/// <summary>The card's skill slot (1 to 3; packages.skill), made from its pet row's skillId[slot] when it has none yet; null for no card.</summary>
	JsonNode ArtSlot(Account player, string cardId, int slot)
	{
		JsonNode card = PlayerCard(player, cardId);
		if (card == null || slot < 1 || slot > 3)
		{
			return null;
		}
		JsonArray skills = PlayerPackage(player, "skill");
		JsonNode skill = skills.FirstOrDefault(s => (string)s["cardEntityId"] == cardId && (int)s["idx"] == slot);
		if (skill == null)
		{
			JsonArray ids = (JsonArray)Table("pet")[(string)card["cardId"]]["skillId"];
			skill = new JsonObject { ["id"] = NewId(player), ["artId"] = (string)ids[Math.Min(slot, ids.Count - 1)], ["idx"] = slot, ["cardEntityId"] = cardId, ["count"] = 0, ["level"] = 1 };
			skills.Add(skill);
		}
		return skill;
	}

	/// <summary>The key of the card's slot in art_lib_choise and art_refresh_cost: its advance and the slot (and its pet's nature).</summary>
	string ArtKey(Account player, string cardId, int slot, bool nature)
	{
		JsonNode card = PlayerCard(player, cardId);
		string key = ((int?)card["advLevel"] ?? 0) + "_" + slot;
		return nature ? key + "_" + (int)Table("pet")[(string)card["cardId"]]["nature"] : key;
	}

	/// <summary>
	/// art/getartids/card/slot: the six skills the slot's spin can land on (rolled from its art_lib list the first time);
	/// art/refresh/card/slot rolls them anew for art_refresh_cost's gold (more each refresh) and replies the count and the skills.
	/// </summary>
	byte[] ArtCandidates(Account player, string cardId, int slot, bool refresh)
	{
		JsonNode skill = ArtSlot(player, cardId, slot);
		if (skill == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonArray lib = Table("art_lib")[(string)Table("art_lib_choise")[ArtKey(player, cardId, slot, true)] ?? ""] as JsonArray;
		JsonNode cost = Table("art_refresh_cost")[ArtKey(player, cardId, slot, false)];
		if (lib == null || cost == null)
		{
			return Error(ART_CONIFG_NOT_EXISTS_ERROR);
		}
		if (refresh)
		{
			byte[] refused = PayFor(player, "gold", (int)cost["baseRefreshGold"] + (int)skill["count"] * (int)cost["refreshGoldOns"]);
			if (refused != null)
			{
				return refused;
			}
			skill["count"] = (int)skill["count"] + 1;
		}
		if (refresh || skill["artLibIds"] == null)
		{
			skill["artLibIds"] = new JsonArray(Enumerable.Range(0, 6).Select(i => (JsonNode)(string)lib[dropRandom.Next(lib.Count)]).ToArray());
		}
		if (!refresh)
		{
			return Text(skill["artLibIds"].ToJsonString());
		}
		return Text(new JsonObject { ["count"] = (int)skill["count"], ["artLibIds"] = skill["artLibIds"].DeepClone() }.ToJsonString());
	}

	/// <summary>art/forward/card/slot: a spin lands on one of the slot's six skills, kept until taken or let go, for art_refresh_cost's reset stones (gems when short), counted to the skill refresh event (opSkillQBean); the reply is its id.</summary>
	byte[] SpinArt(Account player, string cardId, int slot)
	{
		JsonNode skill = ArtSlot(player, cardId, slot);
		if (skill == null || skill["artLibIds"] == null)
		{
			return Error(skill == null ? CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR : ART_CONIFG_NOT_EXISTS_ERROR);
		}
		JsonNode cost = Table("art_refresh_cost")[ArtKey(player, cardId, slot, false)];
		JsonNode stones = PlayerPackage(player, "item").FirstOrDefault(i => (string)i["itemId"] == ART_RESET_ITEM);
		byte[] refused = stones != null && (int)stones["count"] >= (int)cost["costRecoverItem"] ? TakeItem(player, ART_RESET_ITEM, (int)cost["costRecoverItem"]) : PayFor(player, "gem", (int)cost["costGems"]);
		if (refused != null)
		{
			return refused;
		}
		JsonArray ids = (JsonArray)skill["artLibIds"];
		skill["pending"] = (string)ids[dropRandom.Next(ids.Count)];
		Count(player.player["opSkillQBean"], "count", 1);
		return Text(skill["pending"].ToJsonString());
	}

	/// <summary>art/reset/card/slot: the slot takes the skill its spin landed on, at level 1; art/cancelreset/card/slot lets it go. The reply is the slot.</summary>
	byte[] KeepArt(Account player, string cardId, int slot, bool keep)
	{
		JsonNode skill = ArtSlot(player, cardId, slot);
		if (skill == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (skill["pending"] == null)
		{
			return Error(TEMP_PERSISTENCEART_ART_ID_NOT_EXISTS_ERROR);
		}
		if (keep)
		{
			skill["artId"] = (string)skill["pending"];
			skill["level"] = 1;
		}
		((JsonObject)skill).Remove("pending");
		return Text(skill.ToJsonString());
	}

	/// <summary>
	/// art/sectionup/card: the card's skill section (its initStar) goes up one for its art_section row's section pills and gold and
	/// natureCount of its nature's art_section_nature item; the reply is the player's gold.
	/// </summary>
	byte[] RaiseSection(Account player, string cardId)
	{
		JsonNode card = PlayerCard(player, cardId);
		if (card == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode row = Table("art_section")[card["initStar"].ToString()];
		JsonNode material = Table("art_section_nature")[Table("pet")[(string)card["cardId"]]["nature"].ToString()];
		// the last row is the top section, as the screen shows it
		if (row == null || material == null || (int)card["initStar"] >= ((JsonObject)Table("art_section")).Count)
		{
			return Error(ART_CONIFG_NOT_EXISTS_ERROR);
		}
		JsonNode data = player.player["player"];
		if ((int)data["gold"] < (int)row["gold"])
		{
			return Error(CardError.GOLD_NOT_ENOUGH_ERROR);
		}
		byte[] refused = TakeItems(player, (SECTION_ITEM, (int)row["mainCount"]), ((string)material["itemId"], (int)row["natureCount"]));
		if (refused != null)
		{
			return refused;
		}
		PayFor(player, "gold", (int)row["gold"]);
		card["initStar"] = (int)card["initStar"] + 1;
		return Text(data["gold"].ToString());
	}
}
