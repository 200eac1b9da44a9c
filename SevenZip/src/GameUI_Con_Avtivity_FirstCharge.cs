/*
 * Awake stores this instance in static Ins, replacing any earlier one.
 */
using UnityEngine;
public class GameUI_Con_Avtivity_FirstCharge : GameUIConbase
{
	public static GameUI_Con_Avtivity_FirstCharge Ins=null;
	void Awake()
	{
		Ins=this;
	}
}
