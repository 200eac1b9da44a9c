using System;
using System.Collections;
using System.IO;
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

	/// <summary>
	/// MainDll's ResourcesEx gives a texture, a prefab and a material of one name each as what it is: Mon_12_a's texture
	/// (2D/Model/Mon_12) and its model (3D/Models) in Resources, no material of that name.
	/// </summary>
	[Fact]
	public void ResourcesExKeepsATextureAPrefabAndAMaterialOfOneNameApart()
	{
		EngineHost.Reset();
		MonoManager manager = new GameObject("MonoManager").AddComponent<MonoManager>();
		manager.InitDll("MainDll");
		string resources = EngineHost.ResourcesPath;
		EngineHost.ResourcesPath = Path.Combine(Path.GetTempPath(), "resources-" + Guid.NewGuid().ToString("N"));
		try
		{
			Directory.CreateDirectory(Path.Combine(EngineHost.ResourcesPath, "2D", "Model", "Mon_12"));
			File.WriteAllBytes(Path.Combine(EngineHost.ResourcesPath, "2D", "Model", "Mon_12", "Mon_12_a.png"), new byte[0]);
			EngineHost.AddPrefab("3D/Models/Mon_12_a", new GameObject("Mon_12_a"));
			Type resourcesEx = manager.env.GetType("ResourcesEx").TypeForSystem;

			Assert.IsAssignableFrom<Texture>(resourcesEx.GetMethod("LoadTex").Invoke(null, new object[] { "Mon_12_a" }));
			Assert.IsType<GameObject>(resourcesEx.GetMethod("LoadObject").Invoke(null, new object[] { "Mon_12_a" }));
			Assert.IsType<Material>(resourcesEx.GetMethod("LoadMaterial").Invoke(null, new object[] { "Mon_12_a" }));
		}
		finally
		{
			Directory.Delete(EngineHost.ResourcesPath, true);
			EngineHost.ResourcesPath = resources;
		}
	}
}
