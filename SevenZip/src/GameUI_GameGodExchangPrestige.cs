/*
 * Lists the prestige rewards for the player's current level group, one instantiated row per entry,
 * and scrolls the grid to the player's current reward index. It also lets the player claim a
 * reward or pay gems to reset prestige. Rows are built one per frame when the panel wakes; later
 * changes re-initialise the existing rows in place rather than rebuilding them. Both server
 * actions answer through GameInfect events subscribed in Init and removed in OnDestroy, and each
 * answer ends in RefreshData reading the new progress from infect_Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameGodExchangPrestige : GameUI {
	public static GameUI_GameGodExchangPrestige Ins;
	public UILabel label_Prestige;
	public UILabel label_RestGems;
	public GameObject resetPrestigeRoot;
	
	public GameObject prefab_child;
	public UIGrid grid;
	
	public GameObject Root;
	
	/// <summary>
	/// Progress and reward index last shown by the rows; AppearUI compares them with infect_Data to
	/// decide whether the rows must be re-initialised.
	/// </summary>
	private int NowPrestige;
	private int nowIndex;
	
	/// <summary>
	/// The label's original text, kept as a format template because label_Prestige.text is
	/// overwritten with the formatted value right after it is read.
	/// </summary>
	private string tempPrestige;
	
	/// <summary>
	/// Gem price of a prestige reset as last read by SetResetPrestigeCountUI; ClickResetPrestige
	/// checks the player's gems against it.
	/// </summary>
	private int resetUseGems;
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		Root.SetActive (true);
		// When nothing has changed since the rows were last set, the rows are left alone and the
		// view only scrolls back to the current index.
		if (NowPrestige != GameInfect.Instance.infect_Data.progressRate || nowIndex != GameInfect.Instance.infect_Data.prestigeIdx) {
			RefreshData ();
		} else {
			InfectGroupType type = (InfectGroupType)GameInfect.Instance.GetLevelGrop ();
			
			int allCount = ClientInfectData.Instance.GetLevelGroupRewardInfo (type).Count;
			
			// The scroll target is 145 per reward index, capped at count * 145 - 405; with 10
			// rewards and index 8, the target 1160 is capped to 1045.
			int off = nowIndex * 145;
			if (off > allCount * 145 - 405) {
				off = allCount * 145 - 405;
			}
		
			SpringPanel.Begin (grid.transform.parent.gameObject, new Vector3 (0, off, 0), 13f);
		}
	}
	
	
	public override void HideUI ()
	{
		base.HideUI ();
		Root.SetActive (false);
	}
	
	public override void OpenUI (GameUIType _type)
	{
		
	}
	
	
	public override void CloseUI (GameUIType type)
	{
		Destroy (this.gameObject);
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
	}
	
	void OnDestroy ()
	{
		// Unsubscribing here stops the GameInfect events from calling RefreshData on this
		// destroyed panel.
		grid = null;
		UnitCallBack ();
	}
	
	public override void InitCallBack ()
	{
		GameInfect.Instance.gameGetPrestigeRewardCallBack += GetPrestigeRewardCallBack;
		GameInfect.Instance.gameResetPrestigeRewardCallBack += ResetPrestigeRewardCallBack;
	}
	
	public override void UnitCallBack ()
	{
		GameInfect.Instance.gameGetPrestigeRewardCallBack -= GetPrestigeRewardCallBack;
		GameInfect.Instance.gameResetPrestigeRewardCallBack -= ResetPrestigeRewardCallBack;
	}
	
	public override void Init ()
	{
		InitCallBack ();
		StartCoroutine (SlowInitData ());
	}
	
	private IEnumerator SlowInitData ()
	{
		// This runs before the first yield, so tempPrestige is already set when Init returns and
		// RefreshData can format with it.
		tempPrestige = label_Prestige.text;
		InfectGroupType type = (InfectGroupType)GameInfect.Instance.GetLevelGrop ();
		List<ClientInfectPrestigeExchangeCtrl> list = ClientInfectData.Instance.GetLevelGroupRewardInfo (type);
		int count = list.Count;
		nowIndex = GameInfect.Instance.infect_Data.prestigeIdx;
		NowPrestige = GameInfect.Instance.infect_Data.progressRate;
		
		label_Prestige.text = string.Format (tempPrestige, GameInfect.Instance.infect_Data.prestige);
		
		SetResetPrestigeCountUI ();
		
		for (int i = 0; i < count; i++) {
			GameObject ob = Instantiate (prefab_child) as GameObject;
			ob.transform.parent = grid.transform;
			ob.transform.localPosition = Vector3.zero;
			ob.transform.localRotation = Quaternion.identity;
			ob.transform.localScale = Vector3.one;
			GameUI_Ctrl_GodPrestigeAward ctrl = ob.GetComponent <GameUI_Ctrl_GodPrestigeAward> ();
			ctrl.Init (list [i], i, nowIndex, NowPrestige);
			// The name stores the list index plus 100 (row 3 becomes Prestige_103); RefreshData
			// parses it back to match each row with its reward.
			ob.name = "Prestige_" + (100 + i);
			// Each row is placed one cell height below the previous one before the grid
			// repositions them.
			ob.transform.localPosition -= new Vector3 (0, i * grid.cellHeight, 0);
			
			ob.SetActive (true);
			// Yielding after each row spreads the instantiation over several frames.
			yield return 0;
		}
		
	
		// Asks the grid to lay out all rows, then waits one frame before scrolling.
		grid.repositionNow = true;
		yield return 0;
	
		int off = nowIndex * 145;
		if (off > count * 145 - 405) {
			off = count * 145 - 405;
		}
		SpringPanel.Begin (grid.transform.parent.gameObject, new Vector3 (0, off, 0), 13f);
	}
	
	private void SetResetPrestigeCountUI ()
	{
		resetUseGems = GameInfect.Instance.infect_Data.GetResetPrestigeUseGems ();
		// A price of zero hides the reset option entirely.
		if (resetUseGems == 0) {
			resetPrestigeRoot.SetActive (false);
		} else {
			resetPrestigeRoot.SetActive (true);
			label_RestGems.text = resetUseGems.ToString ();
		}
	}
	
	void Awake ()
	{
		Ins = this;
		Init ();
		
	}
	
	void RefreshData ()
	{
		InfectGroupType type = (InfectGroupType)GameInfect.Instance.GetLevelGrop ();
		
		List<ClientInfectPrestigeExchangeCtrl> list = ClientInfectData.Instance.GetLevelGroupRewardInfo (type);
		
		NowPrestige = GameInfect.Instance.infect_Data.progressRate;
		
		label_Prestige.text = string.Format (tempPrestige, GameInfect.Instance.infect_Data.prestige);
		
		nowIndex = GameInfect.Instance.infect_Data.prestigeIdx;
		
		// Existing rows are re-initialised in place; no rows are added or removed here.
		GameUI_Ctrl_GodPrestigeAward[] allObj = grid.transform.GetComponentsInChildren<GameUI_Ctrl_GodPrestigeAward> ();
		
		
		int count = allObj.Length;
		
		for (int i = 0; i < count; i++) {
			// Recovers the reward index from the row name, e.g. Prestige_103 gives 103 - 100 = 3.
			int index = int.Parse (allObj [i].name.Split ('_') [1]) - 100;
			allObj [i].Init (list [index], index, nowIndex, NowPrestige);
		}
		
		// Same scroll cap as in AppearUI, here counted over the rows found.
		int off = nowIndex * 145;
		if (off > count * 145 - 405) {
			off = count * 145 - 405;
		}
		SpringPanel.Begin (grid.transform.parent.gameObject, new Vector3 (0, off, 0), 13f);
	}
	
	public void ClickGetAward (GameObject ob)
	{
		// The result comes back through GetPrestigeRewardCallBack, which refreshes the rows.
		ServerInfect.Instance.GetPrestigeBonusAward ();
	}
	
	public void GetPrestigeRewardCallBack ()
	{
		RefreshData ();
	}
	
	public void ClickResetPrestige ()
	{
		// With too few gems, a centred notice is shown and no request is sent.
		if (GamePlayer.Instance.data.gem < resetUseGems) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_149));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
			return;
		}
		ServerInfect.Instance.ResetPrestigeReward ();
	}
	
	public void ResetPrestigeRewardCallBack ()
	{
		GameUI_Con_Other_Confirm.Ins.SetConfirm (GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage (GameLanguage.LANG_150));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj ();
		// After a reset, both the rows and the reset price are read again.
		RefreshData ();
		
		SetResetPrestigeCountUI ();
	}
}
