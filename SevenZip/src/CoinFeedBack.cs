/// <summary>
/// Holds an integer coin amount together with an integer _msg code.
/// </summary>
public struct CoinFeedBack {
	public int coin;	
	public int _msg;
}
