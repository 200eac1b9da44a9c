/*
 * Client-side mirror of the lucky cat feature, kept as a lazily created singleton. The public
 * request methods hand the call straight to ServerLuckyCat. Results come back through server
 * events that Init subscribes the private handlers to. Each handler first updates the cached
 * counters, and for beckon and bless results also gem and gold, and only then raises its own
 * event, so listeners read fresh fields. Init must run before any request so that the snapshot and
 * the subscriptions exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLuckyCat : GameBase
{
	public delegate void GameLuckyCatBeckonOKCallBack(ServerCatBeckonCtrl beckonCtrl);

	public delegate void GameLuckyCatTenBeckonCallBack(List<ServerCatBeckonCtrl> beckons);

	public delegate void GameLuckyCatBlessCallBack(string id);

	public delegate void GameLuckyCatResetCDCallBack();

	public delegate void GameSendRequestCallBack();

	public delegate void GameAgreeRequestCallBack(int roleId);

	public delegate void GameDegreeRequestCallBack(int roleId);

	public delegate void ReadBlessMessageCallBack(int roleId);

	public delegate void GameMiaoMiaoZhaoCaiOnceOkCallBack();

	public delegate void GameMiaoMiaoZhaoCaiMulOkCallBack(int count);

	private static GameLuckyCat instance;

	public List<CatBless> blessList;

	public int nowBeckonCount;

	public int maxNowBeckonCount;

	public int costBeckonCount;

	public int maxCostBeckonCount;

	public int beckonCDTime;

	public int queryRepeatCount;

	public bool wasRouletteCd;

	public int hasMiaoMiaoCount;

	public int blessCount;

	public int getBlessCount;

	public int agreeBlessCount;

	public List<BlessInfo> blessInfo;

	public int preTimeCount;

	public int prePercent;

	/// <summary>
	/// Created on first access. The private constructor makes this property the only way to get an
	/// instance.
	/// </summary>
	public static GameLuckyCat Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameLuckyCat();
			}
			return instance;
		}
	}

	public event GameLuckyCatBeckonOKCallBack gameLuckyCatBeckonOKCallBack;

	public event GameLuckyCatTenBeckonCallBack gameLuckyCatTenBeckonCallBack;

	public event GameLuckyCatBlessCallBack gameLuckyCatBlessCallBack;

	public event GameLuckyCatResetCDCallBack gameLuckyCatResetCDCallBack;

	public event GameSendRequestCallBack gameSendRequestCallBack;

	public event GameAgreeRequestCallBack gameAgreeRequestCallBack;

	public event GameDegreeRequestCallBack gameDegreeRequestCallBack;

	public event ReadBlessMessageCallBack readBlessMessageCallBack;

	public event GameMiaoMiaoZhaoCaiOnceOkCallBack gameMiaoMiaoZhaoCaiOnceOkCallBack;

	public event GameMiaoMiaoZhaoCaiMulOkCallBack gameMiaoMiaoZhaoCaiMulOkCallBack;

	private GameLuckyCat()
	{
	}

	/// <summary>
	/// Takes a snapshot of the server-side lucky cat state, then attaches the result handlers.
	/// blessList is assigned by reference, so at this point it is the same List object that
	/// ServerLuckyCat holds, and in-place edits to its items are seen on both sides.
	/// </summary>
	public override void Init()
	{
		base.Init();
		blessList = ServerLuckyCat.Instance.blessList;
		nowBeckonCount = ServerLuckyCat.Instance.nowBeckonCount;
		maxNowBeckonCount = ServerLuckyCat.Instance.maxNowBeckonCount;
		costBeckonCount = ServerLuckyCat.Instance.costBeckonCount;
		maxCostBeckonCount = ServerLuckyCat.Instance.maxCostBeckonCount;
		beckonCDTime = ServerLuckyCat.Instance.beckonCDTime;
		blessCount = ServerLuckyCat.Instance.blessCount;
		wasRouletteCd = ServerLuckyCat.Instance.wasRouletteCd;
		hasMiaoMiaoCount = ServerLuckyCat.Instance.hasMiaoMiaoCount;
		InitCallBack();
	}

	public override void InitGameData()
	{
	}

	private void InitCallBack()
	{
		// Handlers are attached only when InitData.Instance.firstLogin is true. Each += adds
		// another copy of the handler, so attaching again would make every server result run the
		// handler twice.
		if (InitData.Instance.firstLogin)
		{
			ServerLuckyCat.Instance.serverLuckyCatBeckonOKCallBack += BeckonCatOKCallBack;
			ServerLuckyCat.Instance.serverLuckyCatTenBeckonOKCallBack += GameTenBeckonOKCallBack;
			ServerLuckyCat.Instance.serverLuckyCatResetCDCallBack += GameResetCDOKCallBack;
			ServerLuckyCat.Instance.serverLuckyCatBlessCallBack += GameLuckyCatBlessOKCallBack;
			ServerLuckyCat.Instance.miaoMiaoOnceCallBack += MiaoMiaoOnceCallBack;
			ServerLuckyCat.Instance.miaoMiaoMulCallBack += MiaoMiaoMulCallBack;
		}
	}

	public void BeckonCat(int gemsCount)
	{
		ServerLuckyCat.Instance.ServerCatBeckon(gemsCount);
	}

	/// <summary>
	/// Runs after a single beckon succeeds. Gem and money are copied from the server player before
	/// the event fires, so listeners see the updated balance. A positive queryRepeateCount is
	/// reported to ServerQuest as LuckCat achievement progress; zero or negative values are not
	/// reported.
	/// </summary>
	private void BeckonCatOKCallBack(ServerCatBeckonCtrl beckonCtrl)
	{
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		nowBeckonCount = ServerLuckyCat.Instance.nowBeckonCount;
		maxNowBeckonCount = ServerLuckyCat.Instance.maxNowBeckonCount;
		costBeckonCount = ServerLuckyCat.Instance.costBeckonCount;
		maxCostBeckonCount = ServerLuckyCat.Instance.maxCostBeckonCount;
		beckonCDTime = ServerLuckyCat.Instance.beckonCDTime;
		queryRepeatCount = ServerLuckyCat.Instance.queryRepeateCount;
		wasRouletteCd = ServerLuckyCat.Instance.wasRouletteCd;
		if (queryRepeatCount > 0)
		{
			ServerQuest.Instance.AchieveUpDate(AchieveType.LuckCat, queryRepeatCount);
		}
		if (this.gameLuckyCatBeckonOKCallBack != null)
		{
			this.gameLuckyCatBeckonOKCallBack(beckonCtrl);
		}
	}

	public void GameTenBeckon()
	{
		ServerLuckyCat.Instance.ServerCatTenBeckon();
	}

	/// <summary>
	/// Same refresh as the single beckon, but listeners get the whole result list of the ten-beckon
	/// request.
	/// </summary>
	private void GameTenBeckonOKCallBack(List<ServerCatBeckonCtrl> beckons)
	{
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		nowBeckonCount = ServerLuckyCat.Instance.nowBeckonCount;
		maxNowBeckonCount = ServerLuckyCat.Instance.maxNowBeckonCount;
		costBeckonCount = ServerLuckyCat.Instance.costBeckonCount;
		maxCostBeckonCount = ServerLuckyCat.Instance.maxCostBeckonCount;
		beckonCDTime = ServerLuckyCat.Instance.beckonCDTime;
		queryRepeatCount = ServerLuckyCat.Instance.queryRepeateCount;
		if (queryRepeatCount > 0)
		{
			ServerQuest.Instance.AchieveUpDate(AchieveType.LuckCat, queryRepeatCount);
		}
		if (this.gameLuckyCatTenBeckonCallBack != null)
		{
			this.gameLuckyCatTenBeckonCallBack(beckons);
		}
	}

	public void LightTurnTable()
	{
		ServerLuckyCat.Instance.LightTurnTable();
	}

	/// <summary>
	/// Updates extend on the first cached bless whose id equals the returned one. If none matches,
	/// blessList is unchanged, but listeners are still given the id.
	/// </summary>
	private void GameLuckyCatBlessOKCallBack(CatBless bless)
	{
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		blessCount = ServerLuckyCat.Instance.blessCount;
		foreach (CatBless owned in blessList)
		{
			if (owned.id.Equals(bless.id))
			{
				owned.extend = bless.extend;
				break;
			}
		}
		if (this.gameLuckyCatBlessCallBack != null)
		{
			this.gameLuckyCatBlessCallBack(bless.id);
		}
	}

	public void GameResetCD()
	{
		ServerLuckyCat.Instance.ServerResetCoolDown();
	}

	/// <summary>
	/// The cooldown is zeroed locally rather than reread from ServerLuckyCat.
	/// </summary>
	private void GameResetCDOKCallBack()
	{
		beckonCDTime = 0;
		if (this.gameLuckyCatResetCDCallBack != null)
		{
			this.gameLuckyCatResetCDCallBack();
		}
	}

	public void GameSendRequest(int roleId)
	{
		ServerLuckyCat.Instance.SendRequest(roleId);
	}

	private void GameSendRequestOKCallBack()
	{
		if (this.gameSendRequestCallBack != null)
		{
			this.gameSendRequestCallBack();
		}
	}

	public void GameAgreeRequest(int roleId)
	{
		ServerLuckyCat.Instance.RequestOK(roleId);
	}

	private void GameAgreeRequestOKCallBack(int roleId)
	{
		if (this.gameAgreeRequestCallBack != null)
		{
			this.gameAgreeRequestCallBack(roleId);
		}
	}

	public void GameDegreeRequest(int roleId)
	{
		ServerLuckyCat.Instance.RequestDegree(roleId);
	}

	private void GameDegreeRequestOKCallBack(int roleId)
	{
		if (this.gameDegreeRequestCallBack != null)
		{
			this.gameDegreeRequestCallBack(roleId);
		}
	}

	public void ReadBlessMessage()
	{
	}

	private void ReadBlessMessageOKCallBack(int roleId)
	{
		if (this.readBlessMessageCallBack != null)
		{
			this.readBlessMessageCallBack(roleId);
		}
	}

	/// <summary>
	/// The sixth character of blessId (index 5) is parsed as a digit, and 5 always counts as lit.
	/// Otherwise the light is on when a cached bless has an id that parses to the same number and
	/// an extend above 0. For example, an id whose sixth character is 3 is lit by a bless with id
	/// "3" and extend "2". int.Parse throws FormatException if that character, a bless id or an
	/// extend is not numeric, and Substring throws for ids shorter than six characters.
	/// </summary>
	public bool IsLightOn(string blessId)
	{
		int digit = int.Parse(blessId.Substring(5, 1));
		if (digit == 5)
		{
			return true;
		}
		foreach (CatBless bless in Instance.blessList)
		{
			int blessNumber = int.Parse(bless.id);
			if (blessNumber == digit && int.Parse(bless.extend) > 0)
			{
				return true;
			}
		}
		return false;
	}

	public void MiaoMiaoZhaoCaiOnce()
	{
		ServerLuckyCat.Instance.MiaoMiaoZhaoCaiOnce();
	}

	/// <summary>
	/// The single draw passes no count; listeners read hasMiaoMiaoCount, which has already been
	/// refreshed.
	/// </summary>
	private void MiaoMiaoOnceCallBack()
	{
		hasMiaoMiaoCount = ServerLuckyCat.Instance.hasMiaoMiaoCount;
		if (gameMiaoMiaoZhaoCaiOnceOkCallBack != null)
		{
			gameMiaoMiaoZhaoCaiOnceOkCallBack();
		}
	}

	public void MiaoMiaoZhaoCaiMul()
	{
		ServerLuckyCat.Instance.MiaoMiaoZhaoCaiMul();
	}

	/// <summary>
	/// The gain is the server's new total minus the cached total, taken before the cache is
	/// overwritten: cached 3 and server 8 gives 5.
	/// </summary>
	private void MiaoMiaoMulCallBack()
	{
		int gainedCount = ServerLuckyCat.Instance.hasMiaoMiaoCount - hasMiaoMiaoCount;
		hasMiaoMiaoCount = ServerLuckyCat.Instance.hasMiaoMiaoCount;
		if (gameMiaoMiaoZhaoCaiMulOkCallBack != null)
		{
			gameMiaoMiaoZhaoCaiMulOkCallBack(gainedCount);
		}
	}
}
