/*
 * Keeps the player's item inventory on the client. InitGameData copies every ServerItem entry into
 * a GameItemCtrl keyed by itemId, filling display data from client or activity config; later
 * server pushes update it through AddItem or AddItemLANDETOR. datas and itemList are kept in step,
 * so each removal drops the id from both, and itemList carries display order. UseItem sends a
 * request to ServerItem, and UseItemOKCallBack applies the result locally, removes entries that
 * reach zero and raises an event for the UI. Init must run before InitGameData because it creates
 * the collections that InitGameData fills.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One inventory entry. Its count is held as an encoded string, and Init fills its descriptive
/// fields from itemId.
/// </summary>
public class GameItemCtrl
{
    public string id;

    public string itemId;
    /// <summary>
    /// Stores count as value * MainThread.keyVal + 1 in text, and the getter reverses it: with
    /// keyVal 7, count 3 is stored as "22" and read back as (22 - 1) / 7 = 3. count must be
    /// assigned before it is read, since int.Parse throws on the unset null string.
    /// </summary>
    string m_count;
    public int count {
        get {
            return (int.Parse(m_count) - 1) / MainThread.keyVal;
        }
        set {
            m_count =(value * MainThread.keyVal+ 1).ToString();
        }
    }

    public string desc;

    public string icon;

    public int level_required_max;

    public int level_required_min;

    public string model;

    public string name;

    public ItemType itemType;

    /// <summary>
    /// Requires itemId. Ids containing it_jplb take icon, desc and name from the first matching
    /// activity entry, with a fixed 0 to 999 level range and no model; if no entry matches, those
    /// three stay unset. Other ids copy their fields from ClientItemData.
    /// </summary>
    public void Init()
    {
        if (itemId.Contains("it_jplb")){
            level_required_max = 999;
            level_required_min = 0;
            model = string.Empty;
            foreach(OpJplbData data in ServerActivities.Instance.jplbData){
                if (itemId == data.dropId){
                    icon = data.icon;
                    desc = data.info;
                    name = data.info;
                    break;
                }
            }
        }
        else{
            ClientItemCtrl back = ClientItemData.Instance.GetClientItemCtrl(itemId);
            desc = back.desc;
            icon = back.icon;
            level_required_max = back.level_required_max;
            level_required_min = back.level_required_min;
            model = back.model;
            name = back.name;
            // itemType comes from the numeric keys of fun: with several keys the last one
            // enumerated wins, and with none it keeps its default.
            foreach (string fun in back.fun.Keys){
                int a = int.Parse(fun);
                itemType = (ItemType)a;
            }
        }
    }
}


public class GameItemData:GameBase
{
	private static GameItemData instance;

    private GameItemData()
    {
    }

    public static GameItemData Instance {
        get {
            if (instance == null)
                instance = new GameItemData();

            return instance;
        }
    }

    /// <summary>
    /// Inventory keyed by itemId, with one entry per id.
    /// </summary>
    public Dictionary<string, GameItemCtrl> datas;

    /// <summary>
    /// Same ids as datas, in display order (see BoxFirst).
    /// </summary>
    public List<string> itemList;

    /// <summary>
    /// Number of server entries per itemId seen in InitGameData; later adds and uses do not update
    /// it.
    /// </summary>
    public Dictionary<string, int> countDatas;

    /// <summary>
    /// Bag capacity copied from ServerItem; beBagFull compares it with the number of distinct ids.
    /// </summary>
    public int nowOpenCount;

    public override void Init()
    {
        base.Init();
        datas = new Dictionary<string, GameItemCtrl> ();
        itemList = new List<string> ();
        countDatas = new Dictionary<string, int>();
        InitCallBack ();
    }

    public override void InitGameData ()
    {
        // Collections are not cleared here, so a second call without Init makes datas.Add throw on
        // the first repeated itemId.
        foreach (ServerItemCtrl back in ServerItem.Instance.datas.Values) {
            GameItemCtrl game = new GameItemCtrl ();
            game.id = back.id;
            game.itemId = back.itemId;
            game.count = back.count;
            game.Init ();

            datas.Add (game.itemId, game);
            itemList.Add(game.itemId);

            // Increments by removing the key and adding it back.
            if (countDatas.ContainsKey(game.itemId)){
                int a= countDatas[game.itemId];
                a++;
                countDatas.Remove(game.itemId);
                countDatas.Add(game.itemId, a);
            }
            else{
                countDatas.Add(game.itemId, 1);
            }
        }
        nowOpenCount = ServerItem.Instance.nowOpenCount;
    }

    public void InitCallBack()
    {
        // Handlers are attached only on first login; later Init calls rebuild the collections but
        // leave existing subscriptions as they are.
        if (!InitData.Instance.firstLogin) return;
        ServerItem.Instance.serverUseItemOKCallBack += new ServerItem.ServerUseItemOKCallBack (UseItemOKCallBack);
        ServerItem.Instance.serverUseItemErrorCallBack += new ServerItem.ServerUseItemErrorCallBack (UseItemErrorCallBack);
    }

    public void AddItem(ServerItemCtrl sItem)
    {
        // The server value replaces the local count here, unlike AddItemLANDETOR, which adds to it.
        if (datas.ContainsKey (sItem.itemId))
            datas[sItem.itemId].count = sItem.count;
        else {
            // New entries go to the end of itemList; neither add method updates countDatas.
            GameItemCtrl game = new GameItemCtrl ();
            game.id = sItem.id;
            game.itemId = sItem.itemId;
            game.count = sItem.count;
            game.Init ();

            datas.Add (game.itemId, game);
            itemList.Add(game.itemId);
        }
    }

    /// <summary>
    /// 虹剂药使用不同
    /// </summary>
    /// <param name="sItem"></param>
    public void AddItemLANDETOR(ServerItemCtrl sItem)
    {
        // With a local count of 2 and a server count of 3 this gives 5, where AddItem would leave
        // 3.
        if (datas.ContainsKey(sItem.itemId)){
            datas[sItem.itemId].count += sItem.count;
        }
        else{
            GameItemCtrl game = new GameItemCtrl();
            game.id = sItem.id;
            game.itemId = sItem.itemId;
            game.count = sItem.count;
            game.Init();

            datas.Add(game.itemId, game);
            itemList.Add(game.itemId);
        }
    }

    public void UseItem(string itemId)
    {
        // For these two ids, an active protection time blocks the request: a confirm dialog is
        // shown and nothing is sent.
        if (itemId.Equals("it_mz001") || itemId.Equals("it_mz002")){
            if (GameMedal.Instance.protectLeftTime > 0){
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,
                    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_122));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                return;
            }
        }
        // The local inventory changes only when UseItemOKCallBack fires.
        ServerItem.Instance.UseItem (itemId);
    }

    public delegate void GameUseItemOKCallBack(List<GetItemCtrl> drops, int st,int sp);

    public event GameUseItemOKCallBack gameUseItemOKCallBack;
    public delegate void GameUseItemErrorCallBack (GameErrorType type);

    public event GameUseItemErrorCallBack gameUseItemErrorCallBack;

    public void UseItemOKCallBack(string id, List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);

        // The used item is decremented first, but its removal waits until after the type-specific
        // work, which still reads its entry.
        datas [id].count--;
        // The numeric item type as a string, used as the key into the client item's fun table in
        // the treasure case.
        string str = ((int)GameItemData.Instance.datas[id].itemType).ToString();
        int stCount = 0;
        int spCount = 0;

        GameItemCtrl item = GameItemData.Instance.datas[id];
        switch (item.itemType){
            case ItemType.stamina:
                // Reports the gain as server minus local, then syncs local: server stamina 50 and
                // local 30 give stCount 20.
                stCount = ServerPlayer.Instance.data.stamina - GamePlayer.Instance.data.st;
                GamePlayer.Instance.data.st = ServerPlayer.Instance.data.stamina;
                break;
            case ItemType.sp:
                spCount = ServerPlayer.Instance.data.sp - GamePlayer.Instance.data.sp;
                GamePlayer.Instance.data.sp = ServerPlayer.Instance.data.sp;
                break;
            case ItemType.arena_count:
                break;
            case ItemType.key:
                break;
            case ItemType.medium:
                break;
            case ItemType.protect:
                // Sets the medal protection timer to a fixed value for each id.
                if (item.itemId.Equals("it_mz001"))
                    GameMedal.Instance.protectLeftTime = 3600;
                else if (item.itemId.Equals("it_mz002"))
                    GameMedal.Instance.protectLeftTime = 43200;
                break;
            case ItemType.treasure:
                // When the fun entry has more than two values, the third names a second item that
                // is consumed along with this one and removed at zero; that item must exist in
                // datas.
                if (ClientItemData.Instance.GetClientItemCtrl(id).fun[str].Length > 2){
                    string evilId = ClientItemData.Instance.GetClientItemCtrl(id).fun[str][2];
                    this.datas[evilId].count--;
                    if (this.datas[evilId].count == 0){
                        this.datas.Remove(evilId);
                        itemList.Remove(evilId);
                    }
                }
                break;
        }

        // Only an exact zero removes the entry; a count below zero stays in place.
        if (datas[id].count == 0){
            datas.Remove(id);
            itemList.Remove(id);
        }
        // Drops are converted through GameTools.GetShowList; stCount and spCount stay zero unless
        // the item type was stamina or sp.
        if (gameUseItemOKCallBack != null)
            gameUseItemOKCallBack (GameTools.GetShowList(drops), stCount,spCount);
    }

    public void UseItemErrorCallBack(GameErrorType type)
    {
        if (gameUseItemErrorCallBack != null)
            gameUseItemErrorCallBack (type);
    }

    public void BoxFirst()
    {
        // Moves it_box006 to the front of itemList when present; datas is not changed.
        if (this.itemList.Contains("it_box006"))
        {
            itemList.Remove("it_box006");
            itemList.Insert(0,"it_box006");
        }
    }

    public int GetItemCount(string itemId)
    {
        // Both box ids report the stock of it_jinjiejiaonang, the same id as bullet; an absent id
        // counts as zero.
        if (itemId.Equals("it_box007") || itemId.Equals("it_box006"))
            itemId = "it_jinjiejiaonang";
        if (datas.ContainsKey(itemId))
            return datas[itemId].count;
        else
            return 0;
    }

    public GameItemCtrl GetItem(string itemId)
    {
        if (datas.ContainsKey(itemId))
            return datas[itemId];
        else
            return null;
    }

    public bool beBagFull()
    {
        // Full when the distinct ids reach capacity: 20 ids with nowOpenCount 20 is full, whatever
        // the stacked amounts are.
        if (datas.Keys.Count >= nowOpenCount)
            return true;
        return false;
    }

    /// <summary>
    /// Fixed item ids read by the count properties below.
    /// </summary>
    public string expSeed1 = "it_petseed001";
    public string expSeed2 = "it_petseed002";
    public string expSeed3 = "it_petseed003";
    public string expSeed4 = "it_petseed004";
    public string bullet = "it_jinjiejiaonang";
    public string refObj = "it_shenmishuaxinshi";

    public int ExpSeed1Count {
        get {
            if (datas.ContainsKey (expSeed1))
                return datas[expSeed1].count;
            else
                return 0;
        }
    }

    public int ExpSeed2Count {
        get {
            if (datas.ContainsKey (expSeed2))
                return datas[expSeed2].count;
            else
                return 0;
        }
    }

    public int ExpSeed3Count {
        get {
            if (datas.ContainsKey (expSeed3))
                return datas[expSeed3].count;
            else
                return 0;
        }
    }

    public int ExpSeed4Count {
        get {
            if (datas.ContainsKey (expSeed4))
                return datas[expSeed4].count;
            else
                return 0;
        }
    }

    public int BulletCount {
        get {
            if (datas.ContainsKey (bullet))
                return datas[bullet].count;
            else
                return 0;
        }
    }

    public int RefCount {
        get {
            if (datas.ContainsKey (refObj))
                return datas[refObj].count;
            else
                return 0;
        }
    }

	
	public GameItemCtrl AutoGetExpSeed()
	{
		// Returns the first seed, in order 1 to 4, that has a positive count, or null if none
		// does.
		if (ExpSeed1Count > 0)
			return datas [expSeed1];
		else if (ExpSeed2Count > 0) 
			return datas [expSeed2];
		else if (ExpSeed3Count > 0) 
			return datas [expSeed3];
		else if (ExpSeed4Count > 0) 
			return datas [expSeed4];
			
		return null;
	}
	
	public void RemoveItemCount(string id, int count)
	{
		// Unknown ids are ignored; only an exact zero removes the entry.
		if (datas.ContainsKey(id)) {
			datas[id].count -= count;
			if (datas[id].count == 0){
				datas.Remove(id);
				itemList.Remove(id);
			}
		}
	}
	
	public void AutoUseItem(string id, int count)
	{
		// Only forwards the request to the server; local counts are not changed here.
		ServerItem.Instance.AutoUseItem(id, count);
	}
}
