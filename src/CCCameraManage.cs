using UnityEngine;

/// <summary>
/// 碰碰车摄像机: the root follows the target car; the camera, its first child, keeps the pose set by
/// SetCameraPos relative to the root and shakes through its CameraShake.
/// </summary>
public class CCCameraManage : MonoBehaviour
{
    private static CCCameraManage mInstance = null;
    /// <summary>
    /// The last camera woken.
    /// </summary>
    public static CCCameraManage Instance
    {
        get
        {
            return mInstance;
        }
    }

    [System.NonSerialized]
    public GameObject m_target;

    private Transform m_cameraTrans;
    private CameraShake m_cameraShake;

    void Awake()
    {
        mInstance = this;
        m_cameraTrans = transform.GetChild(0);
        m_cameraShake = m_cameraTrans.GetComponent<CameraShake>();
    }

    void LateUpdate()
    {
        if (m_target != null)
        {
            transform.position = m_target.transform.position;
        }
    }

    public void SetCameraPos(Vector3 _pos, Vector3 _angle)
    {
        m_cameraTrans.localPosition = _pos;
        m_cameraTrans.localEulerAngles = _angle;
    }

    /// <summary>
    /// 震动一次
    /// </summary>
    public void ShakeCamera()
    {
        m_cameraShake.SetData(CameraShake.PlayType.Once, new Vector3(0.45f, 0.4f, 0),
            new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.05f, -0.45f), new Keyframe(0.12f, 0.4f), new Keyframe(0.16f, -0.35f), new Keyframe(0.25f, 0.3f)));
    }

    /// <summary>
    /// 循环震动, until StopShakeCamera
    /// </summary>
    public void LoopShakeCamera()
    {
        m_cameraShake.SetData(CameraShake.PlayType.Loop, new Vector3(0.4f, 0.4f, 0),
            new AnimationCurve(new Keyframe(0, 0.4f), new Keyframe(0.05f, -0.3f), new Keyframe(0.11f, 0.4f), new Keyframe(0.15f, -0.3f)));
    }

    public void StopShakeCamera()
    {
        m_cameraShake.Stop();
    }
}
