/*
 * Unity component holding a gift list as a singleton: the first Instance access creates a
 * GameObject kept across scene loads and attaches the component. ServerGiftCtrl is one gift
 * record.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerGiftData : MonoBehaviour
{
	private static ServerGiftData instance;

	/// <summary>
	/// 礼物列表
	/// </summary>
	public List<ServerGiftCtrl> datas;
	
	private ServerGiftData()
	{
	}

	public static ServerGiftData Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("ServerGiftData");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<ServerGiftData>();
				
			}
			return instance;
		}
	}

}
public class ServerGiftCtrl
{
	public int roleid;
	public int receive_time;
	public string item;
	public int send_time;
}
