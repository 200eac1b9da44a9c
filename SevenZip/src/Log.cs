using UnityEngine;

/// <summary>
/// The game's own log lines, written to the engine console.
/// </summary>
public class Log
{
	public static void InfoLog(string msg)
	{
		Debug.Log("[Info] " + msg);
	}
}
