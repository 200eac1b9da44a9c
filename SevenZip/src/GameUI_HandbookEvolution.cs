/*
 * Shows the evolution handbook list from ClientEvolution.list_Handbook, reusing six row objects as
 * the list scrolls. Awake measures the row spacing, takes the data and fills the rows. With seven
 * or more entries, Update calls CheckPos every frame. CheckPos moves a row that has passed
 * triggerObj to the far end, shifts its index by six and reinitialises it with that entry's string
 * array.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_HandbookEvolution : GameUI
{
	public static GameUI_HandbookEvolution Ins;

	public List<GameUI_Ctrl_HandbookEvolution> list_Card;

	public GameObject triggerObj;

	public GameObject Root;

	private float offect;

	private bool needChange;

	private List<string[]> list_Data;

	private void OnDestroy()
	{
		Ins = null;
		triggerObj = null;
		Root = null;
		list_Card.Clear();
	}

	private void Awake()
	{
		Ins = this;
		offect = list_Card[0].gameObject.transform.localPosition.y - list_Card[1].gameObject.transform.localPosition.y;
		// list_Data has to be assigned before InitListData, which reads its Count.
		list_Data = ClientEvolution.Instance.list_Handbook;
		InitListData();
	}

	public override void AppearUI()
	{
		base.AppearUI();
		if (!Root.activeSelf)
		{
			Root.SetActive(true);
		}
	}

	public override void HideUI()
	{
		base.HideUI();
		if (Root.activeSelf)
		{
			Root.SetActive(false);
		}
	}

	private void Update()
	{
		if (needChange)
		{
			CheckPos();
		}
	}

	public void InitListData()
	{
		if (list_Data.Count >= 7)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int count = list_Data.Count;
		for (int i = 0; i < list_Card.Count; i++)
		{
			if (i <= count - 1)
			{
				list_Card[i].Init(list_Data[i]);
				list_Card[i].gameObject.SetActive(true);
			}
			else
			{
				list_Card[i].gameObject.SetActive(false);
			}
		}
	}

	public void CheckPos()
	{
		GameObject firstRow = list_Card[0].gameObject;
		GameObject sixthRow = list_Card[5].gameObject;
		float firstRowOffset = firstRow.transform.position.y - triggerObj.transform.position.y;
		float sixthRowOffset = sixthRow.transform.position.y - triggerObj.transform.position.y;
		float offsetSum = firstRowOffset + sixthRowOffset;
		// The threshold is ±186 on the summed offsets of the first and sixth rows. Recycling at
		// the top stops when the first row shows entry 0, and at the bottom when the sixth row
		// shows the last entry.
		if (offsetSum < -186f)
		{
			if (!Topest())
			{
				// Six spacings place the bottom row just above the current first row.
				list_Card[5].gameObject.transform.localPosition += new Vector3(0f, offect * 6f, 0f);
				GameUI_Ctrl_HandbookEvolution item = list_Card[5];
				list_Card.RemoveAt(5);
				list_Card.Insert(0, item);
				item.index -= 6;
				item.Init(list_Data[item.index]);
			}
		}
		else if (offsetSum > 186f && !Butest())
		{
			list_Card[0].gameObject.transform.localPosition -= new Vector3(0f, offect * 6f, 0f);
			GameUI_Ctrl_HandbookEvolution item = list_Card[0];
			list_Card.RemoveAt(0);
			list_Card.Add(item);
			item.index += 6;
			item.Init(list_Data[item.index]);
		}
	}

	public bool Topest()
	{
		if (list_Card[0].index == 0)
		{
			return true;
		}
		return false;
	}

	public bool Butest()
	{
		if (list_Card[5].index == list_Data.Count - 1)
		{
			return true;
		}
		return false;
	}
}
