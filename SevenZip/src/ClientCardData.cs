/*
 * Keeps the card tables in one lazily created instance. LoadConfig loads the card dictionary and
 * checks it with GameTools.MD5Right; a failed check shows the re-login dialog, calls InitCallBack
 * and stops. Otherwise it builds dic_Handbook from dic, then loads the partner map with no check.
 * The partner map stores each card's partners as one comma-separated string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientCardData : ClientDataBase
{
	private string configKey;

	private string partnerConfigKey;

	private static ClientCardData instance;

	public Dictionary<string, ClientCardCtrl> dic;

	public Dictionary<eCardNature, List<string>> dic_Handbook;

	public Dictionary<string, string> dic_partner;

	public static ClientCardData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientCardData();
			}
			return instance;
		}
	}

	private ClientCardData()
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
			return;
		}
		dic = JsonUtil.DeserializeObject<Dictionary<string, ClientCardCtrl>>(textAsset.text);
		InitHandBookData();
		textAsset = (TextAsset)InitData.Instance.bundle.Load(partnerConfigKey);
		dic_partner = JsonUtil.DeserializeObject<Dictionary<string, string>>(textAsset.text);
	}

	public override void Init()
	{
		InitData.Instance.clientDataList.Add(this);
		configKey = "pet_md5";
		partnerConfigKey = "card_partner_md5";
	}

	/// <summary>
	/// Splits the stored string, e.g. "c1,c2" gives ["c1", "c2"]; an unknown card gives an empty
	/// array, not null.
	/// </summary>
	public string[] GetPartnerList(string cardId)
	{
		if (dic_partner.ContainsKey(cardId))
		{
			return dic_partner[cardId].Split(',');
		}
		return new string[0];
	}

	public bool WasHavePartner(string cardId)
	{
		if (dic_partner.ContainsKey(cardId))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns null, and logs the id, for a null or unknown id.
	/// </summary>
	public ClientCardCtrl GetClientCardCtrl(string id)
	{
		if (id != null && dic.ContainsKey(id))
		{
			return dic[id];
		}
		Debug.Log("have null id " + id);
		return null;
	}

	/// <summary>
	/// Groups every card id under its nature, cast from the int field to eCardNature, and then
	/// sorts each group with CompareCardByQuality.
	/// </summary>
	private void InitHandBookData()
	{
		dic_Handbook = new Dictionary<eCardNature, List<string>>();
		foreach (string key in dic.Keys)
		{
			eCardNature nature = (eCardNature)dic[key].nature;
			if (!dic_Handbook.ContainsKey(nature))
			{
				dic_Handbook.Add(nature, new List<string>());
			}
			dic_Handbook[nature].Add(key);
		}
		foreach (KeyValuePair<eCardNature, List<string>> item in dic_Handbook)
		{
			item.Value.Sort(CompareCardByQuality);
		}
	}

	/// <summary>
	/// Compares str2 with str1, which puts higher tinySpot values first; null ids go last.
	/// </summary>
	private int CompareCardByQuality(string str1, string str2)
	{
		if (str1 == null)
		{
			if (str2 == null)
			{
				return 0;
			}
			return 1;
		}
		if (str2 == null)
		{
			return -1;
		}
		return dic[str2].tinySpot.CompareTo(dic[str1].tinySpot);
	}
}
