/*
 * Holds the battle tables as one lazily created instance. Init sets six asset keys and adds the
 * instance to InitData.Instance.clientDataList, so it must run before LoadConfig reads those keys.
 * LoadConfig loads the assets from the shared bundle in a fixed order, checks each with
 * GameTools.MD5Right and deserializes it into its field. A failed check shows the re-login dialog
 * and loads no later asset. Lookups turn ids such as "Ba10002" and "Ba10002_3" into array indexes
 * into datas and each battle's field array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientBattleData : ClientDataBase
{
	private string configKey;

	private string assistance_configKey;

	private string elite_battle_configKey;

	private string gold_battle_configKey;

	private string flash_match_configKey;

	private string flashy_match_price_configKey;

	private static ClientBattleData instance;

	/// <summary>
	/// Indexed by battle number minus 10000, so the JSON array order must match the battle ids.
	/// </summary>
	private ClientBattleCtrl[] datas;

	/// <summary>
	/// Read only through GetAssistance, which returns null for an unknown key.
	/// </summary>
	private Dictionary<string, string[]> assistance_Datas;

	public Dictionary<string, ClientEliteBattleCtrl> elite_Datas;

	public Dictionary<string, ClientGoldBattleCtrl> gold_Datas;

	public Dictionary<string, ClientFlashyMatchCtrl> flashy_Datas;

	public List<int> flashy_Price;

	public static ClientBattleData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientBattleData();
			}
			return instance;
		}
	}

	private ClientBattleData()
	{
	}

	public override void LoadConfig()
	{
		TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
		// On a failed check the dialog is shown, InitCallBack runs and the early return leaves
		// every later table unloaded, while tables already read stay set.
		if (!GameTools.MD5Right(configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		datas = JsonUtil.DeserializeObject<ClientBattleCtrl[]>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(assistance_configKey);
		if (!GameTools.MD5Right(assistance_configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		assistance_Datas = JsonUtil.DeserializeObject<Dictionary<string, string[]>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(elite_battle_configKey);
		if (!GameTools.MD5Right(elite_battle_configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		elite_Datas = JsonUtil.DeserializeObject<Dictionary<string, ClientEliteBattleCtrl>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(gold_battle_configKey);
		if (!GameTools.MD5Right(gold_battle_configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		gold_Datas = JsonUtil.DeserializeObject<Dictionary<string, ClientGoldBattleCtrl>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(flash_match_configKey);
		if (!GameTools.MD5Right(flash_match_configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		flashy_Datas = JsonUtil.DeserializeObject<Dictionary<string, ClientFlashyMatchCtrl>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(flashy_match_price_configKey);
		if (!GameTools.MD5Right(flashy_match_price_configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else
		{
			flashy_Price = JsonUtil.DeserializeObject<List<int>>(textAsset.text);
		}
	}

	public override void Init()
	{
		configKey = "dungeon_md5";
		assistance_configKey = "external_assistance_md5";
		elite_battle_configKey = "elite_battle_md5";
		gold_battle_configKey = "gold_stage_md5";
		flash_match_configKey = "magnificent_match_md5";
		flashy_match_price_configKey = "magnificent_match_price_md5";
		InitData.Instance.clientDataList.Add(this);
	}

	/// <summary>
	/// Every "Ba" is stripped and 10000 subtracted, e.g. "Ba10002" gives 2 and returns datas[2]; an
	/// index at or past the end returns null, and text that is not a number makes int.Parse throw.
	/// </summary>
	public ClientBattleCtrl GetClientBattleCtrl(string id)
	{
		string battleNumber = id.Replace("Ba", string.Empty);
		int index = int.Parse(battleNumber);
		index -= 10000;
		if (datas.Length > index)
		{
			return datas[index];
		}
		return null;
	}

	public ClientFieldCtrl GetClientFieldCtrl(string battleId, string fieldId)
	{
		ClientBattleCtrl clientBattleCtrl = GetClientBattleCtrl(battleId);
		if (clientBattleCtrl != null)
		{
			return clientBattleCtrl.GetField(fieldId);
		}
		return null;
	}

	/// <summary>
	/// Builds a short id and the field name, e.g. "Ba10002_3" gives id "2_3" and the name of
	/// field[2] in battle 2. The full fieldId is passed on because GetField reads only the part
	/// after the underscore; a missing battle or field leaves null and reading fieldName throws.
	/// </summary>
	public ClientFieldInfo GetClientFieldCtrl(string fieldId)
	{
		string[] parts = fieldId.Split('_');
		string battleNumber = parts[0].Replace("Ba", string.Empty);
		ClientFieldInfo clientFieldInfo = new ClientFieldInfo();
		clientFieldInfo.id = (int.Parse(battleNumber) - 10000).ToString() + "_" + parts[1];
		clientFieldInfo.fieldName = GetClientFieldCtrl(parts[0], fieldId).fieldName;
		return clientFieldInfo;
	}

	/// <summary>
	/// Uses the same two-step lookup, so an unknown battle or field throws instead of returning a
	/// count.
	/// </summary>
	public int GetMaxCount(string battleId, string fieldId)
	{
		return GetClientFieldCtrl(battleId, fieldId).dayCount;
	}

	public string[] GetAssistance(string key)
	{
		if (assistance_Datas.ContainsKey(key))
		{
			return assistance_Datas[key];
		}
		return null;
	}
}
