/*
 * Drives a Unity Animator through named triggers. PlayerAnim maps each CharacterAnim value to a
 * state name and a trigger name. It then clears the trigger fired by the previous call and fires
 * the new trigger only when layer 0 is not already in the matching state. SetAnimator must be
 * called first; until an Animator is set, PlayerAnim returns without doing anything.
 */
using UnityEngine;

public class CCCharacterAnim {

    private Animator m_animator;
    /// <summary>
    /// Name of the trigger from the previous PlayerAnim call, kept so the next call can reset it.
    /// </summary>
    private string m_strLastTrigger;


    public CCCharacterAnim()
    {
    }

    public void SetAnimator(Animator _anim)
    {
        m_animator = _anim;
    }

    /// <summary>
    /// 播放角色动画
    /// </summary>
    /// <param name="_animType"></param>
    public void PlayerAnim(CharacterAnim _animType)
    {
        if (m_animator == null)
            return;
        //重置触发器 上一次播放的触发器
        if (!string.IsNullOrEmpty(m_strLastTrigger))
        {
            // Clears a trigger from the previous call that may still be pending, so it cannot fire
            // a second transition after the new one.
            m_animator.ResetTrigger(m_strLastTrigger);
        }
        string strTrigger = string.Empty;//触发器名
        string strStateName = string.Empty;//状态机的名子
        bool isAgainUpdateTime = false;
        // Speed goes back to 1 on every call, whatever another caller set it to.
        m_animator.speed = 1.0f;
        switch(_animType)
        {
            case CharacterAnim.Move:
                strStateName = "Move";
                strTrigger = "MoveTrigger";
                break;
            case CharacterAnim.Big:
                strStateName = "Big";
                strTrigger = "BigTrigger";
                break;
            case CharacterAnim.ToHit:
                strStateName = "ToHit";
                strTrigger = "ToHitTrigger";
                break;
            case CharacterAnim.BackHit:
                strStateName = "BackHit";
                strTrigger = "BackHitTrigger";
                break;
            case CharacterAnim.LeftHit:
                strStateName = "LeftHit";
                strTrigger = "LeftHitTrigger";
                break;
            case CharacterAnim.RightHit:
                strStateName = "RightHit";
                strTrigger = "RightHitTrigger";
                break;
            case CharacterAnim.Fire:
                strStateName = "Fire";
                strTrigger = "FireTrigger";
                break;
            case CharacterAnim.Skill:
                strStateName = "Skill";
                strTrigger = "SkillTrigger";
                break;
            case CharacterAnim.Lightning:
                strStateName = "Lightning";
                strTrigger = "LightningTrigger";
                break;
        }
        // Only layer 0 is checked; other layers do not affect whether the trigger fires.
        AnimatorStateInfo animatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        if (isAgainUpdateTime)
        {
            m_animator.ResetTrigger(strTrigger);
            m_animator.SetTrigger(strTrigger);
        }
        else
        {
            // If the state is already playing, the trigger is not set, so the clip is not
            // restarted; for example, asking for Move while in "Move" leaves the animation
            // running.
            if (!animatorStateInfo.IsName(strStateName))
            {
                m_animator.SetTrigger(strTrigger);
            }
        }
        // Stored even when the trigger was not set, so the next call resets it anyway.
        m_strLastTrigger = strTrigger;
    }
}
