/*
 * Keeps an NPC standing for a random time before it walks again. Each entry resets the wait timer,
 * starts the Idle1 loop and reads the square flag that the Nav state set. At a square the wait is
 * 5 to 29 seconds, elsewhere 3 to 6. At a square, Act also plays one chosen idle variant each time
 * the animation timer passes its random interval.
 */
using UnityEngine;
using FSM;

/// <summary>
/// 待机状态
/// </summary>
public class FSMIdleState : FSMState
{

    private float WaitTime; //已等待时间
    private float CurrentTime;
    private int waitSeconds;


    private GameObject npcOb;
    private bool isAtSquare = false;
    private bool IdleType;
    private float changeAnimTime;
    private float currentAnimTime;

    public FSMIdleState(GameObject npc)
    {
        stateID = StateID.Idle;
        npcOb = npc;
        // The int overload of Random.Range excludes its upper bound, so this gives 3 to 6, and
        // DoBeforeEntering draws it again anyway.
        waitSeconds = Random.Range(3, 7);
    }


    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        WaitTime = 0.0F;
        CurrentTime = Time.time;

        isAtSquare = npcOb.GetComponent<FSMNpcCtrl>().AtSquare;
        npcOb.GetComponent<FSMNpcCtrl>().SetAnimState(PlayerAnimState.Idle1);
        if (isAtSquare)
        {
            waitSeconds = Random.Range(5, 30);
            // The variant is picked once per entry: a draw of 0 chooses Idle2 and a draw of 1
            // chooses Idle3.
            IdleType = Random.Range(0, 2) == 0;
            changeAnimTime = Random.Range(5, 10);
        }
        else
            waitSeconds = Random.Range(3, 7);
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }

    public override void Reason(GameObject player, GameObject npc)
    {
        WaitTime += Time.deltaTime;
        if (WaitTime >= waitSeconds)
        {
            npc.GetComponent<FSMNpcCtrl>().SetTransition(Transition.IdleTimeOver);
        }
    }

    public override void Act(GameObject player, GameObject npc)
    {
        FSMNpcCtrl tempState = npc.GetComponent<FSMNpcCtrl>();
        currentAnimTime += Time.deltaTime;
        if (isAtSquare && currentAnimTime > changeAnimTime)
        {
            currentAnimTime = 0;
            if (IdleType)
            {
                tempState.SetAnimState(PlayerAnimState.Idle2);
            }
            else
            {
                tempState.SetAnimState(PlayerAnimState.Idle3);
            }
        }
    }
}
