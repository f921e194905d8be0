using UnityEngine;

/// <summary>
/// 碰碰车玩家: the human car and the base of the AI car. It drives forward while running and is
/// steered by dragging or the arrow keys, is knocked away by bumps and skills, grows with each car it
/// knocks out, and dies when it falls off the arena (the human car comes back at its start point).
/// </summary>
public class ColCarPlayer : MonoBehaviour
{
    private const float ImpactSpeed = 15f;      //撞击速度
    private const float ImpactTime = 0.5f;      //撞击时间
    private const float AnomalyTime = 2f;       //异常状态时间
    private const float SkillTime = 15f;        //玩家技能冷却
    private const float GrowScale = 0.2f;       //击杀后变大比例
    private const float MaxScale = 3f;

    /// <summary>
    /// Set while one bump effect is shown for the contact with another car (see CCCharacterCol).
    /// </summary>
    [HideInInspector]
    public bool m_bIsOnlyColEff;

    [SerializeField]
    protected float m_fSpeed = 8f;
    protected float m_fCurSpeed;
    protected float m_fScale = 1f;
    protected bool m_bIsAudio;
    protected bool m_bIsGround;
    protected bool m_bIsNotControl;
    protected bool m_bIsNotMove;
    protected ColEnum.AnomalyStatus m_anomalyStatus;
    protected ColCarPlayer m_lastColPlayer;
    protected PELLEVIKGamePanel m_gamePanel;
    protected CCCharacterSkill m_characterSkill = new CCCharacterSkill();

    private CCCharacterAnim m_characterAnim = new CCCharacterAnim();
    private CCCharacterEffect m_characterEffect = new CCCharacterEffect();
    private int m_iPlayerID;
    private GameObject m_modelObj;
    private CCCharacterCol[] m_aryCol;
    private Vector3[] m_aryColPos;
    private bool m_bIsStop;
    private bool m_bIsRun;
    private bool m_bIsSuper;
    private Vector3 m_impactDir;
    private float m_fImpactTime;
    private float m_fFallSpeed;
    private float m_fAnomalyTime;
    private float m_fSkillTime;
    private Vector3 m_downPos;
    private Vector3 m_bornPos;
    private Vector3 m_bornAngle;

    public CCCharacterAnim pCharacterAnim
    {
        get { return m_characterAnim; }
    }

    /// <summary>
    /// Only the human car plays sounds, and only while sound is switched on.
    /// </summary>
    public bool pIsAudio
    {
        get { return m_bIsAudio && PELLEVIKPlayerData.Instance.pSound == 1; }
    }

    /// <summary>
    /// 名字图片 of the car's model, shown in the kill list.
    /// </summary>
    public Texture pNameTexture
    {
        get { return Resources.Load<Texture>("PELLEVIK/Name/" + m_iPlayerID); }
    }

    /// <summary>
    /// Wires the hit boxes, ground box and helpers; a car given no model id takes a random one.
    /// </summary>
    public virtual void Init()
    {
        if (m_iPlayerID == 0)
            SetPlayerID(Random.Range(1, CCCharacterManage.Instance.pLstModelObj.Count + 1));
        m_characterSkill.SetPlayer(this);
        m_characterEffect.SetPlayer(this);
        m_aryCol = GetComponentsInChildren<CCCharacterCol>(true);
        m_aryColPos = new Vector3[m_aryCol.Length];
        for (int i = 0; i < m_aryCol.Length; i++)
        {
            m_aryCol[i].m_player = this;
            m_aryColPos[i] = m_aryCol[i].transform.localPosition;
        }
        foreach (CCGroundTrigger ground in GetComponentsInChildren<CCGroundTrigger>(true))
        {
            ground.m_player = this;
        }
        m_bIsAudio = true;
        m_bornPos = transform.position;
        m_bornAngle = transform.eulerAngles;
        m_gamePanel = YZDDUIManage.Instance.GetPanel("PELLEVIKGamePanel") as PELLEVIKGamePanel;
    }

    /// <summary>
    /// 换模型: model id n is pLstModelObj[n-1].
    /// </summary>
    public void SetPlayerID(int _id)
    {
        m_iPlayerID = _id;
        if (m_modelObj != null)
            Destroy(m_modelObj);
        m_modelObj = Instantiate(CCCharacterManage.Instance.pLstModelObj[_id - 1]) as GameObject;
        m_modelObj.transform.SetParent(transform);
        m_modelObj.transform.localPosition = Vector3.zero;
        m_modelObj.transform.localEulerAngles = Vector3.zero;
        m_modelObj.transform.localScale = Vector3.one * m_fScale;
        m_characterAnim.SetAnimator(m_modelObj.GetComponentInChildren<Animator>());
        m_characterSkill.SetModelID(_id);
    }

    /// <summary>
    /// 影子: kept on the ground under the car by SEHShadow.
    /// </summary>
    public void CreateShadow()
    {
        GameObject shadowObj = Instantiate(Resources.Load("PELLEVIK/Player/Shadow")) as GameObject;
        shadowObj.transform.SetParent(transform);
        shadowObj.GetComponent<SEHShadow>().target = gameObject;
    }

    /// <summary>
    /// A stopped car does nothing at all (the main screen).
    /// </summary>
    public void SetStop(bool _b)
    {
        m_bIsStop = _b;
    }

    public void Run()
    {
        m_bIsRun = true;
        m_characterAnim.PlayerAnim(CharacterAnim.Move);
    }

    public void NotRun()
    {
        m_bIsRun = false;
    }

    /// <summary>
    /// 霸体: not knocked away nor electrified.
    /// </summary>
    public void SetSuper(bool _b)
    {
        m_bIsSuper = _b;
    }

    public void SetNotControl(bool _b)
    {
        m_bIsNotControl = _b;
    }

    public void SetNotMove(bool _b)
    {
        m_bIsNotMove = _b;
    }

    public void SetIsGround(bool _b)
    {
        m_bIsGround = _b;
    }

    /// <summary>
    /// 变大 after knocking out a car of scale _scale; the pop-up shows +1, +2 or +3 by its size.
    /// </summary>
    public void Bigger(float _scale)
    {
        m_fScale = Mathf.Min(m_fScale + _scale * GrowScale, MaxScale);
        SetScale();
        m_characterAnim.PlayerAnim(CharacterAnim.Big);
        m_characterEffect.ShowPulsEff((int)_scale, 2f * m_fScale);
    }

    /// <summary>
    /// 撞击: knocked away from _pos, the harder the bigger _colPlayer is against this car, unless in
    /// super state; _type is this car's side that took it.
    /// </summary>
    public virtual void ImpactDirMove(Vector3 _pos, ColCarPlayer _colPlayer, CCCharacterCol.Type _type)
    {
        m_lastColPlayer = _colPlayer;
        if (m_bIsSuper)
            return;
        Vector3 dir = transform.position - _pos;
        dir.y = 0f;
        m_impactDir = dir.normalized * ImpactSpeed * _colPlayer.m_fScale / m_fScale;
        m_fImpactTime = ImpactTime;
        switch (_type)
        {
            case CCCharacterCol.Type.F:
            case CCCharacterCol.Type.FL:
            case CCCharacterCol.Type.FR:
                m_characterAnim.PlayerAnim(CharacterAnim.ToHit);
                break;
            case CCCharacterCol.Type.B:
            case CCCharacterCol.Type.BL:
            case CCCharacterCol.Type.BR:
                m_characterAnim.PlayerAnim(CharacterAnim.BackHit);
                break;
            case CCCharacterCol.Type.L:
                m_characterAnim.PlayerAnim(CharacterAnim.LeftHit);
                break;
            case CCCharacterCol.Type.R:
                m_characterAnim.PlayerAnim(CharacterAnim.RightHit);
                break;
        }
    }

    public void SetAnomalyStatus(ColEnum.AnomalyStatus _status)
    {
        if (m_bIsSuper && _status != ColEnum.AnomalyStatus.None)
            return;
        m_anomalyStatus = _status;
        m_fAnomalyTime = AnomalyTime;
        bool isLightning = _status == ColEnum.AnomalyStatus.Lightning;
        m_characterEffect.ShowLightningEff(isLightning, m_fScale);
        m_characterAnim.PlayerAnim(isLightning ? CharacterAnim.Lightning : CharacterAnim.Move);
    }

    /// <summary>
    /// 玩家释放技能 (skill button), when the car may act and the cooldown is over.
    /// </summary>
    public void UseSkill()
    {
        if (m_bIsRun && m_bIsGround && IsCloseControl() == false && m_bIsNotControl == false && m_bIsNotMove == false &&
            m_anomalyStatus == ColEnum.AnomalyStatus.None && m_characterSkill.IsSureStore() && m_fSkillTime <= 0)
        {
            m_characterSkill.CreateSkill(m_fScale);
            m_fSkillTime = SkillTime;
        }
    }

    /// <summary>
    /// Steering is closed while the car is being knocked away.
    /// </summary>
    protected bool IsCloseControl()
    {
        return m_fImpactTime > 0;
    }

    /// <summary>
    /// Forgets the last car that hit it once that car is gone.
    /// </summary>
    protected void ColPlayerExist()
    {
        if (m_lastColPlayer == null || !m_lastColPlayer.gameObject.activeInHierarchy)
            m_lastColPlayer = null;
    }

    /// <summary>
    /// Forward at the current speed unless it may not move or is being knocked away; the knock-away
    /// fades over ImpactTime; off the ground the car falls.
    /// </summary>
    protected void MoveLogic()
    {
        Vector3 move = Vector3.zero;
        if (m_bIsNotMove == false && IsCloseControl() == false)
            move = transform.forward * m_fCurSpeed;
        if (m_fImpactTime > 0)
        {
            move += m_impactDir * (m_fImpactTime / ImpactTime);
            m_fImpactTime -= Time.deltaTime;
        }
        if (m_bIsGround)
            m_fFallSpeed = 0f;
        else
            m_fFallSpeed += Physics.gravity.y * Time.deltaTime;
        move.y = m_fFallSpeed;
        transform.position += move * Time.deltaTime;
    }

    protected virtual void Logic()
    {
        if (m_bIsGround && IsCloseControl() == false && m_bIsNotControl == false)
            ControlLogic();
        if (transform.position.y < -2)
            Die();
        ColPlayerExist();
        MoveLogic();
    }

    /// <summary>
    /// Before the run the human car may already be turned.
    /// </summary>
    protected virtual void ReadyLogic()
    {
        if (m_bIsGround && m_bIsNotControl == false)
            ControlLogic();
    }

    /// <summary>
    /// 死亡: the skill and every lock and state end, then DieRevive.
    /// </summary>
    protected virtual void Die()
    {
        m_characterSkill.DieRecycle();
        SetSuper(false);
        SetNotControl(false);
        SetNotMove(false);
        m_fImpactTime = 0;
        m_fFallSpeed = 0;
        if (m_anomalyStatus != ColEnum.AnomalyStatus.None)
            SetAnomalyStatus(ColEnum.AnomalyStatus.None);
        DieRevive();
    }

    /// <summary>
    /// 复活 at the start point, at the start size.
    /// </summary>
    protected virtual void DieRevive()
    {
        transform.position = m_bornPos;
        transform.eulerAngles = m_bornAngle;
        m_fScale = 1f;
        SetScale();
        m_lastColPlayer = null;
    }

    /// <summary>
    /// Drag from the press point, or the arrow / WASD keys, give the heading on the ground (screen up
    /// is forward); the car drives only while one is given.
    /// </summary>
    private void ControlLogic()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        if (Input.GetMouseButtonDown(0))
        {
            m_downPos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0) && Vector3.Distance(Input.mousePosition, m_downPos) > 10f)
        {
            dir = new Vector3(Input.mousePosition.x - m_downPos.x, 0f, Input.mousePosition.y - m_downPos.y);
        }
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 6);
            m_fCurSpeed = m_fSpeed;
        }
        else
        {
            m_fCurSpeed = 0f;
        }
    }

    /// <summary>
    /// The model and the hit boxes grow; the car root keeps scale 1 so its attached effects are
    /// scaled by their own scaler.
    /// </summary>
    private void SetScale()
    {
        m_modelObj.transform.localScale = Vector3.one * m_fScale;
        for (int i = 0; i < m_aryCol.Length; i++)
        {
            m_aryCol[i].transform.localPosition = m_aryColPos[i] * m_fScale;
            m_aryCol[i].transform.localScale = Vector3.one * m_fScale;
        }
    }

    void Update()
    {
        if (m_bIsStop)
            return;
        if (m_bIsRun)
            Logic();
        else
            ReadyLogic();
        m_characterSkill.Logic();
        if (m_anomalyStatus != ColEnum.AnomalyStatus.None)
        {
            m_fAnomalyTime -= Time.deltaTime;
            if (m_fAnomalyTime <= 0)
                SetAnomalyStatus(ColEnum.AnomalyStatus.None);
        }
        if (m_fSkillTime > 0)
            m_fSkillTime -= Time.deltaTime;
    }
}
