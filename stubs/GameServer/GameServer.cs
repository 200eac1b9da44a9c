// Stands in for the game's server: answers the client's HTTP requests on 127.0.0.1, keeping accounts and players in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public partial class GameServer
{
	// The game's error codes (GameErrorType) this server answers with.
	const int EMAIL_OR_PASSWORD_ERROR = -2;
	const int SESSION_INVALID = -3;
	const int NICKNAME_EMPTY_ERROR = 9;
	const int EMAIL_ALREADY_EXISTS_ERROR = 10;
	const int ROLE_TYPE_CANNOT_REPEAT_SET_ERROR = 15;
	const int GEMS_NOT_ENOUGH_ERROR = 36;
	const int STAMINA_AWARD_NOT_ALLOWED_AT_THIS_TIME = 93;
	const int LOGIN_SIGN_AWARD_ALREADY_USED_ERROR = 94;
	const int ITEM_NOT_ENOUGH_ERROR = 134;
	const int CRYSTAL_NOT_ENOUGH_ERROR = 196;
	// DropType
	const int DROP_CARD = 1;
	const int DROP_EQUIP = 3;
	const int DROP_ITEM = 4;
	const int DROP_GEM = 6;
	const int DROP_EXP = 9;
	const int DROP_GOLD = 10;

	class Account
	{
		public string uid;
		public string name;
		public string password;
		public JsonObject player;
		// the lucky cat's roulette was set up (its first beckon)
		public bool settingRoulette;
		// the first pet was chosen (regist/dosettingcard)
		public bool settingCard;
		// the server clock (seconds) the stamina was last recovered to
		public long staminaAt = -1;
		// the day of the server clock the 7-day sign-in was last signed on
		public DateTime signedOn;
	}

	HttpListener listener;
	string dataDir;
	byte[] bundle;
	int nextUid = 10001;
	// the ids NewId gives, above the new player's own (data/player.json)
	static long nextEntityId = 100000;
	object gate = new object();
	Dictionary<string, Account> accountsByName = new Dictionary<string, Account>();
	Dictionary<string, Account> accountsByUid = new Dictionary<string, Account>();
	Dictionary<string, Account> accountsByDevice = new Dictionary<string, Account>();
	Dictionary<string, Account> accountsBySignIn = new Dictionary<string, Account>();
	// the session (the LCookie header the client sends) a log-in was made in
	Dictionary<string, Account> accountsBySession = new Dictionary<string, Account>();
	Random dropRandom = new Random();

	public string Url { get; private set; }
	/// <summary>The server's clock: meal times and the player's serverTime are read from it.</summary>
	public Func<DateTime> Now = () => DateTime.Now;

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		GameServer server = Start(port);
		Console.WriteLine("game server stand-in on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts on the port given, or on a free one when it is 0.</summary>
	public static GameServer Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		GameServer server = new GameServer();
		server.dataDir = Path.Combine(AppContext.BaseDirectory, "GameServerData");
		server.bundle = server.ZipTables();
		server.Url = "http://127.0.0.1:" + port + "/";
		server.listener = new HttpListener();
		server.listener.Prefixes.Add(server.Url);
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
		}
	}

	void Answer(HttpListenerContext ctx)
	{
		try
		{
			byte[] body;
			lock (gate)
			{
				body = Route(ctx.Request.Url, ctx.Request.RawUrl, ctx.Request.Headers["LCookie"], ctx.Response);
			}
			if (body == null)
			{
				ctx.Response.StatusCode = 404;
				body = new byte[0];
			}
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("[server] " + e.Message);
			ctx.Response.Abort();
		}
	}

	byte[] Route(Uri url, string rawUrl, string cookie, HttpListenerResponse response)
	{
		// each part as the client escaped it (WWW.EscapeURL: form encoding), split before it is decoded
		string[] parts = rawUrl.Split('?')[0].Trim('/').Split('/').Select(HttpUtility.UrlDecode).ToArray();
		string path = string.Join("/", parts);
		NameValueCollection query = HttpUtility.ParseQueryString(url.Query);
		Console.WriteLine("[server] " + path + Uri.UnescapeDataString(url.Query));

		if (path.StartsWith("webservice/"))
		{
			string file = Path.Combine(dataDir, "webservice", Path.GetFileName(path));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}
		if (path.StartsWith("cdn/") && path.EndsWith(".assetbundle"))
		{
			return bundle;
		}
		if (path == "getlobby")
		{
			JsonArray list = new JsonArray();
			list.Add(new JsonObject { ["serverId"] = 1, ["name"] = "Local", ["addr"] = Url.TrimEnd('/'), ["status"] = 1, ["openTimestamp"] = 0 });
			return Text(list.ToJsonString());
		}

		if (parts.Length >= 3 && parts[0] == "game")
		{
			Account player;
			if (!accountsByUid.TryGetValue(parts[1], out player))
			{
				return Error(SESSION_INVALID);
			}
			return Logic(player, string.Join("/", parts.Skip(2)), query);
		}
		if (path == "cardcdkeyserver/checklog/dopost")
		{
			// the client's error report: its message comes in the form body
			return Text("1");
		}
		if (path == "cardchatserver/op/getranklist")
		{
			return LotteryRank();
		}
		if (path == "cardchatserver/getlimitedgroupbuy")
		{
			return GroupBuyCount();
		}
		if (parts.Length == 2 && parts[0] == "cardchatserver")
		{
			return Chat(parts[1], query);
		}
		if (path == "cardloginserver/regist/dosettingroulette")
		{
			Account player;
			return cookie != null && accountsBySession.TryGetValue(cookie, out player) ? SettingRoulette(player) : Error(SESSION_INVALID);
		}
		if (path == "login/dologout")
		{
			// SDKServer.GameLogOut posts it on the login address, without cardpayserver/
			return LogOut(cookie);
		}
		if (parts.Length < 2 || parts[0] != "cardpayserver")
		{
			return null;
		}
		string route = parts.Length >= 3 ? parts[1] + "/" + parts[2] : parts[1];
		string[] p = parts.Skip(3).ToArray();
		switch (route)
		{
			case "login/getsession":
				string session = Guid.NewGuid().ToString("N");
				response.AppendHeader("Set-Cookie", "JSESSIONID=" + session);
				return Text(session);
			case "dovalid":
				string md5 = Convert.ToHexString(MD5.HashData(bundle)).ToLowerInvariant();
				JsonObject valid = new JsonObject
				{
					["cdnServer"] = Url + "cdn",
					["chatServer"] = Url,
					["GameDatas.assetbundle"] = md5,
					["GameDatas_AND.assetbundle"] = md5,
					["GameDatas_IOS.assetbundle"] = md5
				};
				return Text(valid.ToJsonString());
			case "engoogle/finishengoogle":
				return FinishGooglePay(cookie, query["base64Sign"]);
			case "login/getbindstatusenfb":
				// 5: a device the server has not seen, 1: a device bound to an account.
				return Text(accountsByDevice.ContainsKey(p[0]) ? "1" : "5");
			case "regist/doregistdevice":
				if (!accountsByDevice.ContainsKey(p[0]))
				{
					accountsByDevice[p[0]] = NewAccount(p[0], null);
				}
				return Text("1");
			case "regist/doregist":
			case "regist/dobind":
				if (accountsByName.ContainsKey(p[1]))
				{
					return Error(EMAIL_ALREADY_EXISTS_ERROR);
				}
				Account created = NewAccount(p[1], p[2]);
				accountsByName[p[1]] = created;
				accountsByDevice[p[0]] = created;
				return LoginReply(created, cookie);
			case "login/dologin":
				Account named;
				if (!accountsByName.TryGetValue(p[1], out named) || named.password != p[2])
				{
					return Error(EMAIL_OR_PASSWORD_ERROR);
				}
				accountsByDevice[p[0]] = named;
				return LoginReply(named, cookie);
			case "login/dologindeviceid":
			case "login/dologinenguest":
				return LoginReply(DeviceAccount(p[0]), cookie);
			case "login/dologinenemail":
			case "login/dologinenfb":
				// p[1] is the sign-in service's user id; its session was checked by that service.
				Account user;
				if (!accountsBySignIn.TryGetValue(p[1], out user))
				{
					user = NewAccount(p[1], null);
					accountsBySignIn[p[1]] = user;
				}
				accountsByDevice[p[0]] = user;
				return LoginReply(user, cookie);
			case "regist/dosettingrole":
				string nickname = query["nickname"];
				Account device;
				if (string.IsNullOrEmpty(nickname) || !accountsByDevice.TryGetValue(p[0], out device))
				{
					return Error(NICKNAME_EMPTY_ERROR);
				}
				JsonObject data = (JsonObject)device.player["player"];
				data["name"] = nickname;
				data["roleType"] = int.Parse(p[1]);
				data["avatarId"] = p[1];
				// the client sends the role only: its sex is the role's (data/role.json)
				JsonNode gender = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "role.json")))[p[1]];
				if (gender != null)
				{
					data["gender"] = (int)gender;
				}
				return Text(new JsonObject { ["name"] = nickname, ["roleType"] = int.Parse(p[1]) }.ToJsonString());
			case "regist/dosettingcard":
				return SettingCard(p[0], p[1]);
			case "login/dologout":
				return LogOut(cookie);
		}
		return null;
	}

	/// <summary>
	/// The first pet's choice, once a player (the device's): a new card of the pet table's pet, given as the drop the
	/// client reads.
	/// </summary>
	byte[] SettingCard(string deviceId, string petId)
	{
		Account account;
		if (!accountsByDevice.TryGetValue(deviceId, out account))
		{
			return Error(SESSION_INVALID);
		}
		if (account.settingCard)
		{
			// the registration's choices are made once (the game has no error of its own for the pet's)
			return Error(ROLE_TYPE_CANNOT_REPEAT_SET_ERROR);
		}
		if (Table("pet")[petId] == null)
		{
			return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
		}
		account.settingCard = true;
		return Text(NewCard(account, petId).ToJsonString());
	}

	/// <summary>The log-out: the session no longer stands for the account it logged in (the client only logs the reply).</summary>
	byte[] LogOut(string session)
	{
		if (session != null)
		{
			accountsBySession.Remove(session);
		}
		return Text("1");
	}

	byte[] Logic(Account player, string route, NameValueCollection query)
	{
		// every job sees the stamina recovered to now and the sign-in of today's server clock
		RecoverStamina(player);
		SignInDay(player);
		switch (route)
		{
			case "playerdata":
				player.player["serverTime"] = Now().ToString("yyyy-MM-dd HH:mm:ss");
				return Text(player.player.ToJsonString());
			case "stage/staminaaward":
				return Meal(player);
			case "daily/award":
				return SignIn(player);
			case "heart/notify":
				return HeartNotify(player);
			case "announce/getannounce":
				return Announcements(player);
		}
		// the jobs' requests, one file of this class a group
		return CardJobs(player, route, query) ?? StageJobs(player, route, query) ?? SocialJobs(player, route, query) ?? ShopJobs(player, route, query)
			?? EquipmentJobs(player, route, query) ?? GuildJobs(player, route, query)
			?? TowerJobs(player, route, query) ?? CatchJobs(player, route, query) ?? ActivityJobs(player, route, query)
			?? SkillJobs(player, route, query) ?? InfectJobs(player, route, query) ?? MedalJobs(player, route, query)
			?? RankJobs(player, route, query) ?? GiftJobs(player, route, query)
			?? TreasureJobs(player, route, query)
			?? PetJobs(player, route, query) ?? QuestJobs(player, route, query);
	}

	/// <summary>The meal's stamina, once in each meal time of the day (meal_time1, meal_time2 in the game table).</summary>
	byte[] Meal(Account player)
	{
		JsonNode game = Table("game");
		JsonArray cds = (JsonArray)player.player["cdList"];
		TimeSpan now = Now().TimeOfDay;
		for (int meal = 0; meal < 2; meal++)
		{
			JsonArray time = (JsonArray)game["meal_time" + (meal + 1)];
			// cdList entries 4 and 5 count the two meals eaten today
			JsonNode eaten = cds[4 + meal];
			if (now >= TimeSpan.Parse((string)time[0]) && now <= TimeSpan.Parse((string)time[1]) && (int)eaten["count"] == 0)
			{
				eaten["count"] = 1;
				JsonNode data = player.player["player"];
				data["stamina"] = (int)data["stamina"] + (int)game["meal_point"];
				return Text(data["stamina"].ToString());
			}
		}
		return Error(STAMINA_AWARD_NOT_ALLOWED_AT_THIS_TIME);
	}

	/// <summary>
	/// Adds the stamina recovered since it was last looked at, as MainThread.CheckST counts it: a point each
	/// statmina_recover_interval (game table) while below the level's stamina (level table); recoverTime keeps the
	/// seconds toward the next point.
	/// </summary>
	void RecoverStamina(Account player)
	{
		long now = NowSeconds();
		long since = player.staminaAt < 0 ? now : player.staminaAt;
		player.staminaAt = now;
		JsonNode data = player.player["player"];
		int max = (int)Table("level")[(int)data["level"] - 1]["stamina"];
		int interval = (int)Table("game")["statmina_recover_interval"];
		int stamina = (int)data["stamina"];
		if (stamina >= max)
		{
			data["recoverTime"] = 0;
			return;
		}
		long seconds = Math.Max(0, now - since) + (int)data["recoverTime"];
		int points = (int)Math.Min(seconds / interval, max - stamina);
		data["stamina"] = stamina + points;
		data["recoverTime"] = stamina + points >= max ? 0 : (int)(seconds - points * (long)interval);
	}

	/// <summary>Today's sign-in award: the drop of the day's row in the sign-in table, added to the player.</summary>
	byte[] SignIn(Account player)
	{
		JsonNode daily = player.player["daily"];
		if ((bool)daily["sign"])
		{
			return Error(LOGIN_SIGN_AWARD_ALREADY_USED_ERROR);
		}
		JsonArray signin = (JsonArray)Table("signin");
		JsonArray drops = GiveDrop(player, (string)signin[((int)daily["count"] - 1) % signin.Count]["dropid"]);
		daily["sign"] = true;
		player.signedOn = Now().Date;
		return Text(drops.ToJsonString());
	}

	/// <summary>
	/// A new day of the server clock after a sign-in opens the next day's: the 7-day sign-in (daily.count, a row of the
	/// sign-in table, after its last the first again) moves on a day, not yet signed.
	/// </summary>
	void SignInDay(Account player)
	{
		JsonNode daily = player.player["daily"];
		if (!(bool)daily["sign"] || player.signedOn == Now().Date)
		{
			return;
		}
		daily["count"] = (int)daily["count"] % ((JsonArray)Table("signin")).Count + 1;
		daily["sign"] = false;
	}

	/// <summary>Rolls each row of the drop (probability in hundredths) and adds what falls to the player.</summary>
	JsonArray GiveDrop(Account player, string dropId)
	{
		JsonArray drops = new JsonArray();
		foreach (JsonNode row in (JsonArray)Table("drop")[dropId])
		{
			if (dropRandom.Next(100) >= (int)row["probability"])
			{
				continue;
			}
			JsonObject drop = Give(player, int.Parse((string)row["type"]), (string)row["id"], (int)row["count"]);
			if (drop != null)
			{
				drops.Add(drop);
			}
		}
		return drops;
	}

	/// <summary>Adds items, gems or gold to the player; the drop the client reads, or null for another type.</summary>
	JsonObject Give(Account player, int type, string id, int count)
	{
		if (type == DROP_ITEM)
		{
			return GiveItem(player, id, count);
		}
		if (type != DROP_GOLD && type != DROP_GEM)
		{
			return null;
		}
		JsonNode data = player.player["player"];
		string field = type == DROP_GOLD ? "gold" : "gem";
		data[field] = (int)data[field] + count;
		return new JsonObject { ["type"] = type, ["id"] = id, ["insId"] = id, ["count"] = count };
	}

	/// <summary>Adds count of the item to the player's items (one entry an item id) and gives the drop the client reads.</summary>
	JsonObject GiveItem(Account player, string itemId, int count)
	{
		JsonArray items = PlayerPackage(player, "item");
		JsonNode item = items.FirstOrDefault(i => (string)i["itemId"] == itemId);
		if (item == null)
		{
			item = new JsonObject { ["id"] = NewId(player), ["itemId"] = itemId, ["count"] = 0 };
			items.Add(item);
		}
		item["count"] = (int)item["count"] + count;
		return new JsonObject { ["type"] = DROP_ITEM, ["insId"] = (string)item["id"], ["id"] = itemId, ["count"] = count };
	}

	/// <summary>Takes count of the item from the player's items, the entry gone at none; the game's error reply when short.</summary>
	byte[] TakeItem(Account player, string itemId, int count)
	{
		JsonArray items = PlayerPackage(player, "item");
		JsonNode item = items.FirstOrDefault(i => (string)i["itemId"] == itemId);
		if (item == null || (int)item["count"] < count)
		{
			return Error(ITEM_NOT_ENOUGH_ERROR);
		}
		item["count"] = (int)item["count"] - count;
		if ((int)item["count"] == 0)
		{
			items.Remove(item);
		}
		return null;
	}

	/// <summary>Takes the price from the player's gem, gold or crystal (gems paid count as spending: SpentGems); the game's error reply when short.</summary>
	byte[] PayFor(Account player, string field, int price)
	{
		JsonNode data = player.player["player"];
		if ((int)data[field] < price)
		{
			return Error(field == "gold" ? CardError.GOLD_NOT_ENOUGH_ERROR : field == "crystal" ? CRYSTAL_NOT_ENOUGH_ERROR : GEMS_NOT_ENOUGH_ERROR);
		}
		data[field] = (int)data[field] - price;
		if (field == "gem")
		{
			SpentGems(player, price);
		}
		return null;
	}

	JsonArray PlayerPackage(Account player, string kind)
	{
		return (JsonArray)player.player["packages"][kind];
	}

	/// <summary>A new entry id of the player's (a card, item, pet, monster met): a number, as the client keeps a pet's id (and joins lists of ids with "_").</summary>
	static string NewId(Account player)
	{
		return Interlocked.Increment(ref nextEntityId).ToString();
	}

	/// <summary>The player's cdList entry of the type.</summary>
	static JsonNode Cd(Account player, int type)
	{
		return ((JsonArray)player.player["cdList"]).First(c => (int)c["type"] == type);
	}

	/// <summary>The player's vip level's value in the vip table's row.</summary>
	int VipLimit(Account player, int row)
	{
		return int.Parse((string)Table("vip")[row]["vipList"][(int)player.player["player"]["vipLevel"]]);
	}

	long NowSeconds()
	{
		return Now().Ticks / TimeSpan.TicksPerSecond;
	}

	/// <summary>The server's clock time as milliseconds since 1970, as PELTERIA_Helper.JavaTimeConvertDateTime reads it back before its 8 hours.</summary>
	static long JavaTime(DateTime time)
	{
		return (long)(time - new DateTime(1970, 1, 1)).TotalMilliseconds;
	}

	JsonNode Table(string name)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "tables", name + "_md5.json")));
	}

	Account NewAccount(string name, string password)
	{
		Account account = new Account();
		account.uid = (nextUid++).ToString();
		account.name = name;
		account.password = password;
		account.player = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "player.json")));
		((JsonObject)account.player["player"])["playerId"] = account.uid;
		// the welcome mail is as old as the account
		foreach (JsonNode mail in (JsonArray)account.player["emailDataList"]) mail["createTimestamp"] = ((DateTimeOffset)Now()).ToUnixTimeMilliseconds().ToString();
		accountsByUid[account.uid] = account;
		return account;
	}

	Account DeviceAccount(string deviceId)
	{
		Account account;
		if (!accountsByDevice.TryGetValue(deviceId, out account))
		{
			account = NewAccount(deviceId, null);
			accountsByDevice[deviceId] = account;
		}
		return account;
	}

	byte[] LoginReply(Account account, string session)
	{
		LoginDay(account);
		if (session != null)
		{
			accountsBySession[session] = account;
		}
		bool named = !string.IsNullOrEmpty((string)account.player["player"]["name"]);
		JsonObject reply = new JsonObject
		{
			["logicServer"] = Url + "game/" + account.uid,
			["settingNickname"] = named,
			["settingCard"] = account.settingCard,
			["settingRoulette"] = account.settingRoulette,
			["status"] = 1,
			["uid"] = account.uid,
			["bantime"] = 0,
			["bancontent"] = ""
		};
		return Text(reply.ToJsonString());
	}

	/// <summary>The reply PackageModel.GetResponse reads as an error: error, msg and tag at fixed offsets.</summary>
	static byte[] Error(int code)
	{
		return Text("{\"error\":" + code + ",\"msg\":\"\",\"tag\":0}");
	}

	static byte[] Text(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}

	/// <summary>The config bundle: a zip of the tables, each entry named as the asset the client loads.</summary>
	byte[] ZipTables()
	{
		MemoryStream ms = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
		{
			foreach (string file in Directory.GetFiles(Path.Combine(dataDir, "tables")).OrderBy(f => f))
			{
				zip.CreateEntryFromFile(file, Path.GetFileName(file));
			}
		}
		return ms.ToArray();
	}
}
