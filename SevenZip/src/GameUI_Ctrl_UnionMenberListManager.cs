/*
 * Guild member list using the same seven-row recycling as the guild lists, with a 756-unit step.
 * Init takes ServerGuild's sorted member list, resets the scroll and binds each pooled row's
 * PlayerID to the member at its position. Union keeps the pool order and list the on-screen order,
 * with list[0] at the top. Update runs CheckPos only while there are at least seven members.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_UnionMenberListManager : MonoBehaviour 
{
	public List<GameUI_Ctrl_UnionMenberList> Union;
	public List<GameUI_Ctrl_UnionMenberList> list;
	public GameObject triggerObj;
	public bool needChange;
	public bool openOver;
	public List<ServerGuildBodyCtrl> UnionPlayerList;
	public UITable table;
	/// <summary>
	/// Set to null on every Init and released in Clear; not otherwise used here.
	/// </summary>
	public GameUI_Ctrl_UnionList nowChip;
	public UILabel emptyTag;
	
	public void Init()
	{
		//为成员排序
		UnionPlayerList = ServerGuild.Instance.GetSortGuildBodyList();

		// Only the label's enabled flag is toggled, not its GameObject.
		if(UnionPlayerList.Count == 0)
		{
			//显示没有成员
			emptyTag.enabled = true;
		}
		else
		{
			emptyTag.enabled = false;
		}

		if(UnionPlayerList.Count >= 7)
		{
			needChange = true;
		}
		else
		{
			needChange = false;
		}
		int length = UnionPlayerList.Count;//当前显示项的数量
		//pos
		gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, 0);
		//rang
		Vector4 tempvector4 = gameObject.GetComponent<UIPanel>().clipRange;
		tempvector4.y = -11;
		gameObject.GetComponent<UIPanel>().clipRange = tempvector4;
		for(int i = 0; i < Union.Count;i ++)
		{
			list[i] = Union[i];
			Union[i].index = Union[i].baseIndex;
			if(i <= length-1)
			{
				Union[i].PlayerID = UnionPlayerList[i].playerId;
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
	/// With 9 members and rows at indices 0 to 6, scrolling past +150 moves the top row down 756
	/// and rebinds it to index 7. Going past -150 reverses this while the top row's index is above
	/// 0.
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
					list[6].gameObject.transform.localPosition += (new Vector3(0, 756, 0));
					GameUI_Ctrl_UnionMenberList temp = list[6];
					list.RemoveAt(6);
					list.Insert(0, temp);
					temp.index -= 7;
					temp.PlayerID = UnionPlayerList[temp.index].playerId;
					temp.Init();
				}
			}
		}
		else if(juli3 >150)
		{
			if(!Butest())
			{
				{
					list[0].gameObject.transform.localPosition -= (new Vector3(0, 756, 0));
					GameUI_Ctrl_UnionMenberList temp = list[0];
					list.RemoveAt(0);
					list.Add(temp);
					temp.index += 7;
					temp.PlayerID = UnionPlayerList[temp.index].playerId;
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
	/// True only when the bottom row's index equals the last member position.
	/// </summary>
	public bool Butest()//下面是不是满了
	{
		if(list[6].index == UnionPlayerList.Count - 1)
		{
			return true;
		}
		return false;
	}
	
	public void Over()
	{
		openOver = true;
	}
}
