/*
 * Drives a two-panel cultivate screen whose panels swap visibility. Enabling the object opens the
 * info panel and asks the shared cultivate controller to fill it, while UpgradeCultivateLevel
 * switches to the manager panel. Closing tears everything down in a fixed order: it clears the
 * main manager's open-UI state, releases atlases, releases three singleton controllers, destroys
 * the object, then unloads unused assets and forces a collection.
 */
using System;
using UnityEngine;

public class GameUI_Cultivate : GameUI
{
	public static GameUI_Cultivate instance;

	public GameObject infoPanel;

	public GameObject managerPanel;

	private void Awake()
	{
		GameUI_Cultivate.instance = this;
	}

	private void Release()
	{
		this.infoPanel = null;
		this.managerPanel = null;
		GameUI_Ctrl_CultivateManager.instance.Release();
		GameUI_Ctrl_Cultivate.Ins.Release();
		GameUI_Ctrl_CultivateManagerNew.Ins.Release();
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		// Opening runs on every enable, not once in Awake, so reactivating the object resets it to
		// the info panel.
		this.OpenUI(GameUIType.NONE);
	}

	public void ClickClose()
	{
		this.CloseUI(GameUIType.NONE);
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		GameUI_MainManager.uiManager.uiAppear = false;
		GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
		GameTools.ReleaseAtlas(base.gameObject);
		this.Release();
		UnityEngine.Object.Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public override void Init()
	{
		base.Init();
	}

	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
		this.OpenInfoPanel();
	}

	public override void UnitCallBack()
	{
		base.UnitCallBack();
	}

	public override void InitCallBack()
	{
		base.InitCallBack();
	}

	private void OpenInfoPanel()
	{
		this.infoPanel.SetActive(true);
		this.managerPanel.SetActive(false);
		GameUI_Ctrl_Cultivate.Ins.InitInfoPanel();
	}

	public void UpgradeCultivateLevel(GameObject obj)
	{
		this.infoPanel.SetActive(false);
		this.managerPanel.SetActive(true);
	}
}
