/*
 * Level-up reward window. Awake fills the manager, registers the reward callback and plays the
 * animation. ClickGet sends one reward request for each child of the clicked object that is not
 * named BG, using that child's name as the level. The callback shows the items received and resets
 * the manager. Close clears the manager and the icon cache, then destroys the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_LevelUp : GameUI
{
	public GameUI_Ctrl_LevelUpManager manager;

	private void Awake()
	{
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}

	public override void CloseUI(GameUIType type)
	{
		Close();
	}

	public void Close()
	{
		manager.Clear();
		// Each cached icon is nulled, then the cache is emptied before the window is destroyed.
		for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
		{
			HxSingleton<HxIO>.Ins.ICON[i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear();
		Object.Destroy(base.gameObject);
	}

	public override void InitCallBack()
	{
		GameLevelUp.Instance.gameGetLevelUpPricesOKCallBack += GetPricesCallBack;
	}

	public override void UnitCallBack()
	{
		GameLevelUp.Instance.gameGetLevelUpPricesOKCallBack -= GetPricesCallBack;
	}

	public override void RefeashUI()
	{
		base.RefeashUI();
	}

	public override void Init()
	{
		manager.Init();
	}

	public void ClickGet(GameObject obj)
	{
		GameUI_Ctrl_LevelUp levelUpCtrl = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_LevelUp>();
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			string name = obj.transform.GetChild(i).gameObject.name;
			// Every child other than BG must have a name that parses as an int, or int.Parse
			// throws; each one sends its own request.
			if (!name.Equals("BG"))
			{
				GameLevelUp.Instance.GetLevelUpPrices(int.Parse(name));
			}
		}
	}

	public void GetPricesCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list, base.transform);
		// Resetting the manager after showing the items lets the rows reflect the claimed reward.
		manager.Reset();
	}
}
