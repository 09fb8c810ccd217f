/*
 * State with ID ChaseState whose Act and Reason only write a debug log.
 */
using UnityEngine;
public class RunAct : statesBase
{
    public RunAct(StateMachine fsm) : base(fsm)
    {
        stateID = StateID.ChaseState;
    }
    public override void Act()
    {
        Debug.Log("ssss");
    }
    public override void Reason()
    {
        Debug.Log("ssss");
    }
}
