/*
 * On Awake, sets the platform's APPID from ppAppId and CHANNELID from chanelId.
 */
using UnityEngine;

public class XYManager : SDKPlatformBase
{
    private int ppAppId = 0;
    private string ppKey = "YOUR_PP_APP_KEY";
    private string chanelId = "10001";   
    void Awake()
    {
        APPID = ppAppId.ToString();
        CHANNELID = chanelId;
    }
}
