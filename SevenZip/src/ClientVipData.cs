/*
 * Loads VIP and recharge configuration from the asset bundle into a lazily created singleton, then
 * answers lookups per VIP level from it. Init registers the instance in InitData's client data
 * list and sets the bundle keys, so it must run before LoadConfig. LoadConfig reads three
 * MD5-checked tables in order and stops at the first failed check. It then splits the platform pay
 * table into android and apple dictionaries and gem-sorted key lists, and passes the Google Play
 * inventory IDs to AfGooglePlayManager. The lookup methods read a fixed row of datas and parse the
 * string in the column for a VIP level.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientVipData : ClientDataBase
{
	private string configKey;

	private string configKey2;

	private string configKey3;

	private string configKey4;

	private string configKey5;

	private string configKey6;

	private string configKey7;

	/// <summary>
	/// Created on first access of Instance. The constructor is private, so no other instance can
	/// exist.
	/// </summary>
	private static ClientVipData instance;

	/// <summary>
	/// Rows of the first table. Each row's vipList holds one numeric string per VIP level, and the
	/// lookups below reach rows by fixed index.
	/// </summary>
	public ClientVipCtrl[] datas;

	public ClientVipDescCtrl[] descDatas;

	public int count;

	public ClientChargeCtrl[] chargeDatas;

	/// <summary>
	/// Positive values of row 0's vipList, in list order. Zero and negative entries are skipped.
	/// </summary>
	public List<int> chargeMoneys;

	/// <summary>
	/// Android products keyed by product key. Entries of type 3 are placed in both this dictionary
	/// and the apple one.
	/// </summary>
	public Dictionary<string, ClientChargeCtrlEN> en_android_ChargeDic = new Dictionary<string, ClientChargeCtrlEN>();

	public Dictionary<string, ClientChargeCtrlEN> en_apple_ChargeDic = new Dictionary<string, ClientChargeCtrlEN>();

	/// <summary>
	/// Keys of en_apple_ChargeDic whose type is neither 2 nor 3, ordered by ascending gems.
	/// </summary>
	public List<string> en_apple_productList = new List<string>();

	/// <summary>
	/// Keys of en_android_ChargeDic whose type is neither 2 nor 3, ordered by ascending gems.
	/// </summary>
	public List<string> en_android_productList = new List<string>();

	private static Dictionary<string, int> ir;

	public static ClientVipData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientVipData();
			}
			return instance;
		}
	}

	private ClientVipData()
	{
	}

	public override void LoadConfig()
	{
		// Each stage loads a TextAsset by config key and checks it with GameTools.MD5Right before
		// parsing. If a check fails, an error prompt is shown, InitCallBack is called, and no
		// later table is read.
		TextAsset textAsset = InitData.Instance.bundle.Load(configKey) as TextAsset;
		if (!GameTools.MD5Right(configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
		}
		else
		{
			datas = JsonUtil.DeserializeObject<ClientVipCtrl[]>(textAsset.text);
			textAsset = (InitData.Instance.bundle.Load(configKey2) as TextAsset);
			if (!GameTools.MD5Right(configKey2, textAsset.text))
			{
				GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
				InitCallBack();
			}
			else
			{
				descDatas = JsonUtil.DeserializeObject<ClientVipDescCtrl[]>(textAsset.text);
				// count follows the number of description rows, not the number of rows in datas.
				count = descDatas.Length;
				textAsset = (InitData.Instance.bundle.Load(configKey3) as TextAsset);
				if (!GameTools.MD5Right(configKey3, textAsset.text))
				{
					GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
					GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
					InitCallBack();
				}
				else
				{
					chargeDatas = JsonUtil.DeserializeObject<ClientChargeCtrl[]>(textAsset.text);
					// Must come after descDatas is parsed, because HandleDescDatas walks over that
					// array.
					HandleDescDatas();
					TextAsset platformPayAsset = InitData.Instance.bundle.Load(configKey7) as TextAsset;
					Debug.Log(platformPayAsset.text);
					// Maps product key to entry. The loop below routes each entry by type and
					// platform.
					Dictionary<string, ClientChargeCtrlEN> platformCharges = JsonUtil.DeserializeObject<Dictionary<string, ClientChargeCtrlEN>>(platformPayAsset.text);
					List<ClientStoreTemp> appleProducts = new List<ClientStoreTemp>();
					List<ClientStoreTemp> androidProducts = new List<ClientStoreTemp>();
					foreach (KeyValuePair<string, ClientChargeCtrlEN> item in platformCharges)
					{
						// Dictionary.Add throws on a key that is already present, so this routing
						// only works once per instance; a second LoadConfig on the singleton would
						// throw here.
						if (item.Value.type == 3)
						{
							en_android_ChargeDic.Add(item.Key, item.Value);
							en_apple_ChargeDic.Add(item.Key, item.Value);
						}
						else
						{
							if (item.Value.platform == 0)
							{
								en_android_ChargeDic.Add(item.Key, item.Value);
							}
							// Apple entries also need a key that starts with InitData's
							// Product_prefix. An entry of another type with a platform other than
							// 0 or 1 goes into neither dictionary.
							if (item.Value.platform == 1 && item.Key.StartsWith(InitData.Instance.Product_prefix))
							{
								en_apple_ChargeDic.Add(item.Key, item.Value);
							}
						}
					}
					foreach (string key in en_apple_ChargeDic.Keys)
					{
						// Types 2 and 3 stay in the dictionaries but are left out of the sorted
						// product lists.
						if (en_apple_ChargeDic[key].type != 2 && en_apple_ChargeDic[key].type != 3)
						{
							ClientStoreTemp clientStoreTemp = new ClientStoreTemp();
							clientStoreTemp.gems = en_apple_ChargeDic[key].gems;
							clientStoreTemp.key = key;
							appleProducts.Add(clientStoreTemp);
						}
					}
					foreach (string key in en_android_ChargeDic.Keys)
					{
						if (en_android_ChargeDic[key].type != 2 && en_android_ChargeDic[key].type != 3)
						{
							ClientStoreTemp clientStoreTemp = new ClientStoreTemp();
							clientStoreTemp.gems = en_android_ChargeDic[key].gems;
							clientStoreTemp.key = key;
							androidProducts.Add(clientStoreTemp);
						}
					}
					// Ascending by gems: entries with 60, 300 and 120 gems come out as 60, 120,
					// 300. List.Sort is not stable, so entries with equal gems may come out in
					// either order.
					androidProducts.Sort(CompareDinosBygems);
					appleProducts.Sort(CompareDinosBygems);
					foreach (ClientStoreTemp product in appleProducts)
					{
						en_apple_productList.Add(product.key);
					}
					foreach (ClientStoreTemp product in androidProducts)
					{
						en_android_productList.Add(product.key);
					}
					chargeMoneys = new List<int>();
					string[] vipList = datas[0].vipList;
					foreach (string vipValue in vipList)
					{
						// int.Parse throws FormatException if a row-0 entry is not an integer.
						int money = int.Parse(vipValue);
						if (money > 0)
						{
							chargeMoneys.Add(money);
						}
					}
					List<string> inventoryIds = new List<string>();
					foreach (KeyValuePair<string, ClientChargeCtrlEN> item in en_android_ChargeDic)
					{
						// Only android entries of type 0 or 2 are queried. Shared type 3 entries
						// are left out.
						if (item.Value.type == 0 || item.Value.type == 2)
						{
							inventoryIds.Add(item.Key);
						}
					}
					AfGooglePlayManager.Instance.AfGooglePlayManagerQueryInventory(inventoryIds);
				}
			}
		}
	}

	/// <summary>
	/// Registers this object with InitData and sets the bundle keys that LoadConfig loads by.
	/// </summary>
	public override void Init()
	{
		InitData.Instance.clientDataList.Add(this);
		configKey = "vip_md5";
		configKey2 = "vip_des_md5";
		configKey3 = "recharge_md5";
		configKey4 = "first_pay_md5";
		configKey5 = "pay_md5";
		configKey6 = "pay_card_md5";
		configKey7 = "en_platform_pay_md5";
	}

	/// <summary>
	/// Splits each description at the full-width stop '。'. Text with no stop gives one item holding
	/// the whole string, and a trailing stop leaves an empty last item.
	/// </summary>
	public void HandleDescDatas()
	{
		foreach (ClientVipDescCtrl clientVipDescCtrl in descDatas)
		{
			string[] items = clientVipDescCtrl.des.Split('。');
			clientVipDescCtrl.items = items;
		}
	}

	/// <summary>
	/// Ascending comparison by gems that accepts nulls: a null sorts before any product, and two
	/// nulls compare equal.
	/// </summary>
	public int CompareDinosBygems(ClientStoreTemp x, ClientStoreTemp y)
	{
		if (x == null)
		{
			if (y == null)
			{
				return 0;
			}
			return -1;
		}
		if (y == null)
		{
			return 1;
		}
		return x.gems.CompareTo(y.gems);
	}

	/// <summary>
	/// Returns the first VIP level whose row-3 value is above zero; for example, values 0, 0, 5
	/// give 2. If no value is positive it returns 0, the same result as when level 0 itself
	/// qualifies.
	/// </summary>
	public int GetBatBeckonOpenLevel()
	{
		ClientVipCtrl clientVipCtrl = datas[3];
		for (int i = 0; i < clientVipCtrl.vipList.Length; i++)
		{
			if (int.Parse(clientVipCtrl.vipList[i]) > 0)
			{
				return i;
			}
		}
		return 0;
	}

	public int GetExploreCritCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[23];
		// vipLevel must be a valid index into the row's vipList, or an IndexOutOfRangeException is
		// thrown.
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	public int GetBuyEnterBattleCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[16];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	public int GetBuyRestInfectPrestigeCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[19];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	public int GetBuyEnergyCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[7];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	/// <summary>
	/// Maps a store item id to a row and reads that row at the current player's VIP level. Any id
	/// not listed returns 1000000000.
	/// </summary>
	public int GetCanBuyCount(string id)
	{
		switch (id)
		{
		case "sc002":
			return int.Parse(datas[5].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc003":
			return int.Parse(datas[6].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc001":
			return int.Parse(datas[17].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc017":
			return int.Parse(datas[15].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc005":
			return int.Parse(datas[27].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc020":
			return int.Parse(datas[26].vipList[GamePlayer.Instance.data.vipLevel]);
		case "sc026":
			return int.Parse(datas[31].vipList[GamePlayer.Instance.data.vipLevel]);
		default:
			return 1000000000;
		}
	}

	public int GetMiaoMiaoCanZhaoCaiCount()
	{
		return int.Parse(datas[24].vipList[GamePlayer.Instance.data.vipLevel]);
	}

	/// <summary>
	/// Linear search of row 30 for the first level whose value equals index, returning that level.
	/// When nothing matches the result is 0, which looks the same as a match at level 0.
	/// </summary>
	public int GetCaptrueGridVIPCount(int index)
	{
		int result = 0;
		for (int i = 0; i < datas[30].vipList.Length; i++)
		{
			if (int.Parse(datas[30].vipList[i]) == index)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	public int GetCaptrueFieldCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[29];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	public int GetEliteBattleBuyCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[33];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	public int GetFlashyMatchBuyCount(int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[33];
		return int.Parse(clientVipCtrl.vipList[vipLevel]);
	}

	/// <summary>
	/// index starts at 1: index 1 reads column 0 of row 13. The trench opens when the stored level
	/// is at or below vipLevel, so a stored 3 with vipLevel 4 gives true. An index of 0 throws.
	/// </summary>
	public bool IfCanOpenTrench(int index, int vipLevel)
	{
		ClientVipCtrl clientVipCtrl = datas[13];
		if (int.Parse(clientVipCtrl.vipList[index - 1]) <= vipLevel)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same index-from-1 lookup as IfCanOpenTrench and returns the stored level itself.
	/// </summary>
	public int GetTrenchOpenVipLevel(int index)
	{
		ClientVipCtrl clientVipCtrl = datas[13];
		return int.Parse(clientVipCtrl.vipList[index - 1]);
	}
}
