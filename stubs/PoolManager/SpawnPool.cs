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
        internal static string s_NextName;

        public string poolName = "";
        public readonly PrefabsDict prefabs = new PrefabsDict();
        readonly List<PrefabPool> m_PrefabPools = new List<PrefabPool>();

        internal Transform group { get; private set; }

        void Awake()
        {
            group = transform;
            if (s_NextName != null) poolName = s_NextName;
            if (string.IsNullOrEmpty(poolName))
            {
                string n = gameObject.name;
                poolName = n.EndsWith("Pool") && n.Length > 4 ? n.Substring(0, n.Length - 4) : n;
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
            foreach (PrefabPool p in m_PrefabPools) p.SelfDestruct();
            m_PrefabPools.Clear();
            prefabs.Clear();
        }

        // ---- prefab pools ----
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabPool == null || prefabPool.prefab == null) { Debug.LogError("SpawnPool " + poolName + ": CreatePrefabPool needs a PrefabPool with a prefab."); return; }
            if (GetPrefabPool(prefabPool.prefab) != null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": prefab '" + prefabPool.prefab.name + "' already has a PrefabPool.");
                return;
            }
            prefabPool.spawnPool = this;
            prefabPool.prefabName = prefabPool.prefab.name;
            m_PrefabPools.Add(prefabPool);
            prefabs.Add(prefabPool.prefabName, prefabPool.prefab);
            prefabPool.PreloadInstances();
        }
        internal PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (PrefabPool p in m_PrefabPools) if (ReferenceEquals(p.prefab, prefab) && (object)prefab != null) return p;
            return null;
        }

        // ---- spawning ----
        /// <summary>Spawns the prefab registered under this name; null when the pool has no such prefab.</summary>
        public Transform Spawn(string prefabName)
        {
            if (!prefabs.TryGetValue(prefabName, out Transform prefab) || prefab == null) return null;
            Transform inst = GetPrefabPool(prefab).SpawnInstance(prefab.position, prefab.rotation);
            if (inst.parent != group) inst.parent = group;
            inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        // ---- despawning ----
        public void Despawn(Transform instance)
        {
            PrefabPool pool = null;
            if ((object)instance != null) foreach (PrefabPool p in m_PrefabPools) if (p.IsSpawned(instance)) { pool = p; break; }
            if (pool == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not a spawned instance of this pool.");
                return;
            }
            pool.DespawnInstance(instance);
        }
    }

    /// <summary>The instances of one prefab in a SpawnPool: those spawned and those despawned (inactive, for reuse).</summary>
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;

        internal SpawnPool spawnPool;
        internal string prefabName;
        readonly List<Transform> m_Spawned = new List<Transform>();
        readonly List<Transform> m_Despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        int totalCount { get { Prune(); return m_Spawned.Count + m_Despawned.Count; } }

        /// <summary>Drops the instances someone destroyed.</summary>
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

        Transform NewInstance(Vector3 pos, Quaternion rot)
        {
            Transform inst = Object.Instantiate(prefab, pos, rot);
            inst.gameObject.name = prefabName + (totalCount + 1).ToString("#000");
            inst.SetParent(spawnPool.group, true);
            return inst;
        }

        internal void DespawnInstance(Transform instance)
        {
            m_Spawned.Remove(instance);
            m_Despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", spawnPool, SendMessageOptions.DontRequireReceiver);
            if (instance != null && spawnPool.group != null) instance.SetParent(spawnPool.group, true);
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

        internal void SelfDestruct()
        {
            foreach (Transform t in m_Spawned.ToArray()) if (t != null) Object.Destroy(t.gameObject);
            foreach (Transform t in m_Despawned.ToArray()) if (t != null) Object.Destroy(t.gameObject);
            m_Spawned.Clear();
            m_Despawned.Clear();
        }
    }
}
