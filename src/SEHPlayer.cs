/*
 * Specialises SEHCharacter for the player's vehicle, answering the hooks it overrides with camera
 * moves, shakes, field of view, speed-line effects, UI tips, daily counters and sounds. These go
 * through SEHCameraManage, RCUILogic and SEHAudioManager. It adds a jump-bomb state machine that
 * takes over DefaultPlayerLogic while active, a timed camera sequence for blast, an end camera
 * created on PassGame, and keyboard controls read on every Logic call. Init must run first, since
 * it attaches the shadow objects and fetches the skill component and movement data used later.
 */
using UnityEngine;

public class SEHPlayer : SEHCharacter {

    #region Var
    public const string CHARACTE_PREFAB_PATH = "Prefabs/Player/";

    private float m_fResetDis = 50000;          //重置冲刺射线距离
    private float m_fCurDis;                    //标准距离
    /// <summary>
    /// Stays None outside a jump bomb. Any other value makes DefaultPlayerLogic run the jump-bomb
    /// motion instead of the base logic, and makes ReturnClick report true.
    /// </summary>
    private JumpBombStatus m_jumpBombStatus;    //飞天炸弹状态
    private float m_fJumpBombTime;              //飞天炸弹经历时间
    /// <summary>
    /// Target world height, set to the start height plus 10 when the jump begins.
    /// </summary>
    private float m_fJumpBombHeight;            //飞天炸弹高度
    /// <summary>
    /// Euler X values the car is eased toward: 340 (that is −20°) while rising, and 20 while
    /// falling.
    /// </summary>
    private float m_fJumpBombAngleUpX = 340f;   //飞天炸弹起飞角度
    private float m_fJumpBombAngleDownX = 20f;  //飞天炸弹下落角度
    private string m_strCameraPath = "Prefabs/Camera/Main Camera/";
    /// <summary>
    /// 0 means not yet decided. SetCanBeginSpeedUp accepts only the first non-zero value, and
    /// BeginRun starts the begin speed-up only when the value is 1.
    /// </summary>
    private int m_iCanBeginSpeedUp = 0;
    /// <summary>
    /// Step of the blast camera sequence; RewriteBlastLogic advances it and RewriteOpenBlast
    /// restarts it at One.
    /// </summary>
    private BlastStatus m_blastStatus = BlastStatus.One;
    private float m_fBlastStatusTime = 0;
    /// <summary>
    /// Created by PassGame; while set, FixedLogic keeps it at the player's position.
    /// </summary>
    private GameObject m_endCameraObj;

    public enum JumpBombStatus
    {
        None,
        Jump,
        Down,
        End
    }

    private enum BlastStatus
    {
        One,
        Two,
        Three,
        Four
    }
    #endregion

    #region Method - Self
    public override void Init()
    {
        base.Init();

        // The SEHCharacterSkill must sit on the same GameObject; otherwise GetComponent returns
        // null and the Init call throws.
        m_characterSkill = this.GetComponent<SEHCharacterSkill>();
        m_characterSkill.Init();
        m_characterSkill.SetCharacterEffect(m_characterEffect);

        //影子相机
        GameObject obj = GameObject.Instantiate(Resources.Load(CHARACTE_PREFAB_PATH + "ShadowCamera")) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(0, 6, 0);
        obj.transform.localEulerAngles = new Vector3(90, 180, 180);

        //影子Obj
        obj = GameObject.Instantiate(Resources.Load(CHARACTE_PREFAB_PATH + "ShadowObj")) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localEulerAngles = new Vector3(0, 180, 0);
        // The shadow follows this car; SEHShadow logs an error every frame if its target is left
        // null.
        obj.GetComponent<SEHShadow>().target = this.transform.gameObject;
        m_shadowObj = obj;

        //基本数据
        m_characterData = SEHCharacterData.GetDicCharacterData(m_strCarName);
        m_characterUseData = new SEHCharacterUseData(m_characterData);
        m_characterUseData.CommonGetData(m_characterData.id);
        m_characterUseData.pIsPlayer = true;

        m_bIsUseRayCheckRoadPoint = true;
    }

    public override void FixedLogic()
    {
        base.FixedLogic();

        float fMaxSpeed = GetCalculate(m_characterUseData.GetMaxSpeed());

        //速度超过极速显示速度线
        if (m_curVelocity.z >= fMaxSpeed && (m_bIsBeginSpeedUp == false && m_bIsClickSpeedUp == false))
        {
            SEHCameraManage.Instance.ShowSpeedLine2Eff(true);
        }
        else
        {
            SEHCameraManage.Instance.ShowSpeedLine2Eff(false);
        }

        if (m_endCameraObj != null)
        {
            // Only the position is followed; the end camera's rotation was copied once, when it
            // was created.
            m_endCameraObj.transform.position = this.transform.position + new Vector3(0, 0, 0);
        }
    }

    protected override void DefaultPlayerLogic()
    {
        if (m_jumpBombStatus != JumpBombStatus.None)
        {
            Vector3 playerEuler = this.transform.eulerAngles;
            Vector3 eulerTemp = Vector3.zero;
            switch (m_jumpBombStatus)
            {
                case JumpBombStatus.Jump:
                    // Vertical speed is pinned at 0.08 on each call, so the climb is steady until
                    // the height set at jump start is reached.
                    m_curVelocityY = 0.08f;
                    eulerTemp = new Vector3(m_fJumpBombAngleUpX, playerEuler.y, playerEuler.z);
                    // Lerp with Time.deltaTime as the factor covers that fraction of the remaining
                    // turn per call, for example 2% at 0.02 s. The pitch therefore eases toward
                    // 340 instead of snapping.
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(eulerTemp), Time.deltaTime);
                    if (this.transform.position.y >= m_fJumpBombHeight)
                    {
                        //进入翻滚
                        SetJumpBombStatus(JumpBombStatus.Down);
                    }
                    break;
                case JumpBombStatus.Down:
                    eulerTemp = new Vector3(m_fJumpBombAngleDownX, playerEuler.y, playerEuler.z);
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(eulerTemp), Time.deltaTime);
                    // Taking 0.004 per call off the 0.08 climb speed reaches zero after 20 calls;
                    // after that the car falls until it touches ground.
                    m_curVelocityY -= 0.004f;
                    // Landing goes through SetJumpBombStatus(End), which itself switches straight
                    // back to None.
                    if (m_bIsGround)
                    {
                        //弹跳落地
                        SetJumpBombStatus(JumpBombStatus.End);
                    }
                    break;
                case JumpBombStatus.End:
                    break;
            }
        }
        else
        {
            base.DefaultPlayerLogic();
        }
    }

    public override void Logic()
    {
        base.Logic();
        Control();
    }

    protected override bool ReturnClick()
    {
        // While a jump bomb runs, this returns true without consulting the base class.
        if (m_jumpBombStatus != JumpBombStatus.None)
        {
            return true;
        }

        return base.ReturnClick();
    }

    #region Speed
    protected override void RewriteCallSpeedUp()
    {
        SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.PullFar);
        SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(17);

        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUpLoop);
        SEHCameraManage.Instance.SetFOV(70);
        SEHCameraManage.Instance.ShowSpeedLine1Eff(true);

        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip(SymbolType.Acce);

        SEHAudioManager.Instance.PlayAudio("Game_SpeedUp", false, true, AudioType.Sound);
        // Adds 1 to the daily acceleration-belt counter each time a speed-up starts.
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectAcceBelt, 1);
    }

    protected override void RewriteResetSpeedUp()
    {
        SEHCameraManage.Instance.ResetShake();
        SEHCameraManage.Instance.ShowSpeedLine1Eff(false);
        SEHCameraManage.Instance.ResetFOV();
        SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.ResetPullFar);
    }

    protected override void RewriteCallOvertakeSpeedUp()
    {
    }

    protected override void RewriteResetOvertakeSpeedUp()
    {
    }

    protected override void RewriteCallClickSpeedUp()
    {
        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUpLoop);
        // The click speed-up uses FOV 65, lower than the 70 used by the other speed-ups.
        SEHCameraManage.Instance.SetFOV(65);
        SEHCameraManage.Instance.ShowSpeedLineClickJet(true);
        SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, -3f, 0), false, Vector3.zero, 5);
    }

    protected override void RewriteResetClickSpeedUp()
    {
        // Road points and the click speed-up share the camera move. This reset is skipped while a
        // road point is active, and EndRoadPoint skips its reset while the click speed-up is
        // active. The offset is therefore cleared only by whichever of the two ends while the
        // other is off.
        if (!m_bIsRoadPoint)
        {
            SEHCameraManage.Instance.ResetCameraMove(3);
        }
        SEHCameraManage.Instance.ResetShake();
        SEHCameraManage.Instance.ShowSpeedLineClickJet(false);
        SEHCameraManage.Instance.ResetFOV();
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().HideEffect("EUI_001_01", 0f);
    }

    protected override void RewriteSetSlowDownSpeed()
    {
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip(SymbolType.SlowDown);
        // The check keeps repeated slow-downs from starting overlapping copies of the sound, while
        // the UI tip above still shows every time.
        if (!SEHAudioManager.Instance.IsAudioPlaying("Game_SpeedDown"))
        {
            SEHAudioManager.Instance.PlayAudio("Game_SpeedDown", false, true, AudioType.Sound);
        }
    }
    #endregion

    #region TanChunZhuang
    public override void CallBeginSpeedUp()
    {
        // Base logic runs first. Then the camera gets pull-far 14, the SpeedUp shake and FOV 70,
        // which ResetBeginSpeedUp undoes.
        base.CallBeginSpeedUp();
        SEHCameraManage.Instance.ShowSpeedLineSmallJet(true);
        SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.PullFar);
        SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(14);
        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
        SEHCameraManage.Instance.SetFOV(70);
    }

    protected override void ResetBeginSpeedUp()
    {
        base.ResetBeginSpeedUp();
        SEHCameraManage.Instance.ShowSpeedLineSmallJet(false);
        SEHCameraManage.Instance.ResetShake();
        SEHCameraManage.Instance.ResetFOV();
        SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.ResetPullFar);
    }
    #endregion

    #region RoadPoint
    protected override void StartRoadPoint(bool _dirLeft)
    {
        base.StartRoadPoint(_dirLeft);

        // Left uses offset (-1.8, -2, -0.1) with angles (25, -6, -7); right flips the signs of
        // those x, y and z parts except the 25 and the -2.
        if (_dirLeft)
        {
            SEHCameraManage.Instance.StartCameraMove(true, new Vector3(-1.8f, -2f, -0.1f), true, new Vector3(25, -6, -7), 1);
        }
        else
        {
            SEHCameraManage.Instance.StartCameraMove(true, new Vector3(1.8f, -2f, 0.1f), true, new Vector3(25, 6, 7), 1);
        }
    }

    protected override void EndRoadPoint()
    {
        base.EndRoadPoint();

        if (!m_bIsClickSpeedUp)
        {
            SEHCameraManage.Instance.ResetCameraMove(2);
        }
    }
    #endregion

    public override void PassGame()
    {
        base.PassGame();
        CreatePassGameCamera();
    }

    #region 车身倾斜
    protected override void SetMoveCameraAnglesL()
    {
        // Starts a camera roll of -1 for a left move (+1 for a right move) and records that the
        // tilt has started.
        SEHCameraManage.Instance.StartCamereMoveAngleZ(-1f);
        m_bIsMoveCameraAnglesZ = true;
    }

    protected override void SetMoveCameraAnglesR()
    {
        SEHCameraManage.Instance.StartCamereMoveAngleZ(1f);
        m_bIsMoveCameraAnglesZ = true;
    }
    #endregion

    public override void Die(EDieType _dieType = EDieType.Stop)
    {
        base.Die(_dieType);    

        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
        SEHAudioManager.Instance.PlayAudio("CollisionCar", false, true, AudioType.Sound);
    }

    #region 飞行伞
    public override void ActivePlane(bool _active)
    {
        base.ActivePlane(_active);
        if (_active)
        {
            // With the plane open, the camera follows from distance 20 and height 12, both passed
            // with 3; closing resets both with 3 and hides the plane speed lines.
            SEHCameraManage.Instance.pSmoothFollow.ChangeDis(20, 3);
            SEHCameraManage.Instance.pSmoothFollow.ChangeHeight(12, 3);
            SEHCameraManage.Instance.ShowSpeedLinePlane(true);
        }
        else
        {
            SEHCameraManage.Instance.pSmoothFollow.ResetChangeDis(3);
            SEHCameraManage.Instance.pSmoothFollow.ResetChangeHeight(3);
            SEHCameraManage.Instance.ShowSpeedLinePlane(false);
        }
    }
    #endregion

    #region 蹦跳
    protected override void RewriteOpenInSky()
    {
        // Going airborne raises the follow height to 7, shows the FlyUp tip and adds 1 to the
        // daily fly-up counter. The close hook below resets the height, shakes the camera and
        // spawns the trampoline ground effect.
        SEHCameraManage.Instance.pSmoothFollow.ChangeHeight(7, 3);
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().BehaviourSymbolTip(SymbolType.FlyUp);
        SingletonNoMono<RCUILogic>.Instance.GetGamePanel().PlusDayInfo(EGlobalResetDayInfo.DayCollectFlyUp, 1);
    }

    protected override void RewriteCloseInSky()
    {
        SEHCameraManage.Instance.pSmoothFollow.ResetChangeHeight(6);
        SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
        m_characterEffect.CreateTrampolineGroundEff();
    }
    #endregion

    public void SetCanBeginSpeedUp(int _statue)
    {
        // Only the first non-zero value sticks: SetCanBeginSpeedUp(1) followed by
        // SetCanBeginSpeedUp(2) leaves 1, while passing 0 leaves the value open.
        if (m_iCanBeginSpeedUp == 0)
        {
            m_iCanBeginSpeedUp = _statue;
        }
    }

    public void BeginRun()
    {
        SetBehaviorStatus(ESEHCharacterMotion.Run);
        if (m_iCanBeginSpeedUp == 1)
        {
            CallBeginSpeedUp();
        }
    }

    private void CreatePassGameCamera()
    {
        // Camera position and shake are reset before the camera rig is moved onto the end camera.
        SEHCameraManage.Instance.ResetCameraPos();
        SEHCameraManage.Instance.ResetShake();

        m_endCameraObj = GameObject.Instantiate(Resources.Load(m_strCameraPath + "EndCamera")) as GameObject;
        m_endCameraObj.transform.eulerAngles = this.transform.eulerAngles;
        // The camera parent moves under the end camera's child Camera_End, is zeroed in place and
        // turned 180° in yaw. If the prefab lacks that child, Find returns null and this line
        // throws.
        SEHCameraManage.Instance.pCameraParent.parent = m_endCameraObj.transform.Find("Camera_End").transform;
        SEHCameraManage.Instance.pCameraParent.localPosition = Vector3.zero;
        SEHCameraManage.Instance.pCameraParent.localEulerAngles = new Vector3(0, 180, 0);

        SEHCameraManage.Instance.SetFar(1000);
    }

    public Vector3 GetPlayerCentrePos()
    {
        // Takes the x offset stored in m_fFiveRoadPos for m_iCurRoadPosID, rotates it into world
        // space by the car's rotation and subtracts it from the position. An offset of 2 with no
        // rotation turns position (5, 0, 9) into (3, 0, 9).
        Vector3 d = transform.rotation * (new Vector3(m_fFiveRoadPos[m_iCurRoadPosID], 0, 0));
        d = this.transform.position - d;
        return d;
    }

    #region 飞天炸弹
    public void SetJumpBombStatus(JumpBombStatus _status)
    {
        // Every status change is ignored unless the car is in Run motion, including the switch
        // back to None.
        if (m_behaviorStatus != ESEHCharacterMotion.Run)
        {
            return;
        }

        m_jumpBombStatus = _status;
        m_fJumpBombTime = 0;

        switch (m_jumpBombStatus)
        {
            case JumpBombStatus.None:
                break;
            case JumpBombStatus.Jump:
                m_fJumpBombHeight = this.transform.position.y + 10;
                m_characterEffect.ActiveTrampolineEff(true);
                SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.PullFar);
                SEHCameraManage.Instance.pSmoothFollow.SetPullFarValue(16);
                SEHCameraManage.Instance.StartCameraMove(true, new Vector3(0, -5f, 0), true, new Vector3(15, 0, 0), 2);

                m_characterAnim.PlayAnim(EPlayerAnimator.JumpStart, 1f);
                break;
            case JumpBombStatus.Down:
                m_characterAnim.PlayAnim(EPlayerAnimator.JumpOver, 1f);
                break;
            case JumpBombStatus.End:
                SEHCameraManage.Instance.ResetCameraMove(3);
                m_curVelocityY = 0;
                m_characterEffect.ActiveTrampolineEff(false);
                SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
                // Setting None here means End lasts only for this call, so DefaultPlayerLogic
                // returns to the base logic on the next step. The camera and sound calls below
                // still run after the nested call returns.
                SetJumpBombStatus(JumpBombStatus.None);
                SEHCameraManage.Instance.pSmoothFollow.ChangemStatue(ESmoothFollow.ResetPullFar);
                SEHAudioManager.Instance.PlayAudio("Flydown", false, true, AudioType.Sound);
                break;
        }
    }
    #endregion

    #region Blast
    protected override void RewriteOpenBlast()
    {
        m_blastStatus = BlastStatus.One;
        m_fBlastStatusTime = 0;
    }

    protected override void RewriteBlastLogic()
    {
        switch (m_blastStatus)
        {
            case BlastStatus.One:
                // One runs once: it starts the Blast shake, sets camera distance 30 and moves to
                // Two.
                SEHCameraManage.Instance.StartCameraShake(CameraShakeType.Blast);
                SEHCameraManage.Instance.pSmoothFollow.ChangeDis(30, 3);
                m_blastStatus = BlastStatus.Two;
                break;
            case BlastStatus.Two:
                m_fBlastStatusTime += Time.deltaTime;
                // Two waits 0.52 s of accumulated frame time, then switches to the SpeedUp shake.
                if (m_fBlastStatusTime >= 0.52f)
                {
                    m_fBlastStatusTime = 0;
                    SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
                    m_blastStatus = BlastStatus.Three;
                }
                break;
            case BlastStatus.Three:
                m_fBlastStatusTime += Time.deltaTime;
                // Three resets the follow distance after each further 1 s and keeps the state at
                // Three, so the reset repeats for as long as blast logic keeps being called.
                if (m_fBlastStatusTime >= 1f)
                {
                    m_fBlastStatusTime = 0;
                    SEHCameraManage.Instance.pSmoothFollow.ResetChangeDis(1);
                    m_blastStatus = BlastStatus.Three;
                }
                break;
            case BlastStatus.Four:
                break;
        }
    }
    #endregion
    public void EatEnergy()
    {
        m_characterEffect.CreateEatEnergyEff();
    }

    #region Control
    /// <summary>
    /// Keyboard controls, read on each Logic call after base.Logic: W jumps, holding D or A moves
    /// (D wins if both are held), E ends the game, R starts the click speed-up, F blasts, J and K
    /// open and close the plane, U passes the game, and P stops the player.
    /// </summary>
    private void Control()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            CallJump();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
        }
        if (Input.GetKey(KeyCode.D))
        {
            CallRMove(1);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            CallLMove(1);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            SetGameOver(true);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            CallClickSpeedUp();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            OpenBlast();
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            ActivePlane(true);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            ActivePlane(false);
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            PassGame();
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            StopPlayer();
        }
    }
    #endregion
    #endregion
}
