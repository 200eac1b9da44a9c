/// <summary>
/// Tracks one required id and caches whether the almanac has reported it gained, once that becomes
/// true.
/// </summary>
public class GameAlmanaArgCtrl
{
	public string id;

	public bool have;

	public bool isGain
	{
		get
		{
			if (have)
			{
				return true;
			}
			if (GameAlmanac.Instance.JudgeInGainTotal(id))
			{
				have = true;
				return true;
			}
			return false;
		}
	}
}
