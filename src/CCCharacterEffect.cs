/*
 * Shows visual effects for one player. The skill-1 hit, acceleration and lightning effects are
 * created once with CreateOneEffect on first use. They are parented to the player with zero local
 * position and rotation, and after that they are only switched on or off. The exclamation and plus
 * effects are spawned anew with CreateEffect on each call, at a world position above the player.
 * SetPlayer must be called before any Show method, since every one of them reads
 * m_player.transform.
 */
using UnityEngine;

public class CCCharacterEffect {

    private ColCarPlayer m_player;

    private GameObject m_skill1HitEff;
    /// <summary>
    /// Taken from the effect object when it is created. If the object has no EffectScaler it stays
    /// null, and scale requests are then ignored.
    /// </summary>
    private EffectScaler m_skill1HitScaler;

    private GameObject m_accEff;

    private GameObject m_lightningEff;
    private EffectScaler m_lightningScaler;


    public void SetPlayer(ColCarPlayer _player)
    {
        m_player = _player;
    }

    /// <summary>
    /// 显示1技能攻击特效
    /// </summary>
    /// <param name="_b"></param>
    /// <param name="_scaler"></param>
    public void ShowSkill1HitEff(bool _b, float _scaler)
    {
        // The object is created on the first call even when _b is false, so hiding before any show
        // still creates it, inactive.
        if(m_skill1HitEff == null)
        {
            m_skill1HitEff = SEHEffectManage.Instance.CreateOneEffect("skill_01_hit");
            m_skill1HitEff.transform.SetParent(m_player.transform);
            m_skill1HitEff.transform.localPosition = Vector3.zero;
            m_skill1HitEff.transform.localEulerAngles = Vector3.zero;
            m_skill1HitScaler = m_skill1HitEff.GetComponent<EffectScaler>();
        }
        m_skill1HitEff.SetActive(_b);
        // The scale is applied on both show and hide calls.
        if(m_skill1HitScaler != null)
        {
            m_skill1HitScaler.SetScaler(_scaler);
        }
    }

    /// <summary>
    /// 显示加速特效
    /// </summary>
    /// <param name="_b"></param>
    public void ShowAccEff(bool _b)
    {
        // Same lazy create-then-toggle pattern as the skill-1 hit effect, but this effect has no
        // scaler.
        if(m_accEff == null)
        {
            m_accEff = SEHEffectManage.Instance.CreateOneEffect("impact_ass");
            m_accEff.transform.SetParent(m_player.transform);
            m_accEff.transform.localPosition = Vector3.zero;
            m_accEff.transform.localEulerAngles = Vector3.zero;
        }
        m_accEff.SetActive(_b);
    }

    /// <summary>
    /// 显示闪电特效(无的时候创建)
    /// </summary>
    /// <param name="_b"></param>
    /// <param name="_scaler"></param>
    public void ShowLightningEff(bool _b, float _scaler)
    {
        if(m_lightningEff == null)
        {
            m_lightningEff = SEHEffectManage.Instance.CreateOneEffect("hit_electric");
            m_lightningEff.transform.SetParent(m_player.transform);
            m_lightningEff.transform.localPosition = Vector3.zero;
            m_lightningEff.transform.localEulerAngles = Vector3.zero;
            m_lightningScaler = m_lightningEff.GetComponent<EffectScaler>();
        }
        m_lightningEff.SetActive(_b);
        if(m_lightningScaler != null)
        {
            m_lightningScaler.SetScaler(_scaler);
        }
    }

    /// <summary>
    /// 显示感叹号
    /// </summary>
    /// <param name="_y"></param>
    public void ShowExclamationEff(float _y)
    {
        // A new object is made on each call and no reference is kept here.
        GameObject eff = SEHEffectManage.Instance.CreateEffect("gantanhao");
        // Offset by _y in world space above the player. The zero world rotation keeps it upright
        // whatever way the player faces.
        eff.transform.position = m_player.transform.position + new Vector3(0f, _y, 0f);
        eff.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 显示加一特效
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_y"></param>
    public void ShowPulsEff(int _id, float _y)
    {
        GameObject eff = null;
        // Only the exact values 1 and 2 get their own effects. Any other id, including 0 or a
        // negative value, shows "plus3".
        switch(_id)
        {
            case 1:
                eff = SEHEffectManage.Instance.CreateEffect("plus1");
                break;
            case 2:
                eff = SEHEffectManage.Instance.CreateEffect("plus2");
                break;
            default:
                eff = SEHEffectManage.Instance.CreateEffect("plus3");
                break;
        }
        eff.transform.position = m_player.transform.position + new Vector3(0f, _y, 0f);
        eff.transform.eulerAngles = Vector3.zero;
    }

}
