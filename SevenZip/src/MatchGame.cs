/*
 * Runs one match as a chain of steps. Start sends an apply request with PetType and waits for the
 * fight-scene-loaded callback. LoadOver then plays music and has InitProgress fill CallSystem and
 * start it. Each step passes control on through NextStep: it calls it directly, passes it as a
 * completion callback, or queues it on DelaySystem, which Update reads each frame. BattleStart
 * links the round hooks so CheckResult runs when a round ends. CheckResult clears leftover steps
 * and then either ends the match or queues a new round or a new wave.
 */
using UnityEngine;

public class MatchGame : MonoBehaviour
{
		public PetMaker.TYPE PetType;
		public Probe CallSystem = new Probe();
		public Echo DelaySystem = new Echo(Echo.THREAD.Single);




		void Start()
		{
				HxSingleton<ApplyServer>.Ins.SendApply(PetType);
				// LoadOver unsubscribes itself, so the setup runs once per subscription.
				GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
		}

		void Update()
		{
				DelaySystem.Read();
		}

		void LoadOver()
		{
				GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;

				HxSingleMono<BGM>.Ins.Play("PVE_Main_BGM");
				InitProgress();
		}

		public void InitProgress()
		{
				CallSystem.Add(new Probe.Msg(MakeStartLand));

				// Emergency mode skips the master show step. MasterShowOver is queued either way.
				if (!HxSingleton<HxIO>.Ins.IsEmergency) {
						CallSystem.Add (new Probe.Msg (PlayMasterShow));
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
		/// <summary>
		/// Queues only the battle steps, for another round against the enemy already on the field.
		/// </summary>
		public void NewRoundProgress()
		{
				CallSystem.Add(new Probe.Msg(BattleReady));
				CallSystem.Add(new Probe.Msg(BattleStart));

				NextStep();
		}

		/// <summary>
		/// Queues the steps from enemy spawn onward, for the wave after the current enemy team was
		/// cleared.
		/// </summary>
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
				// Builds land with argument 3. Each wave's EnemyMonsterBorn later calls Create(1).
				HxSingleMono<LandController>.Ins.Create(3);
				NextStep();
		}

		void PlayMasterShow()
		{
				HxSingleMono<Camera3D>.Ins.Close();
				// NextStep is linked to the show's finish hook, so the chain resumes from there
				// rather than from this method.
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
				// The chain continues only when the launch calls NextStep back.
				HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(NextStep);
		}


		void PlayerMonsterBornOver()
		{
				HxSingleton<ENCardManager>.Ins.ENCardReady();
				HxSingleMono<PVEController>.Ins.pusher.ENLock();
				HxSingleMono<PVEController>.Ins.DrawCard(3);
				HxSingleMono<PVEScore>.Ins.StartScore();
				NextStep();
		}


		void EnemyMonsterBorn()
		{
				// When MonsterBorn returns false, Win is queued with value 1 and NextStep is never
				// called, so the chain stops here.
				if (!HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType))
				{
						DelaySystem.Add(new Echo.Msg(Win), new float[1] { 1 });
						return;
				}

				HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation( );
				HxSingleMono<LandController>.Ins.Create(1);
				HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
				// The chain resumes through this launch callback. WashCard and NewWave are called
				// in this same call, not through the callback.
				HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);

				HxSingleMono<PVEController>.Ins.WashCard();

				HxSingleMono<RoundManager>.Ins.NewWave();
		}

		void SearchEnemyMonster()
		{
				// NextStep is the camera move's completion callback. PushLine is called right away
				// in this same call.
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
				// A boss wave opens BossShow and queues NextStep with value 5. A normal wave shows
				// RoundStart and queues it with value 1.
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
				// BattleStart is reached through DelaySystem with value 0.5. The camera and pusher
				// calls below still run in this call.
				DelaySystem.Add(new Echo.Msg(NextStep),new float[1] {0.5f});
				HxSingleMono<Camera3D>.Ins.BattleMode(0.2F);
				HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
		}

		void BattleStart()
		{
				HxSingleMono<PVEController>.Ins.BattleReady();
				// Either team's all-down hook leads to BeforeCheckResult. CheckResult is linked to
				// the round-over hook instead.
				HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown.TempLink(BeforeCheckResult);
				HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown.TempLink(BeforeCheckResult);
				HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(CheckResult);
				HxSingleMono<PVEController>.Ins.BattleAction();
		}

		public void BeforeCheckResult()
		{
				Debug.Log("BeforeCheckResult");
				HxSingleMono<PVEController>.Ins.WaitForCheckResult();
		}

		public void CheckResult()
		{
				// Drops any queued steps, so the branch below alone decides what follows.
				CallSystem.Clear();
				HxSingleMono<PVEScore>.Ins.MakeScore();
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

						// If the enemy still stands, another round begins with three new cards
						// while RoundManager is below its maximum. Otherwise the match is lost.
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
						// If the enemy is cleared, the user's cards are deleted, the player team
						// recovers, EN cards reset and three are drawn. The old enemy is removed,
						// and NewWaveProgress is queued with value 1.
						HxSingleMono<PVEController>.Ins.User.DeleteAll();
					    HxSingleMono<BattleArea>.Ins.PLAYER.Recovery();

						HxSingleton<ENCardManager>.Ins.ClearPresent();
						HxSingleton<ENCardManager>.Ins.ENCardReady();
						HxSingleMono<PVEController>.Ins.pusher.ENLock();
						HxSingleMono<PVEController>.Ins.DrawCard(3);
						HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
					
						HxSingleMono<Camera3D>.Ins.SearchMode(0F);
					
						DelaySystem.Add(new Echo.Msg(NewWaveProgress), new float[1] { 1f });
				}
		}

		void Win()
		{
				HxSingleMono<TimerScaler>.Ins.Clear();
				HxSingleton<Stage>.Ins.FlashyMatchOver(true);
				HxSingleMono<RewardManager>.Ins.Open();

		}

		void Lose()
		{
				Debug.Log("Battle,Lose");
				HxSingleMono<TimerScaler>.Ins.Clear();
				HxSingleton<Stage>.Ins.FlashyMatchOver(false);
				HxSingleMono<RewardManager>.Ins.Open();
		}

		/// <summary>
		/// This is the only call that advances CallSystem. Every step must lead here, or the chain
		/// halts.
		/// </summary>
		void NextStep()
		{
				CallSystem.Go();
		}
}
