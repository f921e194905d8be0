/*
 * Pools audio GameObjects by name under one persistent manager object. Spwan clones a Resources
 * asset, SpwanDefault makes an empty GameObject, and SpwanAudioSource makes one with an
 * AudioSource holding a loaded clip. Each of them first reuses an idle object from that name's
 * queue. Despwan puts an object back in its queue, deactivated and parented under the manager, so
 * spawned names must keep the '<name>_(Clone)<n>' form. A second per-name list records what
 * OnDestroy destroys.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPoolManager : MonoBehaviour
{
    private static object mLock = new object();

    private static AudioPoolManager mInstance = null;
    /// <summary>
    /// Idle, deactivated objects waiting for reuse, keyed by pool name.
    /// </summary>
    private Dictionary<string, Queue<GameObject>> mDicPool = new Dictionary<string, Queue<GameObject>>();

    /// <summary>
    /// For each pool, this holds what OnDestroy destroys, and its Count numbers new clones. Spwan
    /// adds the loaded asset here, while the other spawn methods and Despwan's new-pool branch add
    /// the created object itself.
    /// </summary>
    private Dictionary<string, List<Object>> mDicPoolCount = new Dictionary<string, List<Object>>();

    public static AudioPoolManager Instance
    {
        get
        {
            // Creation happens at most once. Init runs after mInstance is set, and
            // DontDestroyOnLoad keeps the manager and its pooled children across scene loads.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject("AudioPoolManager");
                    mInstance = go.AddComponent<AudioPoolManager>();
                    Init();
                    DontDestroyOnLoad(go);
                }

                return mInstance;
            }
        }
    }

    private static void Init()
    {
    }

    public void Despwan(GameObject trans)
    {
        if (trans.name.Contains("_(Clone)"))
        {
            // The key is the text before the first underscore, so 'hit_(Clone)3' returns to the
            // 'hit' queue.
            var goName = trans.name.Split('_')[0];
            if (mDicPool.ContainsKey(goName))
            {
                mDicPool[goName].Enqueue(trans);
                RecycleToPool(ref trans);
            }
            else
            {
                // An object whose pool does not exist yet starts a new pool and is tracked for
                // destruction itself.
                var queue = new Queue<GameObject>();
                var tracked = new List<Object>();
                tracked.Add(trans);
                mDicPoolCount.Add(goName, tracked);
                mDicPool.Add(goName, queue);
                mDicPool[goName].Enqueue(trans);
                RecycleToPool(ref trans);
            }
        }
        else
        {
            // Objects not named in the pool's form are only logged and stay as they are.
            Debug.Log("该物体不符合入池规则");
        }
    }

    private Object LoadObj(string path)
    {
        return Resources.Load(path);
    }

    private GameObject CreateAudioItem(Object obj, string name, int curIndex)
    {
        var which = (GameObject)Instantiate(obj);
        // The '<name>_(Clone)<curIndex>' name lets Despwan find the pool. The new object stays
        // active and is parented under the manager.
        which.name = string.Format(name + "_(Clone){0}", curIndex);
        RecycleToPool(ref which, true);
        return which;
    }

    private GameObject CreateDefaultItem(string name, int curIndex)
    {
        var which = new GameObject();
        which.name = string.Format(name + "_(Clone){0}", curIndex);
        RecycleToPool(ref which, true);
        return which;
    }

    private Transform PopFromPool(string name)
    {
        // Dequeue throws on an empty queue, so callers check Count first. The object remains
        // parented under the manager.
        var go = mDicPool[name].Dequeue().transform;
        go.gameObject.SetActive(true);
        return go;
    }

    private void RecycleToPool(ref GameObject go, bool isActive = false)
    {
        // This uses the singleton's transform, so Instance must exist before any spawn or despawn
        // call.
        go.transform.SetParent(mInstance.transform);
        go.transform.gameObject.SetActive(isActive);
    }

    public Transform Spwan(string name, string path)
    {
        Transform which = null;
        // A null or empty path returns null without creating a pool.
        if (!string.IsNullOrEmpty(path))
        {
            if (mDicPool.ContainsKey(name))
            {
                if (mDicPool[name].Count > 0)
                {
                    which = PopFromPool(name);
                }
                else
                {
                    var obj = LoadObj(path);

                    if (obj == null) return null;
                    // The asset is added before numbering, so with one earlier entry the new clone
                    // gets index 2, as in 'hit_(Clone)2'.
                    mDicPoolCount[name].Add(obj);
                    which = CreateAudioItem(obj, name, mDicPoolCount[name].Count).transform;
                }
            }
            else
            {
                var obj = LoadObj(path);
                if (obj == null) return null;

                var queue = new Queue<GameObject>();
                var tracked = new List<Object>();
                tracked.Add(obj);
                mDicPoolCount.Add(name, tracked);
                mDicPool.Add(name, queue);
                which = CreateAudioItem(obj, name, mDicPoolCount[name].Count).transform;
            }
        }

        return which;
    }

    public Transform SpwanDefault(string name)
    {
        Transform which = null;

        if (mDicPool.ContainsKey(name))
        {
            if (mDicPool[name].Count > 0)
            {
                which = PopFromPool(name);
            }
            else
            {
                // The new object is numbered one past the tracked count and then tracked, so a
                // pool with two entries creates '<name>_(Clone)3'.
                which = CreateDefaultItem(name, mDicPoolCount[name].Count + 1).transform;
                mDicPoolCount[name].Add(which);
            }
        }
        else
        {
            which = CreateDefaultItem(name, 1).transform;
            var queue = new Queue<GameObject>();
            var tracked = new List<Object>();
            tracked.Add(which);
            mDicPoolCount.Add(name, tracked);
            mDicPool.Add(name, queue);
        }

        return which;
    }

    public Transform SpwanAudioSource(string name, string path)
    {
        Transform which = null;
        if (!string.IsNullOrEmpty(path))
        {
            if (mDicPool.ContainsKey(name))
            {
                if (mDicPool[name].Count > 0)
                {
                    which = PopFromPool(name);
                }
                else
                {
                    var obj = Resources.Load<AudioClip>(path);
                    // A missing clip logs an error naming the pool and returns null, leaving both
                    // maps unchanged.
                    if (obj == null)
                    {
                        Debug.LogError("没有这个声音 = " + name);
                        return null;
                    }
                    which = CreateDefaultItem(name, mDicPoolCount[name].Count + 1).transform;
                    var audioSource = which.gameObject.AddComponent<AudioSource>();
                    audioSource.clip = obj;
                    mDicPoolCount[name].Add(which);
                }
            }
            else
            {
                var obj = Resources.Load<AudioClip>(path);
                if (obj == null)
                {
                    Debug.LogError("没有这个声音 = " + name);
                    return null;
                }
                which = CreateDefaultItem(name, 1).transform;
                var audioSource = which.gameObject.AddComponent<AudioSource>();
                audioSource.clip = obj;
                var queue = new Queue<GameObject>();
                var tracked = new List<Object>();
                tracked.Add(which);
                mDicPoolCount.Add(name, tracked);
                mDicPool.Add(name, queue);
            }
        }

        return which;
    }

    private void OnDestroy()
    {
        // For each pool, every tracked entry is destroyed, then both maps are emptied.
        var keys = new List<string>(mDicPoolCount.Keys);
        for (var i = 0; i < keys.Count; i++)
        {
            for (int j = 0, count = mDicPoolCount[keys[i]].Count; j < count; j++)
                Destroy(mDicPoolCount[keys[i]][j]);
            mDicPoolCount[keys[i]].Clear();
        }
        mDicPoolCount.Clear();
        mDicPool.Clear();
    }
}
