/*
 * Switches between a DPS ranking panel and a prestige ranking panel, each with a chosen and an
 * unchosen tab image. The initial tab comes from GameUI_GameGodMainUI.Ins.rankInfoType, read on
 * Awake and again each time the panel appears. The main menu must therefore exist and set that
 * field before this panel opens.
 */
using UnityEngine;

public class GameUI_GameGodRankInfo : GameUI {
	
	public static GameUI_GameGodRankInfo Ins;
	
	public GameObject Root;
	public GameObject dpsPanel;
	public GameObject prestigePanel;
	public GameObject dps_Choose;
	public GameObject dps_Unchoose;
	public GameObject prestige_Choose;
	public GameObject prestige_Unchoose;
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		Root.SetActive (true);
		// Prestige shows the prestige panel and its highlighted tab; any other value shows the DPS
		// side.
		if (GameUI_GameGodMainUI.Ins.rankInfoType == OpenGodRankInfoType.Prestige) {
			dpsPanel.SetActive (false);
			prestigePanel.SetActive (true);
			dps_Choose.SetActive (false);
			dps_Unchoose.SetActive (true);
			prestige_Choose.SetActive (true);
			prestige_Unchoose.SetActive (false);
		} else {
			dpsPanel.SetActive (true);
			prestigePanel.SetActive (false);
			dps_Choose.SetActive (true);
			dps_Unchoose.SetActive (false);
			prestige_Choose.SetActive (false);
			prestige_Unchoose.SetActive (true);
		}
	}
	
	
	
	public override void HideUI ()
	{
		base.HideUI ();
		Root.SetActive (false);
	}
	
	public override void Init ()
	{
		if (GameUI_GameGodMainUI.Ins.rankInfoType == OpenGodRankInfoType.Prestige) {
			dpsPanel.SetActive (false);
			prestigePanel.SetActive (true);
			dps_Choose.SetActive (false);
			dps_Unchoose.SetActive (true);
			prestige_Choose.SetActive (true);
			prestige_Unchoose.SetActive (false);
		} else {
			dpsPanel.SetActive (true);
			prestigePanel.SetActive (false);
			dps_Choose.SetActive (true);
			dps_Unchoose.SetActive (false);
			prestige_Choose.SetActive (false);
			prestige_Unchoose.SetActive (true);
		}
	}
	
	void Awake ()
	{
		Ins = this;
		Init ();
	}
	
	void ClickChooseDpsPanel ()
	{
		// Already on this tab, so there is nothing to switch.
		if (dpsPanel.activeSelf) {
			return;
		}
		dpsPanel.SetActive (true);
		prestigePanel.SetActive (false);
		dps_Choose.SetActive (true);
		dps_Unchoose.SetActive (false);
		prestige_Choose.SetActive (false);
		prestige_Unchoose.SetActive (true);
	
	}
	
	void ClickChoosePrestigePanel ()
	{
		if (prestigePanel.activeSelf) {
			return;
		}
		dpsPanel.SetActive (false);
		prestigePanel.SetActive (true);
		dps_Choose.SetActive (false);
		dps_Unchoose.SetActive (true);
		prestige_Choose.SetActive (true);
		prestige_Unchoose.SetActive (false);
	}
	
}
