using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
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
		/// <summary>
		/// Loopback listener answering every request; Dispose closes it, which ends the Serve loop.
		/// </summary>
		readonly HttpListener listener = new HttpListener();
		/// <summary>
		/// Maps a request's path to the body text sent back, so each test chooses its replies by
		/// path.
		/// </summary>
		readonly Func<string, string> answer;
		/// <summary>
		/// Each entry is the path plus the request's msg header, so the tests can check both order
		/// and ids; the lock is needed because the serving thread writes while the test thread
		/// reads.
		/// </summary>
		public readonly List<string> Seen = new List<string>();

		public LocalServer(int port, Func<string, string> answer)
		{
			this.answer = answer;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// Background thread, so a blocked GetContext never keeps the test process alive.
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			// Closing the listener in Dispose makes GetContext throw, and the empty catch turns
			// that into the normal end of the loop.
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

		/// <summary>
		/// Copies under the lock so a caller can assert on a stable array while requests still
		/// arrive.
		/// </summary>
		public string[] Requests { get { lock (Seen) return Seen.ToArray(); } }
		public void Dispose() { listener.Close(); }
	}

	/// <summary>
	/// Binds port 0 so the system picks a free port, then frees it for the HttpListener or the
	/// test's own listener to take.
	/// </summary>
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
		// Clears the engine and the queue's statics so that ids and the session flag do not carry
		// over from an earlier test.
		EngineHost.Reset();
		NetBase.hash.Clear();
		// With msgID set to 1 the tests expect the first post to carry msg=2 and the next msg=3.
		NetBase.msgID = 1;
		NetBase.LogicUrl = "http://127.0.0.1:" + port;
		NetworkCtrl.mbGetsessionOVer = false;
		// The queue runs on this component's frames; without it no post is sent.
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
			// Counting the requests inside the first handler shows whether the second post was
			// already out when the first answer arrived.
			ServerHelper.Instance.ChangeTeamPos(0, 1, res => { replies.Add(res); seenWhenFirstAnswered = server.Requests.Length; });
			ServerHelper.Instance.InstallCard(null, "c7", 2, res => replies.Add(res));

			PumpUntil(() => replies.Count == 2);

			// Handler arguments are shifted in the path: ChangeTeamPos(0, 1) goes out as
			// /card/exchangeteam/1/2, and InstallCard with 2 as /card/install/c7/3.
			Assert.Equal(new[] { "/card/exchangeteam/1/2 msg=2", "/card/install/c7/3 msg=3" }, server.Requests);
			// Only one request had reached the server when the first reply was handled, so the
			// second post waited for the first to finish.
			Assert.Equal(1, seenWhenFirstAnswered);
			Assert.Equal("reply/card/exchangeteam/1/2", replies[0].value);
			Assert.Equal(GameErrorType.NO_ERROR, replies[0].errorMsg);
			Assert.Equal(new object[] { 0, 1 }, replies[0].args);
			Assert.Equal("reply/card/install/c7/3", replies[1].value);
			// args keeps the call's values in its own order: 2, "c7", then the null first
			// argument.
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
		// One frame lets the new box register itself as GameUI_MessageBox.g_messageBox.
		EngineHost.RunFrames(1);
		Assert.Same(box, GameUI_MessageBox.g_messageBox);

		// The getboards path gets error 10000 and every other path gets error 1 with msg "x" and
		// tag 7.
		using (LocalServer server = new LocalServer(port, path => path.Contains("getboards")
			? "{\"error\":10000,\"msg\":\"\",\"tag\":0}"
			: "{\"error\":1,\"msg\":\"x\",\"tag\":7}"))
		{
			Response repeat = null, error = null;
			bool openAtRepeat = true;
			// Records whether the box was open at the moment the repeat reply arrived.
			ServerHelper.Instance.GetBoardInfo(res => { repeat = res; openAtRepeat = box.root.activeSelf; });
			ServerHelper.Instance.ExtendBagNum(BagType.skill, res => error = res);

			PumpUntil(() => error != null);

			Assert.Equal(GameErrorType.REPEAT_MSG, repeat.errorMsg);
			Assert.False(openAtRepeat);
			Assert.Equal(GameErrorType.EMAIL_TOO_SHORT, error.errorMsg);
			Assert.Equal(7, error.tag);
			// value holds the msg field as JSON text, quotes included.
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
		// Before any server answers, the test expects exactly one entry in each of the two lists.
		Assert.Single(NetworkCtrl.m_WaitingList);
		Assert.Single(NetworkCtrl.m_EventList);
		Assert.Empty(answered);

		using (LocalServer server = new LocalServer(port, path => "ok" + path))
		{
			PumpUntil(() => answered.Count == 2);

			Assert.Equal(new[] { "ok/card/exchangeteam/3/4", "ok/heart/getboards" }, answered);
			// The retried post keeps msg=2, so a failed send does not use up a new id.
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
		// The error report goes to the same local port as the logic address.
		NetBase.CheckLogUrl = "http://127.0.0.1:" + port;
		NetBase.hash["LCookie"] = "session-1";
		// Marks the session as had, so the report is sent at once and carries the LCookie value.
		NetworkCtrl.mbGetsessionOVer = true;
		GameErrorCheck check = new GameObject("GameErrorCheck").AddComponent<GameErrorCheck>();
		using (HttpListener listener = new HttpListener())
		{
			listener.Prefixes.Add(NetBase.CheckLogUrl + "/");
			listener.Start();
			// The wait for the request is started before AddCheck so the report cannot arrive
			// unheard.
			System.Threading.Tasks.Task<HttpListenerContext> report = listener.GetContextAsync();

			check.AddCheck("session is null", 0, "Nothing");
			PumpUntil(() => report.IsCompleted);

			HttpListenerRequest request = report.Result.Request;
			string form = new System.IO.StreamReader(request.InputStream).ReadToEnd();
			report.Result.Response.Close();
			Assert.Equal("/cardcdkeyserver/checklog/dopost", request.RawUrl);
			// The form is decoded first; the spaces of "session is null" are gone in the message,
			// and the cookie appears as hash.
			Assert.Contains("\"error\":\"sessionisnull\",\"url\":\"Nothing\",\"errorMsg\":0,\"hash\":\"session-1\"}]", System.Web.HttpUtility.ParseQueryString(form)["message"]);
		}
	}
}

/// <summary>
/// MyJsonConvert, the game's reader of replies into its classes, as the hot-update part calls it.
/// </summary>
public class MyJsonTests
{
	/// <summary>
	/// Covers a negative number, an exponent, a number too large for an int, escapes, nulls, an
	/// empty object and keys with no field in the target classes.
	/// </summary>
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
		// For a list the element type is passed, not the list's type; the second element has no
		// count.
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

		// In JSON the id is C:\\new, which must read as C:\new rather than C: followed by a
		// newline and ew.
		List<DropCtrl> list = (List<DropCtrl>)MyJsonConvert.FromJsonToObjT<List<DropCtrl>>(typeof(DropCtrl), "[{\"id\":\"C:\\\\new\",\"count\":1}]");

		Assert.Equal("C:\\new", list[0].id);
		Assert.Equal(1, list[0].count);
	}
}

/// <summary>
/// The downloads of 3D models from the CDN: AssetManager's update check and DownloadAssetAndScene's loads.
/// </summary>
public class ModelDownloadTests
{
	/// <summary>
	/// leaveOpen is true so the MemoryStream can still be read after the archive is disposed and
	/// its entries written.
	/// </summary>
	static byte[] Zip(string entry, string text)
	{
		MemoryStream m = new MemoryStream();
		using (ZipArchive z = new ZipArchive(m, ZipArchiveMode.Create, true))
		using (StreamWriter w = new StreamWriter(z.CreateEntry(entry).Open()))
			w.Write(text);
		return m.ToArray();
	}

	/// <summary>A model downloaded before whose zip on the CDN has another md5 is downloaded again and unpacked over the old one.</summary>
	[Fact]
	public void AModelWhoseZipChangedOnTheCdnIsDownloadedAgain()
	{
		EngineHost.Reset();
		// The Android platform selects the Android_ version list and the AND0 key of
		// CDNAddress.txt.
		EngineHost.Platform = RuntimePlatform.Android;
		string cdn = Path.Combine(Path.GetTempPath(), "cdn-" + Guid.NewGuid().ToString("N")), oldCdn = NetBase.CDNUrl;
		Directory.CreateDirectory(Path.Combine(cdn, "models"));
		Directory.CreateDirectory(Path.Combine(cdn, "real"));
		byte[] newZip = Zip("m1.assetbundle", "new");
		File.WriteAllBytes(Path.Combine(cdn, "real", "m1.assetbundle.zip"), newZip);
		// The address list sends the zip downloads to the real folder, while the config files stay
		// under models.
		File.WriteAllText(Path.Combine(cdn, "models", "CDNAddress.txt"), "{\"AND0\":\"file://" + cdn + "/real\"}");
		// The listed md5 is BitConverter's hyphenated hex of the new zip, so it differs from the
		// old zip kept locally.
		File.WriteAllText(Path.Combine(cdn, "models", "Android_3DModelVersionConfig.txt"), "[{\"fileName\":\"m1.assetbundle\",\"md5\":\"" + BitConverter.ToString(MD5.HashData(newZip)) + "\",\"number\":2}]");
		string local = Directory.CreateDirectory(AssetBundleTools.GetConfigPath()).FullName + "/m1.assetbundle";
		// Places an old zip and its unpacked file where the earlier download left them.
		File.WriteAllBytes(local + ".zip", Zip("m1.assetbundle", "old"));
		File.WriteAllText(local, "old");
		LoadingAnimationEx loading = new GameObject("Loading").AddComponent<LoadingAnimationEx>();
		// Gives every public field of the loading screen an object of its type, so the update
		// check finds none of them null.
		foreach (FieldInfo f in typeof(LoadingAnimationEx).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(loading, f.FieldType == typeof(GameObject) ? new GameObject(f.Name) : f.FieldType == typeof(Transform) ? new GameObject(f.Name).transform : (object)new GameObject(f.Name).AddComponent(f.FieldType));
		AssetManager assets = new GameObject("AssetManager").AddComponent<AssetManager>();
		bool finished = false;
		assets.assetBundleDownLoadFinishCallBack += () => finished = true;
		try
		{
			NetBase.CDNUrl = "file://" + cdn;
			assets.CheckAssetBundle();
			PumpUntil(() => finished);

			// The unpacked file now holds the new zip's text, so it was downloaded again and
			// unpacked over the old one.
			Assert.Equal("new", File.ReadAllText(local));
		}
		finally
		{
			NetBase.CDNUrl = oldCdn;
			File.Delete(local);
			File.Delete(local + ".zip");
			Directory.Delete(cdn, true);
		}
	}

	/// <summary>A scene's load started while a single pet's load is pending is over when that pet arrives last.</summary>
	[Fact]
	public void ASceneLoadWaitingOnASinglePetLoadIsOverWhenThatPetArrivesLast()
	{
		EngineHost.Reset();
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		string oldCdn = NetBase.CDNUrl;
		// The port is taken and freed so the CDN address points at a port that is free until the
		// listener below starts.
		NetBase.CDNUrl = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		DownloadAssetAndScene loads = new GameObject("DownloadAssetAndScene").AddComponent<DownloadAssetAndScene>();
		// ModPrefab is shared across tests, so arrivals are counted from the size it has now.
		int over = 0, saved = HxSingleton<ModxIO>.Ins.ModPrefab.Count;
		GameUI_CallBack.LoadSceneAssetsOverCallBack count = () => over++;
		GameUI_CallBack.Instance.loadSceneAssetsOverCallBack += count;
		using (HttpListener listener = new HttpListener())
		{
			try
			{
				listener.Prefixes.Add(NetBase.CDNUrl + "/");
				listener.Start();
				// The wait for a request is started before the load, so the pet's request is held
				// unanswered.
				System.Threading.Tasks.Task<HttpListenerContext> pet = listener.GetContextAsync();
				loads.LoadOnePet(new BundleData { type = BundleType.Pet, modName = "p1" });
				PumpUntil(() => pet.IsCompleted);
				System.Threading.Tasks.Task<HttpListenerContext> scene = listener.GetContextAsync();
				loads.StartLoad(new List<BundleData> { new BundleData { type = BundleType.Pet, modName = "p2" } });
				PumpUntil(() => scene.IsCompleted);

				// the scene's own pet arrives first: the single pet is still pending
				scene.Result.Response.Close(Zip("p2_Mod", "p2"), false);
				// p2 is registered, but the scene's callback has not run because p1 is still
				// pending.
				PumpUntil(() => HxSingleton<ModxIO>.Ins.ModPrefab.Count == saved + 1);
				Assert.Equal(0, over);
				pet.Result.Response.Close(Zip("p1_Mod", "p1"), false);
				// Once p1 arrives last, the scene's callback runs exactly once.
				PumpUntil(() => over == 1);

				Assert.Equal("/p1.assetbundle", pet.Result.Request.RawUrl);
				Assert.False(loads.Beloading());
			}
			finally
			{
				GameUI_CallBack.Instance.loadSceneAssetsOverCallBack -= count;
				NetBase.CDNUrl = oldCdn;
			}
		}
	}
}
