// Stands in for the game's server: its requests for stages, quests and daily tasks.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// GameErrorType
	const int QUEST_CONFIG_NOT_EXISTS_ERROR = 60;
	const int FIELD_STAGE_ENTITY_NOT_EXISTS_ERROR = 62;
	const int FIELD_STAGE_CONFIG_NOT_EXISTS_ERROR = 63;
	const int FIELD_STAGE_BEYOUD_PLAY_COUNT_ERROR = 64;
	const int FIELD_STAGE_ID_EMPTY_ERROR = 65;
	const int STAMINA_NOT_ENOUGH_COST_ERROR = 68;
	const int QUEST_NOT_FINISH_ERROR = 75;
	const int QUEST_AWARD_ALREADY_USED_WARN = 115;
	// QuestCompleteType.ZHANSHENGGUANQIA: a quest finished by winning the stage in finishValue
	const int QUEST_WIN_STAGE = 1;
	// eDailyQuestType.TypeBattlePVE
	const int DAILY_WIN_STAGE = 1;
	// A loss below this level gives the entry stamina back, as the client counts it.
	const int STAMINA_REFUND_LEVEL = 25;

	// the stage each player has entered and not yet ended, by uid
	Dictionary<string, string> enteredField = new Dictionary<string, string>();

	byte[] StageJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		switch (p[0] + "/" + (p.Length > 1 ? p[1] : ""))
		{
			case "stage/enter":
				return EnterStage(player, p[2]);
			case "stage/end":
				return EndStage(player, int.Parse(p[2]));
			case "quest/award":
				return QuestAward(player, p[2]);
			case "quest/levelupgetopenachieve":
				return OpenAchieve(player);
			case "dailytask/enter":
				return Text(DailyTasks(player).ToJsonString());
			case "dailytask/award":
				return DailyTaskAward(player, p[2]);
		}
		return null;
	}

	/// <summary>All fields of the dungeon table in play order, each with its battle id.</summary>
	List<(string battleId, JsonNode field)> Fields()
	{
		List<(string, JsonNode)> list = new List<(string, JsonNode)>();
		foreach (JsonNode battle in (JsonArray)Table("dungeon"))
		{
			foreach (JsonNode field in (JsonArray)battle["field"])
			{
				list.Add(((string)battle["battleId"], field));
			}
		}
		return list;
	}

	/// <summary>The player's record of a field in normalRecord (by battle id), made when absent.</summary>
	JsonNode Record(Account player, string battleId, string fieldId)
	{
		JsonObject records = (JsonObject)player.player["normalRecord"];
		if (records[battleId] == null)
		{
			records[battleId] = new JsonArray();
		}
		JsonArray list = (JsonArray)records[battleId];
		JsonNode record = list.FirstOrDefault(r => (string)r["fieldId"] == fieldId);
		if (record == null)
		{
			record = new JsonObject { ["fieldId"] = fieldId, ["playCount"] = 0, ["buyCount"] = 0, ["star"] = 0 };
			list.Add(record);
		}
		return record;
	}

	/// <summary>Entering a field opened to the player costs its stamina; the reply holds its waves of monsters.</summary>
	byte[] EnterStage(Account player, string fieldId)
	{
		List<(string battleId, JsonNode field)> fields = Fields();
		int index = fields.FindIndex(f => (string)f.field["fieldId"] == fieldId);
		if (index < 0)
		{
			return Error(FIELD_STAGE_CONFIG_NOT_EXISTS_ERROR);
		}
		// lastStage is the newest field opened; the ones before it in the table are open too
		if (index > fields.FindIndex(f => (string)f.field["fieldId"] == (string)player.player["lastStage"]["fieldId"]))
		{
			return Error(FIELD_STAGE_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonNode field = fields[index].field;
		JsonNode record = Record(player, fields[index].battleId, fieldId);
		if ((int)record["playCount"] >= (int)field["dayCount"] + (int)record["buyCount"])
		{
			return Error(FIELD_STAGE_BEYOUD_PLAY_COUNT_ERROR);
		}
		JsonNode data = player.player["player"];
		if ((int)data["stamina"] < (int)field["stamina"])
		{
			return Error(STAMINA_NOT_ENOUGH_COST_ERROR);
		}
		data["stamina"] = (int)data["stamina"] - (int)field["stamina"];
		enteredField[player.uid] = fieldId;

		JsonObject waves = new JsonObject();
		JsonArray monsters = (JsonArray)field["waves"];
		for (int i = 0; i < monsters.Count; i++)
		{
			waves[(i + 1).ToString()] = new JsonArray(monsters[i].AsArray().Select(m => (JsonNode)new JsonObject { ["monsterId"] = (string)m, ["drop"] = false }).ToArray());
		}
		return Text(new JsonObject { ["stamina"] = (int)data["stamina"], ["gem"] = (int)data["gem"], ["waveArrages"] = waves }.ToJsonString());
	}

	/// <summary>
	/// The result of the field entered last. A win records the play and the stars, gives the field's exp
	/// and drop, moves the quests won by it on, opens the next field and counts for the daily tasks.
	/// </summary>
	byte[] EndStage(Account player, int stars)
	{
		string fieldId;
		if (!enteredField.Remove(player.uid, out fieldId))
		{
			return Error(FIELD_STAGE_ID_EMPTY_ERROR);
		}
		List<(string battleId, JsonNode field)> fields = Fields();
		int index = fields.FindIndex(f => (string)f.field["fieldId"] == fieldId);
		JsonNode field = fields[index].field;
		JsonNode data = player.player["player"];
		if (stars <= 0)
		{
			if ((int)data["level"] < STAMINA_REFUND_LEVEL)
			{
				data["stamina"] = (int)data["stamina"] + (int)field["stamina"];
			}
			return Text(new JsonObject { ["stamina"] = (int)data["stamina"] }.ToJsonString());
		}
		JsonNode record = Record(player, fields[index].battleId, fieldId);
		record["playCount"] = (int)record["playCount"] + 1;
		record["star"] = Math.Max((int)record["star"], Math.Min(stars, 3));
		AddExp(player, (int)field["exp"]);
		// the client adds the drops' gold itself, on top of the gold in the reply
		int gold = (int)data["gold"];
		JsonArray drops = GiveDrop(player, (string)field["dropid"]);

		JsonArray finished = new JsonArray();
		JsonObject added = new JsonObject();
		bool dropped = false;
		JsonObject current = (JsonObject)player.player["questCurrent"];
		foreach (KeyValuePair<string, JsonNode> quest in current.ToList())
		{
			JsonNode config = Table("quest")[quest.Key];
			if ((int)config["finishType"] != QUEST_WIN_STAGE || (string)config["finishValue"][0] != fieldId)
			{
				continue;
			}
			quest.Value["count"] = (int)quest.Value["count"] + 1;
			if ((int)quest.Value["count"] < (int)config["repeatCount"])
			{
				continue;
			}
			current.Remove(quest.Key);
			finished.Add(quest.Key);
			if (!string.IsNullOrEmpty((string)config["dropId"]))
			{
				dropped = true;
				((JsonArray)player.player["questAwardList"]).Add(quest.Key);
			}
			string next = (string)config["nextId"];
			if (!string.IsNullOrEmpty(next) && Table("quest")[next] != null)
			{
				current[next] = new JsonObject { ["count"] = 0, ["createTime"] = 0 };
				added[next] = new JsonObject { ["count"] = 0, ["createTime"] = 0 };
			}
		}

		JsonObject opened = null;
		JsonNode lastStage = player.player["lastStage"];
		if ((string)lastStage["fieldId"] == fieldId && index + 1 < fields.Count)
		{
			opened = new JsonObject { ["battleId"] = fields[index + 1].battleId, ["fieldId"] = (string)fields[index + 1].field["fieldId"] };
			player.player["lastStage"] = opened.DeepClone();
		}
		CountDailyTask(player, DAILY_WIN_STAGE);

		JsonObject reply = new JsonObject
		{
			["gold"] = gold,
			["drop"] = drops,
			["level"] = (int)data["level"],
			["exp"] = (int)data["exp"],
			["wasDroped"] = dropped,
			["chipId"] = "",
			["notify"] = new JsonObject { ["add_quest_notify"] = added, ["finish_quest_notify"] = finished, ["dungeon_allow"] = opened },
			["infectTrigger"] = new JsonObject { ["quality"] = 0, ["monsterId"] = "", ["messageId"] = "" }
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>Exp is a running total; each level of the level table is reached at its levelExp.</summary>
	void AddExp(Account player, int exp)
	{
		JsonNode data = player.player["player"];
		JsonArray levels = (JsonArray)Table("level");
		int maxLevel = Math.Min(levels.Count, (int)Table("game")["user_max_level"]);
		data["exp"] = (int)data["exp"] + exp;
		int level = (int)data["level"];
		while (level < maxLevel && (int)data["exp"] >= (int)levels[level]["levelExp"])
		{
			level++;
			// a level up below 30 gives 8 stamina, up to 30, as the client counts it
			if (level < 30)
			{
				data["stamina"] = Math.Min((int)data["stamina"] + 8, 30);
			}
		}
		data["level"] = level;
	}

	/// <summary>The drop of a finished quest, once.</summary>
	byte[] QuestAward(Account player, string questId)
	{
		JsonNode config = Table("quest")[questId];
		if (config == null)
		{
			return Error(QUEST_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonArray waiting = (JsonArray)player.player["questAwardList"];
		JsonNode entry = waiting.FirstOrDefault(q => (string)q == questId);
		if (entry == null)
		{
			return Error(player.player["questCurrent"][questId] != null ? QUEST_NOT_FINISH_ERROR : QUEST_AWARD_ALREADY_USED_WARN);
		}
		waiting.Remove(entry);
		return Text(GiveDrop(player, (string)config["dropId"]).ToJsonString());
	}

	/// <summary>
	/// After a level up: the first achievement chain (mainType 2, isFirst) the new level opens, or a
	/// repeatCount of -1 when none opens.
	/// </summary>
	byte[] OpenAchieve(Account player)
	{
		int level = (int)player.player["player"]["level"];
		JsonArray tracked = (JsonArray)player.player["achieveAwardList"];
		foreach (KeyValuePair<string, JsonNode> quest in (JsonObject)Table("quest"))
		{
			if ((int)quest.Value["mainType"] == 2 && (int)quest.Value["isFirst"] == 1 && (int)quest.Value["level"] <= level
				&& !tracked.Any(a => (string)a["currentAchieve"] == quest.Key))
			{
				JsonObject achieve = new JsonObject { ["currentAchieve"] = quest.Key, ["repeatCount"] = 0 };
				tracked.Add(achieve.DeepClone());
				return Text(achieve.ToJsonString());
			}
		}
		return Text(new JsonObject { ["currentAchieve"] = "", ["repeatCount"] = -1 }.ToJsonString());
	}

	/// <summary>Today's daily tasks: the count done of each type, the points they made and the awards taken.</summary>
	JsonNode DailyTasks(Account player)
	{
		string today = Now().ToString("yyyy-MM-dd");
		JsonNode tasks = player.player["dailyTask"];
		if (tasks == null || (string)tasks["day"] != today)
		{
			tasks = new JsonObject { ["day"] = today, ["point"] = 0, ["dailyTaskBeans"] = new JsonArray(), ["isAwards"] = new JsonArray() };
			player.player["dailyTask"] = tasks;
		}
		// a tier of a type gives its points once the count reaches it
		int point = 0;
		foreach (JsonNode bean in (JsonArray)tasks["dailyTaskBeans"])
		{
			JsonObject tiers = (JsonObject)Table("daily_task_config")[bean["type"].ToString()];
			if (tiers != null)
			{
				point += tiers.Where(t => (int)bean["count"] >= (int)t.Value["count"]).Sum(t => (int)t.Value["point"]);
			}
		}
		tasks["point"] = point;
		return tasks;
	}

	void CountDailyTask(Account player, int type)
	{
		JsonArray beans = (JsonArray)DailyTasks(player)["dailyTaskBeans"];
		JsonNode bean = beans.FirstOrDefault(b => (int)b["type"] == type);
		if (bean == null)
		{
			bean = new JsonObject { ["type"] = type, ["count"] = 0 };
			beans.Add(bean);
		}
		bean["count"] = (int)bean["count"] + 1;
	}

	/// <summary>A daily chest: its drop once the day's points reach its point, once a day.</summary>
	byte[] DailyTaskAward(Account player, string awardId)
	{
		JsonNode award = Table("daily_task_drop_config")[awardId];
		if (award == null)
		{
			return Error(QUEST_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonNode tasks = DailyTasks(player);
		JsonArray taken = (JsonArray)tasks["isAwards"];
		if (taken.Any(a => (string)a == awardId))
		{
			return Error(QUEST_AWARD_ALREADY_USED_WARN);
		}
		if ((int)tasks["point"] < (int)award["point"])
		{
			return Error(QUEST_NOT_FINISH_ERROR);
		}
		taken.Add(awardId);
		return Text(GiveDrop(player, (string)award["dropId"]).ToJsonString());
	}
}
