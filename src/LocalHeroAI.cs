/*
 * Moves a hero over ground-layer surfaces banked around the Z axis. EachUpdate runs four steps in
 * a fixed order: AttachedPlane casts a ray along the hero's rotated down direction and nudges it
 * toward a hover band, CenterGravity turns its Z angle toward the hit object's Z angle, then
 * GoForward and GoLeftRight advance it. The Change methods only adjust the speed multiplier and
 * sideways vector those last two steps read. GroundNormal is set by AttachedPlane and reused by
 * CenterGravity.
 */
using UnityEngine;

/// <summary>
/// 与英雄相关的逻辑
/// </summary>
public class LocalHeroAI : MonoBehaviour
{
    protected Rigidbody mRigidbody;
    /// <summary>
    /// Shared by both raycasts each frame; CenterGravity overwrites the hit that AttachedPlane
    /// read.
    /// </summary>
    private RaycastHit mRaycastHit;//物理射线弹射返回变量

    #region Ray行为相关的对象与变量

    private GameObject AttackGround;//射线找到所属平面的游戏对象
    private Vector3 GroundNormal;//射线找到的法线方向

    #endregion

    #region 横行移动时相关变量

    private int mFBMoveCurMul = 1;//横行移动时，每一帧移动的当前倍增系数
    private int mFBMoveStep = 1;//横行移动时，每一帧移动的间隔
    private int mFBMoveMax = 3;//横行移动时，每一帧移动的倍增系数的最大值
    private int mFBMoveMin = -3;//横行移动时，每一帧移动的倍增系数的最小值
    private Vector3 mFBMoveV3 = Vector3.zero;//横行时的移动方向默认为零向量

    #endregion

    #region 纵行移动时相关变量

    private Vector3 mLRMoveV3 = Vector3.zero;//纵向时的移动方向默认为零向量

    #endregion

    #region 直行移动时相关变量

    /// <summary>
    /// Forward speed is this value times 0.1 units per second, so the default 60 moves 6 units per
    /// second.
    /// </summary>
    private int mForwardCurMul = 60;//直行移动时，每一帧移动的当前倍增系数
    private int mForwardStep = 10;//直行移动时，每一帧移动的间隔
    private int mForwardLowerMul = 40;//直行移动时，每一帧移动的倍增系数的最小值
    private int mForwardUpperLimit = 200;//直行移动时，每一帧移动的倍增系数的最大值
    #endregion

    #region 地面对齐时相对变量

    private float mRayAngleOff = 0.1f;//射线找到的法线方向与移动方向的角度差值

    #endregion

    public LocalHeroAI()
    {
    }

    /// <summary>
    /// Rotation about Z only, so directions built from it stay in the XY plane.
    /// </summary>
    public Quaternion GetRotateAngle
    {
        get
        {
            return Quaternion.Euler(0, 0, GetZAngle);//返回Z轴上的角度偏移四元数
        }
    }
    public float GetZAngle
    {
        get
        {
            //返回Z轴上的角度
            return transform.eulerAngles.z;
        }
    }

    public float GetXHorizontal
    {
        get
        {
            //返回自身X坐标
            return transform.position.x;
        }
    }

    public Vector3 pGroundNormal { get { return GroundNormal; } }

    #region 一些移动的调度实现

    /// <summary>
    /// 每帧基础逻辑
    /// </summary>
    /// <param name="deltaTime"></param>
    public void EachUpdate(float deltaTime)
    {
        AttachedPlane(deltaTime);//根据地形的法线移动本身【可移动】
        CenterGravity(deltaTime);//调节本身的旋转（移动结束后，调节本身的角度，根据当前位置的法线方向）
        GoForward(deltaTime);
        GoLeftRight(deltaTime);
    }
    /// <summary>
    /// 改变左方向
    /// </summary>
    public void ChangeLeft()
    {
        Debug.LogError("ChangeLeft");
        // From moving right, a left press stops sideways motion; from still or any other vector it
        // sets the rotated left, so two presses turn right into left. The match uses the current Z
        // angle, so once the hero banks, the old right vector no longer equals it.
        mLRMoveV3 = mLRMoveV3 == GetRotateAngle * Vector3.right ? Vector3.zero : (GetRotateAngle * Vector3.left);//按一下左，取反之前朝向的方向
    }
    /// <summary>
    /// 改变右方向
    /// </summary>
    public void ChangeRight()
    {
        Debug.LogError("ChangeRight");
        mLRMoveV3 = mLRMoveV3 == GetRotateAngle * Vector3.left ? Vector3.zero : (GetRotateAngle * Vector3.right);//按一下右，取反之前朝向的方向
    }
    /// <summary>
    /// 改变前进速度
    /// </summary>
    public void ChangeForward()
    {
        Debug.LogError("ChangeForward");
        // The limit is checked before adding, so from 60 presses go 70, 80 up to 200, then 210,
        // and the next press returns it to 200.
        mForwardCurMul = mForwardCurMul > mForwardUpperLimit ? mForwardUpperLimit : mForwardCurMul + mForwardStep;
    }
    /// <summary>
    /// 改变后退速度
    /// </summary>
    public void ChangeBack()
    {
        Debug.LogError("ChangeBack");
        // Likewise from 60 presses go 50, 40, 30, then back to 40.
        mForwardCurMul = mForwardCurMul < mForwardLowerMul ? mForwardLowerMul : mForwardCurMul - mForwardStep;
    }
    /// <summary>
    /// 改变其它（右键）
    /// </summary>
    public void ChangeOther()
    {
        Debug.LogError("ChangeOther");
    }
    /// <summary>
    /// 根据地形的法线移动本身
    /// </summary>
    /// <param name="deltaTime"></param>
    private void AttachedPlane(float deltaTime)
    {
        Vector3 tmpOriginalPos = transform.position;

        // Down rotated by the hero's Z angle, so the ray follows the hero's tilt; kept for
        // CenterGravity and OnDrawGizmos.
        GroundNormal = GetRotateAngle * Vector3.down;
        // The mask limits hits to the ground layer; with no hit the position is left unchanged.
        bool rayCast = Physics.Raycast(tmpOriginalPos, GroundNormal, out mRaycastHit, float.MaxValue, 1 << PELLEVIKLayerDefine.Layer_Ground_Index);//物理射线沿旋转后的向下方向投射
        if (rayCast)
        {
            // Between 1 and 1.2 units from the surface nothing moves; outside that band the hero
            // shifts along the ray by GroundNormal times 10 times deltaTime times 0.1, which is 1
            // unit per second, for example 0.02 in a 0.02 s frame.
            if (mRaycastHit.distance > 1.2d)
            {
                transform.position = Vector3.Lerp(tmpOriginalPos, tmpOriginalPos + GroundNormal * 10.0f, deltaTime * 0.1f);
            }
            else
            {
                if (mRaycastHit.distance < 1d)
                {
                    transform.position = Vector3.Lerp(tmpOriginalPos, tmpOriginalPos - GroundNormal * 10.0f, deltaTime * 0.1f);
                }
            }
        }
    }
    /// <summary>
    /// 调节本身的旋转
    /// </summary>
    /// <param name="deltaTime"></param>
    private void CenterGravity(float deltaTime)
    {
        Vector3 tmpOriginalPos = transform.position;
        float tmpOriginalZAngle = transform.localEulerAngles.z;

        bool rayCast = Physics.Raycast(tmpOriginalPos, GroundNormal, out mRaycastHit, float.MaxValue, 1 << PELLEVIKLayerDefine.Layer_Ground_Index);//物理射线沿旋转后的向下方向投射
        if (rayCast)
        {
            // The target is the hit object's transform Z angle, not the surface normal.
            float tmpRayCastHitZ = mRaycastHit.transform.eulerAngles.z;
            // Outside a 0.1 degree band the angle eases toward the target; inside it snaps. Both
            // go by the shortest angle, so a side banked 330 degrees is reached through 360, not 0.
            if (Mathf.Abs(Mathf.DeltaAngle(tmpOriginalZAngle, tmpRayCastHitZ)) > mRayAngleOff)
            {
                // t is deltaTime, so about 2 percent of the remaining gap closes in a 0.02 s
                // frame; writing eulerAngles sets X and Y to zero.
                float tmpZ = Mathf.LerpAngle(tmpOriginalZAngle, tmpRayCastHitZ, deltaTime * 1f);
                transform.eulerAngles = new Vector3(0, 0, tmpZ);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, tmpRayCastHitZ);
            }
        }
    }

    /// <summary>
    /// 向前进
    /// </summary>
    /// <param name="deltaTime"></param>
    private void GoForward(float deltaTime)
    {
        Vector3 tmpOriginalPos = transform.position;
        // Uses world forward, not the hero's rotation.
        transform.position = Vector3.Lerp(tmpOriginalPos, tmpOriginalPos + Vector3.forward * (float)mForwardCurMul, deltaTime * 0.1f);
    }

    /// <summary>
    /// 向偏方向和转方向移动
    /// </summary>
    /// <param name="deltaTime"></param>
    private void GoLeftRight(float deltaTime)
    {
        Vector3 tmpOriginalPos = transform.position;
        // mLRMoveV3 is zero or unit length, giving 1 unit per second sideways.
        transform.position = Vector3.Lerp(tmpOriginalPos, tmpOriginalPos + mLRMoveV3 * 10f, deltaTime * 0.1f);
    }

    /// <summary>
    /// 进入碰撞体检测
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Only logs the up vector of ground objects it hits.
        if (collision.gameObject.layer == (int)EItemLayer.Ground)
        {
            Vector3 tmpV3 = collision.transform.up;
            Debug.LogError("V3=" + tmpV3);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + GroundNormal * 5);
    }

    #endregion

}
