/*
 * Runs the catch battle as a chain of steps. Start sends an apply request for PetType and waits
 * for the fight scene load callback. LoadOver then brings TimerScaler online, and BeforeBattle
 * registers the whole sequence on CallSystem. Each step moves on by calling NextStep itself, after
 * a DelaySystem wait, or by handing NextStep to a launch, show or move as its completion callback.
 * After a round, Msg_BattleOver clears what is left of the chain and picks a loss, another round
 * or a catch.
 */
using UnityEngine;

public class CatchGame : MonoBehaviour {
    public PetMaker.TYPE PetType;

    public Probe CallSystem = new Probe();
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);
    void Start() 
    {
        HxSingleton<ApplyServer>.Ins.SendApply(PetType);
        GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
    } 
    void LoadOver()
    {
        // Unsubscribing first stops a later scene-load callback from starting the step chain a
        // second time.
        GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
        HxSingleMono<TimerScaler>.Ins.Online();
        BeforeBattle();
    }
    void Update()
    {
        // Delayed callbacks, such as the ones added in MasterComeOut and Msg_BattleOver, only run
        // through this per-frame Read.
        DelaySystem.Read();
        
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            BeforeBattle();
        }
    }
    public void BeforeBattle()
    {
        // Registration order is the order the steps depend on: land and show area, the master, the
        // wild pet, the search, the master show, the player's monsters, and last InBattle, which
        // appends the two battle steps.
        CallSystem.Add(MakeCatchLand);
        CallSystem.Add(CatchShowReady);
		
		CallSystem.Add(MasterComeOut);
		CallSystem.Add(EnemyMonsterBron);
        CallSystem.Add(SearchPet);
        CallSystem.Add(SearchOver);
		CallSystem.Add(StartBattle);
        CallSystem.Add(PlayMasterShow);
        CallSystem.Add(MasterShowOver);
        CallSystem.Add(PlayerMonsterBorn);
        CallSystem.Add(InBattle);
        // This call starts the chain, and each registered step must call NextStep for the one
        // after it to run.
        NextStep();
    }
    public void InBattle()
    {
        CallSystem.Add(BattleReady);
        CallSystem.Add(BattleStart);
        NextStep();
    }

    public void MakeCatchLand()
    {
        HxSingleMono<LandController>.Ins.CreateLand(LandController.LandType.Land_Start, "CJ1001"); //创建战场
        NextStep();//下一步
    }
    public void CatchShowReady()
    {
        HxSingleMono<PetCatchShow>.Ins.MoveAreaTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);//动画出手 是个Search动画
        HxSingleMono<PetCatchShow>.Ins.MoveCameraTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);//使得摄像机指向CTSHOW
        HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);//使得战斗区域对准参考点

        NextStep();//下一步
    }
	public void MasterComeOut()
	{
		HxSingleMono<PetCatchShow>.Ins.MasterComeOut();
		HxSingleMono<PetCatchShow>.Ins.MasterMoveToShow();
		// The advance waits on DelaySystem with 1.0 rather than on the master's walk, so the walk
		// may still be running when the next step begins.
		DelaySystem.Add(NextStep, 1.0f);//下一步
	}
    public void EnemyMonsterBron()
    {
        Debug.Log("EnemyMonsterReady");
        HxSingleMono<LandController>.Ins.CreateLand(LandController.LandType.Land_Battle, "CJ1001");

        HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);

        HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType);//出生

        HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation();//出生阵型

        HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(NextStep);//调遣到出生阵型
        HxSingleton<CatchFormation>.Ins.StartFormat(HxSingleton<BattleMonster>.Ins.ENEMY.MEMBER);//打开出生阵型的额外效果
    }
	public void SearchPet()
	{
        HxSingleMono<BattleArea>.Ins.ENEMY.CatchMode();//激活怪物的Catch状态  会更换视频动画
		
		// NextStep is linked to Msg before the search starts because PetCatchShow.SearchPet makes
		// Msg the completion event of the camera move.
		HxSingleMono<PetCatchShow>.Ins.Msg.TempLink(NextStep);
		
		HxSingleMono<PetCatchShow>.Ins.MoveAreaTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);//动画出手 是个Search动画
        HxSingleMono<PetCatchShow>.Ins.SearchPet();
	}
    public void SearchOver()
    {
        Debug.Log("SearchOver");
        // Linking comes before Open because Open schedules ShowOver, which raises WhenOverCall and
        // so advances the chain.
        HxSingleMono<PetAppear>.Ins.WhenOverCall.TempLink(NextStep);
        HxSingleMono<PetAppear>.Ins.Open();
    }
	public void StartBattle()//Search Over
	{
		HxSingleMono<PetCatchShow>.Ins.Hide();
		NextStep();
	}
    private void PlayMasterShow()
    {
        HxSingleMono<Camera3D>.Ins.Close();
        HxSingleMono<MasterShow>.Ins.OverCall.TempLink(NextStep);
        HxSingleMono<MasterShow>.Ins.ShowReady();
    }
    private void MasterShowOver()
    {
        HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
        HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);

        HxSingleMono<Camera3D>.Ins.Open();
        HxSingleMono<Camera3D>.Ins.OpMode(0.0f);
        NextStep();
    }
    private void PlayerMonsterBorn()
    {
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();//读怪物玩家怪物在战场的出生就ok
        HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();//出生阵型
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(NextStep);//调遣到战斗阵型
        HxSingleMono<BattleArea>.Ins.PLAYER.RegisterSkill();//向卡牌系统注册技能

        //发牌||必须卡牌初始化执行 并且获取对战机器人数据 ，洗角色牌
        HxSingleton<ENCardManager>.Ins.ENCardReady();
        HxSingleMono<PVEController>.Ins.pusher.ENLock();
        HxSingleMono<PVEController>.Ins.DrawCard(3);
    }


    private void BattleReady()
    {
        DelaySystem.Add(NextStep, 1);//下一步
        HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);//摄影机转入战斗模式
        HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
    }
    private void BattleStart()
    {
        HxSingleMono<PVEController>.Ins.BattleReady();//系统就绪

        // Both sides' WhenAllMemberDown are set to the WhenRoundOver object itself, so a side
        // being wiped out raises the same event as a normal round end, and that event leads to
        // Msg_BattleOver.
        HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink(Msg_BattleOver);
        HxSingleMono<PVEController>.Ins.BattleAction();
    }
    void Msg_BattleOver()
    {
        // Clearing first drops leftover steps, so InBattle below registers onto an empty list.
        CallSystem.Clear();
        HxSingleMono<PVEController>.Ins.WaitForCheckResult();
        // The player is checked first, so both sides down counts as a loss. If the enemy is alive
        // there is another round unless RoundManager.IsMax, otherwise a loss. If the enemy is
        // down, Catch runs after a 1.0 wait.
        if (!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())
        {
            Debug.Log("Player is not exist, lose");
            DelaySystem.Add(Lose, 1.0f);
        }
        else if (HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive())
        {
            Debug.Log("Enemy is Stronge");
            if (!HxSingleMono<RoundManager>.Ins.IsMax())
            {
                InBattle();
                HxSingleMono<PVEController>.Ins.DrawCard(3);
            }  
            else
            {
                Debug.Log("Round limit");
                DelaySystem.Add(Lose, 1.0f);
            }
        }
        else
        {
            Debug.Log("Enemy is Weak, Catch");
            DelaySystem.Add(Catch, 1.0f);
        }
    }

    void Catch()
    {
        HxSingleton<Stage>.Ins.CatchGameOver(true);
    }
    void Lose()
    {
        HxSingleton<Stage>.Ins.CatchGameOver(false);
    }

    /// <summary>
    /// Every step advances through this one method, which is also the callback given to launches,
    /// shows and delays.
    /// </summary>
    void NextStep()
    {
        CallSystem.Go();
    }
}
