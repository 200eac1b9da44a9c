/*
 * A formation slot. SetTarget reparents a transform under the slot and zeroes its local position,
 * while SetAnchor only copies the slot's world position and facing without reparenting; both apply
 * Scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyAnchor : MonoBehaviour 
{
    public int Index = 0;
	public int ROW = 0;
	public int COLUMN = 0;
    public MonsterStyle style;
	public List<int> TargetID = new List<int>();
	public Vector3 Scale = Vector3.one;
		
	public void SetTarget(Transform Target)
	{
		Target.parent 			= this.transform;
		Target.localScale 		= Scale;
		Target.localPosition 	= Vector3.zero;
		Target.forward 			= this.transform.forward;
	}
	
	public void SetAnchor(Transform go)
	{
		go.localScale = Scale;
		go.position = this.transform.position;
		go.forward = this.transform.forward;
	}
}
