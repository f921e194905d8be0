/*
 * Holds one row of per-vehicle movement settings, loaded through ConfigDataT from the file at
 * CONFIG_PATH. It also offers a lookup by name over all loaded rows. The name index is built from
 * dataMap on the first lookup and reused for every later call.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHCharacterData : ConfigDataT<SEHCharacterData>
{
    private const string CONFIG_PATH = "Data/XML/SEH/SEHCharacterData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// Filled once, on the first GetDicCharacterData call, so rows that reach dataMap afterwards
    /// are never found here.
    /// </summary>
    private static Dictionary<string, SEHCharacterData> m_dicCharacterData;     //存放所有角色静态数据的dic，用于优化速度

    //载具静态数据
    public int id
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }

    public float fMoveSpeed//移动速度
    {
        get;
        set;
    }

    public float fAccSpeed//自然加速度
    {
        get;
        set;
    }

    public float fSpeedUpValue//冲刺速度
    {
        get;
        set;
    }

    public float fSpeedUpAccSpeed
    {
        get;
        set;
    }

    public float fSpeedUpTime
    {
        get;
        set;
    }

    public float fOvertakeValue//超车速度
    {
        get;
        set;
    }

    public float fOvertakeAccSpeed
    {
        get;
        set;
    }

    public float fOvertakeTime
    {
        get;
        set;
    }

    public float fBeginSpeedUpValue
    {
        get;
        set;
    }

    public float fBeginSpeedUpAccSpeed
    {
        get;
        set;
    }

    public float fBeginSpeedUpTime
    {
        get;
        set;
    }

    public float fClickSpeedUpValue//冲刺2速度
    {
        get;
        set;
    }

    public float fClickSpeedUpAccSpeed
    {
        get;
        set;
    }

    public float fClickSpeedUpTime
    {
        get;
        set;
    }

    public float fSlowSpeed//减速速度
    {
        get;
        set;
    }

    public float fColSlowValue//撞击速度
    {
        get;
        set;
    }

    public float fSideMoveSpeed//左右移动速度
    {
        get;
        set;
    }

    public float fNaturalDownSpeed//自然下坠速度
    {
        get;
        set;
    }

    public float fJumpUpSpeed//跳起换道速度
    {
        get;
        set;
    }

    public float fJumpDownSpeed//下落速度
    {
        get;
        set;
    }

    public float fJumpFallSpeed//下坠速度
    {
        get;
        set;
    }

    public float fJumpRollSpeed
    {
        get;
        set;
    }

    public float fRollTime
    {
        get;
        set;
    }

    //根据名称获取对象
    public static SEHCharacterData GetDicCharacterData(string _name)
    {
        if (m_dicCharacterData == null)
        {
            m_dicCharacterData = new Dictionary<string, SEHCharacterData>();
            // The values are copied into a list first, so the loop walks a snapshot of dataMap.
            List<SEHCharacterData> lstCharacterData = new List<SEHCharacterData>(dataMap.Values);
            foreach (SEHCharacterData characterData in lstCharacterData)
            {
                // Dictionary.Add throws ArgumentException if two rows share a name, and also
                // throws on a null name, so every row needs a distinct non-null name.
                m_dicCharacterData.Add(characterData.name, characterData);
            }
        }
        // An unknown name returns null instead of throwing.
        if (m_dicCharacterData.ContainsKey(_name))
        {
            return m_dicCharacterData[_name];
        }
        return null;
    }
}
