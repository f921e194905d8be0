/*
 * Places this rig each physics step behind its target at a set distance and height, turned to the
 * target's yaw only. Height follows the target through a lerp damped by heightDamping, except for
 * 30 steps after SetMomentWantedHeight, when it snaps instead. Distance follows the current mode:
 * fixed in None, eased toward a pull-far value in PullFar, or eased back to the start value in
 * ResetPullFar, which returns to None by itself. ChangeHeight and ChangeDis set goals that
 * FixedUpdate eases toward, while the ChangeLerp methods take one step per call.
 */
using UnityEngine;

//摄像机跟随

public class SmoothFollow : MonoBehaviour
{
    /// <summary>
    /// When left null, FixedUpdate fills it with the player.
    /// </summary>
    public GameObject target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float rotationDamping;
    public float heightDamping;
    //记录摄像机当前位置 距离 高度
    private float m_fCurDis;
    private float m_fChangeDisSpeed;
    private float m_fCurHeight;
    private float m_fChangeHeightSpeed;
    private bool m_bIsChangeHeight;
    private bool m_bIsChangeDis;

    /// <summary>
    /// Distance and height as read in Start; the reset methods return to them.
    /// </summary>
    private float m_fInitDistance;
    private float m_fInitHeight;

    private ESmoothFollow mESmoothFollow;
    /// <summary>
    /// Goal distance and lerp rate for PullFar; the rate is 5 unless SetPullFarTime changes it.
    /// </summary>
    private float m_fPullFarValue;
    private float m_fPullFarTime;

    public GameObject pTarget
    {
        get
        {
            return target;
        }
    }

    void Start()
    {
        m_bIsChangeHeight = false;
        m_bIsChangeDis = false;

        m_fInitDistance = distance;
        mESmoothFollow = ESmoothFollow.None;

        m_fInitHeight = height;

        m_bIsMomentWantedHeight = false;

        m_fPullFarTime = 5;
    }

    void FixedUpdate()
    {
        if (target == null)
        {
            target = SEHCharacterManager.Instance.pPlayer.gameObject;
        }

        float wantedHeight = 0;

        wantedHeight = target.transform.position.y + height;

        // Starts from the rig's own height, so the lerp below moves from where the rig is toward
        // target height plus offset. A heightDamping of zero leaves the height fixed.
        float currentHeight = transform.position.y;

        if (m_bIsMomentWantedHeight)
        {
            // Snaps to the wanted height for 30 steps in a row, after which lerping resumes.
            currentHeight = target.transform.position.y + height;
            m_iMomentWantedHeightCount++;
            if (m_iMomentWantedHeightCount >= 30)
            {
                m_bIsMomentWantedHeight = false;
            }
        }
        else
        {
            //摄像机高度
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        }
        //根据目标的Y轴角度获取旋转
        Quaternion currentRotation = Quaternion.Euler(0, target.transform.eulerAngles.y, 0);

        //获取需要跟随物体的位置
        Vector3 targetPos = target.transform.position;
        switch (mESmoothFollow)
        {
            case ESmoothFollow.None:
                //按照旋转后的偏移量赋值给相机位置
                transform.position = currentRotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                break;

            case ESmoothFollow.PullFar:
                // Eases toward the pull-far value on each step and stays in this mode until
                // another state is set.
                distance = Mathf.Lerp(distance, m_fPullFarValue, Time.deltaTime * m_fPullFarTime);
                transform.position = currentRotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                break;

            case ESmoothFollow.ResetPullFar:
                distance = Mathf.Lerp(distance, m_fInitDistance, Time.deltaTime * 3);
                transform.position = currentRotation * new Vector3(0, 0, -distance) + new Vector3(targetPos.x, currentHeight, targetPos.z);
                // Within 0.05 of the start distance, it snaps there and returns to None.
                if (Mathf.Abs(distance - m_fInitDistance) <= 0.05f)
                {
                    distance = m_fInitDistance;
                    ChangemStatue(ESmoothFollow.None);
                }
                break;
        }
        //随目标点的旋转而旋转
        // Only yaw follows the target; the child camera carries any pitch.
        transform.eulerAngles = new Vector3(0, target.transform.eulerAngles.y, 0);

        //修改高度
        if (m_bIsChangeHeight)
        {
            height = Mathf.Lerp(height, m_fCurHeight, Time.deltaTime * m_fChangeHeightSpeed);
            // Snaps to the value once close, since Lerp may never land exactly on it. ChangeDis
            // below works the same way.
            if (Mathf.Abs(m_fCurHeight - height) <= 0.05f)
            {
                height = m_fCurHeight;
                m_bIsChangeHeight = false;
            }
        }

        // Runs after the mode switch, so in PullFar or ResetPullFar both lerps act on distance in
        // the same step.
        if (m_bIsChangeDis)
        {
            distance = Mathf.Lerp(distance, m_fCurDis, Time.deltaTime * m_fChangeDisSpeed);
            if (Mathf.Abs(distance - m_fCurDis) <= 0.05f)
            {
                distance = m_fCurDis;
                m_bIsChangeDis = false;
            }
        }
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="_statue"></param>
    public void ChangemStatue(ESmoothFollow _statue)
    {
        mESmoothFollow = _statue;
        switch (mESmoothFollow)
        {
            case ESmoothFollow.None:
                break;
            case ESmoothFollow.PullFar:
                break;
            case ESmoothFollow.ResetPullFar:
                break;
        }
    }

    public void SetPullFarValue(float _value)
    {
        m_fPullFarValue = _value;
    }

    public void SetPullFarTime(float _time)
    {
        m_fPullFarTime = _time;

    }

    /// <summary>
    /// 改变高度
    /// </summary>
    /// <param name="_height"></param>
    /// <param name="_speed"></param>
    public void ChangeHeight(float _height, float _speed = 3)
    {
        m_bIsChangeHeight = true;
        m_fCurHeight = _height;
        m_fChangeHeightSpeed = _speed;
    }
    public void ResetChangeHeight(float _speed = 3)
    {
        m_bIsChangeHeight = true;
        m_fCurHeight = m_fInitHeight;
        m_fChangeHeightSpeed = _speed;
    }

    /// <summary>
    /// Takes a single lerp step per call and must be called every frame to make progress; the other
    /// ChangeLerp methods work the same way.
    /// </summary>
    public void ChangeLerpDie(float _dis, float _time = 1)
    {
        distance = Mathf.Lerp(distance, _dis, Time.deltaTime * _time);
    }

    public void ResetChangeLerpDie(float _time = 1)
    {
        distance = Mathf.Lerp(distance, m_fInitDistance, Time.deltaTime * _time);
    }

    public void ChangeLerpHeight(float _height, float _time = 1)
    {
        height = Mathf.Lerp(height, _height, Time.deltaTime * _time);
    }

    public void ResetChangeLerpHeight(float _time = 1)
    {
        height = Mathf.Lerp(height, m_fInitHeight, Time.deltaTime * _time);
    }

    /// <summary>
    /// 瞬间改变摄像头的高度值
    /// </summary>
    bool m_bIsMomentWantedHeight;                       //瞬间改变代表位置
    int m_iMomentWantedHeightCount;                     //瞬间改变计数
    public void SetMomentWantedHeight()
    {
        // Resetting the count makes the snap last a full 30 steps even if one is already running.
        m_iMomentWantedHeightCount = 0;
        m_bIsMomentWantedHeight = true;
    }

    /// <summary>
    /// 改变距离
    /// </summary>
    /// <param name="_dis"></param>
    public void ChangeDis(float _dis, float _speed = 3)
    {
        m_bIsChangeDis = true;
        m_fCurDis = _dis;
        m_fChangeDisSpeed = _speed;
    }

    public void ResetChangeDis(float _speed = 3)
    {
        m_bIsChangeDis = true;
        m_fCurDis = m_fInitDistance;
        m_fChangeDisSpeed = _speed;
    }
}
