/*
 * Holds the client's arena ranking state as a lazily created singleton and forwards each request
 * to ServerRank, whose completion events it subscribes to in InitCallBack and raises again as its
 * own events after updating local state. SetRankDic rebuilds the ordered id list roleLists and the
 * id-to-row map dic from server rank rows. Each GameRankCtrl row queues an avatar download when
 * its image is missing, and pending ids are tracked in needToLoadRoles. A challenge reply becomes
 * enemy and player FightDataCtrl teams in FightData before the PVP scene loads. The exchange and
 * refresh handlers keep ownerScores current, and GameRefTime records the time left for refresh
 * entries.
 */
using System;
using System.Collections.Generic;

public class GameRank : GameBase
{
    public List<String> roleLists;  
    public Dictionary<String, GameRankCtrl> dic;
    public List<String> needToLoadRoles;
    public int ownerPosotion;
    public int ownerScores;
    public int challengePlayerLevel;
    public int addExp;
    public String challengePlayerName;
    public PVPFeedBack feed;
    public ServerPlayerDataPackage package;
    public int preRequestRankDataTimerCount;
    public int hasChallengeCount; 
    
    public delegate void GameRankErrorCallBack();
    public event GameRankErrorCallBack gameRankErrorCallBack;
    
    public delegate void GameRankOkCallBack();
    public event GameRankOkCallBack gameRankOkCallBack;

    public delegate void GameRankExchangeOkCallBack();
    public event GameRankExchangeOkCallBack gameRankExchangeOkCallBack;

    public delegate void GameRankExchangeCardOkCallBack();
    public event GameRankExchangeCardOkCallBack gameRankExchangeCardOkCallBack;

    public delegate void GameRankAwardOkCallBack(int level);
    public event GameRankAwardOkCallBack gameRankAwardOkCallBack;

    public delegate void GameRankViewSomeOneOkCallBack();
    public event GameRankViewSomeOneOkCallBack gameRankViewSomeOneOkCallBack;

    public delegate void GameRefreshScoreOkCallBack(int score);
    public event GameRefreshScoreOkCallBack gameRefreshScoreOkCallBack;
    

    private static GameRank instance;
    public static GameRank Instance
    {
        get
        {
            if (instance == null) instance = new GameRank();
            return instance;
        }
    }

    private GameRank() { }

    /// <summary>
    /// Must run before SetRankDic or any GameRankCtrl.Init, since both use roleLists, dic and
    /// needToLoadRoles, which are created here. Calling it again replaces them with empty
    /// collections and resets the rank-data timestamp to 0.
    /// </summary>
    public override void Init()
    {
        base.Init();
        roleLists = new List<String>();
        dic = new Dictionary<string, GameRankCtrl>();
        needToLoadRoles = new List<string>();
        InitCallBack();
        preRequestRankDataTimerCount = 0;
    }

    public override void InitGameData()
    {
        base.InitGameData();
        LoginCtrl.nowProgress = "初始化排行...";
        // The challenge counter starts from the server's arenaTime for the logged-in player.
        hasChallengeCount = ServerPlayer.Instance.data.arenaTime;
    }

    public void SetRankFeed(PVPFeedBack pvpFeed)
    {
        feed = pvpFeed;
    }

    /// <summary>
    /// Replaces the whole ranking with the rows given and leaves roleLists sorted by ascending
    /// position. An empty array leaves both collections empty. A repeated playerId makes dic.Add
    /// throw ArgumentException partway through the loop.
    /// </summary>
    public void SetRankDic(ServerRankCtrl[] datas)
    {
        roleLists.Clear();
        dic.Clear();
        foreach (ServerRankCtrl ctrl in datas)
        {
            GameRankCtrl rankCtrl = new GameRankCtrl();
            rankCtrl.Init(ctrl);
            roleLists.Add(ctrl.playerId);
            dic.Add(ctrl.playerId, rankCtrl);
        }
        SortPositions();
    }
    
    private void SortPositions()
    {
        // Subtraction orders by ascending rank: positions 3 and 1 give 2, so the row at position 1
        // comes first. Instance is the only object the private constructor lets exist, so it is
        // this same object.
        Instance.roleLists.Sort(new Comparison<string>((id0, id1) =>
        {
            return Instance.dic[id0].position - Instance.dic[id1].position;
        }));
    }

    public void InitCallBack()
    {
        // Handlers are added only on a first login, so later Init calls do not attach them to
        // ServerRank's events again; a handler added twice would run twice per reply.
        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerRank.Instance.serverChallengeRankOKCallBack += ChallengeRankOKCallBack;
        ServerRank.Instance.serverRankOkCallBack += ShowRankOKCallBack;
        ServerRank.Instance.serverRefreshOkCallBack += RefreshScoreOkCallBack;
        ServerRank.Instance.serverGetRankAwardOkCallBack += Instance_serverGetRankAwardOkCallBack;
        ServerRank.Instance.serverExchangeOkCallBack += Instance_serverExchangeOkCallBack;
        ServerRank.Instance.serverExchangeCardOkCallBack += Instance_serverExchangeCardOkCallBack;
        ServerRank.Instance.serverRankViewSomeOneOkCallBack += Instance_serverRankViewSomeOneOkCallBack;
    }

    #region show Rank

    public void ShowRank()
    {
        ServerRank.Instance.ShowRank();
    }
    /// <summary>
    /// Stamps preRequestRankDataTimerCount with GameThread.count when the rank reply arrives,
    /// before subscribers are notified.
    /// </summary>
    public void ShowRankOKCallBack()
    {
        preRequestRankDataTimerCount = GameThread.count;
        if (gameRankOkCallBack != null)
        {
            gameRankOkCallBack();
        }
    }

    #endregion

    #region challenge rank

    public void ChallengeRank(String roleId)
    {
        ServerRank.Instance.ChallengeRank(roleId);
    }
    /// <summary>
    /// The parameter hides the feed field, which this method leaves unchanged. The fight starts
    /// when the VIP allowance minus feed.arenaTimes is 0 or more. For example, an allowance of 5
    /// with arenaTimes 5 gives 0 and proceeds, while arenaTimes 6 gives -1 and shows the LANG_217
    /// confirm dialog instead.
    /// </summary>
    public void ChallengeRankOKCallBack(PVPFeedBack feed)
    {
        int canChallengeCount = GetTotalCount();
        if ((canChallengeCount - feed.arenaTimes) >= 0)
        {

            InitEnemyPVPData(feed);
            InitPlayerPVPData();

            // Both teams are handed to FightData before the rank window closes and the Rank fight
            // scene starts loading.
            GameUI_Rank.instance.ClickClose();
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Pvp, FightType.Rank);
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_217));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    /// <summary>
    /// Reads the first VIP table entry whose desc is arena_times_extra and parses its column for
    /// the player's VIP level, so VIP 3 reads vipList[3]. It returns 0 when no entry matches.
    /// int.Parse throws on a non-numeric cell, and a level past the end of vipList throws too.
    /// </summary>
    public int GetTotalCount()
    {
        int index = ServerPlayer.Instance.data.vipLevel;
        foreach (ClientVipCtrl vipCtrl in ClientVipData.Instance.datas)
        {
            if (vipCtrl.desc.Equals("arena_times_extra"))
            {
                return int.Parse(vipCtrl.vipList[index]);
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds a six-slot enemy team from the defence fighters. The first pass collects distinct
    /// team card ids, which every fighter's InitLuck shares. The second pass fills each fighter
    /// from the card tables and puts it in slot teamIdx - 1, so teamIdx must be between 1 and 6.
    /// Slots with no fighter stay null.
    /// </summary>
    public void InitEnemyPVPData(PVPFeedBack feed)
    {
        List<Fighter> enemyFighters = new List<Fighter>();
        Dictionary<string, string> cardIdDic = new Dictionary<string, string>();
        Dictionary<string, string> equipmentIdDic = new Dictionary<string, string>();
        for (int i = 0; i < 6; i++)
        {
            enemyFighters.Add(null);
            // The length check lets a defence array shorter than six still produce six slots.
            if (i < feed.defence.Length && feed.defence[i] != null && feed.defence[i].cardid != null)
            {
                // Drops the last two characters of the card id: an id of length 10 keeps its first
                // 8. An id shorter than two characters makes Substring throw.
                string tempTeamCardId = feed.defence[i].cardid.Substring(0, feed.defence[i].cardid.Length - 2);
                if (!cardIdDic.ContainsKey(tempTeamCardId))
                {
                    cardIdDic.Add(tempTeamCardId, null);
                }
                UnityEngine.Debug.Log("TeamCardID:"+ tempTeamCardId);
            }
        }
        foreach (Fighter fighter in feed.defence)
        {
            if (fighter != null && fighter.cardid != string.Empty && fighter.cardid != null)
            {
                String pid = fighter.cardid;
                // An id missing from ClientCardData throws KeyNotFoundException here.
                ClientCardCtrl cardCtrl = ClientCardData.Instance.dic [pid];
                cardCtrl.cardId = pid;
                GameCardCtrl gameCardCtrl = new GameCardCtrl();
                gameCardCtrl.cardId = pid;
                gameCardCtrl.level = fighter.level;
                gameCardCtrl.stage = fighter.advLevel;
                gameCardCtrl.InitData(cardCtrl);
                fighter.name = cardCtrl.name;
                fighter.attackType = (eCardAttackType)cardCtrl.attackType;
                fighter.nature =(eCardNature)cardCtrl.nature;
                fighter.monsterName = cardCtrl.model;
                fighter.selfSkill =  gameCardCtrl.skill;
                fighter.InitSkillDamage(fighter);
                fighter.allSkills = fighter.MergeAllSkills(gameCardCtrl.skill, fighter.skills);
                fighter.monstType = 2;
                // Star is initStar plus 0.4 per card level, truncated: initStar 2 and level 7 give
                // (int)(2 + 2.8) = 4. Star becomes the skill level, scales ma and overwrites
                // initStar.
                int star =(int)(fighter.initStar + gameCardCtrl.level*0.4f);
                fighter.selfSkill.level = star;
                // Base ma plus growth per star, e.g. 100 + 10 × 4 = 140.
                int ma =  gameCardCtrl.data.ma +  gameCardCtrl.data.maGrowth *star;
                fighter.ma = ma;
                gameCardCtrl.star = star;
                fighter.initStar = star;
                fighter.icon = gameCardCtrl.data.icon;
                fighter.pi = 0;
                enemyFighters[fighter.teamIdx - 1] = fighter;
                gameCardCtrl.InitPVPData();

                // Cleared for each fighter, so each InitLuck call sees only that fighter's
                // distinct non-empty equipment ids. cardIdDic stays shared by the whole team.
                equipmentIdDic.Clear();
                for (int i = 0; i < fighter.equipSlot.Count; i++)
                {
                    if (!fighter.equipSlot[i].Equals(string.Empty) && !equipmentIdDic.ContainsKey(fighter.equipSlot[i]))
                    {
                        equipmentIdDic.Add(fighter.equipSlot[i], null);
                    }
                }
                fighter.InitLuck(cardIdDic, equipmentIdDic);
            }
        }

        FightDataCtrl enemyTeamCtrl = new FightDataCtrl();
        enemyTeamCtrl.fighters = enemyFighters;
        enemyTeamCtrl.intelligence = 0;
        enemyTeamCtrl.power = 0;
        enemyTeamCtrl.skill = 0;
        HxSingleton<FightData>.Ins.InitPVPEnemyData(enemyTeamCtrl);
    }

    /// <summary>
    /// Mirrors GameTeam.teams slot for slot. A team entry with a card becomes a new Fighter and any
    /// other slot becomes null, so the list has teams.Length entries aligned with team positions.
    /// </summary>
    public void InitPlayerPVPData()
    {
        List<Fighter> userFighters = new List<Fighter>();
        for (int i = 0; i < GameTeam.Instance.teams.Length; i++)
        {
            GameTeamCtrl tc = GameTeam.Instance.teams[i];
            if (tc != null && tc.card != null)
            {
                
                Fighter fc = new Fighter();
                fc.InitData(tc);
                userFighters.Add(fc);
            }
            else
            {
                
                userFighters.Add(null);
            }
        }
        FightDataCtrl userTeamCtrl = new FightDataCtrl();
        userTeamCtrl.fighters = userFighters;
        userTeamCtrl.intelligence = 0;
        userTeamCtrl.power = 0;
        userTeamCtrl.skill = 0;
        HxSingleton<FightData>.Ins.InitPlayerData(userTeamCtrl);
    }



    #endregion
    #region rank win

    public void RankWin(int state)
    {
        ServerRank.Instance.RankWin(state);
    }

    #endregion


    #region 兑换物品


    /// <summary>
    /// Deducts score × count for every exchange row whose dropId matches, without stopping at the
    /// first match. For example, score 50 and count 3 take 150 from ownerScores. No match leaves
    /// the score unchanged, and subscribers are notified either way.
    /// </summary>
    private void Instance_serverExchangeOkCallBack(int count, string dropId)
    {
        foreach (RankExchangeCtrl dict in ClientRankScore.Instance.rankExchangeDatas)
        {
            if (dict.dropId.Equals(dropId))
            {
                ownerScores = ownerScores - dict.score*count;
            }
        }
        if (gameRankExchangeOkCallBack != null)
        {
            gameRankExchangeOkCallBack();
        }
    }


    public void ExchangeNew(int count,string cardId)
    {
        ServerRank.Instance.ExchangeNew(count,cardId);
    }

    /// <summary>
    /// Unlike the item exchange, this stops at the first matching row and deducts its score once,
    /// with no count factor.
    /// </summary>
    private void Instance_serverExchangeCardOkCallBack(string dropId)
    {
        foreach (RankExchangeCtrl dict in ClientRankScore.Instance.rankExchangeDatas)
        {
            if (dict.dropId.Equals(dropId))
            {
                ownerScores = ownerScores - dict.score;
                break;
            }
        }
        if (gameRankExchangeCardOkCallBack != null)
        {
            gameRankExchangeCardOkCallBack();
        }
    }
    

    #endregion

    #region 领取排名奖励

    public void GetRankAward(int level)
    {
        ServerRank.Instance.GetRankAward(level);
    }

    /// <summary>
    /// Subscribers are notified before the reward is credited. The claimed tier picks a fixed jewel
    /// count: level 20 adds 150 and level 1 adds 300. Any other level falls to default and credits
    /// an item with count 0.
    /// </summary>
    private void Instance_serverGetRankAwardOkCallBack(int level)
    {
        if (gameRankAwardOkCallBack != null)
        {
            gameRankAwardOkCallBack(level);
        }
        int jewelCount = 0;
        switch (level)
        {
            case 1000:jewelCount = 100;
                break;
            case 100:jewelCount = 60;
                break;
            case 50:jewelCount = 100;
                break;
            case 20:jewelCount = 150;
                break;
            case 10:jewelCount = 200;
                break;
            case 5:jewelCount = 240;
                break;
            case 1:
                jewelCount = 300;
                break;
            default:
                break;
        }
        
        ServerItemCtrl serverItemCtrl = new ServerItemCtrl();
        serverItemCtrl.count = jewelCount;
        serverItemCtrl.id = null;
        serverItemCtrl.itemId = "it_ql002";
        GameItemData.Instance.AddItemLANDETOR(serverItemCtrl);
    }

    #endregion

    #region refresh scores

    public void RefreshOwnerScoles()
    {
        ServerRank.Instance.RefreshRankScores();
    }

    /// <summary>
    /// Overwrites ownerScores with the server's value, replacing any local deductions made by the
    /// exchange handlers, then passes the same score to subscribers.
    /// </summary>
    private void RefreshScoreOkCallBack(int score)
    {
        ownerScores = score;
        if (gameRefreshScoreOkCallBack!=null)
        {
            gameRefreshScoreOkCallBack(score);
        }
    }


    #endregion

    #region rank view one

    public void RankViewSomeOne(String roleId)
    {
        ServerRank.Instance.RankViewSomeOne(roleId);
    }

    /// <summary>
    /// Stores the viewed player's package and loads it into ServerOtherPlayerTeam before raising
    /// the event, so subscribers can read both.
    /// </summary>
    private void Instance_serverRankViewSomeOneOkCallBack(ServerPlayerDataPackage package)
    {
        this.package = package;
        ServerOtherPlayerTeam.Ins.Init(package);
        if (gameRankViewSomeOneOkCallBack!=null)
        {
            gameRankViewSomeOneOkCallBack();
        }
    }

    #endregion

}

/// <summary>
/// One ranking row built from a ServerRankCtrl. Each row that lacks an avatar image tracks its own
/// download.
/// </summary>
public class GameRankCtrl
{
    public int level;
    public int position;
    public String roleId;
    public String name;
    public int scoreRatio;
    public String avatar_id;
    public String[] petIcons;

    public GameRankCtrl()
    {
    }

    /// <summary>
    /// position takes the server rank that SortPositions orders by. When ServerImage has no image
    /// for this role and avatar, the id is queued in needToLoadRoles. The row subscribes to the
    /// shared load events before LoadIcon starts, so the handler is attached when a reply comes.
    /// </summary>
    public void Init(ServerRankCtrl server)
    {
        position = server.rank;
        roleId = server.playerId;
        name = server.name;
        scoreRatio = GetRankScoreRatio(position);
        avatar_id = server.avatarId;
        level = server.level;
        petIcons = server.cardIds;
        if (ServerImage.Instance.GetImage(roleId, avatar_id) == null)
        {
            GameRank.Instance.needToLoadRoles.Add(roleId);
            ServerImage.Instance.serverGetOtherPlayerIconOKCallBack += HandleServerImageInstanceserverGetOtherPlayerIconOKCallBack;
            ServerImage.Instance.serverGetOtherPlayerIconErrorCallBack += HandleServerImageInstanceserverGetOtherPlayerIconErrorCallBack;
            ServerImage.Instance.LoadIcon(roleId);
        }
    }
	public String toString(){
		// Reports only how many pet icons there are, so petIcons must be non-null.
		return "GameRankCtrl [" + "level=" + level + ", position=" + position + ", roleId=" + roleId + ", name=" + name
				+ ", scoreRatio=" + scoreRatio + ", avatar_id=" + avatar_id + ", petIcons=" + petIcons.Length + "]";
	}

    void HandleServerImageInstanceserverGetOtherPlayerIconErrorCallBack (GameErrorType error, string roleId)
    {
    }

    /// <summary>
    /// When the roleId it receives is this row's, removes it and then unsubscribes this row from both events.
    /// </summary>
    void HandleServerImageInstanceserverGetOtherPlayerIconOKCallBack (string roleId)
    {
        // Every pending row subscribes to the same ServerImage event, so each handler receives
        // every loaded id and must ignore ids that belong to other rows.
        if (roleId != this.roleId)
        {
            return;
        }
        GameRank.Instance.needToLoadRoles.Remove(roleId);
        ServerImage.Instance.serverGetOtherPlayerIconOKCallBack -= HandleServerImageInstanceserverGetOtherPlayerIconOKCallBack;
        ServerImage.Instance.serverGetOtherPlayerIconErrorCallBack -= HandleServerImageInstanceserverGetOtherPlayerIconErrorCallBack;
    }

    

    public int GetRankScoreRatio(int level)
    {
        int temp = 0;
        return temp;
    }

    /// <summary>
    /// Reads quality from the card table; an unknown id throws KeyNotFoundException.
    /// </summary>
    public int GetQuality(String id)
    {
        return ClientCardData.Instance.dic[id].quality;
    }
}

/// <summary>
/// Lazily created singleton that maps numeric refresh keys to the time left for each.
/// </summary>
public class GameRefTime
{
    private static GameRefTime ins;
    public Dictionary<int, int> funDic;

    public static GameRefTime Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new GameRefTime();
            }
            return ins;
        }
             
    }

    /// <summary>
    /// Rebuilds funDic from ClientTimeRefData, keeping only entries whose interval is 1440. Each
    /// kept entry stores the left time from GameTools under its key parsed as an int. A non-numeric
    /// key throws FormatException, and two keys that parse to the same number throw on Add.
    /// </summary>
    public void Init()
    {
        funDic = new Dictionary<int, int>();
        foreach (string key in ClientTimeRefData.Instance.datas.Keys)
        {
            ClientTimeRefCtrl ctrl = ClientTimeRefData.Instance.datas[key];
            if (ctrl.interval == 1440)
            {
                int leftTime = GameTools.GetTimeRefLeftTime(ctrl.time);
                funDic.Add(int.Parse(key),leftTime); 
            }
                
        }
    }

    public void Check()
    {
    }
}
