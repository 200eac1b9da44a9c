/*
 * Schedules daily local notifications on Android while the game is in the background. When the app
 * pauses after login, OnApplicationPause cancels any notification ids saved under the five
 * PlayerPrefs keys. It then asks GetTime for each key's next delay and texts from the dialog
 * table, schedules those through EtceteraAndroid and saves the returned ids under the same keys.
 * When the app resumes it only cancels them. The saved ids are the state shared between pause and
 * resume, and they persist across app restarts.
 */
using UnityEngine;
using System;
/// <summary>
///这个是推送的管理脚本
/// </summary>
public class GameCardLocalNotification : MonoBehaviour
{


	const string PUSH1 = "Ts0001";
	const string PUSH2 = "Ts0002";
	const string PUSH3 = "Ts0003";
	const string PUSH4 = "Ts0004";
	const string PUSH5 = "Ts0005";
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static GameCardLocalNotification Ins;
	public bool isLogIn = false;
	
	void Awake ()
	{
		Ins = this;
	}

	void OnApplicationPause (bool isPause)
	{
		// While isLogIn is false, pausing and resuming leave scheduled notifications untouched.
		if (!isLogIn) {
			return;
		}
		if (isPause)
		{
			// A saved id of 0 means nothing was stored for that key, so it is skipped. Cancelling
			// before scheduling keeps a second pause from stacking duplicate notifications.
			int nID = 0;

			nID = PlayerPrefs.GetInt (PUSH1, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH2, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH3, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH4, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);

			nID = PlayerPrefs.GetInt (PUSH5, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);

		    // A key with no matching dialog entry gets no new notification and no new saved id.
		    PushCtrl Push = GetTime(PUSH1);
			int nTime = 0;
						if (Push != null) { 
			
							nTime = EtceteraAndroid.scheduleNotification (Push.pushTime, Push.pushAction, Push.pushText, Push.pushText, PUSH1, -1);
							PlayerPrefs.SetInt (PUSH1, nTime);
						}
			
			Push = null;  Push = GetTime(PUSH2); 
						if(Push != null){ 
							nTime = EtceteraAndroid.scheduleNotification (Push.pushTime, Push.pushAction, Push.pushText, Push.pushText, PUSH2, -1);
							PlayerPrefs.SetInt (PUSH2, nTime);
						}

			Push = null; Push = GetTime(PUSH3);
						if(Push != null) { 
							nTime = EtceteraAndroid.scheduleNotification (Push.pushTime, Push.pushAction, Push.pushText, Push.pushText, PUSH3, -1);
						         PlayerPrefs.SetInt (PUSH3, nTime);
						}
			Push = null; Push = GetTime(PUSH4);
						if(Push != null) {
                            nTime = EtceteraAndroid.scheduleNotification (Push.pushTime, Push.pushAction, Push.pushText, Push.pushText, PUSH4, -1);
                            PlayerPrefs.SetInt (PUSH4, nTime);
						}

			Push = null; Push = GetTime(PUSH5);
						if(Push != null) {
							nTime = EtceteraAndroid.scheduleNotification (Push.pushTime, Push.pushAction, Push.pushText, Push.pushText, PUSH5, -1);
							PlayerPrefs.SetInt (PUSH5, nTime);
						}
		} else {
			int nID = 0;
			nID = PlayerPrefs.GetInt (PUSH1, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH2, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH3, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
			
			nID = PlayerPrefs.GetInt (PUSH4, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);

			nID = PlayerPrefs.GetInt (PUSH5, 0);
			if (nID != 0) EtceteraAndroid.cancelNotification (nID);
		}
		

	}

	/// <summary>
	/// Looks up the dialog entry for pushName, whose npcId holds an hour and minute as
	/// "hour_minute". Returns the seconds until that time next occurs, with npcName as the action
	/// text and info as the message. Returns null when the lookup gives null. A non-numeric part
	/// makes int.Parse throw, and an npcId without '_' makes str[1] throw.
	/// </summary>
	private PushCtrl GetTime (string pushName)
	{
	    if (ClientDialogData.Instance.GetDialogById (pushName) == null)
	        return null;
				ClientDialogCtrl dialog = ClientDialogData.Instance.GetDialogById (pushName)[0];
				PushCtrl ctrl = new PushCtrl ();
				DateTime tempTime = System.DateTime.Now;
	
				if (dialog != null) {
		string npcId = dialog.npcId;
		string[] str = npcId.Split('_');
						int hour = tempTime.Hour;
		int hourMes = int.Parse (str [0]);
		int miniute = int.Parse (str [1]);
						TimeSpan tt;
		
						DateTime nowtime = new DateTime (tempTime.Year, tempTime.Month, tempTime.Day, hourMes, miniute, 0);
		Debug.Log (nowtime.CompareTo (tempTime));
						// Example: at 21:30, npcId "22_15" is still ahead today, giving 2700
						// seconds. npcId "20_00" has already passed, so tomorrow's 20:00 is used,
						// 81000 seconds away.
						if (nowtime.CompareTo (tempTime) > 0) {
							tt = nowtime.Subtract (tempTime);
						}else{
							tempTime = tempTime.AddDays(1);
							nowtime = new DateTime (tempTime.Year, tempTime.Month, tempTime.Day, hourMes, miniute, 0);
							tt = nowtime.Subtract (System.DateTime.Now);
						}
						ctrl.pushTime = Mathf.Abs((int)tt.TotalSeconds);
						ctrl.pushText = dialog.info;
						ctrl.pushAction = dialog.npcName;
						return ctrl;
				}
				return null;
	}
}

public class PushCtrl
{
	public int pushTime;
	public string pushText;
	public string pushAction;
}
