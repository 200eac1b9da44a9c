/*
 * Shows gold battle entries in a list of row controls that are reused as the list scrolls. Init
 * copies the gold battle data into battleData and binds one row per entry. With seven or more
 * entries, Update calls CheckPos every frame. CheckPos moves the top or bottom row to the other
 * end as the list scrolls past triggerObj and rebinds that row to the entry seven places away. A
 * battle is entered only while battles remain; the success callback loads the fight scene and
 * destroys the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GoldBattle : GameUI
{
	public static GameUI_GoldBattle Ins = null;

	public GameObject triggerObj;

	public UILabel label_leftCount;

	private bool needChange = false;

	public List<GameUI_Ctrl_GoldBattle> list_Battle;

	public List<ClientGoldBattleCtrl> battleData;

	/// <summary>
	/// Row height in local units; a recycled row moves by 7 * offect, which is 805 with the default
	/// 115.
	/// </summary>
	public float offect = 115f;

	private void OnDestroy()
	{
		// CloseUI only destroys the object, so the server handler is removed here.
		UnitCallBack();
		list_Battle.Clear();
		battleData.Clear();
	}

	private void Awake()
	{
		Ins = this;
		Init();
		InitCallBack();
		PlayerUIAnimation();
	}

	public override void CloseUI(GameUIType type)
	{
		Object.Destroy(base.gameObject);
	}

	public override void InitCallBack()
	{
		ServerBattle.Instance.enterGoldBattleOKCallBack += HandleenterGoldBattleOKCallBack;
	}

	public override void UnitCallBack()
	{
		ServerBattle.Instance.enterGoldBattleOKCallBack -= HandleenterGoldBattleOKCallBack;
	}

	private void ClickClose()
	{
		CloseUI(GameUIType.NONE);
	}

	public override void Init()
	{
		battleData = new List<ClientGoldBattleCtrl>();
		label_leftCount.text = ServerBattle.Instance.goldBattleCount.ToString();
		// The order of battleData follows the order in which gold_Datas enumerates its keys.
		foreach (string key in ClientBattleData.Instance.gold_Datas.Keys)
		{
			ClientGoldBattleCtrl item = ClientBattleData.Instance.gold_Datas[key];
			battleData.Add(item);
		}
		InitCtrlUI();
	}

	private void Update()
	{
		if (needChange)
		{
			CheckPos();
		}
	}

	public void InitCtrlUI()
	{
		// Recycling is switched on only when there are at least seven entries, because CheckPos
		// reads rows 0 and 6.
		if (battleData.Count >= 7)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int count = battleData.Count;
		for (int i = 0; i < list_Battle.Count; i++)
		{
			if (i <= count - 1)
			{
				list_Battle[i].Init(battleData[i]);
				list_Battle[i].gameObject.SetActive(true);
			}
			else
			{
				// Rows beyond the number of entries are hidden.
				list_Battle[i].gameObject.SetActive(false);
			}
		}
	}

	public void CheckPos()
	{
		GameObject firstRowObj = list_Battle[0].gameObject;
		GameObject lastRowObj = list_Battle[6].gameObject;
		// The sum of the first and last rows' offsets from the trigger is twice the offset of
		// their midpoint. Below -offect, the bottom row moves up seven rows and its index drops by
		// 7, so 9 becomes 2. Above offect, the top row moves down and its index rises by 7.
		float firstOffsetY = firstRowObj.transform.position.y - triggerObj.transform.position.y;
		float lastOffsetY = lastRowObj.transform.position.y - triggerObj.transform.position.y;
		float offsetSum = firstOffsetY + lastOffsetY;
		if (offsetSum < 0f - offect)
		{
			// Recycling stops once the top row already shows entry 0.
			if (!Topest())
			{
				list_Battle[6].gameObject.transform.localPosition += new Vector3(0f, offect * 7f, 0f);
				GameUI_Ctrl_GoldBattle item = list_Battle[6];
				list_Battle.RemoveAt(6);
				list_Battle.Insert(0, item);
				item.index -= 7;
				item.Init(battleData[item.index]);
			}
		}
		else if (offsetSum > offect && !Butest())
		{
			list_Battle[0].gameObject.transform.localPosition -= new Vector3(0f, offect * 7f, 0f);
			GameUI_Ctrl_GoldBattle item = list_Battle[0];
			list_Battle.RemoveAt(0);
			list_Battle.Add(item);
			item.index += 7;
			item.Init(battleData[item.index]);
		}
	}

	public bool Topest()
	{
		if (list_Battle[0].index == 0)
		{
			return true;
		}
		return false;
	}

	public bool Butest()
	{
		if (list_Battle[6].index == battleData.Count - 1)
		{
			return true;
		}
		return false;
	}

	public void EnterGoldBattle(string battleId)
	{
		// With no battles left, a confirm dialog shows LANG_161 instead of sending the request.
		if (ServerBattle.Instance.goldBattleCount > 0)
		{
			ServerBattle.Instance.EnterGoldBattle(battleId);
		}
		else
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_161));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
	}

	private void HandleenterGoldBattleOKCallBack()
	{
		// Starts loading the gold fight scene, then destroys this window through ClickClose.
		PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Gold, FightType.None);
		ClickClose();
	}
}
