using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the equipment handbook: the eight items of row index for one equipment type, lit
/// when collected and grey otherwise; the last row hides its unused slots.
/// </summary>
public class GameUI_Ctrl_HandbookItemEquip : MonoBehaviour
{
	public GameObject[] itemRoot = new GameObject[8];
	public UITexture[] tx_Icon = new UITexture[8];
	public UILabel[] label_Name = new UILabel[8];
	public int index;

	private string[] equipIds = new string[8];

	void Awake()
	{
		for (int i = 0; i < itemRoot.Length; i++)
		{
			UIEventListener.Get(itemRoot[i]).onClick = ClickItem;
		}
	}

	void OnDestroy()
	{
		itemRoot = null;
	}

	public void InitData(int row, EquipmentPositionType type)
	{
		index = row;
		List<string> ids = ClientEquipment.Instance.dic_Handbook[type];
		for (int i = 0; i < itemRoot.Length; i++)
		{
			int n = row * itemRoot.Length + i;
			if (n >= ids.Count)
			{
				equipIds[i] = null;
				itemRoot[i].SetActive(false);
				continue;
			}
			equipIds[i] = ids[n];
			itemRoot[i].SetActive(true);
			ClientEquipmentCtrl equip = ClientEquipment.Instance.GetEquipCtrl(ids[n]);
			tx_Icon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip.icon);
			label_Name[i].text = equip.name;
			tx_Icon[i].color = GameAlmanac.Instance.JudgeInGainTotal(ids[n]) ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	void ClickItem(GameObject go)
	{
		for (int i = 0; i < itemRoot.Length; i++)
		{
			if (itemRoot[i] == go && equipIds[i] != null)
			{
				GameUI_Handbook_MasterControl.Ins.OpenEqDetail(equipIds[i]);
				return;
			}
		}
	}
}
