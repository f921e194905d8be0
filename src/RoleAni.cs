/*
 * Drives a role's Animator from the animation type set through RoleAniBase.SetStatue. Each call
 * first clears the previously fired trigger, then fires the trigger for the new type unless layer
 * 0 already plays the matching state.
 */
using UnityEngine;

public class RoleAni : RoleAniBase 
{
    private string mLastTrigger;
    
    protected override void OnCreate()
    {
        base.OnCreate();

        mAnimator = transform.GetComponent<Animator>();
    }
    
    protected override void OnSetStatue()
    {
        base.OnSetStatue();
        // Resetting the last trigger keeps one that was set but not yet consumed from firing after
        // the type has changed.
        if (!string.IsNullOrEmpty(mLastTrigger))
        {
            mAnimator.ResetTrigger(mLastTrigger);
        }
        //是否重新播放
        bool isOverride = false;
        //播放动画
        string triggerName = string.Empty;
        //检查名称
        string aniName = string.Empty;

        switch (mERoleAniType)
        {
            case ERoleAniType.Idle:
                break;
            case ERoleAniType.Run:
                break;
            default:
                break;
        }
        
        //状态机上是否存在该动作
        if (!IsExistTrigger(triggerName))
        {
            return;
        }
        //判断动作状态
        AnimatorStateInfo curStateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
        if (isOverride)
        {
            mAnimator.ResetTrigger(triggerName);
            mAnimator.SetTrigger(triggerName);
        }
        else
        {
            // Without override, the trigger is set only when layer 0 is not already in the named
            // state, so a running animation is not restarted.
            if (!curStateInfo.IsName(aniName))
            {
                mAnimator.SetTrigger(triggerName);
            }
        }
        mLastTrigger = triggerName;
    }
}
