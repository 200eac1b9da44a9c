/*
 * Runs an elite battle as waves of enemies. Steps are registered on CallSystem and advanced
 * through NextStep, and DelaySystem is read each frame for the timed steps. After the fight scene
 * loads, InitProgress sets up the land, the optional master show, the player's monsters and cards,
 * and then the first wave. Each round's end reaches CheckResult, which clears pending steps and
 * then loses, starts another round, or resets the player's side and calls NewWaveProgress. The
 * battle is won only when EnemyMonsterBorn has no further enemy to spawn.
 */
using UnityEngine;

public class EliteGame : MonoBehaviour
{
    public PetMaker.TYPE PetType;

    public Probe CallSystem = new Probe();
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);

	// Use this for initialization
	void Start () 
    {
        HxSingleton<ApplyServer>.Ins.SendApply(PetType);
        GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
    }

	// Update is called once per frame
	void Update () 
    {
        DelaySystem.Read();
	}
    void LoadOver()
    {
        GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
        HxSingleMono<BGM>.Ins.Play("PVE_Main_BGM"); //战斗的BGM
        InitProgress();
    }
    //事先需要注册的事件   事先注册而不是直接走下一步是为了支持教学操作
    public void InitProgress()
    {
        CallSystem.Add(MakeStartLand);
        // When HxIO.IsEmergency is set, the master show is skipped and MasterShowOver follows the
        // land directly.
        if (!HxSingleton<HxIO>.Ins.IsEmergency)
        {
            CallSystem.Add(PlayMasterShow);
        }
        CallSystem.Add(MasterShowOver);
        CallSystem.Add(PlayerMonsterBorn);
        CallSystem.Add(PlayerMonsterBornOver);
        CallSystem.Add(EnemyMonsterBorn); //这里的战斗区域一直的属性会被刷新所以如果提到了第一个会被覆盖
        CallSystem.Add(SearchEnemyMonster);
        CallSystem.Add(SearchEnemyOver);
        CallSystem.Add(RoundReport);
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
    public void NewRoundProgress()
    {
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
    /// <summary>
    /// Repeats the wave half of InitProgress starting at EnemyMonsterBorn; it is reached from
    /// CheckResult once the enemy side is cleared.
    /// </summary>
    public void NewWaveProgress()
    {
        CallSystem.Add(EnemyMonsterBorn); //这里的战斗区域一直的属性会被刷新所以如果提到了第一个会被覆盖
        CallSystem.Add(SearchEnemyMonster);
        CallSystem.Add(SearchEnemyOver);
        CallSystem.Add(RoundReport);
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
    void MakeStartLand()
    {
        HxSingleMono<LandController>.Ins.Create(LandController.LandType.Land_Start);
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
        HxSingleMono<TimerScaler>.Ins.Online(); //场上状态机开始运行
        HxSingleMono<Camera3D>.Ins.Open();
        HxSingleMono<Camera3D>.Ins.OpMode(0.0f);
        NextStep();
    }
    void PlayerMonsterBorn()
    {
        HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
        HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);

        //玩家
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();//读怪物玩家怪物在战场的出生就ok
        HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();//出生阵型
        HxSingleMono<BattleArea>.Ins.PLAYER.RegisterSkill();//向卡牌系统注册技能
        // NextStep is the launch's callback, so PlayerMonsterBornOver waits for the player's
        // monsters to reach formation.
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(NextStep);//调遣到战斗阵型
    }
    void PlayerMonsterBornOver()
    {
        //发牌||必须卡牌初始化执行 并且获取对战机器人数据 ，洗角色牌
        HxSingleton<ENCardManager>.Ins.ENCardReady();
        HxSingleMono<PVEController>.Ins.pusher.ENLock();
        HxSingleMono<PVEController>.Ins.DrawCard(3);
        HxSingleMono<PVEScore>.Ins.StartScore();
        NextStep();
    }
    void EnemyMonsterBorn()
    {
        // A false result means no enemy spawned. NextStep is then never called, the wave steps
        // stop, and Win runs after a 1.0 wait. Example: the last wave is cleared, CheckResult
        // schedules NewWaveProgress, MonsterBorn returns false, and the battle ends as a win.
        if(HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType))//读怪物玩家怪物在战场的出生就ok
        {
            HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation();//出生阵型
            HxSingleMono<LandController>.Ins.Create(LandController.LandType.Land_Battle);
            HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
            HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);//调遣到战斗阵型
            //浪替换牌库
            HxSingleMono<PVEController>.Ins.WashCard();
            //浪数增加
            HxSingleMono<RoundManager>.Ins.NewWave();
        }
        else
        {
            DelaySystem.Add(Win, 1.0f);
        }
    }
    void SearchEnemyMonster()
    {
        // The camera move takes NextStep as its completion callback, so SearchEnemyOver runs once
        // the camera reaches the battle land anchor.
        HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, NextStep);
        HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
    }
    void SearchEnemyOver()
    {
        HxSingleMono<Camera3D>.Ins.ContactMode(0.0f);
        NextStep();
    }
    void RoundReport()
    {
        //轮：如果是老大就播放BOSS出现动画
        if (HxSingleMono<BattleArea>.Ins.ENEMY.CheckBossType())
        {
            HxSingleMono<BossShow>.Ins.Open(HxSingleMono<BattleArea>.Ins.ENEMY.CurrentBoss);
            DelaySystem.Add(NextStep, 5.0f);
        }
        else
        {
            HxSingleMono<RoundStart>.Ins.Open();//第几轮   这里要播动画
            DelaySystem.Add(NextStep, 1.0f);
        }
    }
    void BattleReady()
    {
        // NextStep is scheduled 0.5 later while the camera switches and the card pusher, locked
        // since PlayerMonsterBornOver or a wave reset, is unlocked.
        DelaySystem.Add(NextStep, 0.5f);//下一步
        HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
        HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
    }
    void BattleStart()
    {
        HxSingleMono<PVEController>.Ins.BattleReady();//系统就绪

        // A side being wiped out only puts PVEController into WaitForCheckResult; the outcome is
        // decided in CheckResult once WhenRoundOver fires.
        HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown.TempLink(BeforeCheckResult);
        HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown.TempLink(BeforeCheckResult);
        
        HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(CheckResult);
        HxSingleMono<PVEController>.Ins.BattleAction();
    }
    //检查是否通关
    public void BeforeCheckResult()
    {
        Debug.Log("BeforeCheckResult");
        HxSingleMono<PVEController>.Ins.WaitForCheckResult();
    }
    public void CheckResult()
    {
        // Pending steps are cleared before branching so the next round or wave registers onto an
        // empty list. The score is made at every round end, whatever the result.
        CallSystem.Clear();
        //和分数有关系
        HxSingleMono<PVEScore>.Ins.MakeScore();
        if (!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())
        {
            Debug.Log("Player is not exist, lose");
            DelaySystem.Add(Lose,1.0f);
        }
        else if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive())
        {
            Debug.Log("Enemy is exist");
            if (!HxSingleMono<RoundManager>.Ins.IsMax())
            {
                HxSingleMono<PVEController>.Ins.DrawCard(3);
                NewRoundProgress();
            }
            else
            {
                Debug.Log("Round limit");
                DelaySystem.Add(Lose, 1.0f);
            }
            
        }
        else
        {
            // Enemy wave cleared: the player's cards are deleted, the player side recovered, the
            // deck rebuilt with the pusher locked and three cards drawn, old enemies removed, and
            // the next wave started after 1.0.
            HxSingleMono<PVEController>.Ins.User.DeleteAll();
            HxSingleMono<BattleArea>.Ins.PLAYER.Recovery();
            HxSingleton<ENCardManager>.Ins.ClearPresent();
            HxSingleton<ENCardManager>.Ins.ENCardReady();
            HxSingleMono<PVEController>.Ins.pusher.ENLock();

            HxSingleMono<PVEController>.Ins.DrawCard(3);
            HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
            HxSingleMono<Camera3D>.Ins.SearchMode(0.0f);

            DelaySystem.Add(NewWaveProgress, 1.0f);
        }
    }
    //打怪物 结束战斗
    void Win()
    {
        // Win and Lose both clear TimerScaler, report to Stage.EliteBattleOver and open
        // RewardManager.
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.EliteBattleOver(true);
        HxSingleMono<RewardManager>.Ins.Open();
    }
    void Lose()
    {
        Debug.Log("Battle,Lose");
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.EliteBattleOver(false);
        HxSingleMono<RewardManager>.Ins.Open();
    } 
   
    void NextStep()
    {
        CallSystem.Go();
    }
}
