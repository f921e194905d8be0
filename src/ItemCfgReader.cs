/*
 * Reads the item CSV through the IData-based ItemCfg and turns each data row into an ItemCfgUnit
 * held in a list. InternalLoadCfg rebuilds the list, GetData finds an entry by id, and
 * InternalClearCfg drops the table and empties the list. Ids come from the row number, not from
 * the Id column.
 */
using System.Collections.Generic;


public class ItemCfgUnit
{
    protected int id;
    protected string type;
    protected string name;
    protected string resPath;

    public int pId
    {
        get { return id; }
        set { id = value; }
    }

    public string pType
    {
        get { return type; }
        set { type = value; }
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

public class ItemCfgReader : CfgCollector
{
    private ItemCfg cfg;
    private List<ItemCfgUnit> mCfgList;

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new ItemCfg();
        mCfgList = new List<ItemCfgUnit>();
        for (int i = 0; i < cfg.GetDataRow(); i++)
        {
            ItemCfgUnit cfgUnit = new ItemCfgUnit();
            // Rows are read 1-based. With GetDataRow() returning 3, rows 1, 2 and 3 are read and
            // get ids 1 to 3.
            int row = i + 1;
            cfgUnit.pId = cfg.GetId(row);
            cfgUnit.pType = cfg.GetType(row);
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
    /// Linear scan that returns the first unit with the id, or null.
    /// </summary>
    public ItemCfgUnit GetData(int id)
    {
        for(int i = 0; i < mCfgList.Count; i++)
        {
            if(mCfgList[i].pId == id)
            {
                return mCfgList[i];
            }
        }
        return null;
    }

    protected class ItemCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/ItemConfig.csv";

        private class Cfg
        {
            public const string ID = "Id";
            public const string TYPE = "type";
            public const string NAME = "name";
            public const string PATH = "path";
        }

        public ItemCfg()
        {
            InitData(PATH);
        }

        /// <summary>
        /// Returns the row index itself, so the Id column constant is never read.
        /// </summary>
        public int GetId(int row)
        {
            return row;
        }

        /// <summary>
        /// Reads the "type" column for the row through the inherited GetProperty.
        /// </summary>
        public string GetType(int row)
        {
            return GetProperty(Cfg.TYPE, row);
        }

        public string GetName(int row)
        {
            return GetProperty(Cfg.NAME, row);
        }

        public string GetPath(int row)
        {
            return GetProperty(Cfg.PATH, row);
        }
    }
}
