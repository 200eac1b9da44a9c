/*
 * Guild search panel that shows its results through a fixed pool of row objects and recycles them
 * while scrolling. FindUnion checks the input and calls InitFindList, which queries ServerGuild by
 * name, resets the panel position and clip, and binds each pooled row to the result at its
 * position. unions keeps the pool in its original order, while list holds the same rows in
 * on-screen order, with list[0] at the top and list[6] at the bottom. With seven or more results,
 * Update runs CheckPos each frame and moves an edge row 952 units to the other end, rebinding it
 * to the entry seven places away.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_UnionFindManager : MonoBehaviour 
{
	/// <summary>
	/// InitFindList writes list by index, so list must have at least as many slots as unions.
	/// </summary>
	public List<GameUI_Ctrl_UnionFind> unions;
	public List<GameUI_Ctrl_UnionFind> list;
	public GameObject triggerObj;
	public bool needChange;
	public bool openOver;
	public List<ServerGuildCtrl> GuildInfoList;
	public UITable table;
	public UILabel emptyTag;
	public UIInput FindUnionInput;
	public GameObject FindPanel;
	public GameObject Btn_ComeBack;

	public void Clear()
	{
		for(int i = 0; i < unions.Count;i++)
		{
			unions[i].Clear();
			unions[i] = null;
		}
		unions.Clear();
		for(int i = 0; i < list.Count;i++)
		{
			list[i].Clear();
			list[i] = null;
		}
		list.Clear();
		FindUnionInput.text = string.Empty;
		Btn_ComeBack.SetActive(false);
	}

	public void Init()
	{
		FindPanel.SetActive(true);
		table.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each row's index is reset to its baseIndex, so recycled rows start again from their first
	/// positions. needChange is set only with seven or more results, because CheckPos reads list[0]
	/// through list[6].
	/// </summary>
	public void InitFindList()
	{
		GuildInfoList = ServerGuild.Instance.GetGuildListByName(FindUnionInput.text);
		if(GuildInfoList.Count == 0)
		{
			emptyTag.gameObject.SetActive(true);
		}
		else
		{
			emptyTag.gameObject.SetActive(false);
		}

		if(GuildInfoList.Count >= 7)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int length = GuildInfoList.Count;//当前显示项的数量
		//pos
		gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, 0);
		//rang
		Vector4 tempvector4 = gameObject.GetComponent<UIPanel>().clipRange;
		tempvector4.y = 0;
		gameObject.GetComponent<UIPanel>().clipRange = tempvector4;
		for(int i = 0; i < unions.Count;i ++)
		{
			list[i] = unions[i];
			unions[i].index = unions[i].baseIndex;
			// With 3 results, rows 0 to 2 are bound and shown, and the rest are hidden.
			if(i <= length-1)
			{
				unions[i].UnionID = GuildInfoList[i].guildId;
				unions[i].Init();
				unions[i].gameObject.SetActive(true);
			}
			else
			{
				unions[i].gameObject.SetActive(false);	
			}
		}
		table.repositionNow = true;
		table.sorted = false;
	}

	void Update () 
	{
		if(needChange)
		{
			CheckPos();
		}
	}

	/// <summary>
	/// Adds the vertical offsets of the top and bottom rows from triggerObj. Below -150, the bottom
	/// row moves up 952 and becomes the top, taking index minus 7, unless the top row already shows
	/// entry 0. Above 150, the top row moves down 952 and becomes the bottom, taking index plus 7.
	/// For example, with rows at indices 0 to 6, the top row becomes 7.
	/// </summary>
	public void CheckPos()
	{
		//数据获取
		GameObject fang = list[0].gameObject;
		GameObject jiao = list[6].gameObject;
		float juli1 = fang.transform.position.y - triggerObj.transform.position.y;
		float juli2 = jiao.transform.position.y - triggerObj.transform.position.y;
		float juli3 = juli1 + juli2;
		if(juli3 < -150 )
		{
			if(!Topest())
			{
				{
					list[6].gameObject.transform.localPosition += (new Vector3(0, 952, 0));
					GameUI_Ctrl_UnionFind temp = list[6];
					list.RemoveAt(6);
					list.Insert(0, temp);
					temp.index -= 7;
					temp.UnionID = GuildInfoList[temp.index].guildId;
					temp.Init();
				}
			}
		}
		else if(juli3 >150)
		{
			if(!Butest())
			{
				{
					GameUI_Ctrl_UnionFind temp = list[0];
					// With 10 results and the top row at index 3, 3 + 7 = 10 is not less than 10,
					// so nothing moves.
					if(temp.index + 7 >= GuildInfoList.Count)
						return;
					list[0].gameObject.transform.localPosition -= (new Vector3(0, 952, 0));
					list.RemoveAt(0);
					list.Add(temp);
					temp.index += 7;
					temp.UnionID = GuildInfoList[temp.index].guildId;
					temp.Init();
				}
			}
		}
	}

	/// <summary>
	/// True when the top row shows the first result, which stops scrolling upward.
	/// </summary>
	public bool Topest()//最上面的是不是0
	{
		if(list[0].index == 0)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when the bottom row is at or past the last result.
	/// </summary>
	public bool Butest()//最下面的是不是满了
	{
		if(list[6].index >= GuildInfoList.Count - 1)
		{
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Only sets openOver, which this class does not read.
	/// </summary>
	public void Over()
	{
		openOver = true;
	}
	
	/// <summary>
	/// Empty input shows a popup and leaves the panel as it was. Otherwise the results table
	/// replaces the search panel and the back button appears.
	/// </summary>
	void FindUnion()
	{
		UnityEngine.Debug.Log("FindUnion:" + FindUnionInput.text);
		if(FindUnionInput.text == string.Empty)
		{
			//弹出通知
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Guild name searched can not be empty!");		
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		InitFindList();
		table.gameObject.SetActive(true);
		Btn_ComeBack.SetActive(true);
		FindPanel.SetActive(false);

	}

	void FindUnionComeBack()
	{
		Debug.Log("FindUnionComeBack");
		table.gameObject.SetActive(false);
		Btn_ComeBack.SetActive(false);
		FindPanel.SetActive(true);
		emptyTag.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the search text and hides the search panel; Init shows it again on the next opening.
	/// </summary>
	void OnDisable()
	{
		FindUnionInput.text = string.Empty;
		Btn_ComeBack.SetActive(false);
		emptyTag.gameObject.SetActive(false);
		FindPanel.SetActive(false);

	}

	/// <summary>
	/// Rebinds only the visible rows, so their buttons reflect the current applyList.
	/// </summary>
	public void UpdateBtnState()
	{
		for(int i = 0; i < list.Count; i++)
		{
			if(list[i].gameObject.activeSelf)
			{
				list[i].Init();
			}
		}
	}
}
