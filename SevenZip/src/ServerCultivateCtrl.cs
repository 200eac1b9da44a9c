/*
 * Plain level and experience pair, the value type of the cultivation map.
 */
using UnityEngine;

public class ServerCultivateCtrl
{
	public int level;
	
	public int exp;
}
