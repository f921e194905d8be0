using System;
using System.Collections.Generic;

/// <summary>
/// The DL game's save (DataCenter.PlayerData): prop counts, the online activities switched on, the
/// guide step reached and the daily sign-in; kept by LocalDataBase as DLPlayerData.json.
/// </summary>
public class DLPlayerData : LocalDataBase<DLPlayerData>
{
    /// <summary>
    /// id|数量
    /// </summary>
    public List<string> pListProp = new List<string>();

    /// <summary>
    /// 开启的活动 (EnumDataDef.OnlineActivity)
    /// </summary>
    public List<int> pListActivityIndex = new List<int>();

    /// <summary>
    /// 已完成的引导步骤
    /// </summary>
    public int pGuideID = 0;

    /// <summary>
    /// 上次签到日期 (yyyy-MM-dd)
    /// </summary>
    public string pSignDate = string.Empty;

    /// <summary>
    /// 累计签到天数
    /// </summary>
    public int pSignDays = 0;

    private Dictionary<int, int> mPropInfo;

    /// <summary>
    /// Prop id (EnumDataDef.DLPropDataName) → count; every prop id is present.
    /// </summary>
    public Dictionary<int, int> DLPropDataInfo
    {
        get
        {
            if (mPropInfo == null)
            {
                mPropInfo = new Dictionary<int, int>();
                foreach (int id in Enum.GetValues(typeof(EnumDataDef.DLPropDataName)))
                {
                    mPropInfo[id] = 0;
                }
                foreach (string item in pListProp)
                {
                    string[] strs = item.Split('|');
                    mPropInfo[int.Parse(strs[0])] = int.Parse(strs[1]);
                }
            }
            return mPropInfo;
        }
    }

    public override void Load()
    {
        base.Load();
        mPropInfo = null;
    }

    /// <summary>
    /// Writes the prop counts back into the save and stores it.
    /// </summary>
    public void SaveConfigData()
    {
        Dictionary<int, int> info = DLPropDataInfo;
        pListProp.Clear();
        foreach (KeyValuePair<int, int> item in info)
        {
            pListProp.Add(item.Key + "|" + item.Value);
        }
        Save();
    }

    /// <summary>
    /// Forgets which activities are on, before the server is asked again.
    /// </summary>
    public void ActivityIndexClean()
    {
        pListActivityIndex.Clear();
    }

    /// <summary>
    /// Whether the activity is on, so that its server may be asked.
    /// </summary>
    public bool ActivityIndexControl(int index)
    {
        return pListActivityIndex.Contains(index);
    }

    public void ActivityIndexAdd(int index, bool flag)
    {
        if (!flag)
        {
            pListActivityIndex.Remove(index);
        }
        else if (!pListActivityIndex.Contains(index))
        {
            pListActivityIndex.Add(index);
        }
    }
}
