using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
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
		Assert.Contains("MainThread.Init has run", output);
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
}
