/*
 * Second attack state; entering sets the given Animator trigger and exiting resets it through the
 * base class.
 */
using UnityEngine;

public class Attack_2FSM : MonAnimationBase
{
    public Attack_2FSM(Animator ani, string triggerName) : base(ani, triggerName)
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
