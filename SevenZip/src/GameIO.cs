/*
 * Lazily created singleton cache of GameObjects, keyed by ResourcesType and then by string id.
 * AddRes makes the inner dictionary on demand, and GetRes returns null when either key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameIO {

	private static GameIO ins;

	private Dictionary<ResourcesType,Dictionary<string,GameObject>> dic;
	
	GameIO()
	{
		
	}
	
	public static GameIO Ins
	{
		get
		{
			if(ins == null)
			{
				ins = new GameIO();
				
				ins.dic = new Dictionary<ResourcesType,Dictionary<string,GameObject>>();
			}
			return ins;
		}
	}
	
	public GameObject GetRes(ResourcesType type,string id)
	{
		if(dic.ContainsKey(type) && dic[type].ContainsKey(id))
		{
			return dic[type][id];
		}
		return null;
	}
	
	public void AddRes(ResourcesType type,string id,GameObject obj)
	{
		if(!(dic.ContainsKey(type)))
		{
			dic.Add(type,new Dictionary<string,GameObject>());
		}
		// Adding an id that is already present under the same type throws ArgumentException.
		dic[type].Add(id,obj);
	}
	
	public void ClearAll()
	{
		dic.Clear();
	}
}
