/*
 * Drives the game camera rig. A child camera sits under this object and is eased each physics step
 * toward requested positions, angles, field of view and blur, while a SmoothFollow on this object
 * moves the rig itself behind the player. Callers start an effect by setting a goal and a flag
 * through the Start and Set methods. FixedUpdate then lerps toward the goal and clears the flag
 * once within 0.05. The rig also forwards shake presets to the shake components, creates
 * speed-line and weather effects on first use, and swaps the sky map for a timed weather spell.
 * Awake must run first, since it fills Instance and caches the components.
 */
using UnityEngine;

//摄像机管理

public class SEHCameraManage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance; it is null before any instance has woken.
    /// </summary>
    private static SEHCameraManage mInstance = null;
    public static SEHCameraManage Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// The rig's first child, which carries the camera with its shake and blur components; every
    /// move, angle and most speed-line effects act on it.
    /// </summary>
    private Transform mCameraParent;
    public Transform pCameraParent
    {
        get
        {
            return mCameraParent;
        }
    }

    private SmoothFollow mSmoothFollow;

    public SmoothFollow pSmoothFollow
    {
        get
        {
            return mSmoothFollow;
        }
    }

    private CameraShakeType m_cameraShakeType;                          //摄像机震动类型
    private CameraShake mCameraShake;                                   //摄像机震动
    private CameraShakeAngle mCameraShakeAngle;                         //角度震动
    private CameraMohu mCameraMohu;                                     //摄像机模糊

    /// <summary>
    /// Local angles of the child as read in Awake; ResetCameraPos, ResetCameraMove and
    /// ResetCameraParent all return the child to them.
    /// </summary>
    private Vector3 mCameraAngle;                                       //摄像机角度

    private bool m_bIsCameraVague;                                      //摄像机模糊中
    private float m_fCameraVagueValue;                                  //摄像机模糊值

    private bool m_bStartCameraEffMove;                                 //开始摄像机移动
    private bool m_bDoubleJumpCamera;                                   //二连跳摄像机
    private bool m_bIsLookTarget;                                       //是不是看向目标

    /// <summary>
    /// Local height of the child when the double-jump camera began; the lift computed in
    /// FixedUpdate is added on top of it.
    /// </summary>
    private float m_fDoubleJumpCameraY;
    private Vector3 mCameraEffMovePos;                                  //摄像机移动位置
    private Vector3 mCameraEffMoveAngle;                                //摄像机移动角度
    /// <summary>
    /// Lerp rate shared by the effect move and the field-of-view change, so whichever of
    /// StartCameraMove or StartSetCameraFieldView runs last sets the rate for both.
    /// </summary>
    private float m_fTimeMultiple;                                      //时间放大倍数
    private bool m_bIsCameraMovePos;                                    //摄像机移动坐标
    private bool m_bIsCameraMoveAngle;                                  //摄像机移动角度

    private Camera mCamera;
    public Camera pCamera
    {
        get
        {
            return mCamera;
        }
    }

    private float m_fInitAngleX;                                        //初始角度X
    private bool mIsChangeCameraView;                                   //是否改变视野
    private float mCameraViewValue;                                     //改变视角
    private bool m_bIsChangeFOV;                                        //fov
    private float m_fInitFOV;
    private float m_fFOV;

    /// <summary>
    /// Requires child 0 to hold a Camera, CameraShakeAngle, CameraShake and CameraMohu, and this
    /// object to hold a SmoothFollow. The initial FOV, pitch and far plane stored here are the
    /// values the reset methods restore.
    /// </summary>
    private void Awake()
    {
        mInstance = this;

        mCameraParent = transform.GetChild(0);
        mCamera = mCameraParent.GetComponent<Camera>();
        m_fInitFOV = mCamera.fieldOfView;
        mCameraShakeAngle = mCameraParent.GetComponent<CameraShakeAngle>();
        mCameraShake = mCameraParent.GetComponent<CameraShake>();
        mCameraMohu = mCameraParent.GetComponent<CameraMohu>();

        mSmoothFollow = GetComponent<SmoothFollow>();

        mCameraAngle = mCameraParent.transform.localEulerAngles;
        m_bStartCameraEffMove = false;
        m_bIsLookTarget = false;

        m_fInitAngleX = mCameraParent.localEulerAngles.x;
        m_fFarValue = mCamera.farClipPlane;
    }

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        // Once the player has passed the level, every eased effect and the weather timer freeze
        // where they are.
        if (SEHCharacterManager.Instance.pPlayer.pIsPassGame)
        {
            return;
        }

        if (m_bIsLookTarget)
        {
            // Re-aims at the follow target every step. Inside FixedUpdate, deltaTime is the fixed
            // step, so a 0.02 step times 6 closes about 12% of the remaining turn each time,
            // easing in rather than snapping.
            mCameraParent.transform.rotation = Quaternion.Lerp(mCameraParent.transform.rotation, Quaternion.Euler(GetLookTargetAngle()), Time.deltaTime * 6);
        }

        if (m_bStartCameraEffMove)
        {
            if (m_bIsCameraMovePos)
            {
                // Covers the share deltaTime*m_fTimeMultiple of the remaining gap each step, for
                // example 6% with a 0.02 step and a multiple of 3. The 0.05 check ends the move,
                // since Lerp alone only approaches the goal.
                mCameraParent.transform.localPosition = Vector3.Lerp(mCameraParent.transform.localPosition, mCameraEffMovePos, Time.deltaTime * m_fTimeMultiple);
                if (Vector3.Distance(mCameraParent.transform.localPosition, mCameraEffMovePos) < 0.05f)
                {
                    m_bIsCameraMovePos = false;
                }
            }
            if (m_bIsCameraMoveAngle)
            {
                mCameraParent.transform.localRotation = Quaternion.Lerp(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle), Time.deltaTime * m_fTimeMultiple);
                // Compares rotations rather than Euler values, so a goal such as -10 or 370 ends
                // the move once the rotation is within 0.05 degrees.
                if (Quaternion.Angle(mCameraParent.transform.localRotation, Quaternion.Euler(mCameraEffMoveAngle)) < 0.05f)
                {
                    m_bIsCameraMoveAngle = false;
                }
            }
            // The move counts as finished only when both parts are done, so a move that asked for
            // neither part ends on the next step.
            if (m_bIsCameraMovePos == false && m_bIsCameraMoveAngle == false)
            {
                m_bStartCameraEffMove = false;
            }
        }
        else if (m_bDoubleJumpCamera)
        {
            // Runs only while no effect move is active. When the player is more than 6 units above
            // the ground, the child rises by the excess: ground 0, player y 8 and a starting child
            // height of 1.5 give 2 + 1.5 = 3.5. At 6 or below, the child is left where it is.
            float _gHeight = SEHCharacterManager.Instance.pPlayer.pGroundHeight;
            Vector3 _pPos = SEHCharacterManager.Instance.pPlayer.transform.position;
            if (_pPos.y - _gHeight > 6)
            {
                float _v = _pPos.y - _gHeight - 6;
                Vector3 _pos = mCameraParent.transform.localPosition;
                _pos.y = _v + m_fDoubleJumpCameraY;
                mCameraParent.transform.localPosition = _pos;
            }
        }

        // Shares fieldOfView with the SetFOV path below; if both flags are on, both lerps apply in
        // the same step, each toward its own goal.
        if (mIsChangeCameraView)
        {
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mCameraViewValue, Time.deltaTime * m_fTimeMultiple);
            if (Mathf.Abs(mCamera.fieldOfView - mCameraViewValue) < 0.05f)
            {
                mIsChangeCameraView = false;
            }
        }

        if (m_bIsCameraVague)
        {
            // Eases the blur's sample distance at rate 6 and snaps it to the exact value once
            // within 0.05.
            mCameraMohu._fSampleDist = Mathf.Lerp(mCameraMohu._fSampleDist, m_fCameraVagueValue, Time.deltaTime * 6);

            if (Mathf.Abs(mCameraMohu._fSampleDist - m_fCameraVagueValue) <= 0.05f)
            {
                mCameraMohu._fSampleDist = m_fCameraVagueValue;
                m_bIsCameraVague = false;
            }
        }

        if (m_bIsChangeFOV)
        {
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, m_fFOV, Time.deltaTime * 3);
            if (Mathf.Abs(mCamera.fieldOfView - m_fFOV) < 0.05f)
                m_bIsChangeFOV = false;
        }

        //天气变换
        WeatherEffectLogic();
    }

    /// <summary>
    /// Finds the angles that would face the follow target by turning the child with LookAt, reading
    /// its world Euler angles and then restoring the old ones. The real rotation is left to the
    /// lerp in FixedUpdate. SmoothFollow must already have a target.
    /// </summary>
    public Vector3 GetLookTargetAngle()
    {
        Vector3 _beginAnglesValue = mCameraParent.transform.eulerAngles;
        mCameraParent.transform.LookAt(mSmoothFollow.pTarget.transform);
        Vector3 _resultAngles = mCameraParent.transform.eulerAngles;
        mCameraParent.transform.eulerAngles = _beginAnglesValue;
        return _resultAngles;
    }

    public void SetIsLookAt(bool _b)
    {
        m_bIsLookTarget = _b;
    }

    /// <summary>
    /// 重置摄像机位置
    /// </summary>
    public void ResetCameraPos()
    {
        // Snaps at once instead of easing, and cancels any effect move so FixedUpdate does not
        // pull the child away again.
        mCameraParent.transform.localPosition = Vector3.zero;
        mCameraParent.transform.localEulerAngles = mCameraAngle;
        m_bStartCameraEffMove = false;
    }

    /// <summary>
    /// Eases the child back to the rig origin and its Awake angles, at rate 3 by default, through
    /// the same path as StartCameraMove.
    /// </summary>
    public void ResetCameraMove(float _time = 3)
    {
        StartCameraMove(true, Vector3.zero, true, mCameraAngle, _time);
    }

    /// <summary>
    /// Keeps the current pitch and yaw and eases only the roll, at the fixed rate 10; the position
    /// is not touched.
    /// </summary>
    public void StartCamereMoveAngleZ(float _z)
    {
        Vector3 _vAngle = mCameraParent.transform.localEulerAngles;
        _vAngle.z = _z;
        StartCameraMove(false, Vector3.zero, true, _vAngle, 10);
    }

    /// <summary>
    /// Keeps the current x and z and eases only the height; the angle is not touched.
    /// </summary>
    public void StartCamereMovePosY(float _y, float _timeMultiple = 1)
    {
        Vector3 _vPos = mCameraParent.transform.localPosition;
        _vPos.y = _y;
        StartCameraMove(true, _vPos, false, Vector3.zero, _timeMultiple);
    }

    /// <summary>
    /// 开始摄像机移动
    /// </summary>
    /// <param name="_movePos"></param>
    /// <param name="_pos"></param>
    /// <param name="_moveAngle"></param>
    /// <param name="_angel"></param>
    /// <param name="_timeMultiple">时间倍数，默认为1</param>
    public void StartCameraMove(bool _movePos, Vector3 _pos, bool _moveAngle, Vector3 _angel, float _timeMultiple = 1)
    {
        // Replaces any move still in progress, including its rate; a part whose flag is false
        // keeps its current value.
        mCameraEffMovePos = _pos;
        mCameraEffMoveAngle = _angel;
        m_fTimeMultiple = _timeMultiple;
        m_bIsCameraMovePos = _movePos;
        m_bIsCameraMoveAngle = _moveAngle;

        m_bStartCameraEffMove = true;
    }

    /// <summary>
    /// Starts the view lerp in FixedUpdate; time is a lerp rate, not a duration.
    /// </summary>
    public void StartSetCameraFieldView(float viewValue, float time = 1)
    {
        mCameraViewValue = viewValue;
        m_fTimeMultiple = time;
        mIsChangeCameraView = true;
    }


    /// <summary>
    /// Records the child's current height as the base for the lift applied in FixedUpdate.
    /// </summary>
    public void StartDoubleJumpCamera()
    {
        m_bDoubleJumpCamera = true;
        m_fDoubleJumpCameraY = mCameraParent.transform.localPosition.y;
    }

    public void CloseDoubleJumpCamera()
    {
        // Acts only while the double-jump camera is on, and then eases the child home through
        // ResetCameraMove.
        if (m_bDoubleJumpCamera)
        {
            ResetCameraMove();
            m_bDoubleJumpCamera = false;
        }
    }

    /// <summary>
    /// Stops the effect move where it is; the child keeps its current position and angles.
    /// </summary>
    public void CloseCameraMove()
    {
        m_bStartCameraEffMove = false;
    }

    /// <summary>
    /// 开始摄像机震动
    /// </summary>
    /// <param name="_type"></param>
    public void StartCameraShake(CameraShakeType _type)
    {
        // Once SpeedUpLoop is playing, every later request is ignored until ResetShake sets the
        // type back to None.
        if (m_cameraShakeType == CameraShakeType.SpeedUpLoop)
        {
            return;
        }
        m_cameraShakeType = _type;

        // SpeedUp and SpeedUpLoop go to the position shake and Blast goes to the angle shake; any
        // other type is recorded but starts nothing.
        switch (m_cameraShakeType)
        {
            case CameraShakeType.SpeedUp:
                mCameraShake.SetData(
                    CameraShake.PlayType.Once,
                    new Vector3(0.45f, 0.4f, 0),
                    new AnimationCurve(
                    new Keyframe(0, 0.5f),
                    new Keyframe(0.05f, -0.45f),
                    new Keyframe(0.12f, 0.4f),
                    new Keyframe(0.16f, -0.35f),
                    new Keyframe(0.25f, 0.3f)));
                break;

            case CameraShakeType.SpeedUpLoop:
                mCameraShake.SetData(
                    CameraShake.PlayType.Loop,
                    new Vector3(0.4f, 0.4f, 0),
                    new AnimationCurve(
                    new Keyframe(0, 0.4f),
                    new Keyframe(0.05f, -0.3f),
                    new Keyframe(0.11f, 0.4f),
                    new Keyframe(0.15f, -0.3f)));
                break;

            case CameraShakeType.Blast:
                mCameraShakeAngle.SetData(
                    CameraShakeAngle.PlayType.Once,
                    new Vector3(2f, 2f, 0),
                    new AnimationCurve(
                    new Keyframe(0, 0.5f),
                    new Keyframe(0.1f, -0.4f),
                    new Keyframe(0.2f, 0.3f)));
                break;
        }
    }

    public void StartCameraVague(float _value)
    {
    }

    public void ResetCameraVague()
    {
       
    }

    #region 设置摄像机位置数据

    /// <summary>
    /// Returns world position, world Euler angles and local scale, in that order, which is the
    /// order SetCameraTransformData reads them back.
    /// </summary>
    public Vector3[] GetCurCameraTransformData()
    {
        Vector3[] _data = new Vector3[3];
        _data[0] = mCameraParent.transform.position;
        _data[1] = mCameraParent.transform.eulerAngles;
        _data[2] = mCameraParent.transform.localScale;
        return _data;
    }

    /// <summary>
    /// Expects at least three entries, laid out as GetCurCameraTransformData produces them.
    /// </summary>
    public void SetCameraTransformData(Vector3[] _data)
    {
        mCameraParent.transform.position = _data[0];
        mCameraParent.transform.eulerAngles = _data[1];
        mCameraParent.transform.localScale = _data[2];
    }
    #endregion

    public void SetCameraLocalPos(Vector3 _lPos)
    {
        // Assigns the world-space position of the child, not its local one.
        mCameraParent.transform.position = _lPos;
    }

    public void SetCameralocalAngles(float _y)
    {
        Vector3 _v = mCameraParent.transform.localEulerAngles;
        mCameraParent.transform.localEulerAngles = new Vector3(_v.x, _y, _v.z);
    }

    public void SetCameraAnglesX(float _x)
    {
        Vector3 _v = mCameraParent.transform.localEulerAngles;
        mCameraParent.transform.localEulerAngles = new Vector3(_x, _v.y, _v.z);
    }

    /// <summary>
    /// Takes a single lerp step toward the pitch recorded in Awake on each call, so it has to be
    /// called every frame to converge.
    /// </summary>
    public void ReSetCameraLerpAnglesX(float _time = 1)
    {
        Vector3 _v = mCameraParent.transform.localEulerAngles;
        _v.x = Mathf.Lerp(_v.x, m_fInitAngleX, Time.deltaTime * _time);
        mCameraParent.transform.localEulerAngles = _v;
    }

    #region 速度等级特效

    /// <summary>
    /// The speed-line objects below are each created on the first call and afterwards only shown or
    /// hidden.
    /// </summary>
    private GameObject m_gSpeedLineEff;                 //速度线效果1
    private GameObject m_gSpeedLineEff2;                 //速度线效果2

    private GameObject m_gSpeedLineSmallJet;            //速度线效果-小喷焰
    private GameObject m_gSpeedLineClickJet;            //速度线效果-点击喷焰
    private GameObject m_gSpeedLinePlane;               //速度线效果-飞机

    /// <summary>
    /// 速度线特效开关
    /// </summary>
    /// <param name="_isShow"></param>
    public void ShowSpeedLine2Eff(bool _isShow)
    {
        // Parented to the rig root rather than the child, so it follows the rig but not the
        // child's moves, shakes or look-at turns.
        if (m_gSpeedLineEff2 == null)
        {
            m_gSpeedLineEff2 = SEHEffectManage.Instance.CreateEffect("UI_10002", SEHEffectType.Game);
            m_gSpeedLineEff2.transform.parent = transform;
            m_gSpeedLineEff2.transform.localPosition = Vector3.zero;
            m_gSpeedLineEff2.transform.localEulerAngles = Vector3.zero;
        }
        m_gSpeedLineEff2.SetActive(_isShow);
    }

    public void ShowSpeedLine1Eff(bool _isShow)
    {
        if (m_gSpeedLineEff == null)
        {
            // Sits 6.7 units in front of the camera and turns with it.
            m_gSpeedLineEff = SEHEffectManage.Instance.CreateEffect("UI_10006", SEHEffectType.Game);
            m_gSpeedLineEff.transform.parent = mCameraParent.transform;
            m_gSpeedLineEff.transform.localPosition = new Vector3(0, 0, 6.7f);
            m_gSpeedLineEff.transform.localEulerAngles = Vector3.zero;
        }
        m_gSpeedLineEff.SetActive(_isShow);
    }

    public void ShowSpeedLineSmallJet(bool _isShow)
    {

        if (m_gSpeedLineSmallJet == null)
        {
            // Placed 2 units below and 15 units ahead of the camera.
            m_gSpeedLineSmallJet = SEHEffectManage.Instance.CreateEffect("EScamera_1", SEHEffectType.Game);
            m_gSpeedLineSmallJet.transform.parent = mCameraParent.transform;
            m_gSpeedLineSmallJet.transform.localPosition = new Vector3(0, -2, 15);
            m_gSpeedLineSmallJet.transform.localEulerAngles = Vector3.zero;
        }

        m_gSpeedLineSmallJet.SetActive(_isShow);
    }

    public void ShowSpeedLineClickJet(bool _isShow)
    {
        if (m_gSpeedLineClickJet == null)
        {
            m_gSpeedLineClickJet = SEHEffectManage.Instance.CreateEffect("EScamera_2", SEHEffectType.Game);
            m_gSpeedLineClickJet.transform.parent = mCameraParent.transform;
            m_gSpeedLineClickJet.transform.localPosition = new Vector3(0, 0, 0);
            m_gSpeedLineClickJet.transform.localEulerAngles = Vector3.zero;
        }
        m_gSpeedLineClickJet.SetActive(_isShow);
    }

    public void ShowSpeedLinePlane(bool _isShow)
    {

        if (m_gSpeedLinePlane == null)
        {
            m_gSpeedLinePlane = SEHEffectManage.Instance.CreateEffect("EScamera_3", SEHEffectType.Game);
            m_gSpeedLinePlane.transform.parent = mCameraParent.transform;
            m_gSpeedLinePlane.transform.localPosition = new Vector3(0, 0, 0);
            m_gSpeedLinePlane.transform.localEulerAngles = Vector3.zero;
        }

        m_gSpeedLinePlane.SetActive(_isShow);
    }

    #endregion


    #region 天气效果
    private GameObject m_gWeatherEffect;
    private int m_iWeatherEffType;                                          //天气类型
    private float m_fWeatherEffTime;                                        //计时器
    private bool m_bIsWeatherEffLogic;                                      //逻辑

    /// <summary>
    /// 创建天气效果
    /// </summary>
    /// <param name="_type"></param>
    public void CreateWeatherEffect(int _type)
    {
        // The object is created only on the first call, so a later call with a different type
        // reuses the first object; types 0, 1 and 2 each map to one effect name.
        if (m_gWeatherEffect == null)
        {
            switch (_type)
            {
                case 0:
                    m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_5", SEHEffectType.Game);
                    break;
                case 2:
                    m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_7", SEHEffectType.Game);
                    break;
                case 1:
                    m_gWeatherEffect = SEHEffectManage.Instance.CreateEffect("EScamera_6", SEHEffectType.Game);
                    break;
            }

            m_gWeatherEffect.transform.parent = transform;
            m_gWeatherEffect.transform.localPosition = Vector3.zero;
            m_gWeatherEffect.transform.localEulerAngles = Vector3.zero;
        }
        // Turning the object off and then on gives its components a fresh disable and enable, so a
        // repeat call restarts the effect.
        m_gWeatherEffect.SetActive(false);
        m_gWeatherEffect.SetActive(true);
    }

    /// <summary>
    /// Sky map id saved before a type-2 weather spell and restored when the spell ends.
    /// </summary>
    public int localSkyid = 0;
    /// <summary>
    /// 开始天气的逻辑
    /// </summary>
    public void StartWeatherEffectLogic(int _type)
    {
        // Ignored while a spell is running. For type 2 the current sky is saved and sky 3 is set;
        // WeatherEffectLogic restores the saved sky later. For other types this class never clears
        // the running flag, so later starts are ignored.
        if (!m_bIsWeatherEffLogic)
        {
            m_iWeatherEffType = _type;
            m_fWeatherEffTime = 0;
            m_bIsWeatherEffLogic = true;

            if(m_iWeatherEffType == 2)
            {
                int _id = 3;
                localSkyid = SkyBoxLogic.Instance.GetCurIdSkyMap();
                SkyBoxLogic.Instance.SetSkyMap_Begin(_id);
            }
        }
    }

    private void WeatherEffectLogic()
    {
        if (m_bIsWeatherEffLogic)
        {
            // Counts physics time, so the 50-second limit advances only while FixedUpdate gets
            // past the level-passed check.
            m_fWeatherEffTime += Time.deltaTime;
            if (m_iWeatherEffType == 2)
            {
                if (m_fWeatherEffTime >= 50)
                {
                    SkyBoxLogic.Instance.SetSkyMap_Begin(localSkyid);
                    m_bIsWeatherEffLogic = false;
                }

            }
        }
    }


    #endregion

    /// <summary>
    /// Clears the stored type first, which also lifts the SpeedUpLoop lock in StartCameraShake,
    /// then stops both shake components.
    /// </summary>
    public void ResetShake()
    {
        m_cameraShakeType = CameraShakeType.None;
        mCameraShake.Stop();
        mCameraShakeAngle.Stop();
    }

    public void SetCameraHeight(float _y = 0)
    {
        // Asks SmoothFollow to snap its height to the target for the next 30 physics steps.
        pSmoothFollow.SetMomentWantedHeight();
    }

    #region Fov 视角变换

    /// <summary>
    /// Eased in FixedUpdate at the fixed rate 3; ResetFOV goes back to the field of view read in
    /// Awake.
    /// </summary>
    public void SetFOV(float _fov)
    {
        m_bIsChangeFOV = true;
        m_fFOV = _fov;
    }

    public void ResetFOV()
    {
        m_bIsChangeFOV = true;
        m_fFOV = m_fInitFOV;
    }

    #endregion

    #region Far

    /// <summary>
    /// Far clip plane read in Awake; ResetFar restores it.
    /// </summary>
    private float m_fFarValue;
    public void SetFar(float _far)
    {
        mCamera.farClipPlane = _far;
    }

    public void ResetFar()
    {
        mCamera.farClipPlane = m_fFarValue;
    }
    #endregion

    public void ResetCameraParent()
    {
        // Reattaches the child to this rig and snaps it to the origin and its Awake angles.
        pCameraParent.parent = transform;
        pCameraParent.localPosition = Vector3.zero;
        pCameraParent.localEulerAngles = mCameraAngle;
    }

    public void ColWallShake()
    {
    }
}
