/*
 * Hands out pooled instances for props, roads, effects, UI, audio and Pool1, registering a prefab
 * with its pool the first time a name is asked for. Each Spawn method first asks its cached
 * SpawnPool for an instance by name. When that gives back null, it loads the prefab through
 * ObjectLoader, wraps it in a PrefabPool via PoolsManager, adds it under the same name and takes
 * an instance from there. Loaded resources stay in mResList until ClearRes destroys them on level
 * unload or system destroy. The pool references are cached by CreatePool at system init and after
 * each level load, and spawning relies on that having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSpawnManager : SystemBase
{
    #region 池名
    /// <summary>
    /// Names of the pools looked up in PoolsManager; the same string is passed when registering and
    /// fetching prefabs, so each must name a pool PoolsManager can find.
    /// </summary>
    public const string PropPool   = "Prop";
    public const string RoadPool   = "Road";
    public const string EffectPool = "Effect";
    public const string Pool1 = "Pool1";
    public const string Pool2 = "Pool2";
    public const string Pool3 = "Pool3";
    public const string UIPool = "UI";
    public const string AudioPool = "Audio";
    #endregion

    #region 池
    /// <summary>
    /// Set by CreatePool from PoolsManager by name; null until then.
    /// </summary>
    private PathologicalGames.SpawnPool mPropPool;
    private PathologicalGames.SpawnPool mRoadPool;
    private PathologicalGames.SpawnPool mEffectPool;
    private PathologicalGames.SpawnPool mPool1;
    private PathologicalGames.SpawnPool mPool2;
    private PathologicalGames.SpawnPool mPool3;
    private PathologicalGames.SpawnPool mUIPool;
    private PathologicalGames.SpawnPool mAudioPool;
    #endregion

    #region 资源管理
    /// <summary>
    /// Resources loaded for newly registered prefabs, recorded so ClearRes can destroy them; one
    /// entry is added per prefab registration in the Prop, Road, Effect, Pool1 and UI paths.
    /// </summary>
    private List<ResObject> mResList = new List<ResObject>();
    #endregion

    #region 单列
    private static object mLock        = new object();
    private static GameSpawnManager mInstance = null;

    /// <summary>
    /// Lazily creates the single instance on first access; the lock keeps two threads from each
    /// creating one.
    /// </summary>
    public static GameSpawnManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameSpawnManager();
                }
                return mInstance;
            }
        }
    }
    #endregion

    #region 对象池
    protected override void OnInit()
    {
        base.OnInit();
    }

    #region Prop
    /// <summary>
    /// Returns an instance of the prefab registered as name in the Prop pool, registering it from
    /// path on first use; maxCount is handed to CreatePrefabItem. Returns null when path is null or
    /// when loading or registration fails.
    /// </summary>
    public Transform SpawnProp(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            /**
             * 现将池，和预制的名字锁定。
             * 如果这个池中size不足且cullAbove满足size上限时，新的对象则无法实例化。
             * 若需要实例化超过size上限时，就需要修改Spawn(prefab,Vector3,Quaternion,Transform,bool name)额外指定name。
             * 此种方式原始上已经产生数量，但是找了替换方案，当然也可以用这种。
             * 防止出现list越界的情况
             */
            string specName = name;
            // The name is the pool key: once a prefab is registered under it, later calls reuse
            // that prefab even if they pass a different path.
            trans = mPropPool.Spawn(specName);

            // Null here is taken to mean the name has not been registered in this pool yet.
            if (null == trans)
            {
                ResGameObject resGo = ObjectLoader.LoadGameObject(path, false);

                if (null != resGo)
                {
                    // 动态创建对象池
                    PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                    if (null != prefab)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(PropPool, prefab, specName);

                        // Recorded so ClearRes destroys it on level unload or system destroy.
                        mResList.Add(resGo);

                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(PropPool, specName);

                        // Called only after the instance has been taken from the newly registered
                        // prefab.
                        resGo.ReleaseGameObject();
                    }
                    else
                    {
                        // When no PrefabPool could be built, the loaded resource is destroyed at
                        // once and null is returned.
                        resGo.Destroy();
                    }
                }
            }
        }

        return trans;
    }

    public void DespawnProp(Transform trans)
    {
        // Both null checks make this do nothing for a null argument or before CreatePool has
        // cached the pool.
        if ((null != trans) && (null != mPropPool))
        {
            mPropPool.Despawn(trans);
        }
    }

    public void DespawnProp(GameObject go)
    {
        if ((null != go) && (null != mPropPool))
        {
            mPropPool.Despawn(go.transform);
        }
    }
    #endregion

    #region Road
    /// <summary>
    /// Same register-on-miss steps as SpawnProp, against the Road pool under the RoadPool name.
    /// </summary>
    public Transform SpawnRoad(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            /**
             * 现将池，和预制的名字锁定。
             * 如果这个池中size不足且cullAbove满足size上限时，新的对象则无法实例化。
             * 若需要实例化超过size上限时，就需要修改Spawn(prefab,Vector3,Quaternion,Transform,bool name)额外指定name。
             * 此种方式原始上已经产生数量，但是找了替换方案，当然也可以用这种。
             * 防止出现list越界的情况
             */
            string specName = name;
            trans = mRoadPool.Spawn(specName);

            if (null == trans)
            {
                ResGameObject resGo = ObjectLoader.LoadGameObject(path, false);

                if (null != resGo)
                {
                    // 动态创建对象池
                    PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                    if (null != prefab)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(RoadPool, prefab, specName);

                        mResList.Add(resGo);

                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(RoadPool, specName);

                        resGo.ReleaseGameObject();
                    }
                    else
                    {
                        resGo.Destroy();
                    }
                }
            }
        }

        return trans;
    }

    public void DespawnRoad(Transform trans)
    {
        if ((null != trans) && (null != mRoadPool))
        {
            mRoadPool.Despawn(trans);
        }
    }

    public void DespawnRoad(GameObject go)
    {
        if ((null != go) && (null != mRoadPool))
        {
            mRoadPool.Despawn(go.transform);
        }
    }
    #endregion

    #region Effect
    /// <summary>
    /// Spawns from Prefabs/Effects/&lt;name&gt; and moves the result to pos; for example, name
    /// "Spark" loads Prefabs/Effects/Spark with maxCount 1. The position is set only when an
    /// instance came back.
    /// </summary>
    public Transform SpawnEffect_Pos(string name,Vector3 pos)
    {
        Transform trans = SpawnEffect(name, "Prefabs/Effects/" + name, 1);
        if (null != trans)
        {
            trans.position = pos;
        }
        return trans;
    }

    public Transform SpawnEffect(string name)
    {
        return SpawnEffect(name, "Prefabs/Effects/" + name, 1);
    }

    /// <summary>
    /// Same register-on-miss flow as SpawnProp, against the Effect pool; the two shorter overloads
    /// build path from the name.
    /// </summary>
    public Transform SpawnEffect(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            string specName = name;
            trans           = mEffectPool.Spawn(specName);

            if (null == trans)
            {
                ResGameObject resGo = ObjectLoader.LoadGameObject(path, false);

                if (null != resGo)
                {
                    PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                    if (null != prefab)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(EffectPool, prefab, specName);

                        mResList.Add(resGo);

                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(EffectPool, specName);

                        resGo.ReleaseGameObject();
                    }
                    else
                    {
                        resGo.Destroy();
                    }
                }
            }
        }

        return trans;
    }

    public void DespawnEffect(Transform trans)
    {
        if ((null != trans) && (null != mEffectPool))
        {
            mEffectPool.Despawn(trans);
        }
    }

    public void DespawnEffect(GameObject go)
    {
        if ((null != go) && (null != mEffectPool))
        {
            mEffectPool.Despawn(go.transform);
        }
    }
    #endregion

    #region Pool1
    /// <summary>
    /// Same register-on-miss steps as SpawnProp, for Pool1.
    /// </summary>
    public Transform SpawnPool1(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            /**
             * 现将池，和预制的名字锁定。
             * 如果这个池中size不足且cullAbove满足size上限时，新的对象则无法实例化。
             * 若需要实例化超过size上限时，就需要修改Spawn(prefab,Vector3,Quaternion,Transform,bool name)额外指定name。
             * 此种方式原始上已经产生数量，但是找了替换方案，当然也可以用这种。
             * 防止出现list越界的情况
             */
            string specName = name;
            trans = mPool1.Spawn(specName);

            if (null == trans)
            {
                ResGameObject resGo = ObjectLoader.LoadGameObject(path, false);

                if (null != resGo)
                {
                    // 动态创建对象池
                    PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                    if (null != prefab)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(Pool1, prefab, specName);

                        mResList.Add(resGo);

                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(Pool1, specName);

                        resGo.ReleaseGameObject();
                    }
                    else
                    {
                        resGo.Destroy();
                    }
                }
            }
        }

        return trans;
    }

    public void DespawnPool1(Transform trans)
    {
        if (null != trans)
        {
            mPool1.Despawn(trans);
        }
    }

    public void DespawnPool1(GameObject go)
    {
        if (null != go)
        {
            mPool1.Despawn(go.transform);
        }
    }

    #endregion

    #region UI
    /// <summary>
    /// Same register-on-miss flow, for the UI pool.
    /// </summary>
    public Transform SpawnUI(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            string specName = name;
            trans = mUIPool.Spawn(specName);

            if (null == trans)
            {
                ResGameObject resGo = ObjectLoader.LoadGameObject(path, false);

                if (null != resGo)
                {
                    PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                    if (null != prefab)
                    {
                        MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(UIPool, prefab, specName);

                        mResList.Add(resGo);

                        trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(UIPool, specName);

                        resGo.ReleaseGameObject();
                    }
                    else
                    {
                        resGo.Destroy();
                    }
                }
            }
        }

        return trans;
    }

    public void DespawnUI(Transform trans)
    {
        if ((null != trans) && (null != mUIPool))
        {
            mUIPool.Despawn(trans);
        }
    }

    public void DespawnUI(GameObject go)
    {
        if ((null != go) && (null != mUIPool))
        {
            mUIPool.Despawn(go.transform);
        }
    }
    #endregion

    #region Audio
    /// <summary>
    /// Audio variant: path is only checked for null, and on a pool miss the clip is loaded from
    /// Resources at Audio/&lt;name&gt; rather than from path.
    /// </summary>
    public Transform SpawnAudio(string name, string path, int maxCount = 1)
    {
        Transform trans = null;

        if (null != path)
        {
            string specName = name;
            trans = mAudioPool.Spawn(specName);

            if (null == trans)
            {
				// For name "Click" this loads Audio/Click; a missing clip logs an error and
				// returns null before any object is created.
				AudioClip clip = Resources.Load<AudioClip>(string.Format("Audio/{0}", name));
                if (null == clip)
				{
					Debug.LogError("没有这个声音");
					return null;
				}

				// Builds a prefab by hand instead of loading one: a new GameObject named after
				// name that carries the clip.
				ResGameObject resGo = new ResGameObject();
				resGo.pPrefab = new GameObject(name);
				resGo.pGameObject = new GameObject(name);

				// The AudioSource starts disabled with the clip assigned, so spawned copies carry
				// the clip without playing it on their own.
				AudioSource au = resGo.pPrefab.AddComponent<AudioSource>();
				au.enabled = false;
				au.clip = clip;

                PathologicalGames.PrefabPool prefab = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(resGo.pPrefab.transform, maxCount);

                if (null != prefab)
                {
                    MonoSingleton<PoolsManager>.Instance.AddPrefabToPool(AudioPool, prefab, specName);

                    trans = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool(AudioPool, specName);

                    resGo.ReleaseGameObject();
                }
                else
                {
                    resGo.Destroy();
                }
            }
        }

        return trans;
    }

    public void DespawnAudio(Transform trans)
    {
        if ((null != trans) && (null != mAudioPool))
        {
            mAudioPool.Despawn(trans);
        }
    }

    public void DespawnAudio(GameObject go)
    {
        if ((null != go) && (null != mAudioPool))
        {
            mAudioPool.Despawn(go.transform);
        }
    }
    #endregion

    #endregion

    #region 方法

    /// <summary>
    /// Looks up each pool by its name constant and caches the reference for the Spawn and Despawn
    /// methods.
    /// </summary>
    void CreatePool()
    {
        mPropPool   = MonoSingleton<PoolsManager>.Instance.GetPoolByName(PropPool);
        mRoadPool   = MonoSingleton<PoolsManager>.Instance.GetPoolByName(RoadPool);
        mEffectPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName(EffectPool);
        mPool1      = MonoSingleton<PoolsManager>.Instance.GetPoolByName(Pool1);
        mUIPool     = MonoSingleton<PoolsManager>.Instance.GetPoolByName(UIPool);
        mAudioPool  = MonoSingleton<PoolsManager>.Instance.GetPoolByName(AudioPool);

    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        CreatePool();
    }

    /// <summary>
    /// Fetching again after each level load replaces the references taken for the previous level.
    /// </summary>
    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);

        CreatePool();
    }

    /// <summary>
    /// Loaded resources are destroyed before the level goes away; pooled instances are not
    /// despawned here.
    /// </summary>
    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();

        ClearRes();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();

        ClearRes();
    }

    // 释放资源
    public void ClearRes()
    {
        // Destroys every recorded resource, then empties the list, so a second call does nothing.
        if ((null != mResList) && (mResList.Count > 0))
        {
            for (int i = 0; i < mResList.Count; ++i)
            {
                mResList[i].Destroy();
            }

            mResList.Clear();
        }
    }
    #endregion
}
