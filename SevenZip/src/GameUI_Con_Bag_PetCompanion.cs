/*
 * Callers set the static ids first; InitData copies them into GameUI_PetCompanionBag.Ins, which
 * must already exist.
 */
using UnityEngine;

public class GameUI_Con_Bag_PetCompanion : GameUIConbase 
{
	public static GameUI_Con_Bag_PetCompanion Ins=null;
	public static string petInsId = string.Empty;
	public static string choosePartnerId = string.Empty;

	void Awake()
	{
		Ins=this;
	}
	
	public override void InitData()
	{
		GameUI_PetCompanionBag.Ins.petInsId = petInsId;
		GameUI_PetCompanionBag.Ins.currentPartnerId = choosePartnerId;
	}
}
