// Stand-in for PoolManager (not available on this machine): SpawnPool and PrefabPool, which hand out copies
// of prefabs and take them back deactivated for reuse, with OnSpawned / OnDespawned messages.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour, IEnumerable<Transform>
    {
        internal static string s_NextName;

        public string poolName = "";
        public bool matchPoolScale;
        public bool matchPoolLayer;
        public bool dontReparent;
        public bool logMessages;
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        public readonly PrefabsDict prefabs = new PrefabsDict();
        readonly List<PrefabPool> m_PrefabPools = new List<PrefabPool>();
        bool m_DontDestroyOnLoad;

        public Transform group { get; private set; }
        public bool dontDestroyOnLoad
        {
            get { return m_DontDestroyOnLoad; }
            set { m_DontDestroyOnLoad = value; if (value && group != null) Object.DontDestroyOnLoad(group.gameObject); }
        }
        public Dictionary<string, PrefabPool> prefabPools
        {
            get
            {
                var d = new Dictionary<string, PrefabPool>();
                foreach (PrefabPool p in m_PrefabPools) d[p.prefabName] = p;
                return d;
            }
        }

        void Awake()
        {
            group = transform;
            if (s_NextName != null) poolName = s_NextName;
            if (string.IsNullOrEmpty(poolName))
            {
                string n = gameObject.name;
                poolName = n.EndsWith("Pool") && n.Length > 4 ? n.Substring(0, n.Length - 4) : n;
            }
            if (m_DontDestroyOnLoad) Object.DontDestroyOnLoad(gameObject);
            foreach (PrefabPool options in _perPrefabPoolOptions.ToArray())
            {
                if (options == null || options.prefab == null) { Debug.LogWarning("SpawnPool " + poolName + ": a PrefabPool without a prefab was skipped."); continue; }
                CreatePrefabPool(options);
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
            foreach (PrefabPool p in m_PrefabPools) p.SelfDestruct();
            m_PrefabPools.Clear();
            prefabs._Clear();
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
            prefabs._Add(prefabPool.prefabName, prefabPool.prefab);
            prefabPool.PreloadInstances();
        }
        public PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (PrefabPool p in m_PrefabPools) if (ReferenceEquals(p.prefab, prefab) && (object)prefab != null) return p;
            return null;
        }
        public PrefabPool GetPrefabPool(GameObject prefab) { return prefab == null ? null : GetPrefabPool(prefab.transform); }
        public Transform GetPrefab(Transform instance)
        {
            PrefabPool p = PoolOf(instance);
            return p == null ? null : p.prefab;
        }
        public GameObject GetPrefab(GameObject instance) { Transform t = instance == null ? null : GetPrefab(instance.transform); return t == null ? null : t.gameObject; }
        PrefabPool PoolOf(Transform instance)
        {
            if ((object)instance == null) return null;
            foreach (PrefabPool p in m_PrefabPools) if (p.Has(p.spawned, instance) || p.Has(p.despawned, instance)) return p;
            return null;
        }

        // ---- spawning ----
        public Transform Spawn(Transform prefab) { return prefab == null ? null : Spawn(prefab, prefab.position, prefab.rotation, null); }
        public Transform Spawn(Transform prefab, Transform parent) { return prefab == null ? null : Spawn(prefab, prefab.position, prefab.rotation, parent); }
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (prefab == null) { Debug.LogError("SpawnPool " + poolName + ": cannot spawn a null prefab."); return null; }
            PrefabPool pool = GetPrefabPool(prefab);
            if (pool == null)
            {
                pool = new PrefabPool(prefab);
                CreatePrefabPool(pool);
            }
            Transform inst = pool.SpawnInstance(pos, rot);
            if (inst == null) return null;
            if (parent != null) inst.parent = parent;
            else if (!dontReparent && inst.parent != group) inst.parent = group;
            if (matchPoolLayer) SetLayer(inst, gameObject.layer);
            if (matchPoolScale) inst.localScale = Vector3.one;
            inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }
        /// <summary>Spawns the prefab registered under this name; null when the pool has no such prefab.</summary>
        public Transform Spawn(string prefabName) { return prefabs.TryGetValue(prefabName, out Transform p) ? Spawn(p) : null; }
        public Transform Spawn(string prefabName, Transform parent) { return prefabs.TryGetValue(prefabName, out Transform p) ? Spawn(p, parent) : null; }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return prefabs.TryGetValue(prefabName, out Transform p) ? Spawn(p, pos, rot, null) : null; }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent) { return prefabs.TryGetValue(prefabName, out Transform p) ? Spawn(p, pos, rot, parent) : null; }

        static void SetLayer(Transform t, int layer)
        {
            t.gameObject.layer = layer;
            foreach (Transform c in t) SetLayer(c, layer);
        }

        // ---- despawning ----
        public void Despawn(Transform instance)
        {
            PrefabPool pool = null;
            if ((object)instance != null) foreach (PrefabPool p in m_PrefabPools) if (p.Has(p.spawned, instance)) { pool = p; break; }
            if (pool == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not a spawned instance of this pool.");
                return;
            }
            pool.DespawnInstance(instance);
        }
        public void Despawn(Transform instance, Transform parent)
        {
            Despawn(instance);
            if (instance != null && parent != null) instance.parent = parent;
        }
        public void Despawn(Transform instance, float seconds) { Despawn(instance, seconds, null); }
        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            PlayerLoop.Schedule(seconds, () => { if (this != null && IsSpawned(instance)) Despawn(instance, parent); });
        }
        public void DespawnAll()
        {
            foreach (PrefabPool p in m_PrefabPools.ToArray())
                foreach (Transform inst in p.spawned.ToArray()) if (inst != null) Despawn(inst);
        }
        public bool IsSpawned(Transform instance)
        {
            if (instance == null) return false;
            foreach (PrefabPool p in m_PrefabPools) if (p.Has(p.spawned, instance)) return true;
            return false;
        }

        // ---- the spawned instances as a list ----
        List<Transform> Spawned()
        {
            var list = new List<Transform>();
            foreach (PrefabPool p in m_PrefabPools) foreach (Transform t in p.spawned) if (t != null) list.Add(t);
            return list;
        }
        public int Count { get { return Spawned().Count; } }
        public Transform this[int index] { get { return Spawned()[index]; } }
        public bool Contains(Transform item) { return IsSpawned(item); }
        public IEnumerator<Transform> GetEnumerator() { return Spawned().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public override string ToString() { return poolName + " [" + string.Join(", ", Spawned().ConvertAll(t => t.name)) + "]"; }
    }

    /// <summary>The instances of one prefab in a SpawnPool: those spawned and those despawned (inactive, for reuse).</summary>
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool preloadTime;
        public int preloadFrames = 2;
        public float preloadDelay;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;
        public bool _logMessages;
        public SpawnPool spawnPool;

        internal string prefabName;
        readonly List<Transform> m_Spawned = new List<Transform>();
        readonly List<Transform> m_Despawned = new List<Transform>();
        bool m_Culling;

        public PrefabPool() { }
        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        public GameObject prefabGO { get { return prefab == null ? null : prefab.gameObject; } }
        public List<Transform> spawned { get { Prune(); return m_Spawned; } }
        public List<Transform> despawned { get { Prune(); return m_Despawned; } }
        public int totalCount { get { Prune(); return m_Spawned.Count + m_Despawned.Count; } }
        public bool preloaded { get; private set; }
        public bool logMessages { get { return _logMessages || spawnPool != null && spawnPool.logMessages; } }

        /// <summary>Drops the instances someone destroyed.</summary>
        void Prune()
        {
            m_Spawned.RemoveAll(t => t == null);
            m_Despawned.RemoveAll(t => t == null);
        }
        internal bool Has(List<Transform> list, Transform instance)
        {
            foreach (Transform t in list) if (ReferenceEquals(t, instance)) return true;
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
            else if (limitInstances && totalCount >= limitAmount)
            {
                if (!limitFIFO || m_Spawned.Count == 0)
                {
                    if (logMessages) Debug.Log("SpawnPool " + spawnPool.poolName + " (" + prefabName + "): limit of " + limitAmount + " reached, nothing spawned.");
                    return null;
                }
                Transform oldest = m_Spawned[0];
                spawnPool.Despawn(oldest);
                m_Despawned.Remove(oldest);
                inst = oldest;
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
            if (!spawnPool.dontReparent) inst.SetParent(spawnPool.group, true);
            return inst;
        }

        internal void DespawnInstance(Transform instance)
        {
            m_Spawned.Remove(instance);
            m_Despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", spawnPool, SendMessageOptions.DontRequireReceiver);
            if (!spawnPool.dontReparent && instance != null && spawnPool.group != null) instance.SetParent(spawnPool.group, true);
            if (instance != null) instance.gameObject.SetActive(false);
            if (cullDespawned && !m_Culling && totalCount > cullAbove)
            {
                m_Culling = true;
                PlayerLoop.Schedule(cullDelay, CullPass);
            }
        }

        /// <summary>Destroys up to cullMaxPerPass despawned instances while there are more than cullAbove.</summary>
        void CullPass()
        {
            if (spawnPool == null) { m_Culling = false; return; }
            for (int i = 0; i < cullMaxPerPass && totalCount > cullAbove && m_Despawned.Count > 0; i++)
            {
                Transform t = m_Despawned[0];
                m_Despawned.RemoveAt(0);
                Object.Destroy(t.gameObject);
            }
            if (totalCount > cullAbove && m_Despawned.Count > 0) PlayerLoop.Schedule(cullDelay, CullPass);
            else m_Culling = false;
        }

        internal void PreloadInstances()
        {
            if (preloaded) return;
            preloaded = true;
            if (limitInstances && preloadAmount > limitAmount) preloadAmount = limitAmount;
            if (cullDespawned && preloadAmount > cullAbove) Debug.LogWarning("SpawnPool " + spawnPool.poolName + " (" + prefabName + "): preloadAmount is above cullAbove; the extra instances will be culled.");
            if (preloadAmount <= 0) return;
            if (!preloadTime) { for (int i = 0; i < preloadAmount; i++) PreloadOne(); return; }
            int perFrame = Math.Max(1, (int)Math.Ceiling(preloadAmount / (float)Math.Max(1, preloadFrames)));
            int left = preloadAmount;
            void Step()
            {
                if (spawnPool == null) return;
                for (int i = 0; i < perFrame && left > 0; i++, left--) PreloadOne();
                if (left > 0) PlayerLoop.Schedule(Time.deltaTime, Step);
            }
            PlayerLoop.Schedule(preloadDelay, Step);
        }
        void PreloadOne()
        {
            if (limitInstances && totalCount >= limitAmount) return;
            Transform inst = NewInstance(Vector3.zero, Quaternion.identity);
            inst.gameObject.SetActive(false);
            m_Despawned.Add(inst);
        }

        internal void SelfDestruct()
        {
            foreach (Transform t in m_Spawned.ToArray()) if (t != null) Object.Destroy(t.gameObject);
            foreach (Transform t in m_Despawned.ToArray()) if (t != null) Object.Destroy(t.gameObject);
            m_Spawned.Clear();
            m_Despawned.Clear();
            spawnPool = null;
        }
    }
}
