/*
 * On Awake, publishes the numeric id as decimal-string APPID, plus the channel.
 */
using UnityEngine;


public class IToolsManager : SDKPlatformBase
{
	private int itoolsId = 0;
	private string itoolsKey = "YOUR_ITOOLS_KEY";
	private string channelId = "100010";

	void Awake ()
	{
		APPID = itoolsId.ToString();
		CHANNELID = channelId;
	}
}
