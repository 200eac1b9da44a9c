/*
 * Test component that picks a platform-specific asset URL prefix, then swaps the scene's lightmaps
 * for one fight lightmap named after tempTF and logs the result at start.
 */
using System;
using System.Collections;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Collections.Generic;

using UnityEngine;

public class PELTERIA_LoadModeTest : MonoBehaviour
{
	static string loadFightScneLightMapPath = "FightSceneLightMap/";
	public GameObject pref;

	void Update()
	{
	}

	public LightmapData[] lightData;

	public Transform tempTF;

	public string LoadPath;
	
	void Start()
	{
		// Android reads assets inside the APK through a jar:file URL; other platforms use a file
		// URL into StreamingAssets, with an IOS subfolder on iPhone.
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				LoadPath = "jar:file://" + Application.dataPath + "!/assets/";
				break;
			case RuntimePlatform.IPhonePlayer:
				LoadPath = "file://" + Application.streamingAssetsPath + "/IOS";
				break;
			default:
				LoadPath = "file://" + Application.streamingAssetsPath + "/";
				break;
		}
		
		StartCoroutine(YieldLoadCurrentSceneLightMap(tempTF.name));
		// StartCoroutine runs the coroutine up to its first yield before returning, so the
		// lightmap array is already replaced and this logs 1.
		Debug.Log(LightmapSettings.lightmaps.Length);
		Debug.Log( DateTime.Now.Hour );
	}


    public IEnumerator YieldLoadCurrentSceneLightMap(string mapName)
    {
        Texture tx = Resources.Load(loadFightScneLightMapPath + mapName) as Texture;

        LightmapData[] mapData = new LightmapData[1];
        LightmapData data = new LightmapData();
        data.lightmapFar = (Texture2D)tx;
        mapData[0] = data;

        LightmapSettings.lightmaps = mapData;
        yield return 0;
    }


}
