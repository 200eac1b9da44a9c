/*
 * Shows the handbook's card grid for one card nature, reusing a fixed pool of card controls laid
 * out three per row. Awake measures the row spacing, and Init either shows the nature buttons or
 * loads the nature already stored on GameUI_Con_HandBook. ClickChooseCardNature loads a picked
 * nature and stores it there. InitCardData resets the pool's layout, reports the collected count
 * to GameUI_Handbook_MasterControl and binds the cards one per frame. For long lists, Update calls
 * CheckPos every frame; it moves a row of three cards from one end of the pool to the other and
 * rebinds them to the ids they now cover.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Language = System.String;

public class GameUI_HandbookTotleCard : GameUI
{
	public static GameUI_HandbookTotleCard Ins;

	public List<GameUI_Ctrl_HandbookCard> list_Card;
	public GameObject triggerObj;
	public UIPanel itemPanel;
	public GameObject bt_Root;
	public GameObject card_Root;
	/// <summary>
	/// Set only when the nature holds 18 or more ids, and gates the per-frame recycling in Update.
	/// </summary>
	public bool needChange;
	/// <summary>
	/// Vertical distance between two rows, measured in Awake from card 0 and card 3, which is the
	/// first card of the second row.
	/// </summary>
	public float offect;
	public GameObject Root;

	List<string> list_CardId;
	/// <summary>
	/// Pool size, fixed in Awake. When a card wraps from one end of the pool to the other, its id
	/// index shifts by this amount.
	/// </summary>
	int itemMaxCount;
	private int needCount;

	void OnDestroy()
	{
		Ins = null;
		itemPanel = null;
		triggerObj = null;
		bt_Root = null;
		card_Root = null;
		Root = null;
		list_Card.Clear();
	}

	public override void Init()
	{
		base.Init();

		if (GameUI_Con_HandBook.Ins.natureType == eCardNature.None)
		{
			card_Root.SetActive(false);
			DisplayBtRoot();

			GameUI_Handbook_MasterControl.Ins.OpenHandbookCollectBtRoot();
		}
		else
		{
			HideBtRoot();
			InitCardData(GameUI_Con_HandBook.Ins.natureType);
		}
	}

	public override void HideUI()
	{
		base.HideUI();
		if (Root.activeSelf)
			Root.SetActive(false);
	}

	public override void AppearUI()
	{
		base.AppearUI();
		if (!Root.activeSelf)
			Root.SetActive(true);
	}

	public void InitCardData(eCardNature type)
	{
		ResetListIndex();

		card_Root.SetActive(true);

		list_CardId = ClientCardData.Instance.dic_Handbook[type];

		// 已收集的宠物张数
		needCount = 0;
		for (int i = 0; i < list_CardId.Count; i++)
		{
			if (GameAlmanac.Instance.JudgeInGainTotal(list_CardId[i]))
			{
				needCount++;
			}
		}

		// Example: 7 of 20 ids collected gives "7/20".
		string str_Count = needCount.ToString() + "/" + list_CardId.Count.ToString();
		GameUI_Handbook_MasterControl.Ins.SetCollectCount(str_Count);

		if (list_CardId.Count >= 18)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}

		// 分帧加载
		StartCoroutine(SlowInitCardData());
	}

	// 分帧加载
	IEnumerator SlowInitCardData()
	{
		int count = list_CardId.Count;

		// Every pool slot is visited, and slots past the id count are hidden, so a short list
		// leaves the trailing cards inactive. The index set here is the value that CheckPos later
		// shifts.
		for (int i = 0; i < list_Card.Count; i++)
		{
			if (i <= (count - 1))
			{
				list_Card[i].InitCardData(list_CardId[i]);
				list_Card[i].gameObject.SetActive(true);
				list_Card[i].index = i;
			}
			else
			{
				list_Card[i].gameObject.SetActive(false);
			}

			// Yields after each card so that binding is spread over several frames.
			yield return 0;
		}

		yield return 0;
	}

	/// <summary>
	/// 列表排序为0索引及panel复位
	/// </summary>
	void ResetListIndex()
	{
		for (int i = 0; i < itemMaxCount; i++)
		{
			Vector3 pos = list_Card[i].transform.localPosition;
			// i / 3 is the row number, so cards 3, 4 and 5 sit one row spacing below the top row.
			// Only y is reset.
			pos.y = offect * (i / 3) * -1;
			list_Card[i].transform.localPosition = pos;
		}

		// The panel position and the clip offset return to zero together. A running SpringPanel is
		// stopped so it does not pull the panel back to where it had been scrolled.
		itemPanel.transform.localPosition = new Vector3(0, 0, -5);
		Vector4 offset = itemPanel.clipRange;
		offset.y = 0;
		itemPanel.clipRange = offset;
		SpringPanel sp = itemPanel.GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	void Awake()
	{
		Ins = this;
		itemMaxCount = list_Card.Count;
		// Needs at least four cards in list_Card.
		offect = list_Card[0].gameObject.transform.localPosition.y - list_Card[3].gameObject.transform.localPosition.y;

		Init();
	}

	void Update()
	{
		if (needChange==false)
			return;

		CheckPos();
	}

	// 检查位置
	void CheckPos()
	{
		GameObject gObj_First = list_Card[0].gameObject;
		GameObject gObj_Last = list_Card[itemMaxCount - 1].gameObject;
		// f3 is twice the pool's midpoint height relative to triggerObj, averaged from the first
		// and last card. Beyond ±186, the pool has drifted far enough to wrap a row.
		float f1 = gObj_First.transform.position.y - triggerObj.transform.position.y;
		float f2 = gObj_Last.transform.position.y - triggerObj.transform.position.y;
		float f3 = f1 + f2;

		// The pool sits low, meaning the view is scrolled toward the start, so the last three
		// cards move above the first.
		if (f3 < -186)
		{
			if (!Topest())
			{
				// 顶部
				for (int i = 0; i < 3; i++)
				{
					// 末位到第一位
					int t_index = itemMaxCount - 1;
					// Six row spacings and an index shift of itemMaxCount keep position and id in
					// step when the pool holds six rows of three. Example with 18 cards showing
					// ids 6–23: ids 23, 22 and 21 become 5, 4 and 3 at the front.
					list_Card[t_index].gameObject.transform.localPosition += new Vector3(0, offect * 6, 0);
					GameUI_Ctrl_HandbookCard t_item = list_Card[t_index];
					list_Card.RemoveAt(t_index);
					list_Card.Insert(0, t_item);
					t_item.index -= itemMaxCount;
					t_item.InitCardData(list_CardId[t_item.index]);
					if (t_item.gameObject.activeSelf == false)
						t_item.gameObject.SetActive(true);
				}
			}
		}
		else if (f3 > 186)
		{
			if (!Butest())
			{
				// 底部
				for (int i = 0; i < 3; i++)
				{
					// 首位到末位
					list_Card[0].gameObject.transform.localPosition -= new Vector3(0, offect * 6, 0);
					GameUI_Ctrl_HandbookCard t_item = list_Card[0];
					list_Card.RemoveAt(0);
					list_Card.Add(t_item);
					t_item.index += itemMaxCount;
					// Ids past the end hide the card. With 20 ids and 18 cards, the first wrap
					// gives 18, 19 and 20, and the card given 20 is hidden.
					if (t_item.index <= (list_CardId.Count - 1))
					{
						t_item.InitCardData(list_CardId[t_item.index]);
						if (t_item.gameObject.activeSelf == false)
							t_item.gameObject.SetActive(true);
					}
					else
					{
						t_item.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	bool Topest()
	{
		if (list_Card[0].index == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	bool Butest()
	{
		// Counts as the bottom once the last card's index reaches the final id, including cards
		// hidden past it.
		if (list_Card[itemMaxCount-1].index >= (list_CardId.Count-1))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	void DisplayBtRoot()
	{
		bt_Root.SetActive(true);
	}

	void HideBtRoot()
	{
		bt_Root.SetActive(false);
	}

	void ClickChooseCardNature(GameObject ob)
	{
		// The nature number is the second underscore-separated part of the clicked object's name,
		// so a name like "bt_2" selects nature 2. A name with no underscore throws.
		eCardNature natureType = (eCardNature)Int32.Parse(ob.name.Split('_')[1]);

		HideBtRoot();

		InitCardData(natureType);

		// Stored so that a later Init reopens this nature directly.
		GameUI_Con_HandBook.Ins.natureType = natureType;

		GameUI_Handbook_MasterControl.Ins.OpenHandbookCollectBtRoot();
	}

	/// <summary>
	/// Goes back to the nature buttons and leaves natureType and the pool's bound data as they are.
	/// </summary>
	public void RetrunNatureUI()
	{
		DisplayBtRoot();
		card_Root.SetActive(false);
	}
}
