/*
 * Drives the pet training screen: six slots built from GameEducate.Instance.ctrls, plus a detail
 * panel for the selected slot. Init builds an empty temp list, draws every slot and fills the
 * panel from slot 0. While the object is enabled, a coroutine redraws the countdown labels once a
 * second and refreshes the selected slot while it is still counting down. A slot's data comes from
 * the live controller when that controller holds a card, otherwise from tempEducateCtrls, where
 * AddCardToTempLists stores an unstarted 8-hour candidate. clickIndex picks the slot for most
 * methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Collections.Generic;


public class GameUI_Ctrl_PetEducate : MonoBehaviour {
	/// <summary>
	/// Each Awake overwrites this, so the most recently awakened screen is the one other code
	/// reaches.
	/// </summary>
	public static GameUI_Ctrl_PetEducate instance;
	public List<GameUI_Ctrl_PetEducateItem> itemObjs;
	public GameObject blackSpriteBg;
	public GameObject changePetBtObj;
	public GameObject startPetBtObj;
	public GameObject endPetBtObj;
	public GameObject addSpeedObj;

	public GameObject[] trainerBlackObjs;
	public GameObject[] trainerColorObjs;

	public UILabel petName;
	public UILabel petBeforeEducateLevel;
	public UILabel petAfterEducateLevel;
	public UILabel petEducateSpeed;
	public UILabel petEducateCoinPriceLabel;		//培养铜钱价格
	public UILabel petEducateGemPriceLabel;			//培养宝石价格
	public UILabel curPetName;							//点name显示宠物信息
	public UILabel refreshPriceLabel;					//每个等级刷新一次需要花费的钱		
	public UILabel chooseTimeLabel;						//选择的时间 并显示它应花费的钱

	public UILabel addSpeedPriceLabel;				//加速培养 
	public UILabel[] petTimeLabels;						//每个栏位剩余的时间
	public UISlider slider;								//进百分比
	/// <summary>
	/// The refresh coroutine falls back to slot 0 when this is negative, but the other methods
	/// index lists with it directly, so it must stay within the slot range.
	/// </summary>
	public int clickIndex;
	public int trainTime = 8;

	public UILabel progressLabel;
	public GameObject petObj;
	/// <summary>
	/// Card id of the model now in petObj. SetPetInfo reloads the model only when this id differs
	/// or petObj is null.
	/// </summary>
	public string prePetId;

	//临时宠物列表
	public List<GameEducateCtrl> tempEducateCtrls;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Call this only once the screen stops refreshing, because SetPetInfo and SetSlider
	/// dereference slider.
	/// </summary>
	public void Release(){
		slider = null;
		GameTools.ReleaseUI(trainerBlackObjs);
		GameTools.ReleaseUI(trainerColorObjs);
		for(int i = 0;i < itemObjs.Count;i ++){
			itemObjs[i].Release();
		}
	}

	/// <summary>
	/// The order is required: the temp list must exist before SetPetInfo, because SetSlider reaches
	/// tempEducateCtrls through GetCurTrenchCtrl. ctrls needs at least as many entries as itemObjs.
	/// </summary>
	public void Init(){
		InitTempCardLists();
		for(int i = 0;i < itemObjs.Count;i ++){
			SetTrench(i,GameEducate.Instance.ctrls[i]);
		}
		
		GameEducateCtrl educateCtrl = GameEducate.Instance.ctrls[0];
		SetPetInfo(0,educateCtrl);
		SetTrainerInfo();
		//设置临时选中宠物
		if(educateCtrl != null && educateCtrl.card != null)
		{
			// When slot 0 holds a card, that card becomes the preselected card in
			// GameUI_GamePetEducate.
			GameUI_GamePetEducate.instance.choosenCardId = educateCtrl.card.id;
		}
	}

	void OnEnable(){
		OpenCor();
	}

	void OnDisable(){
		// Stopping by name works because OpenCor starts the coroutine with the same string.
		StopCoroutine("OpenRefreshUIThread");
	}

	public void OpenCor(){
		StartCoroutine("OpenRefreshUIThread");
	}

	//初始化临时宠物列表
	void InitTempCardLists(){
		// Six null placeholders, one per slot, so that tempEducateCtrls[clickIndex] can be
		// assigned without Add.
		tempEducateCtrls = new List<GameEducateCtrl>();
		for(int i = 0;i < 6;i ++){
			tempEducateCtrls.Add(null);
		}
	}

	//刷新接口
	IEnumerator OpenRefreshUIThread(){
		while(true){
			SetTimes();
			int index = 0;
			if(clickIndex >= 0){
				index = clickIndex;
			}
			// Only a slot that is still counting down is redrawn; a finished or unstarted slot
			// keeps what was last shown.
			if(GameEducate.Instance.ctrls[index] != null && GameEducate.Instance.ctrls[index].leftTime > 0){
				SetTrench(index,GameEducate.Instance.ctrls[index]);
				SetPetInfo(index,GameEducate.Instance.ctrls[index]);
			}

			// One tick per second matches leftTime, which counts seconds.
			yield return new WaitForSeconds(1);
		}
	}

	void Update(){
		
	}

	//设置时间
	void SetTimes(){
		// A label hides when it has no matching ctrls entry or when its slot has no card.
		for(int i = 0;i < petTimeLabels.Length;i ++){
			if(i < GameEducate.Instance.ctrls.Length)
			{
				GameEducateCtrl eduCtrl = GameEducate.Instance.ctrls[i];
				if(eduCtrl != null && eduCtrl.card != null){
					petTimeLabels[i].gameObject.SetActive(true);
					petTimeLabels[i].text = GameTools.IntToString(eduCtrl.leftTime);
				}else{
					petTimeLabels[i].gameObject.SetActive(false);
				}
			}else{
				petTimeLabels[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the unsaved candidate for the clicked slot. SetSlider inside SetPetInfo still prefers
	/// the live controller if that slot already holds a card.
	/// </summary>
	public void SetTempPetInfo(){
		//设置栏位信息
		SetTrench(clickIndex,tempEducateCtrls[clickIndex]);
		//设置激情，以及等等下面的信息
		SetPetInfo(clickIndex,tempEducateCtrls[clickIndex]);
	}

	public void SetPetInfo(){
		SetTrench(clickIndex,GetCurTrenchCtrl(clickIndex));
		SetPetInfo(clickIndex,GetCurTrenchCtrl(clickIndex));
	}


	//设置栏位通用信息
	public void SetTrench(int index, GameEducateCtrl ctrl){
		GameUI_Ctrl_PetEducateItem eduCtrl = itemObjs[index];
		if(ClientBaseConfig.Instance.IfCanOpen(index)){	//如果可以打开
			if(ClientBaseConfig.Instance.IfHasOpen(index)) //如果已经打开
			{
				if(ctrl != null && ctrl.card != null){	//如果有宠物
                    eduCtrl.bgSprite.spriteName = "Quality_" + (int)(ctrl.card.quality);
					eduCtrl.bgSprite.MakePixelPerfect();
					eduCtrl.iconTex.gameObject.SetActive(true);
					eduCtrl.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.card.data.icon);

					eduCtrl.stateSprite.gameObject.SetActive(true);
					// 0 seconds left means finished. A full trainHours * 3600 (8 h = 28800 s)
					// means not started. Anything between uses the type plus one, so type 0 gives
					// "EducateSta1".
					if(ctrl.leftTime == 0){
						eduCtrl.stateSprite.spriteName = "petOver";
					}else if(ctrl.leftTime == ctrl.trainHours * 60 * 60){
						eduCtrl.stateSprite.spriteName = "PetSleep";
					}else{
						eduCtrl.stateSprite.spriteName = "EducateSta" + ((int)(ctrl.type) + 1);
					}

					SetBtnStates(ctrl);

					eduCtrl.openLevelSprite.gameObject.SetActive(false);
					eduCtrl.starLabel.text = ctrl.card.star.ToString();
					eduCtrl.starObj.gameObject.SetActive(true);
					eduCtrl.gemsObj.SetActive(false);
				}else{								//如果没有宠物
					eduCtrl.bgSprite.spriteName = "normalBg";
					eduCtrl.bgSprite.MakePixelPerfect();
					eduCtrl.iconTex.gameObject.SetActive(false);
					eduCtrl.stateSprite.gameObject.SetActive(false);
					eduCtrl.openLevelSprite.gameObject.SetActive(false);
					eduCtrl.starObj.gameObject.SetActive(false);
					eduCtrl.gemsObj.SetActive(false);
					changePetBtObj.SetActive(false);
					startPetBtObj.SetActive(false);
					addSpeedObj.SetActive(false);
					endPetBtObj.SetActive(false);
				}
			}else{//如果没有打开
				eduCtrl.bgSprite.spriteName = "gemBg";
				eduCtrl.bgSprite.MakePixelPerfect();
				eduCtrl.iconTex.gameObject.SetActive(false);
				eduCtrl.stateSprite.gameObject.SetActive(false);
				eduCtrl.openLevelSprite.gameObject.SetActive(false);
				eduCtrl.starObj.gameObject.SetActive(false);
				//打开需要花费的钱数为
				eduCtrl.gemsLabel.text = ClientBaseConfig.Instance.data.educate_open_gem[index].ToString();
				eduCtrl.gemsObj.SetActive(true);
				changePetBtObj.SetActive(false);
				startPetBtObj.SetActive(false);
				addSpeedObj.SetActive(false);
				endPetBtObj.SetActive(false);
			}
		}else{
			eduCtrl.bgSprite.spriteName = "notOpenBg";
			eduCtrl.bgSprite.MakePixelPerfect();
			eduCtrl.iconTex.gameObject.SetActive(false);
			eduCtrl.stateSprite.gameObject.SetActive(false);
			eduCtrl.openLevelSprite.gameObject.SetActive(true);
			int level = ClientBaseConfig.Instance.data.educate_open_level[index];
			// For example, level 30 gives the sprite "30LevelOpen".
			eduCtrl.openLevelSprite.spriteName = level + "LevelOpen";
			eduCtrl.openLevelSprite.MakePixelPerfect();

			eduCtrl.starObj.gameObject.SetActive(false);
			eduCtrl.gemsObj.SetActive(false);
		}
	}

	//设置右边信息
	public void SetPetInfo(int index, GameEducateCtrl ctrl){
		if(ctrl != null && ctrl.card != null){//如果有宠物
			curPetName.text = ctrl.card.data.name;
			petName.text = ctrl.card.data.name;
			petBeforeEducateLevel.text = "LV." + ctrl.card.level;

			// Only COIN and GEM set the price labels; any other type leaves the previous text.
			switch(ctrl.eduPriceType){
				case EducationPriceType.COIN:
					petEducateCoinPriceLabel.text = ctrl.eduPrice.ToString();
					petEducateGemPriceLabel.text = "0";
					break;
				case EducationPriceType.GEM:
					petEducateCoinPriceLabel.text = "0";
					petEducateGemPriceLabel.text = ctrl.eduPrice.ToString();
					break;
			}

			//无模型或者模型id变了
			if(petObj == null || (petObj != null && !prePetId.Equals(ctrl.card.id))){
				prePetId = ctrl.card.id;
				DestroyPetObj();
				petObj = HxSingleton<HxIO>.Ins.LoadPet(ctrl.card.data.model);
				// Only direct children change layer; the root and deeper descendants keep theirs.
				foreach (Transform item in petObj.transform) {
					item.gameObject.layer = 25;
				}
				petObj.transform.parent = this.transform;
				petObj.transform.localPosition = new Vector3(-128, -74,-116);
				petObj.transform.localEulerAngles = new Vector3(0, 150, 0);
				petObj.transform.localScale = new Vector3(12, 12, 12);
				petObj.SetActive(true);
			}

			SetBtnStates(ctrl);

			int speed = 0;
			if(GameEducate.Instance.ctrls[index] != null && GameEducate.Instance.ctrls[index].card != null){
				//设置培养速度
				speed = (int)(GameEducate.Instance.ctrls[index].expptm);

				//设置百分比
				SetSlider(index,GameEducate.Instance.ctrls[index].type);
			}else{
				speed = ClientEducate.Instance.GetEducateSpeed(
					GamePlayer.Instance.data.playerLevel,
					(EducationType)(GameEducate.Instance.lastEdt - 1));
				
				//设置百分比
				SetSlider(index,(EducationType)(GameEducate.Instance.lastEdt - 1));
			}
			petEducateSpeed.text = speed + "exp/10min";
			
			petAfterEducateLevel.text = "LV." + ClientCardExp.Instance.GetLevel(
				(QuType)(ctrl.card.data.quality),
				ctrl.card.level,
				speed * ctrl.trainHours * 6
			);
		}else{	//没有宠物肯定没有按钮等等
			petName.text = string.Empty;
			curPetName.text = string.Empty;
			petBeforeEducateLevel.text = string.Empty;
			petAfterEducateLevel.text = string.Empty;
			// An empty slot still shows the rate and coin price the chosen trainer gives at the
			// player's current level.
			petEducateSpeed.text = ClientEducate.Instance.GetEducateSpeed(GamePlayer.Instance.data.playerLevel,(EducationType)(GameEducate.Instance.lastEdt - 1)) + "exp/10min";

			petEducateGemPriceLabel.text = "0"; 
			petEducateCoinPriceLabel.text = ClientEducate.Instance.GetNeedMoney(GamePlayer.Instance.data.playerLevel).ToString();

			slider.sliderValue = 0;
			progressLabel.gameObject.SetActive(false);

			//藏所有按钮
			changePetBtObj.SetActive(false);
			startPetBtObj.SetActive(false);
			addSpeedObj.SetActive(false);
			endPetBtObj.SetActive(false);
		}

		// Both branches reach this. The key is the one-based slot number as a string, so slot 0
		// reads key "1".
		refreshPriceLabel.text = ClientEducate.Instance.gradeDatas[(index + 1).ToString()].price.ToString();	//培训师刷新价格
	}

	//人员细节信息
	public void SetTrainerInfo(){
		// lastEdt is one-based: trainer i shows in colour only when i == lastEdt - 1. lastEdt 3
		// lights index 2 and greys the other four, while lastEdt 0 greys all five.
		int index = GameEducate.Instance.lastEdt;
		for(int i = 0;i < 5;i ++){
			if(i == index - 1){
				trainerBlackObjs[i].SetActive(false);
				trainerColorObjs[i].SetActive(true);
			}else{
				trainerBlackObjs[i].SetActive(true);
				trainerColorObjs[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds "earned/total" exp. Elapsed seconds are integer-divided by 600 before the multiply,
	/// so only full 10-minute blocks count. With 8 h, leftTime 27000 and speed 50: elapsed 1800
	/// gives 3 blocks, 3 * 50 = 150 over 8 * 6 * 50 = 2400, so "150/2400".
	/// </summary>
	public string GetPercentStr(int leftTime,EducationType educationType,int hours){
		int speed = ClientEducate.Instance.GetEducateSpeed(GamePlayer.Instance.data.playerLevel,educationType);
		string numerator = ((hours * 60 * 60 - leftTime) / 600 * speed).ToString();
		string denominator = (hours * 6 * speed).ToString();
		return numerator + "/" + denominator;
	}

	//添加一个
	public void AddCardToTempLists(string cardId){
		if(GameCards.Instance.dic.ContainsKey(cardId)){
			GameCardCtrl cardCtrl = GameCards.Instance.dic[cardId];

			GameEducateCtrl ctrl = new GameEducateCtrl();
			ctrl.card = cardCtrl;
			ctrl.eduPrice = ClientEducate.Instance.GetNeedMoney(GamePlayer.Instance.data.playerLevel);
			ctrl.eduPriceType = EducationPriceType.COIN;
			ctrl.trainHours = 8;
			ctrl.leftTime = 28800;
			// As in SetPetInfo, lastEdt is shifted down by one here.
			ctrl.type = (EducationType)(GameEducate.Instance.lastEdt - 1);
			ctrl.state = EducateQueueState.READY;
			tempEducateCtrls[clickIndex] = ctrl;
		}
	}

	/// <summary>
	/// educationType affects only the label text; the fill comes from the slot's own leftTime and
	/// trainHours.
	/// </summary>
	public void SetSlider(int index,EducationType educationType){
		GameEducateCtrl ctrl = GetCurTrenchCtrl(index);

		if(ctrl != null && ctrl.card != null){
			float percent = CalcPercentage(ctrl.leftTime,ctrl.trainHours);
			slider.sliderValue = percent;
			progressLabel.gameObject.SetActive(true);
			progressLabel.text = GetPercentStr(ctrl.leftTime,educationType,ctrl.trainHours);
		}else{
			progressLabel.gameObject.SetActive(false);
		}
	}

	//计算百分比
	float CalcPercentage(int leftTime,int hours){
		// 8 h with 21600 s left gives (28800 - 21600) / 28800 = 0.25. The 1f forces float
		// division, and hours must be positive.
		return 1f * (hours * 60 * 60 - leftTime) / (hours * 60 * 60);
	}

	/// <summary>
	/// Finished (0) shows only the end button. Not started (full duration) shows change and start.
	/// In progress shows change, speed-up with its price, and end.
	/// </summary>
	private void SetBtnStates(GameEducateCtrl ctrl){
		if(ctrl.leftTime == 0){
			changePetBtObj.SetActive(false);
			startPetBtObj.SetActive(false);
			addSpeedPriceLabel.text = ClientEducate.Instance.GetAddSpeedTrinPrice(ctrl.trainHours).ToString();
			addSpeedObj.SetActive(false);
			endPetBtObj.SetActive(true);
		}else if(ctrl.leftTime == ctrl.trainHours * 60 * 60){
			changePetBtObj.SetActive(true);
			startPetBtObj.SetActive(true);
			addSpeedObj.SetActive(false);
			endPetBtObj.SetActive(false);
		}else{
			changePetBtObj.SetActive(true);
			startPetBtObj.SetActive(false);
			addSpeedObj.SetActive(true);
			addSpeedPriceLabel.text = ClientEducate.Instance.GetAddSpeedTrinPrice(ctrl.trainHours).ToString();
			endPetBtObj.SetActive(true);
		}
	}

	/// <summary>
	/// The live controller wins when it holds a card, then the temp candidate; null means neither.
	/// The Count check lets this run on a cleared temp list.
	/// </summary>
	GameEducateCtrl GetCurTrenchCtrl(int index){
		if(GameEducate.Instance.ctrls[index] != null && GameEducate.Instance.ctrls[index].card != null){
				return GameEducate.Instance.ctrls[index];
			}

			if(tempEducateCtrls.Count > index && tempEducateCtrls[index] != null){
				return tempEducateCtrls[index];
			}

			return null;
	}

	//清空所有临时培养宠物
	public void ClearTempCards(){
		// After this, call Init before AddCardToTempLists or SetTempPetInfo, which index the list
		// by clickIndex.
		tempEducateCtrls.Clear();
	}

	/// <summary>
	/// petObj keeps its reference here; SetPetInfo replaces it right after calling this.
	/// </summary>
	public void DestroyPetObj(){
		if(petObj != null)
			MonoBehaviour.Destroy(petObj);
	}
}
