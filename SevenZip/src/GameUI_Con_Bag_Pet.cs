/*
 * Awake stores this instance in static Ins, replacing any earlier one.
 */
using UnityEngine;

public class GameUI_Con_Bag_Pet : GameUIConbase {
	public static GameUI_Con_Bag_Pet Ins=null;
	void Awake()
	{
		Ins=this;
	}
}
