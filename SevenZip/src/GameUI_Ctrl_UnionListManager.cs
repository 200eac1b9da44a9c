/*
 * Ranked guild list built on the same seven-row recycling as the search panel, with a 938-unit
 * step. Init takes ServerGuild's sorted guild list, writes each guild's 1-based rank into it,
 * resets the scroll and binds the pooled rows. Union keeps the pool order and list the on-screen
 * order. Update runs CheckPos only while at least seven guilds exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_UnionListManager : MonoBehaviour 
{
	public List<GameUI_Ctrl_UnionList> Union;
	public List<GameUI_Ctrl_UnionList> list;
	public GameObject triggerObj;
	public bool needChange;
	public bool openOver;
	public List<ServerGuildCtrl> serverGuildList;
	public UITable table;
	/// <summary>
	/// Set to null on every Init, and released in Clear.
	/// </summary>
	public GameUI_Ctrl_UnionList nowChip;
	public UILabel emptyTag;
	
	public void Init()
	{
		serverGuildList = ServerGuild.Instance.GetSortGuildList();
		for(int i = 0; i < serverGuildList.Count; i++)
		{
			// Rank follows the sort order, so the first guild gets 1 and the seventh gets 7.
			serverGuildList[i].guildRank = (i + 1);
		}

		if(serverGuildList.Count == 0)
		{
			emptyTag.gameObject.SetActive(true);
			emptyTag.enabled = true;
		}
		else
		{
			emptyTag.gameObject.SetActive(false);
			emptyTag.enabled = false;
		}

		if(serverGuildList.Count >= 7)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int length = serverGuildList.Count;//当前显示项的数量
		//pos
		gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, 0);
		//rang
		Vector4 tempvector4 = gameObject.GetComponent<UIPanel>().clipRange;
		// The clip offset resets to -11 here, while the search panel uses 0.
		tempvector4.y = -11;
		gameObject.GetComponent<UIPanel>().clipRange = tempvector4;
		for(int i = 0; i < Union.Count;i ++)
		{
			list[i] = Union[i];
			Union[i].index = Union[i].baseIndex;
			if(i <= length-1)
			{
				Union[i].UnionID = serverGuildList[i].guildId;
				Union[i].Init();
				Union[i].gameObject.SetActive(true);
			}
			else
			{
				Union[i].gameObject.SetActive(false);	
			}
		}
		table.repositionNow = true;
		table.sorted = false;
		//刷新后本地点击置为空
		if(nowChip != null)
		{
			nowChip = null;
		}
	}
	
	/// <summary>
	/// Releases every row and the emptyTag reference. Init reads both the lists and emptyTag, so
	/// they must be assigned again before Init is used.
	/// </summary>
	public void Clear()
	{
		for(int i = 0; i < Union.Count;i++)
		{
			Union[i].Clear();
			Union[i] = null;
		}
		Union.Clear();
		for(int i = 0; i < list.Count;i++)
		{
			list[i].Clear();
			list[i] = null;
		}
		list.Clear();
		emptyTag = null;
		if(nowChip != null)
		{
			nowChip.Clear();
		}
		nowChip = null;
	}

	void Update () 
	{
		if(needChange)
		{
			CheckPos();
		}
	}
	
	/// <summary>
	/// Works like the search panel's CheckPos with a 938 step. The downward move has no extra index
	/// check, and relies only on Butest.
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
					list[6].gameObject.transform.localPosition += (new Vector3(0, 938, 0));
					GameUI_Ctrl_UnionList temp = list[6];
					list.RemoveAt(6);
					list.Insert(0, temp);
					temp.index -= 7;
					temp.UnionID = serverGuildList[temp.index].guildId;
					temp.Init();
				}
			}
		}
		else if(juli3 >150)
		{
			if(!Butest())
			{
				{
					list[0].gameObject.transform.localPosition -= (new Vector3(0, 938, 0));
					GameUI_Ctrl_UnionList temp = list[0];
					list.RemoveAt(0);
					list.Add(temp);
					temp.index += 7;
					temp.UnionID = serverGuildList[temp.index].guildId;
					temp.Init();
				}
			}
		}
	}
	
	public bool Topest()//上面是不是0
	{
		if(list[0].index == 0)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True only when the bottom row's index equals the last position in serverGuildList.
	/// </summary>
	public bool Butest()//下面是不是满了
	{
		if(list[6].index == serverGuildList.Count - 1)
		{
			return true;
		}
		return false;
	}
	
	public void Over()
	{
		openOver = true;
	}

	/// <summary>
	/// Rebinds the visible rows so their join or cancel buttons match the current applyList.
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
