/*
 * Awake stores this instance in static Ins, replacing any earlier one.
 */
using UnityEngine;

public class GameUI_Con_Activity_Button : GameUIConbase {
	
	public static GameUI_Con_Activity_Button Ins = null;

	void Awake ()
	{
		Ins = this;
	}
}
