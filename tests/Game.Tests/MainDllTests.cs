using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class MainDllTests
{
	/// <summary>
	/// Loads MainDll as the game does (Resources/MainDll.dll.bytes through MonoManager.InitDll) and calls it by name.
	/// </summary>
	[Fact]
	public void InitDllLoadsMainDllAndCallsItByName()
	{
		EngineHost.Reset();
		MonoManager manager = new GameObject("MonoManager").AddComponent<MonoManager>();

		manager.InitDll("MainDll");
		manager.InvokeDllMethod("InitCltData", "begininitclt", true);
		manager.InvokeDllMethod("GameNewActivity", "InitNewNowTime", true, new ParamData(typeof(string), "2026-12-13 10:30:00"));

		// InitCltData keeps its one instance in the game's MonoManager: MainDll shares the game's types and statics.
		object initClt = manager.methodctorDic["InitCltData"];
		IList clientDataList = (IList)initClt.GetType().GetField("clientDataList").GetValue(initClt);
		Assert.Equal("ClientTest", Assert.Single(clientDataList).GetType().Name);

		Type activity = manager.env.GetType("GameNewActivity").TypeForSystem;
		object instance = activity.GetProperty("Instance").GetValue(null);
		Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), activity.GetField("nowTime").GetValue(instance));
	}
}
