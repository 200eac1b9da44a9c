/// <summary>
/// Pairs a string-to-int book dictionary with cardcount text and _msg; book is null until assigned.
/// </summary>
public struct BagFeedBack {
	public System.Collections.Generic.Dictionary<string, int> book;
	public string cardcount;
	public int _msg;
}
