/*
 * Hides the NPC's animated model for a fixed time, then shows it again and switches to Nav. Reason
 * adds frame time toward the five second limit, and Act keeps the model inactive until then.
 */
using UnityEngine;
using FSM;

public class FSMHidePlayerState : FSMState
{
    float HideTime;
    float CurrentTime;

    GameObject npcChild;

    public FSMHidePlayerState(GameObject npc)
    {
        stateID = StateID.Hide;
        HideTime = 5;
        CurrentTime = 0;
        // Caches the first child that has an Animation, so the NPC must already have one when this
        // state is built.
        npcChild = npc.GetComponentInChildren<Animation>().gameObject;
    }
    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        CurrentTime = 0;
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }

    public override void Reason(GameObject player, GameObject npc)
    {
        CurrentTime += Time.deltaTime;
        if (CurrentTime > HideTime)
        {
            npcChild.SetActive(true);
            npc.GetComponent<FSMNpcCtrl>().SetTransition(Transition.DisplayPlayer);
        }
    }

    public override void Act(GameObject player
        , GameObject npc)
    {
        if (npcChild.activeSelf)
        {
            npcChild.SetActive(false);
        }
    }
}
