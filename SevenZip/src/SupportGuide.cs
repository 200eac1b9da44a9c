/*
 * Runs the support tutorial battle as a queue of steps on CallSystem, started once the fight scene
 * finishes loading. Each step moves the queue forward through NextStep, either directly, as a
 * callback from the master show, monster launch or camera move, or after a delay on DelaySystem,
 * which Update reads unless paused. TimerScaler is brought online after the intro and cleared at
 * Win or Lose. CheckResult decides among a new round, a new wave and the battle end.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

public class SupportGuide : HxSingleMono<SupportGuide>{
	//戰鬥教學
	public PetMaker.TYPE PetType;
	public Probe CallSystem=new Probe();
	public Echo DelaySystem=new Echo(Echo.THREAD.Single);
	/// <summary>
	/// Pause stops only DelaySystem reads; steps that move forward through direct calls or
	/// callbacks still run.
	/// </summary>
	private bool ifPause;
	private void Start(){
		HxSingleton<ApplyServer>.Ins.SendApply(PetType);
		GameUI_CallBack.Instance.openFightSceneOverCallBack+=LoadOver;
	}
	private void Update() {
		if(this.ifPause) return;
		this.DelaySystem.Read();
	}
	public void Pause(){
		this.ifPause=true;
	}
	public void Continue(){
		this.ifPause=false;
	}
	void LoadOver() {
		// LoadOver unsubscribes itself on its first call, so InitProgress runs once for each
		// subscription.
		GameUI_CallBack.Instance.openFightSceneOverCallBack-=LoadOver;
		InitProgress();
	}
	public void InitProgress() {
		CallSystem.Add(new Probe.Msg(MakeStartLand));
		CallSystem.Add(new Probe.Msg(PlayMasterShow));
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
		// The battle starts on land 3. EnemyMonsterBorn builds land 1 once an enemy spawns.
		HxSingleMono<LandController>.Ins.Create(3);
		NextStep();
	}
	void PlayMasterShow(){
		HxSingleMono<Camera3D>.Ins.Close();
		// NextStep must be linked before ShowReady is called, because ShowReady fires OverCall
		// inside the same call and linking afterwards would stall the queue.
		HxSingleMono<MasterShow>.Ins.OverCall.TempLink(new Evn.Call(NextStep));
		HxSingleMono<MasterShow>.Ins.ShowReady();
	}
	void MasterShowOver(){
		// This guide calls Online, where the PVE guide calls FirstOnline.
		HxSingleMono<TimerScaler>.Ins.Online();
		HxSingleMono<Camera3D>.Ins.Open();
		HxSingleMono<Camera3D>.Ins.OpMode(0);
		NextStep();
	}
	void PlayerMonsterBorn(){//玩家寵物出生
		HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
		HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
		HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();
		HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();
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
		if(HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(this.PetType)){
			HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation();
			// Land 1 is built after the enemy spawns, and the battle area is moved to its anchor,
			// so the enemy launches on the new land.
			HxSingleMono<LandController>.Ins.Create(1);
			HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
			HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(new Evn.Call(NextStep));
			HxSingleMono<PVEController>.Ins.WashCard();
			HxSingleMono<RoundManager>.Ins.NewWave();
		}else{
			// With no enemy left to spawn, the queue stops here and Win follows after a delay of
			// 1.
			DelaySystem.Add(new Echo.Msg(Win),1f);
		}
	}
	void SearchEnemyMonster() {
		// The queue moves forward when the camera reaches the land anchor, through the NextStep
		// callback. PushLine starts right after the move is requested.
		HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, new Evn.Call(NextStep));
		HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
	}
	void SearchEnemyOver() {
		HxSingleMono<Camera3D>.Ins.ContactMode(0);
		NextStep();
	}
	void RoundReport() {//回合開始報告
		HxSingleMono<RoundStart>.Ins.Open();
		DelaySystem.Add(new Echo.Msg(NextStep),1f);;
	}
	void BattleReady() {
		// NextStep fires after a delay of 0.5, which gives the camera's battle mode and the
		// unlocked pusher time before BattleStart.
		DelaySystem.Add(new Echo.Msg(NextStep),0.5f);
		HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
		HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
	}
	void BattleStart() {
		HxSingleMono<PVEController>.Ins.BattleReady();
		HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
		// Both sides share WhenRoundOver, so whichever team falls first triggers CheckResult.
		HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
		HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(new Evn.Call(CheckResult));
		HxSingleMono<PVEController>.Ins.BattleAction();
	}
	public void CheckResult() {
		// Clearing the queue first drops any leftover steps before a new round or wave is queued.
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
			// A new round is queued only while RoundManager is below its limit; at the limit, an
			// enemy that is still alive means Lose.
			if (!HxSingleMono<RoundManager>.Ins.IsMax()){
				HxSingleMono<PVEController>.Ins.DrawCard(3);
				NewRoundProgress();
			}else{
				Debug.Log("Round limit");
				DelaySystem.Add(new Echo.Msg(Lose),1f);
			}
		}else{
			// The enemy side has fallen: cards are reset and three are drawn, then NewWave clears
			// the old enemies and queues the wave steps after a delay of 1.
			HxSingleMono<PVEController>.Ins.User.DeleteAll();
			HxSingleton<ENCardManager>.Ins.ClearPresent();
			HxSingleton<ENCardManager>.Ins.ENCardReady();
			HxSingleMono<PVEController>.Ins.DrawCard(3);
			DelaySystem.Add(new Echo.Msg(NewWave),1f);
		}
	}
	void NewWave() {
		HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
		NewWaveProgress();
	}
	void Win() {
		// TimerScaler is cleared before the result is reported, undoing the Online call made after
		// the intro.
		HxSingleMono<TimerScaler>.Ins.Clear();
		HxSingleton<Stage>.Ins.PVEBattleOver(true,3);
		HxSingleMono<RewardManager>.Ins.Open();
	}
	void Lose() {
		Debug.Log("Battle,Lose");
		HxSingleMono<TimerScaler>.Ins.Clear();
		// Win and Lose both pass 3 and open RewardManager; only the bool differs.
		HxSingleton<Stage>.Ins.PVEBattleOver(false,3);
		HxSingleMono<RewardManager>.Ins.Open();
	}
	void NextStep() {
		this.CallSystem.Go();
	}

}
