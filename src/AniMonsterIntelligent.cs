using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster driven by config lists of idle and attack steps that run in a loop.
/// </summary>
public class AniMonsterIntelligent : AniMonsterBase
{
    public override void Init()
    {
        base.Init();

        // The table is built only once per instance and then reused across later Init calls.
        if (AnimationDic == null)
        {
            AnimationDic = new Dictionary<string, MonAnimationBase>();
            AnimationDic.Add(AttackAnimation_1, new Attack_1FSM(ColliderAnimator, AttackAnimation_1));
            AnimationDic.Add(AttackAnimation_2, new Attack_2FSM(ColliderAnimator, AttackAnimation_2));
            AnimationDic.Add(AttackAnimation_3, new Attack_3FSM(ColliderAnimator, AttackAnimation_3));
            AnimationDic.Add(BeHitAnimation, new BehitFSM(ColliderAnimator, BeHitAnimation));
            AnimationDic.Add(DieAnimation, new DieFSM(ColliderAnimator, DieAnimation));
            AnimationDic.Add(TauntAnimation, new TauntFSM(ColliderAnimator, TauntAnimation));
            AnimationDic.Add(StandAnimation, new StandFSM(ColliderAnimator, StandAnimation));
        }
    }

    public override void ResetBaseData(int baseData)
    {
        base.ResetBaseData(baseData);
        CfgCollectorManager cCM = CfgCollectorManager.Instance;
        MonsterParData mpd = cCM.pMonsterParDataEditor[baseData];

        mMaxHp = mpd.MaxHp;
        mCurHp = mpd.CurHp;

        mSenseTriggerDis = mpd.SenseTriggerDis;
        mBeHitTime = mpd.BeHitTime;
        mCloseToAttackDic = mpd.CloseToAttackDic;
        mCloseToAttackSpeed = mpd.CloseToAttackSpeed;
        mKeepAwayAttackSpeed = mpd.KeepAwayAttackSpeed;
        mSpeed = mpd.Speed;

        // Idle_Opt and Attack_Opt are '|' lists of option ids; each option's ActionStruct is
        // another '|' list of steps, flattened in order.
        List<string> idleList = new List<string>(mpd.Idle_Opt.Split('|'));
        MonIntellIdleList = new List<MonIntellAction>();
        foreach (string ib in idleList)
        {
            List<string> idleActionList = new List<string>(cCM.pMonsterOptDataEditor[int.Parse(ib)].ActionStruct.Split('|'));
            foreach (string ica in idleActionList)
            {
                MonIntellIdleList.Add(new MonIntellAction(ica));
            }
        }

        List<string> attackList = new List<string>(mpd.Attack_Opt.Split('|'));
        MonIntellAttackList = new List<MonIntellAction>();
        foreach (string ab in attackList)
        {
            List<string> attackActionList = new List<string>(cCM.pMonsterOptDataEditor[int.Parse(ab)].ActionStruct.Split('|'));
            foreach (string aca in attackActionList)
            {
                MonIntellAttackList.Add(new MonIntellAction(aca));
            }
        }

        mMonState = MonState.Idle;
        // Indexes the idle list with listAttackID, which is 0 after Init, so this plays the first
        // idle step.
        Animation_ScriptEXE(MonIntellIdleList[listAttackID], ref curTime, ref maxTime);
    }

    public override void UpdateBehaviour(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateBehaviour(deltaTime, pos, state, section);
        MonStateUpdate(deltaTime, pos, state, section);
    }

    protected void MonStateUpdate(float deltaTime, Vector3 pos, int state, int section)
    {
        switch (mMonState)
        {
            case MonState.Idle:
                // When a step ends the list advances and wraps. Every step's type decides the next
                // state, so a movement step leaves Idle until ChangeToIdle.
                if (curTime > maxTime)
                {
                    listIdleID++;
                    if (listIdleID >= MonIntellIdleList.Count)
                    {
                        listIdleID = 0;
                    }
                    Animation_ScriptEXE(MonIntellIdleList[listIdleID], ref curTime, ref maxTime);
                }
                else
                {
                    curTime += Time.deltaTime;
                }

                break;
            case MonState.Attacked:
                if (curTime > maxTime)
                {
                    listAttackID++;
                    if (listAttackID >= MonIntellAttackList.Count)
                    {
                        listAttackID = 0;
                    }
                    Animation_ScriptEXE(MonIntellAttackList[listAttackID], ref curTime, ref maxTime);
                }
                else
                {
                    curTime += Time.deltaTime;
                }
                break;
            case MonState.BeAttacked:
                if (curTime > maxTime)
                {
                    ChangeToIdle();
                }
                else
                {
                    curTime += Time.deltaTime;
                }
                break;
            case MonState.Die:
                break;
            case MonState.CloseTo:
                // Ends early once within attack range of the target.
                if (curTime > maxTime || mWithTargetDis < mCloseToAttackDic)
                {
                    ChangeToIdle();
                }
                else
                {
                    MoveActionToTarget(pos, mCloseToAttackSpeed, Vector3.forward);
                }
                break;
            case MonState.KeepAway:
                if (curTime > maxTime)
                {
                    ChangeToIdle();
                }
                else
                {
                    MoveActionToTarget(pos, mKeepAwayAttackSpeed, Vector3.back);
                }
                break;
            case MonState.MoveAttack:
                if (curTime > maxTime)
                {
                    ChangeToIdle();
                }
                else
                {
                    MoveActionWithDirVector(pos, mSpeed, mVector);
                }
                break;
            case MonState.MoveIdle:
                if (curTime > maxTime)
                {
                    ChangeToIdle();
                }
                else
                {
                    MoveActionWithDirVectorNoTarget(mSpeed, mVector);
                }
                break;
            case MonState.RotationIdle:
                // Applies the angle at once and goes straight back to Idle, ignoring the step's
                // time.
                RotationWithAngle(mVector);
                ChangeToIdle();
                break;
        }
    }

    private void ControlUpdate()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            Damage(1);
        }
    }

    public override void Damage(float damage, DamageType type = DamageType.Normal)
    {
        base.Damage(damage, type);
        mCurHp -= damage;
        // Death is started only once; further damage after death does not restart the die
        // animation.
        if (mCurHp <= 0)
        {
            if (mMonState != MonState.Die)
            {
                mMonState = MonState.Die;
                Animation_EXE(DieAnimation, ref curTime, ref maxTime);
            }
        }
        else
        {
            // Only Normal damage interrupts with a hit reaction; other types reduce hp silently.
            switch (type)
            {
                case DamageType.Normal:
                    mMonState = MonState.BeAttacked;
                    Animation_EXE(BeHitAnimation, ref curTime, ref maxTime, mBeHitTime);
                    break;
            }
        }
    }
}
