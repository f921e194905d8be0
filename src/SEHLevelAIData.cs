/*
 * Holds one row of per-level AI settings loaded through ConfigDataT, with each setting kept as
 * text of integers separated by '|'. Each GetLst method parses its string on the first call into a
 * private list and returns that same list afterwards. Later changes to the string are therefore
 * not seen, and a caller that edits the returned list changes the cached copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SEHLevelAIData : ConfigDataT<SEHLevelAIData>
{
    private const string CONFIG_PATH = "Data/XML/SEH/SEHLevelAIData";
    public static readonly string fileName = CONFIG_PATH;

    private List<int> m_lstWhereRoad;
    private List<int> m_lstSpeedLevel;
    private List<int> m_lstAddSpeedLevel;
    private List<int> m_lstN2oLevel;
    private List<int> m_lstColSlowLevel;

    public int id
    {
        get;
        set;
    }

    public string strWhereRoad
    {
        get;
        set;
    }

    public string strSpeedLevel
    {
        get;
        set;
    }

    public string strAddSpeedLevel
    {
        get;
        set;
    }

    public string strN2oLevel
    {
        get;
        set;
    }

    public string strColSlowLevel
    {
        get;
        set;
    }

    public List<int> GetLstWhereRoad()
    {
        if (m_lstWhereRoad == null)
        {
            m_lstWhereRoad = new List<int>();
            // "2|0|1" yields the list 2, 0, 1. A null string throws NullReferenceException. Any
            // empty or non-numeric piece, as in "1||2", makes int.Parse throw FormatException, and
            // the list is then left partly filled and non-null for later calls.
            string[] lst =  strWhereRoad.Split('|');
            for (int i = 0; i < lst.Length; i++)
            {
                m_lstWhereRoad.Add(int.Parse(lst[i]));
            }
        }
        return m_lstWhereRoad;
    }

    public List<int> GetLstSpeedLevel()
    {
        if (m_lstSpeedLevel == null)
        {
            m_lstSpeedLevel = new List<int>();
            // Same parsing and caching as GetLstWhereRoad, as in the getters below.
            string[] lst = strSpeedLevel.Split('|');
            for (int i = 0; i < lst.Length; i++)
            {
                m_lstSpeedLevel.Add(int.Parse(lst[i]));
            }
        }
        return m_lstSpeedLevel;
    }

    public List<int> GetLstAddSpeedLevel()
    {
        if (m_lstAddSpeedLevel == null)
        {
            m_lstAddSpeedLevel = new List<int>();
            string[] lst = strAddSpeedLevel.Split('|');
            for (int i = 0; i < lst.Length; i++)
            {
                m_lstAddSpeedLevel.Add(int.Parse(lst[i]));
            }
        }
        return m_lstAddSpeedLevel;
    }

    public List<int> GetLstN2oLevel()
    {
        if (m_lstN2oLevel == null)
        {
            m_lstN2oLevel = new List<int>();
            string[] lst = strN2oLevel.Split('|');
            for (int i = 0; i < lst.Length; i++)
            {
                m_lstN2oLevel.Add(int.Parse(lst[i]));
            }
        }
        return m_lstN2oLevel;
    }

    public List<int> GetLstColSlowLevel()
    {
        if (m_lstColSlowLevel == null)
        {
            m_lstColSlowLevel = new List<int>();
            string[] lst = strColSlowLevel.Split('|');
            for (int i = 0; i < lst.Length; i++)
            {
                m_lstColSlowLevel.Add(int.Parse(lst[i]));
            }
        }
        return m_lstColSlowLevel;
    }
}
