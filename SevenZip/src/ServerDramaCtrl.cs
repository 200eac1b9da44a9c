/*
 * Pairs a drama id with a count; plain data with no behavior.
 */
using UnityEngine;

public class ServerDramaCtrl 
{
	public string dramaid;
	
	public int count;
}
