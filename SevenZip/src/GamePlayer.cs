/*
 * Keeps a client-side copy of the player's state and keeps it in step with ServerPlayer. Init
 * creates a fresh GamePlayerCtrl and subscribes handlers. InitGameData then fills that copy from
 * ServerPlayer.Instance.data. After that, the server callbacks overwrite individual fields and
 * re-raise this class's own events. Because every GamePlayerCtrl property setter raises a change
 * event, each copy of a field also notifies that field's listeners. Init must run before
 * InitGameData or any handler, since they all dereference data.
 */
using UnityEngine;

public class GamePlayer : GameBase {

	/// <summary>
	/// Created lazily on the first read of Instance; the private constructor means no other
	/// instance can exist.
	/// </summary>
	private static GamePlayer instance;

	/// <summary>
	/// Stays null until Init runs, and Init replaces it with a fresh object on every call.
	/// </summary>
	public GamePlayerCtrl data;

	public static UnityEngine.Vector3 PlayerCityPos;
	/// <summary>
	/// Filled from ServerPlayer in InitGameData and replaced whenever the server confirms a new
	/// signature.
	/// </summary>
	public string playerSignature;
	
	public static GamePlayer Instance{
		get{
			if(instance ==null)
			{
				instance = new GamePlayer();
			}
			return instance;
		}
	}
	private GamePlayer(){}

	/// <summary>
	/// Copies each server field into data through the property setters, so every field's change
	/// event fires once here. It requires Init to have created data first.
	/// </summary>
	public override void InitGameData ()
	{
		playerSignature = ServerPlayer.Instance.playerSignature;
		ServerPlayerCtrl player = ServerPlayer.Instance.data;
		
		data.vipCharge = player.vipCharge;
		
		data.playerName = player.name;
		data.playerLevel = player.level;
		// Both maxima come from the ClientLevelData row for the level just stored, so playerLevel
		// must be assigned before these two lines.
		data.maxSt = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).sp;
		data.maxSp = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).leadership;
		data.exp = player.exp;
		
		data.vipLevel = player.vipLevel;
		
		data.money = player.gold;
		data.gem = player.gem;
		
		data.st = player.stamina;
		// sp is assigned before spRecoverTime, so if the sp setter writes its own 1800, the server
		// value assigned two lines later replaces it.
		data.sp = player.sp;
		data.staminaRecoverTime = player.staminaRecoverTime;
		data.spRecoverTime = player.spRecoverTime;
		data.trainPoint = player.trp;
		
		data.sex = (SexType)player.gender;
		
		data.avatar = player.roleType;
		
		data.equipmentCoolDown = player.equipment_strength_cooldown;
		data.playerId = player.playerId;

		data.crystal = player.crystal;

		data.prevRoleType = player.prevRoleType;
		
		// A null avatarId selects the default icon. Otherwise the cached image is tried first, and
		// a load is started only when the cache has none.
		if(player.avatarId == null)
		{
			data.icon = ServerImage.Instance.defultIcon;
		}
		else
		{
			data.icon = ServerImage.Instance.GetImage(data.playerId,player.avatarId);
			if(data.icon == null)
			{
				ServerImage.Instance.LoadIcon(data.playerId);
				// The load handlers are attached here and detach themselves on the first OK or
				// error reply, so each missing icon waits for one answer.
				InitLoadIconCallBack();
			}
		}

		LoginCtrl.nowProgress =  "Initialing Character...";

	}

	/// <summary>
	/// The base initialisation runs first, then a new GamePlayerCtrl, then the subscriptions, which
	/// write into this new data object when they fire.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		data = new GamePlayerCtrl();
		
		InitCallBack();
	}
	
	public void InitCallBack()
	{
		// Subscribes only while InitData.Instance.firstLogin is true. When it is false, the method
		// returns before adding any handler, so the handlers are attached only in calls where that
		// flag holds.
		if(!InitData.Instance.firstLogin){return;}

		//icon update
		ServerPlayer.Instance.serverUpdatePlayerIconCallBack += SetIconOKCallBack;
		ServerPlayer.Instance.serverUpdatePlayerIconErrorCallBack += SetIconErrorCallBack;

		//level up
		ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += LevelUpCallBack;

		ServerPlayer.Instance.serverUpdatePlayerCallBack += PlayerDataUpdateCallBack;

		ServerPlayer.Instance.serverUpdatePlayerSTCallBack += PlayerSTUpdateCallBack;

		//equipment cool down reset
		ServerPlayer.Instance.serverEquipCoolDownResetOKCallBack += EquipmentCoolDownResetOKCallBack;
		ServerPlayer.Instance.serverEquipCoolDownResetErrorCallBack += EquipmentCoolDownResetErrorCallBack;
		
		//extend bag number
		ServerPlayer.Instance.serverExtendBagNumOKCallBack += ExtendBagCallBack;

		ServerPlayer.Instance.serverSetPlayerSignatureOKCallBack += HandleserverSetPlayerSignatureOKCallBack;
		ServerPlayer.Instance.serverChangePlayerRoleTypeCallBack += HandleserverChangePlayerRoleTypeCallBack;
		
	}

	/// <summary>
	/// Copies the current and previous role types from the server copy, then tells game-side
	/// listeners the change succeeded.
	/// </summary>
	void HandleserverChangePlayerRoleTypeCallBack ()
	{
		data.avatar = ServerPlayer.Instance.data.roleType;
		data.prevRoleType = ServerPlayer.Instance.data.prevRoleType;

		if(gameChangePlayerRoleTypeOKCallBack !=null)
		{
			gameChangePlayerRoleTypeOKCallBack.Invoke();
		}
	}

	void HandleserverSetPlayerSignatureOKCallBack (string signature)
	{
		playerSignature = signature;
	}

	#region icon
	
	public event GameLoadIconOKCallBack gameLoadIconOKCallBack;
	public delegate void GameLoadIconOKCallBack();
	public event GameLoadIconErrorCallBack gameLoadIconErrorCallBack;
	public delegate void GameLoadIconErrorCallBack(GameErrorType error);
	
	public event GameSetIconOKCallBack gameSetIconOKCallBack;
	public delegate void GameSetIconOKCallBack();
	public event GameSetIconErrorCallBack gameSetIconErrorCallBack;
	public delegate void GameSetIconErrorCallBack(GameErrorType error);

	public event GameChangePlayerRoleTypeOKCallBack gameChangePlayerRoleTypeOKCallBack;
	public delegate void GameChangePlayerRoleTypeOKCallBack();
	void InitLoadIconCallBack()
	{
		ServerImage.Instance.serverGetPlayerIconOKCallBack += LoadIconOKCallBack;
		ServerImage.Instance.serverGetPlayerIconErrorCallBack += LoadIconErrorCallBack;
	}
	void UnitLoadIconCallBack()
	{
		ServerImage.Instance.serverGetPlayerIconOKCallBack -= LoadIconOKCallBack;
		ServerImage.Instance.serverGetPlayerIconErrorCallBack -= LoadIconErrorCallBack;
	}
	/// <summary>
	/// Detaches both load handlers first, then takes the image that ServerImage stored under this
	/// player's id and notifies listeners.
	/// </summary>
	void LoadIconOKCallBack()
	{
		UnitLoadIconCallBack();
		
		data.icon = ServerImage.Instance.imageDic[data.playerId];
		if(gameLoadIconOKCallBack != null)
		{
			gameLoadIconOKCallBack();
		}
	}
	void LoadIconErrorCallBack(GameErrorType error)
	{
		UnitLoadIconCallBack();
		
		if(gameLoadIconErrorCallBack != null)
		{
			gameLoadIconErrorCallBack(error);
		}
	}
	/// <summary>
	/// Writes the texture to ServerImage under the player id and sends it to the server in the same
	/// call; the server's reply reaches the two handlers below.
	/// </summary>
	public void SetIcon(Texture2D texture)
	{
		//save to local and server
		Texture a = texture;
		ServerImage.Instance.WriteImage(data.playerId,a);
		ServerPlayer.Instance.SetPlayerIcon(texture);
	}
	void SetIconOKCallBack()
	{
	}
	void SetIconErrorCallBack()
	{
	}
	
	
	#endregion

	#region equipment
	
	public event GameEquipCoolDownResetOKCallBack gameEquipCoolDownResetOKCallBack;
	public delegate void GameEquipCoolDownResetOKCallBack();
	public event GameEquipCoolDownResetErrorCallBack gameEquipCoolDownResetErrorCallBack;
	public delegate void GameEquipCoolDownResetErrorCallBack(GameErrorType error);
	/// <summary>
	/// Only sends the request. data is changed later, in the OK handler, from the values the server
	/// returns.
	/// </summary>
	public void EquipmentCoolDownReset()
	{
		ServerPlayer.Instance.EquipmentCoolDownSpeedUp();
	}
	/// <summary>
	/// Cooldown and gems are copied before the event, so listeners read the new values. The gem
	/// setter also records any decrease as activity cost.
	/// </summary>
	void EquipmentCoolDownResetOKCallBack()
	{
		data.equipmentCoolDown = ServerPlayer.Instance.data.equipment_strength_cooldown;
		data.gem = ServerPlayer.Instance.data.gem;
		if(gameEquipCoolDownResetOKCallBack != null)
		{
			gameEquipCoolDownResetOKCallBack();
		}
	}
	void EquipmentCoolDownResetErrorCallBack(GameErrorType error)
	{
		if(gameEquipCoolDownResetErrorCallBack != null)
		{
			gameEquipCoolDownResetErrorCallBack(error);
		}
	}
	
	#endregion

	#region level

	/// <summary>
	/// Refreshes the level-related fields and their maxima from the server copy. The level
	/// argument, not data.playerLevel, decides the guidance step. Tracking, statistics and reminder
	/// updates follow.
	/// </summary>
	public void LevelUpCallBack(int level)
	{
		ServerPlayerCtrl player = ServerPlayer.Instance.data;

		data.playerLevel = player.level;
		data.exp = player.exp;
		data.vipLevel = player.vipLevel;
		data.st = player.stamina;
		data.sp = player.sp;
		data.maxSt = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).sp;
		data.maxSp = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).leadership;

		//upgrade 2 level check noob guidance
		PlayerLevelUpCheckNoobGuidance(level);

		//talking data
		SDKManager.ins.TalkingDataTracePlayerLevel();

		StatisticsManager.Ins.Upgarde();
		CheckActivityReminderState();
	}

	void CheckActivityReminderState ()
	{
		ServerEight.Instance.SetEightAwardReminderState();

		ServerEight.Instance.SetTwoDayRminderState();
	}

	#endregion

	#region playerdataupdate
	/// <summary>
	/// Refreshes the same player fields that InitGameData copies, apart from VIP charge, sp recover
	/// time, sex, avatar, icon, cooldown, id, crystal and previous role type. Each assignment
	/// raises that field's change event.
	/// </summary>
	public void PlayerDataUpdateCallBack()
	{
		ServerPlayerCtrl player = ServerPlayer.Instance.data;

		data.playerName = player.name;
		data.playerLevel = player.level;
		data.maxSt = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).sp;
		data.maxSp = ClientLevelData.Instance.GetLevelCtrl(data.playerLevel).leadership;
		data.exp = player.exp;

		data.vipLevel = player.vipLevel;

		data.money = player.gold;
		data.gem = player.gem;

		data.st = player.stamina;
		data.sp = player.sp;
		data.staminaRecoverTime = player.staminaRecoverTime;
		data.trainPoint = player.trp;
	}

	public event GameUpdateSTCallBack gameUpdateSTCallBack;
	public delegate void GameUpdateSTCallBack();
	public void PlayerSTUpdateCallBack()
	{
		data.st = ServerPlayer.Instance.data.stamina;
		if(gameUpdateSTCallBack != null)
		{
			gameUpdateSTCallBack();
		}
	}

	public event GameUpdateSPCallBack gameUpdateSPCallBack;
	public delegate void GameUpdateSPCallBack();
	public void PlayerSPUpdateCallBack()
	{
		data.sp = ServerPlayer.Instance.data.sp;
		if(gameUpdateSTCallBack != null)
		{
			gameUpdateSTCallBack();
		}
	}

	#endregion

	#region noob guidance
	/// <summary>
	/// Returns early when a guidance id is already stored for this player name. Otherwise levels 3,
	/// 4 and 5 each pick one guidance name and any other level stores nothing. Example: reaching
	/// level 4 with nothing stored saves the enum name "T1115" under playerName.
	/// </summary>
	public void PlayerLevelUpCheckNoobGuidance(int currentLevel)
	{
		NoobGuidanceName noobGuidanceName = NoobGuidanceName.NULL;
		string playerNoob = PELTERIA_Helper.GetNoobGuidanceId(data.playerName);

		if(!playerNoob.Equals(string.Empty))
		{
			Debug.LogError(playerNoob + "新手引导ID已经存在," + noobGuidanceName.ToString() + "新的引导ID更改");
			return;
		}

		switch(currentLevel)
		{
		case 3:
			noobGuidanceName = NoobGuidanceName.T1100;
			break;
		case 4:
			noobGuidanceName = NoobGuidanceName.T1115;
			break;
		case 5:
			noobGuidanceName = NoobGuidanceName.T1004;
			break;
		}

		if(noobGuidanceName == NoobGuidanceName.NULL){return;}

		PELTERIA_Helper.SaveNoobGuidanceName(data.playerName,System.Enum.GetName(typeof(NoobGuidanceName),noobGuidanceName));
	}
	#endregion

	#region enoughGems

	/// <summary>
	/// Returns true when the held gems cover the price, including an exact match: holding 50 and
	/// needing 50 gives true, needing 51 gives false.
	/// </summary>
	public bool JudgeEnoughGems(int gem)
	{
		if(data.gem >= gem ){return true;}
		return false;
	}

	#endregion

	#region bag

	public event GameExtendBagCallBack gameExtendBagCallBack;
	public delegate void GameExtendBagCallBack(BagType type);

	public void ExtendBag(BagType type)
	{
		ServerPlayer.Instance.ExtendBagNum(type);
	}
	/// <summary>
	/// Refreshes gems, then copies the open slot count for the extended bag type from its server
	/// singleton. Any other type skips the copy, but listeners are still notified.
	/// </summary>
	void ExtendBagCallBack(BagType type)
	{
		//change gems
		data.gem = ServerPlayer.Instance.data.gem;

		switch(type)
		{
		case BagType.card:
			GameCards.Instance.nowOpenCount = ServerCard.Instance.nowOpenCount;
			break;
		case BagType.equip:
			GameEquipment.Instance.nowOpenCount = ServerEquipment.Instance.nowOpenCount;
			break;
		case BagType.item:
			GameItemData.Instance.nowOpenCount = ServerItem.Instance.nowOpenCount;
			break;
		}
		if(gameExtendBagCallBack != null)
		{
			gameExtendBagCallBack(type);
		}
	}

	#endregion
}

/// <summary>
/// Holds the player values shown by the game. Most stored fields sit behind properties whose
/// setters store the value and then raise a matching event, so listeners always see the updated
/// value.
/// </summary>
public class GamePlayerCtrl{
	//initial data
	public int vipCharge = 0; // vip 总共充值额度   List player VIP Charge Amt

	//data 
	public string playerId;
	
	//property
	int m_exp;
	int m_gem;
	double m_money;
	int m_playerLevel;
	string m_playerLevelVal;
	int m_vipLevel;
	
	int m_staminaRecoverTime;
	int m_spRecoverTime;
	
	//ac
	int m_st;//stamina
	int m_sp;//sp
	
	public string playerName;
	public string stageInfo;
	public int trainPoint;
	public Texture icon;
	public SexType sex;
	public int maxSt;
	public int maxSp;
	public int equipmentCoolDown;
	public int equipmentTired;
	public int avatar;
	public int crystal;

	public int prevRoleType;

	//gem can use
	public int haveUseGem = 99;

	#region event
	//change event
	public event ExpChangeCallBack expChangeCallBack;
	public delegate void ExpChangeCallBack();
	public event GemChangeCallBack gemChangeCallBack;
	public delegate void GemChangeCallBack();
	public event MoneyChangeCallBack moneyChangeCallBack;
	public delegate void MoneyChangeCallBack();
	
	public event LevelChangeCallBack levelChangeCallBack;
	public delegate void LevelChangeCallBack();
	public event VipLevelChangeCallBack vipLevelChangeCallBack;
	public delegate void VipLevelChangeCallBack();
	
	public event STTimeChangeCallBack stTimeChangeCallBack;
	public delegate void STTimeChangeCallBack();
	public event SPTimeChangeCallBack spTimeChangeCallBack;
	public delegate void SPTimeChangeCallBack();
	
	public event STChangeCallBack stChangeCallBack;
	public delegate void STChangeCallBack();
	public event SPChangeCallBack spChangeCallBack;
	public delegate void SPChangeCallBack();
	#endregion
	
	public int exp
	{
		get{return m_exp;}
		set{
			m_exp = value; 
			if(expChangeCallBack != null)
			{
				expChangeCallBack();
			}
		}
	}
	/// <summary>
	/// While GameActivities.Instance.CanAwardCost is true, a decrease adds the difference to
	/// awardCostNowCost; an increase adds nothing. Example: 100 down to 70 adds 30.
	/// </summary>
	public int gem
	{
		get{return m_gem;}
		set{
			if(GameActivities.Instance.CanAwardCost)
			{
				if(m_gem > value)
				{
					int cost = m_gem - value;
					GameActivities.Instance.awardCostNowCost += cost;
				}
			}
			m_gem = value;
			Debug.LogError("===>> 设置的水晶数量：" + value);
			if(gemChangeCallBack != null)
			{
				gemChangeCallBack();
			}
		}
	}
	public double money
	{
		get{return m_money;}
		set{
			m_money = value;
			if(moneyChangeCallBack != null)
			{
				moneyChangeCallBack();
			}
		}
	}
	/// <summary>
	/// The level is stored as the string of value*17+1 and decoded as (parsed-1)/17. Example:
	/// setting 5 stores "86", and reading gives (86-1)/17 = 5. Reading before any assignment parses
	/// a null string, so the level must be set first.
	/// </summary>
	public int playerLevel
	{
		get{return (int.Parse(m_playerLevelVal) - 1) / 17;}
		set{
			m_playerLevelVal = (value*17 + 1).ToString();
			if(levelChangeCallBack != null)
			{
				levelChangeCallBack();
			}
		}
	}
	public int vipLevel
	{
		get{return m_vipLevel;}
		set{
			m_vipLevel = value;
			if(vipLevelChangeCallBack != null)
			{
				vipLevelChangeCallBack();
			}
		}
	}
	public int staminaRecoverTime
	{
		get{return m_staminaRecoverTime;}
		set{
			m_staminaRecoverTime = value;
			if(stTimeChangeCallBack != null)
			{
				stTimeChangeCallBack();
			}
		}
	}
	public int spRecoverTime
	{
		get{return m_spRecoverTime;}
		set{
			m_spRecoverTime = value;
			if(spTimeChangeCallBack != null)
			{
				spTimeChangeCallBack();
			}
		}
	}
	public int st
	{
		get{return m_st;}
		set{
			m_st = value;
			if(stChangeCallBack != null)
			{
				stChangeCallBack();
			}
		}
	}
	
	/// <summary>
	/// A drop from 12 or more to below 12 resets spRecoverTime to 1800 before storing sp, so
	/// spTimeChangeCallBack fires before spChangeCallBack. Example: 12 to 11 resets it, but 11 to
	/// 10 does not.
	/// </summary>
	public int sp
	{
		get{return m_sp;}
		set{
			if(m_sp >= 12 && value < 12)
			{
				spRecoverTime = 1800;
			}
			m_sp = value;
			if(spChangeCallBack != null)
			{
				spChangeCallBack();
			}
		}
	}
}
