/*
 * Tests for StateMachine and RunAct. A counting subclass records entries and exits, so the tests
 * can check whether a transition was refused or performed, and whether a state was deleted. The
 * assembly attribute turns off parallel test runs, since these and the level tests share static
 * state such as Host and HeroMove.Die.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StateMachineTests
{
    /// <summary>RunAct that counts its entries and exits, so a performed transition can be seen.</summary>
    class CountingRunAct : RunAct
    {
        /// <summary>
        /// Entry and exit counts. These are the only visible effect of PerformTransition here.
        /// </summary>
        public int entered, left;
        public CountingRunAct(StateMachine fsm) : base(fsm) { }
        public override void DoBeforeEntering() { entered++; }
        public override void DoAfterLeaving() { left++; }
    }

    [Fact]
    public void RunActActsAndTransitionsFollowTheMap()
    {
        Host.Reset();
        var fsm = new StateMachine();
        var run = new CountingRunAct(fsm);
        fsm.AddState(run);

        // A single UpdateFsm on the RunAct state writes "ssss" to Host.Log twice.
        fsm.UpdateFsm();
        Assert.Equal(2, Host.Log.Count(l => l == "ssss"));

        // Transitions keyed on Transition.Null, or pointing to NullStateID, do not fire. After
        // both are performed, entered is still 0.
        run.AddTransition(Transition.Null, StateID.ChaseState);
        run.AddTransition(Transition.SeePlayer, StateID.NullStateID);
        Assert.Equal(StateID.NullStateID, run.GetTargetStateID(Transition.SeePlayer));
        fsm.PerformTransition(Transition.SeePlayer);
        fsm.PerformTransition(Transition.Null);
        Assert.Equal(0, run.entered);

        // The RunAct's own id is ChaseState, as Deletestate shows below. Adding the pair twice is
        // tolerated, and performing it exits and re-enters the same state, giving counts of 1 and
        // 1.
        run.AddTransition(Transition.SeePlayer, StateID.ChaseState);
        run.AddTransition(Transition.SeePlayer, StateID.ChaseState);
        fsm.PerformTransition(Transition.SeePlayer);
        Assert.Equal((1, 1), (run.left, run.entered));

        // After DeleteTransition, SeePlayer no longer fires, so entered stays at 1.
        run.DeleteTransition(Transition.SeePlayer);
        fsm.PerformTransition(Transition.SeePlayer);
        Assert.Equal(1, run.entered);
    }

    [Fact]
    public void DeletestateRefusesNullAndUnknownStates()
    {
        var fsm = new StateMachine();
        var run = new CountingRunAct(fsm);
        fsm.AddState(run);
        run.AddTransition(Transition.SeePlayer, StateID.ChaseState);

        // NullStateID is refused. ChaseState is deleted once and refused the second time. After
        // that, the transition finds no state and nothing is entered.
        Assert.False(fsm.Deletestate(StateID.NullStateID));
        Assert.True(fsm.Deletestate(StateID.ChaseState));
        Assert.False(fsm.Deletestate(StateID.ChaseState));
        fsm.PerformTransition(Transition.SeePlayer);
        Assert.Equal(0, run.entered);
    }
}
