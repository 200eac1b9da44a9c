/*
 * Runs a boss-battle match as a chain of CallSystem steps, which starts once the fight scene
 * reports it has loaded. Steps pass control on through NextStep, directly, as a completion
 * callback, or via DelaySystem, which Update reads each frame. CheckResult, linked to the
 * round-over hook, clears leftover steps and then ends the match, adds a round, or starts a new
 * wave. The outcome goes to Stage.PVBBattleOver together with PVBScore's lost-HP figure.
 */
using UnityEngine;

public class PVBGame : MonoBehaviour
{
		public PetMaker.TYPE PetType;
		public Probe CallSystem = new Probe();
		public Echo DelaySystem = new Echo(Echo.THREAD.Single);

		void Start()
		{
				HxSingleton<ApplyServer>.Ins.SendApply(PetType);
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
	
		/// <summary>
		/// No master show steps are queued, so the chain goes straight from the land to the player
		/// team.
		/// </summary>
		public void InitProgress()
		{
				CallSystem.Add(new Probe.Msg(MakeStartLand));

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
				// Builds land with 3 and a fixed string. Each wave's EnemyMonsterBorn rebuilds it
				// with 1 and the same string.
				HxSingleMono<LandController>.Ins.CreateLand(3,"CJ1006");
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
			
				HxSingleton<BattleMonster>.Ins.ENEMY.PVBFormation( );
				HxSingleMono<LandController>.Ins.CreateLand(1,"CJ1006");
				HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
				HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);
			
				HxSingleMono<PVEController>.Ins.WashCard();
			
				// PVBMode, NewWave and EnemyMaxHp run in this same call, apart from the launch
				// callback. EnemyMaxHp pairs with the EnemyLostHp read in Win and Lose.
				HxSingleMono<BattleArea>.Ins.ENEMY.PVBMode();
				HxSingleMono<RoundManager>.Ins.NewWave();
				
				HxSingleMono<PVBScore>.Ins.EnemyMaxHp();
		}
	
		void SearchEnemyMonster()
		{
				HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, NextStep);
				HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
		}
	
		void SearchEnemyOver()
		{
				HxSingleMono<Camera3D>.Ins.ContactMode( 0F );
			
				// NextStep is queued with value 0.2 rather than called directly.
				DelaySystem.Add(new Echo.Msg(NextStep), new float[1] { 0.2f });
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
				DelaySystem.Add(new Echo.Msg(NextStep),new float[1] {0.5f});
				HxSingleMono<Camera3D>.Ins.BattleMode(0.2F);
				HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
		}
	
		void BattleStart()
		{
				HxSingleMono<PVEController>.Ins.BattleReady();
				// Both teams' all-down hooks are replaced by the round-over hook before
				// CheckResult is linked to it. No separate team-down handler is attached.
				HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
				HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
				HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(CheckResult);
				HxSingleMono<PVEController>.Ins.BattleAction();
		}
	
		public void CheckResult()
		{
				CallSystem.Clear();
				// WaitForCheckResult is called here, at the start of the check itself.
				HxSingleMono<PVEController>.Ins.WaitForCheckResult();
				
				// Player defeat is tested first, so if both teams are down the match is lost.
				if (!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())
				{
						Debug.Log("Player is not exist, lose");
						DelaySystem.Add(new Echo.Msg(Lose), new float[1] { 1f });
						return;
				}
			
				if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive())
				{
						Debug.Log("Enemy is exist");
					
						// If the enemy still stands, a new round with three cards begins below the
						// round maximum. Otherwise the match is lost.
						if (!HxSingleMono<RoundManager>.Ins.IsMax())
						{
								HxSingleMono<PVEController>.Ins.DrawCard(3);
								NewRoundProgress();
						}
						else
						{
								Debug.Log("Round limit");
								DelaySystem.Add(new Echo.Msg(Lose), new float[1] { 1f });
						}
				}
				else
				{
						// If the enemy is cleared, user cards are deleted, EN cards reset and
						// three are drawn. Removing the enemy waits for NewWave, queued with value
						// 1.
						HxSingleMono<PVEController>.Ins.User.DeleteAll();
					
						HxSingleton<ENCardManager>.Ins.ClearPresent();
						HxSingleton<ENCardManager>.Ins.ENCardReady();
						HxSingleMono<PVEController>.Ins.DrawCard(3);
						DelaySystem.Add(new Echo.Msg(NewWave), new float[1] { 1f });
				}
		}
	
		void NewWave()
		{
				// Removes the beaten enemy before the wave steps spawn the next one.
				HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
				NewWaveProgress();
		}
	
		void Win()
		{
				HxSingleMono<TimerScaler>.Ins.Clear();
				// Win and Lose both pass the outcome with EnemyLostHp, and neither opens a reward
				// screen.
				HxSingleton<Stage>.Ins.PVBBattleOver(true,HxSingleMono<PVBScore>.Ins.EnemyLostHp());
		}
	
		void Lose()
		{
				Debug.Log("Battle,Lose");
				HxSingleMono<TimerScaler>.Ins.Clear();
				HxSingleton<Stage>.Ins.PVBBattleOver(false,HxSingleMono<PVBScore>.Ins.EnemyLostHp());
		}
	
		/// <summary>
		/// This is the only call that advances CallSystem, and every step must lead here.
		/// </summary>
		void NextStep()
		{
				CallSystem.Go();
		}
}
