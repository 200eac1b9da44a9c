// Stands in for the game's server: its requests for guilds (create, list and apply or cancel, accept or turn down, my guild and its members, leave, donate, edit the board, kick out, hand over, set positions, level up, the guild's bless, shop and boss).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

public partial class GameServer
{
	// the game's error codes (GameErrorType) the guild jobs answer with
	static class GuildError
	{
		public const int GUILD_MEMBER_ENOUGH_ERROR = 228;
		public const int GUILD_APPLY_NO_EXSIT_ERROR = 229;
		public const int GUILD_APPLY_EXSIT_ERROR = 231;
		public const int GUILD_MEMBER_IS_NO_MASTER_ERROR = 232;
		public const int GUILD_IS_NOT_EXSIT_ERROR = 233;
		public const int PLAYER_IS_IN_GUILD_ERROR = 235;
		public const int GUID_NAME_EXISTS_ERROR = 237;
		public const int GUILD_MASTER_CAN_NOT_EXIT_ERROR = 238;
		public const int GUILD_MASTER_CAN_NOT_OPERATION_OWN_ERROR = 240;
		// the day's count of a thing is used (the game has no code of its own for donations)
		public const int CD_FREE_COUNT_ALREADY_USED_ERROR = 81;
		public const int INFECT_MONSTER_ALREADY_DEAD_ERROR = 141;
		public const int MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR = 195;
	}

	// GuildBodyState: a member, an elder, the vice leader, the leader
	const int GUILD_MEMBER = 0;
	const int GUILD_ELDER = 8;
	const int GUILD_VICE_LEADER = 9;
	const int GUILD_LEADER = 10;
	// a guild keeps its last log lines, as ServerGuild's handlers do
	const int GUILD_LOG_KEPT = 10;
	// a member's day: free blesses, donations and boss hits (GameUI_UnionBoss shows hits left of 2)
	const int GUILD_FREE_BLESSES = 1;
	const int GUILD_DONATIONS = 3;
	const int GUILD_BOSS_HITS = 2;
	// the guild shop's slots (GameUI_UnionShop makes 8), each bought once till the next refresh
	const int GUILD_SHOP_SLOTS = 8;

	class GuildMember
	{
		public Account account;
		public int bodyType;
		// the member's contribution, spent in the guild shop and on blesses past the free ones
		public int contribution;
		// the day the counts below are of, and what is left of them
		public DateTime day;
		public int freeBlesses;
		public int donations;
		public int bossHits;
		// the member's guild shop: slot ("1".."8") to a guild_shop row and the times it can be bought
		public JsonObject shop;
	}

	class GuildBossFight
	{
		public string monsterId;
		public int totalHp;
		public int leftHp;
		// each member's damage to this boss, the beat list
		public Dictionary<Account, int> scores = new Dictionary<Account, int>();
		public string topName = "";
	}

	class Guild
	{
		public string id;
		public string name;
		public int level = 1;
		public int exp;
		public string board = "";
		public List<string> infos = new List<string>();
		public List<GuildMember> members = new List<GuildMember>();
		public List<Account> appliers = new List<Account>();
		public GuildBossFight boss;
	}

	// the guilds, shared by every player of this server
	List<Guild> guilds = new List<Guild>();
	int nextGuildId = 1;

	byte[] GuildJobs(Account player, string route, NameValueCollection query)
	{
		string[] p = route.Split('/');
		if (p[0] != "guild" || p.Length < 2)
		{
			return null;
		}
		Guild mine = guilds.FirstOrDefault(g => g.members.Any(m => m.account == player));
		switch (p[1])
		{
			case "newguild":
				return NewGuild(player, mine, p[2]);
			case "list":
				return Text(GuildList(player).ToJsonString());
			case "applyaddguild":
				return ApplyToGuild(player, mine, p[2]);
			case "canceladdguild":
				if (guilds.Count(g => g.id == p[2] && g.appliers.Remove(player)) == 0)
				{
					return Error(GuildError.GUILD_APPLY_NO_EXSIT_ERROR);
				}
				return Text(p[2]);
			case "myguild":
				return Text(MyGuild(mine).ToJsonString());
		}
		if (mine == null)
		{
			return Error(GuildError.GUILD_IS_NOT_EXSIT_ERROR);
		}
		GuildMember me = mine.members.First(m => m.account == player);
		switch (p[1])
		{
			case "memberlist":
				return Text(new JsonArray(mine.members.Select(m => (JsonNode)GuildBody(m)).ToArray()).ToJsonString());
			case "getapplierlist":
				if (me.bodyType != GUILD_LEADER)
				{
					return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
				}
				return Text(new JsonArray(mine.appliers.Select(a => (JsonNode)GuildApplier(a)).ToArray()).ToJsonString());
			case "agreeapplyguild":
				if (me.bodyType != GUILD_LEADER)
				{
					return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
				}
				return AgreeApplier(mine, p[2]);
			case "disagreeapplyguild":
				if (me.bodyType != GUILD_LEADER)
				{
					return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
				}
				if (mine.appliers.RemoveAll(a => a.uid == p[2]) == 0)
				{
					return Error(GuildError.GUILD_APPLY_NO_EXSIT_ERROR);
				}
				return Text(p[2]);
			case "kickout":
			case "transfer":
			case "setposition":
				return LeaderOnMember(mine, me, p);
			case "edit":
				if (me.bodyType != GUILD_LEADER)
				{
					return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
				}
				mine.board = p[2];
				return Text(JsonValue.Create(mine.board).ToJsonString());
			case "exit":
				return ExitGuild(mine, me);
			case "addcontribution":
				return Donate(mine, me, p[2]);
			case "myguilddata":
				return Text(GuildActivity(mine, me).ToJsonString());
			case "addlevel":
				return GuildLevelUp(mine, me);
			case "awardcircle":
				return GuildBless(me, int.Parse(p[2]));
			case "refreshshop":
				return RefreshGuildShop(me);
			case "buy":
				return GuildShopBuy(me, p[2], p[3]);
			case "refreshboss":
				return RefreshGuildBoss(mine, me);
			case "prehit":
				GuildBossFight boss = GuildBoss(mine);
				if (boss.leftHp == 0)
				{
					return Error(GuildError.INFECT_MONSTER_ALREADY_DEAD_ERROR);
				}
				return Text(boss.leftHp.ToString());
			case "hit":
				return HitGuildBoss(mine, me, int.Parse(p[2]));
			case "beatlist":
				return Text(BeatList(GuildBoss(mine)).ToJsonString());
		}
		return null;
	}

	/// <summary>A new guild of level 1 led by the player, for the game table's guildGem gems; the player's applications end.</summary>
	byte[] NewGuild(Account player, Guild mine, string name)
	{
		if (mine != null)
		{
			return Error(GuildError.PLAYER_IS_IN_GUILD_ERROR);
		}
		if (guilds.Any(g => g.name == name))
		{
			return Error(GuildError.GUID_NAME_EXISTS_ERROR);
		}
		byte[] refused = PayFor(player, "gem", (int)Table("game")["guildGem"]);
		if (refused != null)
		{
			return refused;
		}
		Guild guild = new Guild { id = (nextGuildId++).ToString(), name = name };
		guild.members.Add(new GuildMember { account = player, bodyType = GUILD_LEADER });
		GuildLog(guild, PlayerName(player) + " founded the guild");
		guilds.ForEach(g => g.appliers.Remove(player));
		guilds.Add(guild);
		return Text(guild.id);
	}

	/// <summary>Every guild, ranked by level and then exp, with the ids of the guilds the player applied to.</summary>
	JsonObject GuildList(Account player)
	{
		List<Guild> ranked = guilds.OrderByDescending(g => g.level).ThenByDescending(g => g.exp).ToList();
		JsonArray list = new JsonArray();
		foreach (Guild guild in ranked)
		{
			Account leader = guild.members.First(m => m.bodyType == GUILD_LEADER).account;
			list.Add(new JsonObject
			{
				["guildId"] = guild.id,
				["guildLevel"] = guild.level,
				["guildNumNow"] = guild.members.Count,
				["guildName"] = guild.name,
				["leaderName"] = PlayerName(leader),
				["leaderLevel"] = (int)leader.player["player"]["level"],
				["guildRank"] = ranked.IndexOf(guild) + 1
			});
		}
		JsonArray apply = new JsonArray(guilds.Where(g => g.appliers.Contains(player)).Select(g => (JsonNode)g.id).ToArray());
		return new JsonObject { ["guild"] = list, ["apply"] = apply };
	}

	/// <summary>The player asks to join a guild that has room; its leader accepts or not.</summary>
	byte[] ApplyToGuild(Account player, Guild mine, string guildId)
	{
		Guild guild = guilds.FirstOrDefault(g => g.id == guildId);
		if (guild == null)
		{
			return Error(GuildError.GUILD_IS_NOT_EXSIT_ERROR);
		}
		if (mine != null)
		{
			return Error(GuildError.PLAYER_IS_IN_GUILD_ERROR);
		}
		if (guild.appliers.Contains(player))
		{
			return Error(GuildError.GUILD_APPLY_EXSIT_ERROR);
		}
		if (guild.members.Count >= GuildMaxMembers(guild))
		{
			return Error(GuildError.GUILD_MEMBER_ENOUGH_ERROR);
		}
		guild.appliers.Add(player);
		return Text(guild.id);
	}

	/// <summary>The player's guild as ServerMainGuildCtrl reads it; guildId "0" when the player is in none.</summary>
	JsonObject MyGuild(Guild guild)
	{
		if (guild == null)
		{
			return new JsonObject { ["guildId"] = "0", ["guildName"] = "", ["guildLevel"] = 0, ["leaderName"] = "", ["board"] = "", ["infos"] = new JsonArray(), ["guildExp"] = 0 };
		}
		return new JsonObject
		{
			["guildId"] = guild.id,
			["guildName"] = guild.name,
			["guildLevel"] = guild.level,
			["leaderName"] = PlayerName(guild.members.First(m => m.bodyType == GUILD_LEADER).account),
			["board"] = guild.board,
			["infos"] = new JsonArray(guild.infos.Select(i => (JsonNode)i).ToArray()),
			["guildExp"] = guild.exp
		};
	}

	/// <summary>The leader takes an applier in, while the guild has room; the applier's other applications end.</summary>
	byte[] AgreeApplier(Guild guild, string uid)
	{
		Account applier = guild.appliers.FirstOrDefault(a => a.uid == uid);
		if (applier == null)
		{
			return Error(GuildError.GUILD_APPLY_NO_EXSIT_ERROR);
		}
		if (guilds.Any(g => g.members.Any(m => m.account == applier)))
		{
			guild.appliers.Remove(applier);
			return Error(GuildError.PLAYER_IS_IN_GUILD_ERROR);
		}
		if (guild.members.Count >= GuildMaxMembers(guild))
		{
			return Error(GuildError.GUILD_MEMBER_ENOUGH_ERROR);
		}
		guilds.ForEach(g => g.appliers.Remove(applier));
		GuildMember member = new GuildMember { account = applier, bodyType = GUILD_MEMBER };
		guild.members.Add(member);
		string log = PlayerName(applier) + " joined the guild";
		GuildLog(guild, log);
		return Text(new JsonObject { ["guildMemberQBean"] = GuildBody(member), ["log"] = log }.ToJsonString());
	}

	/// <summary>A member leaves; the leader may leave only a guild of one, which then ends.</summary>
	byte[] ExitGuild(Guild guild, GuildMember me)
	{
		if (me.bodyType == GUILD_LEADER && guild.members.Count > 1)
		{
			return Error(GuildError.GUILD_MASTER_CAN_NOT_EXIT_ERROR);
		}
		guild.members.Remove(me);
		if (guild.members.Count == 0)
		{
			guilds.Remove(guild);
		}
		string log = PlayerName(me.account) + " left the guild";
		GuildLog(guild, log);
		return Text(log);
	}

	/// <summary>
	/// A donation of the guild_donate row, while the member's day has donations left: its cost in gems (costType 0) or
	/// gold, its exp to the guild, its contribution to the member.
	/// </summary>
	byte[] Donate(Guild guild, GuildMember me, string type)
	{
		JsonNode row = Table("guild_donate")[type];
		if (row == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (MemberDay(me).donations == 0)
		{
			return Error(GuildError.CD_FREE_COUNT_ALREADY_USED_ERROR);
		}
		string field = (int)row["costType"] == 0 ? "gem" : "gold";
		int cost = (int)row["cost"];
		byte[] refused = PayFor(me.account, field, cost);
		if (refused != null)
		{
			return refused;
		}
		guild.exp += (int)row["exp"];
		me.donations--;
		me.contribution += (int)row["contribution"];
		string log = PlayerName(me.account) + " donated " + cost + " " + field + ", the guild gained " + (int)row["exp"] + " exp";
		GuildLog(guild, log);
		return Text(log);
	}

	/// <summary>The leader kicks another member out, hands the lead over to them (taking their position) or sets their position.</summary>
	byte[] LeaderOnMember(Guild guild, GuildMember me, string[] p)
	{
		if (me.bodyType != GUILD_LEADER)
		{
			return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
		}
		GuildMember member = guild.members.FirstOrDefault(m => m.account.uid == p[2]);
		if (member == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if (member == me)
		{
			return Error(GuildError.GUILD_MASTER_CAN_NOT_OPERATION_OWN_ERROR);
		}
		string log;
		switch (p[1])
		{
			case "kickout":
				guild.members.Remove(member);
				log = PlayerName(member.account) + " was kicked out of the guild";
				break;
			case "transfer":
				me.bodyType = member.bodyType;
				member.bodyType = GUILD_LEADER;
				log = PlayerName(me.account) + " handed the lead to " + PlayerName(member.account);
				break;
			default:
				int position = int.Parse(p[3]);
				if (position != GUILD_MEMBER && position != GUILD_ELDER && position != GUILD_VICE_LEADER)
				{
					return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
				}
				member.bodyType = position;
				log = PlayerName(member.account) + (position == GUILD_MEMBER ? " is now a member" : position == GUILD_ELDER ? " is now an elder" : " is now the vice leader");
				GuildLog(guild, log);
				return Text(log);
		}
		GuildLog(guild, log);
		// kick out and hand over reply with the log line as a JSON string
		return Text(JsonValue.Create(log).ToJsonString());
	}

	/// <summary>The member's counts of the day, filled again on a new day of the server clock; a first shop is stocked.</summary>
	GuildMember MemberDay(GuildMember me)
	{
		if (me.day != Now().Date)
		{
			me.day = Now().Date;
			me.freeBlesses = GUILD_FREE_BLESSES;
			me.donations = GUILD_DONATIONS;
			me.bossHits = GUILD_BOSS_HITS;
		}
		if (me.shop == null)
		{
			me.shop = NewGuildShop();
		}
		return me;
	}

	/// <summary>The member's guild day as ServerGuildActivity reads it: contribution, what is left of the day, the shop and the guild's boss.</summary>
	JsonObject GuildActivity(Guild guild, GuildMember me)
	{
		MemberDay(me);
		GuildBossFight boss = GuildBoss(guild);
		return new JsonObject
		{
			["guildContribute"] = me.contribution,
			["freeBlessNum"] = me.freeBlesses,
			["contributeNum"] = me.donations,
			["bossHitNum"] = me.bossHits,
			["guildShopMap"] = me.shop.DeepClone(),
			["guildBossDataBean"] = GuildBossBean(boss),
			["beatHpTopName"] = boss.topName
		};
	}

	/// <summary>The leader raises the guild a level once its exp reaches the next guild_level row's, paying that row's gold.</summary>
	byte[] GuildLevelUp(Guild guild, GuildMember me)
	{
		if (me.bodyType != GUILD_LEADER)
		{
			return Error(GuildError.GUILD_MEMBER_IS_NO_MASTER_ERROR);
		}
		JsonNode next = Table("guild_level")[(guild.level + 1).ToString()];
		if (next == null || guild.exp < (int)next["exp"])
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		byte[] refused = PayFor(me.account, "gold", (int)next["gold"]);
		if (refused != null)
		{
			return refused;
		}
		guild.level++;
		GuildLog(guild, "The guild rose to level " + guild.level);
		return Text(guild.level.ToString());
	}

	/// <summary>Blesses times over: each the drop of a random guild_bless row, free while the day's free blesses last, then for the game table's guildBlessGem of contribution.</summary>
	byte[] GuildBless(GuildMember me, int times)
	{
		MemberDay(me);
		int free = Math.Min(times, me.freeBlesses);
		int cost = (times - free) * (int)Table("game")["guildBlessGem"];
		if (me.contribution < cost)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		me.freeBlesses -= free;
		me.contribution -= cost;
		List<JsonNode> rows = ((JsonObject)Table("guild_bless")).Select(r => r.Value).ToList();
		JsonArray drops = new JsonArray();
		for (int i = 0; i < times; i++)
		{
			foreach (JsonNode drop in GiveDrop(me.account, (string)rows[dropRandom.Next(rows.Count)]["dropId"]).ToList())
			{
				drops.Add(drop.DeepClone());
			}
		}
		return Text(drops.ToJsonString());
	}

	/// <summary>A shop of random guild_shop rows, one to a slot, each to be bought once.</summary>
	JsonObject NewGuildShop()
	{
		List<string> rows = ((JsonObject)Table("guild_shop")).Select(r => r.Key).ToList();
		JsonObject shop = new JsonObject();
		for (int slot = 1; slot <= GUILD_SHOP_SLOTS; slot++)
		{
			shop[slot.ToString()] = new JsonObject { ["flag"] = rows[dropRandom.Next(rows.Count)], ["time"] = 1 };
		}
		return shop;
	}

	/// <summary>A new shop for the member, for the game table's guildShopGem gems; the reply is the shop.</summary>
	byte[] RefreshGuildShop(GuildMember me)
	{
		byte[] refused = PayFor(me.account, "gem", (int)Table("game")["guildShopGem"]);
		if (refused != null)
		{
			return refused;
		}
		MemberDay(me).shop = NewGuildShop();
		return Text(me.shop.ToJsonString());
	}

	/// <summary>Buys the slot's good once for its guild_shop price in contribution; the reply is the drop given.</summary>
	byte[] GuildShopBuy(GuildMember me, string slot, string goodId)
	{
		JsonNode good = MemberDay(me).shop[slot];
		if (good == null || (string)good["flag"] != goodId)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		if ((int)good["time"] == 0)
		{
			return Error(GuildError.MYSTERY_SHOP_BUY_TIME_OVERLOAD_ERROR);
		}
		JsonNode row = Table("guild_shop")[goodId];
		if (me.contribution < (int)row["price"])
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		JsonObject drop = Give(me.account, (int)row["dropType"], (string)row["dropId"], (int)row["number"]);
		if (drop == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		me.contribution -= (int)row["price"];
		good["time"] = 0;
		return Text(drop.ToJsonString());
	}

	/// <summary>The guild's boss, a random guild_boss row at the monster table's full hp when the guild has none yet.</summary>
	GuildBossFight GuildBoss(Guild guild)
	{
		if (guild.boss == null)
		{
			List<JsonNode> rows = ((JsonObject)Table("guild_boss")).Select(r => r.Value).ToList();
			string monsterId = (string)rows[dropRandom.Next(rows.Count)]["monsterId"];
			int hp = (int)Table("monster")[monsterId]["hp"];
			guild.boss = new GuildBossFight { monsterId = monsterId, totalHp = hp, leftHp = hp };
		}
		return guild.boss;
	}

	static JsonObject GuildBossBean(GuildBossFight boss)
	{
		return new JsonObject { ["monsterId"] = boss.monsterId, ["totalHp"] = boss.totalHp, ["leftHp"] = boss.leftHp };
	}

	/// <summary>A new boss for the guild, for the game table's guildRefBossGem gems; its beat list starts empty.</summary>
	byte[] RefreshGuildBoss(Guild guild, GuildMember me)
	{
		byte[] refused = PayFor(me.account, "gem", (int)Table("game")["guildRefBossGem"]);
		if (refused != null)
		{
			return refused;
		}
		guild.boss = null;
		return Text(GuildBossBean(GuildBoss(guild)).ToJsonString());
	}

	/// <summary>
	/// A fight's score (the hp the boss lost in it) taken off the boss, one of the day's hits used; the member gets its
	/// guild_boss row's gold, contribution and drop. The reply's gold and contribution are the new totals, as the handler reads them.
	/// </summary>
	byte[] HitGuildBoss(Guild guild, GuildMember me, int score)
	{
		GuildBossFight boss = GuildBoss(guild);
		if (boss.leftHp == 0)
		{
			return Error(GuildError.INFECT_MONSTER_ALREADY_DEAD_ERROR);
		}
		if (MemberDay(me).bossHits == 0)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		me.bossHits--;
		score = Math.Max(0, Math.Min(score, boss.leftHp));
		boss.leftHp -= score;
		int beaten;
		boss.scores.TryGetValue(me.account, out beaten);
		boss.scores[me.account] = beaten + score;
		if (boss.leftHp == 0)
		{
			boss.topName = PlayerName(boss.scores.OrderByDescending(s => s.Value).First().Key);
		}
		JsonNode row = ((JsonObject)Table("guild_boss")).Select(r => r.Value).First(r => (string)r["monsterId"] == boss.monsterId);
		JsonNode data = me.account.player["player"];
		data["gold"] = (int)data["gold"] + (int)row["gold"];
		me.contribution += (int)row["contribution"];
		return Text(new JsonObject
		{
			["leftHp"] = boss.leftHp,
			["gold"] = (int)data["gold"],
			["contribution"] = me.contribution,
			["drop"] = GiveDrop(me.account, (string)row["dropId"])
		}.ToJsonString());
	}

	/// <summary>The boss's beat list as GuildBossHitBean, top scorer first.</summary>
	static JsonArray BeatList(GuildBossFight boss)
	{
		JsonArray list = new JsonArray();
		foreach (KeyValuePair<Account, int> beat in boss.scores.OrderByDescending(s => s.Value))
		{
			JsonNode data = beat.Key.player["player"];
			list.Add(new JsonObject
			{
				["playerId"] = beat.Key.uid,
				["playerName"] = (string)data["name"],
				["playerSex"] = (int)data["gender"],
				["iconType"] = (int)data["roleType"],
				["playerLevel"] = (int)data["level"],
				["beatScore"] = beat.Value
			});
		}
		return list;
	}

	int GuildMaxMembers(Guild guild)
	{
		return (int)Table("guild_level")[guild.level.ToString()]["maxNum"];
	}

	static void GuildLog(Guild guild, string log)
	{
		guild.infos.Add(log);
		if (guild.infos.Count > GUILD_LOG_KEPT)
		{
			guild.infos.RemoveAt(0);
		}
	}

	static string PlayerName(Account account)
	{
		return (string)account.player["player"]["name"];
	}

	/// <summary>A ServerGuildBodyCtrl of the member.</summary>
	static JsonObject GuildBody(GuildMember member)
	{
		JsonNode data = member.account.player["player"];
		return new JsonObject
		{
			["playerId"] = member.account.uid,
			["playerName"] = (string)data["name"],
			["playerSex"] = (int)data["gender"],
			["iconType"] = (int)data["roleType"],
			["playerLevel"] = (int)data["level"],
			["playerState"] = 0,
			["sign"] = (string)member.account.player["signature"],
			["bodyType"] = member.bodyType
		};
	}

	/// <summary>A ServerGuildApplierCtrl of the account.</summary>
	static JsonObject GuildApplier(Account account)
	{
		JsonNode data = account.player["player"];
		return new JsonObject
		{
			["applierID"] = account.uid,
			["applierName"] = (string)data["name"],
			["applierSex"] = (int)data["gender"],
			["iconType"] = (int)data["roleType"],
			["applierLevel"] = (int)data["level"]
		};
	}
}
