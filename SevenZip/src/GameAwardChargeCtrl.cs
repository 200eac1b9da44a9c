/// <summary>
/// canAward is true once the current charge total reaches money.
/// </summary>
public class GameAwardChargeCtrl
{
	public int index;

	public int money;

	public string dropId;

	public bool haveAward;

	public bool canAward
	{
		get
		{
			if (money <= GameActivities.Instance.awardChargeNowCharge)
			{
				return true;
			}
			return false;
		}
	}
}
