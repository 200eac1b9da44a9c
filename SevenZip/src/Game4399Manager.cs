/*
 * On Awake, copies its app id and channel into inherited APPID and CHANNELID.
 */
using UnityEngine;

public class Game4399Manager : SDKPlatformBase {
	private string appId = "YOUR_4399_APP_ID";
	private string appKey = "YOUR_4399_APP_KEY";
	private string channelId = "000044";

	void Awake () {
		APPID = appId;
		CHANNELID = channelId;
	}

}
