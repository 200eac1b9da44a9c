/*
 * Static file-system helpers that read and write text files, save downloaded images, and build
 * platform-specific folder paths and asset bundle names. Paths depend on Application.platform. The
 * editors work under Application.dataPath, and iOS and Android players work under
 * Application.temporaryCachePath. GetConfigPath is the base folder that WriteFile, DeleteFile and
 * GetTextureFormAssetBundle build on. GetUISavePath picks an image subfolder from substrings of
 * the file name. AnimationTools is a separate MonoBehaviour that only records its last awakened
 * instance in a static field.
 */
using UnityEngine;
using System.IO;
public class AnimationTools : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it is null until an AnimationTools object has awakened, and each newly
    /// awakened instance replaces it.
    /// </summary>
    public static AnimationTools instance;
	// Use this for initialization
	void Awake () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class AssetBundleTools
{   
	//读文本函数
    public static string ReadFile(string fileName)
    {
        // Returns null instead of throwing when the file is missing, so callers must check for
        // null before using the text.
        if (!File.Exists(fileName))
        {
            return null;
        }

        StreamReader r = new StreamReader(fileName);
        string result = r.ReadToEnd();
        r.Close();
        return result;
    }


	//将版本号存储到txt
    public static void VersionMD5SaveToTxt(string data,string savePath)
    {
        // savePath is a folder and the file name is fixed. FileMode.Create truncates an existing
        // VersionMD5.txt, so each call replaces its whole content.
        FileStream f = new FileStream(savePath+"/VersionMD5.txt", FileMode.Create, FileAccess.Write);
        StreamWriter writer = new StreamWriter(f);
        writer.Write(data);
        // Closing the writer first flushes its buffered text into f before the stream itself is
        // closed.
        writer.Close();
        f.Close();
    }
	//将文本数据存储为txt
    public static void SaveToTxt(string data, string savePath)
    {
        // Unlike VersionMD5SaveToTxt, savePath here is the full file path, and an existing file is
        // truncated.
        FileStream f = new FileStream(savePath, FileMode.Create, FileAccess.Write);
        StreamWriter writer = new StreamWriter(f);
        writer.Write(data);
        writer.Close();
        f.Close();
    }

    //写文件
    public static void WriteFile(string fileName, string text)
    {
        string configPath = GetConfigPath();
       

        if (!Directory.Exists(configPath))
        {
            Directory.CreateDirectory(configPath);
        }
        StreamWriter w;
        FileInfo t = new FileInfo(configPath + "/" + fileName);
        // Keeps one backup. An older "Old" copy is deleted first because File.Move throws when the
        // destination exists, and then the current file is renamed. For example, writing "a.txt"
        // moves the existing a.txt to Olda.txt before the new a.txt is created.
        if (File.Exists(configPath + "/Old" + fileName))
        {
            File.Delete(configPath + "/Old" + fileName);
        }
        if (t.Exists)
        {
            File.Move(configPath + "/" + fileName, configPath + "/Old" + fileName);
        }
        // t still refers to the original path, so CreateText makes a fresh file there after the
        // move. WriteLine adds a line break after text.
        w = t.CreateText();
        w.WriteLine(text);
        w.Flush();
        w.Close();
        w.Dispose();
    }
    //写文件
    public static void WriteFileWithBytes(byte[] bytes,string name)
    {
        // GetUISavePath returns a folder ending in "/", so name and ".png" are appended directly.
        // For example, name "ipet01" gives ".../Texture/PetIcon/ipet01.png".
        string configPath = GetUISavePath(name);
        if (!Directory.Exists(configPath))
        {
            Directory.CreateDirectory(configPath);
        }
        if (File.Exists(configPath + name + ".png"))
        {
            File.Delete(configPath + name + ".png");
        }
        File.WriteAllBytes(configPath + name + ".png", bytes);
    }

    //删除文件
    public static void DeleteFile(string fileName)
    {
        string configPath = GetConfigPath();
        // File.Delete does not throw when the file is already absent.
        File.Delete(configPath + "/" + fileName);
    }
    //设置AssetBundlename
    public static string ConvertToAssetBundleName(string ResName)
    {
        // 斜杠都替换为小数点
        return ResName.Replace('/', '.');
    }

	//获取2D资源下载的文件夹目录
    public static string GetConfigPath()
    {
        string path = null;
        // The Windows editor and unknown platforms share the Android folder, and the OSX editor
        // uses the IOS one. Every result ends with "/", so callers append file names directly.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                path = Application.dataPath + "/StreamingAssets/AssetBundle/Android/";
  
                break;
            case RuntimePlatform.OSXEditor:
                path = Application.dataPath + "/StreamingAssets/AssetBundle/IOS/";
            
                break;
            case RuntimePlatform.IPhonePlayer:
                path = Application.temporaryCachePath + "/StreamingAssets/AssetBundle/IOS/";
            
                break;
            case RuntimePlatform.Android:
                path = Application.temporaryCachePath + "/StreamingAssets/AssetBundle/Android/";
               
                break;
            default:
                path = Application.dataPath + "/StreamingAssets/AssetBundle/Android/";//以WindowPC为准
              
                break;
        }
        return path;
    }
	//获取3D资源下载的文件夹目录
    public static string GetModelSavePath()
    {
        // Returns a path prefix ending in a dot, not a folder, and callers append the rest of the
        // bundle file name to it.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return Application.temporaryCachePath + "/StreamingAssets/AssetBundle/Android/IOS_Assets.Resources.Belvano.Monster.Download.";
                
            case RuntimePlatform.WindowsEditor:
                return Application.dataPath + "/StreamingAssets/AssetBundle/Android/Android_Assets.Resources.Belvano.Monster.Download.";

            case RuntimePlatform.OSXEditor:
                return Application.dataPath + "/StreamingAssets/AssetBundle/IOS/IOS_Assets.Resources.Belvano.Monster.Download.";
               

            case RuntimePlatform.IPhonePlayer:
                return Application.temporaryCachePath + "/StreamingAssets/AssetBundle/IOS/IOS_Assets.Resources.Belvano.Monster.Download.";
                

            default:
                return Application.dataPath + "/StreamingAssets/AssetBundle/Android/Android_Assets.Resources.Belvano.Monster.Download.";
                
        }

    }
	
	//根据名字获取UI图片保存路径
    public static string GetUISavePath(string fileName) {
        string path = null;
        // Checks run in order and the first match wins, so a name containing both "ipet" and
        // "icit" goes to PetIcon. Any name containing "xz" goes to Medal, which already covers
        // "icxz". Names matching nothing go to Photo/.
        if (fileName.Contains("ipet")) {
            path = "PetIcon/";
        } else if (fileName.Contains("icsk")) {
            // "icsk_01" goes to SkillName/, while "icsk01" goes to Skill/.
            if (fileName.Contains("_")) {
                path = "SkillName/";
            } else{
                path = "Skill/";
            }           
        } else if (fileName.Contains("iceqp")) {
            path = "Equip/";
        } else if (fileName.Contains("icxz") || fileName.Contains("xz")) {
            path = "Medal/";
        } else if (fileName.Contains("icit"))
        {
            path = "Item/";
        } else {
            path = "Photo/";
        } 
        // The editors save into the project's Resources folder. iOS and Android save under
        // temporaryCachePath with the same relative layout.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
                            
                return Application.dataPath + "/Resources/Belvano/Texture/" + path;
               

            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                    string fileSavePath = Application.temporaryCachePath + "/Resources/Belvano/Texture/" + path;
                return fileSavePath;

            default:
                                
                return Application.dataPath + "/Resources/Belvano/Texture/" + path;               
        }
    }

	
    //获取资源下载url路径		下载的资源供玩家端浏览图片
    public static string GetAssetBundleURL(string bundleName)
    {
        string url;
        // The host is derived from NetBase.LogicUrl by swapping "cardlogicserver" for
        // "cardpayserver". If LogicUrl lacks that text, it is used unchanged before
        // "/webservice/models/" and the bundle name.
        url = NetBase.LogicUrl.Replace("cardlogicserver", "cardpayserver")+"/webservice/models/" + bundleName;
        return url;
    }
    //加载AssetBundle资源，得到贴图
    public static Texture GetTextureFormAssetBundle(string fileName,string tail) {

        string configPath = GetConfigPath();
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                // iOS and the OSX editor use no prefix, and Android and the Windows editor use
                // "Android_2D_". On Android, tail "icon" gives
                // ".../Android/Android_2D_Assets.Resources.Belvano.Texture.Download.icon.assetbundle".
                configPath = configPath + "Assets.Resources.Belvano.Texture.Download."+tail+".assetbundle";
                    break;
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.Android:
                configPath = configPath + "Android_2D_Assets.Resources.Belvano.Texture.Download."+tail+".assetbundle";
                    break;
            default:
                configPath = configPath + "Assets.Resources.Belvano.Texture.Download."+tail+".assetbundle";
                    break;
        }

        // Returns null from the method when the bundle cannot be created from that path.
        AssetBundle assetBundle = AssetBundle.CreateFromFile(configPath);
        if (assetBundle != null)
        {
      
            // fileName is trimmed so that surrounding whitespace does not stop the asset name from
            // matching. A missing asset yields null, and an asset of another type makes the cast
            // throw.
            Texture2D icon = (Texture2D)assetBundle.Load(fileName.Trim());

            // Unload(false) releases the bundle but keeps objects already loaded from it, so the
            // returned texture stays usable.
            assetBundle.Unload(false);
            return icon;
        }
        return null;
    }
}
