/*
 * Runs a PVE match as a chain of CallSystem steps, which starts once the fight scene reports it
 * has loaded. Steps pass control on through NextStep, directly, as a completion callback, or via
 * DelaySystem, which Update reads each frame. PVEScore starts once the player team is placed, and
 * CheckResult scores each finished round. It then ends the match, adds a round, or starts a new
 * wave. Win reports the final score to Stage.
 */
using UnityEngine;

public class PVEGame : MonoBehaviour
{
		public PetMaker.TYPE PetType;
		public Probe CallSystem = new Probe();
		public Echo DelaySystem = new Echo(Echo.THREAD.Single);

		void Start()
		{
				// No apply request is sent, and setup waits for the scene-loaded callback.
				GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
		}

		void Update()
		{
				DelaySystem.Read();
		}
	
		void LoadOver()
		{
				GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
		
				InitProgress();
		}
	
		public void InitProgress()
		{
				CallSystem.Add(new Probe.Msg(MakeStartLand));
				
				// The master show plays only at player level 5 or below outside emergency mode:
				// level 5 plays it, level 6 skips it.
				if(GamePlayer.Instance.data.playerLevel <= 5 && !HxSingleton<HxIO>.Ins.IsEmergency)
				{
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
	
		void MakeStartLand()
		{
				HxSingleMono<LandController>.Ins.Create(3);
				NextStep();
		}
	
		void PlayMasterShow()
		{
				HxSingleMono<Camera3D>.Ins.Close();
				HxSingleMono<MasterShow>.Ins.OverCall.TempLink(NextStep);
				HxSingleMono<MasterShow>.Ins.ShowReady();
		}
	
		void MasterShowOver()
		{
				HxSingleMono<TimerScaler>.Ins.Online();
				// Music starts when the show ends or, if the show was skipped, right after the
				// land is built.
				HxSingleMono<BGM>.Ins.Play("PVE_Main_BGM");
				HxSingleMono<Camera3D>.Ins.Open();
				HxSingleMono<Camera3D>.Ins.OpMode(0F);
				NextStep();
		}
	
		void PlayerMonsterBorn()
		{
				HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
			
				HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
				HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();
				
				HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();
				HxSingleMono<BattleArea>.Ins.PLAYER.RegisterSkill();
				HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(NextStep);
		}
	
	
		void PlayerMonsterBornOver()
		{
				HxSingleton<ENCardManager>.Ins.ENCardReady();
				HxSingleMono<PVEController>.Ins.pusher.ENLock();
				HxSingleMono<PVEController>.Ins.DrawCard(3);
				// Scoring starts here. CheckResult's MakeScore and Win's FinalScore rely on it.
				HxSingleMono<PVEScore>.Ins.StartScore();
				NextStep();
		}
	
		void EnemyMonsterBorn()
		{
				// A false return queues Win with value 1 and skips NextStep, which ends the step
				// chain.
				if (!HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType))
				{
						DelaySystem.Add(new Echo.Msg(Win), new float[1] { 1 });
						return;
				}
			
				HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation( );
				HxSingleMono<LandController>.Ins.Create(1);
				HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
				HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);
			
				// WashCard and NewWave run in this call. The chain resumes only through the launch
				// callback.
				HxSingleMono<PVEController>.Ins.WashCard();
			
				HxSingleMono<RoundManager>.Ins.NewWave();
		}
	
		void SearchEnemyMonster()
		{
				// NextStep is the camera move's completion callback, and PushLine is called right
				// away.
				HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, NextStep);
				HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
		}
	
		void SearchEnemyOver()
		{
				HxSingleMono<Camera3D>.Ins.ContactMode( 0F );
				NextStep( );
		}
	
		void RoundReport()
		{
				// A boss wave opens BossShow and waits with value 5. A normal wave shows
				// RoundStart and waits with value 1.
				if (HxSingleMono<BattleArea>.Ins.ENEMY.CheckBossType())
				{
						HxSingleMono<BossShow>.Ins.Open(HxSingleMono<BattleArea>.Ins.ENEMY.CurrentBoss);
						DelaySystem.Add(new Echo.Msg(NextStep), new float[1] { 5f });
						return;
				}
			
				HxSingleMono<RoundStart>.Ins.Open();
				DelaySystem.Add(new Echo.Msg(NextStep), new float[1] { 1 });
		}
	
		void BattleReady()
		{
				// BattleStart follows through DelaySystem with value 0.5.
				DelaySystem.Add(new Echo.Msg(NextStep),new float[1] {0.5f});
				HxSingleMono<Camera3D>.Ins.BattleMode(0.2F);
				HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
		}
	
		void BattleStart()
		{
				HxSingleMono<PVEController>.Ins.BattleReady();
				// A team being wiped out leads to BeforeCheckResult, and the round end leads to
				// CheckResult.
				HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown.TempLink(BeforeCheckResult);
				HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown.TempLink(BeforeCheckResult);
				HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(CheckResult);
				HxSingleMono<PVEController>.Ins.BattleAction();
		}
	
		public void BeforeCheckResult()
		{
				
				HxSingleMono<PVEController>.Ins.WaitForCheckResult();
		}
	
		public void CheckResult()
		{
				// Clears leftover steps before scoring the round and choosing the next branch.
				CallSystem.Clear();
				HxSingleMono<PVEScore>.Ins.MakeScore();
				// Player defeat is tested first, so if both teams are down the match is lost.
				if (!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())
				{
						DelaySystem.Add(new Echo.Msg(Lose), new float[1] { 1f });
						return;
				}
			
				if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive())
				{
						// Below the round maximum, three cards are drawn and another round begins.
						// At the maximum, the match is lost.
						if (!HxSingleMono<RoundManager>.Ins.IsMax())
						{
								
								HxSingleMono<PVEController>.Ins.DrawCard(3);
								NewRoundProgress();
						}
						else
						{
								DelaySystem.Add(new Echo.Msg(Lose), new float[1] { 1f });
						}
				}
				else
				{
						// If the enemy is cleared, the board is reset for the next wave, and
						// NewWaveProgress is queued with value 1.
						HxSingleMono<PVEController>.Ins.User.DeleteAll();
						HxSingleMono<BattleArea>.Ins.PLAYER.Recovery();
						HxSingleton<ENCardManager>.Ins.ClearPresent();
						HxSingleton<ENCardManager>.Ins.ENCardReady();
						HxSingleMono<PVEController>.Ins.pusher.ENLock();
						HxSingleMono<PVEController>.Ins.DrawCard(3);
						HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
						DelaySystem.Add(new Echo.Msg(NewWaveProgress), new float[1] { 1f });
				}
		}
	
		void Win()
		{
				HxSingleMono<TimerScaler>.Ins.Clear();
				// Win reports FinalScore, while Lose reports 0.
				HxSingleton<Stage>.Ins.PVEBattleOver(true, HxSingleMono<PVEScore>.Ins.FinalScore());
				HxSingleMono<RewardManager>.Ins.Open();
		}
	
		void Lose()
		{
				Debug.Log("Battle,Lose");
				HxSingleMono<TimerScaler>.Ins.Clear();
				HxSingleton<Stage>.Ins.PVEBattleOver(false, 0);
				HxSingleMono<RewardManager>.Ins.Open();
		}
	
		/// <summary>
		/// This is the only call that advances CallSystem, and every step must lead here.
		/// </summary>
		void NextStep()
		{
				CallSystem.Go();
		}
}
