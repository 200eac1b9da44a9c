/*
 * On Awake, copies this platform's app id and channel id into base-class fields.
 */
using UnityEngine;

public class ASManager : SDKPlatformBase {

    int ppAppId = 190;
    string ppKey = "YOUR_APP_KEY";
    string chanelId = "100013";

    void Awake()
    {
        APPID = ppAppId.ToString();
        CHANNELID = chanelId;
    }
}
