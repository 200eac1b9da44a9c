/// <summary>
/// Plain record pairing a drop type and a drop id with a count.
/// </summary>
public class DrawItem
{
	public int dropType;

	public string dropId;

	public int count;
}
