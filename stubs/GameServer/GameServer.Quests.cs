// Stands in for the game's server: its requests for talk quests, achievements, the almanac, the month's sign-in, the login gift and sharing.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int QUEST_ENTITY_NOT_EXISTS_ERROR = 61;
	const int QUEST_ID_IS_NOT_TALK_FORMAT_ERROR = 77;
	const int FRESHMAN_TWO_DAYS_NOT_ENOUGH_ERROR = 106;
	const int FRESHMAN_TWO_DAYS_ALREADY_AWARD_ERROR = 107;
	const int NON_ACHIEVE_QUEST_ERROR = 114;
	const int ACHIEVE_QUEST_NOT_FINISHED_ERROR = 157;
	const int ILLUSTRATION_COMBINATION_NOT_ENOUGH = 166;
	const int ILLUSTRATION_AWARD_ALREADY_USED_ERROR = 167;
	// QuestCompleteType.NPCTALK: a quest finished by talking to the npc of its dialog
	const int QUEST_TALK = 2;
	// AchieveType: the achievements' finishType whose count the skill draw, strengthening and beckon replies carry
	const int ACHIEVE_GACHA_SKILL = 9;
	const int ACHIEVE_UPDATE_EQUIP = 10;
	const int ACHIEVE_LUCK_CAT = 11;

	// the day each player last signed the month's sign-in, by uid
	Dictionary<string, DateTime> monthSignDay = new Dictionary<string, DateTime>();
	// the day each player last logged in, by uid
	Dictionary<string, DateTime> loginDay = new Dictionary<string, DateTime>();

	byte[] QuestJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] + "/" + (p.Length > 1 ? p[1] : ""))
		{
			case "quest/finish":
				return p.Length > 2 ? FinishTalkQuest(player, p[2]) : null;
			case "quest/awardachieve":
				return p.Length > 2 ? AchieveAward(player, p[2]) : null;
			case "illustration/drop":
				return p.Length > 2 ? AlmanacAward(player, p[2]) : null;
			case "daily/signin":
				return MonthSign(player);
			case "gift/awardlogin":
				return p.Length > 2 ? TwoDayAward(player, int.Parse(p[2])) : null;
			case "social/doshare":
				return SocialAward(player, "wasShare", "FenXiangDaLiBao");
			case "social/docomment":
				return SocialAward(player, "wasComment", "WuXingPingJia");
		}
		return null;
	}

	/// <summary>
	/// A talk quest the player holds, told: it is done, waits for its award when it has a drop, and
	/// the next quest of the chain is taken on.
	/// </summary>
	byte[] FinishTalkQuest(Account player, string questId)
	{
		JsonObject current = (JsonObject)player.player["questCurrent"];
		JsonNode config = Table("quest")[questId];
		if (config == null || !current.ContainsKey(questId))
		{
			return Error(QUEST_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)config["finishType"] != QUEST_TALK)
		{
			return Error(QUEST_ID_IS_NOT_TALK_FORMAT_ERROR);
		}
		current.Remove(questId);
		bool dropped = !string.IsNullOrEmpty((string)config["dropId"]);
		if (dropped)
		{
			((JsonArray)player.player["questAwardList"]).Add(questId);
		}
		JsonObject added = new JsonObject();
		JsonObject accept = null;
		string next = (string)config["nextId"];
		if (!string.IsNullOrEmpty(next) && Table("quest")[next] != null)
		{
			current[next] = new JsonObject { ["count"] = 0, ["createTime"] = 0 };
			added[next] = current[next].DeepClone();
			accept = (JsonObject)current[next].DeepClone();
		}
		JsonObject reply = new JsonObject
		{
			["finishQuest"] = questId,
			["wasDroped"] = dropped,
			["acceptQuest"] = accept,
			["notify"] = new JsonObject { ["add_quest_notify"] = added, ["finish_quest_notify"] = new JsonArray(), ["dungeon_allow"] = null }
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>
	/// The drop of the player's current step of an achievement chain once its count reaches the step's
	/// first finishValue; the chain moves on to the next step, the count kept, or ends.
	/// </summary>
	byte[] AchieveAward(Account player, string questId)
	{
		JsonArray tracked = (JsonArray)player.player["achieveAwardList"];
		JsonNode achieve = tracked.FirstOrDefault(a => (string)a["currentAchieve"] == questId);
		JsonNode config = Table("quest")[questId];
		if (achieve == null || config == null)
		{
			return Error(NON_ACHIEVE_QUEST_ERROR);
		}
		if ((int)achieve["repeatCount"] < (int)float.Parse((string)config["finishValue"][0], CultureInfo.InvariantCulture))
		{
			return Error(ACHIEVE_QUEST_NOT_FINISHED_ERROR);
		}
		string next = (string)config["nextId"];
		if (string.IsNullOrEmpty(next))
		{
			tracked.Remove(achieve);
		}
		else
		{
			achieve["currentAchieve"] = next;
		}
		return Text(GiveDrop(player, (string)config["dropId"]).ToJsonString());
	}

	/// <summary>Adds n to a count the player's data keeps (none yet is 0); the new count.</summary>
	static int Count(JsonNode bean, string field, int n)
	{
		bean[field] = ((int?)bean[field] ?? 0) + n;
		return (int)bean[field];
	}

	/// <summary>
	/// n deeds of an achievement's kind (its finishType) count to the chain of that kind the player holds: its kept
	/// count, which the reply gives the client to set (AchieveUpDate), or 0 when the player holds none.
	/// </summary>
	int Achieve(Account player, int finishType, int n)
	{
		JsonNode held = ((JsonArray)player.player["achieveAwardList"]).FirstOrDefault(a => (int?)Table("quest")[(string)a["currentAchieve"]]?["finishType"] == finishType);
		return held == null ? 0 : Count(held, "repeatCount", n);
	}

	/// <summary>A log-in on a new day: the days logged in in a row (twoDayBonus's twoDayCount), up to the 2 of the second day's gift.</summary>
	void LoginDay(Account player)
	{
		DateTime last;
		bool known = loginDay.TryGetValue(player.uid, out last);
		if (known && last == Now().Date)
		{
			return;
		}
		JsonNode bonus = player.player["twoDayBonus"];
		bonus["twoDayCount"] = known && last == Now().Date.AddDays(-1) ? Math.Min(2, (int)bonus["twoDayCount"] + 1) : 1;
		loginDay[player.uid] = Now().Date;
	}

	/// <summary>
	/// An almanac combination, once, when the player has gained each of its pets, skills and equipment
	/// (illustrationCBean's combinIds): its drop, or with none its attribute bonus (type, val).
	/// </summary>
	byte[] AlmanacAward(Account player, string almanacId)
	{
		JsonNode row = Table("almanac_combination")[almanacId];
		JsonNode bean = player.player["illustrationCBean"];
		JsonArray gained = (JsonArray)bean["combinIds"];
		JsonArray awarded = (JsonArray)bean["illustrationIds"];
		if (row == null)
		{
			return Error(ILLUSTRATION_COMBINATION_NOT_ENOUGH);
		}
		if (awarded.Any(a => (string)a == almanacId))
		{
			return Error(ILLUSTRATION_AWARD_ALREADY_USED_ERROR);
		}
		IEnumerable<JsonNode> parts = ((JsonArray)row["combin_cardid"]).Concat((JsonArray)row["combin_skillid"]).Concat((JsonArray)row["combin_equipmentid"]);
		if (parts.Any(id => !gained.Any(g => (string)g == (string)id)))
		{
			return Error(ILLUSTRATION_COMBINATION_NOT_ENOUGH);
		}
		awarded.Add(almanacId);
		string dropId = (string)row["dropId"];
		JsonArray drops = new JsonArray();
		if (!string.IsNullOrEmpty(dropId))
		{
			drops = GiveDrop(player, dropId);
		}
		else
		{
			bean["values"][row["type"].ToString()] = ((int?)bean["values"][row["type"].ToString()] ?? 0) + (int)row["val"];
		}
		return Text(new JsonObject { ["drop"] = drops, ["type"] = (int)row["type"], ["value"] = (int)row["val"] }.ToJsonString());
	}

	/// <summary>
	/// The month's sign-in (signInBean: the day's row of month_sign, multiple 0 unsigned, 1 signed below
	/// the row's vip level, 2 signed at it): the row's drop, count times; a player at the row's vip level
	/// gets it multiple times, at once or by signing again once the level is reached. A new day moves on
	/// to the next row.
	/// </summary>
	byte[] MonthSign(Account player)
	{
		JsonNode bean = player.player["signInBean"];
		JsonNode months = Table("month_sign");
		DateTime last;
		if (monthSignDay.TryGetValue(player.uid, out last) && last < Now().Date)
		{
			bean["day"] = (int)bean["day"] + 1;
			bean["multiple"] = 0;
			if ((int)bean["day"] >= ((JsonArray)months[bean["month"].ToString()]).Count)
			{
				bean["day"] = 0;
				bean["month"] = months[((int)bean["month"] + 1).ToString()] != null ? (int)bean["month"] + 1 : 1;
			}
		}
		JsonNode row = months[bean["month"].ToString()][(int)bean["day"]];
		bool vipDay = (int)player.player["player"]["vipLevel"] >= (int)row["vipLevel"];
		int signed = (int)bean["multiple"];
		if (signed == 2 || (signed == 1 && !vipDay))
		{
			return Error(LOGIN_SIGN_AWARD_ALREADY_USED_ERROR);
		}
		int times = (int)row["count"] * (!vipDay ? 1 : signed == 0 ? (int)row["multiple"] : (int)row["multiple"] - 1);
		JsonArray drops = new JsonArray();
		for (int i = 0; i < times; i++)
		{
			foreach (JsonNode drop in GiveDrop(player, (string)row["dropId"]).ToList())
			{
				drops.Add(drop.DeepClone());
			}
		}
		bean["multiple"] = vipDay ? 2 : 1;
		monthSignDay[player.uid] = Now().Date;
		return Text(drops.ToJsonString());
	}

	/// <summary>The second login day's gift: the drop of the pet chosen (two_day_login1..3), once, from the second day on.</summary>
	byte[] TwoDayAward(Account player, int choice)
	{
		JsonNode bonus = player.player["twoDayBonus"];
		if ((bool)bonus["awardTwoDayBonus"])
		{
			return Error(FRESHMAN_TWO_DAYS_ALREADY_AWARD_ERROR);
		}
		if ((int)bonus["twoDayCount"] < 2 || Table("drop")["two_day_login" + choice] == null)
		{
			return Error(FRESHMAN_TWO_DAYS_NOT_ENOUGH_ERROR);
		}
		bonus["awardTwoDayBonus"] = true;
		return Text(GiveDrop(player, "two_day_login" + choice).ToJsonString());
	}

	/// <summary>The share's or the comment's award (flag in the playerdata), once: the drop its screen shows.</summary>
	byte[] SocialAward(Account player, string flag, string dropId)
	{
		if ((bool)player.player[flag])
		{
			return Error(QUEST_AWARD_ALREADY_USED_WARN);
		}
		player.player[flag] = true;
		return Text(GiveDrop(player, dropId).ToJsonString());
	}
}
