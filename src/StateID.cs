/// <summary>
/// States of the small state machine in statesBase.cs; NullStateID stands for no state.
/// </summary>
public enum StateID
{
    NullStateID,
    ChaseState
}

/// <summary>
/// Transitions between states; Null stands for no transition.
/// </summary>
public enum Transition
{
    Null,
    SeePlayer
}
