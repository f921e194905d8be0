/*
 * Wraps a Unity Animator and drives the player character's states through triggers chosen by the
 * EPlayerAnimator enum. SetData must supply the Animator before any other call, because every
 * method reads mAnimator. PlayAnim maps an enum value to a state name and a trigger name, clears
 * the trigger it set last time, and then fires the new one. ResetAnimFinishTo and IsPlaying let
 * callers poll layer 0 for which state is current and whether it has nearly finished. Jump and
 * Roll pick one of three state names at random on each call.
 */
using UnityEngine;

public class ZALTARIOCharacterAnimator
{
    private Animator mAnimator;

    /// <summary>
    /// Trigger fired by the previous PlayAnim call, kept so the next call can clear it; empty until
    /// the first call.
    /// </summary>
    private string m_strLastTrigger;
    /// <summary>
    /// Threshold on normalizedTime that ResetAnimFinishTo treats as finished; for a 2-second clip
    /// it is reached at 1.99 s.
    /// </summary>
    private float m_fNrmalizedTime = 0.995f;
    public ZALTARIOCharacterAnimator()
    {
    }

    public void SetData(Animator _animator)
    {
        mAnimator = _animator;
    }

    public void CrossFadeRun()
    {
        // A zero-length cross-fade switches straight to the Run state, bypassing the trigger path
        // and leaving m_strLastTrigger and the speed untouched.
        mAnimator.CrossFade("Run",0);
    }

    /// <summary>
    /// The speed applies only to Run. Any other value resets the whole Animator to normal speed,
    /// and that speed stays until the next PlayAnim call.
    /// </summary>
    public void PlayAnim( EPlayerAnimator _playeAnim, float _animSpeed = 1)
    {
        // A trigger stays set until a transition consumes it, so an earlier trigger that was never
        // consumed is cleared here to keep it from firing a stale transition later.
        if ( !string.IsNullOrEmpty( m_strLastTrigger ) )
        {
            mAnimator.ResetTrigger( m_strLastTrigger );
        }

        string strTrigger = string.Empty;
        string strStateName = string.Empty;
        // Set for animations that must restart even when their state is already playing.
        bool bReset = false;
		mAnimator.speed =1.0f;
        switch( _playeAnim )
        {
            case EPlayerAnimator.Idle:
                {
                    strStateName = "Idle";
                    strTrigger = strStateName + "Trigger";
                }
                break;
            case EPlayerAnimator.Run:
                {
                    strStateName = "Run";
                    strTrigger = strStateName + "Trigger";
					mAnimator.speed =_animSpeed;
                }
                break;
            case EPlayerAnimator.Jump:
                {
                    strStateName = RandJumpName();
                    strTrigger = strStateName + "Trigger";
                    // The state name varies at random, so the already-playing check is bypassed
                    // and every jump request fires again.
                    bReset = true;
                }
                break;
            
            case EPlayerAnimator.Roll:
                {
                    strStateName = RandRollame();
                    strTrigger = strStateName + "Trigger";
                    bReset = true;
                }
                break;
            case EPlayerAnimator.LMove:
                {
                    strStateName = "Turn Left start";
                    strTrigger = "TurnLeftTrigger";
                }
                break;
            case EPlayerAnimator.RMove:
                {
                    strStateName = "Turn Right start";
                    strTrigger = "TurnRightTrigger";
                }
                break;
            case EPlayerAnimator.LMoveOver:
                {
                    strStateName = "Turn Right over";
                    strTrigger = "TurnLeftOverTrigger";
                }
                break;
            case EPlayerAnimator.RMoveOver:
                {
                    strStateName = "Turn Right over";
                    strTrigger = "TurnRightOverTrigger";
                }
                break;
            case EPlayerAnimator.Col:
                {
                    strStateName = "Crash";
                    strTrigger = "CrashTrigger";
                    bReset = true;
                }
                break;

            case EPlayerAnimator.Die1:
                {
                    strStateName = "Die1";
                    strTrigger = "Die1Trigger";
                }
                break;
            case EPlayerAnimator.Die2:
                {
                    strStateName = "Die2";
                    strTrigger = "Die2Trigger";
                }
                break;
            case EPlayerAnimator.Die3:
                {
                    strStateName = "Die3";
                    strTrigger = "Die3Trigger";
                }
                break;
            case EPlayerAnimator.SprintStart:
                {
                    strStateName = "SprintStart";
                    strTrigger = "SprintStartTrigger";
                }
                break;
            case EPlayerAnimator.SprintOver:
                {
                    strStateName = "SprintOver";
                    strTrigger = "SprintOverTrigger";
                }
                break;
            case EPlayerAnimator.Drive:
                {
                    strStateName = "Drive";
                    strTrigger = "DriveTrigger";
                }
                break;
            case EPlayerAnimator.TurnAbout:
                {
                    strStateName = "TurnAbout";
                    strTrigger = strStateName + "Trigger";
                }
                break;
            case EPlayerAnimator.Lost:
                {
                    // Lost and End drive the same state and trigger.
                    strStateName = "End";
                    strTrigger = "EndTrigger";
                }
                break;
            case EPlayerAnimator.End:
                {
                    strStateName = "End";
                    strTrigger = "EndTrigger";
                }
                break;
            case EPlayerAnimator.Sec03:
                {
                    strStateName = "03sec";
                    strTrigger = "Sec03Trigger";
                }
                break;
            case EPlayerAnimator.JumpStart:
                {
                    strStateName = "JumpStart";
                    strTrigger = "JumpStartTrigger";
                }
                break;
            case EPlayerAnimator.JumpOver:
                {
                    strStateName = "JumpOver";
                    strTrigger = "JumpOverTrigger";
                }
                break;
            case EPlayerAnimator.SpeedDown:
                {
                    strStateName = "Speed down";
                    strTrigger = "SpeedDownTrigger";
                }
                break;
            case EPlayerAnimator.Blast:
                {
                    strStateName = "Blast";
                    strTrigger = "BlastTrigger";
                }
                break;
        }

        // Only layer 0 is checked, so a state playing on another layer does not block the trigger.
        AnimatorStateInfo currentState = mAnimator.GetCurrentAnimatorStateInfo(0);
        if ( bReset )
        {
            // Resetting before setting makes the trigger fire once more even if it was still
            // pending, for example when a second jump is requested while Jump2 plays.
            mAnimator.ResetTrigger( strTrigger );
            mAnimator.SetTrigger( strTrigger );
        }
        else if ( !currentState.IsName( strStateName ) )
        {
            // Animations without a reset fire only when their state is not already current, so
            // repeated calls such as Run every frame do not queue extra transitions.
            mAnimator.SetTrigger( strTrigger );
        }

        // Stored even when nothing fired. An enum value with no case stores an empty string, so
        // the next call skips the reset.
        m_strLastTrigger = strTrigger;
    }

    /// <summary>
    /// Returns true only when the named state is current on layer 0 and its normalizedTime has
    /// reached 0.995. For a looping state normalizedTime keeps growing past 1, so the result stays
    /// true after the first cycle.
    /// </summary>
    public bool ResetAnimFinishTo(string _animName)
    {
        AnimatorStateInfo currentState = mAnimator.GetCurrentAnimatorStateInfo(0);
        if ( currentState.IsName( _animName ) )
        {
            if ( currentState.normalizedTime >= m_fNrmalizedTime )
            {
                return true;
            }
        }

        return false;

    }

    /// <summary>
    /// True when the named state is the current one on layer 0; a state that is still being
    /// transitioned into does not count yet.
    /// </summary>
    public bool IsPlaying(string _animName)
    {
        AnimatorStateInfo currentState = mAnimator.GetCurrentAnimatorStateInfo(0);
        if (currentState.IsName(_animName))
        {
            return true;
        }

        return false;
    }

    private string RandJumpName()
    {
        string strAnimName = string.Empty;

        // Integer Range excludes the maximum and yields 0 to 89, so each 30-value band is one
        // third of the outcomes; for example, 45 selects Jump2.
        int rangeNumber = UnityEngine.Random.Range( 0, 90 );
        if ( rangeNumber < 30 )
        {
            strAnimName = "Jump1";
        }
        else if ( rangeNumber < 60 )
        {
            strAnimName = "Jump2";
        }
        else
        {
            strAnimName = "Jump3";
        }

        return strAnimName;
    }

    private string RandRollame()
    {
        string strAnimName = string.Empty;

        // Uses the same one-third split as RandJumpName; for example, 75 gives Down3.
        int rangeNumber = UnityEngine.Random.Range( 0, 90 );
        if ( rangeNumber < 30 )
        {
            strAnimName = "Down1";
        }
        else if ( rangeNumber < 60 )
        {
            strAnimName = "Down2";
        }
        else
        {
            strAnimName = "Down3";
        }

        return strAnimName;
    }

    /// <summary>
    /// Debug helper that, when the named state is current, logs both the state speed and the
    /// Animator speed as an error-level message.
    /// </summary>
    public void Test( string _animName )
    {
        AnimatorStateInfo currentState = mAnimator.GetCurrentAnimatorStateInfo(0);
        if ( currentState.IsName( _animName ) )
        {
            // Frame estimate at 30 frames per second scaled by both speeds; for example, a 1 s
            // clip at speeds 1 and 2 gives 60 frames.
            int fFrameCount = (int)( currentState.length * 30 * currentState.speed * mAnimator.speed);
            int fShowCount = (int)( fFrameCount * currentState.normalizedTime );

            Debug.LogError("stateInfo.speed = " + currentState.speed + "   mAnimator.speed = " + mAnimator.speed);
        }
    }
}
