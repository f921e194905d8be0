/*
 * Creates the main camera from a prefab on system init, then on each update moves it toward an
 * offset from the local hero and turns it to match the hero's tilt. Position is smoothed in two
 * stages: cached distance, height and width are lerped toward their goals, then mCurrentPos is
 * lerped toward the resulting point. mLastPos records the hero position each frame. The follow
 * methods all dereference mLocalCamera, so OnSystemInit must have created it first.
 */
using UnityEngine;

public class LocalCameraManager : SystemBase
{
    protected LocalCamera mLocalCamera;
    public LocalCamera pLocalCamera { get { return mLocalCamera; } }

    private const string RES_PATH = "Prefabs/Camera/Main Camera/Main Camera";
    private static LocalCameraManager mInstance = null;

    /// <summary>
    /// Created lazily with new on first access, not taken from a scene object.
    /// </summary>
    public static LocalCameraManager Instance
    {
        get
        {
            if (null == mInstance)
                mInstance = new LocalCameraManager();

            return mInstance;
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        // local camera
        ResGameObject res = ObjectLoader.LoadGameObject(RES_PATH, false);
        if (null != res)
        {
            // Instantiate adds a "(Clone)" suffix, so the next lines restore the prefab's name and
            // then attach LocalCamera, whose Init places the camera at the origin.
            GameObject obj = GameObject.Instantiate(res.pPrefab);
            if (null != obj)
            {
                obj.name = res.pPrefab.name;
                mLocalCamera = obj.AddComponent<LocalCamera>();
                mLocalCamera.Init();
            }
            // The loaded resource is released once the instance exists; if loading fails,
            // mLocalCamera stays null.
            res.Destroy();
        }

        // 初始化相机状态
        mLastPos = Vector3.zero;
        mCurrentPos = Vector3.zero;
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);

        // 获取跟踪额目标的位置
        LocalHero target = LocalHeroManager.Instance.pLocalHero;
        // With no hero, the camera keeps its last position and rotation for this frame.
        if (null != target)
        {
            Vector3 pos = target.transform.position;
            Quaternion rot = target.transform.rotation;

            FollowTargetTilted(pos, rot, deltaTime);
        }
    }

    // 分离式跟随
    private void FollowTarget(Vector3 pos, Quaternion rot, float deltaTime)
    {
        Vector3 newPos = pos;
        Vector3 oldPos = mLocalCamera.pCamera.transform.position;

        // 目标相比摄像机的移动距离
        Vector3 deltaPos = newPos - mLastPos;
        // 目标相比移动距离
        float distance = deltaPos.magnitude;

        // 增量化调整相机距离
        mCurrentDistance = Mathf.Lerp(mCurrentDistance, mMaxDistance, deltaTime * mFollowSpeed);

        // 增量化调整相机高度
        mCurrentHeight = Mathf.Lerp(mCurrentHeight, mMaxHeight, deltaTime * mFollowSpeed);

        newPos.z -= mCurrentDistance;
        newPos.y += mCurrentHeight;
        // Zeroing x here and in pos1 keeps the camera on the x = 0 plane wherever the target is
        // sideways.
        newPos.x = 0;

        Vector3 pos1 = mCurrentPos;
        pos1.x = 0;
        pos1 = Vector3.Lerp(pos1, newPos, deltaTime * mFollowSpeed);

        mCurrentPos.x = pos1.x;
        mCurrentPos.y = pos1.y;
        mCurrentPos.z = pos1.z;

        mLocalCamera.pCamera.transform.position = mCurrentPos;

        // 记录情景的位置
        mLastPos = pos;
    }

    // 分离式跟随
    private void FollowTargetTilted(Vector3 pos, Quaternion rot, float deltaTime)
    {
        Vector3 newPos = pos;
        Vector3 oldPos = mLocalCamera.pCamera.transform.position;

        // 目标相比摄像机的移动距离
        Vector3 deltaPos = newPos - mLastPos;
        // 目标相比移动距离
        float distance = deltaPos.magnitude;

        // GetZAngle, in degrees, splits mMaxHeight between height and sideways offset. At 0 the
        // height goal is 3 and the width goal is GetXHorizontal; at 90 the height goal is 0 and
        // the width goal is GetXHorizontal - 3.
        float playerAngle = LocalHeroManager.Instance.pLocalHero.GetZAngle;

        // 增量化调整相机距离
        mCurrentDistance = Mathf.Lerp(mCurrentDistance, mMaxDistance, deltaTime * mFollowSpeed);

        // 增量化调整相机高度
        mCurrentHeight = Mathf.Lerp(mCurrentHeight, mMaxHeight * Mathf.Cos(Mathf.Deg2Rad*playerAngle), deltaTime * mFollowSpeed);
        // 增量化调整相机宽度
        mCurrentWidth = Mathf.Lerp(mCurrentWidth, LocalHeroManager.Instance.pLocalHero.GetXHorizontal - mMaxHeight * Mathf.Sin(Mathf.Deg2Rad * playerAngle), deltaTime * mFollowSpeed);

        newPos.z -= mCurrentDistance;
        newPos.y += mCurrentHeight;
        // Unlike the other variants, x follows the smoothed width instead of being zeroed.
        newPos.x = mCurrentWidth;

        Vector3 pos1 = mCurrentPos;
        // The factor deltaTime * mFollowSpeed closes a share of the gap each frame: at 0.02 s and
        // speed 5 it is 0.1, so 10% of the remaining distance. Lerp clamps the factor to 1, so a
        // frame of 0.2 s or longer snaps straight to the goal.
        pos1 = Vector3.Lerp(pos1, newPos, deltaTime * mFollowSpeed);
        mCurrentPos.x = pos1.x;
        mCurrentPos.y = pos1.y;
        mCurrentPos.z = pos1.z;
        
        mLocalCamera.pCamera.transform.position = mCurrentPos;

        AngleAdjustment();

        // 记录情景的位置
        mLastPos = pos;
    }

    private void AngleAdjustment()
    {
        float slopeAngle  = 0.0f;
        float playerAngle = LocalHeroManager.Instance.pLocalHero.GetZAngle;
        float angleToDown = Mathf.Acos(Vector3.Dot(Vector3.down, LocalHeroManager.Instance.pLocalHero.pGroundNormal))*Mathf.Rad2Deg;
        float angleToUp = Mathf.Acos(Vector3.Dot(Vector3.up, LocalHeroManager.Instance.pLocalHero.pGroundNormal)) * Mathf.Rad2Deg;;
        // slopeAngle is the smaller of the normal's angles to up and to down, so it lies in 0..90
        // degrees whichever way the normal faces. Flat ground with normal (0,1,0) gives 0.
        if (angleToDown >= angleToUp)
        {
            slopeAngle = angleToUp;
        }
        else if (angleToDown < angleToUp)
        {
            slopeAngle = angleToDown;
        }

        // Pitch and yaw share mAngle by the cos and sin of the hero angle, and roll is the hero
        // angle minus a third of the slope. A hero angle of 0 on a 30-degree slope gives (28, 0,
        // -10).
        mLocalCamera.pCamera.transform.rotation = Quaternion.Euler(mAngle * Mathf.Cos(Mathf.Deg2Rad * playerAngle), mAngle * Mathf.Sin(Mathf.Deg2Rad * playerAngle),
            playerAngle-slopeAngle/3.0f);
    }



    // 分离式跟随
    private void FollowTargetReverse(Vector3 pos, Quaternion rot, float deltaTime)
    {
        Vector3 newPos = pos;
        Vector3 oldPos = mLocalCamera.pCamera.transform.position;

        // 目标相比摄像机的移动距离
        Vector3 deltaPos = newPos - mLastPos;
        // 目标相比移动距离
        float distance = deltaPos.magnitude;

        // 增量化调整相机距离
        mCurrentDistance = Mathf.Lerp(mCurrentDistance, mMaxDistance, deltaTime * mFollowSpeed);

        // 增量化调整相机高度
        mCurrentHeight = Mathf.Lerp(mCurrentHeight, -mMaxHeight, deltaTime * mFollowSpeed);

        // Same as FollowTarget, except the height goal is -mMaxHeight, so the camera settles below
        // the target.
        newPos.z -= mCurrentDistance;
        newPos.y += mCurrentHeight;
        newPos.x = 0;

        Vector3 pos1 = mCurrentPos;
        pos1.x = 0;
        pos1 = Vector3.Lerp(pos1, newPos, deltaTime * mFollowSpeed);

        mCurrentPos.x = pos1.x;
        mCurrentPos.y = pos1.y;
        mCurrentPos.z = pos1.z;

        mLocalCamera.pCamera.transform.position = mCurrentPos;

        // 记录情景的位置
        mLastPos = pos;
    }



    private void SmoolthTarget(Transform target, float deltaTime)
    {
        if (null == target)
            return;

        // Height and yaw are damped separately toward the target's. The camera is then placed
        // distance units behind along the damped yaw and turned to face the target.
        wantedRotationAngle = target.eulerAngles.y;
        wantedHeight = target.position.y + height;

        currentRotationAngle = mLocalCamera.transform.eulerAngles.y;
        currentHeight = mLocalCamera.transform.position.y;

        // LerpAngle wraps through 360, so moving from 350 to 10 degrees turns 20 degrees rather
        // than 340.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * deltaTime);

        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        mLocalCamera.transform.position = target.position;
        // With yaw 0 and distance 10, this puts the camera at the target minus (0, 0, 10) before
        // its height is replaced.
        mLocalCamera.transform.position -= currentRotation * Vector3.forward * distance;

        currentPos = mLocalCamera.transform.position;
        currentPos.y = currentHeight;
        mLocalCamera.transform.position = currentPos;

        mLocalCamera.transform.LookAt(target);
    }

    float mFollowSpeed = 5.0f;

    float mCurrentDistance;
    float mCurrentHeight;
    float mCurrentWidth;

    float mAngle = 28.0f;

    // XY跟随距离
    float mMaxDistance = 5.0f;
    // Z跟随高度
    float mMaxHeight = 3.0f;
    // H跟随宽度
    float mMaxWidth = 3.0f;
    float mCurrentRotation = 180;

    Vector3 mLastPos = Vector3.zero;
    Vector3 mCurrentPos = Vector3.zero;

    float distance = 10.0f;
    float height = 5.0f;
    float heightDamping = 2.0f;
    float rotationDamping = 3.0f;

    float wantedRotationAngle;
    float wantedHeight;

    float currentRotationAngle;
    float currentHeight;

    Quaternion currentRotation;
    Vector3 currentPos;
}
