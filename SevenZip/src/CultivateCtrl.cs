/*
 * Pairs an id with a count; lists of these are passed along with cultivation requests.
 */
using UnityEngine;

public class CultivateCtrl
{
	public string id;
	
	public int count;
}
