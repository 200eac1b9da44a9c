/*
 * Runs the client login flow and loads the player's state afterwards. Login responses are parsed
 * into ServerLoginFeedBack and checked in order: first for a ban, then for the SDK's verdict on
 * the status. Either failure shows a confirm dialog whose button quits the app. On success the
 * logic server URL and setting flags are stored, and credentials echoed in the response args go to
 * PlayerPrefs. The first-login path records setNickNameOrPet for GetPlayerDataOrSetNickName to act
 * on later. The re-login path branches at once, to role choice or to a player data fetch. Both
 * player data handlers copy the feedback into many Server* singletons and end with
 * InitData.Instance.StartInitGameData. All state here is static.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginCtrl : MonoBehaviour
{
	public static bool needSaveAccount;
	public static int loginTime;
	public static eAccountType mType;
	public static bool PetSetting;
	public static Response TempRes;

	public delegate void LoginOKCallback ();
	public static event LoginOKCallback loginOKCallback;

	/// <summary>
	/// Raised by GetPlayerDataOrSetNickName when the first login reported neither a nickname nor a
	/// card set.
	/// </summary>
	public delegate void NeedNickNameCallback ();
	public static event NeedNickNameCallback needNickNameCallback;

	public delegate void LoginErrorCallback (GameErrorType type);
	public static event LoginErrorCallback loginErrorCallback;

	/// <summary>
	/// Raised by SetPlayerNameHandler whenever a name response arrives; the response content is not
	/// inspected.
	/// </summary>
	public delegate void SetNameOKCallback ();
	public static event SetNameOKCallback setNameOKCallback;

    //创建角色成功
	public delegate void SetNameAgainOKCallback();
    public static event SetNameAgainOKCallback setNameAgainOKCallback;

    //创建角色失败
	public delegate void SetNameErrorCallback (GameErrorType type);
	public static event SetNameErrorCallback setNameErrorCallback;

	/// <summary>
	/// On iPhone builds this returns without sending anything; elsewhere it registers with the
	/// device id.
	/// </summary>
	public static void Regist (string name, string password)
	{
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			return;
		}
		ServerHelper.Instance.Regist (InitData.Instance.deviceId, name, password, RegistHandler);
	}

	public static void RegistHandler (Response res)
	{
	}

	/// <summary>
	/// Login is handed to SDKManager.ins.Init; the name and password are not passed on from here.
	/// </summary>
	public static void Login (string name, string password)
	{
        SDKManager.ins.Init();
    }

	/// <summary>
	/// Account re-login; the response goes to LoginAgainHandler, which can save the credentials.
	/// </summary>
	public static void LoginAgain (string name, string password)
	{
		ServerHelper.Instance.Login (InitData.Instance.deviceId, name, password, LoginAgainHandler);
	}

	/// <summary>
	/// The device-id login's response goes through LoginHandler and then LoginResponse.
	/// </summary>
	public static void DeviceLogin (string deviceId)
	{
		ServerHelper.Instance.LoginWithDevice (deviceId, LoginHandler);
	}

	/// <summary>
	/// Handles a re-login response. A ban is checked first, then the SDK status. Each failure shows
	/// a centered confirm dialog and subscribes QuiteHandler, so confirming closes the app. On
	/// success it branches immediately instead of recording setNickNameOrPet.
	/// </summary>
	public static void LoginAgainHandler (Response res)
	{
		GameMusicManager.ins.StopAllMusic ();
		ServerLoginFeedBack feed = JsonUtil.DeserializeObject<ServerLoginFeedBack> (res.value);
		if(IsFengTing(feed))
		{
			// The ban text carries a "Time" placeholder that is replaced with bantime. For
			// example, bantime 30 puts 30 where "Time" was, followed by the ban reason.
			string str = "警告：您的帐号已被封停，Time分钟后解除限制。封停原因：" + feed.bancontent;
			str = str.Replace("Time",feed.bantime.ToString());
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,str);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;
		}else if(!IsLoginSuccess(feed))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10113));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;		
		}else
		{
			// Both failure checks have already passed here, so HandleLogin only sets the SDK user
			// state and records the login.
			HandleLogin (feed);

			NetBase.LogicUrl = feed.logicServer;
			PetSetting = feed.settingCard;

			ServerLuckyCat.Instance.settingRoulette = feed.settingRoulette;

			// Only a response carrying exactly two args is saved, read as name then password.
			// Otherwise the stored credentials stay as they were.
			if (res.args.Count == 2) {
				PlayerPrefs.SetString ("LoginName", res.args[0].ToString ());
				PlayerPrefs.SetString ("LoginPassword", res.args [1].ToString ());
				PlayerPrefs.Save ();
			}

			// With neither nickname nor card set, role choice opens. Otherwise player data is
			// fetched into GetPlayerDataAgainHandler.
			if(!feed.settingNickname && !feed.settingCard) GameUI_Con_ChooseRole.Ins.InstanceUIObj();
			else ServerHelper.Instance.GetPlayerData(GetPlayerDataAgainHandler);
		}
	}

	public static void LoginHandler (Response res)
	{
		GameMusicManager.ins.StopAllMusic ();

		LoginResponse (res);
	}

	/// <summary>
	/// Same checks and stores as LoginAgainHandler, plus InitData.Instance.CheckConfigInfo. Instead
	/// of branching, it records setNickNameOrPet. Example: settingNickname false and settingCard
	/// false give false, so GetPlayerDataOrSetNickName later raises needNickNameCallback. Either
	/// flag true gives true, and player data is fetched.
	/// </summary>
	public static void LoginResponse (Response res) 
	{
		ServerLoginFeedBack feed = JsonUtil.DeserializeObject<ServerLoginFeedBack> (res.value);
		if(IsFengTing(feed))
		{
			// Same placeholder replacement as the re-login message, but the text is English.
			string str = "Warn:You acount is banned,unlocks after Time min. Reason:" + feed.bancontent;
			str = str.Replace("Time",feed.bantime.ToString());
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,str);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;
		}else if(!IsLoginSuccess(feed))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10113));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;		
		}else
		{
			HandleLogin (feed);
			NetBase.LogicUrl = feed.logicServer;
			PetSetting = feed.settingCard;

			ServerLuckyCat.Instance.settingRoulette = feed.settingRoulette;

			InitData.Instance.CheckConfigInfo ();

			if (res.args.Count == 2) {
				PlayerPrefs.SetString ("LoginName", res.args[0].ToString ());
				PlayerPrefs.SetString ("LoginPassword", res.args [1].ToString ());
				PlayerPrefs.Save ();
			}

			if(!feed.settingNickname && !feed.settingCard) setNickNameOrPet = false;
			else setNickNameOrPet = true;
		}
	}

	//判断是否被封停
	private static bool IsFengTing(ServerLoginFeedBack feed)
	{
		if(feed != null && feed.bantime > 0)
		{
			return true;
		}
		return false;
	}

	//判断是否正确登录（第三方调）
	private static bool IsLoginSuccess(ServerLoginFeedBack feed) 
	{
		if(feed != null && SDKManager.ins != null && !SDKManager.ins.IfLoginSuccess(feed.status))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Defaults to true, so calling GetPlayerDataOrSetNickName before any login response fetches
	/// player data.
	/// </summary>
	public static bool setNickNameOrPet = true;

	/// <summary>
	/// Follows the decision recorded by LoginResponse. Player data goes to the first-login handler;
	/// the needs-nickname case raises the event only if there is a subscriber.
	/// </summary>
	public static void GetPlayerDataOrSetNickName()
	{
		if(setNickNameOrPet) {
		ServerHelper.Instance.GetPlayerData (GetPlayerDataHandler);}
		else if (needNickNameCallback != null) {
			needNickNameCallback();
		}
	}

	/// <summary>
	/// The guards repeat IsFengTing and IsLoginSuccess and show the same quit dialogs. After them,
	/// feed.settingNickname is read, so callers must pass a non-null feed.
	/// </summary>
	private static void HandleLogin (ServerLoginFeedBack feed)
	{
		if (feed != null && feed.bantime > 0) {
			string str = "警告：您的帐号已被封停，Time分钟后解除限制。封停原因：" + feed.bancontent;

			str = str.Replace("Time",feed.bantime.ToString());
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,str);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;
			return;
		}else if(feed != null && SDKManager.ins != null && !SDKManager.ins.IfLoginSuccess(feed.status))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10113));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			GameUI_Confirm.Ins.clickConfirmCallBack += QuiteHandler;		
			return;
		}

		// A player without a nickname is marked Register, otherwise Login, before the SDK's login
		// trace call.
		if (!feed.settingNickname)
		{
			SDKManager.ins.userState = UserState.Register;
		}
		else
		{
			SDKManager.ins.userState = UserState.Login;		
		}

		SDKManager.ins.TalkingDataTraceLogin ();
	}

	/// <summary>
	/// Removes itself from the confirm callback before quitting, undoing the += made by whichever
	/// failure branch showed the dialog.
	/// </summary>
	public static void QuiteHandler()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= QuiteHandler;
		Application.Quit ();
	}

	/// <summary>
	/// Applies a first-login player data response. ServerPlayer.data is assigned first because
	/// later lines write cooldown and tired values into it. cdList must have at least four entries,
	/// since index 3 is read. The raw JSON is passed to the LoginCtrlEx hook after every singleton
	/// is filled, and game data initialisation starts only at the end.
	/// </summary>
	public static void GetPlayerDataHandler (Response res)
	{
		Debug.Log("测试输出: " + res.value);
		ServerPlayerDataFeedBack feed = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack> (res.value);

		ServerPlayer.Instance.data = feed.player;
		ServerPlayer.Instance.playerSignature = feed.signature;
		ServerQuest.Instance.InitData (feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
		ServerBattle.Instance.InitGameData(feed.lastStage,feed.awardStageBonusList,feed.awardStageClearList,
		                                   feed.elitePlayCount,feed.eliteBuyCount,feed.goldStageCount,
		                                   feed.magnificentMatchBean.playCount,feed.magnificentMatchBean.buyCount);
		ServerBattle.Instance.InitData (feed.normalRecord);
		ServerGacha.Instance.InitData (feed);
		ServerTeam.Instance.Init ();
		ServerCard.Instance.InitData (feed.packages.card, feed.cdList);
		ServerCard.Instance.InitCardPartner (feed.cardPartners);
		ServerEquipment.Instance.InitData (feed.packages.equipment);
		ServerSkill.Instance.InitData (feed.packages.skill);
		ServerStone.Instance.InitData (feed.packages.stone);
		ServerItem.Instance.InitData (feed.packages.item);
		ServerRank.Instance.InitData (feed.arenaAward, feed.catchRankExchangeScoreBeans);
		ServerImage.Instance.Init ();
		ServerPlayer.Instance.data.equipment_strength_cooldown = feed.cdList [3].cd;
		ServerPlayer.Instance.data.equipment_strength_tired = feed.tired;
		ServerLevelUp.Instance.InitData (feed.levelAwardList);
		ServerEat.Instance.InitData (feed.cdList);
		ServerSign.Instance.Init (feed.daily);
		ServerEducate.Instance.InitData (feed.trainList, feed.player.trainerIdx);
		ServerPractice.Instance.InitData (feed.practice);
		ServerCrystal.Instance.InitData(feed.packages.jewel,feed.jewelMountingMap);
		ServerExplore.Instance.InitData (feed.cdList);
		ServerFriend.Instance.InitData (feed.friendList);
		ServerEight.Instance.InitData(feed);

		ServerLuckyCat.Instance.InitServerData(feed.luckycatBean,feed.wasRouletteCd);
		ServerLuckyCat.Instance.InitMiaoMiaoData(feed.fortuneCount);
		ServerCard.Instance.InitChipData(feed.cardChipList);
		ServerEquipment.Instance.InitChipData(feed.equipChipList);
		ServerInfect.Instance.InitData(feed.infectAlreadyAwardMessageIdSet, 
		                               feed.infectDataList,feed.infectBean,
		                               feed.prestigeRank,feed.meritAwardList,feed.merit,feed.beatRank);
		ServerActivities.Instance.slotmachineUsedTime = feed.slotmachineUsedTime;
		ServerActivities.Instance.cost = feed.opCostQBean;
		ServerActivities.Instance.charge = feed.opChargeQBean;
		ServerActivities.Instance.opBuyList                 = feed.opBuyQList;
		ServerActivities.Instance.opDownloadList = feed.opDownloadQList;
		ServerActivities.Instance.dailyCharge = feed.dailyChargeBean;
		ServerActivities.Instance.opDoubleConfigs = feed.opDoubleConfigs;
		ServerActivities.Instance.opDoubleBean = feed.opDoubleBean;
		ServerActivities.Instance.opPotQBean = feed.opPotQBean;
		ServerActivities.Instance.opPotConfigs = feed.opPotConfigs;
		ServerActivities.Instance.opFirstBackConfigs = feed.opFirstBackConfigs;
		ServerActivities.Instance.opFirstBackBean = feed.opFirstBackQBean;
		ServerActivities.Instance.opSingleBackConfigs = feed.opSingleBackConfigs;
		ServerActivities.Instance.opDoubleConfigs = feed.opDoubleConfigs;
		ServerActivities.Instance.opDoubleBean = feed.opDoubleBean;
		ServerActivities.Instance.opMysteryShopConfigs = feed.opMysteryShopConfigs;
		ServerActivities.Instance.opMysteryShopBean = feed.opMysteryShopBean;
		ServerActivities.Instance.skillFreshConfig = feed.opSkillFreshConfigs;
		ServerActivities.Instance.opSkillQBean = feed.opSkillQBean;
		ServerActivities.Instance.OpStoneGoldConfigs = feed.opStoneGoldConfigs;
		ServerActivities.Instance.opStoneGoldQBean = feed.opStoneGoldQBean;
		ServerActivities.Instance.opPetEvolveConfigs = feed.opPetEvolveConfigs; 
		ServerActivities.Instance.opPetEvolveQBean 	= feed.opPetEvolveQBean; 
		ServerActivities.Instance.opPetAdvanceConfigs = feed.opPetAdvanceConfigs;
		ServerActivities.Instance.opPetAdvanceQBean = feed.opPetAdvanceQBean;
		ServerActivities.Instance.equipmentConfigs 	= feed.opEquipmentStrengthConfigs;
		ServerActivities.Instance.equipmentBean 	= feed.opEquipmentStrengthQBean;
		ServerActivities.Instance.opLuckyAwardBeans = feed.opLuckyAwardBeans;
		ServerActivities.Instance.opLuckyBean = feed.opLuckyBean;
		ServerActivities.Instance.chargeGift = feed.opStoreQBean;
		ServerActivities.Instance.bonusData = feed.opBonusConfigs;
		ServerActivities.Instance.chargeData = feed.opChargeConfigs;
		ServerActivities.Instance.costData = feed.opCostConfigs;
		ServerActivities.Instance.dailyChargeData = feed.dailyChargeConfigs;
		ServerActivities.Instance.luckyData = feed.opLuckyConfigs;
		ServerActivities.Instance.opDropConfigs = feed.opDropConfigs;
		ServerActivities.Instance.chargeGiftData = feed.opStoreConfigs;
		ServerActivities.Instance.jplbData = feed.opJplbConfigs;
		ClientItemData.Instance.AddJplbItem(feed.opJplbConfigs);
		ServerActivities.Instance.bonus = feed.opBonusBean;
		ServerActivities.Instance.bonusData = feed.opBonusConfigs;
		ServerEmail.Instance.InitData(feed.emailDataList);
		ServerMall.Instance.InitData(feed.alreadyBuyVipBoxList,feed.buyItemLimitedList);
		ServerCopter.Instance.InitData(feed.towerLoginMessageBean);
		ServerAlmanac.Instance.Init(feed.illustrationCBean);
		ServerFacebookShare.Instance.InitData(feed.wasShare,feed.wasComment);
		ServerMedal.Instance.InitData(feed.medalQList, feed.medalChipList, feed.wasSettingCombineMedal, feed.protectedLeftTime);

		// Each bag's capacity is the configured maximum plus the extra slots from packageSlot. For
		// example, a card_bag_max_count of 100 and a cardSlot of 20 give 120.
		ServerCard.Instance.nowOpenCount = ClientBaseConfig.Instance.data.card_bag_max_count + feed.packageSlot.cardSlot;
		ServerEquipment.Instance.nowOpenCount = ClientBaseConfig.Instance.data.equipment_bag_max_count + feed.packageSlot.equipSlot;
		ServerItem.Instance.nowOpenCount = ClientBaseConfig.Instance.data.item_bag_max_count + feed.packageSlot.itemSlot;

		ServerPetCaptrue.Instance.InitData(feed.catchLoginBean);
		ServerDailySign.Instance.InitData(feed.signInBean);
		ServerMall.Instance.payCard = feed.payCardQBean;
		ServerVIP.Ins.firstPayState = feed.awardFirstPay;

		GameActivities.Instance.InitNowTime(feed.serverTime);
		GameActivities.Instance.InitOpTime(feed.opTimeCList);
		// Runs the external LoginCtrlEx hook by name with the raw response JSON as its string
		// argument.
		MonoManager.Ins.InvokeDllMethod("LoginCtrlEx", "GetPlayerDataHandler", true, new ParamData[] { new ParamData(typeof(string), res.value) });
		// Called last so game data initialisation sees every singleton already populated.
		InitData.Instance.StartInitGameData();
	}

    /// <summary>
    /// Re-login counterpart of GetPlayerDataHandler. Here the LoginCtrlEx hook runs before
    /// deserialising rather than after. It also sets neither ServerCrystal nor opDownloadList.
    /// </summary>
    public static void GetPlayerDataAgainHandler(Response res)
    {
        Debug.Log("LoginAgain!!!!!!!!!!!!!!!");
		MonoManager.Ins.InvokeDllMethod("LoginCtrlEx", "GetPlayerDataAgainHandler", true, new ParamData[] { new ParamData(typeof(string), res.value) });
        ServerPlayerDataFeedBack feed = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value);

        ServerPlayer.Instance.data = feed.player;
        ServerPlayer.Instance.playerSignature = feed.signature;
        ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
        ServerBattle.Instance.InitGameData(feed.lastStage, feed.awardStageBonusList, feed.awardStageClearList,
                                           feed.elitePlayCount, feed.eliteBuyCount, feed.goldStageCount,
                                           feed.magnificentMatchBean.playCount, feed.magnificentMatchBean.buyCount);
        ServerBattle.Instance.InitData(feed.normalRecord);
        ServerGacha.Instance.InitData(feed);
        ServerTeam.Instance.Init();
        ServerCard.Instance.InitData(feed.packages.card, feed.cdList);
        ServerCard.Instance.InitCardPartner(feed.cardPartners);
        ServerEquipment.Instance.InitData(feed.packages.equipment);
        ServerSkill.Instance.InitData(feed.packages.skill);
        ServerStone.Instance.InitData(feed.packages.stone);
        ServerItem.Instance.InitData(feed.packages.item);
        ServerRank.Instance.InitData(feed.arenaAward, feed.catchRankExchangeScoreBeans);
        ServerImage.Instance.Init();
        ServerPlayer.Instance.data.equipment_strength_cooldown = feed.cdList[3].cd;
        ServerPlayer.Instance.data.equipment_strength_tired = feed.tired;
        ServerLevelUp.Instance.InitData(feed.levelAwardList);
        ServerEat.Instance.InitData(feed.cdList);
        ServerSign.Instance.Init(feed.daily);
        ServerEducate.Instance.InitData(feed.trainList, feed.player.trainerIdx);
        ServerPractice.Instance.InitData(feed.practice);
        ServerExplore.Instance.InitData(feed.cdList);
        ServerFriend.Instance.InitData(feed.friendList);
        ServerEight.Instance.InitData(feed);

        ServerLuckyCat.Instance.InitServerData(feed.luckycatBean, feed.wasRouletteCd);
        ServerLuckyCat.Instance.InitMiaoMiaoData(feed.fortuneCount);
        ServerCard.Instance.InitChipData(feed.cardChipList);
        ServerEquipment.Instance.InitChipData(feed.equipChipList);
        ServerInfect.Instance.InitData(feed.infectAlreadyAwardMessageIdSet,
                                       feed.infectDataList, feed.infectBean,
                                       feed.prestigeRank, feed.meritAwardList, feed.merit, feed.beatRank);
        ServerActivities.Instance.slotmachineUsedTime = feed.slotmachineUsedTime;
        ServerActivities.Instance.cost = feed.opCostQBean;
        ServerActivities.Instance.charge = feed.opChargeQBean;
        ServerActivities.Instance.opBuyList                 = feed.opBuyQList;
        ServerActivities.Instance.dailyCharge = feed.dailyChargeBean;
        ServerActivities.Instance.opDoubleConfigs = feed.opDoubleConfigs;
        ServerActivities.Instance.opDoubleBean = feed.opDoubleBean;
        ServerActivities.Instance.opPotQBean = feed.opPotQBean;
        ServerActivities.Instance.opPotConfigs = feed.opPotConfigs;
        ServerActivities.Instance.opFirstBackConfigs = feed.opFirstBackConfigs;
        ServerActivities.Instance.opFirstBackBean = feed.opFirstBackQBean;
        ServerActivities.Instance.opSingleBackConfigs = feed.opSingleBackConfigs;
        ServerActivities.Instance.opDoubleConfigs = feed.opDoubleConfigs;
        ServerActivities.Instance.opDoubleBean = feed.opDoubleBean;
        ServerActivities.Instance.opMysteryShopConfigs = feed.opMysteryShopConfigs;
        ServerActivities.Instance.opMysteryShopBean = feed.opMysteryShopBean;
        ServerActivities.Instance.skillFreshConfig = feed.opSkillFreshConfigs;
        ServerActivities.Instance.opSkillQBean = feed.opSkillQBean;
        ServerActivities.Instance.OpStoneGoldConfigs = feed.opStoneGoldConfigs;
        ServerActivities.Instance.opStoneGoldQBean = feed.opStoneGoldQBean;
        ServerActivities.Instance.opPetEvolveConfigs = feed.opPetEvolveConfigs;
        ServerActivities.Instance.opPetEvolveQBean = feed.opPetEvolveQBean;
        ServerActivities.Instance.opPetAdvanceConfigs = feed.opPetAdvanceConfigs;
        ServerActivities.Instance.opPetAdvanceQBean = feed.opPetAdvanceQBean;
        ServerActivities.Instance.equipmentConfigs = feed.opEquipmentStrengthConfigs;
        ServerActivities.Instance.equipmentBean = feed.opEquipmentStrengthQBean;
        ServerActivities.Instance.opLuckyAwardBeans = feed.opLuckyAwardBeans;
		ServerActivities.Instance.opLuckyBean = feed.opLuckyBean;
        ServerActivities.Instance.chargeGift = feed.opStoreQBean;
        ServerActivities.Instance.bonusData = feed.opBonusConfigs;
        ServerActivities.Instance.chargeData = feed.opChargeConfigs;
        ServerActivities.Instance.costData = feed.opCostConfigs;
        ServerActivities.Instance.dailyChargeData = feed.dailyChargeConfigs;
        ServerActivities.Instance.luckyData = feed.opLuckyConfigs;
        ServerActivities.Instance.opDropConfigs = feed.opDropConfigs;
        ServerActivities.Instance.chargeGiftData = feed.opStoreConfigs;
        ServerActivities.Instance.jplbData = feed.opJplbConfigs;
        ClientItemData.Instance.AddJplbItem(feed.opJplbConfigs);
		ServerActivities.Instance.bonus = feed.opBonusBean;
		ServerActivities.Instance.bonusData = feed.opBonusConfigs;
        ServerEmail.Instance.InitData(feed.emailDataList);
        ServerMall.Instance.InitData(feed.alreadyBuyVipBoxList, feed.buyItemLimitedList);
        ServerCopter.Instance.InitData(feed.towerLoginMessageBean);
        ServerAlmanac.Instance.Init(feed.illustrationCBean);
        ServerFacebookShare.Instance.InitData(feed.wasShare, feed.wasComment);
        ServerMedal.Instance.InitData(feed.medalQList, feed.medalChipList, feed.wasSettingCombineMedal, feed.protectedLeftTime);

        ServerCard.Instance.nowOpenCount = ClientBaseConfig.Instance.data.card_bag_max_count + feed.packageSlot.cardSlot;
        ServerEquipment.Instance.nowOpenCount = ClientBaseConfig.Instance.data.equipment_bag_max_count + feed.packageSlot.equipSlot;
        ServerItem.Instance.nowOpenCount = ClientBaseConfig.Instance.data.item_bag_max_count + feed.packageSlot.itemSlot;

        ServerPetCaptrue.Instance.InitData(feed.catchLoginBean);
		ServerDailySign.Instance.InitData(feed.signInBean);
		ServerMall.Instance.payCard = feed.payCardQBean;
        ServerVIP.Ins.firstPayState = feed.awardFirstPay;

		GameActivities.Instance.InitNowTime(feed.serverTime);
		GameActivities.Instance.InitOpTime(feed.opTimeCList);
		InitData.Instance.StartInitGameData();
    }

	/// <summary>
	/// Sends the name and model id; the reply goes to SetPlayerNameHandler.
	/// </summary>
	public static void SetPlayerName (string name, int sex, int modId)
	{
		ServerHelper.Instance.SetNameAndModel (name, modId, SetPlayerNameHandler);
	}
	//设置昵称
	public static void SetPlayerNameHandler (Response res)
	{
		if (setNameOKCallback != null) {
			setNameOKCallback ();
		}
	}

	public static void SetPlayerNameAgain (string name, int sex, int modId)
	{
		ServerHelper.Instance.SetNameAndModel (name, modId, SetPlayerNameAgainHandler);
	}

	/// <summary>
	/// Notifies subscribers first, then refetches player data through GetPlayerDataAgainHandler,
	/// which ends by starting game data initialisation.
	/// </summary>
	public static void SetPlayerNameAgainHandler (Response res) 
	{
		if(setNameAgainOKCallback != null)
		{
			setNameAgainOKCallback();
		}
		ServerHelper.Instance.GetPlayerData (GetPlayerDataAgainHandler);
	}

	public void Test ()
	{
		StartCoroutine (Wait ());
	}

	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (2f);
	}

	public static string nowProgress = "Loading";

	/// <summary>
	/// Fetches into the first-login handler directly, without consulting setNickNameOrPet.
	/// </summary>
	public static void InitLoginDate ()
	{
		ServerHelper.Instance.GetPlayerData (GetPlayerDataHandler);
	}
}
