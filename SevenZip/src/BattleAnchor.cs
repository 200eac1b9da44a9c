/*
 * Snapshots the three inspector-assigned transforms on Awake so that Orignal can restore them
 * after other code reassigns the public fields.
 */
using UnityEngine;

public class BattleAnchor : MonoBehaviour
{
	public Transform CurrentAoePos;
	public Transform Center;
	public Transform TargetAoePos;
	
	private Transform oCurrentAoe;
	private Transform oCenter;
	private Transform oTargetAoe;

    public void Awake() { Online(); }
	
	public void Online()
	{	
		oCurrentAoe = CurrentAoePos;
		oCenter 	= Center;
		oTargetAoe 	= TargetAoePos;
	}

	public void Orignal()
	{
		CurrentAoePos 	= oCurrentAoe;
		Center 			= oCenter;
		TargetAoePos	= oTargetAoe;
	}
}
