using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the start (example/) as the README does, against the game server stand-in it hosts.
/// </summary>
public class StartFlowTests
{
	static string RunStart(string args, out int exitCode, [CallerFilePath] string thisFile = "")
	{
		// the checkout this file is in: tests/Game.Tests/ under it
		string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "run --project example -- " + args);
		info.WorkingDirectory = root;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		using (Process start = Process.Start(info))
		{
			System.Threading.Tasks.Task<string> errors = start.StandardError.ReadToEndAsync();
			string output = start.StandardOutput.ReadToEnd();
			start.WaitForExit();
			exitCode = start.ExitCode;
			return output + errors.Result;
		}
	}

	[Fact]
	public void NewAccountReachesMainThreadInit()
	{
		int exitCode;
		string output = RunStart("", out exitCode);

		Assert.Contains("[server] webservice/gameVersionConfig.txt", output);
		Assert.Contains("[server] getlobby", output);
		Assert.Contains("[server] cdn/GameDatas_AND.assetbundle", output);
		Assert.Contains("[server] cardpayserver/login/dologinenemail/", output);
		Assert.Contains("[server] cardpayserver/regist/dosettingrole/", output);
		Assert.Contains("/playerdata", output);
		// the role screen came from its prefab, so the game's data loading ran on into MainDll's beginloadclt
		Assert.Contains("the game opens the role creation screen CreatRole(Clone)", output);
		Assert.Contains("Client cnt:", output);
		Assert.Contains("MainThread.Init has run", output);
		Assert.DoesNotContain("Exception", output);
		Assert.Equal(0, exitCode);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		int exitCode;
		string output = RunStart("--password wrong", out exitCode);

		Assert.Contains("ParseLogin: error code: ObjectNotFound", output);
		Assert.Contains("the game refused the login and shows: Login was failed.", output);
		Assert.DoesNotContain("dologinenemail", output);
		Assert.DoesNotContain("MainThread.Init has run", output);
		Assert.Equal(0, exitCode);
	}

	static T Widget<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	[Fact]
	public void GameServerRefusesWrongPasswordWithTheGameErrorCode()
	{
		EngineHost.Reset();
		GameServer server = GameServer.Start(0);
		try
		{
			GameUI_MessageBox box = new GameObject("MessageBox").AddComponent<GameUI_MessageBox>();
			box.root = new GameObject("root");
			box.hide = new GameObject("hide");
			box.title = Widget<UILabel>(box.gameObject);
			box.message = Widget<UILabel>(box.gameObject);
			box.okButton = Widget<UIButtonMessage>(box.gameObject);
			box.cancelButton = Widget<UIButtonMessage>(box.gameObject);
			box.centerButton = Widget<UIButtonMessage>(box.gameObject);
			EngineHost.RunFrames(1);
			HttpClient http = new HttpClient();
			Func<string, string> post = path => http.PostAsync(server.Url + "cardpayserver/" + path, new StringContent("1=1")).Result.Content.ReadAsStringAsync().Result;
			post("regist/doregist/device1/player%40example.com/secret123");

			Response wrong = PackageModel.GetResponse(post("login/dologin/device1/player%40example.com/wrong"), null);
			Assert.Equal(GameErrorType.EMAIL_OR_PASSWORD_ERROR, wrong.errorMsg);
			Assert.Equal("Name or Password is wrong", box.message.text);
			Assert.True(box.root.activeSelf);

			Response unknown = PackageModel.GetResponse(post("login/dologin/device1/nobody%40example.com/secret123"), null);
			Assert.Equal(GameErrorType.EMAIL_OR_PASSWORD_ERROR, unknown.errorMsg);

			Response right = PackageModel.GetResponse(post("login/dologin/device1/player%40example.com/secret123"), null);
			Assert.Equal(GameErrorType.NO_ERROR, right.errorMsg);
			Assert.Contains("\"logicServer\":\"" + server.Url + "game/", right.value);
		}
		finally
		{
			server.Stop();
			EngineHost.Reset();
		}
	}
}
