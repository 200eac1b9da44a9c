/*
 * Mirrors the player's tower challenge state as a lazy singleton built around one shared
 * TowerFeedBack object. InitData must hand in that object before any reply arrives, because the
 * start, win, failure and property handlers all write into tower. Each request method passes its
 * arguments and a handler to ServerHelper. The handler deserializes res.value, copies selected
 * fields into tower in place so holders of the same reference see the change, then raises its
 * event. Win, rank and property replies also read their request details back from res.args.
 */
using UnityEngine;

public class ServerCopter  {

	private static ServerCopter instance;

    /// <summary>
    /// Shared tower state, assigned by InitData and then updated field by field rather than
    /// replaced.
    /// </summary>
    public TowerFeedBack tower;

    public ViewFormationFeedBack viewFormationFeed;

    public event ServerStartCopterOkCallBack serverStartCopterOkCallBack;

    public event ServerCopterWinOkCallBack serverCopterWinOkCallBack;

    public event ServerCopterFailureOkCallBack serverCopterFailureOkCallBack;

    public event ServerCopterRankOkCallBack serverCopterRankOkCallBack;

    public event ServerAddPropertyOkCallBack serverAddPropertyOkCallBack;

    public event ServerCopterViewFormationOkCallBack serverCopterViewFormationOkCallBack;

	private ServerCopter() {}

	public static ServerCopter Instance{
		get{ 
			if(instance==null)
			{
				instance = new ServerCopter();
			}
			return instance;
		}
	}

    /// <summary>
    /// Keeps the caller's object itself, so later replies mutate that same instance.
    /// </summary>
    public void InitData(TowerFeedBack towerCtrl)
    {
        tower = towerCtrl;
    }

    public void StartCopter()
    {
        ServerHelper.Instance.StartCopter(StartCopterHandler);
    }

    public void StartCopterHandler(Response res)
    {
        // Start copies stats, points, floor, energy, random drop and status. Max floor, challenge
        // count and additional properties keep their old values.
        TowerFeedBack Ttowe = JsonUtil.DeserializeObject<TowerFeedBack>(res.value);
		tower.artifice = Ttowe.artifice;
		tower.point = Ttowe.point;
		tower.strength = Ttowe.strength;
		tower.intelligence = Ttowe.intelligence;
		tower.floor = Ttowe.floor;
		tower.energy = Ttowe.energy;
        tower.randomDrop = Ttowe.randomDrop;
        tower.floorStatus = Ttowe.floorStatus;

        if (serverStartCopterOkCallBack != null)
        {
            serverStartCopterOkCallBack(tower);
        }
    }

    /// <summary>
    /// 挑战成功
    /// </summary>
    /// <param name="difficulty">选择的难度</param>
    /// <param name="star">达成的星级</param>
    public void CopterWin(ChallengeDifficulty difficulty, int star)
    {
        ServerHelper.Instance.CopterWin(difficulty, star, false, CopterWinHandler);
    }

    /// <summary>
    /// 使用扫荡令的扫荡
    /// </summary>
    public void CopterWinForJump()
    {
        ServerHelper.Instance.CopterWin(ChallengeDifficulty.Difficult, 3, true, CopterWinHandler);
    }

    /// <summary>
    /// 挑战成功后的回调函数
    /// </summary>
    /// <param name="res"></param>
    public void CopterWinHandler(Response res)
    {
        // args is read as difficulty, star and sweep flag, the order CopterWin passes them.
        // Difficulty is unboxed as int, so it must arrive as a boxed int.
        ChallengeDifficulty difilculty = (ChallengeDifficulty)(int)res.args[0];
        int star = int.Parse(res.args[1].ToString());
        bool isJump = (bool)res.args[2];

        // Flags the fight result screen for display before the state is updated.
        HxSingleton<FightResultManager>.Ins.ifNeedShowFightResult = true;

        TowerFeedBack Ttowe = JsonUtil.DeserializeObject<TowerFeedBack>(res.value);
        tower.artifice = Ttowe.artifice;
        tower.intelligence = Ttowe.intelligence;
        tower.strength = Ttowe.strength;
        tower.floor = Ttowe.floor;
        tower.maxFloor = Ttowe.maxFloor;
        tower.lastMaxFloor = Ttowe.lastMaxFloor;
        tower.point = Ttowe.point;
        tower.maxPoint = Ttowe.maxPoint;
        tower.energy = Ttowe.energy;
        tower.challengeNum = Ttowe.challengeNum;
        tower.floorStatus = Ttowe.floorStatus;
        // The skip floor moves on only after a three-star Difficult clear of the floor it already
        // names, e.g. skipFloor 12, reply floor 12, Difficult and 3 stars gives 13.
        // CopterWinForJump always qualifies on difficulty and stars.
        if (GameCopter.Instance.skipFloor == Ttowe.floor && difilculty == ChallengeDifficulty.Difficult && star == 3)
        {
            GameCopter.Instance.skipFloor = Ttowe.floor + 1;
        }
        // Additional properties are replaced only by a non-empty array, so an empty or missing one
        // keeps the previous offer.
        if (Ttowe.additionalProperties != null && Ttowe.additionalProperties.Length > 0)
        {
            tower.additionalProperties = Ttowe.additionalProperties;
        }
        tower.randomDrop = Ttowe.randomDrop;
        tower.topDrop = Ttowe.topDrop;
        tower.recordDrop = Ttowe.recordDrop;

        if (serverCopterWinOkCallBack != null)
        {
            // Listeners get the fresh reply object rather than tower, together with whether this
            // was a sweep.
            serverCopterWinOkCallBack(Ttowe, isJump);
        }
    }

    /// <summary>
    /// 挑战失败
    /// </summary>
    public void CopterFailure()
    {
        ServerHelper.Instance.CopterFailure(CopterFailureHandler);
    }

    /// <summary>
    /// 挑战失败后的回调函数
    /// </summary>
    /// <param name="res"></param>
    public void CopterFailureHandler(Response res)
    {
        // Failure replies overwrite additionalProperties even with null and also copy
        // forwardProperty, unlike the win handler.
        TowerFeedBack Ttowe = JsonUtil.DeserializeObject<TowerFeedBack>(res.value);
        tower.floorStatus = Ttowe.floorStatus;
        tower.challengeNum = Ttowe.challengeNum;
        tower.point = Ttowe.point;
        tower.maxPoint = Ttowe.maxPoint;
        tower.energy = Ttowe.energy;
        tower.floor = Ttowe.floor;
        tower.maxFloor = Ttowe.maxFloor;
        tower.lastMaxFloor = Ttowe.lastMaxFloor;
        tower.energy = Ttowe.energy;
        tower.intelligence = Ttowe.intelligence;
        tower.artifice = Ttowe.artifice;
        tower.forwardProperty = Ttowe.forwardProperty;
        tower.additionalProperties = Ttowe.additionalProperties;

        if (serverCopterFailureOkCallBack != null)
        {
            serverCopterFailureOkCallBack(tower);
        }
    }

    /// <summary>
    /// 得到排行榜
    /// </summary>
    public void GetRankInfo(TowerRankType type)
    {
        ServerHelper.Instance.CopterRank(type, GetRankInfoHandler);
    }

    /// <summary>
    /// 得到排行榜的回调函数
    /// </summary>
    /// <param name="res"></param>
    public void GetRankInfoHandler(Response res)
    {
        TowerRankFeedBack rank = JsonUtil.DeserializeObject<TowerRankFeedBack>(res.value);
        // The rank type is read back from args[0] through its text form and handed to listeners
        // together with the rank data.
        int type = int.Parse(res.args[0].ToString());
        if (serverCopterRankOkCallBack != null)
        {
            serverCopterRankOkCallBack(rank, (TowerRankType)type);
        }
    }

    /// <summary>
    /// 加属性
    /// </summary>
    public void AddProperty(EnhanceType type, bool ifCostEnergy)
    {
        ServerHelper.Instance.AddProperty(type, ifCostEnergy, AddPropertyHandler);
    }

    /// <summary>
    /// 加属性的回调函数
    /// </summary>
    /// <param name="res"></param>
    public void AddPropertyHandler(Response res)
    {
        // args[0] tells which kind of boost was taken. When it reads true, the additional
        // properties are cleared; otherwise forwardProperty is reset to 0.
        string topAdd = res.args[0].ToString();
        // Only the four attributes come back, so every other tower field keeps its value.
        AddPropertyCtrl addProperty = JsonUtil.DeserializeObject<AddPropertyCtrl>(res.value);
        tower.energy = addProperty.energy;
        tower.strength = addProperty.strength;
        tower.intelligence = addProperty.intelligence;
        tower.artifice = addProperty.artifice;
        if (topAdd.Equals("true"))
        {
            tower.additionalProperties = null;
        }
        else
        {
            tower.forwardProperty = 0;
        }
        if (serverAddPropertyOkCallBack != null)
        {
            serverAddPropertyOkCallBack(tower);
        }
    }

    /// <summary>
    /// 查看布阵
    /// </summary>
    /// <param name="roleId"></param>
    public void ViewFormation(string roleId)
    {
        
    }

    /// <summary>
    /// 查看布阵回调函数
    /// </summary>
    /// <param name="res"></param>
    public void ViewFormationHandler(Response res)
    {
        // The formation reply is stored in viewFormationFeed as well as passed to listeners.
        viewFormationFeed = JsonUtil.DeserializeObject<ViewFormationFeedBack>(res.value);
        if (serverCopterViewFormationOkCallBack != null)
        {
            serverCopterViewFormationOkCallBack(viewFormationFeed);
        }
    }

    public delegate void ServerStartCopterOkCallBack(TowerFeedBack tower);
    public delegate void ServerCopterWinOkCallBack(TowerFeedBack tower, bool isJump);
    public delegate void ServerCopterFailureOkCallBack(TowerFeedBack tower);
    public delegate void ServerCopterRankOkCallBack(TowerRankFeedBack rank, TowerRankType type);
    public delegate void ServerAddPropertyOkCallBack(TowerFeedBack tower);
    public delegate void ServerCopterViewFormationOkCallBack(ViewFormationFeedBack viewFormationFeed);

}
