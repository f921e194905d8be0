/*
 * Drives a computer-controlled car as a small state machine layered on ColCarPlayer. Logic runs
 * each frame: while grounded and not under outside control, it handles a shared one-at-a-time
 * skill queue, steers toward the target of the current AiBehavior, and re-rolls the behavior when
 * its timer expires. SetAiBehavior is the single entry point that switches states, and it sets the
 * timer, turn rate and target for each one. Collisions (ImpactDirMove) and forward wall raycasts
 * (RayCheck) force state changes from outside the timer loop. CCCharacterManage holds the shared
 * AI and skill lists that this class adds itself to and removes itself from.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ai玩家
/// </summary>
public class ColCarAiPlayer : ColCarPlayer
{
    public enum AiBehavior
    {
        RandPoint,      //随机一个点自动行走
        TracePlayer,    //跟踪主角
    	TraceAI,        //跟踪ai
        ColWall,        //碰到墙之后
	    StrikeBack,     //反击
        MovePoint,      //移动到目标点
    }

    /// <summary>
    /// Current state, read by Logic to pick the steering rule; change it only through SetAiBehavior
    /// so the timer and target fields stay in step.
    /// </summary>
    private AiBehavior m_aiBehavior;
    /// <summary>
    /// State before the last SetAiBehavior call; ColWall uses it to avoid replacing MovePoint.
    /// </summary>
    private AiBehavior m_lastAiBehavior;
    /// <summary>
    /// Seconds left in the current state; when it reaches zero, Logic picks RandPoint or TraceAI at
    /// even odds.
    /// </summary>
    private float m_fRandBehaviorTime;

    /// <summary>
    /// Turn-rate factor for RandPoint, StrikeBack and ColWall; multiplied by Time.deltaTime it is
    /// the Lerp fraction per frame, e.g. 10 at 60 fps turns about a sixth of the remaining angle
    /// each frame.
    /// </summary>
    private float m_fRandPointLerpTime;
    /// <summary>
    /// ai行为
    /// </summary>
    public AiBehavior pAiBehavior
    {
        get { return m_aiBehavior; }
    }

    private Vector3 m_randPoint;
    private Quaternion m_randPointRot;

    /// <summary>
    /// Target Euler angles used only by ColWall.
    /// </summary>
    private Vector3 m_rotDir;
    

    /// <summary>
    /// AI car being followed in TraceAI; it can be this same car, since the pick is random over the
    /// whole list.
    /// </summary>
    private ColCarAiPlayer m_traceAIPlayer = null;



    /// <summary>
    /// 创建技能时间
    /// </summary>
    private float m_fCreateSkillAITime;

    /// <summary>
    /// Grows by frame time and is capped at 1; RayCheck only casts once it reaches 0.5.
    /// </summary>
    private float m_fRayCheckTime;


    public override void Init()
    {
        base.Init();

        m_bIsAudio = false;

        // AI cars start at full speed.
        m_fCurSpeed = m_fSpeed;

        m_rotDir = transform.eulerAngles;

        // First skill attempt comes after a random 15 to 30 seconds.
        m_fCreateSkillAITime = Random.Range(15f, 30f);
    }

    protected override void Logic()
    {
        if (m_bIsGround)
        {
            if (IsCloseControl() == false)
            {
                if (m_bIsNotControl == false &&
                    m_bIsNotMove == false &&
                    m_bIsGround == true &&
                    m_anomalyStatus == ColEnum.AnomalyStatus.None)
                {
                    //如果列表中没有ai在释放技能
                    if (CCCharacterManage.Instance.m_lstSkillAiPlayer.Count < 1)
                    {
                        m_fCreateSkillAITime -= Time.deltaTime;
                        // Once the countdown expires, each frame has a one-in-three chance to
                        // fire, so the actual cast lands a few frames later at random.
                        if (m_fCreateSkillAITime <= 0 &&
                            CCCharacterManage.Instance.m_lstSkillAiPlayer.Contains(this) == false &&
                            Random.Range(0, 3) == 0)
                        {
                            m_characterSkill.CreateSkill(m_fScale);

                            m_fCreateSkillAITime = Random.Range(15f, 30f);

                            CCCharacterManage.Instance.m_lstSkillAiPlayer.Add(this);
                        }
                    }
                    else
                    {
                        // While another AI holds the skill slot, or this car can't act, the
                        // countdown is pinned at 15 seconds, so a new attempt waits at least that
                        // long after the slot frees.
                        m_fCreateSkillAITime = 15;
                    }
                }
                else
                {
                    m_fCreateSkillAITime = 15;
                }

                // The car leaves the skill list when m_characterSkill.IsSureStore() reports true,
                // which lets the next AI start its countdown.
                if (m_characterSkill.IsSureStore() == true && CCCharacterManage.Instance.m_lstSkillAiPlayer.Contains(this) == true)
                {
                    CCCharacterManage.Instance.m_lstSkillAiPlayer.Remove(this);
                }

                Quaternion quaternion = Quaternion.identity;
                //随机方向点
                switch (m_aiBehavior)
                {
                    case AiBehavior.RandPoint:
                    case AiBehavior.StrikeBack:
                        {
                            transform.rotation = Quaternion.Lerp(transform.rotation, m_randPointRot, Time.deltaTime * m_fRandPointLerpTime);
                            break;
                        }
                    case AiBehavior.TracePlayer:
                        {
                            Vector3 tracePos = CCCharacterManage.Instance.pPlayer.transform.position;
                            // The target's height is flattened to this car's, so the car only
                            // turns around the vertical axis.
                            tracePos.y = transform.position.y;

                            quaternion = Quaternion.LookRotation(tracePos - transform.position);

                            transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, Time.deltaTime * 6);
                            break;
                        }
                    case AiBehavior.TraceAI:
                        {
                            if (m_traceAIPlayer != null)
                            {
                                Vector3 tracePos = m_traceAIPlayer.transform.position;
                                tracePos.y = transform.position.y;

                                Vector3 subVec = tracePos - transform.position;
                                // Skips turning when the target is at the same spot, which happens
                                // when the car picked itself; LookRotation needs a non-zero
                                // direction.
                                if (Vector3.Distance(subVec, Vector3.zero) != 0)
                                {
                                    quaternion = Quaternion.LookRotation(tracePos - transform.position);

                                    transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, Time.deltaTime * 6);   
                                }                           
                            }
                            else
                            {
                                // With no target, the timer is zeroed so a new behavior is chosen
                                // later this frame.
                                m_fRandBehaviorTime = 0;
                            }
                            break;
                        }
                    case AiBehavior.ColWall:
                        {
                            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(m_rotDir), Time.deltaTime * m_fRandPointLerpTime);
                            break;
                        }
                    case AiBehavior.MovePoint:
                        {
                            transform.rotation = Quaternion.Lerp(transform.rotation, m_randPointRot, Time.deltaTime * 20);
                            break;
                        }
                }

                // Timer expiry re-rolls the behavior even from ColWall, StrikeBack or MovePoint.
                m_fRandBehaviorTime -= Time.deltaTime;
                if (m_fRandBehaviorTime <= 0)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        SetAiBehavior(AiBehavior.RandPoint);
                    }
                    else
                    {
                        SetAiBehavior(AiBehavior.TraceAI);
                    }
                }
            }
        }

        // Runs whether or not the car is grounded: falling below y = -2 counts as a death.
        if (transform.position.y < -2)
        {
            Die();
        }

        ColPlayerExist();

        RayCheck();

        MoveLogic();

        m_fRayCheckTime += Time.deltaTime;
        // Capped so the value stays small and the 0.5 threshold in RayCheck stays passed.
        if (m_fRayCheckTime >= 1)
        {
            m_fRayCheckTime = 1;
        }
    }

    

    /// <summary>
    /// Getting hit makes the AI either turn on the car that hit it or wander off, at even odds.
    /// </summary>
    public override void ImpactDirMove(Vector3 _pos, ColCarPlayer _colPlayer, CCCharacterCol.Type _type)
    {
        base.ImpactDirMove(_pos, _colPlayer, _type);

        if (Random.Range(0, 2) == 0)
        {
            SetAiBehavior(AiBehavior.StrikeBack);
        }
        else
        {
            SetAiBehavior(AiBehavior.RandPoint);
        }
    }

    public void SetAiBehavior(AiBehavior _behavior)
    {
        // Saved before the switch; a nested SetAiBehavior call (RandPoint to TracePlayer,
        // StrikeBack to RandPoint) overwrites it again with the intermediate state.
        m_lastAiBehavior = m_aiBehavior;

        m_aiBehavior = _behavior;

        switch (m_aiBehavior)
        {
            case AiBehavior.RandPoint:
                {
                    bool isTraceAi = false;
                    // When the manager picks this car as the one to chase the player, RandPoint
                    // becomes TracePlayer, and none of the random-point fields are set.
                    ColCarAiPlayer _traceAi = CCCharacterManage.Instance.TraceSelectAiPlayer();
                    if (_traceAi != null)
                    {
                        if (_traceAi == this)
                        {
                            isTraceAi = true;
                            SetAiBehavior(AiBehavior.TracePlayer);
                        }
                    }

                    if (isTraceAi == false)
                    {
                        m_fRandBehaviorTime = Random.Range(1f, 4f);

                        m_fRandPointLerpTime = Random.Range(1f, 10f);

                        Vector3 randPos = transform.position;
                        // Picks a point up to 10 units away on x and z, at the same height, so the
                        // heading stays horizontal.
                        m_randPoint = randPos + new Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f));
                        m_randPointRot = Quaternion.LookRotation(m_randPoint - transform.position);
                    }
                    break;
                }
            case AiBehavior.TracePlayer:
                {
                    m_fRandBehaviorTime = Random.Range(3f, 6f);
                    break;
                }
            case AiBehavior.TraceAI:
                {
                    m_fRandBehaviorTime = Random.Range(2f, 3f);

                    int aiIndex = Random.Range(0, CCCharacterManage.Instance.m_lstAiPlayer.Count);
                    m_traceAIPlayer = CCCharacterManage.Instance.m_lstAiPlayer[aiIndex];
                    break;
                }
            case AiBehavior.ColWall:
                {
                    // A wall hit doesn't interrupt road-point movement: the previous state is
                    // restored and the timer and rotation are left as they were.
                    if (m_lastAiBehavior == AiBehavior.MovePoint)
                    {
                        m_aiBehavior = m_lastAiBehavior;
                        return;
                    }
                    m_fRandBehaviorTime = Random.Range(0.5f, 2);

                    m_fRandPointLerpTime = 15;
                    // Turns the car around, e.g. facing 30° gives a target of 210°; Logic then
                    // turns toward it at rate 15.
                    m_rotDir = transform.eulerAngles + new Vector3(0, 180, 0);
                    break;
                }
            case AiBehavior.StrikeBack:
                {
                    m_fRandBehaviorTime = Random.Range(0.5f, 1.5f);

                    m_fRandPointLerpTime = 10;

                    // With no known last attacker, StrikeBack falls through to ordinary wandering.
                    if (m_lastColPlayer == null)
                    {
                        SetAiBehavior(AiBehavior.RandPoint);
                    }
                    else
                    {
                        m_randPointRot = Quaternion.LookRotation(m_lastColPlayer.transform.position - transform.position);
                    }
                    break;
                }
            case AiBehavior.MovePoint:
                {
                    m_fRandBehaviorTime = 1;

                    break;
                }
        }
    }

    /// <summary>
    /// Sets the heading Logic uses in the MovePoint state (turn factor 20) and in the RandPoint and
    /// StrikeBack states.
    /// </summary>
    public void SetRoadPointDir(Vector3 _pos)
    {
        m_randPointRot = Quaternion.LookRotation(_pos - transform.position);
    }

    protected override void ReadyLogic()
    {
    }

    protected override void Die()
    {
        // The car that made the last contact is credited with the kill: it grows by this car's
        // scale, and a kill-feed entry is posted with the killer as A and the victim as B.
        base.Die();

        if (m_lastColPlayer != null)
        {
            m_lastColPlayer.Bigger(m_fScale);

            //增加杀人榜数据
            KillerNameData killerNameData = new KillerNameData();
            killerNameData.ATexture = m_lastColPlayer.pNameTexture;
            killerNameData.BTexture = pNameTexture;
            m_gamePanel.SetKillerNameData(killerNameData);
        }
    }

    /// <summary>
    /// AI cars don't come back: they leave both shared lists and are destroyed, so no list keeps a
    /// dead entry.
    /// </summary>
    protected override void DieRevive()
    {
        CCCharacterManage.Instance.m_lstSkillAiPlayer.Remove(this);
        CCCharacterManage.Instance.m_lstAiPlayer.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Returns the position of a car to head for, at this car's height: a random pick among AI cars
    /// within 30 units, plus the player if near, otherwise any AI car.
    /// </summary>
    Vector3 RandPointPos()
    {
        Vector3 ret = transform.position;
        int aiPlayersCount = CCCharacterManage.Instance.m_lstAiPlayer.Count;

        List<ColCarPlayer> colPlayerProximity = new List<ColCarPlayer>();
        for (int i = 0; i < aiPlayersCount; i++)
        {
            if (Vector3.Distance(transform.position, CCCharacterManage.Instance.m_lstAiPlayer[i].transform.position) < 30)
            {
                colPlayerProximity.Add(CCCharacterManage.Instance.m_lstAiPlayer[i]);
            }
        }

        ColCarPlayer colPlayer = null;
        if (colPlayerProximity.Count > 0)
        {
            if (Vector3.Distance(transform.position, CCCharacterManage.Instance.pPlayer.transform.position) < 30)
            {
                colPlayerProximity.Add(CCCharacterManage.Instance.pPlayer); 
            }

            int index = Random.Range(0, colPlayerProximity.Count);
            colPlayer = colPlayerProximity[index];
        }
        else
        {
            int nPlay = Random.Range(0, aiPlayersCount);
            colPlayer = CCCharacterManage.Instance.m_lstAiPlayer[nPlay];
            // When the random pick hits itself, the index is moved one step toward the middle of
            // the list to choose another car.
            if (colPlayer == this)
            {
                if (nPlay <= 0)
                {
                    nPlay += 1;
                }
                if (nPlay >= CCCharacterManage.Instance.m_lstAiPlayer.Count - 1)
                {
                    nPlay = nPlay - 1;
                }
                colPlayer = CCCharacterManage.Instance.m_lstAiPlayer[nPlay];
            }
        }

        ret = colPlayer.transform.position;
        ret.y = transform.position.y;

        return ret;
    }

    void RayCheck()
    {
        // Casts 4 units straight ahead and checks every hit, so a wall behind another object in
        // the ray still switches the car to ColWall.
        if (m_fRayCheckTime >= 0.5f)
        {
            RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.rotation * Vector3.forward, 4);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].transform.gameObject.layer == PELLEVIKLayerDefine.Layer_Wall_Index)
                {
                    SetAiBehavior(AiBehavior.ColWall);
                    break;
                }
            }
        }
    }
}
