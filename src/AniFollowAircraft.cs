/*
 * Moves a follower that turns toward the given position on every update, picks a speed from the
 * distance with hysteresis, weaves sideways and fires a prop about every half second. All of this
 * happens in the Following state until curTime passes ExitTime; Exiting does nothing, so the
 * follower then stops. Speed targets come from FollowingSpeed and are eased into curFollowSpeed
 * before the Rigidbody move.
 */
using UnityEngine;

/// <summary>
/// 跟随飞机的程序
/// </summary>
public class AniFollowAircraft : AniBase
{
    enum State
    {
        Following,
        Exiting,
    }

    private State currentState;
    private Vector3 desiredPos;

    private float curTime;
    private float helicopterDis = 20f;
    //距离Hero 50米销毁提示
    private float InactiveDis = 50f;
    //距离Hero 40米以内，飞机进入自己行程
    private float EnterDis = 40f;
    //时间多少后不销毁了
    private float ExitTime = 999f;

    private Rigidbody Body;


    //上下移动范围
    public float FloatHeight = 9f;
    //上下移动速度
    public float FloatStrength = 2f;

    /// <summary>
    /// Sign of the sideways step; MoveLeftRight flips it when local x leaves [-FloatHeight,
    /// FloatHeight].
    /// </summary>
    int FloatDis;//1往下，-1往上

    //投掷物
    private int ShotID = 40073;
    //间隔时间
    private float MaxShotTime = 0.5f;

    private float curShotTime;

    /// <summary>
    /// Distance thresholds and their matching speed targets for FollowingSpeed. The move runs along
    /// forward after LookAt, so positive speeds head toward pos and negative speeds move away from
    /// it.
    /// </summary>
    private static float fastestFollowDis=45f;
    private static float fastFollowDis = 40f;
    private static float nearFollowDis = 30f;
    private static float nearestFollowDis = 20f;

    //跟随距离比当前距离多出多少
    private float curFollowDis;

    //加速减速时间
    private static float SpeedTime = 20f;

    private static float fastestSpeed = -20f;
    private static float fastSpeed = -2f;
    private static float normalSpeed = 50f;
    private static float nearSpeed = 100;
    private static float nearestSpeed = 200f;

    private float curFollowSpeed;
    private float VariableSpeed;
    private int FollowState;

    public override void Init()
    {
        base.Init();
        currentState = State.Following;
        desiredPos = transform.position;
        curTime = 0;
        FollowState = 1;
        curFollowSpeed = normalSpeed;
        VariableSpeed = normalSpeed;
        Body = transform.GetComponent<Rigidbody>();
        FloatDis = -1;
        curShotTime = 0;
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);
        // Only the Following state moves the body. curTime counts frame time toward ExitTime.
        float dis = (transform.position - pos).magnitude;
        switch (currentState)
        {
            case State.Following:
                if (curTime < ExitTime)
                {
                    curTime += Time.deltaTime;

                    FollowingSpeed(dis);
                    transform.LookAt(pos);
                    MoveLeftRight();
                    ShotPos();

                    if (curFollowSpeed != VariableSpeed)
                    {
                        // Lerp uses t = SpeedTime * deltaTime, for example 20 * 0.02 = 0.4. Easing
                        // from 50 toward 100 then gives 70, then 82, and so on.
                        curFollowSpeed = Mathf.Lerp(curFollowSpeed, VariableSpeed, SpeedTime * Time.deltaTime);
                    }

                    Vector3 targetOff = Vector3.forward * curFollowSpeed * Time.deltaTime;
                    Body.MovePosition(transform.position + targetOff);
                }
                else
                {
                    currentState = State.Exiting;
                }
                break;
            case State.Exiting:
                break;
        }
    }

    /// <summary>
    /// Two-state hysteresis. In state 1, only a drop below 30 or 20 switches to state 0, with speed
    /// 100 or 200. In state 0, only a rise above 40 or 45 switches back, with -2 or -20. Between 30
    /// and 40 nothing changes, and Init starts in state 1 at speed 50.
    /// </summary>
    private void FollowingSpeed(float dic)
    {
        switch (FollowState)
        {
            case 0://前进中

                if (dic > fastestFollowDis)
                {
                    FollowState = 1;
                    VariableSpeed = fastestSpeed;
                }
                else if (dic > fastFollowDis)
                {
                    FollowState = 1;
                    VariableSpeed = fastSpeed;
                }

                break;
            case 1://后退中

                if (dic < nearestFollowDis)
                {
                    FollowState = 0;
                    VariableSpeed = nearestSpeed;
                }
                else if (dic < nearFollowDis)
                {
                    FollowState = 0;
                    VariableSpeed = nearSpeed;
                }

                break;
        }
    }

    /// <summary>
    /// Moves local x by FloatStrength units per second and reverses once past ±FloatHeight. With 2
    /// and 9, a full sweep from one side to the other takes about 9 s.
    /// </summary>
    private void MoveLeftRight()
    {
        float x = transform.localPosition.x;
        if (x > FloatHeight)
        {
            FloatDis = -1;
        }
        else if (x < -FloatHeight)
        {
            FloatDis = 1;
        }
        transform.localPosition += new Vector3(FloatDis * FloatStrength * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Fires on the call after the timer has reached MaxShotTime and then restarts from zero, so
    /// shots come just over 0.5 s apart. Each prop spawns at the follower's current position.
    /// </summary>
    private void ShotPos()
    {
        if (curShotTime < MaxShotTime)
        {
            curShotTime += Time.deltaTime;
        }
        else
        {
            curShotTime = 0;
            SceneSectionManager.Instance.AddProp(ShotID.ToString()
                , CfgCollectorManager.Instance.pUnitPathEditor[ShotID.ToString()].Path, transform.position);
        }
    }

	private void UpdateEnteringState(){}

    private void UpdateFollowingState(){}

	private void UpdateExitingState(){}
}
