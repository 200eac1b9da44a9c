/*
 * Fills the battle-failure screen with the team's total attack value, the player's stamina (tili)
 * and one of three level-dependent panels. Each ReadyShow variant subscribes a handler to a
 * battle-end event: the elite and flashy-match events on ServerBattle, or the stage event on
 * GameBattles. That handler unsubscribes itself and then calls InitData. Enhance is a button
 * handler that stores the clicked object's numeric name in clickIndex, loads the return scene and
 * registers a lobby callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFailure : MonoBehaviour {
	#region 单例模式
	public static GameFailure Ins;

	void Awake() {
		Ins = this;
	}
	#endregion

	public UILabel Tili;

	public UILabel totalAttackValLabel;//当前总战斗力；
	
	public GameObject stage0Obj;//0:<=15
	public GameObject stage1Obj;//1:>15;<=20;
	public GameObject stage2Obj;//2:>20;
	
	//点击次数
	public int clickIndex;

	// Use this for initialization
	void Start () {}
	 void OnEnable(){
	}
	// Update is called once per frame
	void Update () {
	}
	
	
	/// <summary>
	/// 游戏失败时初始化界面数据
	/// </summary>
	public void InitData(int tempTili){
		int fightVal=GameTeam.Instance.GetTotalAttackVal();
		totalAttackValLabel.text=fightVal.ToString();
		// Exactly one stage object stays active: level 15 or lower picks stage0, 16 to 20 picks
		// stage1, and anything above picks stage2. For example, level 18 fails the first test and
		// passes the second.
		if(GamePlayer.Instance.data.playerLevel<=15){
			stage0Obj.SetActive(true);
			stage1Obj.SetActive(false);
			stage2Obj.SetActive(false);
		}else if(GamePlayer.Instance.data.playerLevel<=20&&GamePlayer.Instance.data.playerLevel>15){
			stage0Obj.SetActive(false);
			stage1Obj.SetActive(true);
			stage2Obj.SetActive(false);
		}else{
			stage0Obj.SetActive(false);
			stage1Obj.SetActive(false);
			stage2Obj.SetActive(true);
		}
		Tili.text = tempTili.ToString();
	}
	
	#region 调用逻辑
	public void EliteReadyShow(){
		ServerBattle.Instance.serverEliteBattleOverCallBack+=HandlerEliteBattleOverCallBack;
	}
	
	private void HandlerEliteBattleOverCallBack(List<DropCtrl> drops,int addExp,int addGold,int addLevel,int tili){
		// The handler removes itself before doing any work, so each EliteReadyShow call handles
		// one battle result.
		ServerBattle.Instance.serverEliteBattleOverCallBack-=HandlerEliteBattleOverCallBack;
		InitData(tili);
	}


	public void FlashyMatchReadyShow()
	{
        ServerBattle.Instance.serverFlashyMatchOverCallBack += HandleserverFlashyMatchOverCallBack;
	}
    private void HandleserverFlashyMatchOverCallBack(List<DropCtrl> drops, int addExp, int addGold, int addLevel, int tili)
    {
        // This mirrors the elite path: the handler detaches itself after one result and passes the
        // server's tili to InitData.
        ServerBattle.Instance.serverFlashyMatchOverCallBack -= HandleserverFlashyMatchOverCallBack;
        InitData(tili);
    }

	
	//准备展示//关卡
	public void ReadyShow(){
		GameBattles.Instance.gameBattleEndCallBack+=WhenOverCallBack;
	}
	
	private void WhenOverCallBack(int addGold,int addExp,int addLevel,string finishField,int star,List<DropCtrl> drops){
		GameBattles.Instance.gameBattleEndCallBack-=WhenOverCallBack;
		// The stage-end event carries no tili value, so the label is given a fixed 1 on this path.
		InitData(1);
	}
	#endregion
	

/// <summary>
/// 升级;
/// </summary>
/// <param name="obj">Object.</param>
	public void Enhance(GameObject obj)
	{
		// The clicked object's name must parse as an integer. Otherwise int.Parse throws before
		// clickIndex changes or any scene loads.
		int levelIndex = int.Parse(obj.name);
		clickIndex = levelIndex;
		PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
		LobbySceneObserver.Ins.RegisterCallBack();
	}

}
