/*
 * Moves a role with a CharacterController. Create fetches the controller and makes sure a RoleAni
 * exists; it must run before the first FixedUpdate. FixedUpdate acts on the role state: Move
 * pushes by mVelocity each step, Jump runs a rise-then-fall sequence, and Stop does nothing.
 * Update reads A and D for a one-unit sideways step and W to start a jump.
 */
using UnityEngine;

public class RoleLogic : RoleLogicBase 
{
    /// <summary>
    /// The ver speed.
    /// </summary>
    private const float mVerticalForce = 0.5f;

    protected RoleAni mRoleAni;

    /// <summary>
    /// 是否跳跃
    /// </summary>
    private bool mIsJump;
    /// <summary>
    /// 跳跃力
    /// </summary>
    private float mJumpForce;
    /// <summary>
    /// 是否下降
    /// </summary>
    private bool mIsFall;
    /// <summary>
    /// 下降力
    /// </summary>
    private float mFallForce;

    protected Vector3 mVelocity = Vector3.forward;

    protected override void OnCreate()
    {
        base.OnCreate();

        mController = GetComponent<CharacterController>();
        mRoleAni = GetComponent<RoleAni>();
        if (mRoleAni == null)
        {
            mRoleAni = transform.gameObject.AddComponent<RoleAni>();
        }
        mRoleAni.Create();
    }
    protected override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        switch (mERoleType)
        {
            case ERoleType.Move:
                MoveLogic();
                break;
            case ERoleType.Jump:
                JumpLogic();
                break;
            case ERoleType.Stop:
                break;
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Only one key is handled per frame, checked in the order A, D, W. The base's return on
        // None ends only the base method, so keys are still read in that state.
        if (Input.GetKeyDown(KeyCode.A))
        {
            LRLogic(true);
            return;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            LRLogic(false);
            return;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            CallJump();
            return;
        }
    }
    /// <summary>
    /// 移动逻辑
    /// </summary>
    void MoveLogic()
    {
        // Move takes a displacement, not a speed, so this moves one unit forward per physics step:
        // 50 units per second at a 0.02 s step.
        mController.Move(mVelocity);
    }
    void LRLogic(bool isLeft = true)
    {
        if (isLeft)
        {
            mController.Move(Vector3.left);
        }
        else
        {
            mController.Move(Vector3.right);
        }
    }
    /// <summary>
    /// 跳跃逻辑
    /// </summary>
    private void JumpLogic()
    {
        //是否跳跃中
        if (mIsJump)
        {
            // Trace at a 0.02 s step: the force drops through 0.48, 0.46, and so on to about 0.
            // The rise totals about 6 units over some 25 steps, and the fall mirrors it before the
            // state returns to Move.
            mJumpForce -= Time.fixedDeltaTime;
            if (mJumpForce > 0)
            {
                mController.Move(Vector3.up * mJumpForce);
            }
            else
            {
                mIsJump = false;
                mIsFall = true;
                mFallForce = mVerticalForce;
            }
        }
        else if (mIsFall)
        {
            mFallForce -= Time.fixedDeltaTime;
            if (mFallForce > 0)
            {
                mController.Move(Vector3.down * mFallForce);
            }
            else
            {
                ResetJumpInfo();
                SetStatue(ERoleType.Move);
            }
        }
        
        // The forward push of 0.5 per step applies in both the rise and the fall phase.
        mController.Move(Vector3.forward * mVerticalForce);
    }

    private void ResetJumpInfo()
    {
        mIsJump = false;
        mIsFall = false;
    }

    public void CallJump()
    {
        // A jump already running ignores further W presses.
        if (mERoleType != ERoleType.Jump)
        {
            //Jump初始化力 上抛
            mJumpForce = mVerticalForce;
            mIsJump = true;
            SetStatue(ERoleType.Jump);
        }
    }
}
