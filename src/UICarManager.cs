/*
 * Spawns one UI object per car id in MainSceneDef.pCarName under this transform, keeps them hidden
 * in a dictionary keyed by id, and shows at most one at a time. Create must run before the other
 * methods, which read that dictionary. Release despawns every object and destroys this one. An
 * mCarId of 0 means no car has been chosen yet.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICarManager : MonoBehaviour
{
    /// <summary>
    /// The PATH.
    /// </summary>
    private const string PATH = "Prefabs/UICar/{0}";

    private Transform mTransform;

    //当前ID
    int mCarId;
    int mLastCarId;
    int mLastCarSpecial;

    /// <summary>
    /// This field holds the same array as MainSceneDef.pCarName, not a copy.
    /// </summary>
    int[] mCarName = SingletonNoMono<MainSceneDef>.Instance.pCarName;
    Dictionary<int, GameObject> mDicCar = new Dictionary<int, GameObject>();

    /// <summary>
    /// 当前ID
    /// </summary>
    public int pCarId
    {
        get
        {
            return mCarId;
        }
    }
    /// <summary>
    /// 上次ID
    /// </summary>
    /// <value>The m last car identifier.</value>
    public int pLastCarId
    {
        get { return mLastCarId; }
        set { mLastCarId = value; }
    }
    /// <summary>
    /// 上次ID
    /// </summary>
    /// <value>The m last car identifier.</value>
    public int pLastCarSpecial
    {
        get { return mLastCarSpecial; }
        set { mLastCarSpecial = value; }
    }


    public void Create()
    {
        mTransform = transform;
        for (int i = 0, max = mCarName.Length; i < max; i++)
        {
            // Each object is spawned under its id string from a path such as
            // "Prefabs/UICar/16101". Dictionary.Add throws on an existing key, so calling Create
            // twice without Release fails.
            GameObject obj = GameSpawnManager.Instance.SpawnUI(mCarName[i].ToString(), string.Format(PATH, mCarName[i]), 1).gameObject;

            obj.SetActive(false);
            obj.transform.SetParent(mTransform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;

            mDicCar.Add(mCarName[i], obj);
        }
        mLastCarId = 0;
        mLastCarSpecial = 0;
        mCarId = 0;
    }

    /// <summary>
    /// 获取当前汽车ID
    /// </summary>
    /// <returns>The cur car identifier.</returns>
    public int GetCurCarId()
    {
        // When no car has been chosen, the first id, 16101, is reported.
        return mCarId == 0 ? mCarName[0] : mCarId;
    }

    /// <summary>
    /// 汽车激活 
    /// </summary>
    /// <param name="index">Index.</param>
    public void ActiveCar(int index)
    {
        mCarId = index;
        // The id is recorded in RCPlayerData before any check, including for 14101 and for ids
        // with no spawned object.
        RCPlayerData.Instance.pInGameCarName = mCarId;
        if (index == 14101)
        {
            HideAllCar();
            return;
        }
        // An id that is not in the dictionary matches nothing, so every car ends up hidden.
        foreach (KeyValuePair<int, GameObject> item in mDicCar)
        {
            if (item.Key == index)
            {
                item.Value.SetActive(true);
            }
            else
            {
                item.Value.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 隐藏汽车
    /// </summary>
    /// <param name="index">Index.</param>
    public void HideCar(int index)
    {
        if (mDicCar.ContainsKey(index))
        {
            mDicCar[index].SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏所有汽车
    /// </summary>
    public void HideAllCar()
    {
        foreach (KeyValuePair<int, GameObject> item in mDicCar)
        {
            item.Value.SetActive(false);
        }
    }

    /// <summary>
    /// Release this instance.
    /// </summary>
    public void Release()
    {
        foreach (KeyValuePair<int, GameObject> item in mDicCar)
        {
            GameSpawnManager.Instance.DespawnUI(item.Value);
        }
        mDicCar.Clear();
        Destroy(gameObject);
    }
}
