/*
 * Keeps the client-side medal state as a singleton and relays medal requests to ServerMedal,
 * applying each server reply to its local copies before raising its own event. InitGameData builds
 * one GameMedalCtrl per entry of ClientMedalData.medalDatas. It takes level, exp, timer and
 * combine flag from the server copy when there is one, and level 0 otherwise, then reads type and
 * value from the attribute table under the key "id_level". MedalCombine, GrabMedal,
 * SubmitMedalFightResult, AvoidWar and FinishMedal only call the server. The matching handlers,
 * wired in InitCallBack, update datas, chip counts and protectLeftTime. Init must run before
 * InitGameData, since Init creates datas.
 */
using System;
using System.Collections.Generic;

public class GameMedal : GameBase
{
	
	/// <summary>
	/// 勋章合成成功回调
	/// </summary>
	/// <param name="medalId">勋章id</param>
	public delegate void GameMedalCombineOkCallBack(string medalId);
	/// <summary>
	/// Raised by MedalCompoundOkCallBack after the medal's local state has been updated, with the
	/// combined medal's id.
	/// </summary>
	public event GameMedalCombineOkCallBack gameMedalCombineOkCallBack;
	public delegate void GameMedalGetEnemyOkCallBack();
	/// <summary>
	/// Carries no data: listeners read the new list from tempEnemyArray, which is set just before
	/// this is raised.
	/// </summary>
	public event GameMedalGetEnemyOkCallBack gameMedalGetEnemyOkCallBack;
	public delegate void GameGrabMedalOkCallBack(Fighter[] sepd);
	public event GameGrabMedalOkCallBack gameGrabMedalOkCallBack;
	public delegate void GameMedalFightWinOkCallBack(int[] chip);
	public event GameMedalFightWinOkCallBack gameMedalFightWinOkCallBack;
	public delegate void GameAvoidWardOkCallBack(); 
	public event GameAvoidWardOkCallBack gameAvoidWardOkCallBack;

	public delegate void GameMedalFinishMedalOkCallBack();

	
	
	/// <summary>
	/// Medals keyed by medal id, filled by InitGameData; most handlers index it directly, so an id
	/// that is not in it throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string, GameMedalCtrl> datas;
	//是否设置下次合成立即完成
	public bool wasSettingCombineMedal;
	/// <summary>
	/// The last enemy list received, replaced as a whole on each reply.
	/// </summary>
	public ServerMedalEnemy[] tempEnemyArray;
	//点击位置
	public int tempClickIndex;
	//点击的phy
	public GameMedalCtrl tempClickMedal;
	/// <summary>
	/// Chip that SubmitMedalFightResultOkCallBack credits with one inside tempClickMedal after a
	/// won fight; this class reads it but never assigns it.
	/// </summary>
	public string tempClickChipId;
	
	/// <summary>
	/// Copied from ServerMedal at data load, set to 3600 by AvoidWardOkCallBack, and zeroed after a
	/// successful fight when hasCancelProtect is set.
	/// </summary>
	public int protectLeftTime;
	public bool hasGrabbedChip;
	public bool hasCancelProtect;
	/// <summary>
	/// A plain delegate field rather than an event, so assigning to it replaces any earlier
	/// listener; FinishMedalOkCallBack invokes it.
	/// </summary>
	public GameMedalFinishMedalOkCallBack gameMedalFinishMedalOkCallBack;
	
	private GameMedal():base()
	{
	}
	
	private static GameMedal instance;
	/// <summary>
	/// Creates the instance on first read; the getter does not call Init, so datas stays null until
	/// Init runs.
	/// </summary>
	public static GameMedal Instance
	{
		get 
		{
			if (instance == null) 
			{
				instance = new GameMedal();
			}
			return instance;
		}
	}
	
	public override void Init ()
	{
		base.Init ();
		datas = new Dictionary<string, GameMedalCtrl>();
		// Starts as an empty GameMedalCtrl instead of null.
		tempClickMedal = new GameMedalCtrl();
		InitCallBack();
	}
	
	public override void InitGameData ()
	{
		wasSettingCombineMedal = ServerMedal.Instance.wasSettingCombineMedal;
		protectLeftTime = ServerMedal.Instance.protectLeftTime;
		Dictionary<string, ClientMedalCtrl> dic = ClientMedalData.Instance.medalDatas;
		foreach(KeyValuePair<string, ClientMedalCtrl> kv in dic)
		{
			GameMedalCtrl gmc = new GameMedalCtrl();
			gmc.data = kv.Value;
			gmc.id = kv.Key;
			
			
			ServerMedalCtrl serverMedal = ServerMedal.Instance.GetServerMedalCtrl(kv.Key);
			
			
			string idLv = null;
			//从服务器更新数据
			if(serverMedal != null)
			{
				gmc.level = serverMedal.level;
				gmc.exp = serverMedal.exp;
				gmc.leftTime = serverMedal.leftSeconds;
				gmc.wasCombine = serverMedal.wasCombine;
				// The attribute key joins id and level, e.g. medal "m3" at level 2 gives "m3_2".
				idLv = kv.Key + "_" + serverMedal.level;
			}
			else
			{
				gmc.level = 0;
				gmc.exp = 0 ;
				gmc.leftTime = 0;
				idLv = kv.Key + "_" + 0;
				gmc.wasCombine = false;
			}
			
			
			// Indexer lookup throws if the key is absent; a medal with no server record looks up
			// "id_0", so level-0 rows must exist in the table.
			ClientMedalAttribute medalAttribute = ClientMedalData.Instance.attributeDatas[idLv];
			gmc.type = (AttributeAddType)medalAttribute.type;
			gmc.val = medalAttribute.value;
			
			
			//设置碎片
			GameMedalChipCtrl[] chipArray = new GameMedalChipCtrl[kv.Value.chip];
			// Chip ids count from 1, so a medal "m3" with 3 chips gets "m3_1", "m3_2", "m3_3";
			// chipicon must hold at least chip entries.
			for(int i = 0; i < kv.Value.chip; i++)
			{
				GameMedalChipCtrl chip = new GameMedalChipCtrl();
				chip.icon = kv.Value.chipicon[i];
				chip.chipId = kv.Key + "_" + (i+1);
				chip.count = ServerMedal.Instance.GetMedalChipCount(chip.chipId);
				
				chipArray[i] = chip;
			}
			gmc.chip = chipArray;
			// lootDatas is indexed by player level minus one, so level 1 reads entry 0; every
			// medal gets the same price.
			gmc.avoidPrice = ClientMedalData.Instance.lootDatas[GamePlayer.Instance.data.playerLevel-1].brandCost;
			
			datas.Add(gmc.id, gmc);
		}
	}
		
	public void InitCallBack()
	{
		// Subscribes only on first login; on later logins the handlers attached during the first
		// run stay in place, so each is attached once.
		if(!InitData.Instance.firstLogin)
		{
			return;
		}
		ServerMedal.Instance.serverMedalGetRecommendListOkCallBack += GetMedalEnemyListOkCallBack;
		ServerMedal.Instance.serverMedalGrabOkCallBack += MedalFightStartOkCallBack;
		ServerMedal.Instance.serverMedalSubmitFightResultOkCallBack += SubmitMedalFightResultOkCallBack;
		ServerMedal.Instance.serverMedalCompoundOkCallBack += MedalCompoundOkCallBack;
		ServerMedal.Instance.serverMedalAvoidWardOkHandler += AvoidWardOkCallBack;
		ServerMedal.Instance.serverMedalFinishMedalOkCallBack += FinishMedalOkCallBack;
		#region HeartBeat
		GameHeart.ins.medalFinishNotifyCallBack += MedalFinishNotifyCallBack;
		#endregion
	}
	
	/// <summary>
	/// Heartbeat list of finished medals: ids not in datas are skipped, and each known one spends
	/// its chips through UpdateMedalCtrl.
	/// </summary>
	void MedalFinishNotifyCallBack (List<string> val)
	{
		foreach(string medalId in val)
		{
			if(datas.ContainsKey(medalId))
			{
				UpdateMedalCtrl(medalId);
			}
			
		}
	}
	
	
	
	
	
	/// <summary>
	/// 是否可以合成勋章
	/// </summary>
	/// <returns>
	/// The can compound medal.
	/// </returns>
	/// <param name='medal'>
	/// Medal.
	/// </param>
	public bool IfCanCompoundMedal(GameMedalCtrl medal)
	{
		
		// A null medal gives false; otherwise every chip slot must be non-null with a nonzero
		// count, and a medal with an empty chip array gives true.
		if(medal != null)
		{
			foreach(GameMedalChipCtrl chip in medal.chip)
			{
				if(chip == null || chip.count == 0)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}
	
	
	public void MedalCombine(string medalId)
	{
		// Sends the stored instant-finish flag with the request; the reply arrives in
		// MedalCompoundOkCallBack.
		ServerMedal.Instance.CombineMedal(medalId,wasSettingCombineMedal);
	}

	void MedalCompoundOkCallBack (string medalId, bool ifHasCd)
	{
		// Re-reads the flag from ServerMedal on every combine reply, so the next MedalCombine
		// sends the server's current value.
		wasSettingCombineMedal = ServerMedal.Instance.wasSettingCombineMedal;
		// With a cooldown the medal is marked combining with 3600 left and keeps its chips.
		// Without one the combine completes at once: chips are spent, exp rises by 10 and level
		// becomes 1.
		if(ifHasCd)
		{
			datas[medalId].leftTime = 3600;
			datas[medalId].wasCombine = true;
			
		}
		else
		{
			datas[medalId].leftTime = 0;
			datas[medalId].wasCombine = false;
			datas[medalId].exp += 10;
			datas[medalId].level = 1;
			UpdateMedalCtrl(medalId);
		}
		if(gameMedalCombineOkCallBack != null)
		{
			gameMedalCombineOkCallBack(medalId);
		}
	}
	
	/// <summary>
	/// Takes one from every chip of the medal without checking counts, so a chip at 0 becomes -1,
	/// then clears the combining flag.
	/// </summary>
	void UpdateMedalCtrl(string medalId)
	{
		GameMedalCtrl medalCtrl = this.datas[medalId];
		foreach(GameMedalChipCtrl chip in medalCtrl.chip)
		{
			chip.count--;
		}
		medalCtrl.wasCombine = false;
	}
	
	/// <summary>
	/// 得到勋章敌人的列表
	/// </summary>
	/// <param name="medalChipId">勋章+碎片的id</param>
	public void GetMedalEnemyList(string medalChipId)
	{

		ServerMedal.Instance.GetMedalList(medalChipId);
	}
	
	void GetMedalEnemyListOkCallBack (ServerMedalEnemy[] enemy,string chipId)
	{
		this.tempEnemyArray = enemy;
		if(gameMedalGetEnemyOkCallBack != null)
		{
			gameMedalGetEnemyOkCallBack();
		}
		
	}
	
	
	/// <summary>
	/// 跳转战斗
	/// </summary>
	/// <param name="medalChipId">
	/// Medal chip identifier.的
	/// </param>
	/// <param name="roleId">
	/// Role identifier.
	/// </param>
	public void GrabMedal(string medalChipId,string roleId)
	{

		ServerMedal.Instance.GrabMedal(medalChipId,roleId);
	}
	/// <summary>
	/// 夺取勋章
	/// </summary>
	void MedalFightStartOkCallBack (PVPFeedBack feed)
	{
		// Prepares enemy data from the reply and the player's own PVP data before closing the
		// medal UI and loading the PVP scene with the GrabMedal fight type.
		GameRank.Instance.InitEnemyPVPData(feed);
		GameRank.Instance.InitPlayerPVPData();
		GameUI_Medal.Ins.ClickClose();
		PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Pvp, FightType.GrabMedal);
	}
	
	
	
	
	/// <summary>
	/// 提交战斗结果
	/// </summary>
	/// <param name='isWin'>
	/// 是否夺取胜利
	/// </param>
	public void SubmitMedalFightResult(bool isWin)
	{
		
		ServerMedal.Instance.SubmitMedalFightResult(isWin);
	}

	void SubmitMedalFightResultOkCallBack (bool isWin)
	{
		hasGrabbedChip = isWin;
		if(isWin)
		{
			UpdateChipCount(this.tempClickMedal,this.tempClickChipId,1);
		}
		// Protection is cleared only if FightResultManager reports success, time is still left,
		// and hasCancelProtect is set; this class never sets hasCancelProtect.
		if(FightResultManager.Ins.isSuccess && protectLeftTime > 0 && hasCancelProtect)
		{
			protectLeftTime = 0;
		}
		PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
	}
		
	/// <summary>
	/// Adds count, which may be negative, to the first chip whose id matches and then stops; an
	/// unmatched id changes nothing.
	/// </summary>
	void UpdateChipCount(GameMedalCtrl gameMedal,string chipId,int count)
	{
		foreach(GameMedalChipCtrl chip in gameMedal.chip)
		{
			if(chip.chipId.Equals(chipId))
			{
	
				chip.count += count;
				break;
			}
		}
	
	}
	
	/// <summary>
	/// 规避战争
	/// </summary>
	/// 
	public void AvoidWar()
	{
		ServerMedal.Instance.MedalAvoidWar();
	}
	
	public void AvoidWardOkCallBack()
	{
		protectLeftTime = 3600;
		if(gameAvoidWardOkCallBack != null)
		{
			gameAvoidWardOkCallBack();
		}
	}
	
	public void FinishMedal(string medalId)
	{
		ServerMedal.Instance.FinishMedal(medalId);
	}
	
	public void FinishMedalOkCallBack(ServerGrabFinishFeedBack feed)
	{
		{
			// feed.flag holds the medal id. Chips are spent first, then level and exp come from
			// the reply, and val is reread for key "id_level"; type keeps its value from load
			// time.
			UpdateMedalCtrl(feed.flag);
			datas[feed.flag].level = feed.level;
			datas[feed.flag].exp = feed.exp;
			GameMedalCtrl gameMedal = datas[feed.flag];
			string idLv = gameMedal.id + "_" + gameMedal.level;
			ClientMedalAttribute medalAttribute = ClientMedalData.Instance.attributeDatas[idLv];
			gameMedal.val = medalAttribute.value;
		}
		if(gameMedalFinishMedalOkCallBack != null)
		{
			gameMedalFinishMedalOkCallBack();
		}
	}
	
	public int MedalLevelUpCooldown
	{
		get
		{
			return ClientBaseConfig.Instance.data.medal_levelup_cooldown;
		}
	}
	
	public void AddChip(string medalChipId, int count)
	{
		// The medal id is the text before the first underscore, e.g. "m3_2" credits chip "m3_2" of
		// medal "m3".
		string medalId = medalChipId.Split('_')[0];
		GameMedalCtrl gameMdedal = datas[medalId];
		UpdateChipCount(gameMdedal, medalChipId, count);
	}
	
	public int[] GetMedalAddEffectValue()
	{
		// One slot for each AttributeAddType value from 0 through SPEED; a slot stays 0 when no
		// medal has that type.
		int[] medalAddValues = new int[(int)AttributeAddType.SPEED+1];
		
		// Slots are assigned rather than summed, so when two medals share a type the slot holds
		// the value of whichever one the dictionary yields last.
		foreach(KeyValuePair<string, GameMedalCtrl> kv in Instance.datas)
		{
			GameMedalCtrl gmc = kv.Value;
			
			switch(kv.Value.type)
			{
			case AttributeAddType.STRENGHTH:
				// Looks the value up again for the current level instead of reading gmc.val.
				medalAddValues[(int)AttributeAddType.STRENGHTH] =  ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.INTELLIGENCE:
				medalAddValues[(int)AttributeAddType.INTELLIGENCE] =  ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.ARTIFICE:
				medalAddValues[(int)AttributeAddType.ARTIFICE] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.CRITICALLV:
				medalAddValues[(int)AttributeAddType.CRITICALLV] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.TENACITYLV:
				medalAddValues[(int)AttributeAddType.TENACITYLV] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.BLOCKLV:
				medalAddValues[(int)AttributeAddType.BLOCKLV] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.WRECKLV:
				medalAddValues[(int)AttributeAddType.WRECKLV] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;
			case AttributeAddType.SPEED:
				medalAddValues[(int)AttributeAddType.SPEED] = ClientMedalData.Instance.attributeDatas[gmc.id + "_" + gmc.level].value;
				break;	
			}
			
		}
		return medalAddValues;
	}
	
}

/// <summary>
/// Per-medal client state built by GameMedal.InitGameData and changed in place by GameMedal's reply
/// handlers.
/// </summary>
public class GameMedalCtrl
{
	/// <summary>
	/// 勋章自己的Id
	/// </summary>
	public string id;
	/// <summary>
	/// 勋章等级
	/// </summary>
	public int level;
	/// <summary>
	/// 勋章熟练度
	/// </summary>
	public int exp;
	/// <summary>
	/// 剩余保护时间
	/// </summary>
	public int leftTime;
	/// <summary>
	/// Attribute bonus for the current level, taken from attributeDatas; type names the attribute
	/// it adds to.
	/// </summary>
	public int val;
	public AttributeAddType type;
	
	
	public int avoidPrice;
	/// <summary>
	/// 勋章碎片信息
	/// </summary>
	public GameMedalChipCtrl[] chip;
	public ClientMedalCtrl data;
	/// <summary>
	/// Set while a combine runs under cooldown; cleared whenever the medal's chips are spent.
	/// </summary>
	public bool wasCombine;
	
	public GameMedalCtrl()
	{
		
	}
	
}

public class GameMedalChipCtrl
{
	public string icon;
	/// <summary>
	/// Chips owned; may go negative after a combine, since spending does not check it.
	/// </summary>
	public int count;
	public string chipId;
	public GameMedalChipCtrl()
	{
		
	}
}

public class GameMedalEnemy
{
	public string roleId;
	public string playerName;
	public int playerLevel;
	public GameMedalEnemyCard[] cards;
	
	public GameMedalEnemy()
	{
		
	}
	
}

public class GameMedalEnemyCard
{
	public string cardId;
	public int level;
	public int star;
	public GameMedalEnemyCard()
	{
		
	}
	
}
