/*
 * Message codes for SDK replies, matched against SDKPackage.msgType, plus the order data used for
 * payments.
 */
using UnityEngine;

enum SDKMsgType
{
	INIT = 9001,
	LOGIN = 9002,
	LOGOUT = 9003,
	PAY = 9004,
	USERCENTER = 9005,
	CLOSEWEBVIEW = 9006,
	CLOSEPAGEVIEW = 9007,
}


public class OrderInfo
{
	public string productId;
	public string orderId;
	public string orderTitle;
	public int money;
	public string appId;
	public string userId;
}
