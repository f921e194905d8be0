using UnityEngine;

/// <summary>
/// Death state; Enter sets its Animator trigger and Exit resets it through the base class.
/// </summary>
public class DieFSM : MonAnimationBase
{
    public DieFSM(Animator ani, string triggerName) : base(ani, triggerName)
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
