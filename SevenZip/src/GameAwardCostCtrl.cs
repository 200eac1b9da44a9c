/// <summary>
/// CanAward is true once the current cost total reaches gem.
/// </summary>
public class GameAwardCostCtrl
{
	public int index;

	public int gem;

	public string dropId;

	public bool CanAward
	{
		get
		{
			if (gem <= GameActivities.Instance.awardCostNowCost)
			{
				return true;
			}
			return false;
		}
	}
}
