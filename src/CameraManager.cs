using UnityEngine;

/// <summary>
/// The older framework's camera: one main camera that follows the running role of RoleService.
/// </summary>
public class CameraManager
{
    private static CameraManager mInstance = null;

    public static CameraManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CameraManager();
            }
            return mInstance;
        }
    }

    private MainCamera mMainCamera;

    /// <summary>
    /// The main camera, made on first use (and again after a scene change took it away).
    /// </summary>
    public MainCamera pMainCamera
    {
        get
        {
            if (mMainCamera == null)
            {
                GameObject obj = new GameObject("Main Camera");
                obj.AddComponent<Camera>();
                mMainCamera = obj.AddComponent<MainCamera>();
            }
            return mMainCamera;
        }
    }

    /// <summary>
    /// The main camera's logic: it keeps behind and above the role it follows.
    /// </summary>
    public class MainCamera : MonoBehaviour
    {
        private static readonly Vector3 FOLLOW_OFFSET = new Vector3(0f, 5f, -10f);

        private Transform mTarget;

        public Camera pCamera
        {
            get { return GetComponent<Camera>(); }
        }

        /// <summary>
        /// Follows the running role again (after the roles changed) and jumps to it.
        /// </summary>
        public void ReActiveCurrentLogic()
        {
            DataTable.Role role = RoleService.Instance.GetRunningRole();
            mTarget = role != null ? role.transform : null;
            LateUpdate();
        }

        void LateUpdate()
        {
            if (mTarget != null)
            {
                transform.position = mTarget.position + FOLLOW_OFFSET;
            }
        }
    }
}
