/*
 * Builds a shadow rig for one role under a given parent: an instance of the Shadow_Main prefab,
 * whose child mesh and camera are placed from MainSceneDef's shadow tables at the given index. A
 * role-specific render texture and material are loaded by role id and instantiated. The camera
 * renders into the texture copy, and the material copy shows it on the mesh. Release destroys the
 * rig and both copies.
 */
using UnityEngine;


public class UICharacterShadow
{
    /// <summary>
    /// 当前角色  该阴影物体的展示物体
    /// </summary>
    private Transform mTransform;
    /// <summary>
    /// 角色阴影物体
    /// </summary>
    private Transform mShadowTrans;
    /// <summary>
    /// 角色阴影摄像机
    /// </summary>
    public Transform mShadowCameraTrans;
    /// <summary>
    /// 角色阴影摄像机
    /// </summary>
    private Camera mShadownCamera;
    /// <summary>
    /// 角色阴影Mesh
    /// </summary>
    private MeshRenderer mShadowMesh;
    private RenderTexture mShadowTexture;
    private Material mShadowMaterial;
    public Transform pTransform
    {
        get
        {
            return mTransform;
        }
    }
    /// <summary>
    /// 阴影
    /// </summary>
    public Transform pShadowTrans
    {
        get
        {
            return mShadowTrans;
        }
    }
    /// <summary>
    /// 相关机
    /// </summary>
    public Transform pShadowCameraTrans
    {
        get
        {
            return mShadowCameraTrans;
        }
    }
    /// <summary>
    /// 初始化阴影组件
    /// </summary>
    public bool InitShadow(Transform parent,string roleId,int index)
    {
        // Returns false only when the Shadow_Main prefab is missing; a missing texture or material
        // still yields true.
        bool result = false;

        Object tmpPrefab = Resources.Load("Prefabs/MSHero/Shadow_Main");
        if (tmpPrefab != null)
        {
            GameObject tmpObj = Object.Instantiate(tmpPrefab) as GameObject;
            mTransform = tmpObj.transform;
            mTransform.SetParent(parent);
            mTransform.localPosition = Vector3.zero;
            mTransform.localRotation = Quaternion.identity;
            mTransform.localScale = Vector3.one;

            mShadowTrans = mTransform.FindChild("ShadowObj_Main");
            mShadowMesh = mShadowTrans.GetComponent<MeshRenderer>();
            // index must be 0 to 4, the range of the five-entry shadow tables.
            mShadowTrans.localPosition = SingletonNoMono<MainSceneDef>.Instance.pShadowObjPos[index];
            mShadowTrans.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pShadowObjRota[index];


            mShadowCameraTrans = mTransform.FindChild("ShadowCamera2");
            mShadownCamera = mShadowCameraTrans.GetComponent<Camera>();
            mShadowCameraTrans.localPosition = SingletonNoMono<MainSceneDef>.Instance.pShadowCamPos[index];
            mShadowCameraTrans.localEulerAngles = SingletonNoMono<MainSceneDef>.Instance.pShadowCamRota[index];

            tmpPrefab = Resources.Load("MainSceneShadow/TTMShadow" + roleId);
            if (tmpPrefab != null)
            {
                RenderTexture tmpTT = Object.Instantiate(tmpPrefab) as RenderTexture;
                mShadowTexture = tmpTT;
                mShadownCamera.targetTexture = tmpTT;
            }

            // The material asset name is the texture name plus "m": for roleId "1101" the loads
            // are TTMShadow1101 and TTMShadow1101m.
            tmpPrefab = Resources.Load("MainSceneShadow/TTMShadow" + roleId + "m");
            if (tmpPrefab != null)
            {
                Material tmpMaterial = Object.Instantiate(tmpPrefab) as Material;
                mShadowMaterial = tmpMaterial;
                // The material takes whatever the camera targets at this point: the new texture
                // copy if it loaded, otherwise the camera's existing target.
                tmpMaterial.mainTexture = mShadownCamera.targetTexture;
                mShadowMesh.material = tmpMaterial;
            }
            return true;
        }
        return result;
    }
    //释放阴影
    public void Release()
    {
        // mTransform is used here without a check, so call this only after InitShadow returned
        // true.
        Object.Destroy(mTransform.gameObject);
        if (mShadowTexture != null)
            Object.Destroy(mShadowTexture);
        if (mShadowMaterial != null)
            Object.Destroy(mShadowMaterial);
        mShadowTexture = null;
        mShadowMaterial = null;
        mTransform = null;
        mShadowTrans = null;
        mShadowCameraTrans = null;
        mShadownCamera = null;
        mShadowMesh = null;
    }
}
