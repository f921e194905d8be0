// Stand-in for PoolManager (not available on this machine): the named pools PoolManager.Pools and their dictionaries.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The live SpawnPools by poolName; a pool adds itself when it wakes and leaves when destroyed.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();
        bool m_Hooked;

        public SpawnPool Create(string poolName, GameObject owner)
        {
            if (ContainsKey(poolName)) { Debug.Log("PoolManager: pool " + poolName + " exists already"); return null; }
            SpawnPool.s_NextName = poolName;
            try { return owner.AddComponent<SpawnPool>(); }
            finally { SpawnPool.s_NextName = null; }
        }

        internal bool ContainsKey(string poolName) { return TryGetValue(poolName, out SpawnPool pool); }
        public bool TryGetValue(string poolName, out SpawnPool spawnPool)
        {
            if (poolName != null && m_Pools.TryGetValue(poolName, out spawnPool) && spawnPool != null) return true;
            spawnPool = null;
            return false;
        }

        internal void Add(SpawnPool pool)
        {
            if (!m_Hooked) { m_Hooked = true; PlayerLoop.OnReset += () => m_Pools.Clear(); }
            if (ContainsKey(pool.poolName)) { Debug.LogError("PoolManager: pool " + pool.poolName + " exists already"); return; }
            m_Pools[pool.poolName] = pool;
        }
        internal void Remove(SpawnPool pool)
        {
            if (pool.poolName != null && m_Pools.TryGetValue(pool.poolName, out SpawnPool found) && ReferenceEquals(found, pool)) m_Pools.Remove(pool.poolName);
        }
    }

    /// <summary>The prefabs of one SpawnPool by name.</summary>
    public class PrefabsDict
    {
        readonly Dictionary<string, Transform> m_Prefabs = new Dictionary<string, Transform>();

        internal bool TryGetValue(string prefabName, out Transform prefab)
        {
            if (prefabName != null && m_Prefabs.TryGetValue(prefabName, out prefab)) return true;
            prefab = null;
            return false;
        }

        internal void Add(string prefabName, Transform prefab) { m_Prefabs[prefabName] = prefab; }
        internal void Clear() { m_Prefabs.Clear(); }
    }
}
