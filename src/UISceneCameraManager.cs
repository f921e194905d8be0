/*
 * Owns a lazily created scene camera rig that switches between a freely moved scene camera and an
 * Animator-driven camera. The Instance getter builds the rig from a Resources prefab, and Awake
 * caches the scene camera, the Animator and its mount points. StartMove and StartFOV ease the
 * scene camera toward targets in FixedUpdate. The PlayCamera methods reparent the animated camera
 * to a mount point and fire Animator triggers. PlayCameraZoomIn hands control from the animated
 * camera back to the scene camera and, once the eased move and rotation finish, invokes the
 * callback set through SetAction.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;
using System;
using System.Collections.Generic;

public class UISceneCameraManager : MonoBehaviour {
    #region 单例模式
    UISceneCameraManager() { }

    static object mlock = new object();

    static UISceneCameraManager mInstance = null;

    public static UISceneCameraManager Instance
    {
        get
        {
            // Creation happens under a lock, so concurrent first calls build only one rig. If a
            // UnityException is thrown, it is logged and the getter returns null.
            lock (mlock)
            {
                if (mInstance == null)
                {
                    try
                    {
                        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/UISceneCamera") as GameObject);
                        go.SetActive(true);
                        go.name = "UISceneCamera";
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localEulerAngles = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        // Adding the component to the active object runs Awake before mInstance is
                        // assigned, so Awake must not read Instance.
                        mInstance = go.AddComponent<UISceneCameraManager>();
                    }
                    catch(UnityException e)
                    {
                        Debug.LogError(e.Message);
                    }
                }
            }
            return mInstance;
        }
    }
    #endregion
    private Transform mCameraParent;
    private Transform mCameraTrans;
    private Camera mCamera;

    public Transform pCameraParent
    {
        get
        {
            return mCameraParent;
        }
    }
    public Transform pCameraTrans
    {
        get
        {
            return mCameraTrans;
        }
    }
    public Camera pCamera
    {
        get
        {
            return mCamera;
        }
    }

    void Awake()
    {
        // The child named Camera is required. The animated camera and its mount points are looked
        // up only when the Animator component exists.
        mCameraParent = transform;
        mCameraTrans = transform.FindChild("Camera").transform;
        mCamera = mCameraTrans.GetComponent<Camera>();

        mAnimator = transform.FindChild("Animator").GetComponent<Animator>();
        if (pAnimator != null)
        {
            // The animated rig starts disabled, so the scene camera renders first.
            pAnimator.gameObject.SetActive(false);
            mAniCamera = transform.FindChild("Animator/AniCamera").GetComponent<Camera>();
            mAniCameraTrans = pAnicamera.transform;

            mCamera_quanjingTrans = pAnimator.transform.FindChild("Camera_quanjing");
            mCamera_zhuTrans = pAnimator.transform.FindChild("Camera_zhu");
            mCamera_niaoTrans = pAnimator.transform.FindChild("Camera_niao");
            mCamera_shuTrans = pAnimator.transform.FindChild("Camera_shu");
            mCamera_xunhuanTrans = pAnimator.transform.FindChild("Camera_xunhuan");
            mCamera_lajinTrans = pAnimator.transform.FindChild("Camera_lajin");
        }
    }

    private bool mIsMove;
    private bool mIsRota;
    private Vector3 mMovePos;
    private Quaternion mRotaQuat;

    private bool mIsFov;
    float mFOVValue;

    private float mTime;

    private bool mIsStartMoveRote;

    private NorCamLinkAniCam mNorCamLinkAniCam;

    void FixedUpdate()
    {
        if (mIsStartMoveRote)
        {
            if (mIsMove)
            {
                // Each step moves by mTime × deltaTime × 1.5 of the remaining distance. With mTime
                // 4 and a 0.02 second step that is 12%, so the motion slows near the target and
                // snaps into place once closer than 0.03 units.
                mCameraTrans.localPosition = Vector3.Lerp(mCameraTrans.localPosition, mMovePos, mTime * Time.deltaTime * 1.5f);
                if (Vector3.Distance(mCameraTrans.localPosition, mMovePos) < 0.03f)
                {
                    mCameraTrans.localPosition = mMovePos;
                    mIsMove = false;
                }
            }
            if (mIsRota)
            {
                mCameraTrans.localRotation = Quaternion.Slerp(mCameraTrans.localRotation, mRotaQuat, Time.deltaTime * 1.5f * mTime);
                // Rotation uses the same easing factor and snaps once within 0.04 degrees.
                if (Quaternion.Angle(mRotaQuat, mCameraTrans.localRotation) < 0.04f)
                {
                    mIsRota = false;
                    mCameraTrans.localRotation = mRotaQuat;
                }
            }
            // When move and rotation are both done, a zoom-in started by PlayCameraZoomIn goes
            // from Start to Finish. The Finish check below then fires the callback in this same
            // step.
            if (!mIsMove && !mIsRota)
            {
                mIsStartMoveRote = false;
                if (mNorCamLinkAniCam == NorCamLinkAniCam.Start)
                {
                    mNorCamLinkAniCam = NorCamLinkAniCam.Finish;
                }
            }
        }
        if (mIsFov)
        {
            // The field of view eases without the 1.5 multiplier and is not snapped; easing stops
            // once within 0.05 degrees. It shares mTime with StartMove, so calling either one
            // changes the other's speed.
            mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mFOVValue, mTime * Time.deltaTime);
            if (Mathf.Abs(mCamera.fieldOfView - mFOVValue) < 0.05f)
            {
                mIsFov = false;
            }
        }

        if (mNorCamLinkAniCam == NorCamLinkAniCam.Finish)
        {
            mNorCamLinkAniCam = NorCamLinkAniCam.None;
            if(mAction != null)
            {
                // The callback runs once and is then cleared, so SetAction must be called again
                // for each zoom-in.
                mAction(true);
                mAction = null;
            }
        }

    }

    public void Release()
    {
        // Clearing the static first lets the next Instance access build a fresh rig.
        mInstance = null;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Passing true shows whichever camera matches the current mode: the animated one in role mode,
    /// otherwise the scene camera. Passing false hides both.
    /// </summary>
    public void HideCamera(bool isShow)
    {
        if (pCamera != null)
        {
            if (isShow)
            {
                if (mIsRoleCam)
                {
                    pCamera.gameObject.SetActive(false);
                }
                else
                {
                    pCamera.gameObject.SetActive(true);
                }
            }
            else
            {
                pCamera.gameObject.SetActive(false);
            }
        }
        if (pAnicamera != null)
        {
            if (isShow)
            {
                if (mIsRoleCam)
                {
                    pAnicamera.gameObject.SetActive(true);
                }
                else
                {
                    pAnicamera.gameObject.SetActive(false);
                }
            }
            else
            {
                pAnicamera.gameObject.SetActive(false);
            }
        }
    }

    //机位上的
    public void StartMove(Vector3 pos, bool isMove, Vector3 angel, bool isRota,float time)
    {
        // Switching to the scene camera makes the eased motion visible. SwitchCamera expects the
        // Animator and the animated camera to have been found in Awake.
        SwitchCamera(false);
        mMovePos = pos;
        mIsMove = isMove;
        mRotaQuat = Quaternion.Euler(angel) * Quaternion.identity;
        mIsRota = isRota;
        mIsStartMoveRote = true;
        mTime = time;
    }
    public void StartFOV(float value,float time)
    {
        SwitchCamera(false);
        mFOVValue = value;
        mIsFov = true;
        mTime = time;
    }
#region 【播放动画相关】
    public Animator pAnimator { get { return mAnimator; } }
    public Camera pAnicamera { get { return mAniCamera; } }

    Animator mAnimator;
    Camera mAniCamera;
    Transform mAniCameraTrans;
    Transform mCamera_quanjingTrans;
    Transform mCamera_zhuTrans;
    Transform mCamera_niaoTrans;
    Transform mCamera_shuTrans;
    Transform mCamera_xunhuanTrans;
    Transform mCamera_lajinTrans;
    
    public void PlayCameraLoopAni(float time = 1)
    {
        if(mAnimator == null)
        {
            return;
        }
        SetAniCameraTrans(mCamera_xunhuanTrans);
        AniCameraPart("XunHuanTrigger",time);
    }

    /// <summary>
    /// 播放摄像机进的动画(name是进角色的名字)
    /// </summary>
    /// <param name="name"></param>
    public void PlayCameraInAni(string name,float time = 1.5f)
    {
        if (mAnimator == null)
        {
            return;
        }
        // Only four role names have triggers. Any other name leaves the cameras untouched.
        string triggerName = name + "_InTrigger";
        switch (triggerName)
        {
            case "1101_InTrigger":
                SetAniCameraTrans(mCamera_quanjingTrans);
                AniCameraPart(triggerName,time);
                // The scene camera is also moved to that role's stored pose from MainSceneDef,
                // indexed 0 to 3 in case order. The Out triggers leave it where it is.
                SetOriginCameraBackUpInfo(0);
                break;
            case "2101_InTrigger":
                SetAniCameraTrans(mCamera_zhuTrans);
                AniCameraPart(triggerName, time);
                SetOriginCameraBackUpInfo(1);
                break;
            case "3101_InTrigger":
                SetAniCameraTrans(mCamera_niaoTrans);
                AniCameraPart(triggerName, time);
                SetOriginCameraBackUpInfo(2);
                break;
            case "4101_InTrigger":
                SetAniCameraTrans(mCamera_shuTrans);
                AniCameraPart(triggerName, time);
                SetOriginCameraBackUpInfo(3);
                break;
        }
    }

    void SetOriginCameraBackUpInfo(int index)
    {
        mCameraTrans.localPosition = SingletonNoMono<MainSceneDef>.Instance.pCamRole[index];
        mCameraTrans.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pCamRota[index];
    }
    /// <summary>
    /// 播放摄像机出的动画(name是出角色的名字)
    /// </summary>
    /// <param name="name"></param>
    public void PlayCameraOutAni(string name, float time = 1.5f)
    {
        if (mAnimator == null)
        {
            return;
        }
        string triggerName = name + "_OutTrigger";
        switch (triggerName)
        {
            case "1101_OutTrigger":
                SetAniCameraTrans(mCamera_quanjingTrans);
                AniCameraPart(triggerName,time);
                break;
            case "2101_OutTrigger":
                SetAniCameraTrans(mCamera_zhuTrans);
                AniCameraPart(triggerName, time);
                break;
            case "3101_OutTrigger":
                SetAniCameraTrans(mCamera_niaoTrans);
                AniCameraPart(triggerName, time);
                break;
            case "4101_OutTrigger":
                SetAniCameraTrans(mCamera_shuTrans);
                AniCameraPart(triggerName, time);
                break;
        }
    }


    void SetAniCameraTrans(Transform parentTrans)
    {
        mAniCameraTrans.parent = parentTrans;
        mAniCameraTrans.localPosition = Vector3.zero;
        // The animated camera sits at the mount's origin, turned 180 degrees about Y, with its
        // scale set to zero.
        mAniCameraTrans.localEulerAngles = new Vector3(0, 180, 0);
        mAniCameraTrans.localScale = Vector3.zero;
    }

    void AniCameraPart(string aniTriggerName, float time)
    {
        SwitchCamera(true);
        mAnimator.SetTrigger(aniTriggerName);
        // The time argument becomes the Animator speed multiplier, so 1.5 plays clips at one and a
        // half times normal speed and larger values finish sooner.
        mAnimator.speed = time;
    }

    private bool mIsRoleCam = false;//摄像机是否是跟着角色的摄像机
    //true:摄像机动画的相机 false：场景摄像机
    void SwitchCamera(bool isRoleCam)
    {
        // The recorded mode lets HideCamera later restore the right camera.
        mIsRoleCam = isRoleCam;
        if (isRoleCam)
        {
            mAnimator.gameObject.SetActive(true);
            pAnicamera.gameObject.SetActive(true);
            mCamera.gameObject.SetActive(false);
        }
        else
        {
            mAnimator.gameObject.SetActive(false);
            pAnicamera.gameObject.SetActive(false);            
            mCamera.gameObject.SetActive(true);
        }
    }


    private bool mIsZoomIn;
    public void PlayCameraZoomIn(float time = 4)
    {
        if (mAnimator == null)
        {
            return;
        }
        // Both transforms become children of this object, so copying local position and angles
        // places the scene camera exactly where the animated camera stopped, with no visible jump
        // at the switch.
        mAnimator.Stop();
        mAniCameraTrans.parent = transform;
        mCameraTrans.localPosition = mAniCameraTrans.localPosition;
        mCameraTrans.localEulerAngles = mAniCameraTrans.localEulerAngles;
        // Because assigning a parent keeps the world pose, the camera stays at the mount's pose
        // when it is moved back under this object and later under the Animator.
        SetAniCameraTrans(mCamera_lajinTrans);
        mAniCameraTrans.parent = transform;
        // The target pose comes from MainSceneDef's per-role arrays, indexed by the current
        // in-game model's role.
        int index = SingletonNoMono<MainSceneDef>.Instance.GetRoleIndex(RCPlayerData.Instance.pInGameModelName);
        Vector3 pos = SingletonNoMono<MainSceneDef>.Instance.pCamRole[index];
        Vector3 angel = SingletonNoMono<MainSceneDef>.Instance.pCamRota[index];

        mAniCameraTrans.parent = mAnimator.transform;
        // Start must be set before StartMove, so that FixedUpdate turns it into Finish once the
        // move and rotation settle.
        mNorCamLinkAniCam = NorCamLinkAniCam.Start;
        SwitchCamera(false);
        StartMove(pos, true, angel, true, time);
    }

    Action<bool> mAction;

    public void SetAction(Action<bool> action)
    {
        mAction = action;
    }

    private enum NorCamLinkAniCam
    {
        None,
        Start,
        Finish
    }

#endregion

    static Dictionary<string, int> mRoleNameDic_ani;
    static Dictionary<string, int> mRoleNameDic_main;

    /// <summary>
    /// Returns the scene camera if its object is active, otherwise the animated camera, whether or
    /// not that one is active.
    /// </summary>
    public UnityEngine.Camera GetActiveCam()
    {
        UnityEngine.Camera tempCam = null;
        if(mCamera.gameObject.activeSelf == true)
        {
            tempCam = mCamera;
        }
        else
        {
            tempCam = mAniCamera;
        }
        return tempCam;
    }
}
