/// <summary>
/// CanGet is true only when haveGetCount is below canGetCount and haveGetToday is false; e.g. 2
/// taken of 3 qualifies.
/// </summary>
public class GameBonus
{
	public OpDropCtrl[] drops;

	public int canGetCount;

	public int haveGetCount;

	public bool haveGetToday;

	public string title;

	public string info;

	public bool CanGet
	{
		get
		{
			if (canGetCount > haveGetCount && !haveGetToday)
			{
				return true;
			}
			return false;
		}
	}
}
