// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency): events are logged and dropped.
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		// appId is ignored and no session starts, unlike the SDK.
		Debug.Log("TalkingDataGA.OnStart " + channelId);
	}

	public static void OnEnd()
	{
		Debug.Log("TalkingDataGA.OnEnd");
	}
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("TDGAAccount.SetAccount " + accountId);
		return new TDGAAccount();
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TDGAVirtualCurrency.OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TDGAVirtualCurrency.OnChargeSuccess " + orderId);
	}
}
