/*
 * One owned crystal stack, indexed by jewelId in the crystal store's dictionary.
 */
using UnityEngine;

public class ServerCrystalCtrl
{
	public string id;
	
	public string jewelId;
	
	public int count;
}
