/*
 * Mirrors the player's equipment items, chips and crystal slots from ServerEquipment on the
 * client. Request methods forward to ServerEquipment, and its reply events (subscribed in
 * InitCallBack) reach private handlers. Each handler updates dic, chipDic or crystal slots from
 * server data, copies gold, gems or cooldowns from ServerPlayer into GamePlayer where the reply
 * affects them, and raises the matching public event for listeners. Init must run before
 * InitGameData, which fills the collections. Identify and refine save their request arguments in
 * fields that their handlers read later, and the remaining methods add, remove, sort and filter
 * items.
 */
using System.Linq;
using System.Collections.Generic;
using System;

public class GameEquipment : GameBase
{
	private static GameEquipment instance;

	private GameEquipment()
	{
	}

	/// <summary>
	/// Client items keyed by item instance id; the handlers index it directly, so a server reply
	/// for an id missing here throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string, GameEquipmentCtrl> dic;

	public Dictionary<string, GameEquipmentChipCtrl> chipDic;

	/// <summary>
	/// Chip ids in server order as loaded by InitGameData; UpdateEquipmentChip and AddEquipmentChip
	/// change chipDic but not this list.
	/// </summary>
	public List<string> chipList;

	/// <summary>
	/// Slot capacity copied from ServerEquipment in InitGameData and compared with dic's size by
	/// EquipmentFull.
	/// </summary>
	public int nowOpenCount;

	/// <summary>
	/// Set by IdentifyEquipment and read by its OK handler to consume one of that item; a second
	/// request before the reply overwrites it.
	/// </summary>
	public string identifyCostItemId;

	/// <summary>
	/// These three refine fields hold the last request's arguments for RefineEquipmentOKCallBack;
	/// the two strings are '_'-separated id lists.
	/// </summary>
	public string refineEquipmentId;

	public string refineEquipsStr;

	public string refineChipsStr;

	public event GameUpdateEquipOKCallBack gameUpdateEquipOKCallBack;

	public delegate void GameUpdateEquipOKCallBack(int val);

	public event GameUpdateEquipForActiveCallBack gameUpdateEquipForActiveCallBack;

	public delegate void GameUpdateEquipForActiveCallBack(int val);

	public event GameDemoteEquipmentOKCallBack gameDemoteEquipmentOKCallBack;

	public delegate void GameDemoteEquipmentOKCallBack();

	public event GameAutoDemoteEquipmentOKCallBack gameAutoDemoteEquipmentOKCallBack;

	public delegate void GameAutoDemoteEquipmentOKCallBack(int addMoney);

	public event GameAssemblyEquipmentOKCallBack gameAssemblyEquipmentOKCallBack;

	public delegate void GameAssemblyEquipmentOKCallBack(string chipId);

	public event GameResolveEquipmentOKCallBack gameResolveEquipmentOKCallBack;

	public delegate void GameResolveEquipmentOKCallBack(string[] ids, int gold);

	public event GameIdentifyEquipOKCallBack gameIdentifyEquipOKCallBack;

	public delegate void GameIdentifyEquipOKCallBack(ServerEquipmentIdentifyFeedBack res);

	public event GameRefineEquipOKCallBack gameRefineEquipOKCallBack;

	public delegate void GameRefineEquipOKCallBack(ServerEquipmentIdentifyFeedBack res);

	public event GameUnLockCrystalOKCallBack gameUnLockCrystalOKCallBack;

	public delegate void GameUnLockCrystalOKCallBack();

	public event GameInstallCrystalOKCallBack gameInstallCrystalOKCallBack;

	public delegate void GameInstallCrystalOKCallBack();

	public event GameUnstallCrystalOKCallBack gameUnstallCrystalOKCallBack;

	public delegate void GameUnstallCrystalOKCallBack();

	/// <summary>
	/// Created on first access and reused afterwards; the private constructor leaves this property
	/// as the way to obtain the object.
	/// </summary>
	public static GameEquipment Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameEquipment();
			}
			return instance;
		}
	}

	public override void Init()
	{
		base.Init();
		// Replaces the collections with empty ones, so any earlier contents are dropped before the
		// server events are subscribed.
		dic = new Dictionary<string, GameEquipmentCtrl>();
		chipDic = new Dictionary<string, GameEquipmentChipCtrl>();
		chipList = new List<string>();
		InitCallBack();
	}

	public override void InitGameData()
	{
		ServerEquipment instance = ServerEquipment.Instance;
		// Uses the server dictionary's keys as dic keys; dic.Add throws on a key already present,
		// so running this twice without Init in between fails.
		foreach (string key in instance.dic.Keys)
		{
			GameEquipmentCtrl gameEquipmentCtrl = new GameEquipmentCtrl();
			gameEquipmentCtrl.InitData(instance.dic[key]);
			dic.Add(key, gameEquipmentCtrl);
		}
		// Each server chip entry becomes one chip control listed in both chipList and chipDic; a
		// repeated chipId makes chipDic.Add throw after chipList already received it.
		foreach (ChipCtrl equipChip in ServerEquipment.Instance.equipChipList)
		{
			GameEquipmentChipCtrl gameEquipmentChipCtrl = new GameEquipmentChipCtrl();
			gameEquipmentChipCtrl.id = equipChip.chipId;
			gameEquipmentChipCtrl.count = equipChip.count;
			chipList.Add(gameEquipmentChipCtrl.id);
			chipDic.Add(gameEquipmentChipCtrl.id, gameEquipmentChipCtrl);
		}
		LoginCtrl.nowProgress = "初始化装备...";
		nowOpenCount = ServerEquipment.Instance.nowOpenCount;
	}

	public void InitCallBack()
	{
		// Handlers are attached only while firstLogin is set; attaching them again on a later Init
		// would add each handler a second time, so every server reply would run it twice.
		if (!InitData.Instance.firstLogin)
		{
			return;
		}
		ServerEquipment.Instance.serverUpdateEquipOKCallBack += UpgradeEquipmentOKCallBack;
		ServerEquipment.Instance.serverAssemblyEquipmentOKCallBack += AssemblyEquipmentOKHandler;
		ServerEquipment.Instance.serverResolveEquipmentOKCallBack += ResolveEquipmentOKHandler;
		ServerEquipment.Instance.serverDemoteEquipmentOKCallBack += DemoteEquipmentOKCallBack;
		ServerEquipment.Instance.serverAutoDemoteEquipmentOKCallBack += AutoDemoteEquipmentCallBack;
		ServerEquipment.Instance.serverIdentifyEquipmentOkCallBack += IdentifyEquipmentOKCallBack;
		ServerEquipment.Instance.serverRefineEquipmentOkCallBack += RefineEquipmentOKCallBack;
		ServerEquipment.Instance.unLockCrystalOKCallBack += UnLockCrystalCallBack;
		ServerEquipment.Instance.installCrystalOKCallBack += InstallCrystalCallBack;
		ServerEquipment.Instance.unstallCrystalOKCallBack += UnstallCrystalCallBack;
	}

	public void UpgradeEquipment(string id, bool isGems)
	{
		ServerEquipment.Instance.ServerUpdateEquip(id, isGems);
	}

	private void UpgradeEquipmentOKCallBack(string id)
	{
		// The level gained is the server's new strength level minus the local one, read before the
		// local level is overwritten; e.g. local 3 and server 5 send 2 to
		// gameUpdateEquipOKCallBack and 5 to gameUpdateEquipForActiveCallBack.
		GameEquipmentCtrl ctrl = dic[id];
		int obj = ServerEquipment.Instance.dic[id].strengthLevel - ctrl.level;
		ctrl.level = ServerEquipment.Instance.dic[id].strengthLevel;
		GamePlayer.Instance.data.equipmentCoolDown = ServerPlayer.Instance.data.equipment_strength_cooldown;
		GamePlayer.Instance.data.equipmentTired = ServerPlayer.Instance.data.equipment_strength_tired;
		if (gameUpdateEquipOKCallBack != null)
		{
			gameUpdateEquipOKCallBack(obj);
		}
		if (gameUpdateEquipForActiveCallBack != null)
		{
			gameUpdateEquipForActiveCallBack(ctrl.level);
		}
	}

	public void UpgradeEquipmentAuto(string id)
	{
		ServerEquipment.Instance.ServerAutoUpdateEquipment(id);
	}

	private void UpgradeEquipmentAutoHandler(Response res)
	{
	}

	public void DemoteEquipment(string equipmentId)
	{
		ServerEquipment.Instance.DemoteEquipment(equipmentId);
	}

	private void DemoteEquipmentOKCallBack(string equipmentId)
	{
		// Rebuilds the item from server data instead of adjusting the level, so every InitData
		// field (level, team, plus values) is refreshed, while crystals and isRefineSelect stay as
		// they were.
		dic[equipmentId].InitData(ServerEquipment.Instance.dic[equipmentId]);
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (gameDemoteEquipmentOKCallBack != null)
		{
			gameDemoteEquipmentOKCallBack();
		}
	}

	public void AutoDemoteEquipment(string equipmentId)
	{
		ServerEquipment.Instance.AutoDemoteEquipment(equipmentId);
	}

	private void AutoDemoteEquipmentCallBack(string equipmentId, int addMoney)
	{
		// Only the level is reset locally; addMoney goes to listeners unchanged, while money
		// itself is synced from the server's gold.
		dic[equipmentId].level = 0;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (gameAutoDemoteEquipmentOKCallBack != null)
		{
			gameAutoDemoteEquipmentOKCallBack(addMoney);
		}
	}

	public void AssemblyEquipment(string equipmentId)
	{
		ServerEquipment.Instance.ServerAssemblyEquipment(equipmentId);
	}

	private void AssemblyEquipmentOKHandler(GameDropCtrl drop, string chipId, int count)
	{
		// count is the chip's new total, not a delta, so it goes through UpdateEquipmentChip,
		// where a total of 0 removes the chip.
		GameDrop.Instance.CheckDrop(drop);
		UpdateEquipmentChip(chipId, count);
		if (gameAssemblyEquipmentOKCallBack != null)
		{
			gameAssemblyEquipmentOKCallBack(chipId);
		}
	}

	public void ResolveEquipment(List<string> arg)
	{
		ServerEquipment.Instance.ServerResolveEquipment(arg);
	}

	private void ResolveEquipmentOKHandler(string[] ids)
	{
		RemoveEquipment(ids);
		// The gain must be computed before money is overwritten; e.g. local money 500 and server
		// gold 800 report 300.
		int gainedGold = ServerPlayer.Instance.data.gold - (int)GamePlayer.Instance.data.money;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (gameResolveEquipmentOKCallBack != null)
		{
			gameResolveEquipmentOKCallBack(ids, gainedGold);
		}
	}

	public bool GameResolveQualityEquipments(List<QuType> qualitys)
	{
		// Gathers the ids of free items of each requested quality into one server request, and
		// returns false without a request when nothing matches; a quality listed twice adds its
		// ids twice.
		List<string> list = new List<string>();
		foreach (QuType quality in qualitys)
		{
			list.AddRange(GetQualityEquipments(quality));
		}
		if (list.Count > 0)
		{
			ResolveEquipment(list);
			return true;
		}
		return false;
	}

	public void IdentifyEquipment(string equipmentId, string costId)
	{
		identifyCostItemId = costId;
		ServerEquipment.Instance.ServerIdentifyEquip(equipmentId, costId);
	}

	private void IdentifyEquipmentOKCallBack(ServerEquipmentIdentifyFeedBack res)
	{
		// Consumes one of the item saved by IdentifyEquipment; the server response is passed on to
		// listeners unchanged.
		GameItemData.Instance.RemoveItemCount(identifyCostItemId, 1);
		if (gameIdentifyEquipOKCallBack != null)
		{
			gameIdentifyEquipOKCallBack(res);
		}
	}

	public void RefineEquipment(string equipmentId, string equipsStr, string chipsStr)
	{
		refineEquipmentId = equipmentId;
		refineEquipsStr = equipsStr;
		refineChipsStr = chipsStr;
		ServerEquipment.Instance.ServerRefineEquip(equipmentId, equipsStr, chipsStr);
	}

	private void RefineEquipmentOKCallBack(ServerEquipmentIdentifyFeedBack res)
	{
		// Refreshes the refined item, then removes the consumed items from dic and the consumed
		// chip ids from chipDic; e.g. equipsStr "a_b" removes a and b, and an empty string yields
		// one empty id that matches nothing.
		dic[refineEquipmentId].InitData(ServerEquipment.Instance.dic[refineEquipmentId]);
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		string[] equipIds = refineEquipsStr.Split('_');
		RemoveEquipment(equipIds);
		string[] chipIds = refineChipsStr.Split('_');
		foreach (string key in chipIds)
		{
			chipDic.Remove(key);
		}
		if (gameRefineEquipOKCallBack != null)
		{
			gameRefineEquipOKCallBack(res);
		}
	}

	public void UnLockCrystal(string equipmentId, int index)
	{
		ServerEquipment.Instance.UnLockCrystal(equipmentId, index);
	}

	private void UnLockCrystalCallBack(string equipmentId, int index)
	{
		GameEquipmentCtrl gameEquipmentCtrl = dic[equipmentId];
		// Slots are built lazily: the first unlock creates four closed slots, then opens the
		// requested one; index is 1-based, so index 1 opens slot 0 and values outside 1 to 4
		// throw.
		if (gameEquipmentCtrl.crystals == null)
		{
			gameEquipmentCtrl.crystals = new GameEquipmentCrystalCtrl[4];
			for (int i = 0; i < 4; i++)
			{
				gameEquipmentCtrl.crystals[i] = new GameEquipmentCrystalCtrl();
				gameEquipmentCtrl.crystals[i].open = false;
			}
		}
		gameEquipmentCtrl.crystals[index - 1].open = true;
		// Deducts dakongshi items in the amount ClientCrystal.GetdakongCount returns for this slot
		// number.
		GameItemData.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.dakongshi, ClientCrystal.Instance.GetdakongCount(index.ToString()));
		if (gameUnLockCrystalOKCallBack != null)
		{
			gameUnLockCrystalOKCallBack();
		}
	}

	public void InstallCrystal(string equipmentId, int index, string crystalId)
	{
		ServerEquipment.Instance.InstallCrystal(equipmentId, index, crystalId);
	}

	private void InstallCrystalCallBack(string equipmentId, int index, string crystalId)
	{
		// The slot holds the same GameCrystalCtrl object as GameCrystal's stock entry whose count
		// was just decremented; crystals is created in UnLockCrystalCallBack, so an item with no
		// unlocked slot has none and this throws NullReferenceException.
		GameCrystal.Instance.datas[crystalId].count--;
		GameEquipmentCtrl gameEquipmentCtrl = dic[equipmentId];
		gameEquipmentCtrl.crystals[index - 1].crystal = GameCrystal.Instance.datas[crystalId];
		if (gameInstallCrystalOKCallBack != null)
		{
			gameInstallCrystalOKCallBack();
		}
	}

	public void UnstallCrystal(string equipmentId, int index)
	{
		ServerEquipment.Instance.UnstallCrystal(equipmentId, index);
	}

	private void UnstallCrystalCallBack(string equipmentId, int index, string crystalId)
	{
		// Syncs gems from the server and returns one crystal to GameCrystal before emptying the
		// slot.
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GameCrystal.Instance.AddCrystal(crystalId, 1);
		GameEquipmentCtrl gameEquipmentCtrl = dic[equipmentId];
		gameEquipmentCtrl.crystals[index - 1].crystal = null;
		if (gameUnstallCrystalOKCallBack != null)
		{
			gameUnstallCrystalOKCallBack();
		}
	}

	public void addEquipment(ServerEquipmentCtrl[] equips)
	{
		// A null or empty array is ignored; each item is keyed by its own id, and a duplicate
		// throws ArgumentException after the earlier items of the array were added.
		if (equips != null && equips.Length != 0)
		{
			for (int i = 0; i < equips.Length; i++)
			{
				GameEquipmentCtrl gameEquipmentCtrl = new GameEquipmentCtrl();
				gameEquipmentCtrl.InitData(equips[i]);
				dic.Add(gameEquipmentCtrl.id, gameEquipmentCtrl);
			}
		}
	}

	public void addEquipment(ServerEquipmentCtrl sEquip)
	{
		GameEquipmentCtrl gameEquipmentCtrl = new GameEquipmentCtrl();
		gameEquipmentCtrl.InitData(sEquip);
		dic.Add(gameEquipmentCtrl.id, gameEquipmentCtrl);
	}

	public void RemoveEquipment(string[] equips)
	{
		// Ids not present are skipped, because Dictionary.Remove just returns false for them.
		for (int i = 0; i < equips.Length; i++)
		{
			dic.Remove(equips[i]);
		}
	}

	public void RemoveEquipment(string equipId)
	{
		dic.Remove(equipId);
	}

	public List<string> GetEquipments(EquipmentPositionType _type)
	{
		// Builds the list ordered by quality descending, then level descending, by inserting each
		// matching item before the first entry it beats; items whose position is ALL match any
		// requested type, and ties insert in front.
		List<string> list = new List<string>();
		foreach (GameEquipmentCtrl value in dic.Values)
		{
			if (value.position != _type && value.position != EquipmentPositionType.ALL)
			{
				continue;
			}
			if (list.Count == 0)
			{
				list.Add(value.id);
				continue;
			}
			// E.g. qualities [4, 2] and a new quality 3: index 0 is not beaten but index 1 is, so
			// it lands between them; a new quality 1 fails every test until the last index and is
			// appended.
			for (int i = 0; i < list.Count; i++)
			{
				if (value.quality > dic[list[i]].quality)
				{
					list.Insert(i, value.id);
					break;
				}
				if (value.quality == dic[list[i]].quality)
				{
					if (value.level >= dic[list[i]].level)
					{
						list.Insert(i, value.id);
						break;
					}
				}
				if (i == list.Count - 1)
				{
					list.Add(value.id);
					break;
				}
			}
		}
		return list;
	}

	public void UpdateEquipmentChip(string chipId, int count)
	{
		// count is an absolute total: 0 deletes the entry, a known chip takes the new total, and
		// an unknown chip is added.
		if (count == 0)
		{
			chipDic.Remove(chipId);
			return;
		}
		if (chipDic.ContainsKey(chipId))
		{
			chipDic[chipId].count = count;
			return;
		}
		GameEquipmentChipCtrl gameEquipmentChipCtrl = new GameEquipmentChipCtrl();
		gameEquipmentChipCtrl.id = chipId;
		gameEquipmentChipCtrl.count = count;
		chipDic.Add(gameEquipmentChipCtrl.id, gameEquipmentChipCtrl);
	}

	public void AddEquipmentChip(string chipId, int count)
	{
		// Adds count as a delta to a known chip or creates it with count; unlike
		// UpdateEquipmentChip, a resulting total of 0 keeps the entry.
		if (chipDic.ContainsKey(chipId))
		{
			chipDic[chipId].count += count;
			return;
		}
		GameEquipmentChipCtrl gameEquipmentChipCtrl = new GameEquipmentChipCtrl();
		gameEquipmentChipCtrl.id = chipId;
		gameEquipmentChipCtrl.count = count;
		chipDic.Add(gameEquipmentChipCtrl.id, gameEquipmentChipCtrl);
	}

	public List<GameEquipmentChipCtrl> GetEquipmentChip()
	{
      // Sorts by the quality of the ClientEquipment config looked up with each chip id, highest
      // first.
      return chipDic.Values.OrderByDescending(chip => ClientEquipment.Instance.GetEquipCtrl(chip.id).quality).ToList();
	}

	public List<GameEquipmentCtrl> SortEquipment(EquipmentPositionType equipType)
	{
		// ALL returns every item; other types return only exact position matches, so items with
		// position ALL are left out, unlike in GetEquipments. OrderByDescending is stable, so
		// equal qualities keep dictionary order.
		if (equipType == EquipmentPositionType.ALL)
		{
         return dic.Values.OrderByDescending(equip => (int)equip.quality).ToList();
		}
      List<GameEquipmentCtrl> l = dic.Values.Where(equipment => (equipment.position == equipType)).ToList();
      return l.OrderByDescending(equip => equip.quality).ToList();
	}

	public List<GameEquipmentCtrl> SortEquipment_Refine()
	{
		int showQuality = 0;
		// The threshold is the first key enumerated from the refine table entry "3", parsed as an
		// int; an empty entry leaves 0, which admits every quality, and a missing "3" throws
		// KeyNotFoundException.
		foreach (KeyValuePair<string, RefineMessage> item in ClientEquipment.Instance.dic_RefineMessage["3"])
		{
			showQuality = Convert.ToInt32(item.Key);
			break;
		}
      // Keeps items not on a team, at or above the threshold and not already selected for refine,
      // lowest quality first.
      return dic.Values.OrderBy(equip => equip.quality).Where(equip => (equip.teamIndex == -1) && ((int)equip.quality >= showQuality) && equip.isRefineSelect == false).ToList();
	}

	public List<GameEquipmentChipCtrl> GetEquipmentChip_Refine()
	{
		int showQuality = 0;
		// Same threshold rule as SortEquipment_Refine but read from entry "12" and applied to the
		// config quality of each chip id, lowest first.
		foreach (KeyValuePair<string, RefineMessage> item in ClientEquipment.Instance.dic_RefineMessage["12"])
		{
			showQuality = Convert.ToInt32(item.Key);
			break;
		}
      return chipDic.Values.OrderBy(chip => ClientEquipment.Instance.GetEquipCtrl(chip.id).quality).Where(chip => ClientEquipment.Instance.GetEquipCtrl(chip.id).quality >= showQuality).ToList();
	}

	public GameEquipmentCtrl GetAutoInstallEquipment(EquipmentPositionType equipType)
	{
      List<GameEquipmentCtrl> list = dic.Values.Where(equipment => (equipment.position == equipType)).ToList();
      // AutoInstallVal adds 10000 for a free item: free quality 2 level 5 scores 12005 against
      // 5010 for quality 5 level 10 on team 0. The top item is returned only if free; otherwise,
      // or with no items of this type, the result is null.
      List<GameEquipmentCtrl> sortedList = list.OrderByDescending(equip => equip.AutoInstallVal).ToList();
		if (sortedList.Count > 0 && sortedList[0].teamIndex == -1)
		{
			return sortedList[0];
		}
		return null;
	}

	public List<string> GetQualityEquipments(QuType quality)
	{
      // Items on a team report 0 from FixQualityAndFree, so a nonzero quality matches free items
      // only.
      return dic.Keys.Where(id => (dic[id].FixQualityAndFree == (int)quality)).ToList();
	}

	public bool EquipmentFull()
	{
		// Full once the item count reaches nowOpenCount; e.g. 50 items with 50 open slots counts
		// as full.
		if (dic.Keys.Count >= nowOpenCount)
		{
			return true;
		}
		return false;
	}
}
