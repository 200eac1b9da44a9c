/// <summary>
/// canCharge and left compare val with count, e.g. count 5 and val 2 leave 3.
/// </summary>
public class SoccerCharge
{
	public int id;

	public int count;

	public int val;

	public int level;

	public string dropid;

	public bool canCharge
	{
		get
		{
			return val < count;
		}
	}

	public int left
	{
		get
		{
			return count - val;
		}
	}
}
