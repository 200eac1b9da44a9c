/// <summary>
/// Holds an id, a required level, a drop id and an isReward flag.
/// </summary>
public class JiFenBox
{
	public string id;

	public int level;

	public string dropId;

	public bool isReward;
}
