// Stands in for the studio's framework (Common.*): the state machine.
using System.Collections.Generic;
using UnityEngine;
using Common.Managers.States;

namespace Common.Managers
{
    /// <summary>
    /// A stack of states; each state is one component on this object, made when first needed.
    /// </summary>
    public class StateMachineManager : MonoBehaviour
    {
        List<State> states = new List<State>();

        public State currentState
        {
            get { return states.Count > 0 ? states[states.Count - 1] : null; }
        }

        /// <summary>
        /// Replaces the current (top) state; the states under it stay as they are.
        /// </summary>
        public void SetState<T>(StartParameter startParameter = null) where T : State
        {
            if (states.Count > 0)
            {
                EndTop();
            }
            StartOnTop<T>(startParameter);
        }

        public void PushState<T>(StartParameter startParameter = null) where T : State
        {
            if (currentState != null)
            {
                currentState.FreezeState();
            }
            StartOnTop<T>(startParameter);
        }

        public void PopState()
        {
            if (states.Count == 0)
            {
                return;
            }
            EndTop();
            if (currentState != null)
            {
                currentState.UnfreezeState();
            }
        }

        void EndTop()
        {
            State state = states[states.Count - 1];
            states.RemoveAt(states.Count - 1);
            state.EndState();
        }

        void StartOnTop<T>(StartParameter startParameter) where T : State
        {
            T state = GetComponent<T>();
            if (state == null)
            {
                state = gameObject.AddComponent<T>();
            }
            // A state type is on the stack once: pushing it again moves it to the top.
            states.Remove(state);
            states.Add(state);
            state.StartState(startParameter);
        }
    }
}
