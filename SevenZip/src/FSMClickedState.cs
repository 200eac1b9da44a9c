/*
 * Keeps a selected NPC facing the player until it is released. On entry it builds the UI buttons
 * and places the social button root for this NPC's role id and name. It leaves through ClickedOver
 * once the controller's IsClicked goes false.
 */
using UnityEngine;
using FSM;

public class FSMClickedState : FSMState
{
    public string roleid = string.Empty;
    public string playerName = string.Empty;

    public FSMClickedState(string roleid, string playName)
    {
        stateID = StateID.Clicked;
        this.roleid = roleid;
        this.playerName = playName;
    }

    public override void DoBeforeEntering()
    {
        GameUI_Con_ButtonCon.Ins.InstanceUIObj();
        Social_ButtonRootUI.instance.ClickPlayerSetPosition(roleid, playerName);
        base.DoBeforeEntering();
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }

    public override void Reason(GameObject player, GameObject npc)
    {
        FSMNpcCtrl fsmCtrl = npc.GetComponent<FSMNpcCtrl>();
        // Only something outside this state can clear FSMNpcCtrl.IsClicked, so the NPC stays here
        // until that happens.
        if (!fsmCtrl.IsClicked)
        {
            fsmCtrl.SetTransition(Transition.ClickedOver);
        }
    }

    public override void Act(GameObject player, GameObject npc)
    {
        FSMNpcCtrl tempState = npc.GetComponent<FSMNpcCtrl>();

        Vector3 dir = player.transform.position - npc.transform.position;
        // Slerp by 5 × deltaTime eases the turn: at a 0.02 s physics step it covers 10% of the
        // remaining angle per call.
        npc.transform.rotation = Quaternion.Slerp(npc.transform.rotation,
                                                  Quaternion.LookRotation(dir), 5.0F * Time.deltaTime);
        tempState.SetAnimState(PlayerAnimState.Idle2);
    }
}
