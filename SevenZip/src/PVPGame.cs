/*
 * Drives the PVP battle as a chain of steps queued in the Probe CallSystem, where a step continues
 * the chain by calling NextStep directly or through a callback or an Echo delay. Start sends an
 * apply request and waits for the fight scene callback before queuing land, spawns, round report
 * and battle start. CheckResult then picks a loss, another round or a new enemy wave, with timed
 * steps run by DelaySystem, which is polled in Update.
 */
using UnityEngine;

//在PVP戰鬥中, 劇情流程
//Monster生成戰鬥
public class PVPGame : HxSingleMono<PVPGame>
{
    public PetMaker.TYPE PetType;
	public Probe CallSystem = new Probe();
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);
	
	void Start () 
	{
		
        HxSingleton<ApplyServer>.Ins.SendApply(PetType);
		GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
	}
	
	void Update () 
	{
	    DelaySystem.Read();
	}
	
	private void LoadOver()
    {
		// Unsubscribes first so the setup runs once even if the scene callback fires again.
		GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
		InitProgress();
    }
	
	public void InitProgress()
	{
		CallSystem.Add(new Probe.Msg(MakeStartLand));
		CallSystem.Add(new Probe.Msg(PlayerMonsterBorn));
		CallSystem.Add(new Probe.Msg(PlayerMonsterBornOver));
		CallSystem.Add(new Probe.Msg(EnemyMonsterBorn));
		CallSystem.Add(new Probe.Msg(RoundReport));
		CallSystem.Add(new Probe.Msg(BattleReady));
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	
	public void NewRoundProgress()
	{
		CallSystem.Add(new Probe.Msg(BattleReady));
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	
	public void NewWaveProgress()
	{
		CallSystem.Add(new Probe.Msg(EnemyMonsterBorn));
		CallSystem.Add(new Probe.Msg(SearchEnemyMonster));
		CallSystem.Add(new Probe.Msg(SearchEnemyOver));
		CallSystem.Add(new Probe.Msg(RoundReport));
		CallSystem.Add(new Probe.Msg(BattleReady));
		CallSystem.Add(new Probe.Msg(BattleStart));
		NextStep();
	}
	
	//劇情
	//PVP創造場地
	private void MakeStartLand()
	{
		LandController.Ins.SingleLand();
		NextStep();
	}
	
	//PVE劇情開頭
	private void PlayMasterShow()
	{
		Camera3D.Ins.Close();
        MasterShow.Ins.OverCall.TempLink(NextStep);
        MasterShow.Ins.ShowReady();
	}
	
	private void MasterShowOver()
	{
		TimerScaler.Ins.Online();
		Camera3D.Ins.Open();
		Camera3D.Ins.OpMode(0F);
		NextStep();
	}
	
	//我方Monster出生
	private void PlayerMonsterBorn()
	{
        BGM.Ins.Play("Boss_BGM");
		Camera3D.Ins.LocatTo(LandController.Ins.BATTLELAND.PathAnchor.position);
        BattleArea.Ins.SetTo(LandController.Ins.BATTLELAND.PathAnchor.position);		
		BattleArea.Ins.PLAYER.MonsterBorn();	
        BattleMonster.Ins.PLAYER.PVPFormation();
		BattleArea.Ins.PLAYER.RegisterSkill();
		BattleArea.Ins.PLAYER.MonsterLaunch(NextStep);		
	}
	
	//我方Monster出生結束
	private void PlayerMonsterBornOver()
	{
		ENCardManager.Ins.ENCardReady();
		Camera3D.Ins.ContactMode(0F);
		NextStep();
	}
	
	//敵方Monster出生
	private void EnemyMonsterBorn()
	{		
        BattleArea.Ins.SetTo(LandController.Ins.BATTLELAND.PathAnchor.position);	
		// When MonsterBorn returns false, the chain stops and Win runs after a one-second delay.
		if(BattleArea.Ins.ENEMY.MonsterBorn(PetType))
		{
			BattleMonster.Ins.ENEMY.PVPFormation();
			BattleArea.Ins.ENEMY.MonsterLaunch(NextStep);				
			RoundManager.Ins.NewWave();
		}
		else
		{			
			DelaySystem.Add(new Echo.Msg(Win), 1);
		}		
	}
	
	//聳召Enemy
	private void SearchEnemyMonster()
	{
		Camera3D.Ins.MoveTo(LandController.Ins.BATTLELAND.PathAnchor.position, NextStep);
		
		BattleArea.Ins.PLAYER.PushLine();				
	}
	
	//聳召結束
	private void SearchEnemyOver()
	{
		Camera3D.Ins.ContactMode(0F);
		NextStep();
	}
	
	//回合訊息報告
	private void RoundReport()
	{
		RoundStart.Ins.Open();
		DelaySystem.Add(new Echo.Msg(NextStep), 1.5F);
	}
	
	//PVE戰鬥報告
	private void BattleReady()
	{		
		Camera3D.Ins.BattleMode(0.2F);
		DelaySystem.Add(new Echo.Msg(NextStep), 0.5F);
	}
	
	private void BattleStart()
	{		
		
		PVPController.Ins.BattleReady();
		
		// Both sides share the controller's round-over event, so a wiped-out side ends the round
		// the same way as emptied action queues.
		BattleArea.Ins.PLAYER.WhenAllMemberDown = PVPController.Ins.WhenRoundOver;
		BattleArea.Ins.ENEMY.WhenAllMemberDown  = PVPController.Ins.WhenRoundOver;
		
		// CheckResult is linked before the first BattleAction, so the round-over event already has
		// a handler when the queues run out.
		PVPController.Ins.WhenRoundOver.TempLink(CheckResult);
		PVPController.Ins.BattleAction();				
	}
	
	public void CheckResult()
	{
		// Pending steps are dropped and both action queues emptied before branching, so the next
		// phase starts from an empty queue.
		CallSystem.Clear();
		PVPController.Ins.WaitForCheckResult();
		// A wiped-out player loses. A living enemy means another round until RoundManager reports
		// the limit, then a loss. Otherwise energy cards are reset and a new wave follows after
		// one second.
		if(!BattleArea.Ins.PLAYER.IsAlive())
		{
			DelaySystem.Add(new Echo.Msg(Lose), 1);
		}
		else if(BattleArea.Ins.ENEMY.IsAlive())
		{
			if(!RoundManager.Ins.IsMax())
			{
				NewRoundProgress();
			}
			else
			{
				Debug.Log("Round limit");
				DelaySystem.Add(new Echo.Msg(Lose), 1);
			}			
		}
		else
		{			
			ENCardManager.Ins.ClearPresent();			
			ENCardManager.Ins.ENCardReady();
			DelaySystem.Add(new Echo.Msg(NewWave), 1);
		}
	}
	
	private void NewWave()
	{
		BattleMonster.Ins.ClearEnemyMonster();
		NewWaveProgress();
	}
	
	private void Win()
	{
		TimerScaler.Ins.Clear();
		Stage.Ins.PVPBattleOver(true);
	}
	
	private void Lose()
	{
		TimerScaler.Ins.Clear();
		Stage.Ins.PVPBattleOver(false);
	}
	
	private void NextStep()
	{
		CallSystem.Go();
	}
}
