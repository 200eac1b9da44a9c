/*
 * Shows the monsters from GameInfect.dic_InfectMonster as a scrolling list that reuses a fixed set
 * of row controls. Init copies and sorts the monsters, then InitListData fills the rows one per
 * frame. While there are at least seven monsters, Update runs CheckPos each frame; it moves the
 * row leaving one end of the view to the other end and refills it with the next monster. Claiming
 * a hit reward goes to the server, and its callback opens the reward panel, re-sorts the monsters
 * and refills the rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameGodMonsterList : GameUI {
	
	public static GameUI_GameGodMonsterList Ins;
	
	public GameObject Prefab_InfectChild;
	/// <summary>
	/// Row controls in top-to-bottom order; CheckPos reorders this list as rows are recycled and
	/// needs it to hold at least seven entries.
	/// </summary>
	public List<GameUI_Ctrl_GodMonster> list_Monster;
	
	public UIGrid grid;
	
	
	public GameObject Root;
	
	
	
	public GameObject triggerObj;
	
	
	
	private Dictionary<string,GameUI_Ctrl_GodMonster> dic_Monster;
	
	public override void InitCallBack ()
	{
		GameInfect.Instance.gameGetHitRwardCallBack += GetHitRwardCallBack;
	}
	
	public override void UnitCallBack ()
	{
		GameInfect.Instance.gameGetHitRwardCallBack -= GetHitRwardCallBack;
	}
	
	void OnDestroy ()
	{
		UnitCallBack ();
		Ins = null;
		Prefab_InfectChild = null;
		grid = null;
		Root = null;
	}
	
	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
		UnitCallBack ();
		Destroy (this.gameObject);
	}
	
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		Root.SetActive (true);
		RefreshList ();
	}
	
	public override void HideUI ()
	{
		base.HideUI ();
		Root.SetActive (false);
	}
	
	
	List <GameInfectMonsterCtrl> list_GameMonster;
	
	/// <summary>
	/// Vertical spacing between two rows, measured from the first two rows in Init.
	/// </summary>
	float offect;
	
	
	
	/// <summary>
	/// Null entries sort first. Otherwise longer GetCompareName values come first, and equal
	/// lengths sort in descending string order, so "abc" comes before "ab" and "b" before "a".
	/// </summary>
	public static int CompareDinosByLength (GameInfectMonsterCtrl xx, GameInfectMonsterCtrl yy)
	{
		if (xx == null)
		{
			if (yy == null)
			{
				return 0;
			} else {
				return -1;
			}
		} else 
		{
			if (yy == null) {
				return 1;
			}
		}
		
		string _x = xx.GetCompareName;
		string _y = yy.GetCompareName;
		
		int retval = _y.Length.CompareTo(_x.Length);
		if (retval != 0) 
			return retval;
		else 
			return _y.CompareTo(_x);
	}
	
	
	public override void Init ()
	{
		base.Init ();
		offect = list_Monster [0].gameObject.transform.localPosition.y - list_Monster [1].gameObject.transform.localPosition.y;
		dic_Monster = new Dictionary<string, GameUI_Ctrl_GodMonster> ();
		list_GameMonster = new List<GameInfectMonsterCtrl> ();
		foreach (GameInfectMonsterCtrl ctrl in GameInfect.Instance.dic_InfectMonster.Values) {
			list_GameMonster.Add (ctrl);
		}
		
		if (list_GameMonster.Count > 1) {
			list_GameMonster.Sort (CompareDinosByLength);
		}
		
		StartCoroutine (InitListData ());
	}
	
	void Awake ()
	{
		Ins = this;
		InitCallBack ();
		Init ();
	}
	
	bool needChange;
	
	void Update ()
	{
		if (needChange) {
			CheckPos ();
		}
	}
	
	private IEnumerator InitListData ()
	{
		// Recycling is only turned on when there are enough monsters to fill seven rows.
		if (list_GameMonster.Count >= 7) {
			needChange = true;
		} else {
			needChange = false;
		}
		
		int count = list_GameMonster.Count;
		// Numbering continues from the top row's current index, so refilling after a reward keeps
		// the list where it was scrolled.
		int first = list_Monster [0].index;
		for (int i = 0; i < list_Monster.Count; i++) {
			int idx = first + i;
			list_Monster [i].index = idx;
			// Rows past the last monster are hidden.
			if (idx <= count - 1) {
				list_Monster [i].InitData (list_GameMonster [idx]);
				list_Monster [i].gameObject.SetActive (true);
			} else {
				list_Monster [i].gameObject.SetActive (false);
			}
			
			yield return 0;
		}
	}
	
	
	public void CheckPos ()
	{
		GameObject ob0 = list_Monster [0].gameObject;
		GameObject ob6 = list_Monster [6].gameObject;
		// Sum of the top and bottom rows' heights relative to the trigger object; it passes ±150
		// once the list has been dragged far enough for one row to be recycled.
		float toTrigger_Tarop = ob0.transform.position.y - triggerObj.transform.position.y;
		float toTrigger_Bottomp = ob6.transform.position.y - triggerObj.transform.position.y;
		float allOffset = toTrigger_Tarop + toTrigger_Bottomp;
		
		
		// The bottom row moves above the top by seven spacings and takes the index seven lower, so
		// rows holding 3..9 become 2..8.
		if (allOffset < -150) {//往上翻
			if (!Topest ()) {
				list_Monster [6].gameObject.transform.localPosition += new Vector3 (0, offect * 7, 0);
				GameUI_Ctrl_GodMonster ctrl = list_Monster [6];
				list_Monster.RemoveAt (6);
				list_Monster.Insert (0, ctrl);
				ctrl.index -= 7;
				ctrl.InitData (list_GameMonster [ctrl.index]);
			}
		} else if (allOffset > 150) {//往下翻
			// Mirror case: the top row moves below the bottom and takes the index seven higher, so
			// rows holding 0..6 become 1..7.
			if (!Butest ()) {
				list_Monster [0].gameObject.transform.localPosition -= new Vector3 (0, offect * 7, 0);
				GameUI_Ctrl_GodMonster ctrl = list_Monster [0];
				list_Monster.RemoveAt (0);
				list_Monster.Add (ctrl);
				ctrl.index += 7;
				ctrl.InitData (list_GameMonster [ctrl.index]);
			}
			
		}
	}
	
	/// <summary>
	/// Topest and Butest stop recycling at the first and last monster, so InitData only gets
	/// indices inside the list.
	/// </summary>
	public bool Topest ()
	{
		if (list_Monster [0].index == 0) {
			return true;
		}
		return false;
	}
	
	public bool Butest ()
	{
		if (list_Monster [6].index == list_GameMonster.Count - 1) {
			return true;
		}
		return false;
	}
	
	private void RefreshList ()
	{
		
	}
	
	int getAwardIndex;
	
	public void GetHitAward (string messageId, int index)
	{
		ServerInfect.Instance.GetMonsterHitReward (messageId);
		getAwardIndex = index;
	}
	
	public void GetHitRwardCallBack (string messageId, ServerInfectHitReward ctrl)
	{
		GameUI_God.Ins.OpenHitRwardUI (ctrl);
		
		// The monster data changed after the claim, so the order is rebuilt before the rows are
		// refilled.
		if (list_GameMonster.Count > 1) {
			list_GameMonster.Sort (CompareDinosByLength);
		}
		
		StartCoroutine (InitListData ());
	}
	
}
