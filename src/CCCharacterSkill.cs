/*
 * Runs a character's special skill as a timed sequence chosen by model ID. CreateSkill locks the
 * player as each model requires (super state, no control, no movement), plays the skill animation,
 * records which skill is running and zeroes the timer. Logic, called each frame, advances the
 * timer. At model-specific times it spawns the effect, shakes the camera when the owner is the
 * human player, and finally removes the locks and hides the effect. SetPlayer and SetModelID must
 * be called before CreateSkill. IsSureStore reports whether the character is idle, and DieRecycle
 * stops any running skill and hides every effect object.
 */
using UnityEngine;

public class CCCharacterSkill {

    private ColCarPlayer m_player;
    private int m_iModelID;
    /// <summary>
    /// Seconds since CreateSkill; models 6 and 7 reset it to zero between stages.
    /// </summary>
    private float m_fTime;
    /// <summary>
    /// Zero means idle; any other value is the model ID whose sequence Logic is running.
    /// </summary>
    private int m_iCreateSkillID;
    /// <summary>
    /// The scale given to CreateSkill, kept for the effects Logic spawns on later frames.
    /// </summary>
    private float m_fSkillScaler;

    private GameObject m_skill1Obj;
    /// <summary>
    /// Stage counters such as this one start at 0 and move to 1 once the stage's action has run, so
    /// it runs only once.
    /// </summary>
    private int m_iSkill1ID;
    private GameObject m_skill2Obj;
    private int m_iSkill2ID;
    /// <summary>
    /// Model 3 has a single timed stage, so it has no stage counter.
    /// </summary>
    private GameObject m_skill3Obj;

    private GameObject m_skill4Obj;
    private int m_iSkill4ID;

    private GameObject m_skill5Obj;
    private int m_iSkill5ID;

    private GameObject m_skill6Obj;
    private int m_iSkill6ID;

    private GameObject m_skill7Obj;
    private int m_iSkill7ID;


    public void SetPlayer(ColCarPlayer _p)
    {
        m_player = _p;
    }

    public void SetModelID(int _id)
    {
        m_iModelID = _id;
    }

    /// <summary>
    /// 逻辑
    /// </summary>
    public void Logic()
    {
        if(m_iCreateSkillID != 0)
        {
            // The timer runs only while a skill is active, so idle time is not counted.
            m_fTime += Time.deltaTime;
        }
        switch(m_iCreateSkillID)
        {
            // Model 1 spawns "skill_02" at 1.1 s and releases the player at 2.4 s; both times are
            // measured from CreateSkill.
            case 1:
                if(m_iSkill1ID == 0)
                {
                    if(m_fTime >= 1.1f)
                    {
                        // Not parented, so the effect stays where the player was when it spawned.
                        m_skill1Obj = SEHEffectManage.Instance.CreateEffect("skill_02");
                        m_skill1Obj.transform.position = m_player.transform.position;
                        m_skill1Obj.transform.eulerAngles = m_player.transform.eulerAngles;
                        CharacterSkillTrigger skill1Trigger = m_skill1Obj.GetComponent<CharacterSkillTrigger>();
                        skill1Trigger.SetScaler(m_fSkillScaler);
                        skill1Trigger.SetUsePlayer(m_player);
                        m_iSkill1ID = 1;
                        // Only the human player's skill shakes the camera; AI players with the
                        // same model do not.
                        if(CCCharacterManage.Instance.pPlayer == m_player)
                        {
                            CCCameraManage.Instance.ShakeCamera();
                        }
                    }
                }
                else 
                {
                    if(m_fTime >= 2.4f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_iCreateSkillID = 0;
                        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);
                    }
                }
                break;
            // Model 2 spawns "Skill_08" at 0.5 s and starts a looping shake for the human player.
            // At 4 s it releases the player and stops the shake; DieRecycle stops it if the
            // character dies in between.
            case 2:
                if (m_iSkill2ID == 0)
                {
                    if (m_fTime >= 0.5f)
                    {
                        m_skill2Obj = SEHEffectManage.Instance.CreateEffect("Skill_08");
                        m_skill2Obj.transform.position = m_player.transform.position;
                        m_skill2Obj.transform.eulerAngles = m_player.transform.eulerAngles;
                        CharacterSkillTrigger skill2Trigger = m_skill2Obj.GetComponent<CharacterSkillTrigger>();
                        skill2Trigger.SetScaler(m_fSkillScaler);
                        skill2Trigger.SetUsePlayer(m_player);
                        m_iSkill2ID = 1;
                        if (CCCharacterManage.Instance.pPlayer == m_player)
                        {
                            CCCameraManage.Instance.LoopShakeCamera();
                        }
                    }
                }
                else if (m_iSkill2ID == 1)
                {
                    if (m_fTime >= 4f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_iCreateSkillID = 0;
                        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);
                        if (CCCharacterManage.Instance.pPlayer == m_player)
                        {
                            CCCameraManage.Instance.StopShakeCamera();
                        }
                    }
                }
                break;
            // Model 3 never locks control or movement; after 6.2 s it hides the reused effect and
            // clears only the super state.
            case 3:
                if(m_fTime > 6.2f)
                {
                    m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);
                    m_skill3Obj.SetActive(false);
                    m_player.SetSuper(false);
                    m_iCreateSkillID = 0;
                }
                break;
            // Model 4's effect is already placed by CreateSkill. Logic only shakes the camera
            // after 1.4 s and releases the player and hides the effect after 2.3 s.
            case 4:
                if(m_iSkill4ID == 0)
                {
                    if(m_fTime > 1.4f)
                    {
                        if (CCCharacterManage.Instance.pPlayer == m_player)
                        {
                            CCCameraManage.Instance.ShakeCamera();
                        }
                        // Moving to stage 1 makes the shake happen only once.
                        m_iSkill4ID++;
                    }
                }
                else 
                {
                    if(m_fTime > 2.3f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);
                        m_skill4Obj.SetActive(false);
                        m_iCreateSkillID = 0;
                    }
                }
                break;
            // Model 5 spawns "Skill_07" at 1.1 s at the player's position and facing, and releases
            // the player at 1.8 s.
            case 5:
                if(m_iSkill5ID == 0)
                {
                    if(m_fTime > 1.1f)
                    {
                        m_skill5Obj = SEHEffectManage.Instance.CreateEffect("Skill_07");
                        m_skill5Obj.transform.position = m_player.transform.position;
                        m_skill5Obj.transform.eulerAngles = m_player.transform.eulerAngles;
                        CharacterSkillTrigger skill5Trigger = m_skill5Obj.GetComponent<CharacterSkillTrigger>();
                        skill5Trigger.SetScaler(m_fSkillScaler);
                        skill5Trigger.SetUsePlayer(m_player);
                        m_iSkill5ID = 1;
                    }
                }
                else if(m_iSkill5ID == 1)
                {
                    if(m_fTime > 1.8f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_iCreateSkillID = 0;
                    }
                }
                break;
            // Model 6 runs three stages, each with its own timer reset. The effect appears at 0.8
            // s. The player is released 1.6 s later, 2.4 s in total. The effect is hidden 3 s
            // after that, about 5.4 s in total.
            case 6:
                if(m_iSkill6ID == 0)
                {
                    if(m_fTime > 0.8f)
                    {
                        // Created once and left attached to the player; later casts only move it
                        // and switch it on again.
                        if(m_skill6Obj == null)
                        {
                            m_skill6Obj = SEHEffectManage.Instance.CreateOneEffect("skill_01");
                            m_skill6Obj.transform.SetParent(m_player.transform);
                            m_skill6Obj.transform.localEulerAngles = Vector3.zero;
                        }
                        // The forward offset grows with the scale: a scaler of 1 gives z = 0 and a
                        // scaler of 3 gives z = 1.0, always 0.5 units up.
                        m_skill6Obj.transform.localPosition = new Vector3(0f, 0.5f, (m_fSkillScaler - 1f) * 0.5f);
                        CharacterSkillTrigger skill6Trigger = m_skill6Obj.GetComponent<CharacterSkillTrigger>();
                        skill6Trigger.SetScaler(m_fSkillScaler);
                        skill6Trigger.SetUsePlayer(m_player);
                        m_skill6Obj.SetActive(true);

                        m_fTime = 0;
                        m_iSkill6ID = 1;
                    }
                }
                else if(m_iSkill6ID == 1)
                {
                    if (m_fTime > 1.6f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);

                        m_fTime = 0;
                        m_iSkill6ID = 2;
                    }
                }
                else if(m_iSkill6ID == 2)
                {
                    if(m_fTime > 3f)
                    {
                        m_skill6Obj.SetActive(false);
                        m_iCreateSkillID = 0;
                    }
                }
                break;
            // Model 7 releases the player after 2.5 s and resets the timer. The effect made in
            // CreateSkill stays for 8 s more, and IsSureStore keeps returning false until it is
            // hidden.
            case 7:
                if(m_iSkill7ID == 0)
                {
                    if(m_fTime > 2.5f)
                    {
                        m_player.SetSuper(false);
                        m_player.SetNotControl(false);
                        m_player.SetNotMove(false);
                        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Move);
                        m_fTime = 0f;
                        m_iSkill7ID = 1;
                    }
                }
                else if(m_fTime >= 8f)
                {
                    m_skill7Obj.SetActive(false);
                    m_iCreateSkillID = 0;
                }
                break;
        }
    }

    /// <summary>
    /// 创建技能
    /// </summary>
    /// <param name="_scaler"></param>
    public void CreateSkill(float _scaler = 1f)
    {
        // Model IDs 1 to 7 have cases; the work after the switch runs for every ID.
        switch (m_iModelID)
        {
            case 1:
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                // Resetting the stage makes Logic spawn a fresh effect for this cast.
                m_iSkill1ID = 0;
                break;
            case 2:
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                m_iSkill2ID = 0;
                break;
            case 3:
                // Model 3's effect is created on first use, parented at zero offset, and switched
                // on again for each cast.
                if(m_skill3Obj == null)
                {
                    m_skill3Obj = SEHEffectManage.Instance.CreateOneEffect("Skill_5");
                    m_skill3Obj.transform.SetParent(m_player.transform);
                    m_skill3Obj.transform.localPosition = new Vector3(0f, 0f, 0f);
                    m_skill3Obj.transform.localEulerAngles = Vector3.zero;
                }
                CharacterSkillTrigger skillTrigger = m_skill3Obj.GetComponent<CharacterSkillTrigger>();
                // _scaler is used directly because the effect turns on now, not in a later Logic
                // frame.
                skillTrigger.SetScaler(_scaler);
                skillTrigger.SetUsePlayer(m_player);
                m_skill3Obj.SetActive(true);
                m_player.SetSuper(true);
                break;
            case 4:
                m_skill4Obj = SEHEffectManage.Instance.CreateEffect("skill_04");
                // Placed ahead of the player along its facing, at a distance of 10 + (_scaler - 1)
                // * 10 units. A scaler of 1 gives 10 units and 1.5 gives 15.
                m_skill4Obj.transform.position = m_player.transform.position + m_player.transform.rotation * new Vector3(0f, 0f, 10f + (_scaler - 1) * 10);
                m_skill4Obj.transform.eulerAngles = m_player.transform.eulerAngles;
                skillTrigger = m_skill4Obj.GetComponent<CharacterSkillTrigger>();
                skillTrigger.SetScaler(_scaler);
                skillTrigger.SetUsePlayer(m_player);
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                m_iSkill4ID = 0;
                break;
            case 5:
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                m_iSkill5ID = 0;
                break;
            case 6:
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                m_iSkill6ID = 0;
                break;
            case 7:
                m_skill7Obj = SEHEffectManage.Instance.CreateEffect("Skill_6");
                m_skill7Obj.transform.position = m_player.transform.position;
                m_skill7Obj.transform.eulerAngles = m_player.transform.eulerAngles;
                skillTrigger = m_skill7Obj.GetComponent<CharacterSkillTrigger>();
                skillTrigger.SetScaler(_scaler);
                skillTrigger.SetUsePlayer(m_player);
                m_skill7Obj.SetActive(true);
                m_player.SetSuper(true);
                m_player.SetNotControl(true);
                m_player.SetNotMove(true);
                m_iSkill7ID = 0;
                break;
        }
        // The clip name is "skill" followed by the model ID, for example "skill3". It is played
        // only when the player's pIsAudio flag is set.
        if (m_player.pIsAudio)
        {
            SEHAudioManager.Instance.PlayAudio("skill" + m_iModelID, false, true, AudioType.Sound);
        }
        m_player.pCharacterAnim.PlayerAnim(CharacterAnim.Skill);
        // Set after the switch, so all of Logic's times count from this point.
        m_fTime = 0f;
        m_iCreateSkillID = m_iModelID;
        m_fSkillScaler = _scaler;
    }

    /// <summary>
    /// 是否有技能播放
    /// </summary>
    /// <returns></returns>
    public bool IsSureStore()
    {
        // Returns true when no skill sequence is running.
        if (m_iCreateSkillID == 0)
            return true;
        return false;
    }

    /// <summary>
    /// 死亡回收
    /// </summary>
    public void DieRecycle()
    {
        // The looping shake is stopped only in the stretch where model 2 has started it and Logic
        // has not yet stopped it, and only for the human player.
        if (m_iCreateSkillID == 2 && m_iSkill2ID == 1 && CCCharacterManage.Instance.pPlayer == m_player)
        {
            CCCameraManage.Instance.StopShakeCamera();
        }
        // Cleared first so that Logic stops advancing any sequence; every effect object that
        // exists is then hidden.
        m_iCreateSkillID = 0;
        if(m_skill1Obj != null)
        {
            m_skill1Obj.SetActive(false);
        }
        if(m_skill2Obj != null)
        {
            m_skill2Obj.SetActive(false);
        }
        if(m_skill3Obj != null)
        {
            m_skill3Obj.SetActive(false);
        }
        if(m_skill4Obj != null)
        {
            m_skill4Obj.SetActive(false);
        }
        if(m_skill5Obj != null)
        {
            m_skill5Obj.SetActive(false);
        }
        if(m_skill6Obj != null)
        {
            m_skill6Obj.SetActive(false);
        }
        if(m_skill7Obj != null)
        {
            m_skill7Obj.SetActive(false);
        }
    }
}
