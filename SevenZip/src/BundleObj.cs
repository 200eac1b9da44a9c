/*
 * Downloads one asset bundle through Unity's WWW cache, polls it each frame, and hands the loaded
 * prefab to a subscriber, along with a lightmap texture for battlefields. A caller first invokes
 * Load to set the bundle kind and model name and start the request, then calls DoUpdate every
 * frame. DoUpdate counts elapsed time and restarts the request through TimeOut after 30 seconds.
 * It stops polling on a request error. On completion it loads assets by names derived from the
 * model, fires the matching event and unloads the bundle. beAct turns false once the download has
 * finished or failed.
 */
using UnityEngine;

public class BundleObj
{
    public delegate void LoadObjOKCallBack(BundleObj self, GameObject loadObj, string modelName);
    public event LoadObjOKCallBack loadObjOKCallBack;
    public delegate void LoadBattleFieldOKCallBack(BundleObj self, GameObject loadObj, Texture2D lightMap);
    public event LoadBattleFieldOKCallBack loadBattleFieldOKCallBack;
    public delegate void TimeOutCallBack();
    public event TimeOutCallBack timeOutCallBack;
    public GameObject obj;
    public Texture2D lightMap;
    private WWW www;
    private BundleType type;
    public string model;
    private float nowTime;
    /// <summary>
    /// Starts true and is cleared when the download errors or completes; a timeout does not clear
    /// it.
    /// </summary>
    public bool beAct = true;
    /// <summary>
    /// Version passed to LoadFromCacheOrDownload; the cache reuses a stored bundle only for a
    /// matching version, so raising this forces a fresh download.
    /// </summary>
    private int ver = 1;
    /// <summary>
    /// Seconds of time accumulated by DoUpdate before the request is restarted.
    /// </summary>
    private float timeout = 30;

    /// <summary>
    /// Builds the download address from the CDN root and the model name, choosing the _ios bundle
    /// on iPhone and the macOS editor; for example model "m1" on Android gives CDNUrl +
    /// "/m1.assetbundle". Types other than Pet and BattleField use model itself as the address.
    /// </summary>
    private string url
    {
        get
        {
            switch (type)
            {
                case BundleType.Pet:
                   
                        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                        {
                            return NetBase.CDNUrl + "/" + model + "_ios.assetbundle";
                        }
                        return NetBase.CDNUrl + "/" + model + ".assetbundle";

                case BundleType.BattleField:
                    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        return NetBase.CDNUrl + "/" + model + "_ios.assetbundle";
                    }
                    return NetBase.CDNUrl + "/" + model + ".assetbundle";
                default:
                    return model;
            }

        }
    }
    /// <summary>
    /// Asset name of the prefab inside the bundle; Pet and BattleField both append "_Mod" to the
    /// model name.
    /// </summary>
    private string modName
    {
        get
        {
            switch (type)
            {
                case BundleType.Pet:
                    return model + "_Mod";
                case BundleType.BattleField:
                    return model + "_Mod";
                default:
                    return model;
            }
           
        }
    }
    /// <summary>
    /// Asset name of the lightmap texture, read only for BattleField bundles, where model "x" maps
    /// to "Lightmap_x".
    /// </summary>
    private string lightMapName
    {
        get
        {
            switch (type)
            {
                case BundleType.Pet:
                    return model;
                   
                case BundleType.BattleField:
                    return "Lightmap_" + model;                  
                    
            }
            return model;

        }
    }
    

    public void DoUpdate()
    {
        if (www != null)
        {
            // Time accumulates only while a request exists, and TimeOut resets it so each retry
            // gets the full window.
            nowTime += Time.deltaTime;
            // After timeout seconds the timeout event fires first, then the request is replaced;
            // the return skips this frame's error and completion checks on the discarded request.
            if (nowTime >= timeout)
            {
                if (timeOutCallBack != null)
                {
                    timeOutCallBack();
                }
                TimeOut();
                return;
            }

            // An error ends polling without raising any event or retrying, so subscribers are not
            // notified of the failure.
            if (www.error != null)
            {
                beAct = false;
                return;
            }
            if (www.isDone)
            {
                // 通过网络下载的文件需要使用WWW.assetBundle 来获取AssetBundle 对象。
                AssetBundle bundle = www.assetBundle;
                
                switch (type)
                {    
                    case BundleType.BattleField:
                        // The lightmap is loaded before the event so it is both stored on the
                        // lightMap field and passed to the subscriber.
                        lightMap = bundle.Load(lightMapName) as Texture2D;
                        if (loadBattleFieldOKCallBack!=null)
                        {
                            loadBattleFieldOKCallBack(this, bundle.Load(modName) as GameObject, lightMap);
                        }
                        break;
                    case BundleType.Pet:
                        if (loadObjOKCallBack!=null)
                        {
                            loadObjOKCallBack(this, bundle.Load(modName) as GameObject, model);
                        }
                        break;
                }
                // Unloading with false frees the bundle's own data but keeps assets already loaded
                // from it, so the GameObject handed to the callback remains usable.
                bundle.Unload(false);

                beAct = false;
                
            }
        }
    }

    /// <summary>
    /// DoUpdate does nothing until this runs, since www stays null; type and model are set first
    /// because the url getter reads them.
    /// </summary>
    public void Load(BundleType _type, string _model)
    {
        type = _type;
        model = _model;
        www = WWW.LoadFromCacheOrDownload(url,ver);
    }


    /// <summary>
    /// Discards the current request and starts a new one for the same url and version, restarting
    /// the elapsed-time count; www must already exist, so Load has to have run.
    /// </summary>
    public void TimeOut()
    {
        nowTime = 0;
        www.Dispose();
        www = WWW.LoadFromCacheOrDownload(url, ver);
       
    }
}
