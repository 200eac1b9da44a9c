/*
 * Builds and refreshes a grid of item tiles from GameItemData.Instance.datas, spreading the work
 * over frames. Init and Refreash queue one UIItem per data key, holding the key and its slot. Each
 * Update takes at most one entry from the initial queue and one from the refresh queue and hands
 * it to MakeItem, which reuses the tile at that slot or instantiates a new one from baseObj. Once
 * the refresh queue is empty, Update destroys one surplus tile per frame. Clear sets a flag that
 * stops Update for good.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameUI_Ctrl_ItemManager : MonoBehaviour {
	public GameObject baseObj;
	public Transform rootObjTran;
	public UITable table;
	public Shader shader;

	public UIDraggablePanel drag;
	public GameUI_Ctrl_Item nowItem;

	public UILabel itemName;
	public UILabel itemDesc;
	public GameObject detail;

	public float startX;
	public float startY;
	public float offX;
	public float offY;

	/// <summary>
	/// Set by Clear; once true, Update returns at once, so any entries still queued are never
	/// processed.
	/// </summary>
	private bool close = false;

	public List<GameUI_Ctrl_Item> itemList = new List<GameUI_Ctrl_Item>();
	public List<UIItem> uiItemList = new List<UIItem>();
	public List<UIItem> uiUpdateList = new List<UIItem>();
	/// <summary>
	/// Tiles in this list are destroyed only after uiUpdateList is empty, so the kept tiles are
	/// rewritten before the surplus ones disappear.
	/// </summary>
	public List<GameUI_Ctrl_Item> removeList = new List<GameUI_Ctrl_Item>();


	public void Init()
    {
		
		nowItem = null;
		int count = 0;
		foreach(string id in GameItemData.Instance.datas.Keys)
        {
			UIItem item = new UIItem();
			item.itemId = id;
			// The slot is the key's position in the dictionary's enumeration order.
			item.index = count;
			uiItemList.Add(item);
			count++;
        }
    }

    private void Update()
    {
		if(close)
        {
			return;
        }
		if(uiItemList.Count!=0)
        {
			UIItem item = uiItemList[0];
			uiItemList.RemoveAt(0);
			MakeItem(item.itemId, item.index);
        }
		if (uiUpdateList.Count != 0)
        {
			UIItem item = uiUpdateList[0];
			uiUpdateList.RemoveAt(0);
			MakeItem(item.itemId, item.index);
        }
		// Only one surplus tile is destroyed per frame, and only once no refresh work is pending.
		if(uiUpdateList.Count==0)
        {
			if (removeList.Count != 0)
			{
				GameUI_Ctrl_Item item = removeList[0];
				removeList.RemoveAt(0);
				Destroy(item.gameObject);
				itemList.Remove(item);
			}
		}
    }
    public void Clear()
    {
		close = true;

		baseObj = null;
		rootObjTran = null;
		shader = null;
		drag = null;
		itemName = null;
		itemDesc = null;
		detail = null;
		for (int i = 0; i < itemList.Count; i++)
        {
			itemList[i].Clear();
			itemList[i] = null;
        }
		itemList.Clear();
		if(nowItem!=null)
        {
			nowItem.Clear();
        }
		nowItem = null;
		
    }

    public void Refreash()
	{
	
		int count = 0;
		uiUpdateList.Clear();
		foreach (string id in GameItemData.Instance.datas.Keys)
		{
			UIItem item = new UIItem();
			item.itemId = id;
			item.index = count;
			uiUpdateList.Add(item);
			count++;
		}
		removeList.Clear();
		// With 7 tiles and 5 keys, tiles 5 and 6 are queued for removal.
		if(itemList.Count > GameItemData.Instance.datas.Count)
        {
			for (int i = GameItemData.Instance.datas.Count; i < itemList.Count; i++)
			{
				removeList.Add(itemList[i]);
			}
		}

		

	}

	public void MakeItem(string id,int index)
    {
		// Reuses an existing tile when one already occupies this slot; otherwise a new tile is
		// appended, so slots must arrive in increasing order to line up with itemList.
		if (itemList.Count > index)
		{
			itemList[index].id = id;
			itemList[index].index = index;

			itemList[index].Init();
		}
		else
		{
			GameObject obj = (GameObject)GameObject.Instantiate(baseObj);
			obj.SetActive(true);
			obj.transform.parent = rootObjTran;
			obj.transform.localScale = new Vector3(1, 1, 1);
			// Four tiles per row: index 6 gives row 1 and column 2, placed at (startX + 2*offX,
			// startY + offY).
			int row = Mathf.FloorToInt(index / 4.0f);
			int vear = index - (4 * row);
			obj.transform.localPosition = new Vector3(startX + vear * offX, startY + row * offY, 0);
			GameUI_Ctrl_Item cur = obj.GetComponent<GameUI_Ctrl_Item>();
			itemList.Add(cur);
			cur.id = id;
			cur.index = index;
			cur.Init();
			// ClickItem parses the slot back out of this name.
			obj.name = "item" + index.ToString();
		}


	}
	//图片被召唤了以后的回调
	public void ClickItem(GameObject obj)
    {
		GameUI_Ctrl_Item cur = obj.GetComponent<GameUI_Ctrl_Item>();
		// Substring(4) drops the "item" prefix, so "item6" yields slot 6.
		int index = int.Parse(cur.name.Substring(4));
		if(GameItemData.Instance.datas.ContainsKey(cur.id))
        {
			itemName.text = GameItemData.Instance.datas[cur.id].name;
			itemDesc.text = GameItemData.Instance.datas[cur.id].desc;
			detail.SetActive(true);
			nowItem = itemList[index];
		}
		
	}
	//设置选中的道具
	public void SetChooseItem(string id)
    {
		foreach (GameUI_Ctrl_Item item in itemList)
		{
			// The scan stops at the first tile whose itemId is empty, so tiles after it are not
			// checked.
			if (item.itemId.Equals(string.Empty))
			{
				break;
			}
			if(item.itemId.Equals(id))
            {
				nowItem = item;
				nowItem.AppearTag();
				break;
			}
		}
    }
	public void ClickDetail(GameObject obj)
    {
		// The clicked object is a child of the tile. datas is indexed without a key check, so
		// cur.id must be present.
		GameUI_Ctrl_Item cur = obj.gameObject.transform.parent.gameObject.GetComponent<GameUI_Ctrl_Item>();
		itemName.text = GameItemData.Instance.datas[cur.id].name;
		itemDesc.text = GameItemData.Instance.datas[cur.id].desc;
		detail.SetActive(true);
		
	}
	public void CloseDetail()
    {
		detail.SetActive(false);
    }
}

public class UIItem
{
	public string itemId;
	public int index;
}
