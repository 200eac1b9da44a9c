/*
 * Pairs formation slots with a BattleAnchor. StageFormation overrides the anchor's three
 * transforms, and BattleFormation puts back those captured at the anchor's Awake.
 */
using UnityEngine;

public class PartyFormation : MonoBehaviour 
{
	public enum Type
	{
		Normal = 0,
		Forward = 1,
	}
	
	public Type type;
	public PartyAnchor[] ANCHOR;
	public BattleAnchor BATTLEANCHOR;


	public void BattleFormation()
	{
		BATTLEANCHOR.Orignal();
	}
	
	public void StageFormation(Transform CurrentAoe, Transform Center, Transform TargetAoe)
	{
		BATTLEANCHOR.CurrentAoePos 	= CurrentAoe;
		BATTLEANCHOR.Center 		= Center;
		BATTLEANCHOR.TargetAoePos 	= TargetAoe;
	}
}
