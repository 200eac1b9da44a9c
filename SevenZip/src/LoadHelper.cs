/*
 * Fetches a list of resources as asset bundles, one per run of the down coroutine, registering
 * each loaded prefab with GameIO and raising loadOver when the countdown reaches zero. Each run
 * takes the first entry, so the list passed to the constructor is consumed in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LoadHelper
{
    List<ResCtrl> list;
    int index;
    public LoadHelper(List<ResCtrl> reses)
    {
        list = reses;
        // Starts at the number of resources and drops by one per finished download, success or
        // failure, so loadOver fires once every resource has been attempted.
        index = list.Count;
    }
    public delegate void LoadOver();
    public event LoadOver loadOver;
    private IEnumerator down()
    {
        ResCtrl res = list[0];
        list.RemoveAt(0);
        string BundleURL = string.Empty;
        // Android, the Windows player and the Windows editor fetch the _AND bundle; iPhone and the
        // macOS editor fetch _IOS.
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

            case RuntimePlatform.WindowsEditor:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_AND.assetbundle";
                break;

            case RuntimePlatform.OSXEditor:
                BundleURL = NetBase.CDNUrl + "/" + res.id + "_IOS.assetbundle";
                break;

            case RuntimePlatform.OSXPlayer:
                break;

        }
		// Start a download of the given URL
		using (WWW test = WWW.LoadFromCacheOrDownload (BundleURL, res.ver))
		{
			yield return test;
            // The prefab is registered only when there is no error and a bundle came back, and it
            // is loaded under the resource id itself.
            if (string.IsNullOrEmpty(test.error) && test.assetBundle != null)
                GameIO.Ins.AddRes(res.type, res.id, (GameObject)test.assetBundle.Load(res.id));
            else
                Debug.LogError(test.error);
           
            index--;
            if (index==0&&loadOver!=null)
            {
                loadOver();
            }
		}
        yield return 1;
    }
}
