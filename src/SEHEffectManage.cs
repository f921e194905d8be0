/*
 * Loads effect prefabs from Resources under Prefabs/Effects/ and caches each loaded asset by name.
 * It pools the instances it creates, reusing an inactive instance with the same name before
 * instantiating a new one. Pooled instances stay until ClearAssignEffect or Release destroys them,
 * while CreateOneEffect instantiates without pooling. AdvanceResLoad can fill the asset cache
 * ahead of time from EffectNameDef.EffAdvanceName.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效管理
/// </summary>
public class SEHEffectManage {
    /// <summary>
    /// Keyed by effect name. A failed load is stored as null too, so later requests for that name
    /// skip Resources.Load and go straight to the error log.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_DicEffectResObj = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Pool of instances made by CreateEffect. An entry is free for reuse when it is inactive, and
    /// its GameObject name is the effect name given at creation.
    /// </summary>
    private List<GameObject> m_lstEffectGame = new List<GameObject>();
    private string m_strPath = "Prefabs/Effects/";

    private static object mLock = new object();
    private static SEHEffectManage mInstance = null;

    public SEHEffectManage()
    {

    }

    /// <summary>
    /// Created on first access inside the lock on mLock; the constructor does nothing.
    /// </summary>
    public static SEHEffectManage Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SEHEffectManage();
                }
            }
            return mInstance;
        }
    }

    public void AdvanceResLoad()
    {
        string[] lst = EffectNameDef.EffAdvanceName;
        for(int i = 0; i < lst.Length; i++)
        {
            if (!m_DicEffectResObj.ContainsKey(lst[i]))
            {
                m_DicEffectResObj.Add(lst[i], Resources.Load(m_strPath + lst[i]));
            }
        }
    }

    public GameObject CreateEffect(string _name, SEHEffectType _effType = SEHEffectType.Game)
    {
        GameObject curEffect = null;
        List<GameObject> lstEffectTemp = new List<GameObject>();
        // This refers to the same list as m_lstEffectGame, so the RemoveAt below changes the pool
        // itself.
        lstEffectTemp = m_lstEffectGame;

        int nullIndex = -1;
        // The scan stops at the first match. nullIndex therefore holds the last null entry seen
        // before that point, and at most one destroyed entry is dropped per call.
        for (int i = 0; i < lstEffectTemp.Count; i++)//如果已经实例化过
        {
            GameObject obj = lstEffectTemp[i];
            if (obj != null)
            {
                if (!obj.activeSelf && obj.name == _name)
                {
                    curEffect = obj;
                    break;
                }
            }
            else
            {
                nullIndex = i;
            }
        }
        if (nullIndex != -1)
        {
            lstEffectTemp.RemoveAt(nullIndex);
        }

        if (curEffect == null)
        {
            UnityEngine.Object obj = null;
            if (m_DicEffectResObj.ContainsKey(_name))
            {
                obj = m_DicEffectResObj[_name];
            }
            else
            {
                obj = Resources.Load(m_strPath + _name);
                m_DicEffectResObj.Add(_name, obj);
            }

            if (obj == null)
            {
                Debug.LogError("没有特效 = " + _name);
                return null;
            }

            curEffect = GameObject.Instantiate(obj) as GameObject;
            curEffect.name = _name;
            m_lstEffectGame.Add(curEffect);
        }

        // Activating marks the instance as in use. It becomes reusable only once something
        // deactivates it again, as HidePrefabs does.
        curEffect.SetActive(true);
        return curEffect;
    }

    //实例化一个对象而已，不放入其他列表当中管理
    public GameObject CreateOneEffect(string _name)
    {
        GameObject curEffect = null;

        UnityEngine.Object obj = null;
        if (m_DicEffectResObj.ContainsKey(_name))
        {
            obj = m_DicEffectResObj[_name];
        }
        else
        {
            obj = Resources.Load(m_strPath + _name);
            m_DicEffectResObj.Add(_name, obj);
        }

        if (obj == null)
        {
            Debug.LogError("没有特效 = " + _name);
            return null;
        }

        curEffect = GameObject.Instantiate(obj) as GameObject;
        curEffect.name = _name;
        return curEffect;
    }

    private void ClearEffectGame()
    {
        for(int i = 0; i < m_lstEffectGame.Count; i++)
        {
            if (m_lstEffectGame[i] != null)
            {
                UnityEngine.Object.Destroy(m_lstEffectGame[i]);
            }
        }
        m_lstEffectGame.Clear();
    }

    public void ClearAssignEffect(GameObject _DestoryObj, SEHEffectType _effType)
    {
        switch(_effType)
        {
            case SEHEffectType.UI:
                break;
            case SEHEffectType.Game:
                if (m_lstEffectGame.Contains(_DestoryObj))
                {
                    UnityEngine.Object.Destroy(_DestoryObj);
                    m_lstEffectGame.Remove(_DestoryObj);
                }
                break;
        }
    }

    public void Release()
    {
        ClearEffectGame();
    }
}
