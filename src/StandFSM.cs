using UnityEngine;

/// <summary>
/// Idle state; Enter sets its Animator trigger and Exit resets it through the base class.
/// </summary>
public class StandFSM : MonAnimationBase
{
    public StandFSM(Animator ani, string triggerName) : base(ani, triggerName)
    {
    }

    public override void Enter()
    {
        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
    }
}
