using PathologicalGames;
using UnityEngine;

/// <summary>
/// Owns the named spawn pools (children of its own object, so they go with it) and registers
/// loaded prefabs in them under the name they are spawned by.
/// </summary>
public class PoolsManager : MonoSingleton<PoolsManager>
{
    /// <summary>
    /// The pool of that name, made on first ask.
    /// </summary>
    public SpawnPool GetPoolByName(string poolName)
    {
        SpawnPool pool;
        if (PoolManager.Pools.TryGetValue(poolName, out pool))
        {
            return pool;
        }
        GameObject go = new GameObject(poolName + "Pool");
        go.transform.parent = transform;
        return PoolManager.Pools.Create(poolName, go);
    }

    /// <summary>
    /// A prefab pool for prefab that preloads maxCount instances when it is added to a pool.
    /// </summary>
    public PrefabPool CreatePrefabItem(Transform prefab, int maxCount)
    {
        if (prefab == null)
        {
            return null;
        }
        PrefabPool prefabPool = new PrefabPool(prefab);
        prefabPool.preloadAmount = maxCount;
        return prefabPool;
    }

    /// <summary>
    /// Adds the prefab pool to the named pool; its prefab is registered under name.
    /// </summary>
    public void AddPrefabToPool(string poolName, PrefabPool prefabPool, string name)
    {
        prefabPool.prefab.name = name;
        GetPoolByName(poolName).CreatePrefabPool(prefabPool);
    }

    /// <summary>
    /// Spawns the prefab registered under name; null when the pool has none.
    /// </summary>
    public Transform GetPrefabFromPool(string poolName, string name)
    {
        return GetPoolByName(poolName).Spawn(name);
    }
}
