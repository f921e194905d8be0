/*
 * Hit-reaction state; Enter sets its Animator trigger and Exit resets it, both through the base
 * class.
 */
using UnityEngine;

public class BehitFSM : MonAnimationBase
{
    public BehitFSM(Animator ani, string triggerName) : base(ani, triggerName)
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
