/*
 * Drives one lane-based racer: each physics step picks a forward speed, runs a fixed sequence of
 * sub-steps for slope, lanes, boosts, waypoint paths, jumps and effects, then moves the
 * CharacterController. m_curVelocity holds local per-step displacement (z forward, x sideways) and
 * m_curVelocityY holds vertical displacement; FixedLogic rotates the first into world space and
 * adds the second. Public Call* methods only raise flags and start animations or effects, and the
 * per-step logic then acts on those flags. Several flags exclude one another, and the click
 * speed-up blocks most other state changes while it runs. Init must run before the first physics
 * step, and derived classes hook in through the virtual Rewrite* methods.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 车的数据和逻辑父类
/// </summary>
public class SEHCharacter : MonoBehaviour {
    /// <summary>
    /// Length of the downward slope ray, cast from half a unit above the root.
    /// </summary>
    public const float RAY_CHECK_SLOPE_DIS = 1f;
    /// <summary>
    /// When true, Init builds the car model through the character manager; otherwise the first
    /// child with an Animator is used as the model.
    /// </summary>
    public bool pIsCreateModel;
    #region fields
    public string m_strCarName;
    public string m_strPlayerName;
    /// <summary>
    /// The body that leans, spins and resets its local rotation; ActivePlane swaps it between the
    /// car and the plane model.
    /// </summary>
    protected GameObject m_modelObj;
    protected GameObject m_planeModel;
    protected GameObject m_shadowObj;
    /// <summary>
    /// Starts as Die, which is not None, so forward movement still runs until SetBehaviorStatus or
    /// StopPlayer sets None.
    /// </summary>
    protected ESEHCharacterMotion m_behaviorStatus=ESEHCharacterMotion.Die;
    /// <summary>
    /// Per-step displacement in the car's local frame: z is forward speed and x is the sideways
    /// lane-change step; FixedLogic turns it into world space with the current rotation.
    /// </summary>
    protected Vector3 m_curVelocity=Vector3.zero;
    protected CharacterController m_controller;
    protected Animator m_animator;
    //存放所有道路X值
    float[] m_fCurRoadPos= new float[]{};
    /// <summary>
    /// Five lanes 4.8 units apart, indexed 0 (left, -9.6) to 4 (right, 9.6).
    /// </summary>
    protected float[] m_fFiveRoadPos=new float[]{-9.6f,-4.8f,0f,4.8f,9.6f};
    /// <summary>
    /// The waypoint path currently being followed; filled by SetRoadPoint and refilled from a
    /// per-lane list by RoadPointLRMove.
    /// </summary>
    List<Vector3> m_lstRoadPoints=new List<Vector3>();
    /// <summary>
    /// Per-lane waypoint lists, where lists 0 to 4 hold the paths whose MarkPath is -2 to 2, so a
    /// lane change on a path can switch to a parallel path.
    /// </summary>
    List<Vector3> m_lstRoadPoints0=new List<Vector3>();
    List<Vector3> m_lstRoadPoints1=new List<Vector3>();
    List<Vector3> m_lstRoadPoints2=new List<Vector3>();
    List<Vector3> m_lstRoadPoints3=new List<Vector3>();
    List<Vector3> m_lstRoadPoints4=new List<Vector3>();
    protected ZALTARIOCharacterAnimator m_characterAnim;
    protected ZALTARIOCharacterAloneData m_characterAloneData;
    protected SEHCharacterData m_characterData;
    protected SEHCharacterUseData m_characterUseData;
    protected Transform m_camarePoint;


    protected ZALTARIOCharacterCollider m_characterCollider;
    protected ZALTARIOCharacterEffect m_characterEffect;
    protected SEHCharacterSkill m_characterSkill;
    protected List<SEHCharacterMesRenderer> m_lstCharacterMesRenderer;
    protected EDieType m_dieType;
    public float pInSpaceDis { get; set; }//是否在空间
    public float pChangeDistanceOffset { get; set; }//切换场景距离偏移值

    /// <summary>
    /// Vertical displacement per step, kept apart from m_curVelocity so it is added after the
    /// rotation and stays world-up.
    /// </summary>
    protected float m_curVelocityY=0;

    /// <summary>
    /// Index into m_fCurRoadPos of the lane being moved to or held; lane changes change it first
    /// and the x offset follows over later steps.
    /// </summary>
    protected int m_iCurRoadPosID=0;    //当前默认道路ID
    public int pCurRoadPosID
    {
        get
        {
            return m_iCurRoadPosID;
        }
        set
        {
            m_iCurRoadPosID=value;
        }
    }



    /// <summary>
    /// When true, FixedLogic returns at once, so no movement, ray checks or timers run.
    /// </summary>
    protected bool m_bIsReturnUpdate=false;	//游戏特殊状态控制（例如转场景禁止操作）
    /// <summary>
    /// One of the conditions in ReturnClick; when true, jump, roll and lane-change input is
    /// ignored.
    /// </summary>
    protected bool m_bIsReturnClick=false;	//游戏特殊状态控制（例如二阶段大于1000m禁止操作）

    public float pGroundHeight
    {
        get
        {
            return m_fGroundHeight;
        }
    }
    public bool pIsFollowTargetHight
    {
        get
        {
            return m_bIsFollowHight;
        }
    }

    /// <summary>
    /// Set only through SetGround; jumping, landing, rolling sound and the idle animation all read
    /// it.
    /// </summary>
    protected bool m_bIsGround = false;       //是否贴地

    float m_fGroundHeight;
    bool m_bIsFollowHight;

    /// <summary>
    /// Target rotation that LerpRotCar eases the root toward each step; slope rays, waypoint
    /// steering, path end and landing all write it.
    /// </summary>
    protected Quaternion m_slopeRot;    //初始默认旋转

    protected bool m_bIsJump = false;                       //是否跳跃
    protected bool m_bIsFall = false;                       //是否下降
    /// <summary>
    /// Jumps taken since the last landing; JumpBehavior allows one, and ResetJump clears it on
    /// landing.
    /// </summary>
    int m_iJumpCount = 0;             //是否二段跳

    protected bool m_bIsLMove = false;                      //横向移动中（左）
    protected bool m_bIsRMove = false;                      //横向移动中（右）

    /// <summary>
    /// Tracked lateral offset of the car, moved by one side step per physics step toward the target
    /// lane's x; it is kept in sync with lane x by ResetRoadPosID, SetRoadPosID and the overshoot
    /// correction in LRLogic.
    /// </summary>
    float m_fLRValue= 0;               //横向移动时的x值

    protected bool m_bIsMoveCameraAnglesZ = false;

    /// <summary>
    /// While true, LRLogic eases the model's local rotation back to identity and then clears it.
    /// </summary>
    bool m_bIsLRResetRot=false;                      //横向移动或特效恢复为初始旋转值

    /// <summary>
    /// 0 = nothing pending, 1 = a left move just finished, 2 = a right move just finished; LRLogic
    /// acts on it the next step and sets it back to 0.
    /// </summary>
    int m_iResetRotType=0;

    protected bool m_bIsRoll = false;                       //是否禁空滑行

    /// <summary>
    /// Seconds left in the current roll, counted down in JumpLogic.
    /// </summary>
    float m_fCurRollTime = 0.0f;            //禁空滑行时间变量


    #region speed
    /// <summary>
    /// Plain speed-up flag; it has no timer of its own and lasts until ResetSpeedUp clears it.
    /// </summary>
    protected bool m_bIsSpeedUp = false;    //是否提速
    bool m_bIsOvertakeSpeedUp = false;  //是否超车增速
    float m_fOvertakeSpeedUpTime = 0;   //超车增速时间

    protected bool m_bIsBeginSpeedUp=false;  //是否前期加速
    float m_fBeginSpeedUpTime = 0;       //道具前期增速

    protected bool m_bIsClickSpeedUp = false;   //是否使用点击技能
    float m_fClickSpeedUpTime = 0;      //点击技能增速时间

    /// <summary>
    /// Set by every boosted move; after the boost ends MoveLogic decelerates toward normal max
    /// speed instead of accelerating, then clears it.
    /// </summary>
    protected bool m_bIsUsedSpeedUp = false;    //是否使用了加速
    protected bool m_bIsSlowDownSpeed = false;  //是否减速

    //相对速度控制
    bool m_bIsRelativeSpeed = false;    //最近使用技能消失
    /// <summary>
    /// Forward displacement forced on every step while m_bIsRelativeSpeed is set.
    /// </summary>
    float m_fRelativeSpeed = 0f; 

    //侧滑
    bool m_bIsSkid = false;
    /// <summary>
    /// Current model yaw during a skid spin, running from the saved yaw to 720 degrees past it.
    /// </summary>
    float m_fSkidAngle = 0.0f;
    float m_fSkidSaveAngel = 0.0f;
    #endregion

    //路点转向
    int m_iRoadPointID = 0;
    /// <summary>
    /// Seconds spent heading for the current waypoint, compared with the time estimated to reach
    /// it.
    /// </summary>
    float m_fRoadPointCurTime = 0.0f;
    float m_fRoadPointDis = 0f;
    protected bool m_bIsRoadPoint = false;

    /// <summary>
    /// Lane index (0 to 4) of the path being followed; it shifts when the car changes lane on a
    /// path and becomes the lane on path end.
    /// </summary>
    int m_iRoadPointSelectID = 0;
    /// <summary>
    /// True when the path turns left (MarkDegree below zero); it picks which way the model leans.
    /// </summary>
    bool m_bRoadPointSelectDir = false;
    bool m_bRoadPointLRMove = false;


    //射线碰撞检测
    bool m_bIsRayCheckCar = false;
    bool m_bIsRayCheckRoadPoint = false;

    protected bool m_bIsUseRayCheckRoadPoint = false;


    bool m_bIsGameOver = false;
    bool m_bIsPassGame=false;

    //排名API
    bool m_bIsRankPoint = false;
    int m_iCurRankID = 0;
    float m_fCurRankDis = 0;
    /// <summary>
    /// -1 marks that no previous distance has been taken yet.
    /// </summary>
    float m_fLastRankDis = -1;
    float m_fRankingWalkDis = 0;

    /// <summary>
    /// When true, TurnAboutLogic plays an idle look-around animation after three quiet seconds.
    /// </summary>
    protected bool m_bUseTurnAbout = true;      //AI默认false
    float m_fTurnAboutTime = 0f;
    List<Vector3> m_lstRankPoint = new List<Vector3>();

    bool m_bIsBlast = false;

    //ai
    bool m_bIsInSky = false;

    /// <summary>
    /// Car model kept aside while the plane model stands in as m_modelObj.
    /// </summary>
    GameObject m_savedCarModel;

    bool isShowBtn = false;

    #endregion 

    #region properity
    public GameObject pModelObj
    {
        get
        {
            return m_modelObj;
        }
    }
    public CharacterController pController
    {
        get
        {
            return m_controller;
        }
    }
    public ZALTARIOCharacterAnimator pCharacterAnim
    {
        get
        {
            return m_characterAnim;
        }
    }
    public ZALTARIOCharacterEffect pCharacterEffect
    {
        get
        {
            return m_characterEffect;
        }
    }
    public SEHCharacterSkill pCharacterSkill
    {
        get
        {
            return m_characterSkill;
        }
    }

    public bool pIsRoadPoint
    {
        get
        {
            return m_bIsRoadPoint;
        }
    }
    
    public bool pIsPassGame
    {
        get
        {
            return m_bIsPassGame;
        }
    }

    public int pCurRanking { get; set; }

    public int pRankID { get { return m_iCurRankID; } }
    public float pCurRankDis { get { return m_fCurRankDis; } }
    public float pRankingWalkDis { get { return m_fRankingWalkDis; } }
    #endregion properity



    private void Start()
    {
    }

    /// <summary>
    /// 基类初始化
    /// </summary>
    public virtual void Init()
    {
        // The renderer list is rebuilt on each Init and holds the model's renderer when one is
        // created, plus the root's.
        m_lstCharacterMesRenderer = new List<SEHCharacterMesRenderer>();
        if (pIsCreateModel)
        {
            // The manager builds the car from the player and car names; it is placed at the root's
            // origin with no local rotation.
            m_modelObj = SEHCharacterManager.Instance.CreatePlayerModel(m_strPlayerName, m_strCarName);
            m_modelObj.transform.parent = transform;
            m_modelObj.transform.localPosition = Vector3.zero;
            m_modelObj.transform.localEulerAngles = Vector3.zero;
            m_animator = m_modelObj.GetComponent<Animator>();
            // A newly parented child goes to the end of the child list, so index 0 is still the
            // object that was first before the model was attached, and it is moved under the
            // model.
            transform.GetChild(0).parent = m_modelObj.transform;
            m_lstCharacterMesRenderer.Add(m_modelObj.GetComponent<SEHCharacterMesRenderer>());
        }else
        {
            // Without a created model, the first child becomes the model only if it carries an
            // Animator; otherwise m_modelObj and m_animator stay as they were.
            Animator controlAnimator = transform.GetChild(0).GetComponent<Animator>();
            if (controlAnimator != null)
            {
                m_modelObj = transform.GetChild(0).gameObject;
                m_animator = controlAnimator;
            }
        }
        // The root's own renderer is added in both cases.
        m_lstCharacterMesRenderer.Add(GetComponent<SEHCharacterMesRenderer>());

        m_controller = GetComponent<CharacterController>();
        m_characterAloneData = GetComponent<ZALTARIOCharacterAloneData>();
        m_characterCollider = GetComponent<ZALTARIOCharacterCollider>();
        // The animator wrapper and effect helper are created fresh here, so anything that plays
        // animations or effects needs Init to have run.
        m_characterAnim = new ZALTARIOCharacterAnimator();
        m_characterAnim.SetData(m_animator);
        m_characterEffect = new ZALTARIOCharacterEffect();
        m_characterEffect.Init(gameObject, this);

        // Lanes are set before ResetRoadPosID, which searches m_fCurRoadPos and would find nothing
        // in the empty initial array.
        m_fCurRoadPos = m_fFiveRoadPos;
        ResetRoadPosID(transform.position.x);
        // ResetRoadPosID already sets m_fLRValue on a match; this line also covers a start x
        // within one unit of no lane, where the lane index keeps its earlier value.
        m_fLRValue = m_fCurRoadPos[m_iCurRoadPosID];
        // The current rotation becomes the first target, so LerpRotCar does not turn the car on
        // the first step.
        m_slopeRot = transform.rotation;

        m_camarePoint = transform.Find("CamarePoint");
        // The plane model is created hidden, one unit above the root; ActivePlane shows it and
        // swaps it in as m_modelObj.
        m_planeModel = SEHCharacterManager.Instance.CreatePlaneModel(m_strPlayerName);
        m_planeModel.transform.parent = transform;
        m_planeModel.transform.localPosition = new Vector3(0, 1,0);
        m_planeModel.transform.localEulerAngles = Vector3.zero;
        m_planeModel.SetActive(false);

        m_bIsPassGame=false;
    }

    void Update()
    {
        Logic();
    }

    /// <summary>
    /// 逻辑, 通用Update
    /// </summary>
    public virtual void Logic()
    {
    }

    private void FixedUpdate()
    {
        FixedLogic();
    }

    /// <summary>
    /// 通用FixedUpdate
    /// </summary>
    public virtual void FixedLogic()
    {
        // Skips the whole step, including the CharacterController move, while the special-state
        // flag is raised.
        if (m_bIsReturnUpdate)
        {
            return;
        }

        //判断当前状态是否为运行状态, 否则强制停止
        if (m_behaviorStatus != ESEHCharacterMotion.None)
        {
            // Forward speed comes from exactly one branch per step, chosen by this priority: game
            // over, level passed, blast, forced relative speed, plain speed-up, overtake, click
            // skill, start boost, then normal driving.
            if(m_bIsGameOver)
            {
                GameOverMoveLogic();
            }
            else if (m_bIsPassGame)
            {
                PassGameMoveLogic();
            }
            else if (m_bIsBlast)
            {
                m_curVelocity.z = 0;
            }
            else if (m_bIsRelativeSpeed)
            {
                RelativeSpeedLogic();
            }
            else if (m_bIsSpeedUp)
            {
                SpeedUpMoveLogic();
            }
            else if (m_bIsOvertakeSpeedUp)
            {
                OvertakeMoveLogic();
            }
            else if (m_bIsClickSpeedUp)
            {
                ClickMoveLogic();
            }
            else if (m_bIsBeginSpeedUp)
            {
                BeginMoveLogic();
            }
            else
            {
                MoveLogic();
            }
        }
        else
        {
            // With status None the car keeps its lateral and vertical motion but gets no forward
            // speed.
            m_curVelocity.z = 0;
        }

        // The sub-steps run after forward speed is chosen, so lane changes, jumps and steering all
        // use this step's speed.
        DefaultPlayerLogic();
        // The local velocity is rotated into world space; the vertical part is added after, so a
        // slope or turn never tilts the jump or fall.
        Vector3 vec3 = transform.rotation * m_curVelocity;
        vec3.y += m_curVelocityY;
        m_controller.Move(vec3);
    }

    /// <summary>
    /// 玩家默认逻辑（通用于AI）
    /// </summary>
    protected virtual void DefaultPlayerLogic()
    {
        // Slope alignment is skipped on a waypoint path, where RoadPointLogic owns the target
        // rotation.
        if (!m_bIsRoadPoint) {
            RayCheckSlope();
        }
        // Order matters: ray checks set the car-ahead and road-point flags before LRLogic and the
        // lane-change guards read them; the boost timers run before rotation and jump logic.
        RayCheckAll();
        LRLogic();// 左右跑, 切换车道
        SpeedUpLogic();
        RoadPointLogic();
        LerpRotCar();// 颠的效果
        TurnAboutLogic();
        SkidLogic();// 滑行, 转弯
        JumpLogic();
        BlastLogic();// 爆炸效果
        CheckInSky();
        RankingWalkDis();
    }

    /// <summary>
    /// 设置路线移动
    /// </summary>
    public void SetRoadPoint(List<PointClass> _lstPointClass)
    {
        // A path that is already being followed is never replaced.
        if (m_bIsRoadPoint) {
            return;
        }
        Vector3 curPos=transform.position;
        float dis=-1f;
        int closeID=0;
        // Finds the path whose first point is nearest the car; the first path seeds the distance,
        // so a tie keeps the earlier index. The list must not be empty, because element closeID is
        // read afterwards.
        for (int i = 0; i < _lstPointClass.Count; i++) {
            float calDis=Vector3.Distance(_lstPointClass[i].ListV3[0],curPos);
            if(dis==-1f)
            {
                dis=calDis;
            }else if(calDis<dis)
            {
                dis=calDis;
                closeID=i;
            }
        }

        m_lstRoadPoints.Clear ();
        m_lstRoadPoints0.Clear ();
        m_lstRoadPoints1.Clear ();
        m_lstRoadPoints2.Clear ();
        m_lstRoadPoints3.Clear ();
        m_lstRoadPoints4.Clear ();
        PointClass curPointClass=_lstPointClass[closeID];
        foreach (var item in curPointClass.ListV3) {
            m_lstRoadPoints.Add(item);
        }

        // Maps the path's lane mark -2..2 to a lane index 0..4; any other mark leaves the previous
        // selection in place.
        switch (curPointClass.MarkPath) {
            case -2:
                m_iRoadPointSelectID=0;
            break;
            case -1:
                m_iRoadPointSelectID=1;
            break;
            case 0:
                m_iRoadPointSelectID=2;
            break;
            case 1:
                m_iRoadPointSelectID=3;
            break;
            case 2:
                m_iRoadPointSelectID=4;
            break;
        }

        bool dirLeft = true;
        // A negative MarkDegree marks a left-turning path, which decides the lean direction in
        // LRLogic.
        if (curPointClass.MarkDegree < 0) {
            dirLeft=true;
        }else{
            dirLeft=false;
        }
        m_bRoadPointSelectDir=dirLeft;
        // Starting happens before the per-lane lists are filled, and StartRoadPoint only reads
        // m_lstRoadPoints, which is already loaded.
        StartRoadPoint (dirLeft);

        // Every path, including the one chosen, is copied into the list for its lane so
        // RoadPointLRMove can swap paths on a lane change.
        for (int i = 0; i < _lstPointClass.Count; i++) {
            switch (_lstPointClass[i].MarkPath) {
            case -2:
                    foreach (var item in _lstPointClass[i].ListV3) {
                        m_lstRoadPoints0.Add(item);
                    }
                break;
            case -1:
                    foreach (var item in _lstPointClass[i].ListV3) {
                        m_lstRoadPoints1.Add(item);
                    }
                break;
            case 0:
                    foreach (var item in _lstPointClass[i].ListV3) {
                        m_lstRoadPoints2.Add(item);
                    }
                break;
            case 1:
                    foreach (var item in _lstPointClass[i].ListV3) {
                        m_lstRoadPoints3.Add(item);
                    }
                break;
            case 2:
                    foreach (var item in _lstPointClass[i].ListV3) {
                        m_lstRoadPoints4.Add(item);
                    }
                break;
            }
        }
    }
    /// <summary>
    /// 开启路点
    /// </summary>
    /// <param name="_dirLeft">True：左边路线 False：右边路线</param>
    protected virtual void StartRoadPoint(bool _dirLeft)
    {
        // Steering begins at the first waypoint with its timer cleared; m_lstRoadPoints must hold
        // at least one point.
        m_bIsRoadPoint=true;
        m_iRoadPointID=0;
        m_fRoadPointCurTime=0.0f;
        m_fRoadPointDis=Vector3.Distance(m_lstRoadPoints[m_iRoadPointID],transform.position);
    }
    
    /// <summary>
    /// 结束路点
    /// </summary>
    protected virtual void EndRoadPoint()
    {
        // On leaving the path the yaw is snapped to a right angle, e.g. 100 degrees gives 90 and
        // 140 gives 180, and that becomes the new resting rotation.
        m_bIsRoadPoint=false;

        float eulerY=transform.eulerAngles.y;
        float curY=0;


        if(eulerY>0f&&eulerY<45f)
        {
            curY=0f;
        }else if(eulerY>45f&&eulerY<90f)
        {
            curY=90f;
        }else if(eulerY>90f&&eulerY<135f)
        {
            curY=90f;
        }else if(eulerY>135f&&eulerY<180f)
        {
            curY=180f;
        }else if(eulerY>180f&&eulerY<225f)
        {
            curY=180f;
        }else if(eulerY>225f&&eulerY<270f)
        {
            curY=270f;
        }else if(eulerY>270f&&eulerY<315f)
        {
            curY=270f;
        }else if(eulerY>315f&&eulerY<360f)
        {
            curY=0f;
        }

        Vector3 eulerAngle=transform.eulerAngles;
        eulerAngle.y=curY;
        transform.eulerAngles=eulerAngle;

        // The snapped rotation becomes the slope target and the model's lean is released, so
        // LerpRotCar and LRLogic settle the car straight.
        m_slopeRot=transform.rotation;
        m_bIsLRResetRot=true;

        // The car's lane becomes the lane of the path it ended on, which also resets m_fLRValue to
        // that lane's x.
        SetRoadPosID (m_iRoadPointSelectID);
    }

    /// <summary>
    /// 路点转向逻辑
    /// </summary>
    private void RoadPointLogic()
    {
        // Steering pauses while a lane change runs on the path; LRLogic then swaps paths and
        // re-aims at a nearby point.
        if(m_bIsRoadPoint&&!m_bIsLMove&&!m_bIsRMove)
        {
            // Keeps the index in range after CheckMinDisRoadPoint jumps three points ahead near
            // the path's end.
            if(m_iRoadPointID>=m_lstRoadPoints.Count)
            {
                m_iRoadPointID=m_lstRoadPoints.Count-1;
            }

            Vector3 lookPoint=m_lstRoadPoints[m_iRoadPointID];
            // Height is flattened so the car only turns in yaw toward the waypoint.
            lookPoint.y=transform.position.y;
            Vector3 lookVec3=lookPoint-transform.position;
            m_slopeRot=Quaternion.LookRotation(lookVec3);

            int forwardNum=50;

            Vector3 checkPoint=m_lstRoadPoints[m_iRoadPointID];
            checkPoint.y=transform.position.y;
            m_fRoadPointDis=Vector3.Distance(checkPoint,transform.position);
            
            // Estimated time to reach the point: distance divided by fifty steps of forward
            // displacement. For example 10 units at 0.4 per step gives 10 / 20 = 0.5 s. At zero
            // forward speed the float division gives infinity and the index does not advance.
            float forwardTime=m_fRoadPointDis/(m_curVelocity.z*forwardNum);

            m_fRoadPointCurTime+=Time.deltaTime;
            
            // The point counts as reached 0.05 s early, so the car turns toward the next one
            // before arriving.
            if(m_fRoadPointCurTime>=forwardTime-0.05f)
            {
                m_bRoadPointLRMove=false;
                m_fRoadPointCurTime=0.0f;
                m_iRoadPointID++;
                if(m_iRoadPointID>=m_lstRoadPoints.Count)
                {
                    // Passing the last point ends the path, snaps the yaw and sets the lane.
                    EndRoadPoint();
                }
            }
        }
    }
    //查找最近路点
    private void CheckMinDisRoadPoint()
    {
        // Linear search for the waypoint nearest the car on the newly selected path.
        int closeRoadPointID = -1;
        float minDis = 0;
        for (int i = 0; i < m_lstRoadPoints.Count; i++)
        {
            float dis = Vector3.Distance(m_lstRoadPoints[i], transform.position);
            if (closeRoadPointID == -1
                || dis < minDis)
            {
                minDis = dis;
                closeRoadPointID = i;
            }
        }
        m_iRoadPointID=closeRoadPointID;
        // Aims three points past the nearest one so the car steers forward on the new path instead
        // of back toward a point beside it.
        m_iRoadPointID+=3;
    }
    /// <summary>
    /// 默认移动
    /// </summary>
    public virtual void MoveLogic()
    {
        // Speeds are per step: GetCalculate multiplies per-second values by the step time, so a
        // max speed of 30 at a 0.02 s step gives 0.6 units per step.
        float maxSpeed = GetCalculate(m_characterUseData.GetMaxSpeed());
        if (m_bIsSlowDownSpeed)
        {
            // While slowed, speed falls by the slow rate each step but never below max speed times
            // the collision slow factor, e.g. 0.6 * 0.5 = 0.3.
            m_curVelocity.z -= GetCalculate(m_characterData.fSlowSpeed);
            float curColSlow = maxSpeed * m_characterUseData.GetColSlow();
            if (m_curVelocity.z <= curColSlow)
            {
                m_curVelocity.z = curColSlow;
            }
        }
        else if (m_bIsUsedSpeedUp)
        {
            // After a boost, speed eases back down to normal max and then the after-boost flag is
            // cleared so normal acceleration resumes.
            m_curVelocity.z -= GetCalculate(m_characterData.fSlowSpeed);
            if (m_curVelocity.z <= maxSpeed)
            {
                m_curVelocity.z = maxSpeed;
                m_bIsUsedSpeedUp = false;
            }
        }
        else
        {
            // Normal driving accelerates at a quarter of the acceleration stat and is clamped at
            // max speed.
            m_curVelocity.z +=GetCalculate(m_characterUseData.GetAcceSpeed())*0.25f;
            if(m_curVelocity.z>=maxSpeed)
            {
                m_curVelocity.z=maxSpeed;
            }
        }
    }

    //加速移动
    void SpeedUpMoveLogic()
    {
        // The boosted cap is the normal max plus the speed-up bonus, scaled to one step.
        float maxSpeed=GetCalculate(m_characterUseData.GetMaxSpeed () + m_characterUseData.GetSpeedUpValue ());
        m_curVelocity.z += GetCalculate(m_characterData.fSpeedUpAccSpeed);
        if(m_curVelocity.z>=maxSpeed)
        {
            m_curVelocity.z=maxSpeed;
        }
        // Whatever the acceleration gave, speed ends each step at the boosted cap, and the
        // after-boost flag makes MoveLogic ease back down once the boost ends.
        m_curVelocity.z=maxSpeed;
        m_bIsUsedSpeedUp = true;
    }
    //技能加速移动
    void ClickMoveLogic()
    {
        // Same pattern as SpeedUpMoveLogic, using the click-skill bonus.
        float maxSpeed=GetCalculate(m_characterUseData.GetMaxSpeed () + m_characterUseData.GetClickSpeedUpValue ());
        m_curVelocity.z += GetCalculate(m_characterData.fClickSpeedUpAccSpeed);
        if(m_curVelocity.z>=maxSpeed)
        {
            m_curVelocity.z=maxSpeed;
        }
        m_curVelocity.z=maxSpeed;
        m_bIsUsedSpeedUp = true;
    }
    //前期加速移动
    void BeginMoveLogic()
    {
        // Same pattern, using the start-boost bonus.
        float maxSpeed=GetCalculate(m_characterUseData.GetMaxSpeed () + m_characterUseData.GetBeginSpeedUpValue ());
        m_curVelocity.z += GetCalculate(m_characterData.fBeginSpeedUpAccSpeed);
        if(m_curVelocity.z>=maxSpeed)
        {
            m_curVelocity.z=maxSpeed;
        }
        m_curVelocity.z=maxSpeed;
        m_bIsUsedSpeedUp = true;
    }
    //超车增速移动
    void OvertakeMoveLogic()
    {
        // Same pattern, using the overtake bonus.
        float maxSpeed=GetCalculate(m_characterUseData.GetMaxSpeed () + m_characterUseData.GetOvertakeValue ());
        m_curVelocity.z += GetCalculate(m_characterData.fOvertakeAccSpeed);
        if(m_curVelocity.z>=maxSpeed)
        {
            m_curVelocity.z=maxSpeed;
        }
        m_curVelocity.z=maxSpeed;
        m_bIsUsedSpeedUp = true;
    }
    //过关逻辑
    void PassGameMoveLogic()
    {
        // Slows at the normal slow rate; only when speed reaches zero does the status become
        // PassGame.
        m_curVelocity.z -= GetCalculate(m_characterData.fSlowSpeed);
        if(m_curVelocity.z<=0)
        {
            m_curVelocity.z = 0;
            SetBehaviorStatus(ESEHCharacterMotion.PassGame);
        }
    }
    //失败逻辑
    void GameOverMoveLogic()
    {
        // Game over brakes twice as hard as passing the level before switching the status to
        // GameOver.
        m_curVelocity.z -= GetCalculate(m_characterData.fSlowSpeed)*2;
        if(m_curVelocity.z<=0)
        {
            m_curVelocity.z = 0;
            SetBehaviorStatus(ESEHCharacterMotion.GameOver);
        }
    }
    //相对速度移动
    void RelativeSpeedLogic()
    {
        // Forward speed is forced each step, ignoring acceleration and caps.
        m_curVelocity.z = m_fRelativeSpeed;
    }

    void RoadPointLRMove()
    {
        // An out-of-range selection is clamped and nothing is swapped, so the current path list
        // stays in use.
        if(m_iRoadPointSelectID<0)
        {
            m_iRoadPointSelectID=0;
            return;
        }
        if(m_iRoadPointSelectID>4)
        {
            m_iRoadPointSelectID=4;
            return;
        }
        // Replaces the followed path with the stored path for the newly selected lane; an empty
        // lane list leaves m_lstRoadPoints empty.
        m_lstRoadPoints.Clear();
        switch (m_iRoadPointSelectID) {
        case 0:
            foreach (var item in m_lstRoadPoints0) {
                m_lstRoadPoints.Add(item);
            }
            break;
        case 1:
            foreach (var item in m_lstRoadPoints1) {
                m_lstRoadPoints.Add(item);
            }
            break;
        case 2:
            foreach (var item in m_lstRoadPoints2) {
                m_lstRoadPoints.Add(item);
            }
            break;
        case 3:
            foreach (var item in m_lstRoadPoints3) {
                m_lstRoadPoints.Add(item);
            }
            break;
        case 4:
            foreach (var item in m_lstRoadPoints4) {
                m_lstRoadPoints.Add(item);
            }
            break;
        }
    }

    void LRLogic()
    {
        // Rate of the lean-reset lerp below, applied as this value times the step time.
        float rotResetSpeed=8f;

        // A new lane change cancels any pending end-of-move reset.
        if(m_bIsRMove||m_bIsLMove)
        {
            m_iResetRotType=0;
        }

        // A move finished last step: the lean starts resetting, and the move-over animation plays
        // only when no boost, blast, air time or path blocks lane animations.
        if(m_iResetRotType==1)
        {
            m_bIsLRResetRot=true;
            if(LRMoveAnim())
            {
                m_characterAnim.PlayAnim(EPlayerAnimator.LMoveOver,1);
            }
            m_iResetRotType=0;
        }else if(m_iResetRotType==2)
        {
            m_bIsLRResetRot=true;
            if(LRMoveAnim())
            {
                m_characterAnim.PlayAnim(EPlayerAnimator.RMoveOver,1);
            }
            m_iResetRotType=0;
        }

        if (m_bIsLRResetRot) {
            if (m_bIsMoveCameraAnglesZ) {
                SEHCameraManage.Instance.ResetCameraMove(3f);
                m_bIsMoveCameraAnglesZ = false;
            }
            // Eases the model's local rotation back to none and snaps it exactly once within 0.05
            // degrees, then turns the lane-change effect off.
            m_modelObj.transform.localRotation = Quaternion.Lerp (m_modelObj.transform.localRotation, Quaternion.identity, Time.deltaTime * rotResetSpeed);
            if (Vector3.Distance (m_modelObj.transform.localEulerAngles, Vector3.zero) < 0.05f) {
                m_modelObj.transform.localEulerAngles = Vector3.zero;
                m_bIsLRResetRot=false;
                m_characterEffect.ActiveLRMoveEff(false);
            }
        }
        // On a path the model leans into the turn until eight points remain; the roll sign is
        // reversed for the "Jeep" model.
        if (m_bIsRoadPoint) {
            if(m_iRoadPointID<m_lstRoadPoints.Count-8)
            {
                if(m_bRoadPointSelectDir)
                {
                    if(m_strCarName=="Jeep")
                    {
                        m_modelObj.transform.localRotation= Quaternion.Lerp(m_modelObj.transform.localRotation,Quaternion.Euler(new Vector3(0f,-20f,-20f)),Time.deltaTime*2f);
                    }else{
                        m_modelObj.transform.localRotation= Quaternion.Lerp(m_modelObj.transform.localRotation,Quaternion.Euler(new Vector3(0f,-20f,20f)),Time.deltaTime*2f);
                    }
                }else{
                    if(m_strCarName=="Jeep")
                    {
                        m_modelObj.transform.localRotation= Quaternion.Lerp(m_modelObj.transform.localRotation,Quaternion.Euler(new Vector3(0f,20f,20f)),Time.deltaTime*2f);
                    }else{
                        m_modelObj.transform.localRotation= Quaternion.Lerp(m_modelObj.transform.localRotation,Quaternion.Euler(new Vector3(0f,20f,-20f)),Time.deltaTime*2f);
                    }
                }
                // The lean toward the turn pose overrides the reset, so the reset flag is held off
                // here.
                m_bIsLRResetRot=false;
                m_characterEffect.ActiveLRMoveEff(false);
            }else{
                m_bIsLRResetRot=true;
                rotResetSpeed=1f;
            }
		} else if (m_bIsLMove) {
            // Off a path the model yaws 20 degrees toward the move, but not while the plane stands
            // in.
            if(!m_planeModel.activeSelf)
            {
                m_modelObj.transform.localRotation = Quaternion.Lerp (m_modelObj.transform.localRotation, Quaternion.Euler(new Vector3(0f,-20f,0f)), Time.deltaTime * 10f);
            }				
		} else if (m_bIsRMove) {
            if (!m_planeModel.activeSelf) {
                m_modelObj.transform.localRotation = Quaternion.Lerp (m_modelObj.transform.localRotation, Quaternion.Euler (new Vector3 (0f, 20f, 0f)), Time.deltaTime * 10f);
			}
		}

        // Lateral step per physics step, taken from the per-second side speed.
        float sideMoveSpeed=GetCalculate(m_characterData.fSideMoveSpeed);
        float toPos=m_fCurRoadPos[m_iCurRoadPosID];
        if(m_bIsLMove)
        {
            // Moves left one step at a time; on overshoot the last step is shortened so the car
            // lands exactly on the lane. With speed 0.5 going from -4.5 toward -4.8: value -5.0,
            // sub -0.2, x step -0.3, value -4.8.
            if(m_fLRValue>toPos)
            {
                m_fLRValue-=sideMoveSpeed;
                m_curVelocity.x=-sideMoveSpeed;
                if(m_fLRValue<toPos)
                {
                    float subVlaue=m_fLRValue-toPos;
                    m_curVelocity.x=-(sideMoveSpeed+subVlaue);
                    m_fLRValue-=subVlaue;
                }
            }else{
                // The lane is reached: on a path the selected path shifts left one lane and
                // steering re-aims on it, otherwise an end-of-move reset is queued.
                if(m_bIsRoadPoint)
                {
                    m_iRoadPointSelectID--;
                    RoadPointLRMove();
                    CheckMinDisRoadPoint();
                }else{
                    m_iResetRotType=1;
                }
                // Stops sideways motion so the next step does not drift.
                m_curVelocity.x=0;
                m_bIsLMove=false;
            }
        }else if(m_bIsRMove)
        {
            // Mirror of the left case: from 4.5 toward 4.8 at 0.5, value 5.0, sub 0.2, x step 0.3,
            // value 4.8.
            if(m_fLRValue<toPos)
            {
                m_fLRValue+=sideMoveSpeed;
                m_curVelocity.x=sideMoveSpeed;
                if(m_fLRValue>toPos)
                {
                    float subVlaue=m_fLRValue-toPos;
                    m_curVelocity.x=sideMoveSpeed-subVlaue;
                    m_fLRValue-=subVlaue;
                }
            }else{
                if(m_bIsRoadPoint)
                {
                    m_iRoadPointSelectID++;
                    RoadPointLRMove();
                    CheckMinDisRoadPoint();
                }else{
                    m_iResetRotType=2;
                }
                m_curVelocity.x=0;
                m_bIsRMove=false;
            }
        }
    }

    void RayCheckAll()
    {
        // The look-ahead grows with forward speed (35 steps of displacement); at zero speed the
        // ray has no length.
        float rayDis=m_curVelocity.z*35;

        Vector3 veetorFoward = Vector3.forward;
        // Cast from two units up and two ahead in the car's frame.
        Vector3 forwardPos= transform.position + transform.rotation*new Vector3(0, 2f, 2); 

        // Both flags are cleared every step, so they report only what this step's ray hits.
        m_bIsRayCheckCar = false;
        m_bIsRayCheckRoadPoint = false;

        RaycastHit[] hits=Physics.RaycastAll(forwardPos,transform.rotation*veetorFoward,rayDis);
        foreach (var item in hits) {
            // Any hit tagged Car marks a car ahead; road-point layer hits count only when this
            // character has road-point ray checks on.
            if(item.transform.gameObject.tag=="Car")
            {
                m_bIsRayCheckCar=true;
            }else if(item.transform.gameObject.layer==(int)LayerEnum.RoadPoint
                     &&m_bIsUseRayCheckRoadPoint)
            {
                m_bIsRayCheckRoadPoint = true;
            }
        }
    }

    void RayCheckAcc()
    {
        float rayDis=1;

        Vector3 veetorFoward = Vector3.forward;

        Vector3 forwardPos=transform.position + transform.rotation*new Vector3(0, 1f, 2);
        RaycastHit[] hits=Physics.RaycastAll(forwardPos,transform.rotation*veetorFoward,rayDis);
        foreach (var item in hits) {
        }
    }

    //射线检测坡度
    void RayCheckSlope()
    {
        RaycastHit hit;
        // Casts straight down from half a unit above the root, so the car's own base does not
        // block the ray.
        Vector3 p1 = transform.position + new Vector3(0, 0.5f, 0);
        if (Physics.Raycast(p1, Vector3.down, out hit, RAY_CHECK_SLOPE_DIS))
        {
            // Only the slope layer changes the target; flat ground and misses keep the previous
            // target.
            if (hit.transform.gameObject.layer == (int)LayerEnum.SlopeLayer)
            {
                Quaternion dirAxisY = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
                // Forward across the normal gives the slope's side axis; the normal across that
                // gives the forward direction lying in the slope plane, keeping the current yaw.
                Vector3 axis1 = Vector3.Cross(dirAxisY * Vector3.forward, hit.normal);            
                Vector3 axis2 = Vector3.Cross(hit.normal, axis1);
                // The target looks along the slope with the slope normal as up, so the car pitches
                // to match the surface.
                Quaternion slopeRotation = Quaternion.LookRotation(axis2, hit.normal);
                m_slopeRot = slopeRotation;
            }
        }		
    }

    /// <summary>
    /// 坡度旋转控制
    /// </summary>
    void LerpRotCar()
    {
        // Snaps when the Euler angles are within 0.1 so the lerp does not creep forever; otherwise
        // eases at 20 times the step time.
        if(Vector3.Distance(transform.eulerAngles,m_slopeRot.eulerAngles)<=0.1f)
        {
            transform.eulerAngles=m_slopeRot.eulerAngles;
        }else{
            float moveSpeed = 20f;
            transform.rotation = Quaternion.Lerp (transform.rotation, m_slopeRot, Time.deltaTime * moveSpeed);
        }
    }

    /// <summary>
    /// 判断是否死亡
    /// </summary>
    public bool IsPlayerDie()
    {
        bool flag = false;
        // Only the Die status counts; a crash through Die() does not set it.
        if (m_behaviorStatus == ESEHCharacterMotion.Die)
        {
                flag = true;
        }
        return flag;
    }

    public virtual void Die(EDieType _dieType=EDieType.Stop)
    {
        // The physical collider effect is created on every call, even when the rest is skipped.
        m_characterEffect.CreatePhyCollider();
        // A blast or an active click skill makes the car ignore the crash slow-down.
        if(m_bIsBlast)
        {
            return;
        }

        if(m_bIsClickSpeedUp)
        {
            return;
        }
        // Clears the after-boost flag so MoveLogic goes back to normal acceleration after the hit.
        m_bIsUsedSpeedUp = false;
        m_characterAnim.PlayAnim(EPlayerAnimator.Col,1);
        ColCarSubSpeed();
    }

    public void Revive()
    {
        // Turns collision triggers back on and puts the model back at the root with no local
        // rotation before snapping the car to its lane.
        m_characterCollider.AllTriggerActive (true);
        m_modelObj.transform.localPosition=Vector3.zero;
        m_modelObj.transform.localEulerAngles=Vector3.zero;
        SEHCameraManage.Instance.ResetCameraPos();
        SEHCameraManage.Instance.ResetShake();
        IsReturnClick(false);
        Vector3 curPos=transform.position;
        // Only x moves, to the current lane's position; height and distance along the track stay.
        transform.position=new Vector3(m_fCurRoadPos[m_iCurRoadPosID],curPos.y,curPos.z);
        m_dieType=EDieType.Stop;
    }

    /// <summary>
    /// 是否正在加速或超车
    /// </summary>
    /// <returns></returns>
    public bool IsSpeedUp()
    {
        if(m_bIsSpeedUp || m_bIsOvertakeSpeedUp || m_bIsBeginSpeedUp || m_bIsClickSpeedUp)
        {
            return true;
        }
        return false;
    }

    //玩家金币速度增加
    void SpeedUpLogic()
    {
        // Each timed boost counts up in seconds and ends itself at its table duration; the plain
        // speed-up is not timed here.
        if(m_bIsOvertakeSpeedUp)
        {
            m_fOvertakeSpeedUpTime+=Time.deltaTime;
            if(m_fOvertakeSpeedUpTime>=m_characterData.fOvertakeTime)
            {
                ResetOvertakeSpeedUp();
            }
        }
        if(m_bIsBeginSpeedUp)
        {
            m_fBeginSpeedUpTime+=Time.deltaTime;
            if(m_fBeginSpeedUpTime>=m_characterData.fBeginSpeedUpTime)
            {
                ResetBeginSpeedUp();
            }
        }
        if(m_bIsClickSpeedUp)
        {
            m_fClickSpeedUpTime+=Time.deltaTime;
            if(m_fClickSpeedUpTime>=m_characterData.fClickSpeedUpTime)
            {
                ResetClickSpeedUp();
            }
        }
    }

    /// <summary>
    /// 玩家主动技能加速
    /// </summary>
    public void CallSpeedUp()
    {
        // Ignored while the click skill or the plain speed-up is already running.
        if(m_bIsClickSpeedUp)
        {
            return;
        }
        if(m_bIsSpeedUp)
        {
            return;
        }
        if(m_bIsSlowDownSpeed)
        {
            SetSlowDownSpeed (false);
        }
        // Starting the plain speed-up cancels the overtake boost and any slow-down, so only one of
        // them shows.
        ResetOvertakeSpeedUp();
        m_bIsSpeedUp = true;
        m_characterAnim.PlayAnim(EPlayerAnimator.SprintStart,1);
        m_characterEffect.ActiveSpeedUpEff(true);
        RewriteCallSpeedUp();
    }
    /// <summary>
    /// 重置技能
    /// </summary>
    public void ResetSpeedUp()
    {
        // Guarded so the end animation and effect change happen only when the speed-up was
        // actually on.
        if(m_bIsSpeedUp)
        {
            m_bIsSpeedUp = false;
            m_characterEffect.ActiveSpeedUpEff(false);
            m_characterAnim.PlayAnim(EPlayerAnimator.SprintOver,1);
            RewriteResetSpeedUp();
        }
    }

    protected virtual void RewriteCallSpeedUp()
    {
    }

    protected virtual void RewriteResetSpeedUp()
    {
    }


    /// <summary>
    /// Ignored during the click skill or an overtake already running; otherwise it replaces the
    /// plain speed-up and restarts the timer.
    /// </summary>
    public void CallOvertakeSpeedUp()
    {
        if(m_bIsClickSpeedUp)
        {
            return;
        }

        if(m_bIsOvertakeSpeedUp)
        {
            return;
        }
        ResetSpeedUp ();
        m_bIsOvertakeSpeedUp = true;
        m_fOvertakeSpeedUpTime = 0;
        m_characterAnim.PlayAnim(EPlayerAnimator.SprintStart,1);
        // The small boost effect is switched off before being switched on.
        m_characterEffect.ActiveLittleSpeedUpEff(false);
        m_characterEffect.ActiveLittleSpeedUpEff(true);
        RewriteCallOvertakeSpeedUp();
    }

    //重置超车技能
    protected void ResetOvertakeSpeedUp()
    {
        if(m_bIsOvertakeSpeedUp)
        {
            m_bIsOvertakeSpeedUp = false;
            m_characterAnim.PlayAnim(EPlayerAnimator.SprintOver,1);
            RewriteResetOvertakeSpeedUp();
        }
    }

    protected virtual void RewriteCallOvertakeSpeedUp()
    {
    }
    protected virtual void RewriteResetOvertakeSpeedUp()
    {
    }

    /// <summary>
    /// Only its own flag guards it, so it can run alongside other boosts; in FixedLogic it has the
    /// lowest boost priority.
    /// </summary>
    public virtual void CallBeginSpeedUp()
    {
        if(m_bIsBeginSpeedUp)
        {
            return;
        }
        m_bIsBeginSpeedUp = true;
        m_fBeginSpeedUpTime = 0;
        m_characterAnim.PlayAnim(EPlayerAnimator.SprintStart,1);
        m_characterEffect.ActiveBeginSpeedUpEff(true);
    }

    protected virtual void ResetBeginSpeedUp()
    {
        if(m_bIsBeginSpeedUp)
        {
            m_bIsBeginSpeedUp = false;
            m_characterAnim.PlayAnim(EPlayerAnimator.SprintOver,1);
            m_characterEffect.ActiveBeginSpeedUpEff(false);
        }
    }

    //点击技能加速
    public void CallClickSpeedUp()
    {
        // The click skill cannot restart itself or start during a blast.
        if(m_bIsClickSpeedUp)
        {
            return;
        }

        if(m_bIsBlast)
        {
            return;
        }

        ResetOvertakeSpeedUp();
        ResetSpeedUp();
        // The slow-down is cleared before the click flag is set, because SetSlowDownSpeed returns
        // at once while the click skill is on.
        SetSlowDownSpeed (false);
        m_bIsClickSpeedUp = true;
        m_fClickSpeedUpTime = 0;
        m_characterAnim.PlayAnim(EPlayerAnimator.SprintStart,1);
        m_characterEffect.ActiveSpeedUpEff(true);
        RewriteCallClickSpeedUp();
        // Invincibility is tied to the skill and switched off in ResetClickSpeedUp.
        m_characterSkill.SetInvincible2Skill(true);
    }

    protected void ResetClickSpeedUp()
    {
        if(m_bIsClickSpeedUp)
        {
            m_bIsClickSpeedUp = false;
            m_characterAnim.PlayAnim(EPlayerAnimator.SprintOver,1);
            m_characterEffect.ActiveSpeedUpEff(false);
            RewriteResetClickSpeedUp();
            m_characterSkill.SetInvincible2Skill(false);
        }
    }

    protected virtual void RewriteCallClickSpeedUp()
    {

    }

    protected virtual void RewriteResetClickSpeedUp()
    {

    }

    public void SetSlowDownSpeed(bool _b)
    {
        // The click skill locks the slow-down state, and repeated calls with the same value do
        // nothing.
        if(m_bIsClickSpeedUp)
        {
            return;
        }
        if(m_bIsSlowDownSpeed==_b)
        {
            return;
        }
        m_bIsSlowDownSpeed=_b;

        // Starting a slow-down ends the plain speed-up.
        if(m_bIsSlowDownSpeed==true)
        {
            ResetSpeedUp();
        }

        if(m_bIsSlowDownSpeed)
        {
            m_characterEffect.ActiveSlowDownEff(true);
            m_characterAnim.PlayAnim(EPlayerAnimator.SpeedDown,1);
        }else{
            m_characterEffect.ActiveSlowDownEff(false);
            m_characterAnim.PlayAnim(EPlayerAnimator.Drive,1);
        }
        RewriteSetSlowDownSpeed();
    }

    public void ColCarSubSpeed()
    {
        // Player-only feedback: the UI tip, time cut and crash sound apply only when this
        // character's name equals the in-game model id as text.
        if (m_strPlayerName.Equals (RCPlayerData.Instance.pInGameModelName.ToString())) {
            SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip (SymbolType.SlowDown);
            SingletonNoMono<RCUILogic>.Instance.EndlessReduceTime();
            SEHAudioManager.Instance.PlayAudio("Game_Crash", false, true, AudioType.Sound);
        }
        ResetOvertakeSpeedUp();
        ResetSpeedUp();
        // A crash keeps only a fraction of the forward speed; for example 0.6 per step with a slow
        // factor of 0.5 becomes 0.3.
        m_curVelocity.z *= m_characterUseData.GetColSlow();
    }

    protected virtual void RewriteSetSlowDownSpeed()
    {

    }

    public void SetSkid(bool _b)
    {
        // Ignored during the click skill or when the skid state would not change.
        if(m_bIsClickSpeedUp)
        {
            return;
        }
        if(m_bIsSkid==_b)
        {
            return;
        }
        m_bIsSkid=_b;

        if(m_bIsSkid ==true)
        {
            // Saves the model's current yaw as the start of the spin.
            m_fSkidSaveAngel=m_modelObj.transform.eulerAngles.y;
            m_fSkidAngle =m_fSkidSaveAngel;
            SetSlowDownSpeed (true);
            // The skid flag is cleared for a moment because ReturnClick rejects lane input while
            // skidding; the random lane move then goes through and the flag is set again.
            m_bIsSkid=false;
            // Range with integer bounds excludes the upper one, so this is an even choice between
            // left and right.
            if(UnityEngine.Random.Range(0,2) == 0)
            {
                CallLMove();
            }else{
                CallRMove();
            }
            m_bIsSkid=true;
        }else{
            // Ending the skid lets LRLogic straighten the model and releases the slow-down.
            m_bIsLRResetRot=true;
            SetSlowDownSpeed (false);
        }
    }

    public void SkidLogic()
    {
        if(m_bIsSkid)
        {
            // Holds the lean reset off so LRLogic does not fight the spin.
            m_bIsLRResetRot=false;
           
            // The spin step shrinks as the angle nears its end, with a floor of 10 degrees.
            // Starting from yaw 0: the first step is 40, and at 540 degrees it is 40 * 180 / 720 =
            // 10.
            float addSpeed = 40;
            float maxDis = 720+m_fSkidSaveAngel;
            float curDisProp = (maxDis - m_fSkidAngle)/maxDis;
            addSpeed *= curDisProp;
            if(addSpeed<=10f)
            {
                addSpeed=10f;
            }
            m_fSkidAngle += addSpeed;
            // After two full turns the angle is clamped and the skid ends, which restores the lean
            // reset and normal speed.
            if(m_fSkidAngle>=720+m_fSkidSaveAngel)
            {
                m_fSkidAngle=720+m_fSkidSaveAngel; 
                SetSkid(false);
            }
            // Sets world yaw directly with no pitch or roll, so the model spins flat during a
            // skid.
            m_modelObj.transform.eulerAngles = new Vector3 (0,m_fSkidAngle, 0);
        }   
    }

    protected virtual bool ReturnClick()
    {
        bool flag = false;
        // Input is refused when dead, locked, blasting, skidding, not in the Run status, or once
        // the game is over or passed.
        if(IsPlayerDie() || m_bIsReturnClick || flag || m_bIsReturnUpdate || m_bIsBlast 
           ||  m_behaviorStatus!=ESEHCharacterMotion.Run || m_bIsSkid || m_bIsGameOver || m_bIsPassGame)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 执行跳跃逻辑
    /// </summary>
    public void CallJump()
    {
        if(ReturnClick())
        {
            return;
        }
        JumpBehavior();
    }

    //跳跃
    public void JumpBehavior()
    {
        // Only one jump is allowed until landing resets the count, and the first jump needs ground
        // contact.
        int maxNum=1;
        bool isFirstJump = false;
        if(m_iJumpCount<maxNum)
        {
            if(m_iJumpCount==0)
            {
                isFirstJump = true;
            }

            if(isFirstJump&&!m_bIsGround)
            {
                return;
            }

            // Jumping cancels a roll and the lane-change effect.
            m_bIsFall=false;
            ResetRoll();
            m_characterEffect.ActiveLRMoveEff(false);
            if(m_iJumpCount==1)
            {
                m_curVelocityY = m_characterData.fJumpUpSpeed*0.8f*0.02f;
                SEHCameraManage.Instance.StartDoubleJumpCamera();
            }else{
                // The jump stat is turned into a per-step vertical displacement using a 0.02
                // factor, which JumpLogic then reduces each step.
                m_curVelocityY = m_characterData.fJumpUpSpeed*0.02f;
            }
            m_bIsJump = true;
            m_iJumpCount++;
        }
    }

    //重置跳跃数
    void ResetJump()
    {
        // Called on landing; clears all jump state and vertical speed so the next jump can start
        // from ground.
        m_bIsJump = false;
        m_bIsFall = false;
        m_curVelocityY = 0;
        m_iJumpCount = 0;

        SEHCameraManage.Instance.CloseDoubleJumpCamera();
    }

    //翻滚
    public void CallRoll()
    {
        if(ReturnClick())
        {
            return;
        }
        RollBehavior();
    }

    //翻滚
    public void RollBehavior()
    {
        // A roll lasts m_fCurRollTime, counted down in JumpLogic; a jump or a side hit ends it
        // sooner.
        if(m_bIsRoll==false)
        {
            // Rolling ends the plain speed-up, and the roll collider shape is set until ResetRoll.
            ResetSpeedUp();
            m_bIsRoll = true;
            m_characterCollider.SetRollStatus();
            m_fCurRollTime = m_characterData.fRollTime;
            // In the air the roll only changes the collider and fall speed; the animation and
            // sound play only on ground.
            if(m_bIsGround)
            {
                m_characterAnim.PlayAnim(EPlayerAnimator.Roll,1);
                SEHAudioManager.Instance.PlayAudio("Game_Land", false, true, AudioType.Sound);
            }
        }
    }

    //重置翻滚
    void ResetRoll()
    {
        // Guarded so the collider is restored only once per roll.
        if(m_bIsRoll)
        {
            m_bIsRoll = false;
            m_characterCollider.ResetRollStatus();
        }
    }

    //判断是否能够左右移动
    bool LRMoveAnim()
    {
        // Lane-change lean and move animations are suppressed during any boost, blast, air time or
        // path following.
        if(!m_bIsSpeedUp && !m_bIsOvertakeSpeedUp && !m_bIsBlast && !m_bIsInSky && !m_bIsBeginSpeedUp && !m_bIsClickSpeedUp && !m_bIsRoadPoint)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 移动到左边路
    /// </summary>
    public void CallLMove(int _move=1)
    {
        // Input guards; on a path, a lane change is refused within the last seven points or while
        // a right move runs.
        if(ReturnClick())
        {
            return;
        }
        if(m_bIsRoadPoint)
		{
			if(m_iRoadPointID>m_lstRoadPoints.Count-7||m_bIsRMove)
			{
				return;
			}
		}
		// Off a path, a road-point marker ahead blocks lane changes.
		if(!m_bIsRoadPoint&&m_bIsRayCheckRoadPoint)
		{
			return;
		}

        if(m_bIsLMove)
            return;
		// The lane index moves first; SureLMove clamps it and LRLogic moves the car toward it over
		// later steps.
		m_iCurRoadPosID-=_move;
		SureLMove (m_iCurRoadPosID);
		LRMoveTriggerOvertake();
    }

    private void SureLMove(int _posID)
    {
        m_iCurRoadPosID = _posID;
        m_bIsLMove = true;
        m_bIsRMove = false;
        // Past the leftmost lane the index goes back to 0 and the move is dropped, so no trigger
        // or effect changes.
        if(m_iCurRoadPosID <= -1)
        {
            m_iCurRoadPosID = 0;
            m_bIsLMove = false;
            return;
        }
        // Camera tilt and the move animation are skipped on a path and during the click skill.
        if(!m_bIsRoadPoint
           &&!m_bIsClickSpeedUp)
        {
            SetMoveCameraAnglesL();
            if(m_planeModel!=null
               && m_characterAnim.IsPlaying("Turn left in"))
            {
            }else{
                if(LRMoveAnim())
                {
                    m_characterAnim.PlayAnim(EPlayerAnimator.LMove,1);
                }
            }
            
        }
        // Only the side trigger facing the move is active, so a side hit is seen on the leading
        // side.
        m_characterCollider.ActiveSideLeftTrigger(true);
        m_characterCollider.ActiveSideRightTrigger(false);
        m_characterEffect.ActiveLRMoveEff(true);
        // The move takes over the model's rotation from any running lean reset.
        m_bIsLRResetRot = false;
    }

    /// <summary>
    /// 移动到右边路
    /// </summary>
    public void CallRMove(int _move=1)
    {
        if(ReturnClick())
        {
            return;
        }
        if(m_bIsRoadPoint)
		{
			// Mirror of the left guards: refused near the path end or while a left move runs.
			if(m_iRoadPointID>m_lstRoadPoints.Count-7||m_bIsLMove)
			{
				return;
			}
		}
		if(!m_bIsRoadPoint&&m_bIsRayCheckRoadPoint)
		{
			return;
		}

        if(m_bIsRMove)
            return;

		// Raising the index first lets SureRMove clamp it at the rightmost lane.
		m_iCurRoadPosID+=_move;
		SureRMove (m_iCurRoadPosID);

        LRMoveTriggerOvertake();
    }

    private void SureRMove(int _posID)
    {
        m_iCurRoadPosID = _posID;
        m_bIsRMove = true;
        m_bIsLMove = false;
        // Past the last lane (index 4 with five lanes) the index is clamped and the move dropped.
        if (m_iCurRoadPosID > m_fCurRoadPos.Length - 1) {
            m_iCurRoadPosID = m_fCurRoadPos.Length - 1;
            m_bIsRMove = false;
            return;
        }
        if(!m_bIsRoadPoint
           &&!m_bIsClickSpeedUp)
        {
            SetMoveCameraAnglesR();
            if (m_planeModel != null
               && m_characterAnim.IsPlaying("Turn right in")) {
            }else{
                if (LRMoveAnim ()) {
                    m_characterAnim.PlayAnim (EPlayerAnimator.RMove, 1);
                }
            }
        }
            
        m_characterCollider.ActiveSideLeftTrigger(false);
        m_characterCollider.ActiveSideRightTrigger(true);
        m_characterEffect.ActiveLRMoveEff(true);
        m_bIsLRResetRot = false;
    }

    /// <summary>
    /// 当左右移动触发超车
    /// </summary>
    private void LRMoveTriggerOvertake()
    {
        // Changing lane while a car was seen ahead starts the overtake boost, except during the
        // click skill or a skid.
        if (m_bIsRayCheckCar) {
            if(m_bIsLMove || m_bIsRMove)
            {
                if (!m_bIsClickSpeedUp && !m_bIsSkid) {
                    CallOvertakeSpeedUp ();
                    // Cleared so the same sighting cannot trigger a second boost before the next
                    // ray check.
                    m_bIsRayCheckCar = false;
                    
                    // The player name must parse as an integer here; the daily count goes up only
                    // for the in-game player model.
                    if (RCPlayerData.Instance.pInGameModelName == int.Parse(m_strPlayerName)) {
                        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectAvoid,1);
                    }
                }
            }
        }
    }

    protected virtual void SetMoveCameraAnglesL()
    {
    }

    protected virtual void SetMoveCameraAnglesR()
    {
    }

    /// <summary>
    /// 相撞时击退效果
    /// </summary>
    public void Faint(Vector3 _colPos)
    {
        // A side hit ends the speed-up and any roll.
        ResetSpeedUp();
        ResetRoll();

        // Bounces the car back the way it came: during a left move CallRMove raises the lane index
        // again, e.g. a 2-to-1 move turns back to lane 2. ReturnClick can still refuse it.
        if (m_bIsLMove ) {
            CallRMove ();
            m_characterEffect.CreateCollider (_colPos);
		} else if (m_bIsRMove) {
            CallLMove ();
            m_characterEffect.CreateCollider (_colPos);
		}

        // Camera shake plays on every side hit, bounced or not.
        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
    }	

    #region Plane
    public virtual void ActivePlane(bool _active)
    {
        // The body-change effect is switched off first so a new swap shows it again.
        m_characterEffect.ActiveChangeBodyEffect(false);
        // Acts only on a real change: the car is hidden and saved, the plane takes over as
        // m_modelObj, and the animator wrapper drives the plane's Animator.
        if (_active==true&&m_planeModel.activeSelf == false) {
	            m_modelObj.SetActive (false);
                m_savedCarModel=m_modelObj;
	            m_planeModel.SetActive (true);
            m_modelObj = m_planeModel;
            m_characterEffect.ActiveChangeBodyEffect(true);
            m_characterAnim.SetData (m_planeModel.GetComponent<Animator>());
	    }else if(_active==false&&m_planeModel.activeSelf == true)
        {
                // Restores the saved car and its Animator; this relies on a previous call having
                // saved the car.
                m_planeModel.SetActive(false);
            m_modelObj=m_savedCarModel;
            m_modelObj.SetActive (true);
            m_characterEffect.ActiveChangeBodyEffect(true);
            m_characterAnim.SetData (m_animator);
        }
    }
    #endregion

    private void TurnAboutLogic()
    {
        // Counts quiet driving time; any lane change, boost, blast, plane, air time or rank path
        // clears the timer.
        if(m_bUseTurnAbout&&m_behaviorStatus==ESEHCharacterMotion.Run&&!m_bIsPassGame)
        {
            if (!m_bIsRankPoint
                && !m_bIsLMove
                && !m_bIsRMove
                && m_bIsGround
                && !IsSpeedUp()
                && !m_bIsBlast
                && !m_planeModel.activeSelf
                && !m_bIsInSky) {

                m_fTurnAboutTime += Time.deltaTime;
                // Every three quiet seconds the look-around animation plays and the timer starts
                // over.
                if (m_fTurnAboutTime>=3f) {
                    m_characterAnim.PlayAnim (EPlayerAnimator.TurnAbout, 1);
                    m_fTurnAboutTime=0f;
                }
            } else {
                m_fTurnAboutTime=0;
            }
        }
    }


    #region 排名API
    /// <summary>
    /// 设置排名API
    /// </summary>
    /// <param name="_point"></param>
    public void SetRankPoint(List<Vector3> _point)
    {
        // Keeps the caller's list reference, so later changes to that list are seen here.
        m_lstRankPoint = _point;
        m_bIsRankPoint = true;
    }


    private void CheckRanking()
    {
        if (m_bIsRankPoint == false)
        {
            return;
        }
        Vector3 destPos = m_lstRankPoint[m_iCurRankID];
        destPos.y = transform.position.y;

        Vector3 myPos = transform.position;
        Vector3 roadPos = transform.rotation * new Vector3(GetCurRoadPosX(), 0, 0);
        myPos -= roadPos;
        float dis = Vector3.Distance(myPos, destPos);
        if (m_fLastRankDis == -1)
        {
            m_fCurRankDis = dis;
        }
        m_fLastRankDis = m_fCurRankDis;
        m_fCurRankDis = dis;
        if (m_fLastRankDis < m_fCurRankDis)
        {
            m_iCurRankID++;
            if (m_iCurRankID >= m_lstRankPoint.Count)
            {
                m_iCurRankID = m_lstRankPoint.Count - 1;
            }
            m_fLastRankDis = -1f;
            CheckRanking();
        }
    }

    /// <summary>
    /// 计算前方距离
    /// </summary>
    private void RankingWalkDis()
    {
        // Adds this step's forward displacement to the distance covered, except while on a
        // waypoint path.
        if (!m_bIsRoadPoint)
        {
            m_fRankingWalkDis += m_curVelocity.z;
        }
    }
    #endregion

    //计算跳跃
    private void JumpLogic()
    {
        // A roll lasts its table time, then the collider stands up again.
        if (m_bIsRoll)
        {
            // The roll ends on its own when its time runs out.
            m_fCurRollTime -= Time.deltaTime;
            if (m_fCurRollTime <= 0f)
            {
                ResetRoll();
            }
        }

        if (m_bIsJump == true) {
            
            // A roll in mid-air pulls the car down faster.
            if(m_bIsRoll)
            {
                m_curVelocityY-=GetCalculate(m_characterData.fJumpRollSpeed*3.5f);
            }
            // While rising, the up speed drops by the rise rate each step; once it reaches zero
            // the car counts as falling.
            if(m_curVelocityY<=0)
            {
                m_bIsFall=true;
            }else{
                m_curVelocityY -= m_characterData.fJumpDownSpeed*0.02f;                
            }

            // Landing is checked only while falling, so ground contact on take-off does not end
            // the jump.
            if(m_bIsFall)
            {
                m_curVelocityY -=m_characterData.fJumpFallSpeed*0.02f;
                if(m_bIsGround){
                    ResetJump();
                    SEHAudioManager.Instance.PlayAudio("Game_Land", false, true, AudioType.Sound);
                }            
            }
        }else if(m_bIsGround == true){
			// Grounded and not jumping: all vertical motion is cleared.
			m_curVelocity.y = 0;
			m_curVelocityY = 0;
        }else{
            // Airborne without a jump, such as off a ledge: plain gravity applies.
            DropLogic ();
        }
    }

    private void DropLogic()
    {
        // Gravity adds downward speed each step up to a cap of 1.2 units per step.
        m_curVelocityY -= GetCalculate(m_characterData.fNaturalDownSpeed);
        if (m_curVelocityY <= -1.2f) {
            m_curVelocityY = -1.2f;
        }
    }

	void CheckInSky()
	{
		// Going airborne while running without a jump marks the car in the sky once; SetGround
		// clears the mark on landing.
		if(!m_bIsInSky
		   && !m_bIsGround
		   && !m_bIsJump
		   && m_behaviorStatus==ESEHCharacterMotion.Run)
		{
			m_bIsInSky=true;
			RewriteOpenInSky();
			m_characterAnim.PlayAnim(EPlayerAnimator.JumpStart,1);
		}
	}


	protected virtual void RewriteOpenInSky()
    {

    }
    protected virtual void RewriteCloseInSky()
    {

    }

    protected virtual void RewriteFlyUp()
    {
        
    }

    #region 爆炸
    public void OpenBlast()
    {
        // Ignored when already blasting, after passing the level or during the click skill.
        if(m_bIsBlast)
        {
            return;
        }
        if(m_bIsPassGame)
        {
            return;
        }
        if(m_bIsClickSpeedUp)
        {
            return;
        }
        // The blast clears slow-down and speed-up; FixedLogic then holds forward speed at zero
        // until the blast ends.
        SetSlowDownSpeed (false);
        ResetSpeedUp();
        m_bIsBlast = true;

        m_characterAnim.PlayAnim(EPlayerAnimator.Blast,1);
        RewriteOpenBlast();
    }
    void BlastLogic()
    {
        if(m_bIsBlast)
        {
                RewriteBlastLogic();
            // The blast ends when the animator reports the Drive state playing again.
            if(m_characterAnim.IsPlaying("Drive"))
            {
                m_bIsBlast = false;
            }
        }
    }

    protected virtual void RewriteOpenBlast()
    {

    }

    protected virtual void RewriteBlastLogic()
    {
        
    }
    #endregion

    public void SetBehaviorStatus(ESEHCharacterMotion _status)
    {
        // Setting the same status again does nothing, so its animation is not replayed.
        if (m_behaviorStatus == _status) {
			return;
		}
        m_behaviorStatus=_status;
        switch (m_behaviorStatus) {
        case ESEHCharacterMotion.None:
            m_characterAnim.PlayAnim (EPlayerAnimator.Idle, 1);
            break;
        case ESEHCharacterMotion.Run:
            m_characterAnim.PlayAnim (EPlayerAnimator.Drive, 1);
            break;
        case ESEHCharacterMotion.Die:
            m_characterAnim.PlayAnim(EPlayerAnimator.Die1,1);
            break;
        case ESEHCharacterMotion.PassGame:
                m_characterAnim.PlayAnim(EPlayerAnimator.End,1);
            break;
        case ESEHCharacterMotion.GameOver:
            // GameOver plays no animation here.
            break;
        }
    }

    public void IsReturnClick(bool _b)
    {
        m_bIsReturnClick = _b;
    }

    protected void ActiveShadowObj(bool _b)
    {
        if (m_shadowObj != null) {
            m_shadowObj.SetActive (_b);
        }
    }

    protected void ResetRoadPosID(float _value=0)
    {
        // Picks the first lane within one unit of the given x and syncs m_fLRValue; for x = 5.2
        // that is lane 3 (4.8). With no lane in range, e.g. x = 2.4, nothing changes.
        for (int i = 0; i < m_fCurRoadPos.Length; i++) {
            if (m_fCurRoadPos [i] >= _value - 1f 
				&& m_fCurRoadPos [i] <= _value + 1f) {
                m_iCurRoadPosID=i;
                m_fLRValue = m_fCurRoadPos[m_iCurRoadPosID];
                return;
            }
        }
    }
    /// <summary>
    /// 强制获取速度， 修正跳帧出现的时间差
    /// </summary>
    public void SetRelativeSpeed(float _speed)
    {
        // Forces this forward displacement every step until ResetRelativeSpeed; blast, pass and
        // game over still take priority.
        m_fRelativeSpeed = _speed;
        m_bIsRelativeSpeed = true;
    }

    public void ResetRelativeSpeed()
    {
        m_bIsRelativeSpeed = false;
    }

    public float GetCurRoadPosX()
    {
        return m_fCurRoadPos[m_iCurRoadPosID];
    }

    public float SetReturnRoadPosX(int _id)
    {
        // Clamps the index to the five lanes and only returns that lane's x, e.g. 7 gives 9.6; no
        // state changes.
        if(_id<=0)
        {
            _id=0;
        }
        if(_id>= m_fFiveRoadPos.Length)
        {
            _id = m_fFiveRoadPos.Length-1;
        }
        return m_fFiveRoadPos[_id];
    }

    public void SetRoadPosID(int _id)
    {
        // No bounds check: the index must be a valid lane, and m_fLRValue snaps to that lane's x.
        m_iCurRoadPosID=_id;
        m_fLRValue = m_fCurRoadPos[m_iCurRoadPosID];
    }

    protected float GetCalculate(float _value)
    {
        // Turns a per-second rate into a per-step amount; inside FixedUpdate, Time.deltaTime
        // returns the fixed timestep.
        return Time.deltaTime * _value;
    }

    public float GetSpeedCoefficient()
    {
        return 1;
    }

    public float GetPlayerCurSpeed()
    {
        return m_curVelocity.z;
    }

    public void SetPlayerCurSpeed(float _speed)
    {
        m_curVelocity.z = _speed;
    }

    public void SetGround(bool _ground)
    {
        m_bIsGround = _ground;
        // On landing after unplanned air time, plays the land animation and levels the pitch at
        // once, so the car does not keep a slope or fall tilt.
        if (m_bIsGround == true && m_bIsInSky == true) {
            m_bIsInSky = false;
            m_characterAnim.PlayAnim(EPlayerAnimator.JumpOver,1);
            RewriteCloseInSky();
            Vector3 angle=transform.eulerAngles;
            angle.x = 0;
            m_slopeRot = Quaternion.Euler (angle);
            transform.rotation = m_slopeRot;
        }
    }

    public void StopPlayer()
    {
        // Switches between None (stopped) and Run; any other status goes to None.
        if(m_behaviorStatus==ESEHCharacterMotion.None)
        {
            SetBehaviorStatus(ESEHCharacterMotion.Run);
        }else{
            SetBehaviorStatus(ESEHCharacterMotion.None);
        }
    }

    public virtual void PassGame()
    {
        // The click skill is ended first so its invincibility is turned off; FixedLogic then
        // brakes the car to a stop.
        ResetClickSpeedUp ();
        m_bIsPassGame = true;
    }

    public void SetGameOver(bool _b)
    {
        // Clearing game over puts the car back into Run if it had left it.
        if(!_b && m_behaviorStatus!=ESEHCharacterMotion.Run)
        {
            SetBehaviorStatus(ESEHCharacterMotion.Run);
        }
        m_bIsGameOver = _b;
    }

    public virtual void Release()
    {
    }

    //场景道路序列转换
    public int GetRoleDis()
    {
        // Distance along the track plus the scene-change offset, cut down to a whole number.
        return (int)(transform.position.z+pChangeDistanceOffset);
    }

    private void OnGUI()
    {
        if (isShowBtn) {
            if (GUI.Button (new Rect (0, 0, 50, 50), "护盾")) {
            }
            if (GUI.Button (new Rect (50, 0, 50, 50), "二段跳")) {
            }
            if (GUI.Button (new Rect (0, 50, 50, 50), "冲锋")) {
            }
        }
    }
}
