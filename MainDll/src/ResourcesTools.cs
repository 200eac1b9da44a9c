/*
 * Path and file helpers for asset loading. Resources2DPath and Resources3DPath map an asset name
 * to a folder under Resources by its prefix or contents, and ConvertToAssetBundleName with
 * GetPlatformName turn that into a bundle file name. The remaining methods read and write text or
 * bytes and hash files. The single instance is created by the static constructor and registered
 * with MonoManager under "ResourcesTools".
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;
public class ResourcesTools
{
    #region 
    static readonly ResourcesTools ins;
    ResourcesTools() { }
    static ResourcesTools()
    {
        ins = new ResourcesTools();
        // Runs on first use of the type; Add throws if the key is already in the dictionary.
        MonoManager.Ins.methodctorDic.Add("ResourcesTools", ins);
    }
    public static ResourcesTools Ins { get { return ins; } }
    #endregion

    //获得在资源里的2d路径
    public static string Resources2DPath(string fileName)
    {
        // Checks run in order and the first match wins; a name that matches none goes under
        // 2D/NONE/.
        if (fileName.StartsWith("I_pet"))
        {
            return "2D/Hero/" + fileName;
        }
        else if (fileName.StartsWith("Lightmap"))
        {
            return "2D/Lightmap/" + fileName;
        }
        else if (fileName.StartsWith("I_sk"))
        {
            return "2D/Skill/" + fileName;
        }
        else if (fileName.StartsWith("I_item"))
        {
            return "2D/Item/" + fileName;
        }
        else if (fileName.StartsWith("I_stone"))
        {
            return "2D/Stone/" + fileName;
        }
        else if (fileName.StartsWith("I_shop"))
        {
            return "2D/Shop/" + fileName;
        }
        else if (fileName.StartsWith("Mon"))
        {
            // Names starting with Mon need at least one '_', and the first two parts form the
            // folder: "Mon_12_a" gives "2D/Model/Mon_12/Mon_12_a". A name with no '_' makes tmp[1]
            // throw.
            string[] tmp = fileName.Split('_');
            return "2D/Model/" + tmp[0] + "_" + tmp[1] + "/" + fileName;
        }
        else if (fileName.StartsWith("Buff"))
        {
            return "2D/BuffIcon/" + fileName;
        }
        else if (fileName.StartsWith("HeroState"))
        {
            return "2D/HeroState/" + fileName;
        }
        else if (fileName.StartsWith("runesuit"))
        {
            return "2D/RuneIcon/Suit/" + fileName;
        }
        else if (fileName.StartsWith("runelocation"))
        {
            return "2D/RuneIcon/Location/" + fileName;
        }
        else if (fileName.StartsWith("runequality"))
        {
            return "2D/RuneIcon/Quality/" + fileName;
        }
        else if (fileName.StartsWith("Loading"))
        {
            return "2D/Loading/" + fileName;
        }
        else if (fileName.StartsWith("IX_"))
        {
            return "2D/BuildingBtn/" + fileName;
        }
        else if (fileName.StartsWith("IPlayer_"))
        {
            return "2D/PlayerIcon/" + fileName ;
        }
        else if (fileName.StartsWith("Level_"))
        {
            return "2D/LevelUp/" + fileName;
        }
        return "2D/NONE/" + fileName;
    }
    //获得在资源里的3d路径
    public static string Resources3DPath(string fileName)
    {
        // Order matters here. UnPack and CityHero are tested before the broad "Mon" test, which
        // matches anywhere in the name unless the name also contains "UI" or "THx". For example,
        // "CityHero_Mon" goes to 3D/ and "xMon_1" goes to 3D/Models/.
        if (fileName.StartsWith("UnPack"))
        {
            return "UnPack/" + fileName;
        }
        if (fileName.StartsWith("CityHero"))
        {
            return "3D/" + fileName;
        }
        if (fileName.Contains("Mon") && (!fileName.Contains("UI")) && (!fileName.Contains("THx")))
        {
            return "3D/Models/" + fileName;
        }
        if (fileName.Contains("NONE"))
        {
            return "3D/NONE/" + fileName;
        }
        if (fileName.StartsWith("MBuilding_"))
        {
            return "3D/Building/" + fileName;
        }
        if (fileName.StartsWith("Btn_build"))
        {
            return "3D/BuildingUIBtn/" + fileName;
        }
        if (fileName.StartsWith("Battle"))
        {
            return "3D/BattleUI/" + fileName;
        }
        if (fileName.StartsWith("Tx") || fileName.StartsWith("TX") || fileName.StartsWith("Buff_Tx"))
        {
            return "3D/SkillPartiEffect/" + fileName;
        }
        
        if (fileName.StartsWith("UIEffect_"))
        {
            return "3D/UIEffect/" + fileName;
        }

        // Once UIEffect_ has been ruled out, names starting with UI are returned unchanged and
        // used as a path from the Resources root.
        if (fileName.StartsWith("UI"))
        {
            return fileName;
        }
        if (fileName.StartsWith("BatMap"))
        {
            return "3D/BattleMap/" + fileName;
        }
        if (fileName.StartsWith("OtherType"))
        {
            return "3D/OtherType/" + fileName;
        }
        if (fileName.StartsWith("TBuild"))
        {
            return "3D/BuildingEffect/" + fileName;
        }
        
        if (fileName.StartsWith("THx"))
        {
            // THx names take the form "effect,folder": "THx_1,Hero5" gives
            // "3D/HeroBodyEffect/Hero5/THx_1", and a name without a comma makes tmp[1] throw.
            string[] tmp = fileName.Split(',');
            return "3D/HeroBodyEffect/" + tmp[1] + "/" + tmp[0];
        }

        if (fileName.Contains("Test"))
        {
            return "TestUI/Test";
        }
        if (fileName.Contains("Boss"))
        {
            return "3D/BossEffect/" + fileName;
        }
        // Names matching no rule map to the placeholder path itself, not to a per-name path.
        return "3D/NONE/NONE";
    }
    #region 处方文件
    public static string GetPlatformName()
    {
        string platformName = "Windows32";

        // Unlisted platforms keep the default "Windows32"; the Windows editor uses the "Android"
        // bundles.
        switch (UnityEngine.Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                platformName = "Windows32";
                break;
            case RuntimePlatform.WindowsEditor:
                platformName = "Android";
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.IPhonePlayer:
                platformName = "IOS";
                break;
            case RuntimePlatform.Android:
                platformName = "Android";
                break;
        }

        return platformName;
    }

    public static string ConvertToAssetBundleName(string ResName)
    {
        // Only '/' is replaced, so "2D/Item/I_item_1" gives "2D.Item.I_item_1".
        return ResName.Replace('/', '.');
    }

    public static void WriteTxtFile(string data, string savePath)
    {
        // FileMode.Create replaces any existing file, and the text is written with StreamWriter's
        // default UTF-8 encoding.
        FileStream fileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write);
        StreamWriter streamWriter = new StreamWriter(fileStream);
        streamWriter.Write(data);
        streamWriter.Close();
        fileStream.Close();
    }
    public static string ReadFileUnEncry(string fullFileName)
    {
        // Returns null for a missing file instead of throwing.
        if (!File.Exists(fullFileName))
            return null;
        StreamReader sr = new StreamReader(fullFileName);
        string info = sr.ReadToEnd();

        sr.Close();
        sr.Dispose();
        return info;
    }

    public static byte[] ReadFileToByte(string fullFileName)
    {
        if (!File.Exists(fullFileName))
        {
            // A missing file first calls the method named "InitBaseOnReadClientConfigDataError"
            // through MonoManager, then returns null.
            MonoManager.Ins.CallMethod("InitBaseOnReadClientConfigDataError");
            return null;
           
        }
        return File.ReadAllBytes(fullFileName);
    }

    public static void WriteByteToFile(byte[] datas, string savePath)
    {
        File.WriteAllBytes(savePath, datas);
    }
    #endregion

    /// <summary>
    /// Unlike the other helpers, this is an instance method reached through Ins.
    /// </summary>
    public string GetMD5(string filePath)
    {
        MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
        FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        byte[] arr = md5CryptoServiceProvider.ComputeHash(stream);
        // BitConverter gives uppercase hex pairs joined by dashes, such as "0A-1B-...", not the
        // plain 32-character form.
        String str = BitConverter.ToString(arr);
        stream.Close();
        return str;
    }
    public static void ReadMainDllToMemory(string path)
    {

    }
}
