/*
 * Thin static wrapper over Unity PlayerPrefs. Getters fall back to 0 or an empty string unless a
 * default is given, and each setter calls PlayerPrefs.Save right away so the value is written
 * immediately.
 */
using UnityEngine;

public class GameSaverManager
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }


    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static int GetInt(string key, int val)
    {
        return PlayerPrefs.GetInt(key, val);
    }



    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static string GetString(string key, string defaultVal)
    {
        return PlayerPrefs.GetString(key, defaultVal);
    }


    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key, 0);
    }    

    /// <summary>
    /// Saving on every set means one write per value when many values are stored in a row.
    /// </summary>
    public static void SetInt(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
        PlayerPrefs.Save();
    }



    public static void SetFloat(string key, float val)
    {
        PlayerPrefs.SetFloat(key, val);
        PlayerPrefs.Save();
    }


    public static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void DeleteKey(string key)
    {
        // Checking first makes deleting a missing key a no-op.
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
