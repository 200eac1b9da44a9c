/*
 * Lottery entry with OpNewActivity's fields, grouped by string key in
 * ServerNewActivity.lotteryDatas.
 */
using UnityEngine;

public class OpNewLotteryConfigs {
	public string id;
	public string startTime;
	public string endTime;
	public int level;
	public string dropId;
	public string info;
}
