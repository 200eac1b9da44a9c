/*
 * Holds static network settings. Init picks server addresses by runtime platform, and a
 * GAME_SERVER_URL environment variable can override them. The class also keeps the server list,
 * with helpers that map the saved "ServerIndex" preference to a server. serverList has to be
 * assigned before GetServerName or InitServerData run. ServerList is the per-server record, and
 * its FinalName adds a suffix for status 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetBase
{

    public static Dictionary<int, ServerList> serverDic;
    public static List<ServerList> serverList;

    public static string BaseUrl = string.Empty;

    public static string FirstUrl = string.Empty; //登录
    public static string ChatUrl = string.Empty; //聊天服登录地址
    public static string CDNUrl = "http://192.168.0.141:8089/cardpayserver/webservice"; //充值页面地址
    public static string LogicUrl = string.Empty;
    public static string CheckLogUrl = "http://cdkey.gameservice.example"; //error report address

    public static Hashtable hash = new Hashtable();

    public static int msgID = 1;


    //根据平台类型初始化服务器地址
    public static void Init(SDKPlatformType type)
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            FirstUrl = "http://server-one.example:80";
            ChatUrl = "http://server-one.example:80/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FirstUrl = "http://server-two.example:80";
            ChatUrl = "http://server-two.example:80/";
        }
        else
        {
            Debug.LogError("======>> PC");
            FirstUrl = "http://server-one.example:80";
            ChatUrl = "http://server-one.example:80/";
        }
        // GAME_SERVER_URL (e.g. http://127.0.0.1:5080/) points every address at another server.
        string serverUrl = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // The override replaces all four addresses. TrimEnd removes every trailing slash, so
        // ChatUrl ends in exactly one slash even if the variable ended in "//".
        if (!string.IsNullOrEmpty(serverUrl))
        {
            FirstUrl = serverUrl.TrimEnd('/');
            ChatUrl = FirstUrl + "/";
            CDNUrl = FirstUrl + "/cdn";
            CheckLogUrl = FirstUrl;
        }

    }

    public static int GetServerIndex()
    {
        if (PlayerPrefs.HasKey("ServerIndex"))
        {
            return PlayerPrefs.GetInt("ServerIndex");
        }
        else
        {
            // With no saved choice the count is returned, so the index is 1-based and defaults to
            // the last server. GetServerName subtracts 1 to match.
            return serverList.Count;
        }
    }

    public static string GetServerName()
    {
        if (PlayerPrefs.HasKey("ServerIndex"))
        {
            // The stored index is 1-based and clamped into range. A stored 0 becomes -1 and is
            // clamped to 0; a stored 10 with 4 servers becomes 9 and is clamped to 3.
            int selectIndex = PlayerPrefs.GetInt("ServerIndex") - 1;
            if (selectIndex > serverList.Count - 1)
            {
                selectIndex = serverList.Count - 1;
            }
            else if (selectIndex < 0)
            {
                selectIndex = 0;
            }
            return serverList[selectIndex].name;
        }
        else
        {
            return serverList[serverList.Count - 1].name;
        }
    }

    public static void InitServerData()
    {
        serverDic = new Dictionary<int, ServerList>();

        for (int i = 0; i < serverList.Count; i++)
        {
            // The dictionary is rebuilt on each call, and Dictionary.Add throws ArgumentException
            // if two entries share a serverId.
            serverDic.Add(serverList[i].serverId, serverList[i]);
        }
    }

}
public class ServerList
{
    public int serverId;
    public string name;
    public string addr;
    public int status;
    public long openTimestamp;

    public string FinalName
    {
        get
        {
            // Status 0 gets the suffix appended; any other status returns the plain name.
            if (status == 0)
            {
                return name + "[00ff00](New)[-]";
            }
            else
            {
                return name;
            }
        }
    }
}
