// Stands in for the game's server: its requests for guilds (create, list and apply or cancel, accept or turn down, my guild and its members, leave, donate, edit the board, kick out, hand over, set positions).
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
	}

	// GuildBodyState: a member, an elder, the vice leader, the leader
	const int GUILD_MEMBER = 0;
	const int GUILD_ELDER = 8;
	const int GUILD_VICE_LEADER = 9;
	const int GUILD_LEADER = 10;
	// a guild keeps its last log lines, as ServerGuild's handlers do
	const int GUILD_LOG_KEPT = 10;

	class GuildMember
	{
		public Account account;
		public int bodyType;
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

	/// <summary>A donation of the guild_donate row: its cost in gems (costType 0) or gold, its exp to the guild.</summary>
	byte[] Donate(Guild guild, GuildMember me, string type)
	{
		JsonNode row = Table("guild_donate")[type];
		if (row == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		string field = (int)row["costType"] == 0 ? "gem" : "gold";
		int cost = (int)row["cost"];
		byte[] refused = PayFor(me.account, field, cost);
		if (refused != null)
		{
			return refused;
		}
		guild.exp += (int)row["exp"];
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
