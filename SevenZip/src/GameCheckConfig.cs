/*
 * Downloads a queue of asset bundles one at a time and records each one's version. Callers fill
 * resList after Start has created it, then call BeginCheckDownLoad. Each coroutine pass takes the
 * head of the list, fetches it through the Unity cache by version, writes the version to
 * PlayerPrefs under the resource id, and calls BeginCheckDownLoad again. When the list is empty,
 * AllLoadOver saves PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCheckConfig : MonoBehaviour
{
    public List<ResCtrl> resList;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        resList = new List<ResCtrl>();
    }

    public void BeginCheckDownLoad()
    {
        if (resList.Count != 0)
        {
            // Started by name, so the string must match the coroutine method.
            StartCoroutine("DownLoadNewRes");
        }
        else
        {
            AllLoadOver();
        }
    }

    private IEnumerator DownLoadNewRes()
    {
        ResCtrl res = resList[0];
        // Removing the head before the download lets the chained BeginCheckDownLoad move on to the
        // next entry.
        resList.RemoveAt(0);
        string BundleURL = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_AND.assetbundle";
                break;
            case RuntimePlatform.WindowsPlayer:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_AND.assetbundle";
                break;
            case RuntimePlatform.IPhonePlayer:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_IOS.assetbundle";
                break;
            case RuntimePlatform.OSXPlayer:
                break;
            case RuntimePlatform.WindowsEditor:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_AND.assetbundle";
                break;
            case RuntimePlatform.OSXEditor:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_IOS.assetbundle";
                break;
        }
        Debug.Log("download new res: " + res.id);
        // The bundle name is the id plus a platform suffix. res.ver is the cache version, so an
        // already cached copy of that version is loaded instead of downloaded.
        using (WWW test = WWW.LoadFromCacheOrDownload(BundleURL, res.ver))
        {
            yield return test;
            SetDownTag(res);
            Debug.Log("new res done: " + res.id + " now ver: " + res.ver);
            BeginCheckDownLoad();
        }
    }

    void SetDownTag(ResCtrl res)
    {
        // Keyed by resource id, so a later entry with the same id overwrites the stored version.
        PlayerPrefs.SetInt(res.id, res.ver);
    }

    void AllLoadOver()
    {
        PlayerPrefs.Save();
    }
}

public class ResCtrl
{
    public ResourcesType type;
    public string id;
    public int ver;
}
