/*
 * An empty platform component, plus a plain holder for login response fields.
 */
using UnityEngine;
public class LJSDK : SDKPlatformBase
{
}
public class LJLoginCtrl
{
	public string username;
	public string uid;
	public string channelid;
	public string productcode;
	public string token;
	public string channeluid;
	public string customparams;
}
