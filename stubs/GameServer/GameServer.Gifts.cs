// Stands in for the game's server: its requests for gifts, jewels and the lucky cat.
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
		public const int FRESHMAN_ROULETTE_CANNOT_REPEAT_SET_ERROR = 125;
	}

	// the eight newcomer boxes a player opens, one a day
	const int FRESHMAN_BOXES = 8;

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
	/// and rests the cat not. The reply is the gold.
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
		return Text(gold.ToString());
	}

	/// <summary>
	/// luckycat/normalbeckon/gems: a free beckon (luckycat_beckon_count_base of them, each starting the
	/// luckycat_cooldown_max cooldown) or, with gems, a paid one costing 2 gems more for each paid one made
	/// (up to row 2 of the vip table for the player's vip level, plus 12). Either gives the baseGold of the
	/// player level's row of luckycat_income; the blessings are left for the client to draw.
	/// </summary>
	byte[] Beckon(Account player, bool paid)
	{
		JsonNode game = Table("game");
		JsonNode bean = player.player["luckycatBean"];
		JsonNode data = player.player["player"];
		int maxFree = (int)game["luckycat_beckon_count_base"];
		int maxPaid = int.Parse((string)((JsonArray)Table("vip"))[2]["vipList"][(int)data["vipLevel"]]) + 12;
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
			["queryRepeatCount"] = 1
		};
		return Text(reply.ToJsonString());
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
