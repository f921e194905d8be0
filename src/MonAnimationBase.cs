/*
 * Animation state bound to one Animator trigger. Enter fires the trigger and Exit resets it, so an
 * unconsumed trigger doesn't stay set.
 */
using UnityEngine;

public class MonAnimationBase
{
    protected Animator baseAnimator;
    protected string TriggerName;

    public MonAnimationBase(Animator ani, string triggerName)
    {
        baseAnimator = ani;
        TriggerName = triggerName;
    }

    public virtual float GetLength()
    {
        // Gives the length of layer 0's current state, which may not yet be the newly triggered
        // one.
        return baseAnimator.GetCurrentAnimatorStateInfo(0).length;
    }
    public virtual void Enter()
    {
        baseAnimator.SetTrigger(TriggerName);
    }

    public virtual void Exit()
    {
        baseAnimator.ResetTrigger(TriggerName);
    }
}
