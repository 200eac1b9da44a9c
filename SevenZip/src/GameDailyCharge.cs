/// <summary>
/// Holds a drop list with the flags haveGet and canGet.
/// </summary>
public class GameDailyCharge
{
	public OpDropCtrl[] drops;

	public bool haveGet;

	public bool canGet;
}
