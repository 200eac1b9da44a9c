using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static LoggedInGame;

/// <summary>
/// The request queue (NetworkCtrl through NetworkUtil, PackageModel and the handlers) against a local HTTP server.
/// </summary>
public class NetworkQueueTests
{
	class LocalServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Func<string, string> answer;
		public readonly List<string> Seen = new List<string>();

		public LocalServer(int port, Func<string, string> answer)
		{
			this.answer = answer;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = listener.GetContext();
					string path = c.Request.Url.AbsolutePath;
					lock (Seen) Seen.Add(path + " msg=" + c.Request.Headers["msg"]);
					byte[] body = Encoding.UTF8.GetBytes(answer(path));
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}

		public string[] Requests { get { lock (Seen) return Seen.ToArray(); } }
		public void Dispose() { listener.Close(); }
	}

	static int FreePort()
	{
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		int port = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return port;
	}

	/// <summary>A fresh engine, the queue's object as the start scene has it, and the logic address at the given port.</summary>
	static void Start(int port)
	{
		EngineHost.Reset();
		NetBase.hash.Clear();
		NetBase.msgID = 1;
		NetBase.LogicUrl = "http://127.0.0.1:" + port;
		NetworkCtrl.mbGetsessionOVer = false;
		new GameObject("Network").AddComponent<NetworkGameObject>();
	}

	[Fact]
	public void PostsGoOutOneAtATimeInOrderAndEachHandlerGetsItsReplyAndArgs()
	{
		int port = FreePort();
		Start(port);
		using (LocalServer server = new LocalServer(port, path => "reply" + path))
		{
			List<Response> replies = new List<Response>();
			int seenWhenFirstAnswered = -1;
			ServerHelper.Instance.ChangeTeamPos(0, 1, res => { replies.Add(res); seenWhenFirstAnswered = server.Requests.Length; });
			ServerHelper.Instance.InstallCard(null, "c7", 2, res => replies.Add(res));

			PumpUntil(() => replies.Count == 2);

			Assert.Equal(new[] { "/card/exchangeteam/1/2 msg=2", "/card/install/c7/3 msg=3" }, server.Requests);
			Assert.Equal(1, seenWhenFirstAnswered);
			Assert.Equal("reply/card/exchangeteam/1/2", replies[0].value);
			Assert.Equal(GameErrorType.NO_ERROR, replies[0].errorMsg);
			Assert.Equal(new object[] { 0, 1 }, replies[0].args);
			Assert.Equal("reply/card/install/c7/3", replies[1].value);
			Assert.Equal(new object[] { 2, "c7", null }, replies[1].args);
		}
	}

	[Fact]
	public void AnErrorReplyReachesTheHandlerWithItsCodeAndOpensTheMessageBoxUnlessItIsARepeat()
	{
		int port = FreePort();
		Start(port);
		ClientLanguageData.Instance.dic = null;
		GameUI_MainManager.uiManager = null;
		GameUI_MessageBox box = MessageBox();
		EngineHost.RunFrames(1);
		Assert.Same(box, GameUI_MessageBox.g_messageBox);

		using (LocalServer server = new LocalServer(port, path => path.Contains("getboards")
			? "{\"error\":10000,\"msg\":\"\",\"tag\":0}"
			: "{\"error\":1,\"msg\":\"x\",\"tag\":7}"))
		{
			Response repeat = null, error = null;
			bool openAtRepeat = true;
			ServerHelper.Instance.GetBoardInfo(res => { repeat = res; openAtRepeat = box.root.activeSelf; });
			ServerHelper.Instance.ExtendBagNum(BagType.skill, res => error = res);

			PumpUntil(() => error != null);

			Assert.Equal(GameErrorType.REPEAT_MSG, repeat.errorMsg);
			Assert.False(openAtRepeat);
			Assert.Equal(GameErrorType.EMAIL_TOO_SHORT, error.errorMsg);
			Assert.Equal(7, error.tag);
			Assert.Equal("\"x\"", error.value);
			Assert.Equal(new object[] { 2 }, error.args);
			Assert.True(box.root.activeSelf);
			Assert.Equal("Name is too short", box.message.text);
			Assert.Equal("Close", box.centerButton.functionName);
		}
	}

	[Fact]
	public void AFailedSendIsKeptAndPostedAgainWithItsIdOnceTheServerAnswers()
	{
		int port = FreePort();
		Start(port);
		List<string> answered = new List<string>();
		ServerHelper.Instance.ChangeTeamPos(2, 3, res => answered.Add(res.value));
		ServerHelper.Instance.GetBoardInfo(res => answered.Add(res.value));

		// Nothing listens yet: the send fails and the queue holds the post (GameHeart waits on these flags).
		PumpUntil(() => NetworkCtrl.waitingPostAgain);
		Assert.Single(NetworkCtrl.m_WaitingList);
		Assert.Single(NetworkCtrl.m_EventList);
		Assert.Empty(answered);

		using (LocalServer server = new LocalServer(port, path => "ok" + path))
		{
			PumpUntil(() => answered.Count == 2);

			Assert.Equal(new[] { "ok/card/exchangeteam/3/4", "ok/heart/getboards" }, answered);
			Assert.Equal(new[] { "/card/exchangeteam/3/4 msg=2", "/heart/getboards msg=3" }, server.Requests);
			Assert.False(NetworkCtrl.waitingPostAgain);
			Assert.Empty(NetworkCtrl.m_WaitingList);
		}
	}

	/// <summary>An error report after the session is had: its message, the session's cookie in it, goes in the post's form, not in the address.</summary>
	[Fact]
	public void AnErrorReportPostsItsMessageInTheFormNotInTheAddress()
	{
		int port = FreePort();
		Start(port);
		NetBase.CheckLogUrl = "http://127.0.0.1:" + port;
		NetBase.hash["LCookie"] = "session-1";
		NetworkCtrl.mbGetsessionOVer = true;
		GameErrorCheck check = new GameObject("GameErrorCheck").AddComponent<GameErrorCheck>();
		using (HttpListener listener = new HttpListener())
		{
			listener.Prefixes.Add(NetBase.CheckLogUrl + "/");
			listener.Start();
			System.Threading.Tasks.Task<HttpListenerContext> report = listener.GetContextAsync();

			check.AddCheck("session is null", 0, "Nothing");
			PumpUntil(() => report.IsCompleted);

			HttpListenerRequest request = report.Result.Request;
			string form = new System.IO.StreamReader(request.InputStream).ReadToEnd();
			report.Result.Response.Close();
			Assert.Equal("/cardcdkeyserver/checklog/dopost", request.RawUrl);
			Assert.Contains("\"error\":\"sessionisnull\",\"url\":\"Nothing\",\"errorMsg\":0,\"hash\":\"session-1\"}]", System.Web.HttpUtility.ParseQueryString(form)["message"]);
		}
	}
}

/// <summary>
/// MyJsonConvert, the game's reader of replies into its classes, as the hot-update part calls it.
/// </summary>
public class MyJsonTests
{
	const string Document = "{ \"gold\" : -12, \"evolutionFlag\": true, \"rate\": 1.5e2, \"big\": 12345678901,\n"
		+ "\t\"dropBeans\": [ {\"id\": \"a\\\"b\\\\c\\u00e9\\/\\n\", \"insId\": null, \"count\": 3}, {\"id\": \"\", \"level\": 0} ], \"none\": null, \"off\": false, \"empty\": {} }";

	[Fact]
	public void ANestedDocumentReadsToTheValuesTheGameReads()
	{
		EngineHost.Reset();
		new GameObject("MonoManager").AddComponent<MonoManager>();

		// An object goes on to the plain class through its own text; a list likewise (LoginCtrlEx, ClientTest).
		MegaCardFeedBack feed = (MegaCardFeedBack)MyJsonConvert.FromJsonToObjT<MegaCardFeedBack>(typeof(MegaCardFeedBack), Document);
		Assert.Equal(-12, feed.gold);
		Assert.True(feed.evolutionFlag);
		Assert.Equal(2, feed.dropBeans.Count);
		Assert.Equal("a\"b\\c\u00e9/\n", feed.dropBeans[0].id);
		Assert.Null(feed.dropBeans[0].insId);
		Assert.Equal(3, feed.dropBeans[0].count);
		List<DropCtrl> list = (List<DropCtrl>)MyJsonConvert.FromJsonToObjT<List<DropCtrl>>(typeof(DropCtrl), "[{\"id\":\"s1\",\"count\":2},{\"id\":\"s2\"}]");
		Assert.Equal(new[] { "s1", "s2" }, list.ConvertAll(d => d.id));
		Assert.Equal(2, list[0].count);
	}

	/// <summary>An escaped backslash before an n (a Windows path) stays a backslash and an n.</summary>
	[Fact]
	public void AnEscapedBackslashBeforeAnNIsReadAsWritten()
	{
		EngineHost.Reset();
		new GameObject("MonoManager").AddComponent<MonoManager>();

		List<DropCtrl> list = (List<DropCtrl>)MyJsonConvert.FromJsonToObjT<List<DropCtrl>>(typeof(DropCtrl), "[{\"id\":\"C:\\\\new\",\"count\":1}]");

		Assert.Equal("C:\\new", list[0].id);
		Assert.Equal(1, list[0].count);
	}
}
