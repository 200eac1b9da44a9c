/*
 * Tests drive the friend, mail, chat, signature, message and medal flows through the game's
 * singletons against the in-process server a LoggedInGame holds. Switching players is done by
 * logging a device in again, so each assertion reads the view of whoever logged in last. Every
 * Login reloads ServerFriend and ServerEmail from the player-data feed, then rebuilds GameFriends
 * from them. Every action is asynchronous, so it is followed by PumpUntil, either on a condition a
 * callback sets or on QueueEmpty. Callbacks added to the shared singletons are removed in finally
 * blocks, and Beat collects what one GameHeart heartbeat reports through its four notice
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Friends (search, request, accept, refuse, delete), the signature, mail between friends and reading a mail,
/// messages and the heartbeat's notices, as their screens call them, for two players the server stand-in knows.
/// </summary>
public class SocialJobsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new test-class instance per test, so each test gets its own LoggedInGame with
	/// the language, email and level client tables and the two heart components.
	/// </summary>
	readonly LoggedInGame game = new LoggedInGame(new ClientDataBase[] { ClientLanguageData.Instance, ClientEmailData.Instance, ClientLevelData.Instance }, typeof(GameHeart), typeof(GameChatHeart));
	/// <summary>
	/// Refusals are checked through this box: its root becomes active and its message text holds
	/// the warning.
	/// </summary>
	GameUI_MessageBox box => game.box;

	public void Dispose()
	{
		// GameEmail is only initialised by the welcome-mail test, but it is a singleton, so its
		// data is cleared here before the game itself goes.
		GameEmail.Instance.ClearData();
		game.Dispose();
	}

	// the last playerdata's signature
	string signature;

	/// <summary>Logs the device in, names its player and loads its player, friends and mail as GetPlayerDataHandler does, then the game's friends as the login does; gives its id.</summary>
	int Login(string device, string name)
	{
		// The callback runs on the feed of the player that logged in. Logging the same device in
		// again gives the same player id, which is how the tests switch back and forth.
		int id = game.Login(feed =>
		{
			ServerFriend.Instance.InitData(feed.friendList);
			ServerEmail.Instance.InitData(feed.emailDataList);
			signature = feed.signature;
		}, device, name);
		// GameFriends is initialised only after the server lists above are filled, so InitGameData
		// builds the game's friends from this player's data.
		game.Init(GameFriends.Instance);
		GameFriends.Instance.InitGameData();
		return id;
	}

	/// <summary>Leo asks Mia and she accepts; Mia is logged in. Gives Leo's id.</summary>
	int LeoAndMiaAreFriends(out int mia)
	{
		int leo;
		// LeoAsksMia leaves Leo logged in, so Mia logs in again to accept as herself.
		mia = LeoAsksMia(out leo);
		Login("device-mia", "Mia");
		GameFriends.Instance.AgreeFriend(leo);
		// The acceptance is done once Mia's own friend list, keyed by id, holds Leo.
		PumpUntil(() => ServerFriend.Instance.dic_Friends.ContainsKey(leo));
		return leo;
	}

	/// <summary>One heartbeat of the logged-in player, as GameHeart sends it; gives the notices its callbacks got.</summary>
	static List<object> Beat()
	{
		List<object> got = new List<object>();
		GameHeart heart = GameHeart.ins;
		// Requests and mails push their objects as they come. An added friend is recorded as the
		// string "added " plus its id, so tests can compare whole lists.
		GameHeart.FriendRequestNotifyCallBack request = a => got.AddRange(a);
		GameHeart.FriendAddNotifyCallBack added = a => got.Add("added " + a[0]);
		GameHeart.EmailAddNotifyCallBack mail = a => got.AddRange(a);
		GameHeart.MedalFinishNotifyCallBack medal = a => got.AddRange(a);
		heart.friendRequestNotifyCallBack += request;
		heart.friendAddNotifyCallBack += added;
		heart.emailAddNotifyCallBack += mail;
		heart.medalFinishNotifyCallBack += medal;
		try
		{
			heart.heartTime = 3600;
			heart.Heart();
			// The beat is over once neither of the heart's check flags is still set.
			PumpUntil(() => !heart.check && !heart.boardCheck);
		}
		finally
		{
			// MonoBehaviour.CancelInvoke drops every Invoke the heart scheduled, so no later beat
			// fires in another test's pump.
			heart.CancelInvoke();
			heart.friendRequestNotifyCallBack -= request;
			heart.friendAddNotifyCallBack -= added;
			heart.emailAddNotifyCallBack -= mail;
			heart.medalFinishNotifyCallBack -= medal;
		}
		return got;
	}

	/// <summary>Leo asks Mia to be friends; gives Mia's id.</summary>
	int LeoAsksMia(out int leo)
	{
		// Mia is created first so she exists for Leo's request, and Leo's login comes last so he
		// is the acting player afterwards.
		int mia = Login("device-mia", "Mia");
		leo = Login("device-leo", "Leo");
		GameFriends.Instance.AddFriend(mia);
		// On Leo's side the pending request is keyed by Mia's id.
		PumpUntil(() => ServerFriend.Instance.dic_Friends_Request.ContainsKey(mia));
		return mia;
	}

	[Fact]
	public void SearchingANameFindsThatPlayerAndAnUnknownNameShowsTheWarning()
	{
		int mia = Login("device-mia", "Mia");
		Login("device-leo", "Leo");
		ServerFriendCtrl found = null;
		ServerFriend.ServerSearchFriendOKCallBack got = c => found = c;
		ServerFriend.Instance.serverSearchFriendOKCallBack += got;
		GameFriendCtrl seen = null;
		GameFriends.GameSearchFriendOKCallBack shown = c => seen = c;
		GameFriends.Instance.gameSearchFriendOKCallBack += shown;
		try
		{
			GameFriends.Instance.SearchFriend("Mia");
			// The server callback is the one awaited. The game callback sets seen along the way
			// and is checked after it.
			PumpUntil(() => found != null);

			Assert.Equal(mia, found.playerId);
			Assert.Equal("Mia", found.name);
			Assert.Equal("Mia", seen.name);
			// A player found who is neither friend nor asked has status 0.
			Assert.Equal(0, found.status);
			Assert.False(box.root.activeSelf);

			found = null;
			GameFriends.Instance.SearchFriend("Nobody");
			// An unknown name fires no search callback, so the test waits for the request queue to
			// drain instead.
			PumpUntil(QueueEmpty);

			Assert.Null(found);
			Assert.True(box.root.activeSelf);
			Assert.Equal("No player has that name", box.message.text);
		}
		finally
		{
			ServerFriend.Instance.serverSearchFriendOKCallBack -= got;
			GameFriends.Instance.gameSearchFriendOKCallBack -= shown;
		}
	}

	[Fact]
	public void AFriendRequestWaitsOnBothSidesAndCannotBeSentTwice()
	{
		int leo;
		int mia = LeoAsksMia(out leo);
		// On the sender's side the pending request has status 2 and carries the receiver's name.
		Assert.Equal(2, ServerFriend.Instance.dic_Friends_Request[mia].status);
		Assert.Equal("Mia", ServerFriend.Instance.dic_Friends_Request[mia].name);

		// Asking again while the first request waits is refused with a warning and adds no second
		// entry.
		GameFriends.Instance.AddFriend(mia);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The friend request is already sent", box.message.text);
		Assert.Single(ServerFriend.Instance.dic_Friends_Request);

		Login("device-mia", "Mia");
		// On the receiver's side the same request has status 3 and counts as a friend request,
		// while she has no friends yet.
		Assert.Equal(3, ServerFriend.Instance.dic_Friends_Request[leo].status);
		Assert.True(ServerFriend.Instance.isHaveFriendRequest());
		Assert.Empty(ServerFriend.Instance.dic_Friends);
	}

	[Fact]
	public void AcceptingARequestMakesBothPlayersFriends()
	{
		int leo;
		int mia = LeoAsksMia(out leo);
		Login("device-mia", "Mia");

		GameFriends.Instance.AgreeFriend(leo);
		PumpUntil(() => ServerFriend.Instance.dic_Friends.ContainsKey(leo));
		// Accepting moves Leo from Mia's requests into her friends.
		Assert.Empty(ServerFriend.Instance.dic_Friends_Request);
		Assert.Equal("Leo", ServerFriend.Instance.dic_Friends[leo].name);

		Login("device-leo", "Leo");
		// On Leo's side Mia is now a friend with status 1, and his own pending entry is gone too.
		Assert.Equal(1, ServerFriend.Instance.dic_Friends[mia].status);
		Assert.Empty(ServerFriend.Instance.dic_Friends_Request);
	}

	[Fact]
	public void TheGamesFriendsFollowARequestItsAcceptanceAndTheDeletion()
	{
		int leo;
		int mia = LeoAsksMia(out leo);
		// Leo's game-side friends flag Mia as an applied request until she answers.
		Assert.True(GameFriends.Instance.FindFriendIsApply(mia));
		Login("device-mia", "Mia");

		GameFriends.Instance.AgreeFriend(leo);
		PumpUntil(QueueEmpty);
		Assert.True(GameFriends.Instance.FindFriendFromName("Leo"));
		Assert.False(GameFriends.Instance.FindFriendIsApply(leo));

		GameFriends.Instance.RemoveFriend(leo);
		PumpUntil(QueueEmpty);
		Assert.False(GameFriends.Instance.FindFriendFromName("Leo"));
	}

	[Fact]
	public void RefusingARequestDropsItOnBothSides()
	{
		int leo;
		LeoAsksMia(out leo);
		Login("device-mia", "Mia");

		// DegreeFriend is the refusal. It shows no message box, and the request disappears for
		// both players.
		GameFriends.Instance.DegreeFriend(leo);
		PumpUntil(() => !ServerFriend.Instance.dic_Friends_Request.ContainsKey(leo));
		Assert.False(box.root.activeSelf);

		Login("device-leo", "Leo");
		Assert.Empty(ServerFriend.Instance.dic_Friends_Request);
		Assert.Empty(ServerFriend.Instance.dic_Friends);
	}

	[Fact]
	public void DeletingAFriendEndsTheFriendshipOnBothSides()
	{
		int leo;
		int mia = LeoAsksMia(out leo);
		Login("device-mia", "Mia");
		GameFriends.Instance.AgreeFriend(leo);
		PumpUntil(() => ServerFriend.Instance.dic_Friends.ContainsKey(leo));

		GameFriends.Instance.RemoveFriend(leo);
		PumpUntil(() => !ServerFriend.Instance.dic_Friends.ContainsKey(leo));

		Login("device-leo", "Leo");
		Assert.False(ServerFriend.Instance.dic_Friends.ContainsKey(mia));
	}

	[Fact]
	public void ReadingTheWelcomeMailTakesItsGoldOnce()
	{
		Login("device-leo", "Leo");
		// GamePlayer is initialised so the gold taken shows in its money as well as on the server.
		game.Init(GamePlayer.Instance);
		// GameEmail subscribes to this scene's GameHeart too, and its ClearData (Dispose) unsubscribes
		game.init.firstLogin = true;
		GameEmail.Instance.Init();
		GameEmail.Instance.InitGameData();
		Assert.True(GameEmail.Instance.dic_EmailData.ContainsKey("1"));

		// the screen's read button
		ServerEmail.Instance.EmailRead("1");
		// A read mail leaves GameEmail's dictionary once its answer is handled.
		PumpUntil(() => !GameEmail.Instance.dic_EmailData.ContainsKey("1"));

		// the mail's drop is 100 gold (drop table)
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.False(box.root.activeSelf);

		// Reading the same id again is refused and the gold stays at 1100.
		ServerEmail.Instance.EmailRead("1");
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The mail is gone", box.message.text);
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
	}

	/// <summary>Sends as the chat screen does, with the player's name, look and VIP level copied as GamePlayer.InitGameData does.</summary>
	void Say(string text)
	{
		game.Init(GamePlayer.Instance);
		GamePlayer.Instance.data.playerName = ServerPlayer.Instance.data.name;
		GamePlayer.Instance.data.avatar = ServerPlayer.Instance.data.roleType;
		GamePlayer.Instance.data.vipLevel = ServerPlayer.Instance.data.vipLevel;
		bool sent = false;
		// The handler is removed on the success path only. If PumpUntil throws, it stays attached.
		ServerChat.ChatSendMessageCallBack done = () => sent = true;
		ServerChat.Instance.chatSendMessageCallBack += done;
		ServerChat.Instance.ChatSendMessage(text);
		PumpUntil(() => sent);
		ServerChat.Instance.chatSendMessageCallBack -= done;
	}

	[Fact]
	public void ChatMessagesReachTheOtherPlayersOfTheRoomInOrder()
	{
		// The chat room is reset, so only this test's messages are counted.
		ServerChat.Instance.InitData();
		Login("device-leo", "Leo");
		Say("hello - all");
		Login("device-mia", "Mia");
		Say("hi Leo");

		int added = -1;
		ServerChat.LoadChatInfoCallBack loaded = count => added = count;
		ServerChat.Instance.loadChatInfoCallBack += loaded;
		try
		{
			ServerChat.Instance.LoadChatInfo();
			PumpUntil(() => added >= 0);
		}
		finally
		{
			ServerChat.Instance.loadChatInfoCallBack -= loaded;
		}

		// Both messages count even though the second sender, Mia, is the one loading.
		Assert.Equal(2, added);
		List<ServerChatCtrl> chat = ServerChat.Instance.list_Chat;
		Assert.Equal(new[] { "Leo", "Mia" }, chat.ConvertAll(c => c.name));
		// the game swaps a '-' typed for a wide one, as the text's fields are '-'-separated
		Assert.Equal("hello － all", chat[0].content);
		Assert.Equal("hi Leo", chat[1].content);
		// The role type of Mia's message comes from her player data, copied by Say.
		Assert.Equal(1, chat[1].roleType);
	}

	[Fact]
	public void TheChatAskedForWhileARequestIsUnderWayLoadsOnceItIsDone()
	{
		ServerChat.Instance.InitData();
		Login("device-leo", "Leo");
		Say("hello");

		int added = -1;
		ServerChat.LoadChatInfoCallBack loaded = count => added = count;
		ServerChat.Instance.loadChatInfoCallBack += loaded;
		try
		{
			// the signature's request is still queued: the chat is asked for again a second later
			ServerPlayer.Instance.SetPlayerSignature("busy");
			ServerChat.Instance.LoadChatInfo();
			PumpUntil(() => added >= 0);
		}
		finally
		{
			ServerChat.Instance.loadChatInfoCallBack -= loaded;
		}
		// The delayed load still delivers the single message said before it.
		Assert.Equal(1, added);
	}

	/// <summary>The chat ticker reloads the room again after a reload that brought nothing new, so a later message scrolls in.</summary>
	[Fact]
	public void TheChatTickerShowsAMessageSaidAfterAnEmptyReload()
	{
		ServerChat.Instance.InitData();
		Login("device-leo", "Leo");
		int loads = 0;
		ServerChat.LoadChatInfoCallBack loaded = count => loads++;
		ServerChat.Instance.loadChatInfoCallBack += loaded;
		UnityEngine.GameObject ticker = new UnityEngine.GameObject("ChatTicker");
		// The object stays inactive until both labels are assigned, so the component never runs
		// without them.
		ticker.SetActive(false);
		GameUI_Con_Chat chat = ticker.AddComponent<GameUI_Con_Chat>();
		chat.label_1 = new UnityEngine.GameObject("label_1").AddComponent<UILabel>();
		chat.label_2 = new UnityEngine.GameObject("label_2").AddComponent<UILabel>();
		try
		{
			ticker.SetActive(true);
			// The first load, with nothing said yet, brings no message.
			PumpUntil(() => loads == 1);
			Say("anyone here?");
			// The message said after that empty load must still reach the second label, which
			// shows the ticker kept reloading.
			PumpUntil(() => chat.label_2.text.Contains("anyone here?"));
		}
		finally
		{
			ServerChat.Instance.loadChatInfoCallBack -= loaded;
		}
	}

	[Fact]
	public void TheSignatureSetIsKeptInThePlayerData()
	{
		Login("device-leo", "Leo");
		string shown = null;
		ServerPlayer.ServerSetPlayerSignatureOKCallBack set = text => shown = text;
		ServerPlayer.Instance.serverSetPlayerSignatureOKCallBack += set;
		try
		{
			// The text includes '&' and '?' to check that it survives the request and storage
			// unchanged.
			ServerPlayer.Instance.SetPlayerSignature("Tamer & proud?");
			PumpUntil(() => shown != null);
		}
		finally
		{
			ServerPlayer.Instance.serverSetPlayerSignatureOKCallBack -= set;
		}
		// The signature field is refilled by Login's callback, so this reads what the server
		// stored.
		Login("device-leo", "Leo");
		Assert.Equal("Tamer & proud?", signature);
	}

	[Fact]
	public void AFriendRequestAndItsAcceptanceReachTheOtherPlayersHeartOnce()
	{
		int mia = Login("device-mia", "Mia");
		// A fresh player's beat reports nothing.
		Assert.Empty(Beat());
		int leo = Login("device-leo", "Leo");
		GameFriends.Instance.AddFriend(mia);
		PumpUntil(QueueEmpty);

		Login("device-mia", "Mia");
		// Mia's beat reports Leo's request exactly once, with the receiver-side status 3.
		ServerFriendCtrl request = Assert.IsType<ServerFriendCtrl>(Assert.Single(Beat()));
		Assert.Equal(leo, request.playerId);
		Assert.Equal("Leo", request.name);
		Assert.Equal(3, request.status);
		Assert.Empty(Beat());

		GameFriends.Instance.AgreeFriend(leo);
		PumpUntil(QueueEmpty);
		Login("device-leo", "Leo");
		// The acceptance reaches Leo's beat as a single friend-added notice naming Mia.
		Assert.Equal(new object[] { "added " + mia }, Beat());
	}

	[Fact]
	public void AMailToAFriendComesWithoutADropAndIsDeletedOnceOrAllFromThatFriend()
	{
		int mia;
		int leo = LeoAndMiaAreFriends(out mia);
		// the send-message screen's private mail
		GameMail.Instance.SendMail(leo, "See you at noon");
		GameMail.Instance.SendMail(leo, "Bring snacks");
		PumpUntil(QueueEmpty);

		Login("device-leo", "Leo");
		// Mia's acceptance, then her two mails
		List<object> got = Beat();
		// The order is the acceptance first, then the two mails.
		Assert.Equal(3, got.Count);
		Assert.Equal("added " + mia, got[0]);
		ServerEmailInfoCtrl mail = Assert.IsType<ServerEmailInfoCtrl>(got[1]);
		// a mail without a drop has dropId "", which the mail screens read
		Assert.Equal("", mail.dropId);
		Assert.Equal(new[] { "Mia", "See you at noon" }, mail.parameter);
		// Leo's mail list holds the welcome mail plus Mia's two.
		Assert.Equal(3, ServerEmail.Instance.dic.Count);

		string deleted = null;
		ServerMail.ServerDeleteOnceMailOKCallBack once = (role, id) => deleted = role + "/" + id;
		ServerMail.ServerDeletePlayerMailOKCallBack all = role => deleted = role;
		ServerMail.Instance.serverDeleteOnceMailOKCallBack += once;
		ServerMail.Instance.serverDeletePlayerMailOKCallBack += all;
		try
		{
			// A single mail is deleted by the sender's id as a string and the mail's id. The
			// callback echoes both back.
			ServerMail.Instance.DeleteOnceMail(mia.ToString(), mail.emailId);
			PumpUntil(() => deleted != null);
			Assert.Equal(mia + "/" + mail.emailId, deleted);
			Login("device-leo", "Leo");
			Assert.Equal(2, ServerEmail.Instance.dic.Count);

			deleted = null;
			// This deletes every remaining mail from Mia, here the second one.
			ServerMail.Instance.DeletePlayerMail(mia.ToString());
			PumpUntil(() => deleted != null);
		}
		finally
		{
			ServerMail.Instance.serverDeleteOnceMailOKCallBack -= once;
			ServerMail.Instance.serverDeletePlayerMailOKCallBack -= all;
		}
		// the welcome mail is left
		Login("device-leo", "Leo");
		Assert.Equal("1", Assert.Single(ServerEmail.Instance.dic).emailId);
	}

	[Fact]
	public void AMessageGoesToAFriendOnlyAndAStrangerShowsTheError()
	{
		int mia;
		int leo = LeoAndMiaAreFriends(out mia);
		int sent = 0;
		GameErrorType refused = GameErrorType.NO_ERROR;
		ServerMessage.ServerSendNewMessageOKCallBack ok = () => sent++;
		ServerMessage.ServerSendNewMessageErrorCallBack error = e => refused = e;
		ServerMessage.Instance.serverSendNewMessageOKCallBack += ok;
		ServerMessage.Instance.serverSendNewMessageErrorCallBack += error;
		try
		{
			// Mia messages Leo, who is her friend, so the send succeeds.
			GameMessage.Instance.SendGameMessage(leo, "Nice team!");
			PumpUntil(QueueEmpty);
			Assert.Equal(1, sent);

			// Kai logs in only to get an id, then Mia logs in again to send to a player who is not
			// her friend.
			int stranger = Login("device-kai", "Kai");
			Login("device-mia", "Mia");
			GameMessage.Instance.SendGameMessage(stranger, "Hello?");
			PumpUntil(QueueEmpty);
			// The send to Kai fails, so the success count stays 1.
			Assert.Equal(1, sent);
			Assert.Equal(GameErrorType.OBJECT_ENTITY_NOT_EXISTS_ERROR, refused);
		}
		finally
		{
			ServerMessage.Instance.serverSendNewMessageOKCallBack -= ok;
			ServerMessage.Instance.serverSendNewMessageErrorCallBack -= error;
		}
	}

	[Fact]
	public void ATimedMedalCombineWhoseTimeIsUpEndsOnTheServerAtTheNextBeatOnce()
	{
		DateTime start = DateTime.Now;
		// The server's clock is pinned so the cooldown ends exactly when the test says.
		game.server.Now = () => start;
		Login("device-leo", "Leo");
		// the free first combine of Me10001, then a timed one (the game table's medal_levelup_cooldown: 600 seconds)
		ServerMedal.Instance.CombineMedal("Me10001", false);
		PumpUntil(QueueEmpty);
		ServerMedal.Instance.CombineMedal("Me10001", true);
		PumpUntil(QueueEmpty);
		// The timed combine is still running, so the beat reports nothing.
		Assert.Empty(Beat());

		// Moving the clock by the 600 s cooldown makes the combine due.
		game.server.Now = () => start.AddSeconds(600);
		Assert.Equal(new object[] { "Me10001" }, Beat());
		// A second beat reports nothing, so the end is reported once.
		Assert.Empty(Beat());
		ServerMedalCtrl medal = null;
		// A fresh login's feed shows the medal as the server keeps it after the beat.
		game.Login(feed => medal = Array.Find(feed.medalQList, m => m.flag == "Me10001"), "device-leo");
		Assert.Equal(2, medal.level);
		Assert.False(medal.wasCombine);
	}
}
