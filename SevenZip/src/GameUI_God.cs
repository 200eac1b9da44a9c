/*
 * Hosts one sub-panel at a time under panelRoot. It tracks the shown panel in CurrentUI and its
 * kind in uiType. Awake picks the first panel from flags on GameUI_Con_GodMain.Ins and plays the
 * entry animation. Each Open method hides or closes the current panel and sets uiType, then reuses
 * a live panel through its static Ins or loads the prefab from mainPath plus a panel path.
 * ClickClose reads uiType to step back: attack to monster list, any other panel to main, and main
 * to destroying this window, which also unloads unused resources and forces a collection.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameUI_God : GameUI
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no window exists.
	/// </summary>
	public static GameUI_God Ins = null;

	/// <summary>
	/// Prefix joined to every panel path before Resources.Load; Init and LoadUIPanel both build
	/// mainPath + MonsterListPath, for example.
	/// </summary>
	public string mainPath;

	public string AttackPanelPath;

	public string MainPanelPath;

	public string MonsterListPath;

	public string RankRwardInfoPath;

	public string PrestigeExchangePath;

	public string MeritExchangePath;

	public string PrestigeRankPath;

	public string DpsRankPath;

	public GameObject panelRoot;

	public GameObject bg_Main;

	public GameUI_GodKillRewardResult RewardResultPanel;

	/// <summary>
	/// PlayerUIAnimation and ClickClose both branch on this value, so each Open method sets it
	/// before showing a panel.
	/// </summary>
	private GodUIType uiType;

	/// <summary>
	/// The Open methods call HideUI on this first, so Init must have set it in Awake before any of
	/// them runs.
	/// </summary>
	private GameUI CurrentUI;

	private void OnDestroy()
	{
		Ins = null;
		CurrentUI = null;
		panelRoot = null;
		bg_Main = null;
		RewardResultPanel = null;
	}

	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		// CloseUI always resets the trigger to none, while Close first reopens the explore window
		// when the trigger was explore.
		ServerInfect.Instance.triggerType = InfectTriggerType.none;
		Object.Destroy(base.gameObject);
		// Clears the shared icon cache before unloading, so the icons no longer hold on to the
		// assets that UnloadUnusedAssets frees.
		HxSingleton<HxIO>.Ins.ICON.Clear();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public override void InitCallBack()
	{
		base.InitCallBack();
	}

	public override void UnitCallBack()
	{
		base.UnitCallBack();
	}

	public override void Init()
	{
		string panelPath = mainPath;
		// A lost hit opens the prestige exchange if its award can be claimed, or else the monster
		// list if that flag is set, or else the attack panel. Without a lost hit, OpenTrigger
		// opens the attack panel and otherwise the main panel opens.
		if (GameUI_Con_GodMain.Ins.HitLose)
		{
			if (GameInfect.Instance.JudgeCanGetPrestigeAward())
			{
				panelPath += PrestigeExchangePath;
				uiType = GodUIType.Other;
			}
			else if (GameUI_Con_GodMain.Ins.OpenMonsterList)
			{
				// The flag is consumed here, so a later Init does not open the list again.
				GameUI_Con_GodMain.Ins.OpenMonsterList = false;
				panelPath += MonsterListPath;
				uiType = GodUIType.MonsterList;
			}
			else
			{
				panelPath += AttackPanelPath;
				uiType = GodUIType.Attack;
			}
		}
		else if (GameUI_Con_GodMain.Ins.OpenTrigger)
		{
			panelPath += AttackPanelPath;
			uiType = GodUIType.Attack;
		}
		else
		{
			panelPath += MainPanelPath;
			uiType = GodUIType.Main;
		}
		// Init only loads the panel and does not animate it; Awake calls PlayerUIAnimation right
		// after.
		GameObject panel = (GameObject)Object.Instantiate(Resources.Load(panelPath));
		CurrentUI = panel.GetComponent<GameUI>();
		// After parenting, the local transform is reset so the panel sits at the root's origin
		// with unit scale, whatever the prefab stored.
		panel.transform.parent = panelRoot.transform;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localRotation = Quaternion.identity;
		panel.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Does the same load and placement as the end of Init, but plays the animation at once,
	/// because it runs after Awake.
	/// </summary>
	private void LoadUIPanel(string path)
	{
		GameObject panel = (GameObject)Object.Instantiate(Resources.Load(mainPath + path));
		CurrentUI = panel.GetComponent<GameUI>();
		panel.transform.parent = panelRoot.transform;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localRotation = Quaternion.identity;
		panel.transform.localScale = new Vector3(1f, 1f, 1f);
		PlayerUIAnimation();
	}

	public override void PlayerUIAnimation()
	{
		// For None and Attack, the background is hidden and the panel is shown at once. Every
		// other type plays the background animation and shows the panel only after ctrlAppearTime.
		if (uiType == GodUIType.None || uiType == GodUIType.Attack)
		{
			bg_Main.SetActive(false);
			if (CurrentUI != null)
			{
				// An inactive panel is shown by activating it; an active one is asked to run its
				// own AppearUI.
				if (!CurrentUI.gameObject.activeSelf)
				{
					CurrentUI.gameObject.SetActive(true);
				}
				else
				{
					CurrentUI.AppearUI();
				}
			}
			return;
		}
		// When mainBG is null, bg_Main is left as it is, but the panel is still shown after the
		// delay.
		if (mainBG != null)
		{
			bg_Main.SetActive(true);
			mainBG.Reset();
			mainBG.Play(true);
		}
		// Invoke finds the method by its name string, so renaming UICtrlShow stops the delayed
		// show.
		Invoke("UICtrlShow", ctrlAppearTime);
	}

	public override void UICtrlShow()
	{
		if (CurrentUI != null)
		{
			if (!CurrentUI.gameObject.activeSelf)
			{
				CurrentUI.gameObject.SetActive(true);
			}
			else
			{
				CurrentUI.AppearUI();
			}
		}
	}

	private void Awake()
	{
		Ins = this;
		Init();
		PlayerUIAnimation();
	}

	public void OpenMonsterListPanel(bool upStepAttack)
	{
		// Coming back from the attack panel closes it instead of hiding it; OpenAttackMonsterUI
		// always loads a fresh attack panel anyway.
		if (upStepAttack)
		{
			CurrentUI.CloseUI(GameUIType.NONE);
		}
		else
		{
			CurrentUI.HideUI();
		}
		Debug.Log("<color=green>MonsterListPath is: </color>" + MonsterListPath);
		uiType = GodUIType.MonsterList;
		if (GameUI_GameGodMonsterList.Ins != null)
		{
			CurrentUI = GameUI_GameGodMonsterList.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(MonsterListPath);
		}
	}

	public void OpenMainUI()
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Main;
		if (GameUI_GameGodMainUI.Ins != null)
		{
			CurrentUI = GameUI_GameGodMainUI.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(MainPanelPath);
		}
	}

	public void OpenAttackMonsterUI(string messageId)
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Attack;
		// The static MessageId is set before LoadUIPanel instantiates the attack panel.
		GameUI_GameGodAttack.MessageId = messageId;
		// Unlike the other Open methods, this one never reuses a live instance.
		LoadUIPanel(AttackPanelPath);
	}

	public void OpenRankAwardInfoUI()
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Other;
		if (GameUI_GameGodRankInfo.Ins != null)
		{
			CurrentUI = GameUI_GameGodRankInfo.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(RankRwardInfoPath);
		}
	}

	public void OpenPrestigeExchangeUI()
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Other;
		if (GameUI_GameGodExchangPrestige.Ins != null)
		{
			CurrentUI = GameUI_GameGodExchangPrestige.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(PrestigeExchangePath);
		}
	}

	public void OpenMeritExchangeUI()
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Merit;
		if (GameUI_GameGodExchangMerit.Ins != null)
		{
			CurrentUI = GameUI_GameGodExchangMerit.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(MeritExchangePath);
		}
	}

	public void OpenReputationRankUI()
	{
		CurrentUI.HideUI();
		uiType = GodUIType.Rank;
		if (GameUI_GameGodReputationRank.Ins != null)
		{
			CurrentUI = GameUI_GameGodReputationRank.Ins.GetComponent<GameUI>();
			PlayerUIAnimation();
		}
		else
		{
			LoadUIPanel(PrestigeRankPath);
		}
	}

	public void ClickClose()
	{
		// uiType None matches no case, so the click does nothing.
		switch (uiType)
		{
		case GodUIType.Attack:
			OpenMonsterListPanel(true);
			break;
		case GodUIType.Main:
			Close();
			break;
		case GodUIType.MonsterList:
			OpenMainUI();
			// OpenMainUI hides the list and switches CurrentUI first; only then is the list's own
			// CloseUI called.
			GameUI_GameGodMonsterList.Ins.CloseUI(GameUIType.NONE);
			break;
		case GodUIType.Other:
			OpenMainUI();
			break;
		case GodUIType.Merit:
			OpenMainUI();
			GameUI_GameGodExchangMerit.Ins.CloseUI(GameUIType.NONE);
			break;
		case GodUIType.Rank:
			OpenMainUI();
			GameUI_GameGodReputationRank.Ins.CloseUI(GameUIType.NONE);
			break;
		}
	}

	public void OpenHitRwardUI(ServerInfectHitReward reward)
	{
		// The panel is activated before Init fills it with the reward.
		RewardResultPanel.gameObject.SetActive(true);
		RewardResultPanel.Init(reward);
	}

	public void Close()
	{
		// For the explore trigger, the explore window is reopened and the trigger reset before
		// this window is destroyed.
		if (ServerInfect.Instance.triggerType == InfectTriggerType.explore)
		{
			GameUI_Con_Explore.Ins.InstanceUIObj();
			ServerInfect.Instance.triggerType = InfectTriggerType.none;
		}
		Object.Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public void CloseDestroy()
	{
		// Only destroys the window: the trigger is not reset and assets are not unloaded.
		Object.Destroy(base.gameObject);
	}
}
