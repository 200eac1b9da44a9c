// Stand-in for Prime31's EtceteraAndroid local notifications: logged, nothing is shown.
using UnityEngine;

public static class EtceteraAndroid
{
	static int lastId;

	/// <summary>
	/// Returns the id that cancelNotification takes (never 0, which callers read as none).
	/// </summary>
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		int id = requestCode > 0 ? requestCode : ++lastId;
		Debug.Log("EtceteraAndroid.scheduleNotification " + id + " in " + secondsFromNow + "s: " + title);
		return id;
	}

	public static void cancelNotification(int requestCode)
	{
		Debug.Log("EtceteraAndroid.cancelNotification " + requestCode);
	}
}
