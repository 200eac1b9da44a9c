/*
 * Walks an NPC to a random city spot. On entry it draws an npcID other than the previous target
 * and sets that spot's MainCityNavPos position as the agent's destination. It also starts the Move
 * animation and tells the controller whether the id's enum name starts with "Pos", which the Idle
 * state reads as its square flag. Reason ends the walk with NavOver once a complete path has under
 * 15 units left.
 */
using UnityEngine;
using FSM;

/// <summary>
/// 巡逻状态
/// </summary>
public class FSMNavState : FSMState
{

    private npcID NavId;
    private Vector3 NavTarget;
    private NavMeshAgent agent;

    public FSMNavState(NavMeshAgent Agent)
    {
        stateID = StateID.Nav;
        agent = Agent;
        NavId = npcID.NULLType;
    }

    /// <summary>
    /// 进入状态前的准备动作：设置巡逻目标点、动画
    /// </summary>
    public override void DoBeforeEntering()
    {
        npcID id = npcID.NULLType;
        do
        {
            // Draws an integer from 0 up to the enum's value count minus 3 and casts it, and
            // redraws on NULLType or the previous target.
            id = (npcID)UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(npcID)).Length - 2);
        } while (id == npcID.NULLType || id == NavId);

        NavId = id;
        NavTarget = MainCityNavPos.instance.GetPositionInCity(NavId);
        agent.SetDestination(NavTarget); //设置目标点


        agent.GetComponent<FSMNpcCtrl>().SetAnimState(PlayerAnimState.Move);

        bool isAtSquare = false;
        isAtSquare = System.Enum.GetName(typeof(npcID), NavId).StartsWith("Pos");
        agent.GetComponent<FSMNpcCtrl>().AtSquare = isAtSquare;

    }



    /// <summary>
    /// 离开巡逻状态前的清理动作：停止移动
    /// </summary>
    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        agent.Stop();
        agent.velocity = Vector3.zero;
    }

    /// <summary>
    /// 巡逻时的感应和判断
    /// </summary>
    public override void Reason(GameObject player, GameObject npc)
    {
        float distance = agent.remainingDistance;
        // remainingDistance can read Infinity while no distance is known yet, so that case is
        // excluded before the 15-unit threshold.
        if (distance != Mathf.Infinity && agent.pathStatus == NavMeshPathStatus.PathComplete && distance < 15)
        {
            agent.Stop();
            agent.velocity = Vector3.zero;
            FSMNpcCtrl tempCtrl = npc.GetComponent<FSMNpcCtrl>();
            tempCtrl.SetTransition(Transition.NavOver);
        }
    }

    /// <summary>
    /// 巡逻时的动作
    /// </summary>
    public override void Act(GameObject player, GameObject npc)
    {
    }


}
