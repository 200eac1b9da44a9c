/*
 * Awake stores this instance in static Ins, replacing any earlier one.
 */
using UnityEngine;

public class GameUI_Con_Activity_Eat : GameUIConbase
{
	public static GameUI_Con_Activity_Eat Ins=null;
	void Awake()
	{
		Ins=this;
	}
}
