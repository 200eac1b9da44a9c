/*
 * Static helpers for a Unity game, grouped by topic: great-circle distance and a
 * latitude/longitude box around a point, Unix-epoch and Java-millisecond time conversion,
 * PlayerPrefs keys built from player names, lightmap loading from Resources, DES encryption with a
 * fixed key and IV, and InitData flag accessors. The helpers keep no state of their own;
 * DESEncryptToJava wraps DesEncryptFixKey, and DesDecryptFixKey reverses DesEncryptFixKey when
 * given standard Base64. JudgeCanExplore, JudgeTeamLeader and GetTeamLeader read GameActivities or
 * GamePlayer singletons, which must already be set when they are called.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using UnityEngine;

public class PELTERIA_Helper : MonoBehaviour
{

	/// <summary>
	/// Earth's equatorial radius in kilometres (WGS-84), so GetDistance works in kilometres until
	/// its final scaling.
	/// </summary>
	private const double EARTH_RADIUSs = 6378.137;



	 /// <summary>
	 /// Truncated pi used only by getAround; rad uses Math.PI instead.
	 /// </summary>
	 private static double PI = 3.14159265;

	 private static double rad(double d)

	 {

	 return d * Math.PI / 180.0;

	 }

	 /// <summary>
	 /// Haversine great-circle distance between two points in degrees, returned in whole metres.
	 /// The kilometre result is scaled by 10000 and rounded, divided by 10, then truncated by the
	 /// int cast: 1.23456 km gives 12345.6, rounds to 12346, becomes 1234.6 and returns 1234.
	 /// </summary>
	 public static int GetDistance(double lat1, double lng1, double lat2, double lng2)
	   {

		double radLat1 = rad(lat1);

		double radLat2 = rad(lat2);

		double a = radLat1 - radLat2;

		double b = rad(lng1) - rad(lng2);

		double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));

		result = result * EARTH_RADIUSs;

		result = Math.Round(result * 10000) / 10;
				
		return (int)result;

	}

    /// <summary>
    /// 取该范围的四个数值
    /// </summary>
    /// <returns>
    /// 0 = 上
    /// 1 = 左
    /// 2 = 下
    /// 3 = 右
    /// </returns>
    public static double[] getAround(double lat, double lon, int raidus)
    {
        Double latitude = lat;//纬度
        Double longitude = lon;//经度

        // About 111293.6 per degree; 24901 * 1609 is computed in int (40065709, within range)
        // before division by 360.0 makes it double, and raidus must be in the same unit.
        Double degree = (24901 * 1609) / 360.0;
        double raidusMile = raidus;

        Double dpmLat = 1 / degree;
        // The latitude offset is the same at every latitude: raidus 1000 gives 1000 / 111293.6,
        // about 0.00899 degrees either side.
        Double radiusLat = dpmLat * raidusMile;
        Double minLat = latitude - radiusLat;//纬度 上
        Double maxLat = latitude + radiusLat;//纬度 下

        // A degree of longitude shrinks with cos(latitude), so the longitude offset widens away
        // from the equator (about twice the latitude offset at 60 degrees) and grows without bound
        // near ±90.
        Double mpdLng = degree * Math.Cos(latitude * (PI / 180));
        Double dpmLng = 1 / mpdLng;
        Double radiusLng = dpmLng * raidusMile;
        Double minLng = longitude - radiusLng;//经度 左
        Double maxLng = longitude + radiusLng;//经度 右

        // The order is minLat, minLng, maxLat, maxLng, and callers index the array by that
        // position.
        double[] returnNumber = new double[] { minLat, minLng, maxLat, maxLng };

        return returnNumber;

    }

    //------- Time Common Function -------//
    // use for response subtract time
    public static TimeSpan GetSubtractTime(int last_login)
    {
        // Seconds elapsed since the Unix timestamp last_login: with the clock at 1000 s past the
        // epoch and last_login 400, the result is 600 s; a last_login in the future gives a
        // negative span.
        DateTime nowTime = DateTime.UtcNow;
        DateTime time =new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan nowTimeSpan = nowTime.Subtract(time);

        TimeSpan subTime = TimeSpan.FromSeconds(nowTimeSpan.TotalSeconds - last_login);

        return subTime;
    }
    // use for response add
    public static TimeSpan GetNowTimeSpan()
    {
        // Its TotalSeconds is the same Unix timestamp that GetSubtractTime compares against.
        DateTime nowTime =  System.DateTime.UtcNow;
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan nowTimeSpan = nowTime.Subtract(time);

        return nowTimeSpan;
    }

    /// <summary>
    /// 通过伺服器时间换算
    /// </summary>
    public static string GetAddSecondsTime(int serverSecondTime)
    {
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Server time is Unix seconds in UTC; ToLocalTime moves it into the device's time zone
        // before formatting.
        time = time.AddSeconds(serverSecondTime).ToLocalTime();

        // The zh-cn culture fixes the month-day pattern used by {0:M}; {1:HH:mm} adds a 24-hour
        // clock time.
        return string.Format(new System.Globalization.CultureInfo("zh-cn"), "{0:M} {1:HH:mm}", time, time);
    }
    //JAVA時間的單位為毫秒
    //傳入的 time_JAVA_Long單位毫秒
    public static DateTime JavaTimeConvertDateTime(Int64 time_JAVA_Long)
    {

        DateTime dt_1970 = new DateTime(1970, 1, 1);
        long tricks_1970 = dt_1970.Ticks;//1970年1月1日刻度    
        // One millisecond is 10000 DateTime ticks, so 1000 ms adds 10,000,000 ticks, one second
        // past the epoch.
        long time_tricks = tricks_1970 + time_JAVA_Long * 10000;//日志日期刻度    
        // A fixed eight-hour offset is added instead of a time-zone conversion, and the result's
        // Kind stays Unspecified.
        DateTime dtime_JAVA = new DateTime(time_tricks).AddHours(8);//转化为DateTime    
        return dtime_JAVA;
    }


    public static string DateTimeToString(DateTime time)
    {
        return string.Format(GameLanguage.EnMonth(time.Month) + " " + GameLanguage.EnDate(time.Day));
    }

    public static void SetLBSpos()
    {
        // This seeds the global UnityEngine.Random state for every later Random call;
        // DateTime.Now.Second is 0 to 59, so the seed takes one of 60 values.
        UnityEngine.Random.seed = System.DateTime.Now.Second;
    }


    public static void SetGPSReponse( Response res )
    {
        // res and res.value must be non-null; after logging, GetSearchPlayers runs.
        Debug.Log("setGPSRe:"+res.value.ToString());
        GetSearchPlayers();
    }

    public static void GetSearchPlayers()
    {
    }

  
    public static void GetGPSReponse(Response res)
    {
        Debug.Log("GetGPSRe:" + res.value.ToString());
    }
    //字串取代
    //查詢訊息 $ABC$#BBB#$    傳入 原始訊息 $ABC$#BBB#$  取代字串BBB 
    public static string StringReplace(string origin, string target)
    {

        // Example "$ABC$#BBB#$": '#' is at 5 and the next '$' at 10, so "#BBB#$" is replaced and
        // the result is "$ABC$" followed by target. Replace swaps every occurrence of that span.
        // With no '#' the method returns null; with no '$' after the '#', the Substring or Replace
        // call throws.
        int indexStart = origin.IndexOf("#");
        if (indexStart >= 0)
        {
            int indexsubOver = origin.IndexOf("$", indexStart);
            string oldstr = origin.Substring(indexStart, indexsubOver - indexStart + 1);
            string replacestr = origin.Replace(oldstr, target);
            return replacestr;
        }

        return null;

    }
    /// <summary>
    /// Suffix for the per-player PlayerPrefs key; SaveNoobGuidanceName and GetNoobGuidanceId must
    /// build it the same way to read back what was saved.
    /// </summary>
    public const string FRONTKEY = "NoobGuidance";

    public static void SaveNoobGuidanceName(string playerName, string value)
    {
        PlayerPrefs.SetString(playerName + FRONTKEY, value);
    }

    public static string GetNoobGuidanceId(string playerName)
    {
        return PlayerPrefs.GetString(playerName + FRONTKEY);
    }

    static string loadFightScneLightMapPath = "FightSceneLightMap/";
    static string loadCityLightMapPath = "City03-01/";

    static string cityName0 = "LightmapFar-0";
    static string cityName1 = "LightmapFar-5";
    static string cityName2 = "LightmapFar-6";
    static string cityName3 = "LightmapFar-7";
    static string cityName4 = "LightmapFar-8";
    public static IEnumerator YieldLoadCurrentSceneLightMap(string mapName)
    {
        // Replaces every lightmap slot with this single texture. A missing asset leaves
        // lightmapFar null, and a Texture that is not a Texture2D makes the cast throw. The
        // coroutine ends after one yield.
        Texture tx = Resources.Load(loadFightScneLightMapPath + mapName) as Texture;

        LightmapData[] mapData = new LightmapData[1];
        LightmapData data = new LightmapData();
        data.lightmapFar = (Texture2D)tx;
        mapData[0] = data;

        LightmapSettings.lightmaps = mapData;
        yield return 0;
    }

    public static void YieldLoadCitySceneLightMap()
    {
        Texture tx0 = Resources.Load(loadCityLightMapPath + cityName0) as Texture;
        Texture tx1 = Resources.Load(loadCityLightMapPath + cityName1) as Texture;
        Texture tx2 = Resources.Load(loadCityLightMapPath + cityName2) as Texture;
        Texture tx3 = Resources.Load(loadCityLightMapPath + cityName3) as Texture;
        Texture tx4 = Resources.Load(loadCityLightMapPath + cityName4) as Texture;

        // Nine slots, so each texture lands at the index renderers reference through
        // lightmapIndex; slots 1 to 4 stay as empty LightmapData.
        LightmapData[] mapData = new LightmapData[9];
        for (int i = 0; i < 9; i++)
        {
            mapData[i] = new LightmapData();
        }
        mapData[0].lightmapFar = (Texture2D)tx0;
        mapData[5].lightmapFar = (Texture2D)tx1;
        mapData[6].lightmapFar = (Texture2D)tx2;
        mapData[7].lightmapFar = (Texture2D)tx3;
        mapData[8].lightmapFar = (Texture2D)tx4;
        
        LightmapSettings.lightmaps = mapData;
    }

    public static bool JudgeCanExplore()
    {
        // Hours 0 to 7 of GameActivities' time return false, and 8 to 23 return true.
        int nowHour = GameActivities.Instance.nowTime.Hour;

        if (nowHour < 8)
        {
            return false;
        }
       return true;
    }

    const string m_strEncryptKey = "YOUR_KEY";
    public static string DesEncryptFixKey(string p_strInput)
    {
        // DesDecryptFixKey uses the same IV, and the two must match for a round trip.
        byte[] IV = { 18, 52, 86, 120, 144, 171, 205, 239 };
        byte[] keyArray = new byte[8];


        try
        {
            // DES needs an 8-byte key, so the constant must have at least eight characters, each
            // encoding to one byte in UTF-8.
            keyArray = Encoding.UTF8.GetBytes(m_strEncryptKey.Substring(0, 8));
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(p_strInput);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DCSP.CreateEncryptor(keyArray, IV), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads and writes the last block (the provider defaults to CBC with
            // PKCS7); reading ms before it would miss that block.
            cs.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }

    public static string DESEncryptToJava(string p_strInput)
    {
        string desStr = DesEncryptFixKey(p_strInput);
        // Maps Base64 to a URL-friendly alphabet, so "ab+/=" becomes "ab-_.". DesDecryptFixKey
        // expects standard Base64, so these swaps must be undone before decrypting.
        desStr = desStr.Replace("+", "-");
        desStr = desStr.Replace("/", "_");
        desStr = desStr.Replace("=", ".");
        return desStr;
    }

    public static string DesDecryptFixKey(string p_strInput)
    {
        byte[] IV = { 18, 52, 86, 120, 144, 171, 205, 239 }; 
        byte[] keyArray = new byte[8];
        byte[] inputByteArray = new byte[p_strInput.Length];

        try
        {
            keyArray = Encoding.UTF8.GetBytes(m_strEncryptKey.Substring(0, 8));
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            // Invalid Base64 throws FormatException here. A wrong key, IV or truncated data fails
            // at FlushFinalBlock with a CryptographicException, and the catch rethrows either.
            inputByteArray = Convert.FromBase64String(p_strInput);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DCSP.CreateDecryptor(keyArray, IV), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            System.Text.Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetString(ms.ToArray());
        }
        catch (Exception ex)
        {

            throw ex;
        }
    }
	public static bool JudgeTeamLeader()
	{
		// The key joins the player name, the player id and "TeamLeader". GetTeamLeader reads the
		// same key and returns 0 when it is absent, so this check tells a stored 0 from no entry.
		return PlayerPrefs.HasKey(GamePlayer.Instance.data.playerName + "" 
		                          + GamePlayer.Instance.data.playerId + "TeamLeader");
	}

	public static int GetTeamLeader()
	{
		return PlayerPrefs.GetInt(GamePlayer.Instance.data.playerName + "" 
		                          + GamePlayer.Instance.data.playerId + "TeamLeader");
	}

    public static Texture2D TextureFromFileAtPath(string filePath)
    {
        byte[] bytes = File.ReadAllBytes(filePath);
        // The 1x1 size is a placeholder: LoadImage decodes PNG or JPG bytes and resizes the
        // texture to the image. File.ReadAllBytes throws if the path does not exist.
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(bytes);
        texture.Apply();
        return texture;
    }

    #region Security

	/// <summary>
	/// Returns value of Key Lock from Inidata
	/// </summary>
	/// <returns>The key lock.</returns>
	public static bool GetKeyLock()
	{
		// Each Security accessor returns false when InitData has not been created yet.
		if(InitData.Instance != null){
			return InitData.Instance.KeyLock;
		}
		return false;
	}
	
	public static bool GetThirdPayKeyLock()
	{
		if(InitData.Instance != null){
			return InitData.Instance.ThirdPayKeyLock;
		}
		return false;
	}
	
	public static bool GetVipLock()
	{
		if(InitData.Instance != null){
			return InitData.Instance.VipLock;
		}
		return false;
	}
	
	
	#endregion
}
