/*
 * Reads the scenery CSV through the nested RoadCfg class into SceneryCfgUnit entries with id, name
 * and resource path, and serves them by id. Loading rebuilds the list from rows 1 to GetDataRow(),
 * and clearing drops the table and empties the list. GetData returns the first matching entry or
 * null.
 */
using System.Collections.Generic;

public class SceneryCfgUnit
{
    protected int id;
    protected string name;
    protected string resPath;

    public int pId
    {
        get { return id; }
        set { id = value; }
    }

    public string pName
    {
        get { return name; }
        set { name = value; }
    }

    public string pResPath
    {
        get { return resPath; }
        set { resPath = value; }
    }
}

public class SceneryCfgReader : CfgCollector
{
    private RoadCfg cfg;
    private List<SceneryCfgUnit> mCfgList;

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new RoadCfg();
        mCfgList = new List<SceneryCfgUnit>();
        for (int i = 0; i < cfg.GetDataRow(); i++)
        {
            SceneryCfgUnit cfgUnit = new SceneryCfgUnit();
            // Loop index i reads row i+1, which also becomes the entry's id.
            int row = i + 1;
            cfgUnit.pId = cfg.GetId(row);
            cfgUnit.pName = cfg.GetName(row);
            cfgUnit.pResPath = cfg.GetPath(row);

            mCfgList.Add(cfgUnit);
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        mCfgList.Clear();
    }

    /// <summary>
    /// Linear scan over the loaded units; with duplicate ids the earlier row wins.
    /// </summary>
    public SceneryCfgUnit GetData(int id)
    {
        for (int i = 0; i < mCfgList.Count; i++)
        {
            if (mCfgList[i].pId == id)
            {
                return mCfgList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Despite its name, this class reads SceneryConfig.csv. Its ID constant is never read, since
    /// GetId returns the row it is given.
    /// </summary>
    protected class RoadCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/SceneryConfig.csv";

        private class Cfg
        {
            public const string ID = "Id";
            public const string NAME = "name";
            public const string PATH = "path";
        }

        public RoadCfg()
        {
            InitData(PATH);
        }

        public int GetId(int id)
        {
            return id;
        }

        /// <summary>
        /// Reads the "name" column for the row through the inherited GetProperty.
        /// </summary>
        public string GetName(int id)
        {
            return GetProperty(Cfg.NAME, id);
        }

        public string GetPath(int id)
        {
            return GetProperty(Cfg.PATH, id);
        }
    }
}
