using System.Collections.Generic;
using UnityEngine;

namespace FSM
{
    /// <summary>
    /// One state of an FSMSystem: its id, the transitions that leave it, and what it does each
    /// step (Reason picks a transition, Act does the state's work).
    /// </summary>
    public abstract class FSMState
    {
        protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
        protected StateID stateID;

        public StateID ID
        {
            get { return stateID; }
        }

        /// <summary>
        /// Adding a transition the state already has replaces its target.
        /// </summary>
        public void AddTransition(Transition trans, StateID id)
        {
            if (trans == Transition.NullTransition || id == StateID.NullStateID)
            {
                Debug.LogError("FSMState ERROR: NullTransition and NullStateID can't be added");
                return;
            }
            map[trans] = id;
        }

        /// <summary>
        /// NullStateID when this state has no such transition.
        /// </summary>
        public StateID GetOutputState(Transition trans)
        {
            StateID id;
            if (map.TryGetValue(trans, out id))
            {
                return id;
            }
            return StateID.NullStateID;
        }

        public virtual void DoBeforeEntering() { }

        public virtual void DoBeforeLeaving() { }

        public abstract void Reason(GameObject player, GameObject npc);

        public abstract void Act(GameObject player, GameObject npc);
    }
}
