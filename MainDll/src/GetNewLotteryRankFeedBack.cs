/*
 * Plain data holder for one lottery rank row: index, server, player, name and lottery value.
 */
using UnityEngine;

public class GetNewLotteryRankFeedBack {
	public int index;
	public string serverId;
	public string playerId;
	public string name;
	public int lottery;
}
