/// <summary>
/// Value struct grouping acc and character strings with an integer _msg code.
/// </summary>
public struct AccountFeedBack {
	public string acc;
	public string character;	
	public int _msg;
}
