/// <summary>
/// Requirements and a modulus for one advance stage; stage N sits at index N-1.
/// </summary>
public class ClientCardAdvanceCtrl
{
	public int bulletNum;

	public int cardNum;

	public int level;

	public float modulus;
}
