/*
 * Creates and updates the single hero: OnSystemInit loads the LocalPoint prefab, instantiates it,
 * attaches LocalHero and calls its Init, and OnSystemUpdate forwards each frame to the hero's
 * OnUpdate.
 */
using UnityEngine;

/// <summary>
/// 本地英雄管理类【进化版Local基础类】
/// </summary>
public class LocalHeroManager : SystemBase
{
    private const string RES_PATH = "Prefabs/MyLocal/LocalPoint";
    private LocalHero mLocalHero;
    public LocalHeroManager()
    {
    }

    private static LocalHeroManager mInstance = null;
    public LocalHero pLocalHero { get { return mLocalHero; } }
    public static LocalHeroManager Instance
    {
        get
        {
            // Created on first access and kept afterwards.
            if (mInstance==null)
            {
                mInstance = new LocalHeroManager();
            }
            return mInstance;
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        ResGameObject tmpLocalHeroRes = ObjectLoader.LoadGameObject(RES_PATH, false);
        if (tmpLocalHeroRes != null)
        {
            GameObject tmpChild = Object.Instantiate<GameObject>(tmpLocalHeroRes.pPrefab);
            if (null != tmpChild)
            {
                tmpChild.name = tmpLocalHeroRes.pPrefab.name;
                mLocalHero = tmpChild.AddComponent<LocalHero>();
                mLocalHero.Init();
            }
            // The loaded resource is destroyed even if instantiating returned null.
            tmpLocalHeroRes.Destroy();
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        // Requires init to have created the hero; if the prefab did not load, mLocalHero is null
        // here.
        mLocalHero.OnUpdate(deltaTime);
    }

}
