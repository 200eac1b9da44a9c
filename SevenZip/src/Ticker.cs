using UnityEngine;

/// <summary>
/// Frame-time counter: Count adds this frame's time and answers true once each period has passed.
/// </summary>
public class Ticker
{
	public float Elapsed;

	public bool Count(float period)
	{
		Elapsed += Time.deltaTime;
		if (Elapsed >= period)
		{
			Elapsed -= period;
			return true;
		}
		return false;
	}
}
