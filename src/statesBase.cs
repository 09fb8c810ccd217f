/*
 * Builds a finite state machine in which each state maps transitions to target state ids, and
 * StateMachine holds the states by id. The first state added becomes current, so AddState must run
 * before UpdateFsm. Each update runs Act and then Reason on the current state. PerformTransition
 * resolves the target through the current state's map, then runs the leaving and entering hooks
 * before switching.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class statesBase
{
    protected StateID stateID;
    protected StateMachine fsm;
    public StateID id { get { return stateID; } }

    //一个状态对应多个过渡，每一个不同的过渡，对应已得到的不同状态
    protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
    public statesBase(StateMachine fsm)
    {
        this.fsm = fsm;
    }

    /// <summary>
    /// Null transitions and NullStateID targets are ignored, and a repeated transition keeps its
    /// first target.
    /// </summary>
    public void AddTransition(Transition transi, StateID stateID)
    {
        if (transi == Transition.Null)
        {
            return;
        }
        if (stateID == StateID.NullStateID)
        {
            return;
        }
        if (!map.ContainsKey(transi))
        {
            map.Add(transi, stateID);
        }
    }
    public void DeleteTransition(Transition trans)
    {
        if (trans == Transition.Null)
        {
            return;
        }
        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
        }
    }
    /// <summary>
    /// 返回当前参数（transi）对应的下一个状态
    /// </summary>
    /// <param name="transi"></param>
    /// <returns></returns>
    public StateID GetTargetStateID(Transition transi)
    {
        // An unmapped transition returns NullStateID instead of throwing.
        if (!map.ContainsKey(transi))
        {
            return StateID.NullStateID;
        }
        else
        {
            return map[transi];
        }
    }
    public abstract void Act();
    public abstract void Reason();
    public virtual void DoBeforeEntering() { }
    public virtual void DoAfterLeaving() { }
}
//使用为之的额时候，怎么切换状态
public class StateMachine
{
    private statesBase currentState;
    private Dictionary<StateID, statesBase> states=new Dictionary<StateID, statesBase>();

    public void UpdateFsm()
    {
        // Reason runs after Act, so a transition it performs takes effect at the next update's
        // Act.
        currentState.Act();
        currentState.Reason();
    }

    public void AddState(statesBase stateBase)
    {
        if (stateBase == null)
        {
            return;
        }
        //当向状态机里添加state的时候，第一个添加state要作为状态中的默认状态
        if (currentState == null)
        {
            currentState = stateBase;
        }
        // The check compares instances, so a different state with an existing id makes
        // Dictionary.Add throw.
        if (!states.ContainsValue(stateBase))
        {
            states.Add(stateBase.id, stateBase);
        }
    }
    public bool Deletestate(StateID _id) 
    {
        if (_id == StateID.NullStateID) 
        {
            return false;
        }
        if (!states.ContainsKey(_id))
        {
            return false;
        }
        // currentState is not cleared, so deleting the active state leaves it running.
        states.Remove( _id);
        return true;
    }
    public void PerformTransition(Transition transi)
    {
        if (transi == Transition.Null)
        {
            return;
        }
        StateID id = currentState.GetTargetStateID(transi);
        
        if (!states.ContainsKey(id)) 
        {
            return;
        }
        statesBase curstate= states[id];

        // Both hooks run while currentState still points to the old state.
        currentState.DoAfterLeaving();
        curstate.DoBeforeEntering();
        currentState = curstate;
    }
}
