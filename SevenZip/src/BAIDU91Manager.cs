/*
 * On Awake, copies its app id and channel id into base-class fields.
 */
using UnityEngine;


public class BAIDU91Manager : SDKPlatformBase {

	int appid = 115591;
	string appkey = "YOUR_APP_KEY";
    string channelId = "100011";

	void Awake()
	{
		APPID = appid.ToString();
    	CHANNELID = channelId;
	}
}
