using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton mapping a level string to an array of cumulative exp totals, one column per quality.
/// </summary>
public class ClientCardExp : ClientDataBase
{
	private string configKey;

	private static ClientCardExp instance;

	public Dictionary<string, int[]> dic;

	public static ClientCardExp Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientCardExp();
			}
			return instance;
		}
	}

	private ClientCardExp()
	{
	}

	public override void LoadConfig()
	{
		TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
		if (!GameTools.MD5Right(configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
		}
		else
		{
			dic = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(textAsset.text);
		}
	}

	public override void Init()
	{
		InitData.Instance.clientDataList.Add(this);
		configKey = "pet_level_md5";
	}

	/// <summary>
	/// Exp from this level to the next is the difference of the cumulative totals. At the last
	/// level there is no next row, so it returns int.MaxValue.
	/// </summary>
	public int GetNeedExp(QuType quality, int level)
	{
		int currentAllExp = GetAllExp(quality, level);
		if (dic.ContainsKey((level + 1).ToString()))
		{
			int allExp = GetAllExp(quality, level + 1);
			return allExp - currentAllExp;
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Climbs from level while the next level's total is strictly below exp, so exp equal to a
	/// total does not level up. Returns the highest level reached if the loop finishes. A missing level
	/// key throws.
	/// </summary>
	public int GetLevel(QuType quality, int level, int exp)
	{
		int result = level;
		int count = dic.Keys.Count;
		for (int i = level; i < count; i++)
		{
			if (GetAllExp(quality, result + 1) < exp)
			{
				result++;
				continue;
			}
			return result;
		}
		return result;
	}

	/// <summary>
	/// Quality is 1-based: quality 1 reads column 0. The level key must exist.
	/// </summary>
	public int GetAllExp(QuType quality, int level)
	{
		int column = (int)quality - 1;
		return dic[level.ToString()][column];
	}
}
