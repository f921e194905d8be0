using UnityEngine;

/// <summary>
/// Taunt state; entering sets the given Animator trigger and exiting resets it through the base
/// class.
/// </summary>
public class TauntFSM : MonAnimationBase
{
    public TauntFSM(Animator ani, string triggerName) : base(ani, triggerName)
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
