/*
 * Reads the material CSV through MatCfg into a list of id and resource path pairs, looked up by id
 * with GetData. Loading rebuilds the list from rows 1 to GetDataRow(), and clearing drops the
 * table and empties the list. Each id is the row number, not a value from the Id column.
 */
using System.Collections.Generic;


public class MaterialCfgUnit
{
    protected int id;
    protected string resPath;

    public int pId
    {
        get { return id; }
        set { id = value; }
    }

    public string pResPath
    {
        get { return resPath; }
        set { resPath = value; }
    }
}

public class MaterialCfgReader : CfgCollector
{
    private MatCfg cfg;
    private List<MaterialCfgUnit> mCfgList;

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new MatCfg();
        mCfgList = new List<MaterialCfgUnit>();
        for (int i = 0; i < cfg.GetDataRow(); i++)
        {
            MaterialCfgUnit cfgUnit = new MaterialCfgUnit();
            // Rows are 1-based: loop index 0 reads row 1.
            int row = i + 1;
            cfgUnit.pId = cfg.GetId(row);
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
    /// Linear scan returning the first match, or null.
    /// </summary>
    public MaterialCfgUnit GetData(int id)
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

    protected class MatCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/MaterialConfig.csv";

        private class Cfg
        {
            public const string ID = "Id";
            public const string PATH = "path";
        }

        public MatCfg()
        {
            InitData( PATH );
        }

        /// <summary>
        /// Returns its argument unchanged, so the row number becomes the id.
        /// </summary>
        public int GetId( int id )
        {
            return id;
        }

        /// <summary>
        /// Reads the "path" column for the given row through the inherited GetProperty.
        /// </summary>
        public string GetPath( int id )
        {
            return GetProperty(Cfg.PATH, id);
        }
    }
}
