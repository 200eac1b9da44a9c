/// <summary>
/// Describes one buyable drop offer; buyCount is read from the server on every access, and canBuy
/// needs it below maxCount.
/// </summary>
public class GameOpBuyCtrl
{
	public string dropId;

	public int maxCount;

	public string content;

	public int gem;

	public string icon;

	public int buyCount
	{
		get
		{
			return ServerActivities.Instance.GetOpBuyCount(dropId);
		}
	}

	public bool canBuy
	{
		get
		{
			if (buyCount < maxCount)
			{
				return true;
			}
			return false;
		}
	}
}
