using System.Collections.Generic;
using UnityEngine;

namespace FSM
{
    /// <summary>
    /// Holds a set of states with unique ids; the first one added is the current state until a
    /// transition moves it.
    /// </summary>
    public class FSMSystem
    {
        private List<FSMState> states = new List<FSMState>();
        private FSMState currentState;

        public FSMState CurrentState
        {
            get { return currentState; }
        }

        /// <summary>
        /// The first state added becomes current without DoBeforeEntering being called.
        /// </summary>
        public void AddState(FSMState s)
        {
            if (s == null)
            {
                Debug.LogError("FSM ERROR: Null reference is not allowed");
                return;
            }
            foreach (FSMState state in states)
            {
                if (state.ID == s.ID)
                {
                    Debug.LogError("FSM ERROR: Impossible to add state " + s.ID + " because state has already been added");
                    return;
                }
            }
            states.Add(s);
            if (states.Count == 1)
            {
                currentState = s;
            }
        }

        /// <summary>
        /// A transition the current state doesn't have is logged and ignored.
        /// </summary>
        public void PerformTransition(Transition trans)
        {
            if (trans == Transition.NullTransition || currentState == null)
            {
                Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
                return;
            }
            StateID id = currentState.GetOutputState(trans);
            if (id == StateID.NullStateID)
            {
                Debug.LogError("FSM ERROR: State " + currentState.ID + " does not have a target state for transition " + trans);
                return;
            }
            foreach (FSMState state in states)
            {
                if (state.ID == id)
                {
                    currentState.DoBeforeLeaving();
                    currentState = state;
                    currentState.DoBeforeEntering();
                    return;
                }
            }
            Debug.LogError("FSM ERROR: State " + id + " was not added");
        }
    }
}
