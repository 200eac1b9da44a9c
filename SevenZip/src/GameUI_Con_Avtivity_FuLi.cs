/*
 * Awake stores this instance in static Ins, replacing any earlier one.
 */
using UnityEngine;
public class GameUI_Con_Avtivity_FuLi : GameUIConbase
{
	public static GameUI_Con_Avtivity_FuLi Ins=null;
	void Awake()
	{
		Ins=this;
	}
}
