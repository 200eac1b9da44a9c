/*
 * Drives the tutorial PVE battle as a queue of steps on CallSystem. Start sends the pet apply and
 * waits for the fight scene to finish loading, then InitProgress queues the opening steps. Each
 * step moves the queue forward through NextStep: it calls it directly, passes it as a callback, or
 * schedules it on DelaySystem, which Update reads unless the guide is paused. BattleStart routes
 * both sides' defeat into CheckResult, which clears the queue and then either queues a new round
 * or wave or schedules Win or Lose.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

//PVE新教學流程
public class PVEGuide : HxSingleMono<PVEGuide>{
	public PetMaker.TYPE PetType;
	public Probe CallSystem=new Probe();
	public Echo DelaySystem=new Echo(Echo.THREAD.Single);
	/// <summary>
	/// Pause stops only DelaySystem reads; steps that move forward through direct calls or
	/// callbacks still run.
	/// </summary>
	private bool ifPause;
	private void Start(){
		HxSingleMono<Camera3D>.Ins.UseFocuse=true;
		HxSingleton<ApplyServer>.Ins.SendApply(PetType);
		// LoadOver unsubscribes itself on its first call, so InitProgress runs once for each
		// subscription.
		GameUI_CallBack.Instance.openFightSceneOverCallBack+=LoadOver;
	}
	public void Pause(){
		this.ifPause=true;
	}
	public void Continue(){
		this.ifPause=false;
	}
	private void Update() {
		if(this.ifPause) return;
		this.DelaySystem.Read();
	}
	void LoadOver() {
		GameUI_CallBack.Instance.openFightSceneOverCallBack-=LoadOver;
		InitProgress();
	}
	public void InitProgress() {
		CallSystem.Add(new Probe.Msg(MakeStartLand));
		// The master show is queued only at level 5 or lower and outside emergency mode. At level
		// 6, MasterShowOver runs directly after MakeStartLand.
		if (GamePlayer.Instance.data.playerLevel<=5&& !HxSingleton<HxIO>.Ins.IsEmergency){
			CallSystem.Add(new Probe.Msg(PlayMasterShow));
		}
		CallSystem.Add(new Probe.Msg(MasterShowOver));
		CallSystem.Add(new Probe.Msg(PlayerMonsterBorn));
		CallSystem.Add(new Probe.Msg(PlayerMonsterBornOver));
		CallSystem.Add(new Probe.Msg(EnemyMonsterBorn));
		CallSystem.Add(new Probe.Msg(SearchEnemyMonster));
		CallSystem.Add(new Probe.Msg(SearchEnemyOver));
		CallSystem.Add(new Probe.Msg(RoundReport));
		CallSystem.Add(new Probe.Msg(BattleReady));
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	public void NewRoundProgress(){
		CallSystem.Add(new Probe.Msg(BattleReady));//開始戰鬥
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	public void NewWaveProgress() {
		CallSystem.Add(new Probe.Msg(EnemyMonsterBorn));
		CallSystem.Add(new Probe.Msg(SearchEnemyMonster));
		CallSystem.Add(new Probe.Msg(SearchEnemyOver));
		CallSystem.Add(new Probe.Msg(RoundReport));
		CallSystem.Add(new Probe.Msg(BattleReady));
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	void MakeStartLand(){//製造戰鬥場地
		HxSingleMono<LandController>.Ins.Create(1);
		NextStep();
	}
	void PlayMasterShow(){
		HxSingleMono<Camera3D>.Ins.Close();
		// NextStep must be linked before ShowReady is called. ShowReady reaches ShowBattleField
		// and fires OverCall inside the same call, so linking afterwards would miss it and stall
		// the queue.
		HxSingleMono<MasterShow>.Ins.OverCall.TempLink(new Evn.Call(NextStep));
		HxSingleMono<MasterShow>.Ins.ShowReady();
	}
	void MasterShowOver(){
		HxSingleMono<TimerScaler>.Ins.FirstOnline();
		HxSingleMono<Camera3D>.Ins.Open();
		HxSingleMono<Camera3D>.Ins.OpMode(0);
		NextStep();
	}
	void PlayerMonsterBorn(){//玩家寵物出生
		HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
		HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
		HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();
		HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();
		// This power-up of 2f is applied only in this guide.
		HxSingleton<BattleMonster>.Ins.PLAYER.PowerUp(2f);
		HxSingleMono<BattleArea>.Ins.PLAYER.RegisterSkill();
		// This step moves forward only when MonsterLaunch invokes NextStep.
		HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(new Evn.Call(NextStep));
	}
	void PlayerMonsterBornOver(){
		HxSingleton<ENCardManager>.Ins.ENCardReady();
		HxSingleMono<PVEController>.Ins.pusher.ENLock();
		HxSingleMono<PVEController>.Ins.DrawCard(3);
		NextStep();
	}
	void EnemyMonsterBorn(){
		HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
		// When no enemy is born, the queue is not advanced. Win runs after a delay of 1 instead,
		// and the steps still queued never run.
		if(HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(this.PetType)){
			HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation();
			HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(new Evn.Call(NextStep));
			HxSingleMono<PVEController>.Ins.WashCard();
			HxSingleMono<RoundManager>.Ins.NewWave();
		}else{
			DelaySystem.Add(new Echo.Msg(Win),1f);
		}
	}
	void SearchEnemyMonster() {
		NextStep();
	}
	void SearchEnemyOver() {
		HxSingleMono<Camera3D>.Ins.ContactMode(0);
		NextStep();
	}
	void RoundReport() {//回合開始報告
		HxSingleMono<RoundStart>.Ins.Open();
		DelaySystem.Add(new Echo.Msg(NextStep),1f);
	}
	void BattleReady() {
		DelaySystem.Add(new Echo.Msg(NextStep),0.5f);
		HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
		HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
		HxSingleMono<YoYo>.Ins.NextTutorial();
	}
	void BattleStart() {
		HxSingleMono<PVEController>.Ins.BattleReady();
		// Both sides share WhenRoundOver, so whichever team falls first triggers CheckResult.
		HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
		HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
		HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(new Evn.Call(CheckResult));
		HxSingleMono<PVEController>.Ins.BattleAction();
	}
	public void CheckResult() {
		// Clearing the queue first drops any leftover steps, so the new round or wave queue starts
		// from its own first step.
		this.CallSystem.Clear();
		HxSingleMono<PVEController>.Ins.WaitForCheckResult();
		// Player defeat is checked first, so if both sides are down the result is Lose.
		if(!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive()) {
			Debug.Log("Player is not exist, lose");
			this.DelaySystem.Add(new Echo.Msg(Lose),1f);
			return;
		}
		if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive()){
			Debug.Log("Enemy is exist");
			// Another round is queued only while RoundManager is below its limit. At the limit, an
			// enemy that is still alive also means Lose.
			if (!HxSingleMono<RoundManager>.Ins.IsMax()){
				HxSingleMono<YoYo>.Ins.NextTutorial();
				HxSingleMono<PVEController>.Ins.DrawCard(3);
				NewRoundProgress();
			}else{
				Debug.Log("Round limit");
				DelaySystem.Add(new Echo.Msg(Lose),1f);
			}
		}else{
			// The enemy side has fallen: player cards are reset and three are drawn, then NewWave
			// runs after a delay of 1. NewWave clears the old enemies and queues the wave steps.
			// If EnemyMonsterBorn then finds no enemy, the battle ends in Win.
			HxSingleMono<PVEController>.Ins.User.DeleteAll();
			HxSingleton<ENCardManager>.Ins.ClearPresent();
			HxSingleton<ENCardManager>.Ins.ENCardReady();
			HxSingleMono<PVEController>.Ins.pusher.ENLock();
			HxSingleMono<PVEController>.Ins.DrawCard(3);
			DelaySystem.Add(new Echo.Msg(NewWave),1f);
		}
	}
	void NewWave() {
		HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
		NewWaveProgress();
	}
	void Win() {
		HxSingleMono<TimerScaler>.Ins.Clear();
		HxSingleton<Stage>.Ins.PVEBattleOver(true,3);
		HxSingleMono<RocketTeamFly>.Ins.Ready();
	}
	void Lose() {
		Debug.Log("Battle,Lose");
		HxSingleMono<TimerScaler>.Ins.Clear();
		HxSingleton<Stage>.Ins.PVEBattleOver(false,1);
		HxSingleMono<RocketTeamFly>.Ins.Ready();
	}
	public void NextStep() {
		// Steps move the queue forward here, either directly or through a callback or a delay.
		// BattleStart does not call it and leaves CheckResult to queue further steps.
		this.CallSystem.Go();
	}
}
