/// <summary>
/// Plain data for one shop entry, filled by GameMall from client mall data.
/// </summary>
public class GameMallCtrl
{
	public string itemid;

	public int resType;

	public int price;

	public int promote;

	public int type;

	public string id;
}
