/// <summary>
/// Plain counters; GameAlmanac.Init creates a new one on each call.
/// </summary>
public class GameAlmanacAddAttribute
{
	public int ini;

	public int aft;

	public int str;

	public int hit;

	public int dodge;

	public int tenacity;

	public int block;

	public int wreck;

	public int speed;
}
