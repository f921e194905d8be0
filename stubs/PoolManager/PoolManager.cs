// Stand-in for PoolManager (not available on this machine): the named pools PoolManager.Pools.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The live SpawnPools by name.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();

        /// <summary>Makes a pool of that name on owner.</summary>
        public SpawnPool Create(string poolName, GameObject owner)
        {
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            m_Pools[poolName] = pool;
            return pool;
        }

        /// <summary>The pool of that name while it lives.</summary>
        public bool TryGetValue(string poolName, out SpawnPool spawnPool)
        {
            if (poolName != null && m_Pools.TryGetValue(poolName, out spawnPool) && spawnPool != null) return true;
            spawnPool = null;
            return false;
        }
    }
}
