/*
 * Tracks invite reward tiers. InitGameData reads the invite code and the invite count from
 * ServerInvite, then builds one GameInviteCtrl for each non-empty reward entry in the client
 * invite config. It also marks the tiers that the server reports as already claimed. Invite and
 * GetInvitePrices only forward requests to ServerInvite. The replies arrive in InviteCallBack and
 * GetInvitePricesCallBack, which Init subscribed; they turn server drops into display items and
 * raise this class's own events. InitGameData must run before a claim reply arrives, because it
 * creates dic, which that reply indexes.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One reward tier: dropId is the configured reward, count is the invite total that unlocks it, and
/// haveGot records whether it has been claimed.
/// </summary>
public class GameInviteCtrl
{
    public string dropId;

    public int count;

    public bool haveGot;

    /// <summary>
    /// True once the shared invite total reaches this tier's threshold; for example, count 3
    /// unlocks at nowInviteCount 3 or more. haveGot is not consulted here.
    /// </summary>
    public bool canGet {
        get {
            if (count <= GameInvite.Instance.nowInviteCount) {
                return true;
            }
            return false;
        }
    }
}

public class GameInvite : GameBase
{
	private static GameInvite instance;

    private GameInvite()
    {
    }

    /// <summary>
    /// Lazily creates the single instance on first access; the constructor is private, so instances
    /// come only from here.
    /// </summary>
    public static GameInvite Instance {
        get {
            if (instance == null)
                instance = new GameInvite();
            return instance;
        }
    }

    public int nowInviteCount;

    public string inviteCode;

    /// <summary>
    /// Tier thresholds in config order, matching the keys of dic.
    /// </summary>
    public List<int> lists;

    public Dictionary<int, GameInviteCtrl> dic;

    public override void Init()
    {
        base.Init();
        // Subscription here is unconditional, so each Init call adds one more handler per event,
        // and a reply then runs that handler once per subscription.
        InitCallBack();
    }

    public override void InitGameData()
    {
        inviteCode = ServerInvite.Instance.data.invite_code;
        if (ServerInvite.Instance.data.invite != null) {
            // The invite count is the number of entries in the server's invite array; a null array
            // counts as zero.
            nowInviteCount = ServerInvite.Instance.data.invite.Length;
        } else {
            nowInviteCount = 0;
        }
        lists = new List<int>();
        dic = new Dictionary<int, GameInviteCtrl>();
        // Tier keys come from array position, not content: a non-empty entry at index i needs i +
        // 1 invites, so entries at indexes 0 and 2 give tiers 1 and 3.
        for (int i = 0; i < ClientInviteData.Instance.data.invite_award.Length; i++) {
            if (!ClientInviteData.Instance.data.invite_award[i].Equals(string.Empty)) {
                GameInviteCtrl game = new GameInviteCtrl();
                game.dropId = ClientInviteData.Instance.data.invite_award[i];
                game.count = i + 1;

                lists.Add(game.count);
                // Keys are distinct because each index is used once, so dic.Add does not meet a
                // repeat here.
                dic.Add(game.count, game);
            }
        }
        //已经领取的
        foreach (int i in ServerInvite.Instance.data.invite_award) {
            // Each claimed threshold that the server reports must match a configured tier, or the
            // indexer throws KeyNotFoundException.
            dic[i].haveGot = true;
        }
    }

    public void InitCallBack()
    {
        ServerInvite.Instance.serverInviteOKCallBack += new ServerInvite.ServerInviteOKCallBack(InviteCallBack);
        ServerInvite.Instance.serverGetInvitePricesOKCallBack += new ServerInvite.ServerGetInvitePricesOKCallBack(GetInvitePricesCallBack);
    }

    public void Invite(string code)
    {
        // The result arrives later through InviteCallBack.
        ServerInvite.Instance.Invite(code);
    }

    public void InviteCallBack(List<GameDropCtrl> ctrls)
    {
        // Drops go to GameDrop first and are then converted for display. Every drop yields one
        // GetItemCtrl: SKILL sets only count, while EXP, ST, SP and unlisted types keep their
        // defaults.
        GameDrop.Instance.CheckDrop(ctrls);
        List<GetItemCtrl> list = new List<GetItemCtrl>();
        foreach (GameDropCtrl drop in ctrls) {
            GetItemCtrl item = new GetItemCtrl();
            switch (drop.type) {
                case DropType.EQUIP:
                    // Icon lookups index the catalog dictionaries directly and throw if the drop
                    // id is unknown.
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.SKILL:
                    item.count = drop.count;
                    break;
                case DropType.ITEM:
                    item.icon = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.GOLD:
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    item.count = drop.count;
                    break;
                case DropType.GEM:
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    item.count = drop.count;
                    break;
                case DropType.EXP:
                    break;
                case DropType.STONE:
                    item.icon = HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.ST:
                    break;
                case DropType.SP:
                    break;
            }
            list.Add(item);
        }

        // The display list is built either way; the event is raised only when it has subscribers.
        if (gameInviteOKCallBack != null)
            gameInviteOKCallBack(list);
    }

    public delegate void GameInviteOKCallBack(List<GetItemCtrl> list);

    public event GameInviteOKCallBack gameInviteOKCallBack;

    public void GetInvitePrices(int number)
    {
        // The claimed tier is identified by its invite threshold, and the reply comes through
        // GetInvitePricesCallBack.
        ServerInvite.Instance.GetInvitePrice(number);
    }

    public void GetInvitePricesCallBack(int count, List<GameDropCtrl> ctrls)
    {
        // The tier is marked claimed before the drops are processed; a count with no configured
        // tier throws here, and nothing after it runs.
        dic[count].haveGot = true;
        GameDrop.Instance.CheckDrop(ctrls);
        List<GetItemCtrl> list = new List<GetItemCtrl>();
        // Same drop-to-display mapping as InviteCallBack; only the raised event differs.
        foreach (GameDropCtrl drop in ctrls) {
            GetItemCtrl item = new GetItemCtrl();
            switch (drop.type) {
                case DropType.EQUIP:
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.SKILL:
                    item.count = drop.count;
                    break;
                case DropType.ITEM:
                    item.icon = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.GOLD:
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    item.count = drop.count;
                    break;
                case DropType.GEM:
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    item.count = drop.count;
                    break;
                case DropType.EXP:
                    break;
                case DropType.STONE:
                    item.icon = HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[drop.id].icon);
                    item.count = drop.count;
                    break;
                case DropType.ST:
                    break;
                case DropType.SP:
                    break;
            }
            list.Add(item);
        }

        if (gameGetInvitePricesOKCallBack != null)
            gameGetInvitePricesOKCallBack(list);
    }

    public delegate void GameGetInvitePricesOKCallBack(List<GetItemCtrl> list);

    public event GameGetInvitePricesOKCallBack gameGetInvitePricesOKCallBack;
}
