/*
 * Commands that play a skill's on-screen side, one step at a time, for the sk held in CurrentSk. A
 * command starts in Go and either queues callbacks on EchoSystem (read every Update) or
 * DelaySystem (read every LateUpdate), or hands a callback to a mover. When it is done it calls
 * CurrentSk.Next(), and cmdStandby ends the show with PresentOver. cmdWaitOnTrigger ties the
 * attack or skill animation to the sk's LaunchTrigger and OnTrigger.
 */
using UnityEngine;


public class cmd : MonoBehaviour
{
    public sk CurrentSk;
    public Echo EchoSystem = new Echo(Echo.THREAD.Single);
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);

    public virtual void Go()
    {

    }

    private void Update()
    {
        EchoSystem.Read();
    }

    public void ActionOver()
    {
        CurrentSk.Next();
    }

    private void LateUpdate()
    {
        DelaySystem.Read();
    }   
}

public class cmdBackToStand : cmd
{    
    public Vector3 To = Vector3.zero;
    Vector3 FlashAnchor = Vector3.zero;

    public override void Go()
    {
        GetBoard();
        StartMove();
    }

    private void GetBoard()
    {
        To = CurrentSk.CurrentDt.SKCaster.BOARD.transform.position;
        // The teleport effect appears 10 units above the caster's board, while the body lands on
        // the board itself.
        FlashAnchor = CurrentSk.CurrentDt.SKCaster.BOARD.transform.position + new Vector3(0, 10, 0);
    }

    private void StartMove()
    {
        // Effect, placement and finish are queued in that order, each with delay 0; the Next call
        // in MoveOver is what lets the skill go on.
        EchoSystem.Add(new Echo.Msg(Flash), new float[] { 0f });

        EchoSystem.Add(new Echo.Msg(MoveBody), new float[] { 0f });

        EchoSystem.Add(new Echo.Msg(MoveOver), new float[] { 0f });
       
    }

    void Flash()
    {
        GameObject body = (GameObject)Instantiate(HxSingleton<GemManager>.Ins.Load("Teleport"));
        body.SetActive(false);
        body.transform.position = FlashAnchor;
        body.SetActive(true);
    }

    void MoveBody()
    {
        CurrentSk.CurrentDt.SKCaster.SHELL.transform.position = To;
    }

    void MoveOver()
    {
        CurrentSk.CurrentDt.SKCaster.SHELL.Idle();
        CurrentSk.Next();
    }
    
}
public class cmdMoveToAreaCenter : cmd
{
    Vector3 To = Vector3.zero;
    public override void Go()
    {
        GetToAnchorFront();
        StartMove();
    }

    private void GetToAnchorFront()
    {
        To = CurrentSk.CurrentDt.SKCaster.CurrentArea.Center.position;
    }

    private void StartMove()
    {
        CurrentSk.CurrentMon.Move();
        // The finish callback is linked before MoveTo starts, so it is already in place when the
        // move ends.
        CurrentSk.CurrentMon.ForwardMover.WhenOverCall.TempLink(MoveOver);
        CurrentSk.CurrentMon.ForwardMover.MoveTo(CurrentSk.CurrentMon.transform, To, 100);
    }

    private void MoveOver()
    {

        CurrentSk.CurrentMon.Idle();
        CurrentSk.Next();
    }

}
public class cmdMoveToFront : cmd
{
    public Vector3 To = Vector3.zero;
    public override void Go()
    {
        GetToAnchorFront();
        StartMove();
    }

    private void GetToAnchorFront()
    {
        To = CurrentSk.CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position;
        // The stop point is 4 units out from the target's step anchor, along that anchor's forward
        // direction.
        To += CurrentSk.CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.forward * 4;
    }

    private void StartMove()
    {
        CurrentSk.CurrentDt.SKCaster.SHELL.Move();
        CurrentSk.CurrentDt.SKCaster.SHELL.ForwardMover.WhenOverCall.TempLink(MoveOver);
        CurrentSk.CurrentDt.SKCaster.SHELL.ForwardMover.MoveTo(CurrentSk.CurrentDt.SKCaster.SHELL.transform, To, 100);
    }

    private void MoveOver()
    {

        CurrentSk.CurrentDt.SKCaster.SHELL.Idle();
        CurrentSk.Next();
    }

}
public class cmdStandby : cmd
{

    public override void Go()
    {
        // Before the show closes, the caster's body is turned to match the rotation of its board's
        // Dir object.
        CurrentSk.CurrentMon.transform.rotation = CurrentSk.CurrentDt.SKCaster.BOARD.Dir.transform.rotation;
        DelaySystem.Add(new Echo.Msg(FinalCmd), new float[] { 0f });

    }

    void FinalCmd()
    {
        CurrentSk.PresentOver();
    }
}

public class cmdWaitOnTrigger : cmd
{
    public float Delay = 1f;

 
    public override void Go()
    {
        // Only ATTACK and ABILITY start an animation; any other type passes no ActionTrigger on,
        // so this command queues nothing more.
        switch (CurrentSk.type)
        {
            case sk.TYPE.ATTACK:

                CurrentSk.CurrentMon.Attack(ActionTrigger);
                break;

            case sk.TYPE.ABILITY:

                CurrentSk.CurrentMon.Skill(ActionTrigger);
                break;
        }

    }

    void ForwardTarget()
    {


    }

    void ActionTrigger()
    {

        // With TriggerCount 3 the queue gets LaunchTrigger with delays 0, 0.2 and 0.2, then
        // OnTrigger with OnTriggerDelay, 0.2 and 0.2, then ActionOver with 1.
        for (int i = 0; i < CurrentSk.CurrentDt.TriggerCount; i++)
        {
            if (i == 0)
                DelaySystem.Add(new Echo.Msg(CurrentSk.LaunchTrigger), new float[] { 0f });
            else
                DelaySystem.Add(new Echo.Msg(CurrentSk.LaunchTrigger), new float[] { 0.2f });
        }

        for (int i = 0; i < CurrentSk.CurrentDt.TriggerCount; i++)
        {
            if (i == 0)
                DelaySystem.Add(new Echo.Msg(CurrentSk.OnTrigger), new float[] { CurrentSk.OnTriggerDelay });
            else
                DelaySystem.Add(new Echo.Msg(CurrentSk.OnTrigger), new float[] { 0.2f });
        }

        DelaySystem.Add(new Echo.Msg(ActionOver), new float[] { 1f });

    }

    void OnTrigger()
    {

    }

}
