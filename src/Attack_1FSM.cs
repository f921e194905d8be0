/*
 * Attack state whose Enter sets and Exit resets its Animator trigger, both done by the base class.
 */
using UnityEngine;

public class Attack_1FSM : MonAnimationBase
{
    public Attack_1FSM(Animator ani, string triggerName):base(ani, triggerName)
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
