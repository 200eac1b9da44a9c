/*
 * Shows the DPS or prestige ranking for one level group at a time, with tabs for groups 39, 59, 79
 * and 100. Each group's list is requested from the server once and cached. The request queue pairs
 * each server reply with the group it was asked for, and only a reply for the selected group is
 * drawn. Drawing resets the recycled rows to the top and fills them one per frame. Update then
 * recycles rows through CheckPos as the list is dragged, while the list holds at least seven
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameGodReputationRank : GameUI {
	public static GameUI_GameGodReputationRank Ins;
	
	
	public List<GameUI_Ctrl_GodRank> list_Rank;
	
	public GameObject triggerObj;
	
	/// <summary>
	/// Set by InitData; turns on per-frame CheckPos only for lists with seven or more entries.
	/// </summary>
	public bool needChange;
	public List<GameInfectRankCtrl> gameRankList;
	
	/// <summary>
	/// Vertical spacing between rows, measured from the first two rows in Init.
	/// </summary>
	public float offect;
	
	public GameObject root;
	
	public GameObject title_Dps;
	public GameObject title_Reputation;
	
	public UIPanel itemPanel;
	
	public GameObject group39_Choose;
	public GameObject group39_Unchoose;
	public GameObject group59_Choose;
	public GameObject group59_Unchoose;
	public GameObject group79_Choose;
	public GameObject group79_Unchoose;
	public GameObject group100_Choose;
	public GameObject group100_Unchoose;
	
	private bool isDpsRank;
	
	/// <summary>
	/// Currently selected level group; it starts at GameInfect.GetLevelGrop and changes on tab
	/// clicks.
	/// </summary>
	private int groupLevel;
	private Dictionary<int,List<GameInfectRankCtrl>> dic_Rank;
	/// <summary>
	/// Groups requested but not yet answered, in request order.
	/// </summary>
	private Queue<int> pendingGroups = new Queue<int> ();
	
	void OnDestroy ()
	{
		UnitCallBack ();
		Ins = null;
		
		itemPanel = null;
		title_Dps = null;
		title_Reputation = null;
	}
	
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		
		root.SetActive (true);
	}
	
	public override void HideUI ()
	{
		base.HideUI ();
		
		root.SetActive (false);
	}
	
	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
		Destroy (this.gameObject);
	}
	
	public override void InitCallBack ()
	{
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack += HandlegameInfectGetPrestigeRankCallBack;
		GameInfect.Instance.gameInfectGetDpsRankCallBack += HandlegameInfectGetDpsRankCallBack;
	}
	
	private void HandlegameInfectGetDpsRankCallBack (List<GameInfectRankCtrl> list)
	{
		// The result is cached under the group of the oldest outstanding request.
		CacheRank (list);
	}
	
	private void HandlegameInfectGetPrestigeRankCallBack (List<GameInfectRankCtrl> list)
	{
		CacheRank (list);
	}
	
	private void CacheRank (List<GameInfectRankCtrl> list)
	{
		// Replies are paired with requests first in, first out. If group 39 is requested and the
		// player picks 59 before the reply, the queue is [39, 59]. The first reply is cached as 39
		// but not drawn; the second is cached and drawn as 59. An empty queue falls back to the
		// selected group.
		int group = pendingGroups.Count > 0 ? pendingGroups.Dequeue () : groupLevel;
		dic_Rank [group] = list;
		if (group == groupLevel) {
			gameRankList = list;
			InitData ();
		}
	}
	
	public override void UnitCallBack ()
	{
		GameInfect.Instance.gameInfectGetPrestigeRankCallBack -= HandlegameInfectGetPrestigeRankCallBack;
		GameInfect.Instance.gameInfectGetDpsRankCallBack -= HandlegameInfectGetDpsRankCallBack;
	}
	
	public override void Init ()
	{
		
		// Measured before ResetListIndex moves any rows, since it reads their scene layout.
		offect = list_Rank [0].gameObject.transform.localPosition.y - list_Rank [1].gameObject.transform.localPosition.y;
		dic_Rank = new Dictionary<int, List<GameInfectRankCtrl>> ();
		groupLevel = GameInfect.Instance.GetLevelGrop ();
		// The main menu's choice fixes the rank type for this panel's lifetime.
		isDpsRank = GameUI_GameGodMainUI.Ins.isDpsRank;
		if (isDpsRank) {
			title_Dps.SetActive (true);
			title_Reputation.SetActive (false);
		} else {
			title_Dps.SetActive (false);
			title_Reputation.SetActive (true);
		}
		
		SetGroupLevelTitle (groupLevel);
		
		GetRankFromServer (groupLevel);
		
	}
	
	public void InitData ()
	{
		ResetListIndex ();
		
		if (gameRankList.Count >= 7) {
			needChange = true;
		} else {
			needChange = false;
		}
		
		StartCoroutine (SlowInitData ());
	}
	
	private IEnumerator SlowInitData ()
	{
		int count = gameRankList.Count;
		for (int i = 0; i < list_Rank.Count; i++) {
			// Rows are filled from entry 0 because ResetListIndex has just put the scroll back at
			// the top; surplus rows stay hidden.
			if (i <= count - 1) {
				list_Rank [i].Init (gameRankList [i], isDpsRank);
				list_Rank [i].gameObject.SetActive (true);
				list_Rank [i].index = i;
			} else {
				list_Rank [i].gameObject.SetActive (false);
			}
			
			yield return 0;
		}
	}
	
	private void ResetListIndex ()
	{
		for (int i = 0; i < list_Rank.Count; i++) {
			list_Rank [i].gameObject.SetActive (false);
			// Rows are laid out from y = -72 downward, one spacing apart; with a spacing of 80,
			// row 2 sits at y = -232.
			list_Rank [i].transform.localPosition = new Vector3 (250, -72 + i * offect * -1, 0);
		}
		
		
		// Panel position and clip offset go back to zero and any SpringPanel is stopped, so a new
		// list starts at the top and no earlier scroll animation moves it.
		itemPanel.transform.localPosition = new Vector3 (0, 0, -5);
		Vector4 v4_Offset = itemPanel.clipRange;
		v4_Offset.y = 0;
		itemPanel.clipRange = v4_Offset;
		SpringPanel scroller = itemPanel.GetComponent<SpringPanel> ();
		if (scroller != null) {
			scroller.enabled = false;
		}
	}
	
	void Awake ()
	{
		Ins = this;
		InitCallBack ();
		Init ();
	}
	
	void Update ()
	{
		if (needChange) {
			CheckPos ();
		}
	}
	
	public void CheckPos ()
	{
		GameObject ob0 = list_Rank [0].gameObject;
		GameObject ob6 = list_Rank [6].gameObject;
		float toTrigger_Tarop = ob0.transform.position.y - triggerObj.transform.position.y;
		float toTrigger_Bottomp = ob6.transform.position.y - triggerObj.transform.position.y;
		float allOffset = toTrigger_Tarop + toTrigger_Bottomp;
		
		
		// Same recycling as the monster list: the bottom row jumps seven spacings up and takes the
		// index seven lower, and Topest stops it at entry 0.
		if (allOffset < -150) {//往上翻
			if (!Topest ()) {
				list_Rank [6].gameObject.transform.localPosition += new Vector3 (0, offect * 7, 0);
				GameUI_Ctrl_GodRank ctrl = list_Rank [6];
				list_Rank.RemoveAt (6);
				list_Rank.Insert (0, ctrl);
				ctrl.index -= 7;
				ctrl.Init (gameRankList [ctrl.index], isDpsRank);
			}
		} else if (allOffset > 150) {//往下翻
			// The top row jumps below the bottom and takes the index seven higher; Butest stops it
			// once the bottom row shows the last entry.
			if (!Butest ()) {
				list_Rank [0].gameObject.transform.localPosition -= new Vector3 (0, offect * 7, 0);
				GameUI_Ctrl_GodRank ctrl = list_Rank [0];
				list_Rank.RemoveAt (0);
				list_Rank.Add (ctrl);
				ctrl.index += 7;
				ctrl.Init (gameRankList [ctrl.index], isDpsRank);
			}
			
		}
	}
	
	public bool Topest ()
	{
		if (list_Rank [0].index == 0) {
			return true;
		}
		return false;
	}
	
	public bool Butest ()
	{
		if (list_Rank [6].index == gameRankList.Count - 1) {
			return true;
		}
		return false;
	}
	
	private void GetRankFromServer (int group)
	{
		pendingGroups.Enqueue (group);
		// isDpsRank decides which server call is made; the reply arrives through the matching
		// GameInfect event and CacheRank.
		if (isDpsRank) {
			ServerInfect.Instance.GetDpsRank (group);
		} else {
			ServerInfect.Instance.GetPrestigeRank (group);
		}
		
	}
	
	void SetGroupLevelTitle (int group)
	{
		group39_Choose.SetActive (false);
		group39_Unchoose.SetActive (true);
		group59_Choose.SetActive (false);
		group59_Unchoose.SetActive (true);
		group79_Choose.SetActive (false);
		group79_Unchoose.SetActive (true);
		group100_Choose.SetActive (false);
		group100_Unchoose.SetActive (true);
		
		// A group outside these four leaves every tab unselected.
		switch (group) {
		case 39:
			group39_Choose.SetActive (true);
			group39_Unchoose.SetActive (false);
			break;
		case 59:
			group59_Choose.SetActive (true);
			group59_Unchoose.SetActive (false);
			break;
		case 79:
			group79_Choose.SetActive (true);
			group79_Unchoose.SetActive (false);
			break;
		case 100:
			group100_Choose.SetActive (true);
			group100_Unchoose.SetActive (false);
			break;
		
		}
	}
	
	void ClickGroupLevelLabel (GameObject ob)
	{
		// The group is the number before the first underscore in the clicked object's name, e.g.
		// 59_Label gives 59.
		int lab = int.Parse (ob.name.Split ('_') [0]);
		groupLevel = lab;
		// A cached group is redrawn at once with no request; otherwise the shown list stays
		// unchanged until CacheRank gets the reply.
		if (dic_Rank.ContainsKey (groupLevel)) {
			gameRankList = dic_Rank [groupLevel];
			InitData ();
		} else {
			GetRankFromServer (groupLevel);
		}
		
		SetGroupLevelTitle (groupLevel);
	}
	
}
