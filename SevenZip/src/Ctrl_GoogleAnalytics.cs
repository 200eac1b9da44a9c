using UnityEngine;

/// <summary>
/// Events for Google Analytics (category, action, label, value), as the analytics plug-in takes
/// them.
/// </summary>
public class Ctrl_GoogleAnalytics
{
	public static void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("GoogleAnalytics event " + category + "/" + action + "/" + label + " " + value);
	}
}
