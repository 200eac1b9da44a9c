/*
 * Client-side layer for guild activity features: blessings, donations, the guild shop, guild
 * level-up and the guild boss fight. Each public Game* method forwards a request to ServerGuild.
 * The matching private handler, subscribed in InitCallBack, updates the locally cached state and
 * then raises this class's own event for listeners. Init must create the data holders before any
 * server callback arrives, because every handler writes into them. The small classes at the end
 * hold that cached state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGuild : GameBase
{
    /// <summary>
    /// Created lazily by Instance; the private constructor leaves Instance as the only way to get
    /// an object.
    /// </summary>
    private static GameGuild instance;

    public event GameGuildActivityCallBack gameGuildActivityCallBack;

    public event GameSetGuildBodyStateCallBack gameSetGuildBodyStateCallBack;


    public event GameRefreshGuildShopCallBack gameRefreshGuildShopCallBack;

    public event GameGuildShopBuyCallBack gameGuildShopBuyCallBack;

    public event GameGuildBlessCallBack gameGuildBlessCallBack;

    public event GameGuildContributeCallBack gameGuildContributeCallBack;

    public event GameGuildLevelUpCallBack gameGuildLevelUpCallBack;

    public event GameGuildRefreshBossCallBack gameGuildRefreshBossCallBack;

    public event GameGuildBossPreHitCallBack gameGuildBossPreHitCallBack;

    public event GameGuildBossHitCallBack gameGuildBossHitCallBack;

    public event GameGuildHitRankCallBack gameGuildHitRankCallBack;

    /// <summary>
    /// Rebuilt by InitGameData with one entry for each bless config row whose drop id exists in the
    /// drop table.
    /// </summary>
    public List<GuildBlessDrop> blessDrop;

    public GuildBless mGuildBlessData;

    public GuildContribute mGuildContributeData;

    /// <summary>
    /// Keys come from the server's guildShopMap. The buy handler looks slots up by
    /// index.ToString(), so the keys must be the decimal form of the slot positions.
    /// </summary>
    public Dictionary<string, GuildShopBean> mGuildShopData;

    public GameGuildBossData mGuildBossData;

    public GameGuildBossHitreward mGuilBossHitReward;

    public static GameGuild Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameGuild();
            }
            return instance;
        }
    }

    /// <summary>
    /// Read live from ServerGuild on each access, casting the current player's bodyType to the
    /// enum; nothing is cached.
    /// </summary>
    public GuildBodyState bodyState
    {
        get
        {
            return (GuildBodyState)ServerGuild.Instance.GetGuildBodyByID(GamePlayer.Instance.data.playerId).bodyType;
        }
    }

    /// <summary>
    /// Set from the server's guildContribute on an activity refresh. Buy, bless and donate handlers
    /// then adjust it locally until the next refresh.
    /// </summary>
    public int guildPoint;

    private GameGuild()
    {

    }

    /// <summary>
    /// The handlers dereference these holders, so they must exist before any subscribed server
    /// callback fires.
    /// </summary>
    public override void Init()
    {
        base.Init();
        InitCallBack();

        mGuildBlessData = new GuildBless();
        mGuildContributeData = new GuildContribute();
        mGuildShopData = new Dictionary<string, GuildShopBean>();
        mGuildBossData = new GameGuildBossData();
        mGuilBossHitReward = new GameGuildBossHitreward();
    }

    /// <summary>
    /// Only the first entry of each drop list is used. Rows without a drop entry are logged and
    /// skipped, so blessDrop can be shorter than the bless table. int.Parse throws if the drop type
    /// is not numeric.
    /// </summary>
    public override void InitGameData()
    {

        blessDrop = new List<GuildBlessDrop>();
        foreach (var index in ClientUnionBlessData.Instance.dic)
        {
            GuildBlessDrop bean = new GuildBlessDrop();

            if (ClientDropData.Instance.dic.ContainsKey(index.Value.dropId))
            {
                bean.count = ClientDropData.Instance.dic[index.Value.dropId][0].count;
                bean.dropId = ClientDropData.Instance.dic[index.Value.dropId][0].id;
                bean.dropType = int.Parse(ClientDropData.Instance.dic[index.Value.dropId][0].type);
                blessDrop.Add(bean);
            }
            else
            {
                Debug.LogError("Union Bless ClientDrop error");
            }
        }
    }

    public void InitCallBack()
    {
        // Subscribes only when firstLogin is true; otherwise it returns without adding any
        // handler.
        if (!InitData.Instance.firstLogin)
            return;

        ServerGuild.Instance.serverGuildActivityCallBack += GameGuildActivityHandler;

        ServerGuild.Instance.serverSetGuildBodyStateCallBack += GameSetGuildBodyStateHandler;
        ServerGuild.Instance.serverRefreshGuildShopCallBack += GameRefreshGuildShopHandler;
        ServerGuild.Instance.serverGuildShopBuyCallBack += GameGuildShopBuyHandler;
        ServerGuild.Instance.serverGuildBlessCallBack += GameGuildBlessHandler;
        ServerGuild.Instance.serverGuildContributeCallBack += GameGuildContributeHandler;
        ServerGuild.Instance.serverGuildLevelUpCallBack += GameGuildLevelUpHandler;
        ServerGuild.Instance.serverGuildRefreshBossCallBack += GameGuildRefreshBossHandler;

        ServerGuild.Instance.serverGuildBossPreHitCallBack += GameGuildBossPreHitHandler;

        ServerGuild.Instance.serverGuildBossHitCallBack += GameGuildBossHitHandler;

        ServerGuild.Instance.serverGuildHitRankCallBack += GameGuildHitRankHandler;
    }



    public void GameGetGuildActivity()
    {
        ServerGuild.Instance.ServerGetGuildActivity();
    }

    /// <summary>
    /// Replaces the shop dictionary instead of clearing it, so a listener holding the old reference
    /// keeps the stale copy.
    /// </summary>
    private void GameGuildActivityHandler()
    {
        mGuildShopData = new Dictionary<string, GuildShopBean>();
        guildPoint = ServerGuild.Instance.MyGuildActibity.guildContribute;

        mGuildBlessData.isFreebless = ServerGuild.Instance.MyGuildActibity.freeBlessNum;
        mGuildContributeData.contributeNum = ServerGuild.Instance.MyGuildActibity.contributeNum;
        foreach (var index in ServerGuild.Instance.MyGuildActibity.guildShopMap)
        {
            GuildShopBean bean = new GuildShopBean();
            bean.goodId = index.Value.flag;
            bean.times = index.Value.time;
            mGuildShopData.Add(index.Key, bean);
        }

        mGuildBossData.boss = ServerGuild.Instance.MyGuildActibity.guildBossDataBean;
        mGuildBossData.beatBosstopName = ServerGuild.Instance.MyGuildActibity.beatHpTopName;
        mGuildBossData.hitnum = ServerGuild.Instance.MyGuildActibity.bossHitNum;

        // The event is null when nothing is subscribed; the same check guards every raise below.
        if (gameGuildActivityCallBack != null)
        {
            gameGuildActivityCallBack();
        }
    }

    public void GameSetGuildBodyState(string playerID, int position)
    {
        ServerGuild.Instance.ServerSetGuildBodyState(playerID, position);
    }
    private void GameSetGuildBodyStateHandler()
    {
        if (gameSetGuildBodyStateCallBack != null)
        {
            gameSetGuildBodyStateCallBack();
        }
    }

    public void GameRefreshGuildShop()
    {
        ServerGuild.Instance.ServerRefreshGuildShop();
    }

    /// <summary>
    /// Rebuilds only the shop from MyGuildActibity and leaves points, bless, donate and boss data
    /// untouched.
    /// </summary>
    private void GameRefreshGuildShopHandler()
    {
        mGuildShopData = new Dictionary<string, GuildShopBean>();
        foreach (var index in ServerGuild.Instance.MyGuildActibity.guildShopMap)
        {
            GuildShopBean bean = new GuildShopBean();
            bean.goodId = index.Value.flag;
            bean.times = index.Value.time;
            mGuildShopData.Add(index.Key, bean);
        }
        if (gameRefreshGuildShopCallBack != null)
        {
            gameRefreshGuildShopCallBack();
        }
    }

    public void GameGuildShopBuy(int positionId, string goodId)
    {
        ServerGuild.Instance.ServerGuildShopBuy(positionId, goodId);
    }

    /// <summary>
    /// Marks the bought slot's times as 0, then finds the price through the slot's goodId. For
    /// example, guildPoint 500 with price 120 leaves 380. A missing slot or goodId throws
    /// KeyNotFoundException.
    /// </summary>
    private void GameGuildShopBuyHandler(int index, List<GameDropCtrl> gameDrop)
    {
        mGuildShopData[index.ToString()].times = 0;
        int price = ClientUnionShopData.Instance.dic[mGuildShopData[index.ToString()].goodId.ToString()].price;
        guildPoint -= price;
        if (gameGuildShopBuyCallBack != null)
        {
            gameGuildShopBuyCallBack(index, gameDrop);
        }
    }

    public void GameGuildBless(int times)
    {
        ServerGuild.Instance.ServerGuildBless(times);
    }

    /// <summary>
    /// Free blesses are used first. With isFreebless at 1, the first bless drops it to 0 at no
    /// cost, and the next deducts blessConsumption from guildPoint. Each callback counts as one
    /// bless whatever times was requested.
    /// </summary>
    private void GameGuildBlessHandler(List<GameDropCtrl> drop)
    {
        GameDrop.Instance.CheckDrop(drop);

        if (mGuildBlessData.isFreebless > 0)
        {
            mGuildBlessData.isFreebless--;
        }
        else
        {
            guildPoint -= mGuildBlessData.blessConsumption;
        }

        if (gameGuildBlessCallBack != null)
        {
            gameGuildBlessCallBack(drop);
        }
    }

    public void GameGuildContribute(int type)
    {
        ServerGuild.Instance.ServerGuildContribute(type);
    }

    /// <summary>
    /// The donation type, as a string, keys the donate table. The row's exp goes to the guild and
    /// its contribution to guildPoint. Both currencies are then passed to UpdatePlayer with only
    /// one reduced.
    /// </summary>
    private void GameGuildContributeHandler(int type)
    {
        ServerGuild.Instance.MyGuildInfo.guildExp += ClientUnionDonateData.Instance.dic[type.ToString()].exp;
        guildPoint += ClientUnionDonateData.Instance.dic[type.ToString()].contribution;

        // costType 0 charges gems; any other value charges gold. For example, gold 1000 with cost
        // 20 gives UpdatePlayer(gem, 980).
        if (ClientUnionDonateData.Instance.dic[type.ToString()].costType == 0)
        {
            int gem = ServerPlayer.Instance.data.gem - ClientUnionDonateData.Instance.dic[type.ToString()].cost;
            ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
        }
        else
        {
            int gold = ServerPlayer.Instance.data.gold - ClientUnionDonateData.Instance.dic[type.ToString()].cost;
            ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem, gold);
        }

        // Decremented once per callback with no lower bound check here.
        mGuildContributeData.contributeNum--;

        if (gameGuildContributeCallBack != null)
        {
            gameGuildContributeCallBack();
        }
    }

    public void GameGuildLevelUp(string guildId)
    {
        ServerGuild.Instance.ServerGuildLevelUp(guildId);
    }

    private void GameGuildLevelUpHandler()
    {
        if (gameGuildLevelUpCallBack != null)
        {
            gameGuildLevelUpCallBack();
        }
    }


    public void GameGuildRefreshBoss()
    {
        ServerGuild.Instance.ServerGuildRefreshBoss();
    }

    private void GameGuildRefreshBossHandler()
    {
        mGuildBossData.boss = ServerGuild.Instance.MyGuildActibity.guildBossDataBean;
        if (gameGuildRefreshBossCallBack != null)
        {
            gameGuildRefreshBossCallBack();
        }
    }

    public void GameGuildBossPreHit()
    {
        // Needs mGuildBossData.boss to have been filled by an activity or boss refresh; otherwise
        // this throws NullReferenceException.
        ServerGuild.Instance.ServerGuildBossPreHit(Instance.mGuildBossData.boss.monsterId);
    }

    private void GameGuildBossPreHitHandler(int leftHp, string monsterId)
    {
        // Both sides of the fight are set up before the event is raised, so listeners can start
        // the battle straight away.
        InitInfectMonsterFightData(leftHp, monsterId);
        InitInfectPlayerFightData();
        if (gameGuildBossPreHitCallBack != null)
        {
            gameGuildBossPreHitCallBack();
        }
    }

    /// <summary>
    /// Builds six slots with the boss at its configured position and null elsewhere. For example,
    /// position 2 gives [null, null, boss, null, null, null]. A position outside 0–5 leaves all six
    /// slots null.
    /// </summary>
    private void InitInfectMonsterFightData(int leftHp, string monsterId)
    {
        List<Fighter> monsterList = new List<Fighter>();
        Fighter itemF;
        ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(monsterId);
        for (int i = 0; i < 6; i++)
        {
            if (i == clientMonsterCtrl.position)
            {
                itemF = new Fighter();
                itemF.InitData(clientMonsterCtrl);
                // The maximum hp comes from config, while curHp is the server's remaining hp, so
                // the fight resumes from earlier damage.
                itemF.hp = clientMonsterCtrl.hp;
                itemF.curHp = leftHp;
                monsterList.Add(itemF);
            }
            else
            {
                monsterList.Add(null);
            }
        }

        List<FightDataCtrl> fds = new List<FightDataCtrl>();
        FightDataCtrl data = new FightDataCtrl();
        data.fighters = monsterList;
        fds.Add(data);
        HxSingleton<FightData>.Ins.InitPVEEnemyData(fds);
    }

    /// <summary>
    /// Gives one slot per team entry in team order, with null for an empty slot or one without a
    /// card, so positions line up with the team.
    /// </summary>
    private void InitInfectPlayerFightData()
    {
        GameTeamCtrl[] teams = GameTeam.Instance.teams;
        List<Fighter> listChild = new List<Fighter>();

        Fighter f;
        foreach (var item in teams)
        {
            f = new Fighter();
            if (item != null && item.card != null)
            {
                f.InitData(item);
                listChild.Add(f);
            }
            else
            {
                listChild.Add(null);
            }
        }
        FightDataCtrl curPlayerData = new FightDataCtrl();
        curPlayerData.fighters = listChild;
        HxSingleton<FightData>.Ins.InitPlayerData(curPlayerData);
    }

    public void ServerGuildBossHit(int hit, bool iswin)
    {
        ServerGuild.Instance.ServerGuildBossHit(hit);
    }

    private void GameGuildBossHitHandler()
    {
        // Copies the boss's remaining hp from mGuilBossHitReward.reward and uses up one of the
        // player's hits.
        mGuildBossData.boss.leftHp = mGuilBossHitReward.reward.leftHp;
        mGuildBossData.hitnum--;
        if (gameGuildBossHitCallBack != null)
        {
            gameGuildBossHitCallBack();
        }
    }


    public void GameGuildHitRank()
    {
        ServerGuild.Instance.ServerGuildHitRank();
    }

    private void GameGuildHitRankHandler()
    {
        if (gameGuildHitRankCallBack != null)
        {
            gameGuildHitRankCallBack();
        }
    }


    public delegate void GameGuildActivityCallBack();
    public delegate void GameSetGuildBodyStateCallBack();
    public delegate void GameRefreshGuildShopCallBack();
    public delegate void GameGuildShopBuyCallBack(int index, List<GameDropCtrl> gameDrop);
    public delegate void GameGuildBlessCallBack(List<GameDropCtrl> drop);
    public delegate void GameGuildContributeCallBack();
    public delegate void GameGuildLevelUpCallBack();
    public delegate void GameGuildRefreshBossCallBack();
    public delegate void GameGuildBossPreHitCallBack();
    public delegate void GameGuildBossHitCallBack();
    public delegate void GameGuildHitRankCallBack();
}

/// <summary>
/// isFreebless holds a count of free blesses left, decremented per bless. blessConsumption is
/// reread from config on every access.
/// </summary>
public class GuildBless
{
    public int isFreebless;

    public int blessConsumption
    {
        get
        {
            return ClientBaseConfig.Instance.data.guildBlessGem;
        }
    }
}

/// <summary>
/// The three fixed levels 1–3 correspond to the keys "1", "2" and "3" in the donate table, the same
/// keys the donate handler builds from its type.
/// </summary>
public class GuildContribute
{
    public int contributeNum;
    public ContributeLevel[] contributes = new ContributeLevel[3];

    public GuildContribute()
    {
        contributes[0] = new ContributeLevel(1);
        contributes[1] = new ContributeLevel(2);
        contributes[2] = new ContributeLevel(3);
    }
}

/// <summary>
/// Each property looks up the donate table on every access; a level with no row throws
/// KeyNotFoundException.
/// </summary>
public class ContributeLevel
{
    public int level;

    public ContributeLevel(int levl)
    {
        level = levl;
    }

    public int Exp
    {
        get { return ClientUnionDonateData.Instance.dic[level.ToString()].exp; }
    }

    public int Contribute
    {
        get { return ClientUnionDonateData.Instance.dic[level.ToString()].contribution; }
    }

    public int Cost
    {
        get { return ClientUnionDonateData.Instance.dic[level.ToString()].cost; }
    }

}

public class GuildBlessDrop
{
    public int dropType;
    public string dropId;
    public int count;
}



/// <summary>
/// goodId comes from the server's flag and times from its time; a purchase sets times to 0.
/// </summary>
public class GuildShopBean
{
    public string goodId;
    public int times;
}


/// <summary>
/// Filled by the activity handler. boss is replaced on a boss refresh, and hitnum counts down once
/// per boss hit.
/// </summary>
public class GameGuildBossData
{
    public GuildBoss boss;
    public string beatBosstopName;
    public int hitnum;
}

public class GameGuildBossHitreward
{
    public GameGuildBossReward reward;
    public int score;
}

public class GameGuildBossReward
{
    public int leftHp;
    public int gold;
    public int contribution;
    public List<DropCtrl> drop;
}
