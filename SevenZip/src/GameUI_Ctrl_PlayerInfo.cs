/*
 * Keeps the main-screen player panel in step with GamePlayer data: name, level, gold, gems, VIP,
 * the ST and SP bars with their recovery timers, the experience bar, the team fight total, and the
 * free-explore count and cooldown. Awake registers handlers on the player, server and friend
 * singletons through InitCallBack and sets the first-pay and VIP visibility, and Start then runs
 * Init for the first full fill. After that, Update re-reads the data once per second through the
 * Check methods. Update also ticks the explore cooldown on its own one-second timer and asks
 * ServerExplore for a fresh state when the cooldown runs out. Ins points at the instance that most
 * recently ran Awake.
 */
using UnityEngine;

public class GameUI_Ctrl_PlayerInfo : GameUI {
	//人物信息管理
	public GameObject Btn_FBShare;
	public GameObject vip_Root;
	public GameObject vip_Bt_Root;
	public UILabel playerName;
	public UILabel lv;
	public UILabel money;
	public UILabel gem;
	public UILabel st;
	public UILabel sp;
	public UILabel vipLevel;

	public UISlider stSlider;
	public UISlider spSlider;
	public UISlider expSlider;

	/// <summary>
	/// While true, Update calls RefTime every frame, which writes a formatted cooldown into the st
	/// label.
	/// </summary>
	public bool refTime = false;

	public UITexture icon;
	public UILabel stTime;
	public UILabel spTime;
	public UILabel fight;

	public GameObject playerObj;
	public GameObject BtRoot;
	public GameObject upBtns;
	public GameObject Btn_Control;

	public UILabel upBoardInfo;
	/// <summary>
	/// Seconds gathered since the last once-per-second refresh in Update; it is reset to 0 rather
	/// than reduced by 1, so any overshoot is dropped.
	/// </summary>
	public float nowCheckTime;
	public static GameUI_Ctrl_PlayerInfo Ins;

	/// <summary>
	/// Each flag is set to true by its matching data-change callback registered in InitCallBack.
	/// </summary>
	public bool changeST = true;
	public bool changeSP = true;
	public bool changeExp = true;
	public bool changeLevel = true;
	public bool changeVipLevel = true;
	public bool changeMoney = true;
	public bool changeGem = true;
	public bool changeSTTime = true;
	public bool changeSPTime = true;
	
	//免費探索
	public GameUI_Ctrl_BtnOpenState Bt_Explore;
	public GameObject ExploreInfoRoot;
	public UILabel ExploreCount;
	public UILabel ExploreTime;
	public GameObject Explore_Eff;
	/// <summary>
	/// Explore countdown state: explore_Play turns the per-second countdown in Update on,
	/// explore_Time gathers seconds toward the next tick, and explore_TimeSpan holds the last
	/// remaining time read from ServerExplore.
	/// </summary>
	private System.TimeSpan explore_TimeSpan;
	private float explore_Time;
	private bool explore_Play = false;
	
	public UITexture firstCharge;
	public UITexture normalCharge;
	
	public Transform iconTr;
	/// <summary>
	/// DoDis disables every texture listed here, every frame, while InitData's ModelKeyLock is
	/// false.
	/// </summary>
	public System.Collections.Generic.List<UITexture> mNeedDisArray = new System.Collections.Generic.List<UITexture>();
	
	private void DoDis()
	{
		for(int i=0;i<mNeedDisArray.Count;i++)
			if(!InitData.Instance.ModelKeyLock)
				mNeedDisArray[i].enabled = false;
	}
	private void Awake(){
		// Handlers are registered before Ins is published, and the remind icons are then seeded
		// from the current mail and friend-request state.
		InitCallBack();
		Ins = this;
		upBoardInfo.gameObject.SetActive(PELTERIA_Helper.GetKeyLock());
		DisEmailEff();
		DisFriendEff();
		//首冲礼鼻判断
		switch(ServerVIP.Ins.GetFirstPayState)
		{
			case FirstPayState.NOPAY:
			case FirstPayState.NOGETAWARD:
				firstCharge.enabled = true;
				normalCharge.enabled = false;
				break;
			case FirstPayState.HAVEGETAWARD:
				firstCharge.enabled = false;
				normalCharge.enabled = true;
				break;
		}
		if(PELTERIA_Helper.GetVipLock())
		{
			vip_Root.SetActive(true);
			vip_Bt_Root.SetActive(true);
		}
		else
		{
			vip_Root.SetActive(false);
			vip_Bt_Root.SetActive(false);
		}
		
		Btn_FBShare.SetActive(false);
	}
	/// <summary>
	/// Same mapping as in Awake, used when the first-pay state changes after the panel exists.
	/// </summary>
	public void SetFirstPayState(FirstPayState state)
	{
		//首冲礼鼻判断
		switch(state)
		{
		case FirstPayState.NOPAY:
		case FirstPayState.NOGETAWARD:
			firstCharge.enabled = true;
			normalCharge.enabled = false;
			break;
		case FirstPayState.HAVEGETAWARD:
			firstCharge.enabled = false;
			normalCharge.enabled = true;
			break;
		}
	}
	
	void Start(){
		Init();
	}
	
	//初始化提示
	public void DisEmailEff(){
		if(GameEmail.Instance.dic_EmailData.Count>0)
			GameUI_MainManager.SetRemindState(RemindType.Other,RemindCtrlType.Email,true);
		else
			GameUI_MainManager.SetRemindState(RemindType.Other,RemindCtrlType.Email,false);
	}
	public void DisFriendEff(){
		if(ServerFriend.Instance.isHaveFriendRequest())
			GameUI_MainManager.SetRemindState(RemindType.Other,RemindCtrlType.Friend,true);
		else
			GameUI_MainManager.SetRemindState(RemindType.Other,RemindCtrlType.Friend,false);
	}
	//回到主選單時調用
	public void ResetEmailAndExplore(){
		InitExploreInfo();
        DisEmailEff();
	}
	/// <summary>
	/// Runs each time the panel is re-enabled, so explore visibility follows the player's current
	/// level.
	/// </summary>
	private void OnEnable(){
		InitExploreInfo();
	}
	/// <summary>
	/// Every handler added here is removed by UnitCallBack, so the two lists must stay in step, or
	/// a handler stays attached to a singleton after the panel is gone.
	/// </summary>
	public override void InitCallBack(){
		GamePlayer.Instance.gameLoadIconOKCallBack += LoadIconOK;
		//免費探索 
		ServerExplore.Instance.exploreOKCallBack += ExploreOKCallBack;
		ServerExplore.Instance.freshExploreOKCallBack += FreshOKCallBack;
		ServerFriend.Instance.notifyFriendAgreeCallBack += HaveNewFriendsAdd;
		ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += LevelUpCallBack;
		GamePlayer.Instance.data.stChangeCallBack += STChangeCallBack;
		GamePlayer.Instance.data.spChangeCallBack += SPChangeCallBack;
		
		GamePlayer.Instance.data.stTimeChangeCallBack += STRecoverTimeChangeCallBack;
		GamePlayer.Instance.data.spTimeChangeCallBack += SPRecoverTimeChangeCallBack;
		GamePlayer.Instance.data.moneyChangeCallBack += GoldChangeCallBack;
		GamePlayer.Instance.data.gemChangeCallBack += GemChangeCallBack;
		GamePlayer.Instance.data.vipLevelChangeCallBack += VipLevelChangeCallBack;
		GamePlayer.Instance.data.levelChangeCallBack += LevelChangeCallBack;
		GamePlayer.Instance.data.expChangeCallBack += ExpChangeCallBack;
		//更换为正太时调用
		GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack += HandlegameChangePlayerRoleTypeOKCallBack;
	}
	/// <summary>
	/// Rebuilds the portrait name as the avatar value plus "_Icon", the same rule Init uses.
	/// </summary>
	private void HandlegameChangePlayerRoleTypeOKCallBack ()
	{
		//重新更换 头像
		string rolePicName =  GamePlayer.Instance.data.avatar.ToString() + "_Icon";
		icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(rolePicName);
	}
	public override void UnitCallBack(){
		GamePlayer.Instance.gameLoadIconOKCallBack -= LoadIconOK;
		//免費探索
		ServerExplore.Instance.exploreOKCallBack -= ExploreOKCallBack;
		ServerExplore.Instance.freshExploreOKCallBack -= FreshOKCallBack;
		ServerFriend.Instance.notifyFriendAgreeCallBack -= HaveNewFriendsAdd;
		ServerPlayer.Instance.serverUpdatePlayerLevelCallBack -= LevelUpCallBack;
		GamePlayer.Instance.data.stChangeCallBack -= STChangeCallBack;
		GamePlayer.Instance.data.spChangeCallBack -= SPChangeCallBack;
		GamePlayer.Instance.data.stTimeChangeCallBack -= STRecoverTimeChangeCallBack;
		GamePlayer.Instance.data.spTimeChangeCallBack -= SPRecoverTimeChangeCallBack;
		GamePlayer.Instance.data.moneyChangeCallBack -= GoldChangeCallBack;
		GamePlayer.Instance.data.gemChangeCallBack -= GemChangeCallBack;
		GamePlayer.Instance.data.vipLevelChangeCallBack -= VipLevelChangeCallBack;
		GamePlayer.Instance.data.levelChangeCallBack -= LevelChangeCallBack;
		GamePlayer.Instance.data.expChangeCallBack -= ExpChangeCallBack;
		GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack -= HandlegameChangePlayerRoleTypeOKCallBack;
		
	}
	/// <summary>
	/// The label reads "current/max"; a value of 0 is drawn as 0.01 so the bar keeps a sliver, so
	/// 0/30 gives 0.01 while 15/30 gives 0.5.
	/// </summary>
	private void CheckST(){
		int resultST = GamePlayer.Instance.data.st;
		int maxST = GamePlayer.Instance.data.maxSt;
		
					
		st.text = resultST.ToString()
						+ "/" + 
						maxST.ToString();
		float reST = (float)resultST / (float)maxST;
		if(resultST == 0)
		{
			reST = 0.01f;
		}
		
		
		stSlider.sliderValue = reST;
		
		//回复
		if(GamePlayer.Instance.data.staminaRecoverTime >= 0
			&& GamePlayer.Instance.data.st < 30){	
			stTime.enabled = true;
			stTime.text = GameTools.FormatTime(GamePlayer.Instance.data.staminaRecoverTime);
		}else{
			stTime.enabled = false;
		}
		
	}
	private void CheckSP(){
		int resultSP = GamePlayer.Instance.data.sp;
		int maxSP = GamePlayer.Instance.data.maxSp;
		sp.text = resultSP.ToString() 
						+ "/" 
					+ maxSP.ToString();
		float reSP = (float)resultSP / (float)maxSP;
		if(resultSP == 0)
		{
			reSP = 0.01f;
		}
		
		
		spSlider.sliderValue = reSP;
		
		//回复
		if(GamePlayer.Instance.data.spRecoverTime >= 0
			&& GamePlayer.Instance.data.sp < 12){	
			spTime.enabled = true;
			spTime.text = GameTools.FormatTime(GamePlayer.Instance.data.spRecoverTime);
		}else{
			spTime.enabled = false;
		}
	}
	
	private void CheckLevel(){
		lv.text = GamePlayer.Instance.data.playerLevel.ToString();
	}
	
	/// <summary>
	/// Measures progress inside the current level: exp minus GetLevelExp for that level, divided by
	/// the exp needed to level up. With exp 1250, a level base of 1000 and 500 needed, the bar is
	/// 250/500 = 0.5; a ratio of exactly 0 becomes 0.01.
	/// </summary>
	private void CheckExp(){
		int now  = GamePlayer.Instance.data.exp - ClientLevelData.Instance.GetLevelExp(GamePlayer.Instance.data.playerLevel);
		int sum = ClientLevelData.Instance.GetLevelUpNeedExp(GamePlayer.Instance.data.playerLevel);
		float reExp = (float)now/(float)sum;
		
		if(reExp == 0.0f)
		{
			reExp = 0.01f;
		}
		
		expSlider.sliderValue = reExp;
	}
	private void CheckSTTime()
	{
		//回复
		if(GamePlayer.Instance.data.staminaRecoverTime >= 0
			&& GamePlayer.Instance.data.st < 30){	
			stTime.enabled = true;
			stTime.text = GameTools.FormatTime(GamePlayer.Instance.data.staminaRecoverTime);
		}else{
			stTime.enabled = false;
		}
	}
	private void CheckSPTime()
	{
//回复
		if(GamePlayer.Instance.data.spRecoverTime >= 0
			&& GamePlayer.Instance.data.sp < 12){	
			spTime.enabled = true;
			spTime.text = GameTools.FormatTime(GamePlayer.Instance.data.spRecoverTime);
		}else{
			spTime.enabled = false;
		}
	}
	private void CheckMoney()
	{
		money.text = GamePlayer.Instance.data.money.ToString();
	}
	private void CheckGem()
	{
		gem.text = GamePlayer.Instance.data.gem.ToString();
	}
	
	private void CheckVip()
	{
		vipLevel.text = GamePlayer.Instance.data.vipLevel.ToString();
	}
	
	/// <summary>
	/// DoDis runs every frame, the label checks run at most once per second, and the explore
	/// countdown ticks on its own one-second accumulator.
	/// </summary>
	void Update(){
		DoDis();
		
		if(refTime){
			RefTime();
		}
		
		nowCheckTime+=Time.deltaTime;
		if(nowCheckTime >= 1f)
		{
			CheckSP();
			CheckST();
			
			CheckLevel();
			CheckExp();
			
			CheckSTTime();
			CheckSPTime();
			
			CheckMoney();
			CheckGem();
			CheckVip();
			
			nowCheckTime = 0f;
		}
		
		if(explore_Play){
			explore_Time += Time.deltaTime;
			if(explore_Time >= 1){
				explore_Time = 0;
				explore_TimeSpan = ServerExplore.Instance.nowCdTime;	
				// A negative remaining time means the cooldown is over. The countdown stops, and
				// unless the explore screen is open, a refresh is requested whose answer comes
				// back through FreshOKCallBack.
				if(explore_TimeSpan.TotalSeconds >= 0d){
					SetUITime(explore_TimeSpan);
					SetExploreCount(ServerExplore.Instance.ExploreResidue);
				}else{
					explore_Play = false;
					ExploreTime.gameObject.SetActive(false);
					if(GameUI_GameExplore.Ins == null){
						ServerExplore.Instance.DoFreshExplore();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Does the full first fill from GamePlayer data, using the same 0.01 floors as the Check
	/// methods, and also sets the portrait and the fight total.
	/// </summary>
	public override void Init(){
		playerName.text =  GamePlayer.Instance.data.playerName;
		lv.text = GamePlayer.Instance.data.playerLevel.ToString();
		
		money.text = GamePlayer.Instance.data.money.ToString();
		gem.text = GamePlayer.Instance.data.gem.ToString();
		
		
		int resultST = GamePlayer.Instance.data.st;
		int maxST = GamePlayer.Instance.data.maxSt;
		int resultSP = GamePlayer.Instance.data.sp;
		int maxSP = GamePlayer.Instance.data.maxSp;
		
		st.text = resultST.ToString()
						+ "/" + 
						maxST.ToString();
		sp.text = resultSP.ToString() 
						+ "/" 
					+ maxSP.ToString();
		
		//头像
		string rolePicName =  GamePlayer.Instance.data.avatar.ToString() + "_Icon";
		icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(rolePicName);
		
		
		float reST = (float)resultST / (float)maxST;
		float reSP = (float)resultSP / (float)maxSP;
		
		if(resultST == 0)
		{
			reST = 0.01f;
		}
		
		if(resultSP == 0)
		{
			reSP = 0.01f;
		}
		
		spSlider.sliderValue = reSP;
		stSlider.sliderValue = reST;
		
		int now  = GamePlayer.Instance.data.exp - ClientLevelData.Instance.GetLevelExp(GamePlayer.Instance.data.playerLevel);
		int sum = ClientLevelData.Instance.GetLevelUpNeedExp(GamePlayer.Instance.data.playerLevel);
		float reExp = (float)now/(float)sum;
		
		if(reExp == 0.0f)
		{
			reExp = 0.01f;
		}
		
		expSlider.sliderValue = reExp;
		
		CheckFight();
	}
	
	
	/// <summary>
	/// Refreshes only the name, level, gold and gems; the bars and timers are left to Update.
	/// </summary>
	public void UpdatePlayerInfo(){
		playerName.text =  GamePlayer.Instance.data.playerName;
		lv.text = GamePlayer.Instance.data.playerLevel.ToString();
		
		
		money.text = GamePlayer.Instance.data.money.ToString();
		gem.text = GamePlayer.Instance.data.gem.ToString();
		
	}
	
	public void LoadIconOK(){
	}
	
	//体力
	
	public void UpdatePlayerST(){
		int resultST = GamePlayer.Instance.data.st;
		int maxST = GamePlayer.Instance.data.maxSt;
		st.text = resultST.ToString()
						+ "/" + 
						maxST.ToString();
		float reST = (float)resultST / (float)maxST;
		stSlider.sliderValue = reST;
	}
	public void UpdatePlayerSP(){
		int resultSP = GamePlayer.Instance.data.sp;
		int maxSP = GamePlayer.Instance.data.maxSp;
		sp.text = resultSP.ToString() 
						+ "/" 
					+ maxSP.ToString();
		float reSP = (float)resultSP / (float)maxSP;
		spSlider.sliderValue = reSP;
	}
	
	/// <summary>
	/// Formats MainThread's ST cooldown and writes it into the st label.
	/// </summary>
	public void RefTime(){
		int time =  MainThread.GetSTCoolDown();
		string timeStr = GameTools.FormatTime(time);
		st.text = timeStr;
	}
	
	//免費探索
	private bool InitExploreInfo(){
		int getOpenLev;
		getOpenLev = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Explore);
		if(getOpenLev <= GamePlayer.Instance.data.playerLevel){
			OpenInfo();
			return true;
		}else{
			HideInfo();
			return false;
		}
	}
	private void OpenInfo(){
		// A residue of exactly 30 shows only the count, with no timer; any other value goes
		// through ResetExploreInfo, which decides whether the countdown runs.
		if(ServerExplore.Instance.ExploreResidue == 30){
			ExploreInfoRoot.SetActive(true);
			ExploreCount.gameObject.SetActive(true);
			SetExploreCount(ServerExplore.Instance.ExploreResidue);
			ExploreTime.gameObject.SetActive(false);
			
		}else{
			ExploreInfoRoot.SetActive(true);
			ResetExploreInfo();
		}
	}
	//探索次數調整
	private void SetExploreCount(int count){
		ExploreCount.text = count.ToString();
		if(!Explore_Eff.activeSelf)
		{
			if(count >= 10)
				Explore_Eff.SetActive(true);
		}
		else
		{
			if(count<10)
				Explore_Eff.SetActive(false);
		}
	}
	//時間調整
	private void SetUITime(System.TimeSpan time){
		int am = time.Minutes;
		int asec = time.Seconds;
		ExploreTime.text = string.Format("{0:D2}:{1:D2}",am,asec);
	}
	public void HideInfo(){
		explore_Play = false;
		ExploreInfoRoot.SetActive(false);
		Explore_Eff.SetActive(false);
	}
	/// <summary>
	/// At exactly the unlock level the info is opened; above it, a refresh is requested after 0.2
	/// s; below it, nothing happens. Invoke finds FreshExplore by its name, so renaming that method
	/// breaks this call.
	/// </summary>
	public void LevelUpCallBack(int level){
		if(level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Explore)){
			OpenInfo();
		}else if(level > ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Explore)){
			Invoke("FreshExplore",0.2f);
		}
		
	}
	private void FreshExplore(){
		ServerExplore.Instance.DoFreshExplore();
	}
	/// <summary>
	/// The count is updated on every result, but the countdown starts only when isBegin is true and
	/// JudgeCanExplore allows exploring.
	/// </summary>
	public void ExploreOKCallBack(bool Trigger,bool isBegin,bool wasCrit,System.Collections.Generic.List<DropCtrl> Drop){
		SetExploreCount(ServerExplore.Instance.ExploreResidue);
		if(isBegin && PELTERIA_Helper.JudgeCanExplore()){
			ExploreTime.gameObject.SetActive(true);
			SetUITime(ServerExplore.Instance.nowCdTime);
			explore_Play = true;
		}
	}
	public void FreshOKCallBack(){
		ResetExploreInfo();
	}
	/// <summary>
	/// At 30 remaining the countdown is stopped; otherwise it runs only if JudgeCanExplore returns
	/// true, starting from nowCdTime. The count label is updated in both branches.
	/// </summary>
	private void ResetExploreInfo(){
		if(ServerExplore.Instance.ExploreResidue == 30){
			explore_Play = false;
			ExploreTime.gameObject.SetActive(false);
			SetExploreCount(ServerExplore.Instance.ExploreResidue);
		}else{
			if(!PELTERIA_Helper.JudgeCanExplore()){
				explore_Play = false;
				ExploreTime.gameObject.SetActive(false);
			}else{
				ExploreTime.gameObject.SetActive(true);						
				SetUITime(ServerExplore.Instance.nowCdTime);						
				explore_Play = true;
			}
			SetExploreCount(ServerExplore.Instance.ExploreResidue);
		}
	}
	
	public void HaveNewFriendsAdd(){
		GameUI_MainManager.SetRemindState(RemindType.Other,RemindCtrlType.Friend,true);
	}
	
	/// <summary>
	/// Sets playerObj's local z to -100; UpBack puts it back to 0.
	/// </summary>
	public void UpForward()
	{
		Vector3 _tmpPos = playerObj.transform.localPosition;
		_tmpPos.z = -100f;
		playerObj.transform.localPosition = _tmpPos;
	}
	
	public void UpBack()
	{
		Vector3 _tmpPos = playerObj.transform.localPosition;
		_tmpPos.z = 0;
		playerObj.transform.localPosition = _tmpPos;
	}
	
	/// <summary>
	/// Recomputes each team card's fight data before adding its CardAllFightPoint; empty slots add
	/// nothing, so a team with no cards shows 0.
	/// </summary>
	public void CheckFight(){
		int totalFight = 0;
		foreach(GameTeamCtrl t in GameTeam.Instance.teams){
			if(t.card != null){
				t.card.InitFightData();
				totalFight += t.card.CardAllFightPoint;
					
			}
		}
		fight.text = totalFight.ToString();
	}
	
	/// <summary>
	/// When the Bread item can't be bought, a centred confirm with LANG_139 is shown instead. The
	/// static FastBuy type must be set before InstanceUIObj so the new window opens for the right
	/// item.
	/// </summary>
	public void ClickAddSP(){
		bool res = GameMall.Instance.IfCanBuy(ItemUseType.Bread);
		
		if(res == false)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_139));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		
		GameUI_Con_Other_FastBuy.type = ItemUseType.Bread;
		
		GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
	}
	
	/// <summary>
	/// Same flow as ClickAddSP, using the Milk item.
	/// </summary>
	public void ClickAddST(){
		bool res = GameMall.Instance.IfCanBuy(ItemUseType.Milk);
		
		if(res == false)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_139));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		GameUI_Con_Other_FastBuy.type = ItemUseType.Milk;
		
		GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
	}
	
	
	private void STChangeCallBack()
	{
		changeST = true;
	}
	
	
	private void SPChangeCallBack()
	{
		changeSP = true;
	}
	
	private void STRecoverTimeChangeCallBack()
	{
		changeSTTime = true;
	}
	
	
	private void SPRecoverTimeChangeCallBack()
	{
		changeSPTime = true;
	}
	
	
	
	
	private void ExpChangeCallBack()
	{
		changeExp = true;
	}
	
	
	private void LevelChangeCallBack()
	{
		changeLevel = true;
	}
	
	
	private void VipLevelChangeCallBack()
	{
		changeVipLevel = true;
	}
	
	
	private void GoldChangeCallBack()
	{
		changeMoney = true;
	}
	
	
	private void GemChangeCallBack()
	{
		changeGem = true;
	}
	
	/// <summary>
	/// OpenBtRoot and CloseBtRoot switch the same three objects on or off together.
	/// </summary>
	public void OpenBtRoot()
	{
		BtRoot.SetActive(true);
		upBtns.SetActive(true);
		
		Btn_Control.SetActive(true);
	}
	public void CloseBtRoot()
	{
		BtRoot.SetActive(false);
		upBtns.SetActive(false);
		Btn_Control.SetActive(false);
	}
	
	//消除当前公告板
	public void TitleInfoRef()
	{
		// The tween is re-enabled, reset and played forward, so each call restarts the board's
		// slide from its start.
		upBoardInfo.gameObject.GetComponent<TweenPosition>().enabled =true;
		upBoardInfo.gameObject.GetComponent<TweenPosition>().Reset();
		upBoardInfo.gameObject.GetComponent<TweenPosition>().Play(true);
		
		string gameSysInfo = GameHeart.ins.GetUpSystemBoard();
		
		// A null system-board message falls back to GameHeart's random info.
		if(gameSysInfo != null)
		{
			upBoardInfo.text = gameSysInfo;
		}
		else 
		{
			upBoardInfo.text = GameHeart.ins.GetRanInfo();
		}
		
	}
	
	
	
}
