/*
 * Runs a gold battle as successive enemy waves, with the same step chain as EliteGame. Steps are
 * registered on CallSystem and advanced by NextStep, while DelaySystem, read every frame, fires
 * the timed ones. Scene load triggers InitProgress, which builds the land, the player's side and
 * cards, and then the first wave. When a round ends, CheckResult clears the chain and then loses,
 * queues another round, or rebuilds the player's side and starts the next wave. A win comes only
 * when EnemyMonsterBorn cannot spawn another enemy, and it opens GoldBattleResult instead of the
 * reward panel.
 */
using UnityEngine;

public class GoldGame : MonoBehaviour
{
    public PetMaker.TYPE PetType;

    public Probe CallSystem = new Probe();
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);

    /// <summary>
    /// Result panel used only on a win; Win activates its GameObject before calling Open(true).
    /// </summary>
    public GoldBattleResult m_pGoldBattleResult;

    // Use this for initialization
    void Start()
    {
        HxSingleton<ApplyServer>.Ins.SendApply(PetType);
        GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
    }

    // Update is called once per frame
    void Update()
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
        // With HxIO.IsEmergency set, PlayMasterShow is never registered, so MasterShowOver runs
        // right after MakeStartLand.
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
    /// <summary>
    /// Registers only the two battle steps, so a new round goes on with the enemies and land
    /// already present.
    /// </summary>
    public void NewRoundProgress()
    {
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }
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
        // Passing NextStep to MonsterLaunch makes PlayerMonsterBornOver wait until the player's
        // monsters reach formation.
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
        // When MonsterBorn returns false, nothing calls NextStep, so the search and report steps
        // never run and Win follows a 1.0 wait; this is the only path to a win.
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
        // The camera arriving at the battle land anchor calls NextStep, which moves on to
        // SearchEnemyOver.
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
        // The advance is scheduled 0.5 ahead while the camera enters battle mode and the card
        // pusher is unlocked.
        DelaySystem.Add(NextStep, 0.5f);//下一步
        HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
        HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
    }
    void BattleStart()
    {
        HxSingleMono<PVEController>.Ins.BattleReady();//系统就绪

        // A wiped-out side only sets PVEController waiting; CheckResult, linked to WhenRoundOver,
        // makes the decision.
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
        // Clearing first means NewRoundProgress and NewWaveProgress start from an empty step list;
        // the score is made on every round end.
        CallSystem.Clear();
        //和分数有关系
        HxSingleMono<PVEScore>.Ins.MakeScore();
        // The player is checked before the enemy, so both sides down is a loss. A living enemy
        // gives another round with three new cards unless RoundManager.IsMax.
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
            // After a cleared wave the player's side and cards are reset, three cards drawn,
            // enemies removed, and NewWaveProgress runs after 1.0.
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
        // Unlike Lose, which opens RewardManager, a win shows the GoldBattleResult panel after
        // reporting to Stage.GoldGameOver.
        Debug.Log("Battle,Win");
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.GoldGameOver(true);
        m_pGoldBattleResult.gameObject.SetActive(true);
        m_pGoldBattleResult.Open(true);
    }
    void Lose()
    {
        Debug.Log("Battle,Lose");
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.GoldGameOver(false);
        HxSingleMono<RewardManager>.Ins.Open();
    } 
   
    void NextStep()
    {
        CallSystem.Go();
    }
}
