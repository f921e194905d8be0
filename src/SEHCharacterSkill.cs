/*
 * Tracks the timed power-ups on one character and publishes them as a bitmask. Each Update
 * advances the timer of every active effect and closes the effect once its limit is reached. It
 * then rebuilds the invincible and magnet bits from the flags that are still on. Skill values map
 * to bits as 1 << value, and other code reads the mask through GetSkill. Init must run first to
 * collect the skinned renderers under the first child. SetCharacterEffect must also be called
 * before a shield is opened or closed, because those calls use the effect object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHCharacterSkill : MonoBehaviour
{
    private ZALTARIOCharacterEffect m_characterEffect;
    private bool m_bIsMagnet;
    private bool m_bIsMagnetProp;
    private bool m_bIsShieldProp;
    private bool m_bIsDoubleScore;
    private bool m_bIsDoubleCoin;
    /// <summary>
    /// 只有角色技能双倍
    /// </summary>
    private bool m_IsDoubleCoinRole;
    private bool m_bIsInvincible;
    /// <summary>
    /// Has no timer; it stays on until SetInvincible2Skill(false).
    /// </summary>
    private bool m_bIsInvincible2; //特殊无敌，交通灯用，直到结束
    private float m_fCurMagnetTime;
    private float m_fCurMagnetPropTime;
    private float m_fCurShieldPropTime;
    private float m_fCurDoubleScoreTime;
    private float m_fCurDoubleCoinTime;
    /// <summary>
    /// 只有角色技能双倍
    /// </summary>
    private float m_fCurDoubleCoinRoleTime;
    private float m_fCurSuperTime;
    private float m_fCurInvincibleTime;
    private float m_fCurChargeTime;
    /// <summary>
    /// Frame counter that cycles from 0 to 13 while invincibility is active.
    /// </summary>
    private int m_iCurInvincible;

    private List<SkinnedMeshRenderer> m_lstSkinnedMeshRenderer;

    private int curSkill;


    public bool m_bIsPlayAudio { get; set; }

    public void Init()
    {
        m_lstSkinnedMeshRenderer = new List<SkinnedMeshRenderer>();
        // Only direct children of the first child are searched; deeper renderers are not
        // collected.
        for (int i = 0; i < base.transform.GetChild(0).transform.childCount; i++ )
        {
            SkinnedMeshRenderer _m = base.transform.GetChild(0).GetChild(i).GetComponent<SkinnedMeshRenderer>();
            if (_m != null)
            {
                m_lstSkinnedMeshRenderer.Add(_m);
            }
        }
        m_bIsPlayAudio = true;
    }

    public void SetCharacterEffect(ZALTARIOCharacterEffect _cEff)
    {
        m_characterEffect = _cEff;
    }

    void Update()
    {
        // Timers run first, so an effect that expires this frame has already dropped its bit when
        // the checks below rebuild the mask.
        PropSkillCountDown();
        CheckNeedInvincible();
        CheckNeedMagnet();
    }

    /// <summary>
    /// Limits in seconds: shield 30, double coin 10, role double coin 10, magnet 1, prop magnet 1,
    /// double score 5, invincible 3. Timers add Time.deltaTime, so they pause when the time scale
    /// is 0.
    /// </summary>
    private void PropSkillCountDown()
    {
        if (m_bIsShieldProp)
        {
            m_fCurShieldPropTime += Time.deltaTime;
            if (m_fCurShieldPropTime >= 30f)
            {
                CloseShieldPropSkill();
            }
        }
        if (m_bIsDoubleCoin)
        {
            m_fCurDoubleCoinTime += Time.deltaTime;
            if (m_fCurDoubleCoinTime >= 10f)
            {
                CloseDoubleCoinSkill();
            }
        }
        if (m_IsDoubleCoinRole)
        {
            m_fCurDoubleCoinRoleTime += Time.deltaTime;
            if (m_fCurDoubleCoinRoleTime >= 10f)
            {
                CloseDoubleCoinRoleSkill();
            }
        }
        if (m_bIsMagnet)
        {
            m_fCurMagnetTime += Time.deltaTime;
            if (m_fCurMagnetTime >= 1f)
            {                                
                CloseMagnetSkill();
            }
        }

        if (m_bIsMagnetProp)
        {
            m_fCurMagnetPropTime += Time.deltaTime;
            if (m_fCurMagnetPropTime >= 1f)
            {
                CloseMagnetPropSkill();
            }
        }

        if (m_bIsDoubleScore)
        {
            m_fCurDoubleScoreTime += Time.deltaTime;
            if (m_fCurDoubleScoreTime >= 5f)
            {
                CloseDoubleScoreSkill();
            }
        }

        if (m_bIsInvincible)
        {
            m_iCurInvincible ++;
            if (m_iCurInvincible >= 14)
            {
                m_iCurInvincible = 0;
            }

            m_fCurInvincibleTime += Time.deltaTime;
            if (m_fCurInvincibleTime >= 3.0f)
            {
                CloseInvincibleSkill();
            }
        }
    }

    private void CheckNeedInvincible()
    {
        //角色技能，道具技能都通用。
        if(m_bIsInvincible || m_bIsShieldProp || m_bIsInvincible2)
        {
            AddSkill( (int)RoleSkills.Invincible);
        }
        else
        {
            curSkill = curSkill &~(1 << (int)RoleSkills.Invincible);
        }
    }

    private void CheckNeedMagnet()
    {
        if(m_bIsMagnet || m_bIsMagnetProp)
        {
            AddSkill((int)RoleSkills.Magent);
        }
        else
        {
            curSkill = curSkill &~(1 << (int)RoleSkills.Magent);
        }
    }

    public void Stop(bool _b)
    {
        if (_b)
        {
            AddSkill((int)RoleSkills.Stop);
        }
        else
        {
            curSkill = curSkill & ~(1 << (int)RoleSkills.Stop);
        }
    }

    public void Dead(bool _b)
    {
        if (_b)
        {
            AddSkill((int)RoleSkills.Dead);
        }
        else
        {
            curSkill = curSkill & ~(1 << (int)RoleSkills.Dead);
        }
    }
    
    public void OpenShieldPropSkill()
    {
        // Opening an effect that is already active changes nothing and does not restart its timer;
        // the same guard is used for double coin, role double coin and both magnets.
        if (m_bIsShieldProp == false)
        {
            m_bIsShieldProp = true;
            m_fCurShieldPropTime = 0f;
            SEHAudioManager.Instance.PlayAudio("Shield", false, true, AudioType.Sound);
            m_characterEffect.ActiveShieldEffect(true);
        }
    }

    public void OpenDoubleCoinSkill()
    {
        if (m_bIsDoubleCoin == false)
        {
            AddSkill((int)RoleSkills.Coin_X2);
            m_bIsDoubleCoin = true;
            m_fCurDoubleCoinTime = 0f;
        }
    }

    /// <summary>
    /// 强制金币
    /// </summary>
    public void SetEnForceCoin()
    {
        AddSkill((int)RoleSkills.EnForceCoin);
    }

    public void EndEnForceCoin()
    {
        curSkill = curSkill & ~(1 << (int)RoleSkills.EnForceCoin);
    }

    /// <summary>
    /// 角色技能双倍 Double_Coin_Role
    /// </summary>
    public void OpenDoubleCoinRoleSkill()
    {
        if (m_IsDoubleCoinRole == false)
        {
            m_IsDoubleCoinRole = true;
            m_fCurDoubleCoinRoleTime = 0f;

            // Sets the same Coin_X2 bit as the prop double coin. Closing either source clears that
            // bit, while IsDoubleCoin reads the two flags instead.
            AddSkill((int)RoleSkills.Coin_X2);
        }
    }

    public void OpenMagnetSkill()
    {
        if (m_bIsMagnet == false)
        {
            m_bIsMagnet = true;
            m_fCurMagnetTime = 0f;
        }

        
    }

    public void OpenMagnetPropSkill()
    {
        if (m_bIsMagnetProp == false)
        {
            m_bIsMagnetProp = true;
            m_fCurMagnetPropTime = 0f;
            SEHAudioManager.Instance.PlayAudio("Magnet", true, true, AudioType.Sound);
        }
    }

    public void OpenDoubleScoreSkill()
    {
        // Unlike the other openers this has no guard, so opening it again restarts the 5 second
        // timer.
        AddSkill((int)RoleSkills.Score_X2);
        m_bIsDoubleScore = true;
        m_fCurDoubleScoreTime = 0f;
        
    }

    private void OpenInvincibleSkill()
    {
        m_bIsInvincible = true;
        m_fCurInvincibleTime = 0f;
    }

    private void CloseInvincibleSkill()
    {
        m_iCurInvincible = 0;
        m_bIsInvincible = false;
    }

    public void SetInvincible2Skill(bool _b)
    {
        m_bIsInvincible2 = _b;
    }

    private void CloseShieldPropSkill()
    {
        m_bIsShieldProp = false;
        m_characterEffect.ActiveShieldEffect(false);
    }

    private void CloseMagnetSkill()
    {
        m_bIsMagnet = false;
    }

    private void CloseMagnetPropSkill()
    {
        m_bIsMagnetProp = false;
        SEHAudioManager.Instance.StopAudio("Magnet");
    }

    public void CloseDoubleCoinSkill()
    {
        curSkill = curSkill & ~(1 << (int)RoleSkills.Coin_X2);
        m_bIsDoubleCoin = false;
    }

    public void CloseDoubleCoinRoleSkill()
    {
        curSkill = curSkill & ~(1 << (int)RoleSkills.Coin_X2);
        m_IsDoubleCoinRole = false;
    }
  
    public void CloseDoubleScoreSkill()
    {
        curSkill = curSkill & ~(1 << (int)RoleSkills.Score_X2);
        m_bIsDoubleScore = false;
    }

    /// <summary>
    /// Each listed skill ORs in its bit, e.g. a value of 3 sets 8. Acc and any unlisted value leave
    /// the mask unchanged, and time is not read.
    /// </summary>
    public void AddSkill(int skill, float time = 0)
    {
        if (IsSkill(skill, RoleSkills.EnForceCoin))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Magent))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Invincible))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Coin_X2))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Score_X2))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Acc))
        {
        }
        else if (IsSkill(skill, RoleSkills.Dead))
        {
            curSkill = curSkill | (1 << skill);
        }
        else if (IsSkill(skill, RoleSkills.Stop))
        {
            curSkill = curSkill | (1 << skill);
        }
    }

    public int GetSkill()
    {
        return curSkill;
    }

    public bool IsSkill(int skill, RoleSkills rSkill)
    {
        if (skill == (int)rSkill)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the same alpha to every collected renderer; going through material gives each
    /// renderer its own material instance.
    /// </summary>
    private void SetShaderAlpha(float _Alpha)
    {
        foreach (SkinnedMeshRenderer Mr in m_lstSkinnedMeshRenderer)
        {
            Mr.material.SetFloat("_Alpha", _Alpha);
        }
    }

    /// <summary>
    /// Same effect on the Stop bit as Stop(true); ResumeSkill matches Stop(false).
    /// </summary>
    public void StopSkill()
    {
        curSkill = curSkill | (1 << (int)RoleSkills.Stop);
    }

    public void ResumeSkill()
    {
        curSkill = curSkill & ~(1 << (int)RoleSkills.Stop);
    }

    public bool IsDoubleCoin()
    {
        bool _isDouble = false;
        if (m_bIsDoubleCoin || m_IsDoubleCoinRole)
        {
            _isDouble = true;
        }
        return _isDouble;
    }

    public bool IsMagnet()
    {
        bool _isMagnet = false;
        // Only the prop magnet counts here, although the Magent bit is also set by the role
        // magnet.
        if (m_bIsMagnetProp)
        {
            _isMagnet = true;
        }
        return _isMagnet;
    }
}
