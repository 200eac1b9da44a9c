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
	const int FIELD_STAGE_BUY_COUNT_BEYOUD_ERROR = 66;
	const int STAMINA_NOT_ENOUGH_COST_ERROR = 68;
	const int BATTLE_BONUS_REWARD_NOT_EXISTS_ERROR = 69;
	const int BATTLE_BONUS_ALREADY_REWARD_ERROR = 70;
	const int BATTLE_STAR_NOT_ENOUGH_ERROR = 71;
	const int FIELD_SWEEP_NOT_ALLOWED_ERROR = 151;
	const int QUEST_NOT_FINISH_ERROR = 75;
	const int QUEST_AWARD_ALREADY_USED_WARN = 115;
	// QuestCompleteType.ZHANSHENGGUANQIA: a quest finished by winning the stage in finishValue
	const int QUEST_WIN_STAGE = 1;
	// eDailyQuestType.TypeBattlePVE
	const int DAILY_WIN_STAGE = 1;
	// A loss below this level gives the entry stamina back, as the client counts it.
	const int STAMINA_REFUND_LEVEL = 25;
	// The sweep opens at this level (GameUI_GuanQiaChildCtrl.ClickQuickFight).
	const int SWEEP_LEVEL = 10;
	// the vip table's row of the plays a field can be bought a day (ClientVipData.GetBuyEnterBattleCount)
	const int VIP_FIELD_BUY_COUNT = 16;

	// the stage each player has entered and not yet ended, by uid
	Dictionary<string, string> enteredField = new Dictionary<string, string>();
	// the gold stage (its key in the gold_stage table) each player has entered and not yet ended, by uid
	Dictionary<string, string> enteredGold = new Dictionary<string, string>();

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
			case "stage/award":
				return StageAward(player, p[2], false);
			case "stage/awardclearstage":
				return StageAward(player, p[2], true);
			case "stage/buy":
				return BuyFieldPlays(player, p[2], int.Parse(p[3]));
			case "sweep/sweepdrop":
				return Sweep(player, p[2], int.Parse(p[3]));
			case "activity/gold":
				return p[2] == "enter" ? EnterGold(player, p[3]) : EndGold(player, int.Parse(p[3]));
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
			// the field's infectProbability (in hundredths) is the chance the fight finds an infected monster
			["infectTrigger"] = dropRandom.Next(100) < ((int?)field["infectProbability"] ?? 0) ? InfectTrigger(player)
				: new JsonObject { ["quality"] = 0, ["monsterId"] = "", ["messageId"] = "" }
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

	/// <summary>
	/// A stage's award, once: the clear award (its rewardStage drop) once its last field has a star,
	/// the full-star award (its reward drop) once every field has three.
	/// </summary>
	byte[] StageAward(Account player, string battleId, bool clear)
	{
		JsonNode battle = ((JsonArray)Table("dungeon")).FirstOrDefault(b => (string)b["battleId"] == battleId);
		if (battle == null)
		{
			return Error(BATTLE_BONUS_REWARD_NOT_EXISTS_ERROR);
		}
		JsonArray taken = (JsonArray)player.player[clear ? "awardStageClearList" : "awardStageBonusList"];
		if (taken.Any(t => (string)t == battleId))
		{
			return Error(BATTLE_BONUS_ALREADY_REWARD_ERROR);
		}
		JsonArray fields = (JsonArray)battle["field"];
		IEnumerable<JsonNode> needed = clear ? fields.Skip(fields.Count - 1) : fields;
		if (needed.Any(f => (int)Record(player, battleId, (string)f["fieldId"])["star"] < (clear ? 1 : 3)))
		{
			return Error(BATTLE_STAR_NOT_ENOUGH_ERROR);
		}
		taken.Add(battleId);
		return Text(GiveDrop(player, (string)battle[clear ? "rewardStage" : "reward"]).ToJsonString());
	}

	/// <summary>
	/// Plays of a field bought (five at a time, as the stage screen does) for the gems the screen shows:
	/// (plays bought so far * 5 + 15) * the field's price, while the plays bought stay under the vip level's count; gives the gem total.
	/// </summary>
	byte[] BuyFieldPlays(Account player, string fieldId, int plays)
	{
		List<(string battleId, JsonNode field)> fields = Fields();
		int index = fields.FindIndex(f => (string)f.field["fieldId"] == fieldId);
		if (index < 0)
		{
			return Error(FIELD_STAGE_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonNode record = Record(player, fields[index].battleId, fieldId);
		int bought = (int)record["buyCount"];
		if (bought >= VipLimit(player, VIP_FIELD_BUY_COUNT))
		{
			return Error(FIELD_STAGE_BUY_COUNT_BEYOUD_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (bought * 5 + 15) * (int)fields[index].field["price"]);
		if (refused != null)
		{
			return refused;
		}
		record["buyCount"] = bought + plays;
		return Text(player.player["player"]["gem"].ToString());
	}

	/// <summary>
	/// Wins a field times over at once (from level 10; at vip 0 only a three-star field): each run takes
	/// its stamina and a play, gives its exp and its drop (one list a run); the reply has the gold after them.
	/// </summary>
	byte[] Sweep(Account player, string fieldId, int times)
	{
		List<(string battleId, JsonNode field)> fields = Fields();
		int index = fields.FindIndex(f => (string)f.field["fieldId"] == fieldId);
		if (index < 0)
		{
			return Error(FIELD_STAGE_CONFIG_NOT_EXISTS_ERROR);
		}
		JsonNode field = fields[index].field;
		JsonNode record = Record(player, fields[index].battleId, fieldId);
		JsonNode data = player.player["player"];
		if ((int)data["level"] < SWEEP_LEVEL || ((int)data["vipLevel"] == 0 && (int)record["star"] < 3))
		{
			return Error(FIELD_SWEEP_NOT_ALLOWED_ERROR);
		}
		if ((int)record["playCount"] + times > (int)field["dayCount"] + (int)record["buyCount"])
		{
			return Error(FIELD_STAGE_BEYOUD_PLAY_COUNT_ERROR);
		}
		if ((int)data["stamina"] < times * (int)field["stamina"])
		{
			return Error(STAMINA_NOT_ENOUGH_COST_ERROR);
		}
		data["stamina"] = (int)data["stamina"] - times * (int)field["stamina"];
		record["playCount"] = (int)record["playCount"] + times;
		JsonObject drops = new JsonObject();
		JsonArray chips = new JsonArray();
		for (int run = 1; run <= times; run++)
		{
			AddExp(player, (int)field["exp"]);
			drops[run.ToString()] = GiveDrop(player, (string)field["dropid"]);
			chips.Add("");
			CountDailyTask(player, DAILY_WIN_STAGE);
		}
		return Text(new JsonObject { ["gold"] = (int)data["gold"], ["level"] = (int)data["level"], ["exp"] = (int)data["exp"], ["dropList"] = drops, ["chipIds"] = chips }.ToJsonString());
	}

	/// <summary>
	/// A gold stage (gold_stage table) opens once its opencon field has a star; entering needs one of the
	/// day's gold-stage plays, and no stamina (the client counts none for it: ServerBattle.EndGoldBattleHandler).
	/// The reply is its waves, each the monster ids joined by commas.
	/// </summary>
	byte[] EnterGold(Account player, string goldId)
	{
		JsonNode gold = Table("gold_stage")[goldId];
		if (gold == null)
		{
			return Error(ELITE_BATTLE_CONFIG_NOT_EXISTS_ERROR);
		}
		string opencon = (string)gold["opencon"];
		JsonNode record = ((JsonArray)player.player["normalRecord"][opencon.Split('_')[0]])?.FirstOrDefault(r => (string)r["fieldId"] == opencon);
		if (record == null || (int)record["star"] <= 0)
		{
			return Error(ELITE_BATTLE_NOT_ALLOWED_ERROR);
		}
		if ((int)player.player["goldStageCount"] <= 0)
		{
			return Error(ELITE_BATTLE_PLAYCOUNT_NOT_ENOUGH_ERROR);
		}
		return Enter(player, gold, 0, enteredGold, goldId);
	}

	/// <summary>A gold stage won (the client reports wins only) takes a play, and gives its crystal and its drop; the reply has the totals after them.</summary>
	byte[] EndGold(Account player, int state)
	{
		string key;
		if (!enteredGold.Remove(player.uid, out key))
		{
			return Error(ELITE_BATTLE_ID_EMPTY_ERROR);
		}
		JsonNode data = player.player["player"];
		JsonArray drops = new JsonArray();
		if (state > 0)
		{
			JsonNode gold = Table("gold_stage")[key];
			player.player["goldStageCount"] = (int)player.player["goldStageCount"] - 1;
			data["crystal"] = (int)data["crystal"] + (int)gold["crystal"];
			drops = GiveDrop(player, (string)gold["dropid"]);
		}
		return Text(new JsonObject { ["leftGold"] = (int)data["gold"], ["crystal"] = (int)data["crystal"], ["drop"] = drops }.ToJsonString());
	}
}
