// Stands in for the game's server: its requests for gifts, the lucky cat, the slot machine and the lucky wheel.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// The game's error codes (GameErrorType) the gift and lucky-cat jobs answer with.
	static class GiftError
	{
		public const int FRESHMAN_BONUS_POSITION_ALREADY_USED_ERROR = 103;
		public const int FRESHMAN_BONUS_POSITION_ERROR = 104;
		public const int FRESHMAN_BONUS_TODAY_ALREADY_AWARD_ERROR = 105;
		public const int LUCKYCAT_BECKON_EVERYDAY_LIMITED_ERROR = 121;
		public const int LUCKCAT_BECKON_COOLDOWN_NOT_FINISHED_ERROR = 122;
		public const int BATCH_BECKON_NOT_OPEN_ERROR = 123;
		public const int ROULETTE_NOT_ALLOWED_ERROR = 124;
		public const int SLOT_MACHINE_OVERFLOW_ERROR = 152;
		public const int FRESHMAN_ROULETTE_CANNOT_REPEAT_SET_ERROR = 125;
	}

	// the eight newcomer boxes a player opens, one a day
	const int FRESHMAN_BOXES = 8;
	// the most beckons of a batch, and the vip table's row that opens the batch (a value above 0)
	const int BATCH_BECKONS = 10;
	const int VIP_BATCH_BECKON = 3;
	// the gems of a light after the first of the day (the game's tables give none)
	const int LIGHT_GEMS = 10;

	// the end of each player's lucky-cat cooldown, by uid
	readonly Dictionary<string, DateTime> beckonCdUntil = new Dictionary<string, DateTime>();

	byte[] GiftJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p.Length < 2)
		{
			return null;
		}
		switch (p[0] + "/" + p[1])
		{
			case "gift/award":
				return p.Length > 2 ? FreshmanBox(player, int.Parse(p[2])) : null;
			case "luckycat/normalbeckon":
				return p.Length > 2 ? Beckon(player, int.Parse(p[2]) > 0) : null;
			case "luckycat/deletecdtime":
				return ClearBeckonCd(player);
			case "luckycat/batchbeckon":
				return BatchBeckon(player);
			case "luckycat/lightup":
				return LightUp(player);
			case "slotmachine/getresultgem":
				return SlotMachine(player);
			case "op/awardcircle":
				return p.Length > 2 ? AwardCircle(player, int.Parse(p[2])) : null;
		}
		return null;
	}

	/// <summary>
	/// gift/award/position: today's newcomer box at a position 1..8 not opened yet gives one of the open8Award drops
	/// (of the game table) not given yet; the reply is the drop and the box (its flag is the drop id).
	/// </summary>
	byte[] FreshmanBox(Account player, int position)
	{
		JsonArray opened = (JsonArray)player.player["freshmanBonusList"];
		if (position < 1 || position > FRESHMAN_BOXES)
		{
			return Error(GiftError.FRESHMAN_BONUS_POSITION_ERROR);
		}
		if ((bool)player.player["awardTodayFreshmanBonus"])
		{
			return Error(GiftError.FRESHMAN_BONUS_TODAY_ALREADY_AWARD_ERROR);
		}
		if (opened.Any(b => (int)b["position"] == position))
		{
			return Error(GiftError.FRESHMAN_BONUS_POSITION_ALREADY_USED_ERROR);
		}
		List<string> left = ((JsonArray)Table("game")["open8Award"]).Select(d => (string)d)
			.Where(d => !opened.Any(b => (string)b["flag"] == d)).ToList();
		if (left.Count == 0)
		{
			return Error(GiftError.FRESHMAN_BONUS_POSITION_ERROR);
		}
		string dropId = left[dropRandom.Next(left.Count)];
		JsonObject bonus = new JsonObject { ["id"] = player.uid + "_" + position, ["position"] = position, ["flag"] = dropId };
		opened.Add(bonus);
		player.player["awardTodayFreshmanBonus"] = true;
		return Text(new JsonObject { ["drop"] = GiveDrop(player, dropId), ["bonus"] = bonus.DeepClone() }.ToJsonString());
	}

	/// <summary>The seconds left of the player's lucky-cat cooldown, kept in its playerdata too.</summary>
	int BeckonCdLeft(Account player)
	{
		DateTime until;
		int left = beckonCdUntil.TryGetValue(player.uid, out until) ? Math.Max(0, (int)Math.Ceiling((until - Now()).TotalSeconds)) : 0;
		player.player["luckycatBean"]["beckonCDTime"] = left;
		return left;
	}

	/// <summary>
	/// cardloginserver/regist/dosettingroulette (the player known by the session): the first beckon, made once,
	/// sets the roulette up; it gives the baseGold of the player level's row of luckycat_income, counts no beckon
	/// and rests the cat not. The lucky-cat achievement counts it, as the client does (its queryRepeateCount 1). The
	/// reply is the gold.
	/// </summary>
	byte[] SettingRoulette(Account player)
	{
		if (player.settingRoulette)
		{
			return Error(GiftError.FRESHMAN_ROULETTE_CANNOT_REPEAT_SET_ERROR);
		}
		JsonNode data = player.player["player"];
		int gold = (int)Table("luckycat_income")[data["level"].ToString()]["baseGold"];
		data["gold"] = (int)data["gold"] + gold;
		player.settingRoulette = true;
		Achieve(player, ACHIEVE_LUCK_CAT, 1);
		return Text(gold.ToString());
	}

	/// <summary>
	/// luckycat/normalbeckon/gems: a free beckon (luckycat_beckon_count_base of them, each starting the
	/// luckycat_cooldown_max cooldown) or, with gems, a paid one costing 2 gems more for each paid one made
	/// (up to row 2 of the vip table for the player's vip level, plus 12). Either gives the baseGold of the
	/// player level's row of luckycat_income; the blessings are left for the client to draw. The beckon counts to the
	/// lucky-cat achievement, its count in the reply.
	/// </summary>
	byte[] Beckon(Account player, bool paid)
	{
		JsonNode game = Table("game");
		JsonNode bean = player.player["luckycatBean"];
		JsonNode data = player.player["player"];
		int maxFree = (int)game["luckycat_beckon_count_base"];
		int maxPaid = int.Parse((string)Table("vip")[2]["vipList"][(int)data["vipLevel"]]) + 12;
		// the client adds the beckon's gold and gem to the player's: a paid one's gem is its cost taken
		int gem = 0;
		if (paid)
		{
			int made = (int)bean["costCount"];
			if (made >= maxPaid)
			{
				return Error(GiftError.LUCKYCAT_BECKON_EVERYDAY_LIMITED_ERROR);
			}
			byte[] refused = PayFor(player, "gem", (made + 1) * 2);
			if (refused != null)
			{
				return refused;
			}
			bean["costCount"] = made + 1;
			gem = -(made + 1) * 2;
		}
		else
		{
			if ((int)bean["beckonCount"] >= maxFree)
			{
				return Error(GiftError.LUCKYCAT_BECKON_EVERYDAY_LIMITED_ERROR);
			}
			if (BeckonCdLeft(player) > 0)
			{
				return Error(GiftError.LUCKCAT_BECKON_COOLDOWN_NOT_FINISHED_ERROR);
			}
			bean["beckonCount"] = (int)bean["beckonCount"] + 1;
			beckonCdUntil[player.uid] = Now().AddSeconds((int)game["luckycat_cooldown_max"]);
		}
		int gold = (int)Table("luckycat_income")[data["level"].ToString()]["baseGold"];
		data["gold"] = (int)data["gold"] + gold;
		JsonObject reply = new JsonObject
		{
			["beckon"] = new JsonObject { ["blessList"] = new JsonArray(), ["gold"] = gold, ["gem"] = gem },
			["nowBeckonCount"] = (int)bean["beckonCount"],
			["costBeckonCount"] = (int)bean["costCount"],
			["maxNowBeckonCount"] = maxFree,
			["maxCostBeckonCount"] = maxPaid,
			["leftSecond"] = BeckonCdLeft(player),
			["queryRepeatCount"] = Achieve(player, ACHIEVE_LUCK_CAT, 1)
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>
	/// luckycat/batchbeckon: up to ten paid beckons at once, while the vip level opens it (vip table row 3), each
	/// priced as a paid beckon, counted to the lucky-cat achievement; the reply is the cat's state with their sums and each
	/// beckon's gold and gem.
	/// </summary>
	byte[] BatchBeckon(Account player)
	{
		JsonNode bean = player.player["luckycatBean"];
		JsonNode data = player.player["player"];
		if (VipLimit(player, VIP_BATCH_BECKON) <= 0)
		{
			return Error(GiftError.BATCH_BECKON_NOT_OPEN_ERROR);
		}
		int maxPaid = VipLimit(player, 2) + 12;
		int made = (int)bean["costCount"];
		int count = Math.Min(BATCH_BECKONS, maxPaid - made);
		if (count <= 0)
		{
			return Error(GiftError.LUCKYCAT_BECKON_EVERYDAY_LIMITED_ERROR);
		}
		byte[] refused = PayFor(player, "gem", Enumerable.Range(made + 1, count).Sum(n => n * 2));
		if (refused != null)
		{
			return refused;
		}
		int gold = (int)Table("luckycat_income")[data["level"].ToString()]["baseGold"];
		JsonArray beckons = new JsonArray();
		for (int n = made + 1; n <= made + count; n++)
		{
			beckons.Add(new JsonObject { ["blessList"] = new JsonArray(), ["gold"] = gold, ["gem"] = -n * 2 });
		}
		data["gold"] = (int)data["gold"] + gold * count;
		bean["costCount"] = made + count;
		JsonObject state = new JsonObject
		{
			["beckon"] = new JsonObject { ["blessList"] = new JsonArray(), ["gold"] = gold * count, ["gem"] = beckons.Sum(b => (int)b["gem"]) },
			["leftSecond"] = BeckonCdLeft(player),
			["maxCostBeckonCount"] = maxPaid,
			["maxNowBeckonCount"] = (int)Table("game")["luckycat_beckon_count_base"],
			["costBeckonCount"] = made + count,
			["nowBeckonCount"] = (int)bean["beckonCount"],
			["queryRepeatCount"] = Achieve(player, ACHIEVE_LUCK_CAT, count)
		};
		return Text(new JsonObject { ["beckonFeedBackStruct"] = state, ["beckonBlessList"] = beckons }.ToJsonString());
	}

	/// <summary>
	/// luckycat/lightup: lights one of the player's blessings not lit yet (its extend 0 becomes 1), the first light of
	/// the day free and each later one for gems; the reply is the blessing's id, its extend and the gems.
	/// </summary>
	byte[] LightUp(Account player)
	{
		JsonNode bean = player.player["luckycatBean"];
		List<JsonNode> dark = ((JsonArray)bean["blessList"]).Where(b => (string)b["extend"] == "0").ToList();
		if (dark.Count == 0)
		{
			return Error(GiftError.ROULETTE_NOT_ALLOWED_ERROR);
		}
		if ((int)bean["blessCount"] > 0)
		{
			byte[] refused = PayFor(player, "gem", LIGHT_GEMS);
			if (refused != null)
			{
				return refused;
			}
		}
		JsonNode bless = dark[dropRandom.Next(dark.Count)];
		bless["extend"] = "1";
		bean["blessCount"] = (int)bean["blessCount"] + 1;
		JsonObject reply = new JsonObject { ["id"] = int.Parse((string)bless["id"]), ["extend"] = 1, ["gems"] = (int)player.player["player"]["gem"] };
		return Text(reply.ToJsonString());
	}

	/// <summary>
	/// slotmachine/getresultgem: the day's next spin, while the game table's slot prices last, costs its price and wins
	/// from that price to five times it in gems (the client takes the price and adds the win); the reply is the win.
	/// </summary>
	byte[] SlotMachine(Account player)
	{
		JsonArray prices = (JsonArray)Table("game")["slot"];
		int used = (int)player.player["slotmachineUsedTime"];
		if (used >= prices.Count)
		{
			return Error(GiftError.SLOT_MACHINE_OVERFLOW_ERROR);
		}
		int price = (int)prices[used];
		byte[] refused = PayFor(player, "gem", price);
		if (refused != null)
		{
			return refused;
		}
		int won = dropRandom.Next(price, price * 5 + 1);
		JsonNode data = player.player["player"];
		data["gem"] = (int)data["gem"] + won;
		player.player["slotmachineUsedTime"] = used + 1;
		return Text(won.ToString());
	}

	/// <summary>
	/// op/awardcircle/count: count turns of the lucky wheel (the player's opLuckyConfigs row 0: "free,gems,points" in its
	/// info, its prizes the opDropConfigs of its dropId): the free turns left first, the rest for gems; each turn gives
	/// one prize and the points, and counts to the wheel's lottery (playerdata's lottery). The reply is the prizes.
	/// </summary>
	byte[] AwardCircle(Account player, int count)
	{
		JsonArray configs = (JsonArray)player.player["opLuckyConfigs"];
		if (configs.Count == 0 || (count != 1 && count != 10))
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		string[] info = ((string)configs[0]["info"]).Split(',');
		JsonNode bean = player.player["opLuckyBean"];
		int free = Math.Min(count, (int)bean["remainFree"]);
		byte[] refused = PayFor(player, "gem", (count - free) * int.Parse(info[1]));
		if (refused != null)
		{
			return refused;
		}
		bean["remainFree"] = (int)bean["remainFree"] - free;
		bean["heapScore"] = (int)bean["heapScore"] + count * int.Parse(info[2]);
		Count(player.player, "lottery", count);
		JsonArray prizes = (JsonArray)player.player["opDropConfigs"][(string)configs[0]["dropId"]];
		JsonArray drops = new JsonArray();
		for (int i = 0; i < count; i++)
		{
			JsonNode prize = prizes[dropRandom.Next(prizes.Count)];
			drops.Add(Give(player, (int)prize["dropType"], (string)prize["dropId"], (int)prize["count"]));
		}
		return Text(drops.ToJsonString());
	}

	/// <summary>luckycat/deletecdtime: ends the cooldown for 1 gem and 1 more for each full 10 seconds left (as the screen asks); the reply is the gems.</summary>
	byte[] ClearBeckonCd(Account player)
	{
		int left = BeckonCdLeft(player);
		if (left == 0)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		byte[] refused = PayFor(player, "gem", 1 + left / 10);
		if (refused != null)
		{
			return refused;
		}
		beckonCdUntil.Remove(player.uid);
		BeckonCdLeft(player);
		return Text(player.player["player"]["gem"].ToString());
	}
}
