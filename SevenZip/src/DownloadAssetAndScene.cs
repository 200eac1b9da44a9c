/*
 * Loads model and battlefield bundles through BundleObj instances that it polls every frame, saves
 * each result through ModxIO, and reports when a batch of scene assets is finished. bundleObjs
 * holds the loads in flight, and dic holds their model names so the same name is not started
 * twice. StartLoad sets sceneLoading, and AllLoad clears it and notifies GameUI_CallBack. A
 * completion callback fires AllLoad once bundleObjs is empty. A timeout shows a confirm prompt,
 * and confirming calls TimeOut on each pending BundleObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class DownloadAssetAndScene : MonoBehaviour
{
	public delegate void LoadOnePetOKCallBack(GameObject loadObj, string modelName);

	private List<BundleObj> bundleObjs = new List<BundleObj>();

	/// <summary>
	/// Model names with a load pending. Only the keys matter and every value is null. Keys are
	/// removed on completion, so the same name can be loaded again later.
	/// </summary>
	private Dictionary<string, string> dic = new Dictionary<string, string>();

	/// <summary>
	/// Set in Awake, so the most recently awakened component is the one held.
	/// </summary>
	public static DownloadAssetAndScene ins;

	private bool timeOut;

	private bool sceneLoading;

	public event LoadOnePetOKCallBack loadOnePetOKCallBack;

	private void Awake()
	{
		ins = this;
	}

	private void Update()
	{
		// Loops over a copy so the loop stays valid if entries are removed while it runs.
		foreach (BundleObj bundleObj in bundleObjs.ToArray())
		{
			bundleObj.DoUpdate();
		}
	}

	/// <summary>
	/// The result is saved in ModxIO and goes to loadOnePetOKCallBack; when a StartLoad waits on it and it finishes last,
	/// AllLoad fires.
	/// </summary>
	public void LoadOnePet(BundleData arg)
	{
		// A name that is already pending is not started again, but its result still reaches
		// loadOnePetOKCallBack when the first load finishes.
		if (!dic.ContainsKey(arg.modName))
		{
			BundleObj bundleObj = new BundleObj();
			bundleObjs.Add(bundleObj);
			bundleObj.Load(arg.type, arg.modName);
			bundleObj.loadObjOKCallBack += LoadOnePetCallBack;
			bundleObj.timeOutCallBack += TimeOutCallBack;
			dic.Add(arg.modName, null);
		}
	}

	private void LoadOnePetCallBack(BundleObj self, GameObject loadObj, string modelName)
	{
		self.loadObjOKCallBack -= LoadOnePetCallBack;
		self.timeOutCallBack -= TimeOutCallBack;
		HxSingleton<ModxIO>.Ins.Save(self.model, loadObj);
		bundleObjs.Remove(self);
		if (dic.ContainsKey(modelName))
		{
			dic.Remove(modelName);
		}
		if (this.loadOnePetOKCallBack != null)
		{
			this.loadOnePetOKCallBack(loadObj, modelName);
		}
		// Fires AllLoad only while a StartLoad batch is running.
		if (sceneLoading && bundleObjs.Count == 0)
		{
			AllLoad();
		}
	}

	public void StartLoad(List<BundleData> args)
	{
		sceneLoading = true;
		for (int i = 0; i < args.Count; i++)
		{
			if (dic.ContainsKey(args[i].modName))
			{
				continue;
			}
			BundleData bundleData = args[i];
			BundleObj bundleObj = new BundleObj();
			bundleObjs.Add(bundleObj);
			dic.Add(args[i].modName, null);
			if (bundleData.type == BundleType.BattleField)
			{
				bundleObj.loadBattleFieldOKCallBack += LoadMapOKCallBack;
				bundleObj.Load(BundleType.BattleField, bundleData.modName);
			}
			else if (bundleData.type == BundleType.Pet)
			{
				bundleObj.loadObjOKCallBack += LoadPetOKCallBack;
				bundleObj.timeOutCallBack += TimeOutCallBack;
				bundleObj.Load(BundleType.Pet, bundleData.modName);
			}
		}
		// When nothing is in flight, for example with an empty args, AllLoad runs at once. Names
		// that were already pending are not restarted, and their completion triggers AllLoad
		// instead.
		if (bundleObjs.Count == 0)
		{
			AllLoad();
		}
	}

	/// <summary>
	/// True only while a load is in flight and no timeout prompt is outstanding.
	/// </summary>
	public bool Beloading()
	{
		if (bundleObjs.Count == 0 || timeOut)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Completion for pets started by StartLoad. It fires AllLoad whenever nothing is left in
	/// flight, even outside a batch.
	/// </summary>
	private void LoadPetOKCallBack(BundleObj self, GameObject loadObj, string modelName)
	{
		self.loadObjOKCallBack -= LoadPetOKCallBack;
		self.timeOutCallBack -= TimeOutCallBack;
		HxSingleton<ModxIO>.Ins.Save(self.model, loadObj);
		bundleObjs.Remove(self);
		if (dic.ContainsKey(modelName))
		{
			dic.Remove(modelName);
		}
		if (this.loadOnePetOKCallBack != null)
		{
			this.loadOnePetOKCallBack(loadObj, modelName);
		}
		if (bundleObjs.Count == 0)
		{
			AllLoad();
		}
	}

	private void LoadMapOKCallBack(BundleObj self, GameObject loadObj, Texture2D lightMap)
	{
		self.loadBattleFieldOKCallBack -= LoadMapOKCallBack;
		self.timeOutCallBack -= TimeOutCallBack;
		HxSingleton<ModxIO>.Ins.Save(self.model, loadObj);
		// Replaces the scene's lightmaps with one entry that uses the loaded texture as
		// lightmapFar.
		LightmapData[] lightmaps = new LightmapData[1];
		LightmapData lightmapData = new LightmapData();
		lightmapData.lightmapFar = lightMap;
		lightmaps[0] = lightmapData;
		LightmapSettings.lightmaps = lightmaps;
		bundleObjs.Remove(self);
		// Uses self.model as the key, because this callback carries a lightmap in place of a model
		// name.
		if (dic.ContainsKey(self.model))
		{
			dic.Remove(self.model);
		}
		if (bundleObjs.Count == 0)
		{
			AllLoad();
		}
	}

	private void TimeOutCallBack()
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_121));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		// Confirming the prompt runs ClickLoadAgain, which clears timeOut and calls TimeOut on
		// every pending BundleObj.
		GameUI_Confirm.Ins.clickConfirmCallBack += ClickLoadAgain;
		timeOut = true;
	}

	private void ClickLoadAgain()
	{
		timeOut = false;
		foreach (BundleObj bundleObj in bundleObjs)
		{
			bundleObj.TimeOut();
		}
	}

	private void AllLoad()
	{
		sceneLoading = false;
		GameUI_CallBack.Instance.LoadSceneAssetsOver();
	}
}
