using UnityEngine;

/// <summary>
/// 3D models shown in a UI raw image: a camera standing apart from the scene renders the models
/// added before it into a render texture, which the raw image shows.
/// </summary>
public class RenderIdleUnit
{
    /// <summary>
    /// The unit's camera and the texture it renders into.
    /// </summary>
    public class RenderTexObj
    {
        private Camera mCamera;
        private RenderTexture mRenderTexture;

        public RenderTexObj(Transform parent)
        {
            GameObject camObj = new GameObject("Camera");
            camObj.transform.SetParent(parent, false);
            camObj.transform.localPosition = new Vector3(0, 0, -10);
            mCamera = camObj.AddComponent<Camera>();
            mCamera.orthographic = true;
            mCamera.clearFlags = CameraClearFlags.SolidColor;
            mCamera.backgroundColor = Color.clear;
            mRenderTexture = new RenderTexture(512, 512, 24);
            mRenderTexture.Create();
            mCamera.targetTexture = mRenderTexture;
        }

        public float pCameraOrthographicSize
        {
            get { return mCamera.orthographicSize; }
            set { mCamera.orthographicSize = value; }
        }

        public Texture pRenderTexture
        {
            get { return mRenderTexture; }
        }

        public void Release()
        {
            mCamera.targetTexture = null;
            mRenderTexture.Release();
        }
    }

    private static int mUnitCount;

    private UIRawImage mRawImage;
    private GameObject mObjRoot;
    private Transform mTransIdles;
    private RenderTexObj mRenderTexObj;
    private Transform mIdleTrans;
    private Animator mAnimator;

    public RenderTexObj pRenderTexObj { get { return mRenderTexObj; } }
    /// <summary>
    /// The model added last.
    /// </summary>
    public Transform pIdleTrans { get { return mIdleTrans; } }
    public Animator pAnimator { get { return mAnimator; } }

    public RenderIdleUnit(UIRawImage rawImage)
    {
        mRawImage = rawImage;
        mObjRoot = new GameObject("RenderIdleUnit");
        // Every unit stands on its own spot far below the scene, so no camera sees another's models.
        mObjRoot.transform.position = new Vector3(0, -1000, 100 * mUnitCount++);
        mRenderTexObj = new RenderTexObj(mObjRoot.transform);
        mTransIdles = new GameObject("Idles").transform;
        mTransIdles.SetParent(mObjRoot.transform, false);
        mRawImage.SetTexture(mRenderTexObj.pRenderTexture);
    }

    /// <summary>
    /// Removes the models shown so far; the next ones stand at height posY before the camera.
    /// </summary>
    public void ClearIdles(float posY)
    {
        for (int i = mTransIdles.childCount - 1; i >= 0; i--)
        {
            Transform idle = mTransIdles.GetChild(i);
            idle.SetParent(null);
            Object.Destroy(idle.gameObject);
        }
        mTransIdles.localPosition = new Vector3(0, posY, 0);
        mIdleTrans = null;
        mAnimator = null;
    }

    /// <summary>
    /// Adds model id (prefab pathFormat with the id) at pos and gives back its animator.
    /// </summary>
    public Animator AddIdle(int id, Vector3 pos, string pathFormat)
    {
        GameObject obj = Object.Instantiate(Resources.Load(string.Format(pathFormat, id))) as GameObject;
        obj.name = id.ToString();
        obj.transform.SetParent(mTransIdles, false);
        obj.transform.localPosition = pos;
        mIdleTrans = obj.transform;
        mAnimator = obj.GetComponent<Animator>();
        return mAnimator;
    }

    /// <summary>
    /// Frees the texture and the models; the unit is not used again.
    /// </summary>
    public void ReleaseSourse()
    {
        mRenderTexObj.Release();
        mRawImage.SetTexture(null);
        Object.Destroy(mObjRoot);
    }
}
