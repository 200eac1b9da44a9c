/*
 * On Awake, publishes its app id and a fixed channel to the base.
 */
using UnityEngine;

public class FBANDROIDManager : SDKPlatformBase {
	private string appId = string.Empty;
	private string uId = string.Empty;

	void Awake () {
		APPID = appId;
		CHANNELID = "KY";
	}

}
