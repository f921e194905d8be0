/*
 * Loads the Path2 prefab once, instantiates it with a LocalPath component and runs its Init so
 * start points are ready before the hero spawns; the singleton gives other systems the path
 * through pLocalPaht.
 */
using UnityEngine;
using System;

public class LocalPathManager : SystemBase
{
    private LocalPath mLocalPath;
    private static LocalPathManager mInstance = null;
    public LocalPathManager()
    {
    }
    private static string RES_PATH = "Prefabs/MyLocal/Path2";
    public LocalPath pLocalPaht
    {
        get
        {
            return mLocalPath;
        }
    }
    public static LocalPathManager Instance
    {
        get

        {
            if (mInstance == null)
            {
                mInstance = new LocalPathManager();
            }
            return mInstance;
        }
    }
    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        ResGameObject tmpLocalPathRes = ObjectLoader.LoadGameObject(RES_PATH, false);
        if (tmpLocalPathRes != null)
        {
            GameObject tmpChild = UnityEngine.Object.Instantiate<GameObject>(tmpLocalPathRes.pPrefab);
            if (null != tmpChild)
            {
                tmpChild.name = tmpLocalPathRes.pPrefab.name;
                mLocalPath = tmpChild.AddComponent<LocalPath>();
                mLocalPath.Init();
            }
            // The loaded resource is released whether or not the copy was created.
            tmpLocalPathRes.Destroy();
        }
    }


    /// <summary>
    /// Adds nothing to the base per-frame update.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
    }
}
