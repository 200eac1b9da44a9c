/// <summary>
/// Pairs an integer cmd with a GameCardCtrl array, which is null until assigned.
/// </summary>
public struct CardFeedBack {
	public int cmd;
	public GameCardCtrl[] messageContent;
}
