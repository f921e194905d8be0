// Stand-in for PoolManager (not available on this machine): SpawnPool and PrefabPool, which hand out copies
// of prefabs and take them back deactivated for reuse, with OnSpawned / OnDespawned messages.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<string, PrefabPool> m_PrefabPools = new Dictionary<string, PrefabPool>();

        /// <summary>Registers the prefab pool under its prefab's name and makes its preloaded copies.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPool.spawnPool = this;
            m_PrefabPools[prefabPool.prefab.name] = prefabPool;
            prefabPool.PreloadInstances();
        }

        /// <summary>An active copy of the prefab registered under this name, at the prefab's place, under the pool;
        /// null when the pool has no such prefab.</summary>
        public Transform Spawn(string prefabName)
        {
            if (prefabName == null || !m_PrefabPools.TryGetValue(prefabName, out PrefabPool pool) || pool.prefab == null) return null;
            Transform inst = pool.SpawnInstance(pool.prefab.position, pool.prefab.rotation);
            if (inst.parent != transform) inst.parent = transform;
            inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        /// <summary>Takes a spawned copy back, deactivated, for reuse.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in m_PrefabPools.Values)
                if (pool.IsSpawned(instance)) { pool.DespawnInstance(instance); return; }
            Debug.LogError("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " is not a spawned instance of this pool.");
        }
    }

    /// <summary>The copies of one prefab in a SpawnPool: those spawned and those despawned (inactive, for reuse).</summary>
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;

        internal SpawnPool spawnPool;
        readonly List<Transform> m_Spawned = new List<Transform>();
        readonly List<Transform> m_Despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        /// <summary>Drops the copies someone destroyed.</summary>
        void Prune()
        {
            m_Spawned.RemoveAll(t => t == null);
            m_Despawned.RemoveAll(t => t == null);
        }
        internal bool IsSpawned(Transform instance)
        {
            Prune();
            foreach (Transform t in m_Spawned) if (ReferenceEquals(t, instance)) return true;
            return false;
        }

        internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
        {
            Prune();
            Transform inst;
            if (m_Despawned.Count > 0)
            {
                inst = m_Despawned[0];
                m_Despawned.RemoveAt(0);
            }
            else inst = NewInstance(pos, rot);
            m_Spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>A copy named as the prefab, under the pool.</summary>
        Transform NewInstance(Vector3 pos, Quaternion rot)
        {
            Transform inst = Object.Instantiate(prefab, pos, rot);
            inst.gameObject.name = prefab.name;
            inst.SetParent(spawnPool.transform, true);
            return inst;
        }

        internal void DespawnInstance(Transform instance)
        {
            m_Spawned.Remove(instance);
            m_Despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", spawnPool, SendMessageOptions.DontRequireReceiver);
            if (instance != null && spawnPool != null) instance.SetParent(spawnPool.transform, true);
            if (instance != null) instance.gameObject.SetActive(false);
        }

        internal void PreloadInstances()
        {
            for (int i = 0; i < preloadAmount; i++)
            {
                Transform inst = NewInstance(Vector3.zero, Quaternion.identity);
                inst.gameObject.SetActive(false);
                m_Despawned.Add(inst);
            }
        }
    }
}
