/*
 * Drives one stage entry in a stage-select list. Init reads the stage's name, experience, attempt
 * counts, stars and possible drops from the game's data singletons and fills labels, star slots
 * and drop icons, then DisplayGBSprite picks the new or cleared look and which fight buttons to
 * show. Fighting checks stamina, then either enters the battle or, when attempts are used up, runs
 * the buy-more-attempts dialog. Dialog and server replies arrive through events on shared
 * singletons; each handler is subscribed before the dialog opens and unsubscribes itself.
 * inBtnType records whether a finished purchase should continue into a quick fight.
 */
using UnityEngine;

public class GameUI_GuanQiaChildCtrl : MonoBehaviour {
	public UITexture[] array_Drops;
	public UITexture[] array_DropPetBG;
	public GameUI_Ctrl_Icon[] iconCtrl;

	public GameObject Btn_QuickFight;
	public GameObject Btn_QuickFightUseGems;
	public GameObject Btn_Fight;

	public UILabel Label_GemsFightCount;
	public UILabel Label_FieldID;
	public UILabel Lable_GuanQiaName;
	public UILabel Label_GetExp_value;
	public UILabel Label_CanFightCount;
	public UILabel label_NotDrop;
	public UILabel label_QuickFightCount;
	public UILabel label_QuickFIghtUseGemsCount;

	public UISprite Front_New;
	public UISprite Front_No;

	public TweenPosition root_tp;

	public GameObject BG_Clear;
	public GameObject BG_New;

	public UIDraggablePanel dragObject;
	public TweenScale EnterTs;

	public BattleStarCtrl[] Stars;
	
	public static int curOpenIndex = -1;

	private int MaxCount = 0;
	private int NowCount = 0;
	private int StarCount = 0;
	
	private string BattleID = string.Empty;
	private string FieldId = string.Empty;

	public string FieldID{
		get{return FieldId;}
	}
	
	private bool isNew = true;
	
	/// <summary>
	/// canCount is the remaining attempts floored at 0; canQuickFightCount caps that at 5, the most
	/// one quick fight runs.
	/// </summary>
	private int canCount = 0;
	private int canQuickFightCount = 0;

	/// <summary>
	/// Set before ConfirmBuyCount so BuyCountCallBack knows whether to start a quick fight once the
	/// purchase reply arrives.
	/// </summary>
	private int inBtnType = 1; //1:go    2:quickfight

	#region OnDestroy
	void OnDestroy(){
		
		// array_DropPetBG is indexed with array_Drops' length, so it must be at least as long.
		for(int i = 0;i<array_Drops.Length;i++){
			array_Drops[i] = null;
			array_DropPetBG[i] = null;
		}

		for(int i = 0;i<iconCtrl.Length;i++){
			iconCtrl[i] = null;
		}

		for(int i = 0;i<Stars.Length;i++){
			Stars[i] = null;
		}

		dragObject = null;
		Front_New = null;
		Front_No = null;
	}
	#endregion

	#region 刷新次数
	/// <summary>
	/// Rereads counts after a purchase and updates the labels and the two quick-fight buttons with
	/// the same rule DisplayGBSprite uses; Btn_Fight and the backgrounds are left as they are.
	/// </summary>
	public void RefreshCount(){
		MaxCount = GameBattles.Instance.GetMaxCount(BattleID, FieldId);
		NowCount = GameBattles.Instance.GetNowCount(BattleID, FieldId);
		
		// Example: MaxCount 10 and NowCount 12 give canCount 0; MaxCount 10 and NowCount 3 give 7
		// remaining and 5 quick fights.
		canCount = MaxCount - NowCount;
		if(canCount <= 0) canCount = 0;
		
		
		canQuickFightCount = canCount;
		if(canQuickFightCount > 5) canQuickFightCount = 5;

		Label_CanFightCount.text = canCount + "/" + MaxCount;
		label_QuickFightCount.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_65)+ "X" + canQuickFightCount  ;
		
		int vipLevel = GamePlayer.Instance.data.vipLevel;

		// With attempts used up only the gem quick-fight button can show, otherwise only the plain
		// one; either needs VIP above 0, or VIP 0 with 3 or more stars.
		if(NowCount >= MaxCount){
			//  扫荡
			Btn_QuickFight.SetActive(false);
			if(vipLevel == 0 && StarCount >= 3){
				Btn_QuickFightUseGems.SetActive(true);
			}
			else if(vipLevel > 0){
				Btn_QuickFightUseGems.SetActive(true);
			}
			else{
				Btn_QuickFightUseGems.SetActive(false);
			}
		}
		else{
			Btn_QuickFightUseGems.SetActive(false);
			if(vipLevel == 0 && StarCount >= 3){
				Btn_QuickFight.SetActive(true);
			}
			else if(vipLevel > 0){
				Btn_QuickFight.SetActive(true);
			}
			else{
				Btn_QuickFight.SetActive(false);
			}
		}
	}
	#endregion

	#region 初始化
	/// <summary>
	/// Must run before any click handler, since they all read the BattleID, FieldId and counts
	/// stored here.
	/// </summary>
	public void Init(string battleId, string fieldId, bool isClear){
		BattleID = battleId;
		FieldId = fieldId;

		//  名字
		ClientFieldCtrl clientFieldCtrl = ClientBattleData.Instance.GetClientFieldCtrl(battleId, fieldId);

		Lable_GuanQiaName.text = clientFieldCtrl.fieldName;
		
		//  经验
		Label_GetExp_value.text = clientFieldCtrl.exp + "";
		
		// Builds the stage label: the battle id loses its first two characters and 10000, the
		// field id gives its part after the first underscore, so digits 10003 and part 5 show as
		// 3-5; int.Parse throws if the remainder is not numeric.
		int clientBattleId = int.Parse(battleId.Substring(2)) - 10000;
		string fieldid = fieldId.Split(new char[]{'_'})[1];
		Label_FieldID.text = clientBattleId + "-" + fieldid;
		
		//  挑战次数
		MaxCount = GameBattles.Instance.GetMaxCount(battleId, fieldId);
		NowCount = GameBattles.Instance.GetNowCount(battleId, fieldId);
		
		canCount = MaxCount - NowCount;
		if(canCount <= 0) canCount = 0;
		
		canQuickFightCount = canCount;
		if(canQuickFightCount > 5) canQuickFightCount = 5;
		
		Label_CanFightCount.text = canCount + "/" + MaxCount;
		label_QuickFightCount.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_65) + "X" + canQuickFightCount.ToString();
		label_QuickFIghtUseGemsCount.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_65) +"X5";
		
		// A stage counts as new only when it is not cleared and no stars are recorded for it.
		isNew = !isClear;
		
		//  星数
		StarCount = GameBattles.Instance.GetStar(battleId, fieldId);

		if(isNew && StarCount != 0) isNew = false;
		
		// Slot i is lit when StarCount exceeds i, so 2 stars light slots 0 and 1.
		for(int i = 0;i<Stars.Length;i++){
			Stars[i].SetStar(StarCount > i ? true : false);
		}

		// Pet backdrops and icon controls share indices, so iconCtrl must be at least as long as
		// array_DropPetBG.
		for (int i = 0; i < array_DropPetBG.Length; i++)
		{
			array_DropPetBG[i].gameObject.SetActive(false);
			iconCtrl[i].gameObject.SetActive(false);
		}
		
		//  掉落
		for (int i = 0; i < array_Drops.Length; i++)
		{
			array_Drops[i].gameObject.SetActive(false);
		}
		// index advances once per non-empty drop id, unknown prefixes included, so each drop takes
		// the next slot and the drop count must not exceed the slot arrays' length.
		int index = 0;
		if(clientFieldCtrl.mayDrop.Length == 0){
			label_NotDrop.gameObject.SetActive(true);
		}
		else{
			label_NotDrop.gameObject.SetActive(false);

			foreach (string id in clientFieldCtrl.mayDrop)
			{
				if(id.Equals(string.Empty)){
					continue;
				}

				// The first two characters pick the drop kind: pe pet, sk skill, eq equipment, it
				// item; Substring throws on ids shorter than two characters.
				string qianZhui = id.Substring(0,2);
				
				if (qianZhui.Equals("pe"))
				{
					//  宠物
					ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(id);
					
					Texture texPetIcon = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
					
					array_Drops[index].mainTexture = texPetIcon;
					
					array_DropPetBG[index].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
					array_DropPetBG[index].gameObject.SetActive(true);

					// Pet and skill backdrops get different sizes and depths, while equipment and
					// item drops get no backdrop and scale the icon itself to 75.
					array_DropPetBG[index].transform.localScale = new Vector3(78f,78f,1);

					array_DropPetBG[index].transform.localPosition = new Vector3(0,0,1f);
					
					iconCtrl[index].gameObject.SetActive(true);
					iconCtrl[index].Init( id, DropType.CARD);
				}
				else if (qianZhui.Equals("sk"))
				{
					Texture texSkill = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(id).icon);
					array_Drops[index].mainTexture = texSkill;
					array_DropPetBG[index].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" +ClientSkillData.Instance.GetClientSkillCtrl(id).quality);
					array_DropPetBG[index].gameObject.SetActive(true);

					array_DropPetBG[index].transform.localScale = new Vector3(85f,85f,1);
					array_DropPetBG[index].transform.localPosition = new Vector3(0,0,-1f);
					iconCtrl[index].gameObject.SetActive(true);
					iconCtrl[index].Init( id, DropType.SKILL);

				}
				else if (qianZhui.Equals("eq"))
				{
					Texture texEquip = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(id).icon);
					array_Drops[index].mainTexture = texEquip;

					array_Drops[index].transform.localScale = new Vector3(75f,75f,1);
					iconCtrl[index].gameObject.SetActive(true);
					iconCtrl[index].Init( id, DropType.EQUIP);

				}
				else if (qianZhui.Equals("it"))
				{
					Texture texIconItem = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(id).icon);
					array_Drops[index].mainTexture = texIconItem;
					
					array_Drops[index].transform.localScale = new Vector3(75f,75f,1);
					iconCtrl[index].gameObject.SetActive(true);
					iconCtrl[index].Init( id, DropType.ITEM);

				}
				else
				{
					// An unknown prefix is only logged; the slot is still shown and counted below,
					// keeping whatever texture it had.
					Debug.LogError(id + "icon is not in Client!!!");
					
				}
				
				array_Drops[index].gameObject.SetActive(true);
				index++;
			}
		}

		DisplayGBSprite();

	}

	/// <summary>
	/// 显示战斗选关界面
	/// </summary>
	public void DisplayGBSprite(){
		// Hides every button and background first so only the state chosen below stays visible.
		Btn_Fight.SetActive(false);
		Btn_QuickFight.SetActive(false);
		Btn_QuickFightUseGems.SetActive(false);
		BG_New.SetActive(false);
		BG_Clear.SetActive(false);

		if(isNew){
			BG_New.SetActive(true);

			Front_New.gameObject.SetActive(true);
			Front_No.gameObject.SetActive(false);

			Btn_Fight.name += "_New";
			Btn_Fight.SetActive(true);
		}
		else{
			BG_Clear.SetActive(true);

			Front_New.gameObject.SetActive(false);
			Front_No.gameObject.SetActive(true);

			Btn_Fight.SetActive(true);
			int vipLevel = GamePlayer.Instance.data.vipLevel;
			
			if(NowCount >= MaxCount){
				//  扫荡
				Btn_QuickFight.SetActive(false);
				if(vipLevel == 0 && StarCount >= 3){
					Btn_QuickFightUseGems.SetActive(true);
					
				}
				else if(vipLevel > 0){
					Btn_QuickFightUseGems.SetActive(true);
					
				}
				else{
					Btn_QuickFightUseGems.SetActive(false);
					
				}
			}
			else{
				Btn_QuickFightUseGems.SetActive(false);
				if(vipLevel == 0 && StarCount >= 3){
					
					Btn_QuickFight.SetActive(true);
					
				}
				else if(vipLevel > 0){
					Btn_QuickFight.SetActive(true);
					
				}
				else{
					Btn_QuickFight.SetActive(false);
					
				}
				
			}
		}

		// Object name is 0 for new or 1 for cleared, followed by the field number minus 90, so a
		// cleared field 95 becomes 15.
		int index = int.Parse(FieldId.Split(new char[]{'_'})[1]);
		index = index - 90;
		
		string str = index.ToString();
		
		gameObject.name = (isNew ? "0":"1") + str;
		gameObject.SetActive(true);
		
	}
	#endregion

	#region 重置关卡次数的钻石
	/// <summary>
	/// Price grows with purchases already made: with 2 buys and a field price of 10, (2*5+15)*10
	/// gives 250 gems.
	/// </summary>
	private int GetResetBattleGems(){
		int buyCount = ServerBattle.Instance.GetBattleBuyCount(BattleID, FieldId);
		
		int gems = ClientBattleData.Instance.GetClientFieldCtrl(BattleID, FieldId).price;
		return (buyCount * 5 + 15)*gems;
	}
	#endregion

	#region 取得次数
	/// <summary>
	/// When purchases have reached the current VIP level's allowance, it looks for the lowest level
	/// up to 10 whose allowance is larger and names it, or shows a plain message if none is;
	/// otherwise it offers the purchase.
	/// </summary>
	private void ConfirmBuyCount(){
		int  iVipEnterBattleCount = ClientVipData.Instance.GetBuyEnterBattleCount(GamePlayer.Instance.data.vipLevel);
		if(ServerBattle.Instance.GetBattleBuyCount(BattleID, FieldId) >= iVipEnterBattleCount){
			int iVipLevel = 0;
			for(int i = GamePlayer.Instance.data.vipLevel;i <= 10;i++){
				if(ClientVipData.Instance.GetBuyEnterBattleCount(i) > iVipEnterBattleCount){
					iVipLevel = i;
					break;
				}
			}
			if(iVipLevel > 0){
				   
				string str = "You’ve reached limited times today. VIP{0} can buy more {1} times.";
                            
                str = string.Format(str, iVipLevel, GetResetBattleGems());
                            
 
				
				GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,str);
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			}
			else{


                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_106));
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
				
			}
			return;
		}         
		
		
		int gem = GetResetBattleGems();

        string buyMessage = "Buy 5 mission allowances with {0} Diamonds";
        
        buyMessage = string.Format(buyMessage, gem);
                        

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, buyMessage);
        
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		// Both handlers remove both subscriptions, so whichever button is pressed leaves neither
		// handler attached.
		GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmBuyCountCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;
		
		
	}
	
	private void HandleclickCancelCallBack(){
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCountCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
	}
	public void ConfirmBuyCountCallBack(){
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCountCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
		
		// Subscribes to the server reply before sending the request so the reply is not missed.
		ServerBattle.Instance.serverBattleBuyCountCallBack += BuyCountCallBack;
		
		ServerBattle.Instance.BuyBattleFiveCount(FieldId);
	}
	
	/// <summary>
	/// Unsubscribes first; counts refresh only when the reply names this stage, but a pending quick
	/// fight resumes regardless.
	/// </summary>
	public void BuyCountCallBack(string fieldId){
		ServerBattle.Instance.serverBattleBuyCountCallBack -= BuyCountCallBack;
		
		if(fieldId.Equals(FieldId)){
			
			RefreshCount();
			
		}
		
		
		if(inBtnType == 2){
			ClickQuickFight();
		}
	}
	
    #endregion

    #region 进入战斗
    /// <summary>
    /// 点击战斗按钮
    /// </summary>
    public void ClickGoFight(){
		// Needs at least 1 stamina; with no attempts left it opens the purchase dialog instead of
		// the battle, marked as a plain fight.
		if (!JudgeStValue(1))
		{
			OpenStConfirm();
			return;
		}
		if(NowCount >= MaxCount){
			
			inBtnType = 1;

			ConfirmBuyCount();
			
			return;
			
		}
		try
		{
			if(GameUI_GameBattle.Ins != null)
			{
				GameUI_GameBattle.Ins.EnterBattle(BattleID, FieldId);
			}
			else{
				Debug.Log("it is null");
			}
		}
		catch(UnityEngine.UnityException ex)
		{
			Debug.Log("exception:" + ex.Message.ToString());
		}
	}

	#region Go - use Gems
	public void ClickGoFightUseGems(){
	}
	#region 点击Confirm确认回调
	/// <summary>
	/// Unsubscribes itself before entering the battle so a later confirm does not enter it again.
	/// </summary>
	public void ConfirmCallBack(){
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmCallBack;
		
		GameUI_GameBattle.Ins.EnterBattle(BattleID, FieldId);
	}
	#endregion
	#endregion

	#region 判断VIP是否有更多挑战次数
	/// <summary>
	/// True while attempts beyond the ceiling are fewer than the purchase allowance of the player's
	/// VIP level.
	/// </summary>
	private bool JudgeVipLevel(){
		int VipIdEnterBattleCount = ClientVipData.Instance.GetBuyEnterBattleCount(GamePlayer.Instance.data.vipLevel);
		
		if(NowCount - MaxCount >= VipIdEnterBattleCount) {
			return false;
		}
		return true;
	}
	#endregion

	#region 挑战次数已全部用完
	private void OpenCountOverConfirm(){
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_109));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
	}
	#endregion
	#region VIP挑战次数已用尽
	private void OpenVipCountConfirm(){
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_110));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
	}
	#endregion
	#endregion

	#region 判断行动力
	/// <summary>
	/// True when the player's st is at least value, so a 5-fight quick run needs 5.
	/// </summary>
	private bool JudgeStValue(int value)
	{
		if (GamePlayer.Instance.data.st >= value) return true;

		return false;
	}
	#region 打开行动力弹出框
	private void OpenStConfirm()
	{

		// The static type is set before the popup is created so it opens for the Milk item.
		GameUI_Con_Other_FastBuy.type = ItemUseType.Milk;
		GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
	}
	#endregion
	#endregion

	#region 快速战斗
	/// <summary>
	/// 点击快速战斗
	/// </summary>
	public void ClickQuickFight(){
		
		// Quick fight requires player level 10 and at least one remaining attempt; the confirm
		// text ends with the number of fights to run.
		if(GamePlayer.Instance.data.playerLevel < 10){
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_111));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		if(canQuickFightCount <= 0){
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_112));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_113) + canQuickFightCount);

		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		GameUI_Confirm.Ins.clickConfirmCallBack += QuickFightConfirmOkCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack += HandleQuickFightCancelCallBack;
		
	}
	
	private void HandleQuickFightCancelCallBack(){
		GameUI_Confirm.Ins.clickConfirmCallBack -= QuickFightConfirmOkCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= HandleQuickFightCancelCallBack;
	}
	 #region 购买快速战斗
	/// <summary>
	/// 点击使用钻石快速战斗
	/// </summary>
	public void ClickQuickFightUseGems(){

		if(NowCount >= MaxCount)
		{
			ConfirmBuyCount();
			// ConfirmBuyCount only opens a dialog, so inBtnType is already 2 when the purchase
			// reply arrives; with attempts remaining this method does nothing.
			inBtnType = 2;
			return;
		}
	}
	#endregion
	/// <summary>
	/// 快速战斗确认ok
	/// </summary>
	public void QuickFightConfirmOkCallBack(){
		GameUI_Confirm.Ins.clickConfirmCallBack -= QuickFightConfirmOkCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= HandleQuickFightCancelCallBack;
		// Stamina is checked after the dialog closes, at 1 per fight for the whole batch.
		if(!JudgeStValue(canQuickFightCount))
		{
			OpenStConfirm();
			return;
		}
		
		GameUI_GameBattle.Ins.QuickFight(FieldId, canQuickFightCount, gameObject);
	}

	#endregion
}
