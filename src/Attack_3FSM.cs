/*
 * Third attack state; the base class sets the trigger on Enter and resets it on Exit.
 */
using UnityEngine;

public class Attack_3FSM : MonAnimationBase
{
    public Attack_3FSM(Animator ani, string triggerName) : base(ani, triggerName)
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
