// Stand-in for PoolManager (not available on this machine): the named pools PoolManager.Pools and their dictionaries.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The live SpawnPools by poolName; a pool adds itself when it wakes and leaves when destroyed.</summary>
    public class SpawnPoolsDict : IEnumerable<KeyValuePair<string, SpawnPool>>
    {
        readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();
        bool m_Hooked;

        /// <summary>A new GameObject "&lt;poolName&gt;Pool" carrying a new SpawnPool.</summary>
        public SpawnPool Create(string poolName)
        {
            var owner = new GameObject(poolName + "Pool");
            return Create(poolName, owner);
        }
        public SpawnPool Create(string poolName, GameObject owner)
        {
            if (!AssertPoolDoesNotExist(poolName)) return null;
            SpawnPool.s_NextName = poolName;
            try { return owner.AddComponent<SpawnPool>(); }
            finally { SpawnPool.s_NextName = null; }
        }
        public bool AssertPoolDoesNotExist(string poolName)
        {
            if (!ContainsKey(poolName)) return true;
            Debug.Log("PoolManager: A pool with the name '" + poolName + "' already exists.");
            return false;
        }

        public SpawnPool this[string key]
        {
            get
            {
                if (TryGetValue(key, out SpawnPool pool)) return pool;
                throw new KeyNotFoundException("A Pool with the name '" + key + "' not found. \nPools=" + ToString());
            }
        }
        public bool ContainsKey(string poolName) { return TryGetValue(poolName, out SpawnPool pool); }
        public bool ContainsValue(SpawnPool pool) { return pool != null && m_Pools.ContainsValue(pool); }
        public bool TryGetValue(string poolName, out SpawnPool spawnPool)
        {
            if (poolName != null && m_Pools.TryGetValue(poolName, out spawnPool) && spawnPool != null) return true;
            spawnPool = null;
            return false;
        }
        public int Count { get { return m_Pools.Count; } }
        public ICollection<string> Keys { get { return m_Pools.Keys; } }
        public ICollection<SpawnPool> Values { get { return m_Pools.Values; } }

        public bool Destroy(string poolName)
        {
            if (!m_Pools.TryGetValue(poolName, out SpawnPool pool)) return false;
            Object.Destroy(pool.gameObject);
            return true;
        }
        public void DestroyAll()
        {
            foreach (SpawnPool pool in new List<SpawnPool>(m_Pools.Values)) if (pool != null) Object.Destroy(pool.gameObject);
        }

        internal void Add(SpawnPool pool)
        {
            if (!m_Hooked) { m_Hooked = true; PlayerLoop.OnReset += () => m_Pools.Clear(); }
            if (ContainsKey(pool.poolName)) { Debug.LogError("PoolManager: A pool with the name '" + pool.poolName + "' already exists."); return; }
            m_Pools[pool.poolName] = pool;
        }
        internal void Remove(SpawnPool pool)
        {
            if (pool.poolName != null && m_Pools.TryGetValue(pool.poolName, out SpawnPool found) && ReferenceEquals(found, pool)) m_Pools.Remove(pool.poolName);
        }

        public override string ToString() { return "[" + string.Join(", ", m_Pools.Keys) + "]"; }
        public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator() { return m_Pools.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The prefabs of one SpawnPool by name.</summary>
    public class PrefabsDict : IEnumerable<KeyValuePair<string, Transform>>
    {
        readonly Dictionary<string, Transform> m_Prefabs = new Dictionary<string, Transform>();

        public Transform this[string key]
        {
            get
            {
                if (m_Prefabs.TryGetValue(key, out Transform prefab)) return prefab;
                throw new KeyNotFoundException("A Prefab with the name '" + key + "' not found. \nPrefabs=" + ToString());
            }
        }
        public bool ContainsKey(string prefabName) { return prefabName != null && m_Prefabs.ContainsKey(prefabName); }
        public bool ContainsValue(Transform prefab) { return m_Prefabs.ContainsValue(prefab); }
        public bool TryGetValue(string prefabName, out Transform prefab)
        {
            if (prefabName != null && m_Prefabs.TryGetValue(prefabName, out prefab)) return true;
            prefab = null;
            return false;
        }
        public int Count { get { return m_Prefabs.Count; } }
        public ICollection<string> Keys { get { return m_Prefabs.Keys; } }
        public ICollection<Transform> Values { get { return m_Prefabs.Values; } }

        internal void _Add(string prefabName, Transform prefab) { m_Prefabs[prefabName] = prefab; }
        internal bool _Remove(string prefabName) { return m_Prefabs.Remove(prefabName); }
        internal void _Clear() { m_Prefabs.Clear(); }

        public override string ToString() { return "[" + string.Join(", ", m_Prefabs.Keys) + "]"; }
        public IEnumerator<KeyValuePair<string, Transform>> GetEnumerator() { return m_Prefabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
