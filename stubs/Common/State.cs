// Stands in for the studio's framework (Common.*): the state base and its parameter.
using UnityEngine;

namespace Common.Managers.States
{
    public class StartParameter
    {
    }

    public class State : MonoBehaviour
    {
        public virtual void StartState(StartParameter startParameter)
        {
        }

        public virtual void FreezeState()
        {
        }

        public virtual void UnfreezeState()
        {
        }

        public virtual void EndState()
        {
        }
    }
}
