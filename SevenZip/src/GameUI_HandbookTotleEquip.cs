/*
 * Shows the equipment handbook for one equipment position type as a scrolling list of rows, where
 * each row control receives a row number and the type. Awake starts on the attack type, and
 * GameUI_Handbook_MasterControl switches types by setting Equiptype and calling ResetUI.
 * InitListData sets the title, decides whether dragging and recycling are on, lays the rows out
 * and binds them. With 33 or more ids, Update runs CheckPos, which treats the pool as four rows
 * and wraps one row from end to end as the panel scrolls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Language = System.String;

public class GameUI_HandbookTotleEquip : GameUI
{
	public static GameUI_HandbookTotleEquip Ins;

	public List<GameUI_Ctrl_HandbookItemEquip> list_Item;
	List<string> list_EquipId;

	public GameObject Root;
	public GameObject triggerObj;
	public UIPanel panel;
	public UILabel equip_Name;

	/// <summary>
	/// Row spacing, measured in Awake from the first two rows.
	/// </summary>
	private float offect;
	private bool needChange;
	public EquipmentPositionType Equiptype;
	private int equipIdCount;

	void OnDestroy()
	{
		Ins = null;
		panel = null;
	}

	#region 自定义方法
	public override void AppearUI()
	{
		base.AppearUI();
		if (!Root.activeSelf)
			Root.SetActive(true);
	}

	public override void HideUI()
	{
		base.HideUI();
		if (Root.activeSelf)
			Root.SetActive(false);
	}

	void Awake()
	{
		Ins = this;
		Equiptype = EquipmentPositionType.ATTACK;

		// 默认加载攻击型
		list_EquipId = ClientEquipment.Instance.dic_Handbook[EquipmentPositionType.ATTACK];

		offect = list_Item[0].gameObject.transform.localPosition.y - list_Item[1].gameObject.transform.localPosition.y;

		InitListData();
	}
	#endregion

	/// <summary>
	/// 刷新panel
	/// </summary>
	void Update()
	{
		if (needChange == false)
			return;

		CheckPos();
	}

	public void ResetUI()
	{
		AppearUI();
		list_EquipId = ClientEquipment.Instance.dic_Handbook[Equiptype];
		InitListData();
	}

	void ResetPanel()
	{
		for (int i = 0; i < list_Item.Count; i++)
		{
			// Here rows are placed a fixed 275 units apart rather than by offect.
			list_Item[i].transform.localPosition = new Vector3(0, 275 * i * -1, -5);
		}

		panel.transform.localPosition = Vector3.zero;
		Vector4 offset = panel.clipRange;
		offset.y = 0;
		panel.clipRange = offset;
		SpringPanel sp = panel.GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public void InitListData()
	{
		// Types not listed here leave the title text unchanged.
		switch (Equiptype)
		{
			case EquipmentPositionType.MD:
				equip_Name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_283);
				break;
			case EquipmentPositionType.PD:
				equip_Name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_284);
				break;
			case EquipmentPositionType.ATTACK:
				equip_Name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_281);
				break;
			case EquipmentPositionType.HP:
				equip_Name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_282);
				break;
			case EquipmentPositionType.PENETRATE:
				equip_Name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_285);
				break;
		}

		equipIdCount = list_EquipId.Count;
		// More than 16 ids, which is more than two rows of eight, turns dragging on.
		if (equipIdCount > 16)
		{
			panel.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			panel.GetComponent<UIDraggablePanel>().enabled = false;
		}

		ResetPanel();

		// 33 or more ids need at least five rows, more than the four-row pool can hold, so
		// recycling starts.
		if (equipIdCount >= 33)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}

		// Row count, rounded up at eight ids per row. For example, 20 ids gives 19 / 8 + 1 = 3
		// rows, so rows 0–2 show and the rest are hidden. An empty list still yields one row
		// because -1 / 8 truncates to 0.
		int t_integral = (equipIdCount - 1) / 8 + 1;
		for (int i = 0; i < list_Item.Count; i++)
		{
			if (i <= (t_integral - 1))
			{
				list_Item[i].gameObject.SetActive(true);
				list_Item[i].InitData(i, Equiptype);
			}
			else
			{
				list_Item[i].gameObject.SetActive(false);
			}
		}
	}

	// 检查位置，并切换列表
	public void CheckPos()
	{
		GameObject gObj_First = list_Item[0].gameObject;
		GameObject gObj_Last = list_Item[3].gameObject;
		float f1 = gObj_First.transform.position.y - triggerObj.transform.position.y;
		float f2 = gObj_Last.transform.position.y - triggerObj.transform.position.y;
		// Same midpoint test as the card grid, against ±270, with item 3 as the last row.
		float f3 = f1 + f2;

		if (f3 < -270)
		{
			if (!Topest())
			{
				// 顶部
				list_Item[3].gameObject.transform.localPosition += new Vector3(0, offect * 4, 0);
				GameUI_Ctrl_HandbookItemEquip t_item = list_Item[3];
				list_Item.RemoveAt(3);
				list_Item.Insert(0, t_item);
				t_item.index -= 4;
				t_item.InitData(t_item.index, Equiptype);
			}
		}
		else if (f3 > 270)
		{
			if (!Butest())
			{
				// 底部
				list_Item[0].gameObject.transform.localPosition -= new Vector3(0, offect * 4, 0);
				GameUI_Ctrl_HandbookItemEquip t_item = list_Item[0];
				list_Item.RemoveAt(0);
				list_Item.Add(t_item);
				t_item.index += 4;
				t_item.InitData(t_item.index, Equiptype);
			}
		}
	}

	public bool Topest()
	{
		if (list_Item[0].index == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool Butest()
	{
		// The bottom is reached when the last pool row holds the final row number, (equipIdCount -
		// 1) / 8.
		if (list_Item[3].index == (equipIdCount - 1) / 8)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
