/*
 * Shows the almanac entries of one AlmanacType in a scrolling list that reuses four row objects.
 * InitListData fills the rows from GameAlmanac's id list and hides any row past the end. With four
 * or more entries, Update calls CheckPos every frame. CheckPos moves a row that has scrolled past
 * triggerObj to the other end, shifts its index by four and reloads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_HandbookCollect : GameUI
{
	public static GameUI_HandbookCollect Ins;

	public List<GameUI_HandbookItemChild> list_Card;

	public GameObject triggerObj;

	public UIPanel itemPanel;

	public bool needChange;

	public float offect;

	public GameObject Root;

	public AlmanacType ItemType;

	private List<string> list_bookName;

	private void OnDestroy()
	{
		Ins = null;
		itemPanel = null;
	}

	public void Close()
	{
		Object.Destroy(base.gameObject);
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

	public override void Init()
	{
		base.Init();
	}

	private void Awake()
	{
		Ins = this;
	}

	public void InitListData(AlmanacType type)
	{
		ItemType = type;
		list_bookName = GameAlmanac.Instance.allIds[ItemType];
		// Row spacing in local units, taken from the first two rows; moving a row by four times
		// this jumps it past the other three.
		offect = list_Card[0].gameObject.transform.localPosition.y - list_Card[1].gameObject.transform.localPosition.y;
		if (list_bookName.Count >= 4)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int count = list_bookName.Count;
		for (int i = 0; i < list_Card.Count; i++)
		{
			if (i <= count - 1)
			{
				list_Card[i].gameObject.SetActive(true);
				list_Card[i].InitData(list_bookName[i], ItemType);
			}
			else
			{
				list_Card[i].gameObject.SetActive(false);
			}
		}
	}

	private void Update()
	{
		if (needChange)
		{
			CheckPos();
		}
	}

	public void CheckPos()
	{
		GameObject firstRow = list_Card[0].gameObject;
		GameObject fourthRow = list_Card[3].gameObject;
		// Once the summed heights of the first and fourth rows relative to triggerObj pass ±275,
		// one edge has drifted far enough to recycle.
		float firstRowOffset = firstRow.transform.position.y - triggerObj.transform.position.y;
		float fourthRowOffset = fourthRow.transform.position.y - triggerObj.transform.position.y;
		float offsetSum = firstRowOffset + fourthRowOffset;
		if (offsetSum < -275f)
		{
			// Example: rows show entries 4–7 and the list moves down; the fourth row jumps above
			// the first and shows entry 0. Topest stops this once the top row shows entry 0.
			if (!Topest())
			{
				list_Card[3].gameObject.transform.localPosition += new Vector3(0f, offect * 4f, 0f);
				GameUI_HandbookItemChild item = list_Card[3];
				list_Card.RemoveAt(3);
				list_Card.Insert(0, item);
				item.index -= 4;
				item.InitData(list_bookName[item.index], ItemType);
			}
		}
		else if (offsetSum > 275f && !Butest())
		{
			list_Card[0].gameObject.transform.localPosition -= new Vector3(0f, offect * 4f, 0f);
			GameUI_HandbookItemChild item = list_Card[0];
			list_Card.RemoveAt(0);
			list_Card.Add(item);
			item.index += 4;
			item.InitData(list_bookName[item.index], ItemType);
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
		// This check blocks recycling downward once the bottom row shows the last entry.
		if (list_Card[3].index == list_bookName.Count - 1)
		{
			return true;
		}
		return false;
	}
}
