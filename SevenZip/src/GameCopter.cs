/*
 * Keeps client-side tower challenge state and sits between the UI and ServerCopter. Public methods
 * forward requests to ServerCopter. Private handlers, attached in InitCallBack, take the server's
 * TowerFeedBack, refresh tower, selfRankPos and towerDropCtrl, and raise the matching event for
 * listeners. The If* methods read the current tower and the shared FightResultManager to decide
 * which result or reward panels to show.
 */
using System.Collections.Generic;

public class GameCopter : GameBase
{
    static GameCopter instance;

    private GameCopter()
    {
    }

    public static GameCopter Instance
    {
        get
        {
            // Created lazily on first access and shared from then on.
            if (instance == null)
            {
                instance = new GameCopter();
            }
            return instance;
        }
    }

    public TowerFeedBack tower;
    public Dictionary<TowerRankType, TowerRankFeedBack> towerRankDic;
    public int selfRankPos;
    public int skipFloor;
    public TowerRankFeedBack towerRank;
    public ViewFormationFeedBack viewFormationFeed;
    public GameTeamCtrl[] teams;
    public string name;
    public string roldId;
    public int level;
    public bool isCopterWin;
    public TowerDropCtrl towerDropCtrl;
    public EnhanceType tempEnhanceType;
    public Dictionary<ChallengeDifficulty, List<Fighter>> playerDic = new Dictionary<ChallengeDifficulty, List<Fighter>>();
    public Dictionary<ChallengeDifficulty, List<Fighter>> npcDic = new Dictionary<ChallengeDifficulty, List<Fighter>>();
    public Dictionary<ChallengeDifficulty, List<int>> npcPosDic = new Dictionary<ChallengeDifficulty, List<int>>();

    public override void Init()
    {
        base.Init();
        towerRankDic = new Dictionary<TowerRankType, TowerRankFeedBack>();
        // Handlers are attached only when firstLogin is set, so later Init calls do not attach
        // them again.
        InitCallBack();
    }

    public override void InitGameData()
    {
        base.InitGameData();
        // Requires ServerCopter's tower to be loaded already, since rowNumber and the drop data
        // are read from it at once.
        tower = ServerCopter.Instance.tower;
        selfRankPos = tower.rowNumber;
        towerDropCtrl = ServerCopter.Instance.tower.towerDropCBean;
        skipFloor = tower.skipFloor;
    }

    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
        {
            return;
        }

        ServerCopter.Instance.serverStartCopterOkCallBack += HandleserverStartCopterOkCallBack;
        ServerCopter.Instance.serverCopterRankOkCallBack += Instance_serverCopterRankOkCallBack;
        ServerCopter.Instance.serverCopterViewFormationOkCallBack += Instance_serverCopterViewFormationOkCallBack;
        ServerCopter.Instance.serverCopterWinOkCallBack += Instance_serverCopterWinOkCallBack;
        ServerCopter.Instance.serverCopterFailureOkCallBack += Instance_serverCopterFailureOkCallBack;
        ServerCopter.Instance.serverAddPropertyOkCallBack += Instance_serverAddPropertyOkCallBack;
    }

    public delegate void GameStartCopterOkCallBack();
    public event GameStartCopterOkCallBack gameStartCopterOkCallBack;

    public void StartCopter()
    {
        ServerCopter.Instance.StartCopter();
    }

    private void HandleserverStartCopterOkCallBack(TowerFeedBack tower)
    {
        this.tower = tower;
        selfRankPos = tower.rowNumber;
        if (gameStartCopterOkCallBack != null)
        {
            gameStartCopterOkCallBack();
        }
    }

    public void CopterWin(ChallengeDifficulty difficulty, int star)
    {
        ServerCopter.Instance.CopterWin(difficulty, star);
    }

    public void CopterWinForJump()
    {
        ServerCopter.Instance.CopterWinForJump();
    }

    private void Instance_serverCopterWinOkCallBack(TowerFeedBack tower, bool isJump)
    {
        this.tower = tower;
        selfRankPos = this.tower.rowNumber;
        towerDropCtrl = tower.towerDropCBean;
        isCopterWin = true;
        if (isJump)
        {
            HxSingleton<FightResultManager>.Ins.types = FightType.WuShenTa;
            HxSingleton<FightResultManager>.Ins.isSuccess = true;
            HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult = true;
            GameUI_GameCopter.instance.CloseUI(GameUIType.NONE);
            GameUI_Con_Tower.Ins.InstanceUIObj();
            isCopterWin = true;
        }
        else
        {
            PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
        }
    }

    public void CopterFailure()
    {
        // The outcome arrives through Instance_serverCopterFailureOkCallBack, which clears
        // isCopterWin and loads the return scene.
        ServerCopter.Instance.CopterFailure();
    }

    private void Instance_serverCopterFailureOkCallBack(TowerFeedBack tower)
    {
        this.tower = tower;
        selfRankPos = this.tower.rowNumber;
        towerDropCtrl = tower.towerDropCBean;
        isCopterWin = false;
        PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
    }

    public void GetTowerRankInfo(TowerRankType type)
    {
        ServerCopter.Instance.GetRankInfo(type);
    }

    public delegate void GameCopterRankOkCallBack(TowerRankType type);
    public event GameCopterRankOkCallBack gameCopterRankOkCallBack;

    private void Instance_serverCopterRankOkCallBack(TowerRankFeedBack rank, TowerRankType type)
    {
        TowerRankFeedBack tower = null;
        // An existing entry for this rank type is removed before Add, which would otherwise throw
        // on the duplicate key.
        if (towerRankDic.TryGetValue(type, out tower))
        {
            towerRankDic.Remove(type);
        }
        towerRankDic.Add(type, rank);
        // Every rank reply overwrites selfRankPos, whichever rank type was asked for.
        selfRankPos = rank.rank;
        if (gameCopterRankOkCallBack != null)
        {
            gameCopterRankOkCallBack(type);
        }
    }

    public delegate void GameAddPropertyOkCallBack();
    public event GameAddPropertyOkCallBack gameAddPropertyOkCallBack;

    public void AddProperty(EnhanceType type, bool isCostEnergy)
    {
        ServerCopter.Instance.AddProperty(type, isCostEnergy);
    }

    private void Instance_serverAddPropertyOkCallBack(TowerFeedBack tower)
    {
        this.tower = tower;
        if (gameAddPropertyOkCallBack != null)
        {
            gameAddPropertyOkCallBack();
        }
    }

    public delegate void GameCopterViewFormationOkCallBack();
    public event GameCopterViewFormationOkCallBack gameCopterViewFormationOkCallBack;

    public void ViewFormation(string roleId)
    {
        ServerCopter.Instance.ViewFormation(roleId);
    }

    private void Instance_serverCopterViewFormationOkCallBack(ViewFormationFeedBack viewFormationFeed)
    {
        // Builds six teams from slots keyed "t0" to "t5" in the equipment and stone maps, plus
        // team_card by the same index. A missing key makes the dictionary indexer throw.
        GameTeamCtrl[] teams = new GameTeamCtrl[6];
        for (int i = 0; i < 6; i++)
        {
            GameTeamCtrl team = new GameTeamCtrl();
            string teamPos = "t" + i;
            ServerEquipmentCtrl[] equips = viewFormationFeed.slot[teamPos];
            ServerStoneCtrl[] stones = viewFormationFeed.st_slot[teamPos];
            team.InitEquip(equips);
            team.InitStone(stones);
            GameCardCtrl pet = new GameCardCtrl();
            pet.InitData(viewFormationFeed.team_card[i]);
            team.card = pet;
            teams[i] = team;
        }
        this.teams = teams;
        name = viewFormationFeed.name;
        roldId = viewFormationFeed.roleid;
        level = viewFormationFeed.level;
        if (gameCopterViewFormationOkCallBack != null)
        {
            gameCopterViewFormationOkCallBack();
        }
    }

    public bool IfHasTopPointsAward()
    {
        // Needs a finished, successful fight and a non-empty topDrop. The next method checks
        // recordDrop the same way.
        if (HxSingleton<FightResultManager>.Ins.types != FightType.None
            && HxSingleton<FightResultManager>.Ins.isSuccess
            && tower.topDrop != null
            && tower.topDrop.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IfHas5LayerAward()
    {
        if (HxSingleton<FightResultManager>.Ins.types != FightType.None
            && HxSingleton<FightResultManager>.Ins.isSuccess
            && tower.recordDrop != null
            && tower.recordDrop.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IfHasRandomDropAward()
    {
        // Also requires the result screen flag and floor 20 or higher.
        if (HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult
            && HxSingleton<FightResultManager>.Ins.types != FightType.None
            && HxSingleton<FightResultManager>.Ins.isSuccess
            && tower.floor >= 20
            && tower.randomDrop != null
            && tower.randomDrop.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IfShowPropertyExchangePanel()
    {
        int[] additionalProperties = tower.additionalProperties;
        // Shows on floors divisible by 3, such as 9 (9 % 3 == 0), when exactly three extra
        // properties exist and the first is positive.
        if (tower.floor % 3 == 0
            && additionalProperties != null
            && additionalProperties.Length == 3
            && additionalProperties[0] > 0)
        {
            return true;
        }
        return false;
    }

    public bool IfShowStartPanel()
    {
        // The start panel appears only while floorStatus is negative.
        if (tower.floorStatus >= 0)
        {
            return false;
        }
        return true;
    }

    public bool IfShowAheadAwardPanel()
    {
        // Reads the tower through the singleton rather than this instance.
        if(Instance.tower.forwardProperty > 0)
        {
            return true;
        }
        return false;
    }
}
