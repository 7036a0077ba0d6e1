using System;

namespace SynchronizationBehavior
{
    /// <summary>
    /// The animators' state machine: the int parameter "state" that a change of behaviour sets.
    /// </summary>
    public static class StateMachine
    {
        /// <summary>
        /// The animator's int for the change named "Old_New" (two BehaviourState names): the new
        /// state's number; 0 (Idle) when the name holds no such pair.
        /// </summary>
        public static int GetStateMachineInt(string change)
        {
            for (int i = change.IndexOf('_'); i >= 0; i = change.IndexOf('_', i + 1))
            {
                BehaviourState from, to;
                if (Enum.TryParse(change.Substring(0, i), out from) && Enum.TryParse(change.Substring(i + 1), out to))
                {
                    return (int)to;
                }
            }
            return (int)BehaviourState.Idle;
        }
    }
}
