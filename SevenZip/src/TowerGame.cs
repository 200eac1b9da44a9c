/*
 * Runs a tower battle by queuing step methods in CallSystem and advancing with NextStep, which
 * calls CallSystem.Go. Each step calls NextStep directly, after a delay through DelaySystem, or
 * from a completion callback it hands to another system. Start sends the apply request and waits
 * for the fight scene load callback before InitProgress queues the opening steps. BattleStart
 * wires both sides' all-down events to the round-over event, whose CheckResult picks a new round,
 * a new wave, a win or a loss.
 */
using UnityEngine;

public class TowerGame : MonoBehaviour
{
    public PetMaker.TYPE PetType;

    public Probe CallSystem = new Probe();
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);
    void Start()
    {
        // The apply request goes out before the load callback is hooked.
        HxSingleton<ApplyServer>.Ins.SendApply(PetType);
        GameUI_CallBack.Instance.openFightSceneOverCallBack += LoadOver;
    }

    // Update is called once per frame
    void Update()
    {
        // DelaySystem is read each frame; the delayed steps and endings queued below rely on this.
        DelaySystem.Read();
    }

    void LoadOver()
    {
        // The handler removes itself so a later scene-load callback does not queue the opening
        // steps again.
        GameUI_CallBack.Instance.openFightSceneOverCallBack -= LoadOver;
        InitProgress();
    }

    public void InitProgress()
    {
        CallSystem.Add(new Probe.Msg(MakeStartLand));
        // In emergency mode the master show is skipped, but MasterShowOver still runs to start the
        // timer and reopen the camera.
        if (!HxSingleton<HxIO>.Ins.IsEmergency)
            CallSystem.Add(new Probe.Msg(PlayMasterShow));
        CallSystem.Add(new Probe.Msg(MasterShowOver));
        CallSystem.Add(new Probe.Msg(PlayerMonsterBorn));
        CallSystem.Add(new Probe.Msg(PlayerMonsterBornOver));
        CallSystem.Add(new Probe.Msg(EnemyMonsterBorn));
        CallSystem.Add(new Probe.Msg(RoundReport));
        CallSystem.Add(new Probe.Msg(BattleReady));
        CallSystem.Add(new Probe.Msg(BattleStart));
        NextStep();
    }

    /// <summary>
    /// A new round queues only ready and start, keeping the members already on the field.
    /// </summary>
    public void NewRoundProgress()
    {
        CallSystem.Add(new Probe.Msg(BattleReady));
        CallSystem.Add(new Probe.Msg(BattleStart));
        NextStep();
    }

    /// <summary>
    /// A new wave builds enemies, moves the camera and player line up to the anchor, then repeats
    /// the round report, ready and start.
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
        HxSingleMono<LandController>.Ins.SingleLand();
        NextStep();
    }

    void PlayMasterShow()
    {
        HxSingleMono<Camera3D>.Ins.Close();
        HxSingleMono<BGM>.Ins.Play("Boss_BGM");
        // NextStep is linked to the show's end event, so the sequence waits there until the show
        // finishes.
        HxSingleMono<MasterShow>.Ins.OverCall.TempLink(new Evn.Call(NextStep));
        HxSingleMono<MasterShow>.Ins.ShowReady();
    }

    void MasterShowOver()
    {
        HxSingleMono<TimerScaler>.Ins.Online();
        HxSingleMono<Camera3D>.Ins.Open();
        HxSingleMono<Camera3D>.Ins.OpMode(0f);
        NextStep();
    }

    void PlayerMonsterBorn()
    {
        HxSingleMono<Camera3D>.Ins.LocatTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
        HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
        // This step moves on only when MonsterLaunch calls its callback.
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterBorn();
        HxSingleton<BattleMonster>.Ins.PLAYER.PVEFormation();
        HxSingleMono<BattleArea>.Ins.PLAYER.RegisterSkill();
        HxSingleMono<BattleArea>.Ins.PLAYER.MonsterLaunch(new Evn.Call(NextStep));
    }

    void PlayerMonsterBornOver()
    {
        HxSingleton<ENCardManager>.Ins.ENCardReady();
        HxSingleMono<PVEController>.Ins.pusher.ENLock();
        // The opening hand is 3 cards.
        HxSingleMono<PVEController>.Ins.DrawCard(3);
        NextStep();
    }
    void EnemyMonsterBorn()
    {
        // When MonsterBorn returns false, Win runs after one second and NextStep is not called, so
        // the steps still queued do not run.
        if (HxSingleMono<BattleArea>.Ins.ENEMY.MonsterBorn(PetType))
        {
            HxSingleton<BattleMonster>.Ins.ENEMY.PVPFormation();
            HxSingleMono<BattleArea>.Ins.SetTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position);
            HxSingleMono<BattleArea>.Ins.ENEMY.MonsterLaunch(new Evn.Call(NextStep));
            HxSingleMono<PVEController>.Ins.WashCard();
            HxSingleMono<RoundManager>.Ins.NewWave();
        }
        else
        {
            DelaySystem.Add( new Echo.Msg( Win ), 1f );
        }
    }

    void SearchEnemyMonster()
    {
        HxSingleMono<Camera3D>.Ins.MoveTo(HxSingleMono<LandController>.Ins.BATTLELAND.PathAnchor.position, new Evn.Call(NextStep));
        HxSingleMono<BattleArea>.Ins.PLAYER.PushLine();
    }

    void SearchEnemyOver()
    {
        HxSingleMono<Camera3D>.Ins.ContactMode(0f);
        NextStep();
    }

    void RoundReport()
    {
        HxSingleMono<RoundStart>.Ins.Open();
        DelaySystem.Add( new Echo.Msg( NextStep ), 1f );
    }

    void BattleReady()
    {
        // The next step is scheduled 0.5 seconds ahead while the camera eases into battle mode.
        DelaySystem.Add( new Echo.Msg( NextStep ), 0.5f );
        HxSingleMono<Camera3D>.Ins.BattleMode(0.2f);
        HxSingleMono<PVEController>.Ins.pusher.ENUnLock();
    }

    void BattleStart()
    {
        HxSingleMono<PVEController>.Ins.BattleReady();
        // Both sides get PVEController's round-over event in place of their own, so either side
        // falling ends the round, and CheckResult is linked to it.
        HxSingleMono<BattleArea>.Ins.PLAYER.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<BattleArea>.Ins.ENEMY.WhenAllMemberDown = HxSingleMono<PVEController>.Ins.WhenRoundOver;
        HxSingleMono<PVEController>.Ins.WhenRoundOver.TempLink( new Evn.Call( CheckResult ) );
        HxSingleMono<PVEController>.Ins.BattleAction();
    }
    
    /// <summary>
    /// Leftover queued steps are cleared first. A downed player side is a loss. A living enemy side
    /// gives another round with 3 new cards while RoundManager is under its limit, and a loss at
    /// the limit. A downed enemy side clears played cards, draws 3 and starts a new wave one second
    /// later.
    /// </summary>
    public void CheckResult()
    {
        CallSystem.Clear();
        HxSingleMono<PVEController>.Ins.WaitForCheckResult();
        if(!HxSingleMono<BattleArea>.Ins.PLAYER.IsAlive())
        {
            Debug.Log("Player is not exist, lose");
            DelaySystem.Add( new Echo.Msg( Lose ), 1f );
        }
        else if(HxSingleMono<BattleArea>.Ins.ENEMY.IsAlive())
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
                DelaySystem.Add(new Echo.Msg(Lose), 1f);
            }
        }
        else
        {
            HxSingleMono<PVEController>.Ins.User.DeleteAll();
            HxSingleton<ENCardManager>.Ins.ClearPresent();
            HxSingleton<ENCardManager>.Ins.ENCardReady();
            HxSingleMono<PVEController>.Ins.DrawCard(3);
            DelaySystem.Add(new Echo.Msg(NewWave), 1f);
        }
    }
    void NewWave()
    {
        // The previous enemy ghosts are deleted before the next wave builds new ones.
        HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
        NewWaveProgress();
    }
    void Win()
    {
        // Both endings stop TimerScaler before reporting the tower result to Stage.
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.TowerBattleOver(true);
    }
    void Lose()
    {
        Debug.Log("Battle,Lose");
        HxSingleMono<TimerScaler>.Ins.Clear();
        HxSingleton<Stage>.Ins.TowerBattleOver(false);
    }

    void NextStep()
    {
        CallSystem.Go();
    }
}
