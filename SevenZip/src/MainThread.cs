/*
 * Keeps stamina recovering in real time and hands queued server notifications to ServerNotify, one
 * per frame. Update does nothing until the static Init has run. Init creates the queue, records
 * the start time, reads the recovery interval and level-based maximum, and seeds elapsed time from
 * the player's recoverTime. The static fields are shared with any caller of GetSTCoolDown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainThread : MonoBehaviour
{
	//加密密钥
	public static int keyVal;

	void Awake ()
	{
		// The int overload of Random.Range excludes its maximum, so keyVal is between 7 and 18.
		keyVal = UnityEngine.Random.Range (7, 19);
	}

	public static void Init ()
	{
		start = true;
		notifyList = new List<ServerNotifyCtrl> ();
		startThreadTime = Time.realtimeSinceStartup;

		stMaxTime = ClientBaseConfig.Instance.data.statmina_recover_interval;

		maxSt = ClientLevelData.Instance.GetLevelCtrl (GamePlayer.Instance.data.playerLevel).stamina;

		stTime = ServerPlayer.Instance.data.recoverTime;
	}

	void Update ()
	{
		if (!start) {
			return;
		}
		if (notifyList.Count != 0) {
			ServerNotifyCtrl ctrl = notifyList [0];
			ServerNotify.Instance.CheckNotify (ctrl);
			notifyList.Remove (ctrl);
		}
		CheckST ();
		CheckSP ();
	}

	public static List<ServerNotifyCtrl> notifyList;
	public static float stTime;//从现在到当前的时间
	public static int stMaxTime;	//体力的回满时间\\从后往前数的阀值
	public static int maxSt;		//游戏人物中最大体力值
	public static float startThreadTime;	//线程开始的时间
	public static float haveCheckTime = 0;
	public static bool start = false;	//每秒检查的开始

	//体力检查
	public void CheckST ()
	{
		// Adds only the real time since the last check. Example: interval 300 and stTime 650 add
		// two stamina and leave 50.
		float now = Time.realtimeSinceStartup - startThreadTime;
		float tt = now - haveCheckTime;
		haveCheckTime = now;
		stTime += tt;

		if (GamePlayer.Instance.data.st >= maxSt) {
			stTime = 0;
			return;
		}
		while(stTime >= stMaxTime) {
			if(GamePlayer.Instance.data.st < maxSt) {
				int newValue = ServerPlayer.Instance.data.stamina;
				newValue ++;
				ServerPlayer.Instance.UpdatePlayerStamina (newValue);
				stTime -= stMaxTime;
			} else {
				stTime = 0;
			}
		}
	}

	//侠魂检查
	public void CheckSP ()
	{
	}

	//检查装备强化倒数
	public void CheckEquipmentStrength ()
	{
	}

	/// <summary>
	/// Seconds until the next point, e.g. 300 - 250 = 50.
	/// </summary>
	public static int GetSTCoolDown ()
	{
		return stMaxTime - (int)stTime;
	}
}
