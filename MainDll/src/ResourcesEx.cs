/*
 * Static loaders for textures, prefabs and materials, each kind with its own cache keyed by the
 * requested name. Each load checks its cache first, then a platform asset bundle file in the
 * downloaded streaming assets folder, then the built-in Resources folder, and finally falls back
 * to a placeholder. Loaded assets are cached, and each bundle is handed to AssetMainManager for
 * unloading once its asset is read. Prefab loads return a fresh instance on each call, while
 * textures and materials return the cached object itself. In emergency mode the texture and prefab
 * loaders replace any name with "Emergency".
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
public class ResourcesEx 
{

    //isEmergency为true则打开紧急UI
    static bool isEmergency;
    public ResourcesEx()
    {

    }

    static Dictionary<string, Object> resourcesDic = new Dictionary<string, Object>();
    // Textures and materials are cached apart from the prefabs, as one name can stand for each.
    static Dictionary<string, Object> texDic = new Dictionary<string, Object>();
    static Dictionary<string, Object> materialDic = new Dictionary<string, Object>();
    void Start()
    {
        
    }
    void Update()
    {
       
    }

    public static Texture LoadTex(string name)
    {
        if (isEmergency)
        {
            name = "Emergency";
        }
        Object tmp = null;
        if (texDic.TryGetValue(name, out tmp))
        {
            return tmp as Texture;
        }
        
            string path = ResourcesTools.Resources2DPath(name);
            // The bundle path is the download folder, the platform name, "_Assets.Resources.", the
            // Resources path with '/' turned into '.', and ".png.ab". For example, "I_item_1" on
            // Android becomes "Android_Assets.Resources.2D.Item.I_item_1.png.ab" under that
            // folder.
            path = GameTools.StreamingAssetsPathDownloadCreatPath + ResourcesTools.GetPlatformName() + "_Assets.Resources." + ResourcesTools.ConvertToAssetBundleName(path) + ".png.ab";
            AssetBundle assets = null;
            if (File.Exists(path))
            {
                assets = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
            }

            if (assets != null)
            {
                if (assets.mainAsset != null)
                {
                    tmp = assets.mainAsset as Texture;
                }
                else
                {
                    // Without a main asset, the texture is loaded from the bundle by the requested
                    // name.
                    tmp = assets.Load(name) as Texture;
                }
                // Add would throw on a name already present, which cannot happen here because the
                // cache lookup above missed.
                texDic.Add(name, tmp);
                AssetMainManager.UnLoadAssets(assets);
                return tmp as Texture;
            }

            path = ResourcesTools.Resources2DPath(name);
            tmp = Resources.Load(path);
            if (tmp != null)
            {
                texDic.Add(name, tmp);
                return tmp as Texture;
            }
        
            
        // Misses are not cached, so a missing texture is searched for again on every call before
        // the placeholder at 2D/NONE/NONE is loaded.
        path = ResourcesTools.Resources2DPath("NONE");
        return Resources.Load(path) as Texture;
    }
    /// <summary>
    /// Instantiates a copy of the cached prefab. Unlike LoadObject, only the Resources folder is
    /// searched, and null is returned on a miss.
    /// </summary>
    public static GameObject loadobjInres(string name)
    {
        Object tmp = null;
        if (resourcesDic.TryGetValue(name, out tmp))
        {
            return (Object.Instantiate(tmp) as GameObject); 
        }
        tmp = Resources.Load(name);
        if (tmp != null)
        {
            resourcesDic.Add(name, tmp);
            return (Object.Instantiate(tmp) as GameObject); 
        }
        return null;
    }

    public static GameObject LoadObject(string name)
    {
        if (isEmergency)
        {
            name = "Emergency";
        }
        Object tmp = null;
        if (resourcesDic.TryGetValue(name, out tmp))
        {
            return (Object.Instantiate(tmp) as GameObject);
        }
        
        string path = ResourcesTools.Resources3DPath(name);
        path = GameTools.StreamingAssetsPathDownloadCreatPath + ResourcesTools.GetPlatformName() + "_Assets.Resources." + ResourcesTools.ConvertToAssetBundleName(path) + ".prefab.ab";
        AssetBundle assets = null;
        
        if (File.Exists(path))
        {
            assets = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
        }
        if (assets != null)
        {
            if (assets.mainAsset != null)
            {
                tmp = assets.mainAsset;
            }
            else
            {
                // The asset name is the part after the last '.' of the name without the bundle
                // suffix, or the whole name when it has no '.'.
                string tn = name.Replace(".prefab.ab","");
                tn = tn.Substring(tn.LastIndexOf(".") + 1);
                tmp = assets.Load(tn);
            }
            resourcesDic.Add(name, tmp);
            AssetMainManager.UnLoadAssets(assets);
            return (Object.Instantiate(tmp) as GameObject);
        }
        
        path = ResourcesTools.Resources3DPath(name);
        tmp = Resources.Load(path);
        if (tmp != null)
        {
            resourcesDic.Add(name, tmp);
            return (Object.Instantiate(tmp) as GameObject);
        }
        // Resources3DPath("NONE") yields "3D/NONE/NONE", the placeholder prefab, which is
        // instantiated without caching.
        path = ResourcesTools.Resources3DPath("NONE");
        tmp = Resources.Load(path);

        return ((Object.Instantiate(tmp)) as GameObject);
    }


    public static Material LoadMaterial(string name)
    {
        Object tmp = null;
        if (materialDic.TryGetValue(name, out tmp))
        {
            return tmp as Material;
        }
        
            // Materials use the fixed folder "Material/" and the same ".prefab.ab" suffix as
            // prefabs.
            string path = "Material/"+name;
            path = GameTools.StreamingAssetsPathDownloadCreatPath + ResourcesTools.GetPlatformName() + "_Assets.Resources." + ResourcesTools.ConvertToAssetBundleName(path) + ".prefab.ab";
            AssetBundle assets = null;

            if (File.Exists(path))
            {
                assets = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
            }
            if (assets != null)
            {
                if (assets.mainAsset != null)
                {
                    tmp = assets.mainAsset;
                }
                else
                {
                    string tn = name.Replace(".prefab.ab", "");
                    tn = tn.Substring(tn.LastIndexOf(".") + 1);
                    tmp = assets.Load(tn);
                }
                materialDic.Add(name, tmp);
                AssetMainManager.UnLoadAssets(assets);
                return tmp as Material;
            }

            path = "Material/" + name;
            tmp = Resources.Load(path);
            if (tmp != null)
            {
                materialDic.Add(name, tmp);
                return tmp as Material;
            }

        // The fallback is a new, uncached material on the Diffuse shader, so each miss creates
        // another material.
        Shader shader = Shader.Find("Diffuse");
        Material tm = new Material(shader);
        return tm;
    }
}
