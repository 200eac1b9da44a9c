/// <summary>
/// Holds a numeric id and whether that entry has been taken.
/// </summary>
public class CurAwardGift
{
	public int id;

	public bool haveGet;
}
