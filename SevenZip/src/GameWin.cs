/*
 * Drives the battle-victory screen. A ReadyShow variant subscribes a one-shot handler to a
 * battle-end event, and that handler calls Show with the gold, exp, levels gained, stars, drops
 * and tili. Show fills the labels, sets the starting exp bar, lays out drop items and starts the
 * star coroutine. When the last star's tween finishes, ShowProgressBar animates the exp bar. If
 * levels were gained, it spawns a LevelUpManager panel, and closing that panel reruns
 * ShowProgressBar with addLevel cleared. The second pass fills the bar within the new level, then
 * enables the reward box and the pulsing alpha tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameWin : MonoBehaviour {
	
	#region 单例模式
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy.
	/// </summary>
	public static GameWin Ins;
	
	void Awake()
	{
		Ins = this;
	}
	
	#endregion
	
	public GameObject levelUpPrefab;
	
	public GameObject contentObj;
	
	/// <summary>
	/// Drop i is parented to ItemAnchor[i], so there must be at least as many anchors as drops
	/// whose type is not 10.
	/// </summary>
	public Transform[] ItemAnchor;
	
	public GameObject ItemPrefab;
	
	public GameObject getBgObj;//获取物品背景
	//金币、经验
	public UILabel Coin;
	public UILabel Exp;
	public UILabel Tili;
	
	public UILabel levelCurShowLabel;
	//[战力显示]
	public UILabel curAttackValLabel;//当前总战斗力；
	
	//星星动画
	public TweenScale[] starScales;
	
	//ProgressBar
	public UISlider slider;
	
	//星星音效;
	public AudioSource starAudio;
	
	public TweenAlpha myAlpha;
	
	private int addExp;
	/// <summary>
	/// ShowProgressBar resets this to 0 after spawning the level-up panel, so the pass that runs
	/// after the panel closes takes the no-level-up branch.
	/// </summary>
	private int addLevel;
	private int addGold;
	
	private GameObject levelUpObj;//升级的对象;
	
	private void OnDestroy()
	{
		Ins = null;
		levelUpPrefab = null;
		contentObj = null;
		getBgObj = null;
		ItemPrefab = null;
		slider = null;
		myAlpha = null;
		levelUpObj = null;
		for (int i = 0; i < starScales.Length; i++)
		{
			starScales[i] = null;
		}
	}
	
	#region 调用逻辑
	
	public void EliteReadyShow(){
		ServerBattle.Instance.serverEliteBattleOverCallBack+=HandlerEliteBattleOverCallBack;
	}
	
	private void HandlerEliteBattleOverCallBack(List<DropCtrl> drops,int addExp,int addGold,int addLevel,int tili){
		ServerBattle.Instance.serverEliteBattleOverCallBack-=HandlerEliteBattleOverCallBack;
		// The server paths always show three stars.
		Show(addGold,addExp,addLevel,3,drops,tili);
	}


	public void FlashyMatchReadyShow()
	{
        ServerBattle.Instance.serverFlashyMatchOverCallBack += HandleserverFlashyMatchOverCallBack;
	}
    private void HandleserverFlashyMatchOverCallBack(List<DropCtrl> drops, int addExp, int addGold, int addLevel, int tili)
    {
        ServerBattle.Instance.serverFlashyMatchOverCallBack -= HandleserverFlashyMatchOverCallBack;
        Show(addGold, addExp, addLevel, 3, drops, tili);
    }
	
	//准备展示//关卡
	public void ReadyShow(){
		// Clears the values left over from a previous result and hides the animated parts so that
		// Show and the star tweens can reveal them.
		addExp=0;
		addLevel=0;
		myAlpha.enabled=false;
		myAlpha.gameObject.SetActive(false);
		contentObj.SetActive(false);
		starAudio.gameObject.SetActive(false);
		foreach(TweenScale t in starScales)
			t.gameObject.SetActive(false);
		//注册关卡结算;
		GameBattles.Instance.gameBattleEndCallBack+=WhenOverCallBack;
	}
	
	private void WhenOverCallBack(int addGold,int addExp,int addLevel,string finishField,int star,List<DropCtrl> drops){
		GameBattles.Instance.gameBattleEndCallBack-=WhenOverCallBack;
		// The stage event carries no tili, so -1 is shown in the label on this path.
		Show(addGold,addExp,addLevel,star,drops,-1);
	}
	#endregion
	
	private void Show(int addGold,int addExp,int addLevel,int star,List<DropCtrl> drops,int tili){
		contentObj.SetActive(true);
		this.addExp=addExp;
		this.addLevel=addLevel;
		this.addGold=addGold;
		Coin.text=addGold.ToString();
		Exp.text=addExp.ToString();
		Tili.text=tili.ToString();
		getBgObj.SetActive(true);
		
		//[战力显示]
		levelCurShowLabel.text=(ServerPlayer.Instance.data.level-addLevel).ToString();

		//progressbar进度条显示;
		if(addLevel>0){//升级;
			//当前等级所需要的总经验;
			int levelExpTemp=0; 
			// Below level 3 the lower bound stays 0. Otherwise it is the exp threshold of the
			// level before the current one.
			if(ServerPlayer.Instance.data.level>2)
				levelExpTemp=ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level-1).levelExp;
			
			// The bar starts at the pre-battle exp within that range. For example, exp 1000,
			// addExp 200 and a threshold of 700 give fenZi 100; with GetLevelExp returning 1200,
			// fenMu is 500, so the bar starts at 0.2.
			float fenZi=GamePlayer.Instance.data.exp-addExp-levelExpTemp;
			float fenMu=ClientLevelData.Instance.GetLevelExp(GamePlayer.Instance.data.playerLevel)-levelExpTemp;
			slider.foreground.gameObject.SetActive(true);
			SetProgressBar(fenZi, fenMu);
		}else{
			// With no level gained, the bar stays hidden here and appears only when
			// ShowProgressBar runs.
			slider.foreground.gameObject.SetActive(false);
		}
		SetAttackVal();
		ShowItems(drops);
		ShowStars(star);
	}
	
	public void SetAttackVal() {
		int fightVal=GameTeam.Instance.GetTotalAttackVal();
		curAttackValLabel.text=fightVal.ToString();
	}

	/// <summary>
	/// 设置进度条
	/// </summary>
	/// <param name="fenZi">分子.</param>
	/// <param name="fenMu">分母</param>
	public void SetProgressBar(float fenZi,float fenMu)
	{
		slider.foreground.gameObject.SetActive(true);
		// This is float division, so a fenMu of 0 yields infinity or NaN instead of throwing.
		slider.sliderValue = (fenZi*1.0f)/fenMu;
	}
	
	public void ShowItems(List<DropCtrl> drops){
		List<DropCtrl> tempDrop=new List<DropCtrl>();
		// Type-10 drops are not laid out as items; their count is added to addGold on the Coin
		// label. With several such entries each one overwrites the label, so it shows addGold plus
		// the last entry's count.
		foreach(DropCtrl d in drops){
			if(d.type==10){
				Coin.text=(addGold+d.count).ToString();
			}else{
				tempDrop.Add (d);
			}
		}
		for (int i = 0; i < tempDrop.Count; i++) {
			GameObject item = (GameObject)Instantiate (ItemPrefab);
			item.transform.parent = ItemAnchor [i].transform;
			item.transform.localPosition = Vector3.zero;
			DropItem dropItem = item.GetComponent<DropItem> ();
			DropCtrl dropCtrl=tempDrop[i];


		   //掉落物品界面
			dropItem.index = i;
			dropItem.dropCtrl = dropCtrl;

			if (dropCtrl.type == 13) {
				Debug.Log ("card chip");
			}


			// Type 5 looks up its icon by insId, and every other type uses id.
			if (dropCtrl.type == 5) {
				dropItem.iconTex.mainTexture = GameTools.GetDropTextureClient ((DropType)dropCtrl.type, dropCtrl.insId);
			} else {
				dropItem.iconTex.mainTexture = GameTools.GetDropTextureClient ((DropType)dropCtrl.type, dropCtrl.id);
			}
			Transform t = dropItem.qualitySprite.transform;
			switch ((DropType)dropCtrl.type) {
			case DropType.CARD:
				dropItem.qualitySprite.gameObject.SetActive(true);
				// The sprite name is "Quality_" followed by the card's quality, e.g. quality 3
				// gives "Quality_3".
				dropItem.qualitySprite.spriteName="Quality_"+GameCards.Instance.dic[dropCtrl.insId].data.quality;
				t.localPosition=new Vector3(t.localPosition.x,t.localPosition.y,0);
				t.localScale=new Vector3(95,94,1);
				dropItem.nameLabel.text=GameCards.Instance.dic[dropCtrl.insId].data.name;
				break;
			case DropType.CardChip:
				dropItem.qualitySprite.gameObject.SetActive(true);
				dropItem.qualitySprite.spriteName="Quality_"+ClientCardData.Instance.GetClientCardCtrl(dropCtrl.id).quality;
				t.localPosition=new Vector3(t.localPosition.x,t.localPosition.y,0);
				t.localScale=new Vector3(95,94,1);
				dropItem.nameLabel.text=ClientCardData.Instance.GetClientCardCtrl(dropCtrl.id).name+" "+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
				break;
			case DropType.EQUIP:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientEquipment.Instance.GetEquipCtrl(dropCtrl.id).name;
				break;
			case DropType.EquipmentChip:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientEquipment.Instance.GetEquipCtrl(dropCtrl.id).name+" "+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
				break;
			case DropType.MEDLCHIP:
				dropItem.qualitySprite.gameObject.SetActive(false);
				// Only the part of id before the first '_' is used as the medal key, e.g. "12_3"
				// looks up "12".
				dropItem.nameLabel.text=ClientMedalData.Instance.medalDatas[dropCtrl.id.Split('_')[0]].name+" "+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
				break;
			case DropType.ITEM:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientItemData.Instance.datas[dropCtrl.id].name;
				break;
			case DropType.STONE:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientStoneData.Instance.datasAttribute[dropCtrl.id][0].name;
				break;
			case DropType.CRYSTAL:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientCrystal.Instance.GetCrystalCtrl(dropCtrl.id).name;
				break;
			default:
				dropItem.qualitySprite.gameObject.SetActive(false);
				dropItem.nameLabel.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
				break;
			}
			dropItem.countLabel.text="X"+dropCtrl.count;
			Vector3 pos;
			// Slots whose index mod 4 is 0 or 1 place the icon's popup 173 units to the right, and
			// slots 2 and 3 place it 173 to the left. For example, i=5 goes right and i=6 goes
			// left; z is fixed at -500.
			if(i%4==0||i%4==1){
				pos=new Vector3(item.transform.position.x+173,item.transform.position.y+100,-500);
			}else{
				pos=new Vector3(item.transform.position.x-173,item.transform.position.y+100,-500);
			}
			dropItem.iconCtrl.Init(dropCtrl,pos,LayerType.UI);
		}
	}
	
	public void ShowStars(int starCount)
	{
		
		StartCoroutine(PlayStars(starCount));
	}
	
	IEnumerator PlayStars(int count)
	{
		
		
		// Stars pop in 0.3 s apart, and each one restarts the star sound from the beginning.
		for(int i=0;i<count;++i)
		{
			TweenScale scale=starScales[i];
			scale.from=new Vector3(300,290,1);
			scale.to=new Vector3(60,58,1);
			scale.duration=0.1f;
			if(!starAudio.gameObject.activeSelf){
				starAudio.gameObject.SetActive(true);
			}
			if(starAudio.isPlaying){
				starAudio.Stop();
			}
			starAudio.Play();
			// Only the final star gets the finish handler, so ShowProgressBar starts once, after
			// the last star. With a count of 0 no handler is attached, and the bar animation is
			// not started from here.
			if(i==count-1)
			{
				scale.eventReceiver=gameObject;
				scale.onFinished+=OnStarFinished;
			}
			scale.gameObject.SetActive(true);
			scale.Reset();
			scale.Play(true);
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	public void OnStarFinished(UITweener tweener)
	{
		// Detaching the handler keeps the reused tween from firing it again on a later result.
		tweener.onFinished-=OnStarFinished;
		
		StartCoroutine(ShowProgressBar());
	}
	
	//玩家当前经验
	private int GetFenZiExp(){
		// Exp above the threshold of the pre-battle level, less this battle's gain.
		return ServerPlayer.Instance.data.exp-addExp
			-ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level-addLevel).levelExp;
	}
	
	
	//玩家升级总经验
	private int GetFenMuExp(){
		// The exp span of the pre-battle level: the next level's threshold minus that level's own,
		// with 0 as the lower bound at level 1.
		int levelExpTemp=0; 
		if(ServerPlayer.Instance.data.level>1)
			levelExpTemp=ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level-addLevel).levelExp;
		
		return ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level+1-addLevel).levelExp
			-levelExpTemp;
	}
	
	
	
	private IEnumerator ShowProgressBar()
	{
		yield return new WaitForSeconds(0.4f);
		
		//进度条分子;
		float fenZi=0;
		//进度条分母;
		float fenMu=0;
		//进度条最终的值;
		float moveTo=0;
		//进度条补满的时间
		float moveTime=1f;
		//改变经验值;
		float changeExp=0f;
		
		// No level gained: the bar fills from 0 to the current exp within the current level, over
		// 0.5 s.
		if(addLevel==0){//不升级;
			fenZi=0;
			int levelExpTemp=0; 
			if(ServerPlayer.Instance.data.level>1)
				levelExpTemp=ClientLevelData.Instance.GetLevelCtrl(GamePlayer.Instance.data.playerLevel).levelExp;
			
			fenMu=ClientLevelData.Instance.GetLevelExp(GamePlayer.Instance.data.playerLevel+1)-levelExpTemp;
			
			moveTo=GamePlayer.Instance.data.exp-levelExpTemp;
			moveTime=0.5f;
		}else if(addLevel>=1){//升级了;
			int levelExpTemp=0; 
			if(ServerPlayer.Instance.data.level>2)
				levelExpTemp=ClientLevelData.Instance.GetLevelCtrl(ServerPlayer.Instance.data.level-1).levelExp;
			
			fenZi=GamePlayer.Instance.data.exp-addExp-levelExpTemp;
			fenMu=ClientLevelData.Instance.GetLevelExp(GamePlayer.Instance.data.playerLevel)-levelExpTemp;
			moveTo=fenMu;
			moveTime=0.3f;
		}
		// Each 0.05 s tick adds changeExp*0.05/moveTime, so the fill takes about moveTime/0.05
		// ticks. For example, 0.5 s gives 10 steps of one tenth each, and the last step can pass
		// moveTo slightly.
		changeExp=moveTo-fenZi;
		while(fenZi<moveTo){
			float temp=changeExp*0.05f/moveTime;
			fenZi+=temp;
			SetProgressBar(fenZi, fenMu);
			yield return new WaitForSeconds(0.05f);
		}
		// fenZi stays 0 only when the loop never ran, which means there was no exp to show.
		if(fenZi==0){
			slider.foreground.gameObject.SetActive(false);
		}
		
		// The bar is pinned full and the new level shown, and a LevelUpManager is placed under the
		// first child. Its close callback restarts this coroutine, and clearing addLevel sends
		// that rerun down the no-level-up branch.
		if(addLevel>=1){
			slider.sliderValue=1;
			levelCurShowLabel.text=ServerPlayer.Instance.data.level.ToString();
			int lev=ServerPlayer.Instance.data.level;
			levelUpObj=(GameObject.Instantiate(levelUpPrefab)as GameObject);
			levelUpObj.SetActive(true);
			levelUpObj.transform.parent=transform.GetChild(0);
			levelUpObj.transform.localPosition=new Vector3(0,0,-150);
			levelUpObj.transform.localScale=Vector3.one;
			LevelUpManager manager=levelUpObj.GetComponent<LevelUpManager>();
			manager.leveUpPanelCloseOkCallback+=manager_leveUpPanelCloseOkCallback;
			manager.InitData(lev);
			addLevel=0;
		}else{
			
			// This runs only on a pass with no pending level-up, so the reward box and alpha pulse
			// wait until any level-up panel has been closed.
			HxSingleMono<RewardManager>.Ins.Box.enabled=true;
			PlayAlphaTween();
		}
	}
	
	/// <summary>
	/// Called by LevelUpManager.Close; it shows the bar again before the second fill pass.
	/// </summary>
	void manager_leveUpPanelCloseOkCallback ()
	{
		slider.foreground.gameObject.SetActive(true);
		StartCoroutine(ShowProgressBar());
	}
	
	//获取到物品(没达到升级条件,需要播放音效)
	private void PlayAlphaTween(){
		// Pulses between full and 0.3 alpha in ping-pong until it is disabled again.
		myAlpha.gameObject.SetActive(true);
		myAlpha.enabled=true;
		myAlpha.from=1f;
		myAlpha.to=0.3f;
		myAlpha.style=UITweener.Style.PingPong;
		myAlpha.Reset();
		myAlpha.Play(true);
	}
	
	private void LevelUpFinished()
	{
	}
	
}
