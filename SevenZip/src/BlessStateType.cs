/// <summary>
/// This is the Bless State Type.
/// </summary>
public enum BlessStateType{
	//无状态。
	Normal = 0,
	
	//有好友向本账户发起祝福请求,本账户未做反馈操作。
	AskAgree = 1,
	
	//本账户向好友发起祝福请求，未收到好友反馈。
	AskWait = 2,
	
	//本账户已领取过某个好友的祝福宝箱。
	WaitSelfAgree = 3
}
