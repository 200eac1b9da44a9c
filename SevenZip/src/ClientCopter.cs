/*
 * Keeps the tower tables in one lazily created instance. Init sets four asset keys and registers
 * the instance; LoadConfig then loads those assets in order, checking each with
 * GameTools.MD5Right. A failed check shows the re-login dialog, calls InitCallBack and loads
 * nothing further. The monster array is kept as loaded. The award and group tables are reshaped
 * into pointDic and towerGroupDic, and the last asset fills propertyAddValArray.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientCopter : ClientDataBase
{
	private static ClientCopter instance;

	private string configKey1;

	private string configKey2;

	private string configKey3;

	private string configKey4;

	public ClientCopterCtrl[] monsterDatas;

	public int[] propertyAddValArray;

	public Dictionary<string, List<int>> towerGroupDic;

	public Dictionary<string, List<string>> pointDic;

	public static ClientCopter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientCopter();
			}
			return instance;
		}
	}

	private ClientCopter()
	{
	}

	public override void Init()
	{
		configKey1 = "tower_monster_md5";
		configKey2 = "tower_award_md5";
		configKey3 = "tower_bonus_group_type_md5";
		configKey4 = "tower_markup_md5";
		InitData.Instance.clientDataList.Add(this);
	}

	public override void LoadConfig()
	{
		TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey1);
		if (!GameTools.MD5Right(configKey1, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		monsterDatas = JsonUtil.DeserializeObject<ClientCopterCtrl[]>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey2);
		if (!GameTools.MD5Right(configKey2, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		// Used only to build pointDic; the parsed dictionary itself is not kept.
		Dictionary<string, string[]> tower5AwardDic = JsonUtil.DeserializeObject<Dictionary<string, string[]>>(textAsset.text);
		InitPointData(tower5AwardDic);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey3);
		if (!GameTools.MD5Right(configKey3, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		Dictionary<string, Dictionary<string, int>> towerGroupList = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, int>>>(textAsset.text);
		InitGroupData(towerGroupList);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey4);
		if (!GameTools.MD5Right(configKey4, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
		}
		else
		{
			propertyAddValArray = JsonUtil.DeserializeObject<int[]>(textAsset.text);
		}
	}

	/// <summary>
	/// Collects the values under group30, group50, group70 and groupGreaterThan70 across every
	/// inner dictionary into four lists, in the outer dictionary's enumeration order. The last list
	/// is stored under "group100". Other keys are ignored, and all four keys are added even when a
	/// list is empty.
	/// </summary>
	public void InitGroupData(Dictionary<string, Dictionary<string, int>> towerGroupList)
	{
		towerGroupDic = new Dictionary<string, List<int>>();
		List<int> group30List = new List<int>();
		List<int> group50List = new List<int>();
		List<int> group70List = new List<int>();
		List<int> group100List = new List<int>();
		Dictionary<string, Dictionary<string, int>>.ValueCollection values = towerGroupList.Values;
		foreach (Dictionary<string, int> item in values)
		{
			foreach (KeyValuePair<string, int> entry in item)
			{
				if (entry.Key.Equals("group30"))
				{
					group30List.Add(entry.Value);
				}
				else if (entry.Key.Equals("group50"))
				{
					group50List.Add(entry.Value);
				}
				else if (entry.Key.Equals("group70"))
				{
					group70List.Add(entry.Value);
				}
				else if (entry.Key.Equals("groupGreaterThan70"))
				{
					group100List.Add(entry.Value);
				}
			}
		}
		towerGroupDic.Add("group30", group30List);
		towerGroupDic.Add("group50", group50List);
		towerGroupDic.Add("group70", group70List);
		towerGroupDic.Add("group100", group100List);
	}

	/// <summary>
	/// Takes elements 1 and 2 of every award array into point30 and point45, e.g. ["a","b","c"]
	/// adds "b" and "c". Element 0 is not used, and an array shorter than three throws.
	/// </summary>
	public void InitPointData(Dictionary<string, string[]> tower5AwardDic)
	{
		pointDic = new Dictionary<string, List<string>>();
		List<string> point30List = new List<string>();
		List<string> point45List = new List<string>();
		Dictionary<string, string[]>.ValueCollection values = tower5AwardDic.Values;
		foreach (string[] item in values)
		{
			point30List.Add(item[1]);
			point45List.Add(item[2]);
		}
		pointDic.Add("point30", point30List);
		pointDic.Add("point45", point45List);
	}

	/// <summary>
	/// A fixed table: 2 costs 3, 10 costs 15, 20 costs 30, and any other value returns 0.
	/// </summary>
	public int GetCostEnergyToExchangeProperty(int propertyVal)
	{
		switch (propertyVal)
		{
		case 2:
			return 3;
		case 10:
			return 15;
		case 20:
			return 30;
		default:
			return 0;
		}
	}
}
