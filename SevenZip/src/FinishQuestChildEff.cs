/*
 * On Start, end_Pos takes the local position of the down menu's Btn_Bag child.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishQuestChildEff : MonoBehaviour {
	public Transform end_Pos;

	void Start ()
	{
		end_Pos.localPosition = GameUI_DownMenu.Ins.transform.FindChild("Btn_Bag").localPosition;

	}

	public void InitData (string questName, List<DropCtrl> drop)
	{
	}
}
