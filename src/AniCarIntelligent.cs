/*
 * Drives a car obstacle on each physics step. It moves forward along its facing, can steer through
 * a list of waypoints, keeps to the ground, can swallow items ahead and grow, can drop props
 * behind it, and every two seconds can probe nine lanes ahead and behind to choose a lane change.
 * UpdateBehaviour only stores its arguments and sets BeginFlag. FixedUpdate then replays the
 * stored values into _UpdateBehaviour each step, so nothing moves until the first UpdateBehaviour
 * after Init. Lane choice flows from InterlligentLogic through EffectiveRoad and
 * EffectiveRoadMatchData to LeftRightState, which sets mScriptState, curTime and maxTime for
 * IntelligentInstruction to act on.
 */
using UnityEngine;
using System.Collections.Generic;

public class AniCarIntelligent : AniScriptBase
{
    private Rigidbody Body;

    /// <summary>
    /// Waypoint state. m_CurRoadPointID indexes m_lstRoadPoints, m_RoadPointDis is the distance
    /// measured when that point became the target, and m_CurRoadPointTime counts time toward
    /// reaching it.
    /// </summary>
    private List<Vector3> m_lstRoadPoints;
    private bool m_UseRoadPoint;
    private float m_RoadPointDis;
    private int m_CurRoadPointID;
    private int m_PointCount;
    private float m_CurRoadPointTime;
    private Vector3 targetPos;
    private float m_RoadPointTime;

    /// <summary>
    /// Set by the first UpdateBehaviour and cleared at the end of Init; FixedUpdate does nothing
    /// while it is false.
    /// </summary>
    private bool BeginFlag;

    //eat the same kind
    public bool EatSameKind = true;
    /// <summary>
    /// Added to curScale for each swallowed item while curScale is below MaxScale; with 0.5 and 2
    /// the car grows through 1, 1.5 and 2 and then stops growing.
    /// </summary>
    public float ScaleUnit = 0.5f;
    public float MaxScale = 2f;

    private float curScale;
    private MeshRenderer meshRenderer;

    private const float MaxTrashTime = 2f;
    private const float SAME_KIND_DIC = 2f;
    /// <summary>
    /// FlashingTime is how long the renderer blinks after a growth step; CrossFlashInterval is the
    /// time that must pass between two toggles.
    /// </summary>
    private const float FlashingTime = 0.5f;
    private const float CrossFlashInterval = 0.04f;

    public bool UseIntelligent;
    //FlightEffect
    private Transform FlightEffectTf;
    private string FlightEffectPath = "FlightEffect";
    public int TrashID = 40056;
    public bool UseTrash;
    /// <summary>
    /// Length passed to every lane probe in EffectiveRoad.
    /// </summary>
    private const float DETECTION_DIC = 80f;
    private float CurTrashTime;
    private int CurTrashCount;
    /// <summary>
    /// Trash spawning stops after this many attempts, and an attempt counts whether or not the prop
    /// ID is found.
    /// </summary>
    private int MaxTrashCount = 3;

    /// <summary>
    /// ResetBaseData sets Speed to zero when its magnitude is below this value.
    /// </summary>
    private float MinSpeed = 3f;
    private string StaticCarTag = "NormalCar";
    private string MoveCarTag = "Car";

    //FlyFlag
    private float mFlySpeed;
    public float FlySpeed = 0.5f;
    private bool mFlyFlag;
    private Vector3 mFlyDir;

    private float _deltaTime;
    private Vector3 _pos = new Vector3(0, 0, 0);

    /// <summary>
    /// The last arguments given to UpdateBehaviour, replayed by FixedUpdate on every physics step.
    /// </summary>
    private int _state;
    private int _section;

    private float curCrossFlash;
    private float curFlashingTime;
    private bool startFlashing;

    private const float MaxInterlligentTime = 2f;
    private float CurInterlligentTime;

    private int RearData;
    private int FrontData;

    /// <summary>
    /// Sideways offsets for the lane probes, two units per lane, plus the lift added to every probe
    /// origin; EffectiveRoad multiplies the offsets by one to four.
    /// </summary>
    private Vector3 ToLeft = new Vector3(-2, 0, 0);
    private Vector3 ToRight = new Vector3(2, 0, 0);
    private Vector3 OntologyHeight = Vector3.up * 2;

    public override void Init()
    {
        base.Init();
        Body = transform.GetComponent<Rigidbody>();

        m_lstRoadPoints = new List<Vector3>();
        m_UseRoadPoint = false;
        m_RoadPointDis = 0f;
        m_CurRoadPointID = 0;
        m_PointCount = 0;
        m_CurRoadPointTime = 0f;

        curScale = 1f;

        curFlashingTime = 0f;
        curCrossFlash = 0f;
        startFlashing = false;
        // The renderer that blinks is the first child of child(0).child(0). It is switched on here
        // so that a car left hidden by a blink starts visible.
        Transform t = transform.GetChild(0).GetChild(0);
        if (t != null && t.childCount > 0)
        {
            Transform meshTransform = t.GetChild(0);
            if (meshTransform != null)
            {
                meshRenderer = meshTransform.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                    meshRenderer.enabled = true;
            }
        }
        // FlightEffectTf stays null when that child is absent, and SetFlightState checks for that
        // before using it.
        FlightEffectTf = this.transform.GetChild(0).Find(FlightEffectPath);
        SetFlightState(false);
        // Resets the lane, trash and flight state. BeginFlag is cleared last, so FixedUpdate stays
        // idle until UpdateBehaviour runs.
        IntelligentCheck_Init();
        Trash_Init();
        FlyRecycleInit();

        BeginFlag = false;
    }

    public override void StartAni()
    {
        base.StartAni();
    }

    /// <summary>
    /// The callees read Time.deltaTime, which Unity reports as the fixed step inside FixedUpdate,
    /// so every distance moved scales with the physics rate.
    /// </summary>
    void FixedUpdate()
    {
        if (BeginFlag)
        {
            _UpdateBehaviour(_deltaTime, _pos, _state, _section);
        }
    }

    /// <summary>
    /// Example: baseData 2 gives Speed 0 and the static tag, so _UpdateBehaviour skips all
    /// movement. baseData -5 keeps Speed at -5 with the moving tag.
    /// </summary>
    public override void ResetBaseData(int baseData)
    {
        Speed = baseData;
        if (MinSpeed > Mathf.Abs(Speed))
        {
            Speed = 0;
            this.gameObject.tag = StaticCarTag;
        }
        else
        {
            this.gameObject.tag = MoveCarTag;
        }
    }

    public override void SetRoadPoint(List<Vector3> _roadPoint)
    {
        base.SetRoadPoint(_roadPoint);
        // A null list or one with fewer than two points leaves waypoint following off, because
        // StartRoadPoint begins at index 1.
        if (_roadPoint != null && _roadPoint.Count > 1)
        {
            StartRoadPoint(_roadPoint);
        }
    }

    /// <summary>
    /// Targets index 1 and treats index 0 as the start. The distance is measured from the car's
    /// current position, not from point 0.
    /// </summary>
    private void StartRoadPoint(List<Vector3> _roadPoint)
    {
        m_lstRoadPoints = _roadPoint;
        m_PointCount = m_lstRoadPoints.Count;
        m_CurRoadPointID = 1;
        m_CurRoadPointTime = 0f;
        m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], transform.position);
        m_UseRoadPoint = true;
    }

    private void EndRoadPoint()
    {
        m_UseRoadPoint = false;
    }

    /// <summary>
    /// Advances by elapsed time rather than by distance. The time to the target is distance /
    /// Speed, and the next point is taken once elapsed time reaches that value less 0.1 s. Example:
    /// 20 units at Speed 10 gives 2 s, so the switch happens after 1.9 s. The target's height is
    /// set to the car's own y so the facing stays level.
    /// </summary>
    private void RoadPointLogic()
    {
        if (m_UseRoadPoint)
        {
            targetPos = m_lstRoadPoints[m_CurRoadPointID];
            targetPos.y = transform.position.y;
            transform.rotation = Quaternion.LookRotation(targetPos - transform.position);

            m_RoadPointTime = m_RoadPointDis / Speed;
            m_CurRoadPointTime += Time.deltaTime;
            if (m_CurRoadPointTime >= m_RoadPointTime - 0.1)
            {
                m_CurRoadPointTime = 0f;
                m_CurRoadPointID++;
                // Once the last point is passed, waypoint following stops and the car keeps its
                // final heading.
                if (m_CurRoadPointID >= m_PointCount)
                {
                    EndRoadPoint();
                }
                else
                {
                    m_RoadPointDis = Vector3.Distance(m_lstRoadPoints[m_CurRoadPointID], transform.position);
                }
            }
        }
    }

    /// <summary>
    /// Moves Speed units per second along the current facing through the Rigidbody. InGravity is
    /// consumed once per set, adding one step of GravitySpeed along the car's own down axis.
    /// </summary>
    private void MoveLogic()
    {
        targetOffV3 = transform.rotation * Vector3.forward * Speed * Time.deltaTime;
        if (InGravity)
        {
            InGravity = false;
            targetOffV3 += (transform.rotation * Vector3.down) * GravitySpeed * Time.deltaTime;
        }
        Body.MovePosition(transform.position + targetOffV3);
    }


    /// <summary>
    /// Calls MoveAction on every step while mScriptState is a cut state. LeftRightState reset
    /// curTime and maxTime just before the state was entered.
    /// </summary>
    private void IntelligentInstruction()
    {
        switch (mScriptState)
        {
            case ScriptState.CutToLeft:
                MoveAction(CutToLeft, Speed);
                break;
            case ScriptState.CutToRight:
                MoveAction(CutToRight, Speed);
                break;
        }
    }


    /// <summary>
    /// Probes a short span that starts ten units ahead, on the FrontTrigger layer. The object hit
    /// is recycled through its ItemBase, and the car grows while curScale is below MaxScale.
    /// </summary>
    private void EatTheSameKindLogic()
    {
        if (EatSameKind)
        {
            RaycastHit hit;
            if (PhysicsCheck(Vector3.forward * (10), Vector3.forward, out hit, 2f, (int)EItemLayer.FrontTrigger))
            {
                hit.transform.GetComponent<ItemBase>().RecycleParent();
                if (curScale < MaxScale)
                {
                    // The new scale is held back until the blink ends. A second hit during a blink
                    // restarts the blink, and both growth steps then apply together; for example,
                    // two quick hits take the scale from 1 straight to 2.
                    startFlashing = true;
                    curFlashingTime = 0f;
                    curScale += ScaleUnit;
                }
            }

            if (startFlashing)
            {
                if (curFlashingTime > FlashingTime)
                {
                    startFlashing = false;
                    transform.localScale = Vector3.one * curScale;

                    if (meshRenderer != null)
                        meshRenderer.enabled = true;
                }
                else
                {
                    curFlashingTime += Time.deltaTime;

                    // The renderer flips each time curCrossFlash passes 0.04 s, which gives
                    // several blinks within the 0.5 s window before the scale is applied.
                    if (curCrossFlash > CrossFlashInterval)
                    {
                        curCrossFlash = 0f;
                        if (meshRenderer != null)
                            meshRenderer.enabled = !meshRenderer.enabled;
                    }
                    else
                    {
                        curCrossFlash += Time.deltaTime;
                    }
                }
            }
        }
    }

    public override void SetFlightState(bool flag)
    {
        if (FlightEffectTf)
        {
            FlightEffectTf.gameObject.SetActive(flag);
        }
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        _deltaTime = deltaTime;
        _pos = pos;
        _state = state;
        _section = section;
        if (!BeginFlag)
        {
            BeginFlag = true;
        }
    }

    /// <summary>
    /// When bit 8 of state (value 256) is set, the car does nothing at all. A flying car only spins
    /// and drifts, and a car with Speed 0 does nothing. MoveLogic runs before RoadPointLogic, so
    /// each step moves along the facing set on the previous step.
    /// </summary>
    public void _UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        if (((state >> 8) & 1) == 1)
            return;
        if (mFlyFlag)
        {
            // Flight speed rises by 0.01 per step and is not scaled by time, so the drift speeds
            // up with the step rate. The child spins 15 degrees per step.
            mFlySpeed += 0.01f;
            transform.GetChild(0).localEulerAngles += new Vector3(0, 15, 0);
            transform.Translate(transform.rotation * mFlyDir * mFlySpeed);
            return;
        }

        if (Speed != 0)
        {
            MoveLogic();
            RoadPointLogic();
            GroudLogic(0);

            EatTheSameKindLogic();
            TrashLogic();

            // Lane logic runs only for moving cars, which also keeps Speed non-zero where
            // LeftRightState divides by it.
            if (UseIntelligent)
            {
                InterlligentLogic();
                IntelligentInstruction();
            }
        }
    }

    private void Trash_Init()
    {
        CurTrashTime = 0;
        CurTrashCount = 0;
    }

    /// <summary>
    /// Each time the timer passes MaxTrashTime a spawn is attempted. The count rises even when the
    /// ID is missing from the table or is not above 40000. With 2 s and three attempts, drops come
    /// at about 2, 4 and 6 s, each placed 3 up and 3 back in world axes from the car.
    /// </summary>
    private void TrashLogic()
    {
        if (UseTrash && CurTrashCount < MaxTrashCount)
        {
            if (CurTrashTime > MaxTrashTime)
            {
                CurTrashTime = 0;
                CurTrashCount++;
                if (CfgCollectorManager.Instance.pUnitPathEditor.ContainsKey(TrashID.ToString()) && TrashID > 40000)
                {
                    Transform _trans = SceneSectionManager.Instance.AddProp(TrashID.ToString()
                        ,CfgCollectorManager.Instance.pUnitPathEditor[TrashID.ToString()].Path, Vector3.zero);

                    _trans.position = transform.position + Vector3.up * 3 + Vector3.back * 3;
                }						
            }
            else
            {
                CurTrashTime += Time.deltaTime;
            }
        }
    }


    protected void FlyRecycleInit()
    {
        mFlyFlag = false;
        mFlySpeed = FlySpeed;
        transform.GetChild(0).localEulerAngles = Vector3.zero;
    }
   
    /// <summary>
    /// Launches the car. The direction has a random sideways part in [-2, 2], 1 up and 3 forward.
    /// The body child is tilted 10 to 29 degrees, because the integer Random.Range excludes its
    /// upper bound of 30.
    /// </summary>
    public override void FlyRecycleParent()
    {
        base.FlyRecycleParent();
        mFlyDir = new Vector3(Random.Range(-2f, 2f), 1, 3);
        mFlyFlag = true;
        transform.GetChild(0).localEulerAngles = new Vector3(Random.Range(10, 30), 0, 0);
    }

    private void IntelligentCheck_Init()
    {
        RearData = 0;
        FrontData = 0;

        CurInterlligentTime = 0f;
    }

    /// <summary>
    /// Every MaxInterlligentTime seconds, GetUnderRoadNum runs first and then the lanes are probed.
    /// The forward probes use the Obstacle layer and the rear probes use the FrontTrigger layer,
    /// and the two masks together decide any lane change.
    /// </summary>
    private void InterlligentLogic()
    {
        CurInterlligentTime += Time.deltaTime;
        if (CurInterlligentTime >= MaxInterlligentTime)
        {
            CurInterlligentTime = 0f;
            GetUnderRoadNum();
            FrontData = EffectiveRoad(Vector3.forward, (int)EItemLayer.Obstacle);
            RearData = EffectiveRoad(Vector3.back, (int)EItemLayer.FrontTrigger);
            EffectiveRoadMatchData(FrontData, RearData, mDetermineRoadNum);
        }
    }

    /// <summary>
    /// Builds a nine-bit mask of lanes whose probe finds nothing within DETECTION_DIC. Bit 4 is the
    /// car's own lane, probed from ten units along dir; bits 3 to 0 are one to four lanes left, and
    /// bits 5 to 8 are one to four lanes right. Returns 0 while mDetermineRoadNum equals
    /// RoadInitNameID, which rules out any change.
    /// </summary>
    protected int EffectiveRoad(Vector3 dir, int layer)
    {
        RaycastHit _rhit;
        int clearLanes = 0;
        if (mDetermineRoadNum == RoadInitNameID)
        {
            return 0;
        }
        else
        {
            if (!PhysicsCheck(dir * 10 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 16;
            }

            if (!PhysicsCheck(ToLeft + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 8;
            }

            if (!PhysicsCheck(ToLeft * 2 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 4;
            }

            if (!PhysicsCheck(ToLeft * 3 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 2;
            }

            if (!PhysicsCheck(ToLeft * 4 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 1;
            }

            if (!PhysicsCheck(ToRight + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 32;
            }

            if (!PhysicsCheck(ToRight * 2 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 64;
            }

            if (!PhysicsCheck(ToRight * 3 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 128;
            }

            if (!PhysicsCheck(ToRight * 4 + OntologyHeight, dir, out _rhit, DETECTION_DIC, layer))
            {
                clearLanes = clearLanes | 256;
            }
        }

        // Clears the bits of lanes that cannot exist from the named road position, leaving a
        // five-bit window. Most-left keeps bits 4 to 8, mid-left keeps 3 to 7, mid keeps 2 to 6,
        // mid-right keeps 1 to 5 and most-right keeps 0 to 4.
        switch (mDetermineRoadNum)
        {
            case RoadMostLeftNameID:
                clearLanes = clearLanes & (~(1 + 2 + 4 + 8));
                break;
            case RoadMidLeftNameID:
                clearLanes = clearLanes & (~(1 + 2 + 4 + 256));
                break;
            case RoadMidNameID:
                clearLanes = clearLanes & (~(1 + 2 + 128 + 256));
                break;
            case RoadMideRightNameID:
                clearLanes = clearLanes & (~(1 + 64 + 128 + 256));
                break;
            case RoadMostRightNameID:
                clearLanes = clearLanes & (~(32 + 64 + 128 + 256));
                break;
        }

        return clearLanes;
    }
    
    /// <summary>
    /// A lane counts only if it is clear both ahead and behind. Example: front 112 (bits 4, 5 and
    /// 6) and rear 224 (bits 5, 6 and 7) give 96, so indexes 5 and 6 become the candidates.
    /// </summary>
    protected void EffectiveRoadMatchData(int _front, int _rear, int _roadNum)
    {
        int tempCutData = (_front & _rear);
        if (tempCutData != 0)//交集不爲空
        {
            List<int> clearLanes = new List<int>();
            for (int i = 0; i <= 8; ++i)
            {
                if (((tempCutData >> i) & 1) == 1)
                {
                    clearLanes.Add(i);
                }
            }

            // The car stays in its lane whenever index ItSelf is in the shared set; otherwise one
            // candidate index is picked at random.
            if (!clearLanes.Contains(ItSelf))
            {
                int pick = RandomHelper.GetRandom(clearLanes.Count);
                int _channel = clearLanes[pick];
                //随机获取左右值
                LeftRightChoose(_channel);
            }
        }
    }

    /// <summary>
    /// Maps the chosen bit index to a cut direction and the number of lanes to cross. ItSelf and
    /// any unlisted index leave the state unchanged.
    /// </summary>
    private void LeftRightChoose(int _channel)
    {
        switch (_channel)
        {
            case LeftSelf4:
                LeftRightState(ScriptState.CutToLeft, CutToLeft, 4);
                break;
            case LeftSelf3:
                LeftRightState(ScriptState.CutToLeft, CutToLeft, 3);
                break;
            case LeftSelf2:
                LeftRightState(ScriptState.CutToLeft, CutToLeft, 2);
                break;
            case LeftSelf1:
                LeftRightState(ScriptState.CutToLeft, CutToLeft, 1);
                break;
            case ItSelf:

                break;
            case RightSelf1:
                LeftRightState(ScriptState.CutToRight, CutToRight, 1);
                break;
            case RightSelf2:
                LeftRightState(ScriptState.CutToRight, CutToRight, 2);
                break;
            case RightSelf3:
                LeftRightState(ScriptState.CutToRight, CutToRight, 3);
                break;
            case RightSelf4:
                LeftRightState(ScriptState.CutToRight, CutToRight, 4);
                break;
        }
    }

    /// <summary>
    /// maxTime is the time needed to cross count lane widths at the sideways part of the velocity.
    /// Example: with mRoadInterval 4, count 2, Speed 10 and dir.x -1, maxTime is |8 / -10| = 0.8 s.
    /// </summary>
    private void LeftRightState(ScriptState _sstate, Vector3 dir, int count)
    {
        mScriptState = _sstate;
        curTime = 0;
        maxTime = Mathf.Abs((mRoadInterval * count) / (Speed * dir).x);
    }
}
