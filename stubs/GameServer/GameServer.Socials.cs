// Stands in for the game's server: its requests for friends, the signature, mail, messages, chat and the heartbeat's notices.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

public partial class GameServer
{
	const int FRIEND_REQUEST_WAITING_WARN = 109;
	const int ALREADY_BOTH_FRIENDSHIP_WARN = 110;
	const int FRIEND_REQUEST_NOT_EXISTS_WARN = 112;
	const int FRIEND_OPERATION_PLAYER_ID_NOT_ALLOWED_SELF_ERROR = 113;
	const int SEARCH_NICKNAME_NOT_EXISTS_WARN = 118;
	const int SEARCH_NICKNAME_CONDITION_EMPTY_ERROR = 119;
	const int EMAIL_NOT_EXISTS_ERROR = 154;
	// ServerFriendCtrl.status: 1 a friend, 2 a request this player sent, 3 a request from the other player
	const int FRIEND = 1;
	const int REQUEST_SENT = 2;
	const int REQUEST_GOT = 3;
	// a room keeps its last messages (ServerChat.m_iMaxListCount), oldest first
	const int CHAT_KEPT = 30;

	Dictionary<string, JsonArray> chatRooms = new Dictionary<string, JsonArray>();
	int nextMessageId = 1;
	// the sender's uid of each mail a player sent
	Dictionary<string, string> mailSenders = new Dictionary<string, string>();
	// the messages left for each player (ServerMessageCtrl by id)
	Dictionary<Account, JsonObject> messageBoards = new Dictionary<Account, JsonObject>();
	// what happened to each player since its last heartbeat, as NotifyCtrl reads it
	Dictionary<Account, JsonObject> notices = new Dictionary<Account, JsonObject>();

	byte[] SocialJobs(Account player, string route, NameValueCollection query)
	{
		string[] parts = route.Split('/');
		switch (parts[0] + "/" + (parts.Length > 1 ? parts[1] : ""))
		{
			case "friend/search":
				return SearchFriend(player, query["nickname"]);
			case "friend/updatesignature":
				return SetSignature(player, query["content"] ?? "");
			case "friend/addfriend":
			case "friend/applyfriend":
			case "friend/refusefriend":
			case "friend/deletefriend":
				Account other;
				if (parts.Length < 3 || !accountsByUid.TryGetValue(parts[2], out other))
				{
					return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
				}
				if (other == player)
				{
					return Error(FRIEND_OPERATION_PLAYER_ID_NOT_ALLOWED_SELF_ERROR);
				}
				return FriendJob(player, other, parts[1]);
			case "email/read":
				return ReadMail(player, parts.Length > 2 ? parts[2] : "");
			case "email/sendmail":
			case "message/sendmessage":
				Account friend;
				if (!accountsByUid.TryGetValue(parts[2], out friend) || FriendEntry(player, friend.uid) == null || (int)FriendEntry(player, friend.uid)["status"] != FRIEND)
				{
					return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
				}
				return parts[0] == "email" ? SendMail(player, friend, query["content"] ?? "") : LeaveMessage(player, friend, query["content"] ?? "");
			case "email/deleteoncemail":
				return DeleteMails(player, parts[2], parts[3]);
			case "email/deleteplayermail":
				return DeleteMails(player, parts[2], null);
		}
		return null;
	}

	/// <summary>The player of that exact name, with the searcher's tie to them as status (0: none).</summary>
	byte[] SearchFriend(Account player, string nickname)
	{
		if (string.IsNullOrEmpty(nickname))
		{
			return Error(SEARCH_NICKNAME_CONDITION_EMPTY_ERROR);
		}
		Account found = accountsByUid.Values.FirstOrDefault(a => (string)a.player["player"]["name"] == nickname);
		if (found == null)
		{
			return Error(SEARCH_NICKNAME_NOT_EXISTS_WARN);
		}
		JsonNode tie = FriendEntry(player, found.uid);
		return Text(FriendCtrl(found, tie == null ? 0 : (int)tie["status"]).ToJsonString());
	}

	/// <summary>Adds, accepts, refuses or deletes: both players' friend lists change together.</summary>
	byte[] FriendJob(Account player, Account other, string job)
	{
		JsonNode tie = FriendEntry(player, other.uid);
		int status = tie == null ? 0 : (int)tie["status"];
		JsonArray mine = (JsonArray)player.player["friendList"];
		JsonArray theirs = (JsonArray)other.player["friendList"];
		switch (job)
		{
			case "addfriend":
				if (status == FRIEND)
				{
					return Error(ALREADY_BOTH_FRIENDSHIP_WARN);
				}
				if (status != 0)
				{
					return Error(FRIEND_REQUEST_WAITING_WARN);
				}
				mine.Add(FriendCtrl(other, REQUEST_SENT));
				theirs.Add(FriendCtrl(player, REQUEST_GOT));
				Notice(other, "notify_friend_request", FriendCtrl(player, REQUEST_GOT));
				return Text(FriendCtrl(other, REQUEST_SENT).ToJsonString());
			case "applyfriend":
				if (status != REQUEST_GOT)
				{
					return Error(FRIEND_REQUEST_NOT_EXISTS_WARN);
				}
				Unfriend(player, other);
				mine.Add(FriendCtrl(other, FRIEND));
				theirs.Add(FriendCtrl(player, FRIEND));
				Notice(other, "notify_add_friend", int.Parse(player.uid));
				return Text(FriendCtrl(other, FRIEND).ToJsonString());
			case "refusefriend":
				if (status != REQUEST_GOT)
				{
					return Error(FRIEND_REQUEST_NOT_EXISTS_WARN);
				}
				Unfriend(player, other);
				Notice(other, "notify_refused_friend", int.Parse(player.uid));
				return Text(other.uid);
			default:
				if (status != FRIEND)
				{
					return Error(CardError.OBJECT_ENTITY_NOT_EXISTS_ERROR);
				}
				Unfriend(player, other);
				Notice(other, "notify_delete_friend", int.Parse(player.uid));
				return Text(new JsonObject { ["friend_delete"] = other.uid }.ToJsonString());
		}
	}

	/// <summary>The player's signature, kept in its player data and shown in the friend lists it is in.</summary>
	byte[] SetSignature(Account player, string signature)
	{
		player.player["signature"] = signature;
		foreach (Account other in accountsByUid.Values)
		{
			JsonNode tie = FriendEntry(other, player.uid);
			if (tie != null)
			{
				tie["signature"] = signature;
			}
		}
		return Text(JsonValue.Create(signature).ToJsonString());
	}

	JsonNode FriendEntry(Account player, string uid)
	{
		return ((JsonArray)player.player["friendList"]).FirstOrDefault(f => (int)f["playerId"] == int.Parse(uid));
	}

	void Unfriend(Account player, Account other)
	{
		((JsonArray)player.player["friendList"]).Remove(FriendEntry(player, other.uid));
		((JsonArray)other.player["friendList"]).Remove(FriendEntry(other, player.uid));
	}

	/// <summary>A ServerFriendCtrl of the account, as the other player sees it.</summary>
	static JsonObject FriendCtrl(Account account, int status)
	{
		JsonNode data = account.player["player"];
		return new JsonObject
		{
			["name"] = (string)data["name"],
			["level"] = (int)data["level"],
			["gender"] = (int)data["gender"],
			["roleType"] = (int)data["roleType"],
			["playerId"] = int.Parse(account.uid),
			["status"] = status,
			["vipLevel"] = (int)data["vipLevel"],
			["signature"] = (string)account.player["signature"],
			["needRequest"] = status == REQUEST_GOT,
			["state"] = 0
		};
	}

	/// <summary>Reads a mail: its drop goes to the player and the mail is gone; the reply is the drop list.</summary>
	byte[] ReadMail(Account player, string emailId)
	{
		JsonArray mails = (JsonArray)player.player["emailDataList"];
		JsonNode mail = mails.FirstOrDefault(m => (string)m["emailId"] == emailId);
		if (mail == null)
		{
			return Error(EMAIL_NOT_EXISTS_ERROR);
		}
		mails.Remove(mail);
		string dropId = (string)mail["dropId"];
		return Text((string.IsNullOrEmpty(dropId) ? new JsonArray() : GiveDrop(player, dropId)).ToJsonString());
	}

	/// <summary>A mail to a friend: a mail of type 0 (the sender's name as title) without a drop ("" as the client reads it), noticed at the friend's next beat.</summary>
	byte[] SendMail(Account player, Account friend, string text)
	{
		JsonObject mail = new JsonObject
		{
			["emailId"] = NewId(friend),
			["type"] = 0,
			["dropId"] = "",
			["parameter"] = new JsonArray(PlayerName(player), text),
			["createTimestamp"] = JavaTime(Now()).ToString()
		};
		((JsonArray)friend.player["emailDataList"]).Add(mail);
		mailSenders[(string)mail["emailId"]] = player.uid;
		Notice(friend, "notify_add_email", mail.DeepClone());
		return Text("{}");
	}

	/// <summary>Deletes the player's mail from that sender, or every mail from that sender when no mail id is given.</summary>
	byte[] DeleteMails(Account player, string roleId, string mailId)
	{
		JsonArray mails = (JsonArray)player.player["emailDataList"];
		List<JsonNode> gone = mails.Where(m => (mailId == null || (string)m["emailId"] == mailId) && mailSenders.GetValueOrDefault((string)m["emailId"]) == roleId).ToList();
		if (gone.Count == 0)
		{
			return Error(EMAIL_NOT_EXISTS_ERROR);
		}
		gone.ForEach(m => mails.Remove(m));
		return Text(mailId == null ? "{}" : new JsonObject { ["mailid"] = mailId }.ToJsonString());
	}

	/// <summary>Leaves a message for a friend, kept with the friend as ServerMessageCtrl.</summary>
	byte[] LeaveMessage(Account player, Account friend, string text)
	{
		JsonObject board;
		if (!messageBoards.TryGetValue(friend, out board))
		{
			board = new JsonObject();
			messageBoards[friend] = board;
		}
		int id = nextMessageId++;
		JsonNode data = player.player["player"];
		board[id.ToString()] = new JsonObject
		{
			["id"] = id,
			["name"] = PlayerName(player),
			["level"] = (int)data["level"],
			["message"] = text,
			["roleid"] = player.uid,
			["send_time"] = (int)(JavaTime(Now()) / 1000),
			["avatar_id"] = data["roleType"].ToString(),
			["sex"] = (int)data["gender"]
		};
		return Text("{}");
	}

	/// <summary>The chat address (cardchatserver/load, send, loadguild, sendguild): a room, or a guild's room, of the server's last messages.</summary>
	byte[] Chat(string job, NameValueCollection query)
	{
		string key = query["room"] + "/" + query["guild"];
		JsonArray room;
		if (!chatRooms.TryGetValue(key, out room))
		{
			room = new JsonArray();
			chatRooms[key] = room;
		}
		if (job == "send" || job == "sendguild")
		{
			// the client's "avatar-vip-name-text", DES-encrypted as ServerChat.DESEncryptToJava does
			string[] said = ChatText(query["message"]).Split('-', 4);
			room.Add(new JsonObject
			{
				["roleType"] = int.Parse(said[0]),
				["vipLevel"] = int.Parse(said[1]),
				["name"] = said[2],
				["content"] = said[3],
				["messageId"] = (nextMessageId++).ToString()
			});
			if (room.Count > CHAT_KEPT)
			{
				room.RemoveAt(0);
			}
			return Text("1");
		}
		// GameChatHeart reads the list from msg, as it reads the heart's notices
		return Text("{\"error\":0,\"msg\":" + room.ToJsonString() + ",\"tag\":0}");
	}

	/// <summary>Undoes PELTERIA_Helper.DesEncryptFixKey and its URL-safe swaps, with the key and IV written there.</summary>
	static string ChatText(string sent)
	{
		byte[] bytes = Convert.FromBase64String(sent.Replace("-", "+").Replace("_", "/").Replace(".", "="));
		DES des = DES.Create();
		des.Key = Encoding.UTF8.GetBytes("YOUR_KEY");
		des.IV = new byte[] { 18, 52, 86, 120, 144, 171, 205, 239 };
		return Encoding.UTF8.GetString(des.DecryptCbc(bytes, des.IV));
	}

	/// <summary>Keeps a notice for the player's next heartbeat, in the NotifyCtrl list of that key.</summary>
	void Notice(Account player, string key, JsonNode item)
	{
		JsonObject mine;
		if (!notices.TryGetValue(player, out mine))
		{
			mine = new JsonObject();
			notices[player] = mine;
		}
		if (mine[key] == null)
		{
			mine[key] = new JsonArray();
		}
		((JsonArray)mine[key]).Add(item);
	}

	/// <summary>heart/notify: what happened to the player since the last beat, each once; timed medal combines whose time is up end now.</summary>
	byte[] HeartNotify(Account player)
	{
		string prefix = player.uid + "/";
		foreach (string combine in combineEnds.Where(c => c.Key.StartsWith(prefix) && c.Value <= Now()).Select(c => c.Key).ToList())
		{
			string medalId = combine.Substring(prefix.Length);
			FinishMedal(player, medalId);
			Notice(player, "medal_finish_notify", medalId);
		}
		JsonObject mine;
		if (!notices.Remove(player, out mine))
		{
			mine = new JsonObject();
		}
		return Text("{\"error\":0,\"msg\":" + mine.ToJsonString() + ",\"tag\":0}");
	}
}
