/*
 * Plain record for one ranking entry: player, level, best floor, points and day.
 */
using UnityEngine;

public class RankCtrl
{	
	public string playerId;
	
	public string name;
	
	public int level;

    public int maxFloorPoint;

    public int maxFloor;

    public int day;
}
