/*
 * Client-side shop state: the shop entries built from ClientMallData, per-item purchase counts,
 * and the VIP boxes already bought. Purchases and treasure hunts are passed to ServerMall. Its
 * success events come back to the private handlers, which update the counts and raise this class's
 * events. Init must run before InitGameData, which fills the dictionaries that MallBuyItem,
 * IfCanBuy and GetMallItemPrice read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameMall : GameBase
{
	public delegate void GameMallHuntTreasureOnceCallBack(List<GameDropCtrl> drops);

	public delegate void GameMallHuntTreasureTenCallBack(List<GameDropCtrl> drops);

	public delegate void GameMallBuyItemOkCallBack(string flag);

	public delegate void GameMallBuyEspecItemOkCallBack(ItemUseType type);

	private static GameMall instance;

	public List<GameMallCtrl> GameMallData;

	public List<string> alreadyBuyVipBoxList;

	public Dictionary<string, int> alreadyBuyItemCountDic;

	public Dictionary<string, ItemUseType> especItemDic;

	public static GameMall Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameMall();
			}
			return instance;
		}
	}

	public event GameMallHuntTreasureOnceCallBack gameMallHuntTreasureOnceCallBack;

	public event GameMallHuntTreasureTenCallBack gameMallHuntTreasureTenCallBack;

	public event GameMallBuyItemOkCallBack gameMallBuyItemOkCallBack;

	public event GameMallBuyEspecItemOkCallBack gameMallBuyEspecItemOkCallBack;

	private GameMall()
	{
	}

	public void TempShowGameMallData()
	{
	}

	public override void Init()
	{
		base.Init();
		GameMallData = new List<GameMallCtrl>();
		InitCallBack();
	}

	public override void InitGameData()
	{
		base.InitGameData();
		ClientMallCtrl[] datas = ClientMallData.Instance.datas;
		alreadyBuyVipBoxList = ServerMall.Instance.alreadyBuyVipBoxList;
		// Copies each client mall entry into a GameMallCtrl, storing its flag as id. The list is
		// appended to, not cleared; only Init empties it.
		for (int i = 0; i < datas.Length; i++)
		{
			GameMallCtrl gameMallCtrl = new GameMallCtrl();
			gameMallCtrl.itemid = datas[i].itemId;
			gameMallCtrl.resType = datas[i].resType;
			gameMallCtrl.price = datas[i].price;
			gameMallCtrl.promote = datas[i].promote;
			gameMallCtrl.type = datas[i].type;
			gameMallCtrl.id = datas[i].flag;
			GameMallData.Add(gameMallCtrl);
		}
		// Maps five shop flags to item use types. MallBuyItem(ItemUseType) and GetMallItemPrice
		// search this map by value, and the purchase handler looks it up by flag.
		especItemDic = new Dictionary<string, ItemUseType>();
		especItemDic.Add("sc003", ItemUseType.Bread);
		especItemDic.Add("sc002", ItemUseType.Milk);
		especItemDic.Add("sc019", ItemUseType.GoldKey);
		especItemDic.Add("sc018", ItemUseType.SilverKey);
		especItemDic.Add("sc004", ItemUseType.CuprumKey);
		// Limited items start at a bought count of 0. The server's limit list then overwrites
		// counts only for ids already seeded here; other ids are ignored.
		alreadyBuyItemCountDic = new Dictionary<string, int>();
		alreadyBuyItemCountDic.Add("it_mz", 0);
		alreadyBuyItemCountDic.Add("it_nn", 0);
		alreadyBuyItemCountDic.Add("it_mb", 0);
		alreadyBuyItemCountDic.Add("it_tiaozhanshu", 0);
		alreadyBuyItemCountDic.Add("it_buzhuo_dashiqiu", 0);
		alreadyBuyItemCountDic.Add("it_box005", 0);
		alreadyBuyItemCountDic.Add("it_box006", 0);
		alreadyBuyItemCountDic.Add("it_box007", 0);
		foreach (ItemLimitCtrl buyItemLimited in ServerMall.Instance.buyItemLimitedList)
		{
			if (buyItemLimited != null)
			{
				string itemId = buyItemLimited.itemId;
				if (alreadyBuyItemCountDic.ContainsKey(itemId))
				{
					alreadyBuyItemCountDic.Remove(itemId);
					alreadyBuyItemCountDic.Add(itemId, buyItemLimited.count);
				}
			}
		}
	}

	public void InitCallBack()
	{
		if (InitData.Instance.firstLogin)
		{
			ServerMall.Instance.serverMallBuyOkCallBack += MallBuyItemOkCallBack;
			ServerMall.Instance.serverUsePayCardOkCallBack += MallUsePayCarkCallBack;
			ServerMall.Instance.serverHuntTreasureOnceCallBack += HandleserverHuntTreasureOnceCallBack;
			ServerMall.Instance.serverHuntTreasureTenCallBack += HandleserverHuntTreasureTenCallBack;
		}
	}

	public void GameHuntTreasureOnce(string itemId, string keyId)
	{
		ServerMall.Instance.ServerHuntTreasureOnce(itemId, keyId);
	}

	private void HandleserverHuntTreasureOnceCallBack(List<GameDropCtrl> drops)
	{
		if (this.gameMallHuntTreasureOnceCallBack != null)
		{
			this.gameMallHuntTreasureOnceCallBack(drops);
		}
	}

	public void GameHuntTreasureTen(string boxId, string keyId, int buyBoxCount, int totalGems)
	{
		ServerMall.Instance.ServerHuntTreasureTen(boxId, keyId, buyBoxCount, totalGems);
	}

	private void HandleserverHuntTreasureTenCallBack(List<GameDropCtrl> drops)
	{
		if (this.gameMallHuntTreasureTenCallBack != null)
		{
			this.gameMallHuntTreasureTenCallBack(drops);
		}
	}

	public void MallBuyItem(string id, int count)
	{
		ServerMall.Instance.MallBuyItem(id, count);
	}

	/// <summary>
	/// Sends the purchase under the first flag mapped to the type; a type with no mapping sends
	/// nothing.
	/// </summary>
	public void MallBuyItem(ItemUseType type, int count)
	{
		foreach (KeyValuePair<string, ItemUseType> item in especItemDic)
		{
			if (item.Value == type)
			{
				ServerMall.Instance.MallBuyItem(item.Key, count);
				break;
			}
		}
	}

	/// <summary>
	/// Adds count to the running total under the item's key and records vipId as bought. It then
	/// raises the general event with the flag and, for flags in especItemDic, the typed event as
	/// well.
	/// </summary>
	private void MallBuyItemOkCallBack(string vipId, string flag, int count)
	{
		string key = GetKey(flag);
		if (alreadyBuyItemCountDic.ContainsKey(key))
		{
			int boughtCount = alreadyBuyItemCountDic[key];
			boughtCount += count;
			alreadyBuyItemCountDic.Remove(key);
			alreadyBuyItemCountDic.Add(key, boughtCount);
		}
		else
		{
			alreadyBuyItemCountDic.Add(key, count);
		}
		if (!alreadyBuyVipBoxList.Contains(vipId))
		{
			alreadyBuyVipBoxList.Add(vipId);
		}
		if (this.gameMallBuyItemOkCallBack != null)
		{
			this.gameMallBuyItemOkCallBack(flag);
		}
		if (especItemDic.ContainsKey(flag) && this.gameMallBuyEspecItemOkCallBack != null)
		{
			this.gameMallBuyEspecItemOkCallBack(especItemDic[flag]);
		}
	}

	/// <summary>
	/// Finds the first client mall entry with this flag and converts its itemId with
	/// GameTools.GetAlreadyBuyKey. Returns null when no entry has the flag.
	/// </summary>
	public string GetKey(string flag)
	{
		string itemId = null;
		ClientMallCtrl[] datas = ClientMallData.Instance.datas;
		foreach (ClientMallCtrl clientMallCtrl in datas)
		{
			if (clientMallCtrl.flag.Equals(flag))
			{
				itemId = clientMallCtrl.itemId;
				break;
			}
		}
		if (itemId != null)
		{
			return GameTools.GetAlreadyBuyKey(itemId);
		}
		return null;
	}

	/// <summary>
	/// Lists only the VIP bags whose itemId has not been recorded as bought.
	/// </summary>
	public List<ClientMallCtrl> GetVipItemCtrls()
	{
		List<ClientMallCtrl> list = new List<ClientMallCtrl>();
		List<ClientMallCtrl> vipBags = ClientMallData.Instance.vipBags;
		foreach (ClientMallCtrl clientMallCtrl in vipBags)
		{
			if (!alreadyBuyVipBoxList.Contains(clientMallCtrl.itemId))
			{
				list.Add(clientMallCtrl);
			}
		}
		return list;
	}

	/// <summary>
	/// For bread and milk, the allowance comes from ClientVipData for the shop flag and is compared
	/// with the bought count under the item key. With an allowance of 5, 3 bought leaves 2 and
	/// returns true, while 5 bought returns false. An item key missing from the counts also returns
	/// true.
	/// </summary>
	public bool IfCanBuy(ItemUseType type)
	{
		string dailyKey = null;
		if (type == ItemUseType.Bread)
		{
			dailyKey = "sc003";
		}
		else if (type == ItemUseType.Milk)
		{
			dailyKey = "sc002";
		}
		int canBuyCount = ClientVipData.Instance.GetCanBuyCount(dailyKey);
		string key = null;
		if (type == ItemUseType.Bread)
		{
			key = "it_mb";
		}
		else if (type == ItemUseType.Milk)
		{
			key = "it_nn";
		}
		if (!Instance.alreadyBuyItemCountDic.ContainsKey(key))
		{
			return true;
		}
		int boughtCount = Instance.alreadyBuyItemCountDic[key];
		if (canBuyCount - boughtCount > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// For bread and milk, the next unit costs the price-list entry at boughtCount minus the one
	/// before it. With [10, 30, 60] and 2 bought that is 60 - 30 = 30; with none bought it is 10.
	/// boughtCount must be below the list length. Other mapped types return promote of the first
	/// client entry with their flag, and unmapped types return 0.
	/// </summary>
	public int GetMallItemPrice(ItemUseType type)
	{
		if (type == ItemUseType.Bread || type == ItemUseType.Milk)
		{
			string key = null;
			if (type == ItemUseType.Bread)
			{
				key = "it_mb";
			}
			else if (type == ItemUseType.Milk)
			{
				key = "it_nn";
			}
			int boughtCount = Instance.alreadyBuyItemCountDic[key];
			List<int> list = null;
			if (type == ItemUseType.Bread)
			{
				list = ClientMallData.Instance.breadPrices;
			}
			else if (type == ItemUseType.Milk)
			{
				list = ClientMallData.Instance.milkPrices;
			}
			if (boughtCount == 0)
			{
				return list[0];
			}
			return list[boughtCount] - list[boughtCount - 1];
		}
		foreach (KeyValuePair<string, ItemUseType> item in especItemDic)
		{
			if (item.Value == type)
			{
				return (from data in ClientMallData.Instance.datas
					where data.flag == item.Key
					select data).FirstOrDefault().promote;
			}
		}
		return 0;
	}

	/// <summary>
	/// Does nothing unless the pay card UI instance exists. That UI is re-initialised before the
	/// dropped items are handed to its month view.
	/// </summary>
	public void MallUsePayCarkCallBack(List<GameDropCtrl> list)
	{
		if (GameUI_PayCard.Ins != null)
		{
			GameUI_PayCard.Ins.Init();
			GameUI_PayCard.Ins.month.UsePayCardCallBack(list);
		}
	}

	public void IosPay(int type, string arg, Response res)
	{
	}
}
