
/*
 * Drives one boss battle as a chain of steps queued into CallSystem. Each step advances the chain
 * by calling NextStep, either directly, through a completion callback such as MonsterLaunch or
 * Camera3D.MoveTo, or after a delay placed in DelaySystem, which Update reads every frame. Start
 * sends the apply request for PetType and waits for the fight scene to finish loading before
 * InitProgress queues the opening sequence. When a round ends, CheckResult clears the queue and
 * picks a loss, another round or the next enemy wave. Win and Lose hand the outcome and the
 * enemy's lost HP to Stage.
 */
using UnityEngine;


public class BossGame : MonoBehaviour 
{
    /// <summary>
    /// Sent with the apply request and passed to ENEMY.MonsterBorn, so it decides which enemy is
    /// spawned.
    /// </summary>
    public PetMaker.TYPE PetType;
    public Probe CallSystem = new Probe();
    /// <summary>
    /// Update calls Read every frame, and the delayed steps added below rely on that.
    /// </summary>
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
        // Unsubscribing first keeps a later scene-load callback from queuing the opening sequence
        // a second time.
        GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
        InitProgress();
    }
    /// <summary>
    /// The queue order is the battle order: land, player spawn, card setup, enemy spawn, camera
    /// approach, announcement, then the round itself.
    /// </summary>
    public void InitProgress()
    {
        CallSystem.Add(MakeStartLand);
        CallSystem.Add(PlayerMonsterBorn);
        CallSystem.Add(PlayerMonsterBornOver);
        CallSystem.Add(EnemyMonsterBorn);
        CallSystem.Add(SearchEnemyMonster);
        CallSystem.Add(SearchEnemyOver);
        CallSystem.Add(RoundReport);
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
    /// <summary>
    /// Used between rounds of the same wave, so only the ready and start steps are queued.
    /// </summary>
    public void NewRoundProgress()
    {
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
    /// <summary>
    /// Used after a wave is cleared: the land and player steps are skipped, and enemies respawn
    /// before the round.
    /// </summary>
    public void NewWaveProgress()
    {
        CallSystem.Add(EnemyMonsterBorn);
        CallSystem.Add(SearchEnemyMonster);
        CallSystem.Add(SearchEnemyOver);
        CallSystem.Add(RoundReport);
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }

    void MakeStartLand()
    {
        HxSingleMono<LandController>.Ins.CreateLand(3, "CJ1006");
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
        HxSingleMono<Camera3D>.Ins.OpMode(0);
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
        // A false return means no enemy was spawned, and Win is scheduled one second later
        // instead. NextStep is not called on that branch, so the remaining queued steps do not
        // run.
        if (HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType))
        {                    
            HxSingleton<BattleMonster>.Ins.ENEMY.PVBFormation();  
            HxSingleMono<LandController>.Ins.CreateLand(1, "CJ1006");
            HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
            HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);
            HxSingleMono<PVEController>.Ins.WashCard();
            HxSingleMono<BattleArea>.Ins.ENEMY.PVBMode();  
            HxSingleMono<RoundManager>.Ins.NewWave();    
            HxSingleMono<PvBossScore>.Ins.EnemyMaxHp();  
        }
        else
        {
            DelaySystem.Add(Win,1);
        }
    }
    void SearchEnemyMonster()
    {
        
        // NextStep is the camera move's completion callback, so SearchEnemyOver waits until the
        // camera reaches the land's anchor.
        HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, NextStep);
        HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
        
    }
    void SearchEnemyOver()
    {
        HxSingleMono<Camera3D>.Ins.ContactMode(0);
        DelaySystem.Add(NextStep, 0.2f);
    }
    void RoundReport()
    {
        // A boss wave gets a five-second BossShow intro; any other wave gets a one-second
        // RoundStart banner before the chain moves on.
        if (HxSingleMono<BattleArea>.Ins.ENEMY.CheckBossType())
        {
            HxSingleMono<BossShow>.Ins.Open(HxSingleMono<BattleArea>.Ins.ENEMY.CurrentBoss);
            DelaySystem.Add(NextStep, 5);
        }
        else
        {
            HxSingleMono<RoundStart>.Ins.Open();
            DelaySystem.Add(NextStep, 1);
        }      
    }    
    void BattleReady()
    {
        DelaySystem.Add(NextStep, 0.5f);
        HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
        HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
    }
    void BattleStart()
    {
        HxSingleMono<PVEController>.Ins.BattleReady();
        // Both sides report being wiped out to the same WhenRoundOver, and CheckResult is linked
        // to it, so whichever side falls first ends the round.
        HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(CheckResult);
        HxSingleMono<PVEController>.Ins.BattleAction();
    }

    public void CheckResult()
    {
        // Leftover queued steps are dropped, so the sequence chosen below starts from an empty
        // queue.
        CallSystem.Clear();
        HxSingleMono<PVEController>.Ins.WaitForCheckResult();
            if (!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())  //自己死亡，遊戲結束
            {
                Debug.Log("Player is not exist, lose");       
                DelaySystem.Add(Lose, 1);
            }
            else
            {
                if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive()) //要是對手沒死
                {
                    Debug.Log("Enemy is exist");
                    // Another round is only allowed while RoundManager has not reached its limit;
                    // reaching it counts as a loss.
                    if (!HxSingleMono<RoundManager>.Ins.IsMax())
                    {         
                        HxSingleMono<PVEController>.Ins.DrawCard(3);
                        NewRoundProgress();    
                    }
                    else
                    {
                        Debug.Log("Round limit");
                        DelaySystem.Add(Lose, 1);
                    }
                              
                }
                else  //對手死亡，出下一關
                {
                    // On a cleared wave, the user's cards and the present cards are reset and
                    // three new cards drawn before the next wave spawns a second later.
                    HxSingleMono<PVEController>.Ins.User.DeleteAll();                  
                    HxSingleton<ENCardManager>.Ins.ClearPresent();
                    HxSingleton<ENCardManager>.Ins.ENCardReady();
                    HxSingleMono<PVEController>.Ins.DrawCard(3);     
                    DelaySystem.Add(NewWave, 1);
                }
            }
    }
    void NewWave()
    {
        
        HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
        NewWaveProgress();
    }

    void Win()
    {
        HxSingleMono<TimerScaler>.Ins.Clear();
        // Win and Lose both pass the enemy's lost HP to Stage as the score.
        HxSingleton<Stage>.Ins.BossBattleOver(true, HxSingleMono<PvBossScore>.Ins.EnemyLostHp());
        
    }

    void Lose()
    {
        Debug.Log("Battle,Lose");
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.BossBattleOver(false, HxSingleMono<PvBossScore>.Ins.EnemyLostHp());
    }

    void NextStep()
    {
        CallSystem.Go();
    }    
} 
