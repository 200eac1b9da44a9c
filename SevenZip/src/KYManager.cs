/*
 * On Awake, sets APPID from gameId rather than appId, and CHANNELID from channelId.
 */
using UnityEngine;

public class KYManager : SDKPlatformBase {
	
	private string appId = "com.velrivex.cardky";
	private string gameId = "YOUR_KY_GAME_ID";
	private string appKey = "YOUR_KY_APP_KEY";
	private string channelId = "100008";
	
	void Awake () {
		APPID = gameId;
		CHANNELID = channelId;
	}
}
