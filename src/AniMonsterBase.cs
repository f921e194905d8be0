/*
 * Shared monster machinery in which scripted actions, parsed from text, drive animation and
 * movement under a time budget. Animation_ScriptEXE starts the animation for an action and, for
 * movement actions, also sets mMonState and mVector. ChangeAnimationTime sets maxTime to the
 * longer of the clip length and the requested time, and the movement helpers add to curTime as
 * they move. A subclass fills AnimationDic and compares curTime with maxTime to decide when to
 * start the next action.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class MonIntellAction
{
    public MonEditor Type;
    public float Time;
    public Vector3 V3;

    private Vector3 OriginalV3;
    /// <summary>
    /// Parses text of the form "type:time_x*y*z_flag". Example: "3:1.5_0*0*2" gives (MonEditor)3,
    /// Time 1.5 and the normalized V3 (0,0,1); with a trailing "_1", V3 stays (0,0,2). Without
    /// exactly three vector components V3 stays zero, parts after the third are ignored, and a
    /// malformed number makes Parse throw.
    /// </summary>
    public MonIntellAction(string _analysis)
    {
        List<string> parts = new List<string>(_analysis.Split('_'));
        for (int i = 0; i < parts.Count; ++i)
        {
            if (i == 0)
            {
                List<string> fields = new List<string>(parts[i].Split(':'));
                Type = (MonEditor)int.Parse(fields[0]);
                // Floats are parsed with the invariant culture, so a dot is the decimal mark
                // whatever the device locale.
                Time = float.Parse(fields[1], CultureInfo.InvariantCulture);
            }
            else if (i == 1)
            {
                List<string> fields = new List<string>(parts[i].Split('*'));
                if (fields.Count == 3)
                {
                    Vector3 v3 = new Vector3(float.Parse(fields[0], CultureInfo.InvariantCulture), float.Parse(fields[1], CultureInfo.InvariantCulture), float.Parse(fields[2], CultureInfo.InvariantCulture));
                    OriginalV3 = v3;
                    V3 = v3.normalized;
                }
            }
            else if (i == 2)
            {
                if (int.Parse(parts[i]) == 1)
                {
                    V3 = OriginalV3;
                }
            }
        }
    }
}

public class AniMonsterBase : AniBase
{
    protected const string AttackAnimation_1 = "Attack_1";
    protected const string AttackAnimation_2 = "Attack_2";
    protected const string AttackAnimation_3 = "Attack_3";
    protected const string BeHitAnimation = "Behit";
    protected const string DieAnimation = "Die";
    protected const string TauntAnimation = "Taunt";
    protected const string StandAnimation = "Stand";

    //基本参数
    protected float mMaxHp;
    protected float mCurHp;
    protected float mRestoreHp;
    protected bool mUseRestoreHp;

    //idle攻击动作
    protected int listIdleID;
    protected List<MonIntellAction> MonIntellIdleList;
    //触碰攻击动作
    protected int listAttackID;
    protected List<MonIntellAction> MonIntellAttackList;
    /// <summary>
    /// Elapsed time and time budget of the current action, shared with the subclass's state
    /// machine.
    /// </summary>
    protected float curTime;
    protected float maxTime;

    protected Vector3 mVector;
    protected MonState mMonState;

    //时间，距离
    protected float mSenseTriggerDis;
    protected float mBeHitTime;
    protected float mCloseToAttackDic;
    protected float mCloseToAttackSpeed;
    protected float mKeepAwayAttackSpeed;
    protected float mSpeed;

    protected Vector3 noTarget;

    protected Animator ColliderAnimator;

    protected MonAnimationBase CurAnimation;
    /// <summary>
    /// Keys are the animation name constants above. This class reads the dictionary but never
    /// creates it.
    /// </summary>
    protected Dictionary<string, MonAnimationBase> AnimationDic;

    public override void Init()
    {
        base.Init();

        CurAnimation = null;

        ColliderAnimator = transform.GetChild(0).GetChild(0).GetComponent<Animator>();

        listIdleID = 0;
        listAttackID = 0;
        curTime = 0f;
        maxTime = 0f;
        mMonState = MonState.None;
    }

    /// <summary>
    /// Pure animation actions leave mMonState unchanged, so the caller's cycle continues. Every
    /// movement action plays Stand and switches state. An unmatched type resets _curTime but keeps
    /// the previous _maxTime.
    /// </summary>
    protected void Animation_ScriptEXE(MonIntellAction _monIntellAction, ref float _curTime, ref float _maxTime)
    {
        _curTime = 0f;

        MonIntellAction mia = _monIntellAction;
        switch (mia.Type)
        {
            case MonEditor.Attack1:
                ChangeAnimationTime(AttackAnimation_1, mia.Time, ref _maxTime);
                break;
            case MonEditor.Attack2:
                ChangeAnimationTime(AttackAnimation_2, mia.Time, ref _maxTime);
                break;
            case MonEditor.Attack3:
                ChangeAnimationTime(AttackAnimation_3, mia.Time, ref _maxTime);
                break;
            case MonEditor.BeHit:
                ChangeAnimationTime(BeHitAnimation, mia.Time, ref _maxTime);
                break;
            case MonEditor.Die:
                ChangeAnimationTime(DieAnimation, mia.Time, ref _maxTime);
                break;
            case MonEditor.Taunt:
                ChangeAnimationTime(TauntAnimation, mia.Time, ref _maxTime);
                break;
            case MonEditor.Stand:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                break;
            case MonEditor.CloseTo:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                mMonState = MonState.CloseTo;
                break;
            case MonEditor.KeepAway:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                mMonState = MonState.KeepAway;
                break;
            case MonEditor.MoveAttack:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                mMonState = MonState.MoveAttack;
                mVector = mia.V3;
                break;
            case MonEditor.MoveIdle:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                mMonState = MonState.MoveIdle;
                mVector = mia.V3;
                break;
            case MonEditor.RotationIdle:
                ChangeAnimationTime(StandAnimation, mia.Time, ref _maxTime);
                mMonState = MonState.RotationIdle;
                mVector = mia.V3;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With the default _typeTime of 0, the budget is just the clip length.
    /// </summary>
    protected void Animation_EXE(string _type, ref float _curIdleTime, ref float _maxIdleTime, float _typeTime = 0)
    {
        _curIdleTime = 0f;
        ChangeAnimationTime(_type, _typeTime, ref _maxIdleTime);
    }

    /// <summary>
    /// Exits the previous animation before entering the new one, and returns the new clip's length
    /// for budgeting.
    /// </summary>
    protected float ChangeStateAnimation(MonAnimationBase animation)
    {
        if (CurAnimation != null)
        {
            CurAnimation.Exit();
        }

        CurAnimation = animation;
        CurAnimation.Enter();
        return CurAnimation.GetLength();
    }

    /// <summary>
    /// Example: a 1.2 s clip with _time 2 gives 2, and with _time 0.5 it gives 1.2. A missing name
    /// gives 0, so the action ends at the next check.
    /// </summary>
    protected void ChangeAnimationTime(string _action, float _time, ref float _maxtime)
    {
        if (AnimationDic.ContainsKey(_action))
        {
            float clipLength = ChangeStateAnimation(AnimationDic[_action]);
            if (clipLength < _time)
            {
                _maxtime = _time;
            }
            else
            {
                _maxtime = clipLength;
            }
        }
        else
        {
            _maxtime = 0f;
        }
    }

    /// <summary>
    /// A zero budget makes Idle move on. The test 0 &gt; 0 fails once, curTime gains one step, and
    /// then the next idle action starts.
    /// </summary>
    protected void ChangeToIdle()
    {
        mMonState = MonState.Idle;
        maxTime = 0;
        curTime = 0;
    }

    /// <summary>
    /// Turns toward the target, then moves along _dir in the turned frame, so forward approaches
    /// and back retreats. The position is written directly, and curTime advances here.
    /// </summary>
    protected void MoveActionToTarget(Vector3 _targetPos, float _speed, Vector3 _dir)
    {
        curTime += Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(_targetPos - transform.position);
        targetOffV3 = transform.rotation * _dir * _speed * Time.deltaTime;
        transform.position += targetOffV3;
    }

    /// <summary>
    /// Faces the target but moves along _dir in world axes.
    /// </summary>
    protected void MoveActionWithDirVector(Vector3 _targetPos, float _speed, Vector3 _dir)
    {
        curTime += Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(_targetPos - transform.position);
        targetOffV3 = _dir * _speed * Time.deltaTime;
        transform.position += targetOffV3;
    }

    /// <summary>
    /// Moves along _dir in world axes without turning.
    /// </summary>
    protected void MoveActionWithDirVectorNoTarget(float _speed, Vector3 _dir)
    {
        curTime += Time.deltaTime;
        targetOffV3 = _dir * _speed * Time.deltaTime;
        transform.position += targetOffV3;
    }

    /// <summary>
    /// Sets absolute angles rather than turning relative to the current rotation.
    /// </summary>
    protected void RotationWithAngle(Vector3 angle)
    {
        transform.eulerAngles = angle;
    }
}
